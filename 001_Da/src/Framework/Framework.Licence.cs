// Framework: the application manager's members, the product key library and the licence/telemetry prompter, as
// their callers use them: `run` (Source/Da/Program.cs) builds
// `new AppManager(KeyLibrary.Products.BelrovelDelayAnalyzer, "0.60.2", "Belrovel Delay Analyzer", <licence URL>)` and reads
// `AppDirectory`; the Program's update (Da/Program.Update.cs) calls `appCtx.TelemetryPrompter.CheckLicense(window, bool, bool)`,
// `ShowTelemetryPrompt(window)`, `DrainTelemetryEmailsAsync` and `AbortTelemetryAsync`.
// The licence is the licence server's answer: granted ONLY on its explicit yes (HTTP 200, body `granted`); any other
// answer, an error or no server is a refusal. No key is made here and nothing answers yes in the server's place.
using System;
using System.IO;
using System.Net.Http;
using System.Windows;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

namespace KeyLibrary
{
    /// <summary>The products the licence server knows.</summary>
    public enum Products
    {
        BelrovelDelayAnalyzer
    }
}

namespace Framework
{
    public sealed partial class AppManager
    {
        public AppManager(KeyLibrary.Products product, string version, string name, string licenseUrl)
        {
            Product = product;
            Version = version;
            Name = name;
            LicenseUrl = licenseUrl;
            // The prompter keeps this manager and reads its URL, product, version and name on
            // every check.
            TelemetryPrompter = new TelemetryPrompter(this);
        }

        public KeyLibrary.Products Product { get; }
        public string Version { get; }
        /// <summary>The product's name, as the user sees it (window titles, the data folder).</summary>
        public string Name { get; }
        /// <summary>The licence server's address (`DA_LICENSE_URL`, read where the check is made, points it elsewhere).</summary>
        public string LicenseUrl { get; }
        public TelemetryPrompter TelemetryPrompter { get; }

        /// <summary>The product's per-user application data folder (under the user's roaming application data).</summary>
        public string AppDirectory => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), Name);
    }

    /// <summary>The licence server's answer, and the question put to it (WPF-free).</summary>
    public static class Licence
    {
        /// <summary>The environment variable that points the licence check at another server.</summary>
        public const string UrlVariable = "DA_LICENSE_URL";

        /// <summary>Licensed only on the server's explicit yes: HTTP 200 with the body `granted`. Anything else refuses.</summary>
        public static bool isGranted(int httpStatus, string body) =>
            httpStatus == 200 && body != null && body.Trim() == "granted";

        /// <summary>The URL asked: `DA_LICENSE_URL` if set, otherwise the AppManager's licence URL.</summary>
        public static string serverUrl(string licenseUrl)
        {
            var fromEnvironment = Environment.GetEnvironmentVariable(UrlVariable);
            // A variable that is unset, empty or only whitespace leaves the AppManager's URL in
            // use.
            return string.IsNullOrWhiteSpace(fromEnvironment) ? licenseUrl : fromEnvironment;
        }

        /// <summary>Asks the licence server (HTTP GET with the product and version) and answers as it does; an error
        /// or no server is a refusal.</summary>
        public static bool askServer(string licenseUrl, KeyLibrary.Products product, string version)
        {
            try
            {
                var url = serverUrl(licenseUrl);
                // A null version is sent as an empty value rather than left out.
                var query = $"product={Uri.EscapeDataString(product.ToString())}&version={Uri.EscapeDataString(version ?? "")}";
                var uri = new UriBuilder(url);
                // UriBuilder.Query includes its leading '?', which is trimmed so it is not
                // doubled. A URL ending in ?x=1 is asked with ?x=1&product=...&version=....
                uri.Query = string.IsNullOrEmpty(uri.Query) ? query : uri.Query.TrimStart('?') + "&" + query;
                // A server that does not answer within 30 seconds makes Send throw, and the catch
                // below turns that into a refusal.
                using var client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
                using var request = new HttpRequestMessage(HttpMethod.Get, uri.Uri);
                // The call is synchronous, so the caller waits for the answer or the timeout.
                using var response = client.Send(request);
                using var reader = new StreamReader(response.Content.ReadAsStream());
                // Any status other than 200 refuses, even when the body reads granted.
                return isGranted((int)response.StatusCode, reader.ReadToEnd());
            }
            catch (Exception e)
            {
                // Every failure is logged and answered with false, including a malformed or null
                // URL. Nothing propagates to the caller.
                Log.Warning(e, "Licence check failed: no answer from the licence server");
                return false;
            }
        }
    }

    /// <summary>The licence check and the telemetry prompts of the main window. No telemetry is sent: there is no
    /// telemetry server.</summary>
    public sealed class TelemetryPrompter
    {
        readonly AppManager appManager;

        public TelemetryPrompter(AppManager appManager)
        {
            this.appManager = appManager;
        }

        /// <summary>Asks the licence server. `manage` (the Manage licence command) shows the answer either way;
        /// `quietIfLicensed` (the start and the opening of a dataset) says nothing when the licence is granted.
        /// A refusal is told to the user before the caller exits.</summary>
        public bool CheckLicense(Window owner, bool manage, bool quietIfLicensed)
        {
            // Every call asks the server again, because no answer is kept.
            var granted = Licence.askServer(appManager.LicenseUrl, appManager.Product, appManager.Version);
            // A refusal is always shown, whatever manage and quietIfLicensed say.
            if (!granted)
            {
                show(owner, "No licence was granted for " + appManager.Name + " " + appManager.Version +
                            ": the licence server refused or could not be reached.\n\nThe application will close.",
                     MessageBoxImage.Error);
            }
            else if (manage || !quietIfLicensed)
            {
                // This is reached only when the licence was granted, for the Manage command or a
                // caller that did not ask for quiet.
                show(owner, "The licence server granted a licence for " + appManager.Name + " " + appManager.Version + ".",
                     MessageBoxImage.Information);
            }
            return granted;
        }

        /// <summary>The reporting (telemetry) setting: nothing is reported, which it says.</summary>
        public void ShowTelemetryPrompt(Window owner)
        {
            show(owner, appManager.Name + " sends no usage reports or logs.", MessageBoxImage.Information);
        }

        /// <summary>Sends the pending log e-mails: there are none to send (no telemetry server), so 0 were sent.</summary>
        public FSharpAsync<int> DrainTelemetryEmailsAsync(Unit unitVar) =>
            ExtraTopLevelOperators.DefaultAsyncBuilder.Return(0);

        /// <summary>Stops the telemetry before shutting down: nothing runs, so nothing to stop.</summary>
        public FSharpAsync<Unit> AbortTelemetryAsync(Unit unitVar) =>
            ExtraTopLevelOperators.DefaultAsyncBuilder.Return((Unit)null);

        void show(Window owner, string text, MessageBoxImage image)
        {
            // Without an owner, the message box is shown unattached to any window.
            if (owner != null)
                MessageBox.Show(owner, text, appManager.Name, MessageBoxButton.OK, image);
            else
                MessageBox.Show(text, appManager.Name, MessageBoxButton.OK, image);
        }
    }
}
