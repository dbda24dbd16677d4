// The members of ScheduleMergeVM that its commands
// (Backend/Da.Cs/DatasetManagement/*Command.cs, which take the VM) and its own Proceed/performMerge call.
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.FSharp.Core;

namespace Da
{
    public static partial class DatasetManagement
    {
        /// <summary>What a finished merge run gives the Proceed command: how long it took and the merge report it wrote.</summary>
        public sealed class MergeRunResult
        {
            public MergeRunResult(TimeSpan elapsed, FSharpValueOption<FileInfo> outputFile)
            {
                this.elapsed = elapsed;
                this.outputFile = outputFile;
            }

            public TimeSpan elapsed { get; }
            public FSharpValueOption<FileInfo> outputFile { get; }
        }

        /// <summary>Ends a merge run of <paramref name="vm"/>: reports 100 % and lets the VM show the result (<see cref="ScheduleMergeVM.Proceed_Epilogue"/>);
        /// <paramref name="message"/> replaces the success message when given. Called by <c>performMerge</c>.</summary>
        internal static Task finishMerge(ScheduleMergeVM vm, CancellationToken token, IProgress<int> progress, string message)
        {
            // A null progress is skipped. The epilogue throws when token is cancelled, so in that
            // case neither it nor the message below takes effect.
            progress?.Report(100);
            vm.Proceed_Epilogue(token);
            // This is set after the epilogue so that it replaces the epilogue's success message.
            if (message != null)
                vm.updateSuccessMessage(message);
            return Task.CompletedTask;
        }

        public partial class ScheduleMergeVM
        {
            /// <summary>The F# self reference (<c>as this</c>) and its initialisation flag; both are set by the constructor.</summary>
            internal FSharpRef<ScheduleMergeVM> @this = new FSharpRef<ScheduleMergeVM>(null);
            internal int init;

            internal Helpers.CancellationSession proceedSession;

            /// <summary>The cancellation of the run that the Proceed command started (the Cancel command cancels it).</summary>
            public CancellationTokenSource CancellationToken { get; set; }

            public bool PostRunShutdownComputer { get; set; }

            /// <summary>The merge report of the last run (outputDir/Belrovel/MergeReport.xlsx).</summary>
            public FileInfo OutputFile { get; private set; }

            /// <summary>
            /// FileInfo caches Exists on first read, so a report removed later can still read as
            /// available.
            /// </summary>
            public bool OutputFile_IsAvailable => OutputFile != null && OutputFile.Exists;

            public bool StartButtonStartsNew => !isBusy;

            public bool CanRun => CanProceed && !isBusy;

            public bool CanCancel => isBusy;

            /// <summary>Takes a folder picked by a browse command: the output folder when <paramref name="onlyDirectory"/>, else the input folder.</summary>
            public void BrowseDirectory(DirectoryInfo dirInfo, bool onlyDirectory)
            {
                if (onlyDirectory)
                    OutputDir = dirInfo.FullName;
                else
                    InputDir = dirInfo.FullName;
            }

            /// <summary>Starts a run: busy, no message, 0 %, and a new cancellation session whose token it returns.</summary>
            internal Task<System.Threading.CancellationToken> Proceed_Prologue()
            {
                updateIsBusy(true);
                updateSuccessMessage(string.Empty);
                updatePercentComplete(0);
                // The session is held until endRun disposes it.
                proceedSession = cancellationManager.StartCancellationSession();
                return Task.FromResult(proceedSession.token);
            }

            /// <summary>The merge itself, with the VM's folders, modes and encoding.</summary>
            internal void Proceed_Body(System.Threading.CancellationToken ct)
            {
                var mergeMode = autoDetect ? ScheduleMerge.ScheduleMergeMode.Auto : ScheduleMerge.ScheduleMergeMode.Manual;
                var outputMode = consolidateOutput ? ScheduleMerge.ScheduleMergeOutputMode.SingleFile : ScheduleMerge.ScheduleMergeOutputMode.ByDataDate;
                // An encodingIdx outside Types.encodings throws here, and Proceed then shows its
                // general error message.
                ScheduleMerge.mergeSchedules(ct, outputDir, inputDir, outputMode, mergeMode, Types.encodings[encodingIdx].encoding);
            }

            /// <summary>Ends a run: 100 %, the report as <see cref="OutputFile"/>, the success message, not busy; then closes the
            /// dialog if a close or an exit was asked for during the run.</summary>
            internal void Proceed_Epilogue(System.Threading.CancellationToken ct)
            {
                // A cancelled run stops here, before 100 % or OutputFile is set.
                ct.ThrowIfCancellationRequested();
                updatePercentComplete(100);
                // The path is set without checking the file; OutputFile_IsAvailable makes that
                // check.
                OutputFile = new FileInfo(Path.Combine(outputDir, "Belrovel", "MergeReport.xlsx"));
                updateSuccessMessage("The schedules have been merged.");
                endRun();
            }

            void endRun()
            {
                ((IDisposable)proceedSession)?.Dispose();
                proceedSession = null;
                pendingOperation = FSharpValueOption<Task>.ValueNone;
                updateIsBusy(false);
                // A close or exit asked for during the run is carried out only now, and the
                // argument tells whether it was an exit.
                if (overallCloseRequested || exitRequested)
                    closeRequestedEvent.Trigger(new object[] { exitRequested });
            }

            /// <summary>Runs a merge for the Proceed command off the UI thread; gives its time and report, or none when it was
            /// cancelled or failed (the failure is shown as the result message).</summary>
            public async Task<FSharpValueOption<MergeRunResult>> Proceed(System.Threading.CancellationToken ct)
            {
                var stopwatch = Stopwatch.StartNew();
                // the session lets Cancel/TryClose/TryExit stop this run too
                using var linked = CancellationTokenSource.CreateLinkedTokenSource(ct, await Proceed_Prologue());
                // From here on, both the caller's token and the session can cancel the run.
                ct = linked.Token;
                try
                {
                    var task = Task.Run(() => Proceed_Body(ct), ct);
                    pendingOperation = FSharpValueOption<Task>.NewValueSome(task);
                    await task;
                    // The epilogue calls endRun itself, so the success path returns without
                    // reaching the endRun below.
                    Proceed_Epilogue(ct);
                    return FSharpValueOption<MergeRunResult>.NewValueSome(new MergeRunResult(stopwatch.Elapsed, FSharpValueOption<FileInfo>.NewValueSome(OutputFile)));
                }
                catch (OperationCanceledException)
                {
                }
                catch (ErrorMessageException ex)
                {
                    updateErrorMessage(ex.Data0);
                }
                catch (ScheduleMerge.ErrorMessageException ex)
                {
                    updateErrorMessage(ex.Data0);
                }
                catch (Exception)
                {
                    updateErrorMessage("An error occurred; please contact Belrovel.");
                }

                // Every failed or cancelled run ends here, and a cancellation leaves no message.
                endRun();
                return FSharpValueOption<MergeRunResult>.ValueNone;
            }
        }
    }
}
