/*
 * Wires an Elmish.WPF program to the main window: `bindings` builds an immutable F# list, nested
 * `Cons` calls ending in `Empty`, that maps each view name to a model getter, a getter and setter
 * pair, a command, a sub-model or a child window. `bindings` ignores its generic argument. `run`
 * prepares the data folders under the application directory and creates or updates the databases.
 * If that setup fails, it reports the error and stops. Otherwise it builds the program from
 * `Init`, `UpdateModel` and the bindings, adds subscriptions and an error handler, and starts the
 * loop on the window. `Init` and `UpdateModel` share one `ApplicationContext` built during this
 * setup.
 */
using System;
using Controls;
using Da.Cs;
using Da.Shared;
using Da.Views;
using Elmish;
using Elmish.WPF;
using Framework;
using static Da.Gantt;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Da
{
    /// <summary>
    /// Da program.
    /// </summary>
    public static partial class Program
    {
        /// <summary>
        /// Binds <see cref="Model"/> to view.
        /// </summary>
        public static FSharpList<Elmish.WPF.Binding<Program.Model, Msg>> bindings<a>(a _arg1) =>
            FSharpList<Elmish.WPF.Binding<Program.Model, Msg>>.Cons(
                Elmish.WPF.Binding.oneWay<Program.Model, string, Msg>(Program.GetVersion.Instance).Invoke("Version"),
                FSharpList<Elmish.WPF.Binding<Program.Model, Msg>>.Cons(
                    Binding.cmdParam<Model, Msg>(Program.GoToUrl.Instance, null).Invoke("GoToUrlCommand"),
                    FSharpList<Elmish.WPF.Binding<Program.Model, Msg>>.Cons(
                        Binding.cmd<Model, Msg>(Program.GoToCurrentVersion.Instance, null).Invoke("GoToCurrentVersionCommand"),
                        FSharpList<Elmish.WPF.Binding<Program.Model, Msg>>.Cons(
                            Elmish.WPF.Binding.oneWay<Program.Model, bool, Program.Msg>(Program.GetHasNewVersion.Instance).Invoke("HasNewVersion"),
                            FSharpList<Elmish.WPF.Binding<Program.Model, Msg>>.Cons(
                                Elmish.WPF.Binding.oneWay<Program.Model, string, Program.Msg>(Program.GetNewVersion.Instance).Invoke("NewVersion"),
                                FSharpList<Elmish.WPF.Binding<Program.Model, Msg>>.Cons(
                                    Binding.cmd<Model, Msg>(Program.GoToNewVersion.Instance, null).Invoke("GoToNewVersionCommand"),
                                    FSharpList<Elmish.WPF.Binding<Program.Model, Msg>>.Cons(
                                        Binding.cmdParam<Model, Msg>(Program.CopyText.Instance, null).Invoke("CopyTextCommand"),
                                        FSharpList<Elmish.WPF.Binding<Program.Model, Msg>>.Cons(
                                            Binding.twoWay<Model, ScreenPaneState, Msg>(Program.GetTimelinePaneState.Instance, Program.SetTimelinePaneState.Instance, null).Invoke("TimelinePaneState"),
                                            FSharpList<Elmish.WPF.Binding<Program.Model, Msg>>.Cons(
                                                Binding.twoWay<Model, ScreenPaneState, Msg>(Program.GetTimelineDetailsPaneState.Instance, Program.SetTimelineDetailsPaneState.Instance, null).Invoke("TimelineDetailsPaneState"),
                                                FSharpList<Elmish.WPF.Binding<Program.Model, Msg>>.Cons(
                                                    Binding.twoWay<Model, ScreenPaneState, Msg>(Program.GetBottomPaneState.Instance, Program.SetBottomPaneState.Instance, null).Invoke("BottomPaneState"),
                                                    FSharpList<Elmish.WPF.Binding<Program.Model, Msg>>.Cons(
                                                        Binding.twoWay<Model, ScreenPaneState, Msg>(Program.GetGanttPaneState.Instance, Program.SetGanttPaneState.Instance, null).Invoke("GanttPaneState"),
                                                        FSharpList<Elmish.WPF.Binding<Program.Model, Msg>>.Cons(
                                                            Elmish.WPF.Binding.oneWay<Program.Model, GanttController, Program.Msg>(Program.GetGanttController.Instance).Invoke("GanttController"),
                                                            FSharpList<Elmish.WPF.Binding<Program.Model, Msg>>.Cons(
                                                                Elmish.WPF.Binding.oneWay<Program.Model, SelectedActivityDetailsController, Program.Msg>(Program.GetGanttSelectedActivityDetailsController.Instance).Invoke("GanttSelectedActivityDetailsController"),
                                                                FSharpList<Elmish.WPF.Binding<Program.Model, Msg>>.Cons(
                                                                    Elmish.WPF.Binding.oneWay<Program.Model, SelectedWbsNodeDetailsController, Program.Msg>(Program.GetGanttSelectedWbsNodeDetailsController.Instance).Invoke("GanttSelectedWbsNodeDetailsController"),
                                                                    FSharpList<Elmish.WPF.Binding<Program.Model, Msg>>.Cons(
                                                                        Elmish.WPF.Binding.oneWay<Program.Model, Controls.SuperGridBoxController, Program.Msg>(Program.GetGanttPredecessorsController.Instance).Invoke("GanttPredecessorsController"),
                                                                        FSharpList<Elmish.WPF.Binding<Program.Model, Msg>>.Cons(
                                                                            Elmish.WPF.Binding.oneWay<Program.Model, Controls.SuperGridBoxController, Program.Msg>(Program.GetGanttSuccessorsController.Instance).Invoke("GanttSuccessorsController"),
                                                                            FSharpList<Elmish.WPF.Binding<Program.Model, Msg>>.Cons(
                                                                                Elmish.WPF.Binding.oneWay<Program.Model, GanttSlimController, Program.Msg>(Program.GetGanttSlimController.Instance).Invoke("GanttSlimController"),
                                                                                FSharpList<Elmish.WPF.Binding<Program.Model, Msg>>.Cons(
                                                                                    Elmish.WPF.Binding.oneWay<Program.Model, ScheduleDetailsController, Program.Msg>(Program.GetGanttScheduleDetailsController.Instance).Invoke("GanttScheduleDetailsController"),
                                                                                    FSharpList<Elmish.WPF.Binding<Program.Model, Msg>>.Cons(
                                                                                        Elmish.WPF.Binding.twoWay<Program.Model, GanttColumn[], Program.Msg>(Program.GetGanttColumns.Instance, Program.SetGanttColumns.Instance, null).Invoke("GanttColumns"),
                                                                                        FSharpList<Elmish.WPF.Binding<Program.Model, Msg>>.Cons(
                                                                                            Elmish.WPF.Extensions.cmdOfMsg<Program.Msg, Program.Model>(Program.Msg.CheckLicense, null).Invoke("WindowLoadedCommand"),
                                                                                            FSharpList<Elmish.WPF.Binding<Program.Model, Msg>>.Cons(
                                                                                                Elmish.WPF.Binding.oneWay<Program.Model, string, Program.Msg>(Program.GetWindowTitle.Instance).Invoke("WindowTitle"),
                                                                                                FSharpList<Elmish.WPF.Binding<Program.Model, Msg>>.Cons(
                                                                                                    Elmish.WPF.Binding.twoWay<Program.Model, Screen, Program.Msg>(Program.GetScreen.Instance, Program.SetScreen.Instance, null).Invoke("Screen"),
                                                                                                    FSharpList<Elmish.WPF.Binding<Program.Model, Msg>>.Cons(
                                                                                                        Elmish.WPF.Binding.oneWay<Program.Model, bool, Program.Msg>(Program.GetIsNetworkScreenEnabled.Instance).Invoke("IsNetworkScreenEnabled"),
                                                                                                        FSharpList<Elmish.WPF.Binding<Program.Model, Msg>>.Cons(
                                                                                                            Elmish.WPF.Binding.oneWay<Program.Model, string, Program.Msg>(Program.GetOpenDatasetName.Instance).Invoke("OpenDatasetName"),
                                                                                                            FSharpList<Elmish.WPF.Binding<Program.Model, Msg>>.Cons(
                                                                                                                Elmish.WPF.Binding.subModelWin<Program.Model, DatasetManagement.OpenProjectModel, DatasetManagement.Msg, Program.Msg, Da.Views.OpenProjectWindow>(Program.GetOpenProjectWindowState.Instance, Program.ToDatasetManagementMsg.Instance, Program.OpenProjectBindings.Instance, Program.CreateOpenProjectWindow.Instance,
                                                                                                                    FSharpOption<Program.Msg>.Some(
                                                                                                                        Program.Msg.NewDatasetManagement(DatasetManagement.Msg.CancelDialog)),
                                                                                                                    FSharpOption<bool>.Some(true)).Invoke("OpenProjectWindow"),
                                                                                                                FSharpList<Elmish.WPF.Binding<Program.Model, Msg>>.Cons(
                                                                                                                    Elmish.WPF.Extensions.cmdOfMsgIf<Program.Msg, Program.Model>(Program.Msg.OpenDataset, Program.CanOpen.Instance, null).Invoke("OpenCommand"),
                                                                                                                    FSharpList<Elmish.WPF.Binding<Program.Model, Msg>>.Cons(
                                                                                                                        Elmish.WPF.Binding.oneWay<Program.Model, SuperListBoxController, Program.Msg>(Program.GetTimelineController.Instance).Invoke("TimelineController"),
                                                                                                                        FSharpList<Elmish.WPF.Binding<Program.Model, Msg>>.Cons(
                                                                                                                            Elmish.WPF.Binding.oneWay<Program.Model, SuperListBoxController, Program.Msg>(Program.GetReportTableOfContentsController.Instance).Invoke("ReportTableOfContentsController"),
                                                                                                                            FSharpList<Elmish.WPF.Binding<Program.Model, Msg>>.Cons(
                                                                                                                                Elmish.WPF.Binding.oneWay<Program.Model, bool, Program.Msg>(Program.GetIsDatasetLoaded.Instance).Invoke("IsDatasetLoaded"),
                                                                                                                                FSharpList<Elmish.WPF.Binding<Program.Model, Msg>>.Cons(
                                                                                                                                    Elmish.WPF.Binding.subModelOpt<Program.Model, Annotations.DatasetModel<GanttViewState>, Program.Msg>(Program.GetDataset.Instance, Program.DatasetBindings.Instance, null).Invoke("Dataset"),
                                                                                                                                    FSharpList<Elmish.WPF.Binding<Program.Model, Msg>>.Cons(
                                                                                                                                        Elmish.WPF.Binding.oneWay<Program.Model, bool, Program.Msg>(Program.GetIsModalMessageVisible.Instance).Invoke("IsModalMessageVisible"),
                                                                                                                                        FSharpList<Elmish.WPF.Binding<Program.Model, Msg>>.Cons(
                                                                                                                                            Elmish.WPF.Binding.oneWay<Program.Model, bool, Program.Msg>(Program.GetIsBusyIconVisible.Instance).Invoke("IsBusyIconVisible"),
                                                                                                                                            FSharpList<Elmish.WPF.Binding<Program.Model, Msg>>.Cons(
                                                                                                                                                Elmish.WPF.Binding.oneWayOpt<Program.Model, string, Program.Msg>(Program.GetModalSimpleMessage.Instance).Invoke("ModalSimpleMessage"),
                                                                                                                                                FSharpList<Elmish.WPF.Binding<Program.Model, Msg>>.Cons(
                                                                                                                                                    Elmish.WPF.Binding.oneWayOpt<Program.Model, Program.CalculationProgressVM, Program.Msg>(Program.GetModalCalculationProgressVM.Instance).Invoke("ModalCalculationProgressVM"),
                                                                                                                                                    FSharpList<Elmish.WPF.Binding<Program.Model, Msg>>.Cons(
                                                                                                                                                        Elmish.WPF.Binding.oneWay<Program.Model, bool, Program.Msg>(Program.GetAreReportExportSettingsVisible.Instance).Invoke("AreReportExportSettingsVisible"),
                                                                                                                                                        FSharpList<Elmish.WPF.Binding<Program.Model, Msg>>.Cons(
                                                                                                                                                            Elmish.WPF.Binding.oneWay<Program.Model, bool, Program.Msg>(Program.GetAreGanttExportSettingsVisible.Instance).Invoke("AreGanttExportSettingsVisible"),
                                                                                                                                                            FSharpList<Elmish.WPF.Binding<Program.Model, Msg>>.Cons(
                                                                                                                                                                Elmish.WPF.Binding.oneWay<Program.Model, bool, Program.Msg>(Program.GetAreAnalysisSettingsVisible.Instance).Invoke("AreAnalysisSettingsVisible"),
                                                                                                                                                                FSharpList<Elmish.WPF.Binding<Program.Model, Msg>>.Cons(
                                                                                                                                                                    Binding.cmd<Model, Msg>(Program.CancelProcessing.Instance, null).Invoke("CancelProcessingCommand"),
                                                                                                                                                                    FSharpList<Elmish.WPF.Binding<Program.Model, Msg>>.Cons(
                                                                                                                                                                        Elmish.WPF.Extensions.cmdOfMsgIf<Program.Msg, Program.Model>(Program.Msg.ManageLicense, Program.CanManageLicense.Instance, null).Invoke("ManageLicenseCommand"),
                                                                                                                                                                        FSharpList<Elmish.WPF.Binding<Program.Model, Msg>>.Cons(
                                                                                                                                                                            Elmish.WPF.Binding.cmd<Program.Model, Program.Msg>(Program.ChangeReportingSetting.Instance, null).Invoke("ChangeReportingSettingCommand"),
                                                                                                                                                                            FSharpList<Elmish.WPF.Binding<Program.Model, Msg>>.Cons(
                                                                                                                                                                                Elmish.WPF.Binding.cmd<Program.Model, Program.Msg>(Program.FlushLogs.Instance, null).Invoke("FlushLogsCommand"),
                                                                                                                                                                                FSharpList<Elmish.WPF.Binding<Program.Model, Msg>>.Cons(
                                                                                                                                                                                    Elmish.WPF.Binding.cmd<Program.Model, Program.Msg>(Program.Exit.Instance, null).Invoke("ExitCommand"),
                                                                                                                                                                                    FSharpList<Elmish.WPF.Binding<Program.Model, Msg>>.Empty))))))))))))))))))))))))))))))))))))))))));
        /// <summary>
        /// Runs the application in the main window.
        /// </summary>
        public static void run(System.Windows.Window window)
        {
            // The product manager takes a product key, a version string, a display name and a
            // licensing address. Its `AppDirectory` is the root under which every folder below is
            // placed, so changing it moves all data and caches. It also goes into the
            // `ApplicationContext`, which the init and update functions receive.
            var prod = new AppManager(KeyLibrary.Products.BelrovelDelayAnalyzer,
                             "0.60.2", "Belrovel Delay Analyzer", "https://belrovel.example/support/get_license.php");

            // Root data folder, `AppDirectory\data`. The database folders and the binary cache
            // tree below are all combined from this path. The path is also stored in the
            // `ApplicationContext`, so the program's own code sees the same location.
            var path = System.IO.Path.Combine(prod.AppDirectory, "data");
            
            // `Directory.CreateDirectory` already does nothing when the folder exists. The
            // `Exists` check only skips that call, and the same pattern repeats for each folder
            // created below.
            if (!System.IO.Directory.Exists(path))
            {
                // `CreateDirectory` builds every missing level of the path, not just the last one.
                // If it fails, for example because access is denied or the path is invalid, it
                // throws an exception. That exception is not caught here, so `run` stops before
                // any database work.
                var pathInfo = System.IO.Directory.CreateDirectory(path);
            }
            


            // Folder used for the `sda` database. It is not created here; it only feeds
            // `Database.getConnectionStrings` together with `cacheDir`.
            var sdaDir = System.IO.Path.Combine(path, "sda");
            // The `cache` folder is distinct from `cache-bin` below. This one goes into the
            // connection strings, while `cache-bin` holds the binary cache folders handed to
            // `DatabaseMetadata` directly.
            var cacheDir = System.IO.Path.Combine(path, "cache");
            // Parent of the two binary cache folders. With the default layout this is
            // `AppDirectory\data\cache-bin`.
            var cachePath = System.IO.Path.Combine(path, "cache-bin");
            
            // Binary cache folder named `ps`, nested under `cache-bin`. It is passed as the second
            // argument of `DatabaseMetadata`.
            var psCacheDir = System.IO.Path.Combine(cachePath, "ps");
            // Binary cache folder named `sim`, nested under `cache-bin`. It is passed as the third
            // argument of `DatabaseMetadata`.
            var simCacheDir = System.IO.Path.Combine(cachePath, "sim");
            
            // The parent is created before its two children. Because `CreateDirectory` also
            // creates missing parents, the ordering is not strictly required for the child calls
            // to succeed. It does keep each level explicit.
            if (!System.IO.Directory.Exists(cachePath))
            {
                // Runs only on a first start or after the cache tree was deleted. Later starts
                // skip all three creation calls.
                var pathInfo = System.IO.Directory.CreateDirectory(cachePath);
            }

            // Each cache subfolder is checked on its own. If one was deleted while the others
            // remained, only the missing one is recreated.
            if (!System.IO.Directory.Exists(psCacheDir))
            {
                // Ensures the `ps` folder exists before `DatabaseMetadata` records its path.
                var psCacheInfo = System.IO.Directory.CreateDirectory(psCacheDir);
            }

            // The same independent check as above, for the `sim` folder.
            if (!System.IO.Directory.Exists(simCacheDir))
            {
                // After this point all three cache folders exist. The `sda` and `cache` folders
                // may still be absent, since only `getConnectionStrings` and the database setup
                // see them.
                var simCacheInfo = System.IO.Directory.CreateDirectory(simCacheDir);
            }
            
            
            // Bundles the connection strings derived from the `sda` and `cache` folders with the
            // two binary cache paths. One instance serves both the database setup below and the
            // `ApplicationContext`, so both work from the same locations.
            var dbMetadata = new Types.DatabaseMetadata(Database.getConnectionStrings(sdaDir, cacheDir), psCacheDir, simCacheDir);

            // Shared context for the program: the product manager, the window, the data path and
            // the database metadata. It is built before the database check, but only reaches the
            // program if that check succeeds. `Init` and `UpdateModel` each receive this same
            // instance.
            var appContext = new Types.ApplicationContext(prod, window, path, dbMetadata);

            // `createOrUpdateDatabases` returns an F# `Result` instead of throwing: `Ok ()` on
            // success, or the caught `Exception` as the error value. It must run before the
            // program is built, so that `Init` and `UpdateModel` never work against databases that
            // could not be prepared.
            FSharpResult<Unit, Exception> attemptResult = Database.createOrUpdateDatabases(dbMetadata);
            // Only the error case is handled. On success, execution simply falls through to the
            // program setup.
            if (attemptResult.IsError)
            {
                // Shows only the exception's `Message` in a plain message box. Inner exceptions
                // and the stack trace are not displayed.
                System.Windows.MessageBox.Show(attemptResult.ErrorValue.Message);
                // Leaves `run` without building or starting the Elmish program, so the window gets
                // no bindings from it.
                return;
            }
            
            // Loop settings passed straight to `startElmishLoop`: three `false` flags and the
            // value `1`.
            var elmConfig = new ElmConfig(false, false, false, 1);
            
            // Singleton effect given to the `Subscriptions` constructor below. It is the only
            // argument that subscription object receives here.
            var effectDispatch = Program.InitialEffect.Instance;


            // The program is composed from the inside out. `mkProgramWpf` builds the base from
            // `Init` and `UpdateModel`, which both hold `appContext`, and from `GetBindings`,
            // which supplies the binding list. `withSubscription` wraps that base with the
            // subscription, and `withErrorHandler` wraps everything with `HandleError` as the
            // outermost layer. Each wrapper returns a new program value, so only `finalProgram`
            // carries all three parts.
            var finalProgram = Elmish.ProgramModule.withErrorHandler(
                Program.HandleError.Instance,
                Elmish.ProgramModule.withSubscription(
                    new Program.Subscriptions(effectDispatch),
                    Elmish.WPF.Program.mkProgramWpf<Program.Model, Program.Msg>(new Program.Init(appContext),
                                                        new Program.UpdateModel(appContext),
                                                        Program.GetBindings.Instance)));

            // Starts the Elmish loop with the composed program, attaching it to the window passed
            // to `run`. This is the last step of `run` and is reached only when the database setup
            // succeeded.
            Elmish.WPF.Program.startElmishLoop(elmConfig, window, finalProgram);
        }
    }
}
