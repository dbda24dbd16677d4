using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Da.Shared;
using Framework;
using Microsoft.FSharp.Core;
using Xunit;
using static Da.Program;

namespace Da.Tests.Da
{
    /// The licence server's answer (only its explicit yes licenses), and the report export modal's close.
    public class ProgramHelpersTests
    {
        [Fact]
        public void Only_the_servers_explicit_yes_licenses()
        {
            // A grant needs both status 200 and the body "granted"; either alone is a refusal.
            Assert.True(Licence.isGranted(200, "granted"));
            Assert.False(Licence.isGranted(200, "denied"));
            Assert.False(Licence.isGranted(403, "granted"));
        }

        /// <summary>
        /// Binding port 0 lets the system pick a free port, which is released again so that nothing
        /// listens on it.
        /// </summary>
        static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Nothing listens on the port, so the failed connection must come back as false rather
        /// than an exception.
        /// </summary>
        [Fact]
        public void No_licence_server_is_a_refusal() =>
            Assert.False(Licence.askServer($"http://127.0.0.1:{FreePort()}/get_license.php", KeyLibrary.Products.BelrovelDelayAnalyzer, "0.60.2"));

        [Fact]
        public async Task A_refusal_from_the_licence_server_is_a_refusal()
        {
            var prefix = $"http://127.0.0.1:{FreePort()}/";
            using var server = new HttpListener();
            server.Prefixes.Add(prefix);
            server.Start();
            string query = null;
            // The listener answers exactly one request on another thread and records the query
            // askServer sent.
            var answering = Task.Run(() =>
            {
                var context = server.GetContext();
                query = context.Request.Url.Query;
                context.Response.StatusCode = 403;
                var bytes = System.Text.Encoding.UTF8.GetBytes("refused");
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            });

            Assert.False(Licence.askServer(prefix + "get_license.php", KeyLibrary.Products.BelrovelDelayAnalyzer, "0.60.2"));
            // Awaiting makes sure the query has been recorded before it is checked, and surfaces
            // any error from the listener.
            await answering;
            Assert.Equal("?product=BelrovelDelayAnalyzer&version=0.60.2", query);
        }

        [Fact]
        public void Closing_the_report_export_closes_its_modal()
        {
            var model = new Model("Belrovel Delay Analyzer", null, new GanttColumn[0], ModalDisplay.ReportExport,
                FSharpValueOption<Annotations.DatasetModel<Gantt.GanttViewState>>.ValueNone, null, null, null, null, null, null,
                null, null, null, Screen.Report, true, FSharpValueOption<DatasetManagement.OpenProjectModel>.ValueNone, false, null, null,
                FSharpValueOption<string>.ValueNone);

            var closed = MultiSelectModal.update(Msg.CloseReportExport, model);

            // Item1 is the new model and Item2 the command; an empty command means no message
            // follows.
            Assert.True(closed.Item1.modalDisplay.IsNoModal);
            Assert.Empty(closed.Item2);
        }
    }
}
