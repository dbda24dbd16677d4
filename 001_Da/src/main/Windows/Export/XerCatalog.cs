/*
 * Scans a folder of .xer files in parallel to build a sorted, searchable table of activity
 * strings, lets the user pick activity IDs from it, and then writes a catalog workbook for those
 * IDs. ScanXersJob and ExportCatalogJob each list the files, then split the file indices into
 * ranges for Parallel.ForEach. Each worker takes pooled per-worker state from a ConcurrentStack,
 * parses its files into that state and into its own slots of a shared results array, reports
 * progress every 16 files, and pushes the state back at the end. After the loop, the jobs merge
 * the pooled sets, add up project counts and sort the strings. ExportXerCatalogVM holds the dialog
 * state and raises a change notification for each derived property, and the command classes act on
 * it.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Da
{
    public static partial class XerCatalog
    {
        /// <summary>
        /// Returns the value count held before the call and leaves count one higher; with count at
        /// 5 the call returns 5 and count becomes 6.
        /// </summary>
        public static int getThenInc(ref int count)
        {
            int value = count;
            count++;
            return value;
        }

        /// <summary>
        /// Parallel.ForEach calls this once per worker task to set up that task's local state. The
        /// set and the list are popped separately, so a worker can reuse a pooled set with a new
        /// list, or the reverse. The stacks are created fresh for each job, so reuse only happens
        /// between workers of the same loop, after an earlier worker has finished and pushed its
        /// objects back.
        /// </summary>
        internal static (Drarotro.Cs.ActivityStringsSet, List<(string, System.Text.Encoding)>) popScanLocals(ConcurrentStack<Drarotro.Cs.ActivityStringsSet> stringsSets, ConcurrentStack<List<(string, System.Text.Encoding)>> fileEncodings)
        {
            Drarotro.Cs.ActivityStringsSet pooledSet;
            bool hasSet = stringsSets.TryPop(out pooledSet);
            List<(string, System.Text.Encoding)> pooledEncodings;
            bool hasEncodings = fileEncodings.TryPop(out pooledEncodings);
            Drarotro.Cs.ActivityStringsSet item;
            if (hasSet)
            {
                item = pooledSet;
            }
            else
            {
                item = new Drarotro.Cs.ActivityStringsSet();
            }

            List<(string, System.Text.Encoding)> item0;
            if (hasEncodings)
            {
                item0 = pooledEncodings;
            }
            else
            {
                item0 = new List<(string, System.Text.Encoding)>();
            }

            return (item, item0);
        }

        /// <summary>
        /// Parses files[startInc] through files[finishExc - 1] into the worker's own set and list,
        /// and stores each result at the file's own index in results. Partitioner ranges never
        /// overlap, so every slot is written by exactly one worker. It returns the same set and
        /// list it was given, so ForEach carries them into that worker's next range and finally
        /// hands them to the local-finally delegate.
        /// </summary>
        internal static (Drarotro.Cs.ActivityStringsSet, List<(string, System.Text.Encoding)>) scanFileRange<TLoopState, TLoopIndex>(ExportXerCatalogVM vm, CancellationToken token, IProgress<int> progress, string[] files, double totalFiles, (string, FSharpResult<int, Drarotro.XerCatalogParser.ParseFileCatalogError>)[] results, FSharpRef<int> filesProcessed, int startInc, int finishExc, TLoopState loopState, TLoopIndex loopIndex, (Drarotro.Cs.ActivityStringsSet, List<(string, System.Text.Encoding)>) locals)
        {
            Drarotro.Cs.ActivityStringsSet stringsSet = locals.Item1;
            List<(string, System.Text.Encoding)> encodingsUsed = locals.Item2;
            int iterStepNum = 0;
            int i = startInc;
            // n is the last index to process, inclusive. An empty range skips the loop entirely:
            // startInc 10 with finishExc 10 gives n = 9, which is less than 10.
            int n = finishExc - 1;
            if (n >= i)
            {
                do
                {
                    string file = files[i];
                    // The encoding is read from vm.encodingIdx again for every file, so changing
                    // EncodingIdx during a scan affects only files parsed after the change. The
                    // pair recorded here keeps the encoding that each file was actually read with.
                    System.Text.Encoding encoding = Types.encodings[vm.encodingIdx].encoding;
                    encodingsUsed.Add((file, encoding));
                    // Strings found in the file go into this worker's stringsSet. The Ok value of
                    // the result is later added up as the file's project count.
                    FSharpResult<int, Drarotro.XerCatalogParser.ParseFileCatalogError> result = Drarotro.XerCatalogParser.ParseMilestoneStrings(token, stringsSet, encoding, file);
                    results[i] = (file, result);
                    iterStepNum = iterStepNum + 1;
                    // Progress is reported in batches of 16 files, and the counter is reset after
                    // each batch. A range of 40 files reports 16, then 16, then the remaining 8
                    // after the loop.
                    if (iterStepNum % 16 == 0)
                    {
                        updateScanProgress(progress, files, totalFiles, filesProcessed, iterStepNum);
                        iterStepNum = 0;
                    }

                    i = i + 1;
                }
                while (i != (n + 1));
            }

            // Flushes the leftover batch, so every processed file is passed to updateScanProgress
            // once.
            if (iterStepNum > 0)
            {
                updateScanProgress(progress, files, totalFiles, filesProcessed, iterStepNum);
            }

            return (stringsSet, encodingsUsed);
        }

        /// <summary>
        /// Local-finally step: returns the worker's set and list to the stacks. After the loop, the
        /// stacks hold every worker's results, and the job merges them.
        /// </summary>
        internal static void pushScanLocals(ConcurrentStack<Drarotro.Cs.ActivityStringsSet> stringsSets, ConcurrentStack<List<(string, System.Text.Encoding)>> fileEncodings, (Drarotro.Cs.ActivityStringsSet, List<(string, System.Text.Encoding)>) locals)
        {
            Drarotro.Cs.ActivityStringsSet item = locals.Item1;
            List<(string, System.Text.Encoding)> item0 = locals.Item2;
            stringsSets.Push(item);
            fileEncodings.Push(item0);
        }

        /// <summary>
        /// Each worker gets its own new ActivityIdSet built from the selected IDs, so parsing never
        /// shares one ID set between threads. Only the strings set comes from the pool.
        /// </summary>
        internal static (Drarotro.Cs.ActivityIdSet, Drarotro.Cs.ActivityStringsSet) popExportLocals(string[] selectedActivityIds, ConcurrentStack<Drarotro.Cs.ActivityStringsSet> stringsSets)
        {
            Drarotro.Cs.ActivityIdSet ret = new Drarotro.Cs.ActivityIdSet();
            for (int i = 0; i < selectedActivityIds.Length; i = i + 1)
            {
                string id = selectedActivityIds[i];
                ret.Add(id.AsSpan());
            }

            Drarotro.Cs.ActivityIdSet item = ret;
            Drarotro.Cs.ActivityStringsSet pooledSet;
            Drarotro.Cs.ActivityStringsSet item0;
            if (stringsSets.TryPop(out pooledSet))
            {
                item0 = pooledSet;
            }
            else
            {
                item0 = new Drarotro.Cs.ActivityStringsSet();
            }

            return (item, item0);
        }

        /// <summary>
        /// Same range walk as scanFileRange, but it calls ParseFileCatalog with the worker's ID
        /// set, keeps a FileCatalog in each Ok result, and records no encodings. The tuple is
        /// returned in the same (ids, strings) order it came in.
        /// </summary>
        internal static (Drarotro.Cs.ActivityIdSet, Drarotro.Cs.ActivityStringsSet) exportFileRange<TLoopState, TLoopIndex>(ExportXerCatalogVM vm, CancellationToken token, IProgress<int> progress, string[] files, double totalFiles, (string, FSharpResult<Drarotro.XerCatalogParser.FileCatalog, Drarotro.XerCatalogParser.ParseFileCatalogError>)[] results, FSharpRef<int> filesProcessed, int startInc, int finishExc, TLoopState loopState, TLoopIndex loopIndex, (Drarotro.Cs.ActivityIdSet, Drarotro.Cs.ActivityStringsSet) locals)
        {
            Drarotro.Cs.ActivityStringsSet stringsSet = locals.Item2;
            Drarotro.Cs.ActivityIdSet item = locals.Item1;
            int iterStepNum = 0;
            int i = startInc;
            int n = finishExc - 1;
            if (n >= i)
            {
                do
                {
                    string file = files[i];
                    System.Text.Encoding encoding = Types.encodings[vm.encodingIdx].encoding;
                    FSharpResult<Drarotro.XerCatalogParser.FileCatalog, Drarotro.XerCatalogParser.ParseFileCatalogError> result = Drarotro.XerCatalogParser.ParseFileCatalog(token, item, stringsSet, encoding, file);
                    results[i] = (file, result);
                    iterStepNum = iterStepNum + 1;
                    // Batches progress every 16 files through updateExportPath's export
                    // counterpart, updateExportProgress, sharing filesProcessed with the other
                    // workers.
                    if (iterStepNum % 16 == 0)
                    {
                        updateExportProgress(progress, files, totalFiles, filesProcessed, iterStepNum);
                        iterStepNum = 0;
                    }

                    i = i + 1;
                }
                while (i != (n + 1));
            }

            // Reports the final partial batch, so no parsed file is left out of the progress
            // count.
            if (iterStepNum > 0)
            {
                updateExportProgress(progress, files, totalFiles, filesProcessed, iterStepNum);
            }

            return (item, stringsSet);
        }

        /// <summary>
        /// Carries a user-facing text in Data0. The jobs throw it to turn failures while listing
        /// the folder into fixed messages. Equality and hashing depend only on that text.
        /// </summary>
        [Serializable]
        internal class ErrorMessageException : System.Exception, System.Collections.IStructuralEquatable
        {
            internal string data0;

            /// <summary>
            /// Stores the message text. The parameterless constructor leaves it null.
            /// </summary>
            internal ErrorMessageException(string data0)
            {
                this.data0 = data0;
            }

            internal ErrorMessageException()
            {
            }

            protected ErrorMessageException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
            }

            [CompilationMapping(SourceConstructFlags.Field, 0)]
            internal string Data0 => data0;

            /// <summary>
            /// The message comes from F# structured %+A formatting of the whole exception object,
            /// not from returning Data0 unchanged.
            /// </summary>
            public override string Message
            {
                get
                {
                    return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ErrorMessageException, string>>(new PrintfFormat<FSharpFunc<ErrorMessageException, string>, Unit, string, string, ErrorMessageException>("%+A")).Invoke(this);
                }
            }

            /// <summary>
            /// hash starts at 0, so both shift terms are 0 and the result is the seed plus the
            /// string's hash code. Null data gives the seed alone. If the string hashes to 10, the
            /// result is -1640531517. The addition wraps on overflow.
            /// </summary>
            public int GetHashCode(System.Collections.IEqualityComparer comp)
            {
                int hash = 0;
                int seed = -1640531527;
                string data = Data0;
                int dataHash;
                if (data == null)
                {
                    dataHash = 0;
                }
                else
                {
                    dataHash = ((object)data).GetHashCode();
                }

                hash = seed + (dataHash + ((hash << 6) + (hash >> 2)));
                return hash;
            }

            public override int GetHashCode()
            {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Two instances are equal when both Data0 strings are equal by ordinal comparison,
            /// including when both are null. Null and any other exception type compare unequal.
            /// </summary>
            internal bool Equals(System.Exception obj, System.Collections.IEqualityComparer comp)
            {
                if (obj != null)
                {
                    if (obj is ErrorMessageException)
                    {
                        return string.Equals(Data0, ((ErrorMessageException)obj).Data0);
                    }

                    return false;
                }

                return false;
            }

            /// <summary>
            /// Anything that is not an Exception compares unequal before the string comparison is
            /// reached.
            /// </summary>
            public bool Equals(object obj, System.Collections.IEqualityComparer comp)
            {
                ErrorMessageException self = this;
                System.Exception other = obj as System.Exception;
                if (other != null)
                {
                    return self.Equals(other, comp);
                }

                return false;
            }

            internal bool Equals(System.Exception obj)
            {
                if (obj != null)
                {
                    if (obj is ErrorMessageException)
                    {
                        return string.Equals(Data0, ((ErrorMessageException)obj).Data0);
                    }

                    return false;
                }

                return false;
            }

            /// <summary>
            /// Consistent with GetHashCode, because both depend on Data0 alone.
            /// </summary>
            public override bool Equals(object obj)
            {
                ErrorMessageException self = this;
                System.Exception other = obj as System.Exception;
                if (other != null)
                {
                    return self.Equals(other);
                }

                return false;
            }
        }

        /// <summary>
        /// Function object that maps a CatalogLastActivityInfo to its actId. It keeps no state, so
        /// the single shared Instance is enough.
        /// </summary>
        [Serializable]
        internal sealed class LastActivityIdGetter : FSharpFunc<Drarotro.XerCatalogParser.CatalogLastActivityInfo, string>
        {
            [DebuggerNonUserCode]
            internal LastActivityIdGetter()
            {
            }

            public override string Invoke(Drarotro.XerCatalogParser.CatalogLastActivityInfo lastAct)
            {
                return lastAct.actId;
            }

            internal static readonly LastActivityIdGetter Instance = new LastActivityIdGetter();
        }

        [Serializable]
        [CompilationMapping(SourceConstructFlags.ObjectType)]
        public partial class BrowseExportPathCommand : ICommand
        {
            internal ExportXerCatalogVM vm;

            internal FSharpEvent<EventHandler, EventArgs> ev;

            /// <summary>
            /// Opens a save dialog for the .xlsx export target, starting in the folder of the
            /// current ExportPath when that folder exists.
            /// </summary>
            void ICommand.Execute(object param)
            {
                FSharpValueOption<string> initialDirOrNone;

                try
                {
                    // A null ExportPath fails the comparison with "" and goes on, but
                    // GetDirectoryName(null) gives null and Directory.Exists(null) is false, so no
                    // initial folder is used. Any exception from parsing a malformed path also
                    // falls back to the dialog's default folder.
                    initialDirOrNone = !object.Equals(vm.ExportPath, "") && Directory.Exists(Path.GetDirectoryName(vm.ExportPath)) == true ?
                    FSharpValueOption<string>.NewValueSome(Path.GetDirectoryName(vm.ExportPath))
                    : FSharpValueOption<string>.ValueNone;
                }
                catch (Exception)
                {
                    initialDirOrNone = FSharpValueOption<string>.ValueNone;
                }

                // With OverwritePrompt off, choosing an existing workbook does not ask for
                // confirmation.
                Microsoft.Win32.SaveFileDialog dialog = new Microsoft.Win32.SaveFileDialog()
                {
                    DefaultExt = ".xlsx",
                    Filter = "Excel Workbook|*.xlsx",
                    OverwritePrompt = false
                };

                if (initialDirOrNone.IsSome)
                {
                    dialog.InitialDirectory = initialDirOrNone.Item;
                }

                // ShowDialog returns a nullable bool. Only an explicit true with at least one
                // chosen file changes the path. Cancelling keeps the previous ExportPath.
                bool? isOk = dialog.ShowDialog();
                if (isOk.HasValue)
                {
                    if (isOk.Value)
                    {
                        if (dialog.FileNames.Length > 0)
                        {
                            // Assigning through the property raises ExportPath and CanProceed
                            // notifications when the value differs.
                            vm.ExportPath = dialog.FileNames[0];
                        }
                    }
                }
            }
        }

        [Serializable]
        [CompilationMapping(SourceConstructFlags.ObjectType)]
        public partial class ExportXerCatalogVM : System.ComponentModel.INotifyPropertyChanged
        {
            /// <summary>
            /// Reference cell holding the view model. Its contents are passed as the sender of
            /// every PropertyChanged raised by the update methods, while the XerDirectory and
            /// IncludeSubDirectories setters pass this directly.
            /// </summary>
            internal FSharpRef<ExportXerCatalogVM> @this;

            /// <summary>
            /// Index into Types.encodings. Worker threads read it once per parsed file.
            /// </summary>
            internal int encodingIdx;

            /// <summary>
            /// Backs the explicit INotifyPropertyChanged.PropertyChanged event.
            /// </summary>
            internal FSharpEvent<System.ComponentModel.PropertyChangedEventHandler, System.ComponentModel.PropertyChangedEventArgs> ev;

            /// <summary>
            /// Backs the CloseRequested event, whose handlers receive a bool.
            /// </summary>
            internal FSharpDelegateEvent<Action<bool>> closeRequestedEvent;

            internal BrowseXerDirCommand browseXerDirCommand;

            internal BrowseExportPathCommand browseExportPathCommand;

            internal ProceedCommand proceedCommand;

            internal CancelCommand cancelCommand;

            internal EnterIdCommand enterIdCommand;

            internal RemoveIdCommand removeIdCommand;

            internal RemoveAllIdsCommand removeAllIdsCommand;

            internal SelectIdFromTableCommand selectIdFromTableCommand;

            /// <summary>
            /// Cancel asks this manager to cancel its current session.
            /// </summary>
            internal Helpers.CancellationSessionManager cancellationManager;

            /// <summary>
            /// The wizard step. 3 is the final step, and ProceedButtonText, CanProceed,
            /// IsStep3Visible and onXerDirectoryChanged all branch on it.
            /// </summary>
            internal int currentStep;

            internal string xerDirectory;

            internal bool includeSubDirectories;

            internal string exportPath;

            internal bool autoOpen;

            internal string enteredActivityId;

            /// <summary>
            /// The activity IDs to export. Being an ObservableCollection, it reports its own
            /// additions and removals without a property notification.
            /// </summary>
            internal ObservableCollection<string> selectedActivityIds;

            /// <summary>
            /// Position selected in the ID list. RemoveId treats a negative value as nothing
            /// selected.
            /// </summary>
            internal int selectedActivityIdIndex;

            internal Controls.SuperGridBoxController milestoneTableController;

            internal int percentComplete;

            internal string resultMessage;

            internal bool resultMessageIsError;

            internal bool isBusy;

            /// <summary>
            /// Set by TryClose when a close arrives while an operation is running.
            /// </summary>
            internal bool overallCloseRequested;

            /// <summary>
            /// Set by TryExit when an exit arrives while an operation is running.
            /// </summary>
            internal bool exitRequested;

            internal FSharpValueOption<Task> pendingOperation;

            /// <summary>
            /// Empty until updateStep2MilestonesTable stores a list. While it is empty,
            /// SelectIdFromTable does nothing.
            /// </summary>
            internal FSharpValueOption<Drarotro.Cs.ActivityStringsSortedList> sortedActivityStringsList;

            internal FSharpValueOption<Controls.ISuperSearchBoxProvider> milestonesTableSearchProvider;

            /// <summary>
            /// Maps each scanned file path to the encoding it was read with. It is rebuilt from the
            /// scan's list in updateStep2MilestonesTable.
            /// </summary>
            internal Dictionary<string, System.Text.Encoding> fileEncodings;
            public ProceedCommand ProceedCommand => proceedCommand;

            public CancelCommand CancelCommand => cancelCommand;

            public EnterIdCommand EnterIdCommand => enterIdCommand;

            public RemoveIdCommand RemoveIdCommand => removeIdCommand;

            public RemoveAllIdsCommand RemoveAllIdsCommand => removeAllIdsCommand;

            public SelectIdFromTableCommand SelectIdFromTableCommand => selectIdFromTableCommand;

            /// <summary>
            /// The setter raises no change notification.
            /// </summary>
            public int EncodingIdx
            {
                get
                {
                    return encodingIdx;
                }

                set
                {
                    encodingIdx = value;
                }
            }

            public void Cancel()
            {
                cancellationManager.TryCancelCurrentSession();
            }

            /// <summary>
            /// Returns true when idle, so the caller may close now. When busy, it records the
            /// request, cancels the running session and returns false.
            /// </summary>
            public bool TryClose()
            {
                ExportXerCatalogVM vm = this;
                if (isBusy)
                {
                    overallCloseRequested = true;
                    vm.Cancel();
                    return false;
                }

                return true;
            }

            /// <summary>
            /// Same pattern as TryClose, but it records the request in exitRequested.
            /// </summary>
            public bool TryExit()
            {
                ExportXerCatalogVM vm = this;
                if (isBusy)
                {
                    exitRequested = true;
                    vm.Cancel();
                    return false;
                }

                return true;
            }

            public void EnterId()
            {
                ExportXerCatalogVM vm = this;
                // Blank entries and IDs already in the list are skipped. Contains uses ordinal
                // string equality, so "A1" and "a1" are both accepted.
                if ((!string.IsNullOrWhiteSpace(enteredActivityId) && !selectedActivityIds.Contains(enteredActivityId)))
                {
                    selectedActivityIds.Add(enteredActivityId);
                }

                // The entry box is cleared even when nothing was added.
                vm.updateEnteredActivityId("");
            }

            /// <summary>
            /// Removes the selected ID and keeps a nearby item selected. With [a,b,c] and index 2,
            /// c is removed, 2 is not below the new count of 2, so the index moves to 1. With [a,b]
            /// and index 0, a is removed and index 0 now selects b. With index -1 nothing is
            /// removed and -1 is written back. When the last item is removed, neither branch runs
            /// and the stored index stays unchanged.
            /// </summary>
            public void RemoveId()
            {
                ExportXerCatalogVM vm = this;
                int idx = selectedActivityIdIndex;
                if (idx >= 0)
                {
                    selectedActivityIds.RemoveAt(idx);
                }

                if (idx < selectedActivityIds.Count)
                {
                    vm.updateSelectedActivityIdIndex(idx);
                    return;
                }

                if (selectedActivityIds.Count > 0)
                {
                    vm.updateSelectedActivityIdIndex(idx - 1);
                    return;
                }
            }

            /// <summary>
            /// Clears the list but leaves selectedActivityIdIndex as it was.
            /// </summary>
            public void RemoveAllIds()
            {
                selectedActivityIds.Clear();
            }

            /// <summary>
            /// Adds the ID of the highlighted table row to the selection, skipping blanks and
            /// duplicates.
            /// </summary>
            public void SelectIdFromTable()
            {
                FSharpValueOption<Drarotro.Cs.ActivityStringsSortedList> sortedListOrNone = sortedActivityStringsList;
                if (sortedListOrNone.IsSome)
                {
                    int? rowId = milestoneTableController.Rows.SelectedId;
                    if (rowId.HasValue)
                    {
                        Drarotro.Cs.ActivityStringsSortedList xerCatalogStrings = sortedListOrNone.Item;
                        // The row's id is an index taken from OrderedIndices when the rows were
                        // built, so it is passed straight to AllocateActivityId to get that row's
                        // activity ID string.
                        int selectedRow = milestoneTableController.Rows.SelectedId.Value;
                        string id = xerCatalogStrings.AllocateActivityId(selectedRow);
                        if ((!string.IsNullOrWhiteSpace(id) && !selectedActivityIds.Contains(id)))
                        {
                            selectedActivityIds.Add(id);
                        }
                    }
                }
            }

            public string ProceedButtonText
            {
                get
                {
                    // Subtracting 3 makes case 0 mean the final step. Every other step shows the
                    // text for moving on to step 3.
                    switch (currentStep - 3)
                    {
                        case 0:
                            {
                                return "Create Catalog";
                            }

                        default:
                            {
                                return "Go to Step 3";
                            }
                    }
                }
            }

            /// <summary>
            /// At step 3 the button is always enabled. Before that, both a XER folder and an export
            /// path are required.
            /// </summary>
            public bool CanProceed
            {
                get
                {
                    ExportXerCatalogVM vm = this;
                    switch (currentStep - 3)
                    {
                        case 0:
                            return true;

                        default:
                            {
                                // Both values must be non-empty. A folder of "C:\x" with an
                                // ExportPath of "" gives false.
                                if (!string.IsNullOrEmpty(vm.XerDirectory))
                                {
                                    return vm.ExportPath != null && vm.ExportPath.Length > 0;
                                }

                                return false;
                            }
                    }
                }
            }

            public string XerDirectory
            {
                get
                {
                    return xerDirectory;
                }

                set
                {
                    ExportXerCatalogVM vm = this;
                    // A value equal to the current one raises no events and does not reset the
                    // wizard.
                    if (!string.Equals(value, xerDirectory))
                    {
                        xerDirectory = value;
                        ev.Trigger(this, new PropertyChangedEventArgs("XerDirectory"));
                        ev.Trigger(this, new PropertyChangedEventArgs("CanProceed"));
                        // Runs after the notifications, so a folder change made at step 3 then
                        // drops the wizard back to step 2.
                        vm.onXerDirectoryChanged();
                        return;
                    }
                }
            }

            public bool IncludeSubDirectories
            {
                get
                {
                    return includeSubDirectories;
                }

                set
                {
                    if ((value != includeSubDirectories))
                    {
                        includeSubDirectories = value;
                        ev.Trigger(this, new PropertyChangedEventArgs("IncludeSubDirectories"));
                        return;
                    }
                }
            }

            public BrowseXerDirCommand BrowseXerDirectoryCommand => browseXerDirCommand;

            public string ExportPath
            {
                get
                {
                    return exportPath;
                }

                set
                {
                    ExportXerCatalogVM vm = this;
                    // Only a real change goes through. updateExportPath itself does not compare,
                    // so internal callers always raise the notifications.
                    if ((!string.Equals(value, exportPath)))
                    {
                        vm.updateExportPath(value);
                        return;
                    }
                }
            }

            public bool AutoOpen
            {
                get
                {
                    return autoOpen;
                }

                // The setter always notifies, even when the value is unchanged.
                set
                {
                    ExportXerCatalogVM vm = this;
                    vm.updateAutoOpen(value);
                }
            }

            public BrowseExportPathCommand BrowseExportPathCommand => browseExportPathCommand;

            /// <summary>
            /// True for step 3 and any later step.
            /// </summary>
            public bool IsStep3Visible => currentStep >= 3;

            public string EnteredActivityId
            {
                get
                {
                    return enteredActivityId;
                }

                set
                {
                    ExportXerCatalogVM vm = this;
                    if ((!string.Equals(value, enteredActivityId)))
                    {
                        vm.updateEnteredActivityId(value);
                        return;
                    }
                }
            }

            public int SelectedActivityIdIndex
            {
                get
                {
                    return selectedActivityIdIndex;
                }

                set
                {
                    ExportXerCatalogVM vm = this;
                    if ((value != selectedActivityIdIndex))
                    {
                        vm.updateSelectedActivityIdIndex(value);
                        return;
                    }
                }
            }

            public ObservableCollection<string> SelectedActivityIds => selectedActivityIds;

            public Controls.ISuperSearchBoxProvider MilestonesTableSearchProvider
            {
                get
                {
                    FSharpValueOption<Controls.ISuperSearchBoxProvider> providerOrNone = milestonesTableSearchProvider;
                    // Gives bindings null while no search provider has been built.
                    return UtilFs.ValueOption.getOrElse<Controls.ISuperSearchBoxProvider>(null, providerOrNone);
                }
            }

            public Controls.SuperGridBoxController MilestoneTableController => milestoneTableController;

            public int PercentComplete
            {
                get
                {
                    return percentComplete;
                }

                // PercentComplete, IsBusy, ResultMessage and ResultMessageIsError all delegate to
                // their update methods and notify on every set.
                set
                {
                    ExportXerCatalogVM vm = this;
                    vm.updatePercentComplete(value);
                }
            }

            public bool IsBusy
            {
                get
                {
                    return isBusy;
                }

                set
                {
                    ExportXerCatalogVM vm = this;
                    vm.updateIsBusy(value);
                }
            }

            public string ResultMessage
            {
                get
                {
                    return resultMessage;
                }

                set
                {
                    ExportXerCatalogVM vm = this;
                    vm.updateResultMessage(value);
                }
            }

            public bool ResultMessageIsError
            {
                get
                {
                    return resultMessageIsError;
                }

                set
                {
                    ExportXerCatalogVM vm = this;
                    vm.updateResultMessageIsError(value);
                }
            }

            /// <summary>
            /// Forwards handler subscriptions to the F# delegate event.
            /// </summary>
            public event Action<bool> CloseRequested
            {
                add
                {
                    closeRequestedEvent.Publish.AddHandler(value);
                }

                remove
                {
                    closeRequestedEvent.Publish.RemoveHandler(value);
                }
            }

            /// <summary>
            /// Forwards PropertyChanged subscriptions to ev.
            /// </summary>
            event System.ComponentModel.PropertyChangedEventHandler System.ComponentModel.INotifyPropertyChanged.PropertyChanged
            {
                add
                {
                    ev.Publish.AddHandler(value);
                }

                remove
                {
                    ev.Publish.RemoveHandler(value);
                }
            }

            /// <summary>
            /// ProceedButtonText, CanProceed and the step visibility flags all derive from
            /// currentStep, so each one is announced when the step changes.
            /// </summary>
            internal void updateStep(int newStep)
            {
                currentStep = newStep;
                ev.Trigger(@this.contents, new PropertyChangedEventArgs("ProceedButtonText"));
                ev.Trigger(@this.contents, new PropertyChangedEventArgs("CanProceed"));
                ev.Trigger(@this.contents, new PropertyChangedEventArgs("IsStep2Visible"));
                ev.Trigger(@this.contents, new PropertyChangedEventArgs("IsStep3Visible"));
            }

            /// <summary>
            /// Sets the flag that TryClose and TryExit consult before allowing a close.
            /// </summary>
            internal void updateIsBusy(bool newIsBusy)
            {
                isBusy = newIsBusy;
                ev.Trigger(@this.contents, new PropertyChangedEventArgs("IsBusy"));
            }

            internal void updateEnteredActivityId(string newEnteredActivityId)
            {
                enteredActivityId = newEnteredActivityId;
                ev.Trigger(@this.contents, new PropertyChangedEventArgs("EnteredActivityId"));
            }

            internal void updateSelectedActivityIdIndex(int newSelectedActivityIdIndex)
            {
                selectedActivityIdIndex = newSelectedActivityIdIndex;
                ev.Trigger(@this.contents, new PropertyChangedEventArgs("SelectedActivityIdIndex"));
            }

            internal void updateMilestonesTableSearchProvider(FSharpValueOption<Controls.ISuperSearchBoxProvider> newMilestonesTableSearchProvider)
            {
                milestonesTableSearchProvider = newMilestonesTableSearchProvider;
                ev.Trigger(@this.contents, new PropertyChangedEventArgs("MilestonesTableSearchProvider"));
            }

            internal void updatePercentComplete(int newPercentComplete)
            {
                percentComplete = newPercentComplete;
                ev.Trigger(@this.contents, new PropertyChangedEventArgs("PercentComplete"));
            }

            internal void updateResultMessage(string newResultMessage)
            {
                resultMessage = newResultMessage;
                ev.Trigger(@this.contents, new PropertyChangedEventArgs("ResultMessage"));
            }

            internal void updateResultMessageIsError(bool newResultMessageIsError)
            {
                resultMessageIsError = newResultMessageIsError;
                ev.Trigger(@this.contents, new PropertyChangedEventArgs("ResultMessageIsError"));
            }

            /// <summary>
            /// Also raises CanProceed, because CanProceed reads ExportPath.
            /// </summary>
            internal void updateExportPath(string newExportPath)
            {
                exportPath = newExportPath;
                ev.Trigger(@this.contents, new PropertyChangedEventArgs("ExportPath"));
                ev.Trigger(@this.contents, new PropertyChangedEventArgs("CanProceed"));
            }

            internal void updateAutoOpen(bool newAutoOpen)
            {
                autoOpen = newAutoOpen;
                ev.Trigger(@this.contents, new PropertyChangedEventArgs("AutoOpen"));
            }

            /// <summary>
            /// The error flag is set before the text, so anything reacting to ResultMessage already
            /// sees the error state.
            /// </summary>
            internal void updateErrorMessage(string msg)
            {
                ExportXerCatalogVM vm = this;
                vm.updateResultMessageIsError(true);
                vm.updateResultMessage(msg);
            }

            /// <summary>
            /// Passing "" clears the message and the error flag together.
            /// </summary>
            internal void updateSuccessMessage(string msg)
            {
                ExportXerCatalogVM vm = this;
                vm.updateResultMessageIsError(false);
                vm.updateResultMessage(msg);
            }

            /// <summary>
            /// Fills output with the matches from the sorted list. The caller clears output first,
            /// as MilestonesSearchProvider does.
            /// </summary>
            [CompilationArgumentCounts(new int[] { 1, 1, 1 })]
            internal void searchMilestonesTable(Drarotro.Cs.ActivityStringsSortedList sortedList, List<int> output, string searchText)
            {
                sortedList.Search(searchText, output);
            }

            /// <summary>
            /// Loads a freshly scanned, sorted string list into the step-2 table, its search
            /// provider and the file-to-encoding map.
            /// </summary>
            [CompilationArgumentCounts(new int[] { 1, 1, 1 })]
            internal void updateStep2MilestonesTable(int numProjects, Drarotro.Cs.ActivityStringsSortedList sortedStringsList, FSharpValueOption<List<(string, System.Text.Encoding)>> encodings)
            {
                sortedActivityStringsList = FSharpValueOption<Drarotro.Cs.ActivityStringsSortedList>.NewValueSome(sortedStringsList);
                ExportXerCatalogVM vm = this;
                // Each table gets a new provider with its own buffer, so a provider built for an
                // earlier table does not share a buffer with the new one.
                vm.updateMilestonesTableSearchProvider(FSharpValueOption<Controls.ISuperSearchBoxProvider>.NewValueSome(new MilestonesSearchProvider(this, sortedStringsList, new List<int>())));
                // Old columns and rows are cleared before the new data source is attached, so no
                // previous row keeps an index into a different list.
                milestoneTableController.ClearColumns();
                milestoneTableController.Rows.Clear();
                milestoneTableController.DataSource = new MilestoneTableDataSource(sortedStringsList);
                // Three columns: ID, Name, and a right-hand count whose header shows the total
                // projects. With 1234 projects in an en-US culture, the header's second line reads
                // "(of 1,234)", with a non-breaking space before the number.
                milestoneTableController.AddColumns(new Controls.SuperGridBoxColumn[]
                {
                        new Controls.SuperGridBoxColumn(0, "ID", 0, 150.0),
                        new Controls.SuperGridBoxColumn(1, "Name", 0, 478.0),
                        new Controls.SuperGridBoxColumn(2, "# Projects" + System.Environment.NewLine + "(of\u00a0" + numProjects.ToString("N0") + ")", 1, 92.0)
                });

                // Adds one row per entry of OrderedIndices, built by MilestoneRowFactory.
                milestoneTableController.Rows.AddRange(SeqModule.Map<int, Controls.SuperListBoxItem>(MilestoneRowFactory.Instance, sortedStringsList.OrderedIndices));
                // With no encodings supplied, fileEncodings is left as it was.
                if (encodings.IsSome)
                {
                    List<(string, System.Text.Encoding)> encodings0 = encodings.Item;
                    // The map is cleared and then refilled with Add, which throws
                    // ArgumentException if the same path appears twice in the list.
                    fileEncodings.Clear();
                    IEnumerator<(string, System.Text.Encoding)> enumerator = encodings0.GetEnumerator();
                    try
                    {
                        while (enumerator.MoveNext())
                        {
                            (string, System.Text.Encoding) pair = enumerator.Current;
                            fileEncodings.Add(pair.Item1, pair.Item2);
                        }
                    }
                    finally
                    {
                        enumerator.Dispose();
                    }

                    return;
                }
            }

            /// <summary>
            /// Changing the folder at step 3 makes the loaded table stale, so the wizard returns to
            /// step 2 and clears the result message and the export path. At step 2 or earlier
            /// nothing happens.
            /// </summary>
            internal void onXerDirectoryChanged()
            {
                ExportXerCatalogVM vm = this;
                if (currentStep > 2)
                {
                    vm.updateStep(2);
                    vm.updateSuccessMessage("");
                    vm.updateExportPath("");
                    return;
                }
            }
        }

        /// <summary>
        /// Search provider for the milestone table. It runs the view model's search over one sorted
        /// list and reuses a single buffer of matching indices.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto)]
        internal sealed class MilestonesSearchProvider : Controls.ISuperSearchBoxProvider
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public ExportXerCatalogVM @this;

            public Drarotro.Cs.ActivityStringsSortedList sortedStringsList;

            public List<int> idBuffer;

            public MilestonesSearchProvider(ExportXerCatalogVM @this, Drarotro.Cs.ActivityStringsSortedList sortedStringsList, List<int> idBuffer)
            {
                this.@this = @this;
                this.sortedStringsList = sortedStringsList;
                this.idBuffer = idBuffer;
            }

            /// <summary>
            /// Completes synchronously: it clears the buffer, runs the search and wraps the answer
            /// in an already-completed ValueTask.
            /// </summary>
            ValueTask<ValueTuple<IEnumerable<int>, int, Controls.SuperSearchProvidedHandleTypes, string, TId>> Controls.ISuperSearchBoxProvider.GetFilteredInHandles<TId>(string searchText, TId operationId)
            {
                idBuffer.Clear();
                @this.searchMilestonesTable(sortedStringsList, idBuffer, searchText);
                // The returned sequence is the buffer itself, so the next search overwrites it. A
                // caller must finish with one result before asking again. Handle type is the
                // default value, and the search text and operation id are echoed back.
                return ValueTask.FromResult(new ValueTuple<IEnumerable<int>, int, Controls.SuperSearchProvidedHandleTypes, string, TId>(idBuffer, idBuffer.Count, default(Controls.SuperSearchProvidedHandleTypes), searchText, operationId));
            }
        }

        /// <summary>
        /// Function object that turns a sorted-list index into a table row whose id is that index,
        /// with empty text and fixed flag values.
        /// </summary>
        [Serializable]
        internal sealed class MilestoneRowFactory : FSharpFunc<int, Controls.SuperListBoxItem>
        {
            [DebuggerNonUserCode]
            internal MilestoneRowFactory()
            {
            }

            public override Controls.SuperListBoxItem Invoke(int idx)
            {
                return new Controls.SuperListBoxItem(idx, "", -1, 0, true, false, false, false, false);
            }

            internal static readonly MilestoneRowFactory Instance = new MilestoneRowFactory();
        }

        /// <summary>
        /// Progress target for the scan job that writes each reported percent to PercentComplete.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto)]
        internal sealed class ScanProgressHandler
        {
            public ExportXerCatalogVM @this;

            internal void Invoke(int percent)
            {
                @this.updatePercentComplete(percent);
            }
        }

        /// <summary>
        /// Holds the job's two pools so its Invoke can serve as Parallel.ForEach's per-worker init
        /// delegate.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto)]
        internal sealed class ScanLocalInit
        {
            public ConcurrentStack<Drarotro.Cs.ActivityStringsSet> stringsSets;

            public ConcurrentStack<List<(string, System.Text.Encoding)>> fileEncodings;

            public ScanLocalInit(ConcurrentStack<Drarotro.Cs.ActivityStringsSet> stringsSets, ConcurrentStack<List<(string, System.Text.Encoding)>> fileEncodings)
            {
                this.stringsSets = stringsSets;
                this.fileEncodings = fileEncodings;
            }

            internal (Drarotro.Cs.ActivityStringsSet, List<(string, System.Text.Encoding)>) Invoke()
            {
                return XerCatalog.popScanLocals(stringsSets, fileEncodings);
            }
        }

        /// <summary>
        /// Captures the scan job's shared state so Invoke can serve as the loop body. Each range
        /// tuple is a half-open [Item1, Item2) span of file indices.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto)]
        internal sealed class ScanRangeBody
        {
            public ExportXerCatalogVM @this;

            public CancellationToken token;

            public IProgress<int> progress;

            public string[] files;

            public double totalFiles;

            public FSharpRef<int> filesProcessed;

            public (string, FSharpResult<int, Drarotro.XerCatalogParser.ParseFileCatalogError>)[] results;

            public ScanRangeBody(ExportXerCatalogVM @this, CancellationToken token, IProgress<int> progress, string[] files, double totalFiles, FSharpRef<int> filesProcessed, (string, FSharpResult<int, Drarotro.XerCatalogParser.ParseFileCatalogError>)[] results)
            {
                this.@this = @this;
                this.token = token;
                this.progress = progress;
                this.files = files;
                this.totalFiles = totalFiles;
                this.filesProcessed = filesProcessed;
                this.results = results;
            }

            internal (Drarotro.Cs.ActivityStringsSet, List<(string, System.Text.Encoding)>) Invoke(Tuple<int, int> range, System.Threading.Tasks.ParallelLoopState loopState, long loopIndex, (Drarotro.Cs.ActivityStringsSet, List<(string, System.Text.Encoding)>) locals)
            {
                return XerCatalog.scanFileRange<System.Threading.Tasks.ParallelLoopState, long>(this.@this, token, progress, files, totalFiles, results, filesProcessed, range.Item1, range.Item2, loopState, loopIndex, locals);
            }
        }

        /// <summary>
        /// Per-worker finally delegate that returns the worker's set and list to the pools.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto)]
        internal sealed class ScanLocalFinally
        {
            public ConcurrentStack<Drarotro.Cs.ActivityStringsSet> stringsSets;

            public ConcurrentStack<List<(string, System.Text.Encoding)>> fileEncodings;

            public ScanLocalFinally(ConcurrentStack<Drarotro.Cs.ActivityStringsSet> stringsSets, ConcurrentStack<List<(string, System.Text.Encoding)>> fileEncodings)
            {
                this.stringsSets = stringsSets;
                this.fileEncodings = fileEncodings;
            }

            internal void Invoke((Drarotro.Cs.ActivityStringsSet, List<(string, System.Text.Encoding)>) locals)
            {
                XerCatalog.pushScanLocals(stringsSets, fileEncodings, locals);
            }
        }

        /// <summary>
        /// Lists the .xer files, parses them all in parallel, and returns the sorted activity
        /// strings, the total project count and each file's encoding.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto)]
        internal sealed class ScanXersJob
        {
            public ExportXerCatalogVM @this;

            public CancellationToken token;

            public IProgress<int> progress;

            internal (Drarotro.Cs.ActivityStringsSortedList, int, List<(string, System.Text.Encoding)>) Invoke()
            {
                string[] files;
                try
                {
                    SearchOption searchOption;
                    // Reads the folder and the subfolder option from the view model at the moment
                    // the job runs.
                    if (this.@this.includeSubDirectories == true)
                    {
                        searchOption = SearchOption.AllDirectories;
                    }
                    else
                    {
                        searchOption = SearchOption.TopDirectoryOnly;
                    }

                    files = Directory.GetFiles(this.@this.xerDirectory, "*.xer", searchOption);
                }
                catch (Exception exception)
                {
                    // DirectoryNotFoundException derives from IOException, so it is tested before
                    // the general IOException case.
                    if (exception is DirectoryNotFoundException)
                    {
                        throw new ErrorMessageException("Export failed: could not find the specified .xers folder.");
                    }

                    if (exception is UnauthorizedAccessException)
                    {
                        throw new ErrorMessageException("Export failed: insufficient permission to scan the specified folder for .xers.");
                    }

                    // An IOException whose HResult has 32 in its low 16 bits maps to the
                    // locked-file message.
                    if (exception is IOException ioException && (ioException.HResult & 0xffff) - 32 == 0)
                    {
                        throw new ErrorMessageException("Export failed: one or more of the .xers is currently locked by another application.");
                    }

                    // Any other failure while listing the folder gets the generic message.
                    throw new ErrorMessageException("Export failed: the .xer folder could not be scanned for an unknown reason; please contact Belrovel.");
                }

                double totalFiles = files.Length;
                // One shared counter cell for all workers, passed to updateScanProgress. The
                // results array below gets one slot per file, filled by index.
                FSharpRef<int> filesProcessed = new FSharpRef<int>(0);
                (string, FSharpResult<int, Drarotro.XerCatalogParser.ParseFileCatalogError>)[] results = ArrayModule.ZeroCreate<(string, FSharpResult<int, Drarotro.XerCatalogParser.ParseFileCatalogError>)>(files.Length);
                ConcurrentStack<Drarotro.Cs.ActivityStringsSet> stringsSets = new ConcurrentStack<Drarotro.Cs.ActivityStringsSet>();
                ConcurrentStack<List<(string, System.Text.Encoding)>> fileEncodings = new ConcurrentStack<List<(string, System.Text.Encoding)>>();
                // Splits indices 0 to files.Length into contiguous half-open ranges. With no files
                // there are no ranges, the body never runs and both pools stay empty.
                OrderablePartitioner<Tuple<int, int>> ranges = System.Collections.Concurrent.Partitioner.Create(0, files.Length);
                ParallelOptions parallelOptions = new ParallelOptions()
                {
                    CancellationToken = token
                };

                // Leaves one processor free but never goes below 1. With 8 processors the limit is
                // 7, and with 2 or 1 processors it is 1.
                int computeStepValue = Environment.ProcessorCount - 1;
                int computeMaxDegreeOfParallelism;
                if (1 < computeStepValue)
                {
                    computeMaxDegreeOfParallelism = computeStepValue;
                }
                else
                {
                    computeMaxDegreeOfParallelism = 1;
                }

                parallelOptions.MaxDegreeOfParallelism = computeMaxDegreeOfParallelism;
                // Init runs once per worker task, the body once per range, and finally once per
                // task. A cancelled token makes ForEach throw OperationCanceledException.
                System.Threading.Tasks.Parallel.ForEach<Tuple<int, int>, (Drarotro.Cs.ActivityStringsSet, List<(string, System.Text.Encoding)>)>(ranges, parallelOptions, new System.Func<(Drarotro.Cs.ActivityStringsSet, List<(string, System.Text.Encoding)>)>(new ScanLocalInit(stringsSets, fileEncodings).Invoke), new System.Func<Tuple<int, int>, System.Threading.Tasks.ParallelLoopState, long, (Drarotro.Cs.ActivityStringsSet, List<(string, System.Text.Encoding)>), (Drarotro.Cs.ActivityStringsSet, List<(string, System.Text.Encoding)>)>(new ScanRangeBody(this.@this, token, progress, files, totalFiles, filesProcessed, results).Invoke), new System.Action<(Drarotro.Cs.ActivityStringsSet, List<(string, System.Text.Encoding)>)>(new ScanLocalFinally(stringsSets, fileEncodings).Invoke));
                // Stops here if cancellation arrived after the last range finished.
                token.ThrowIfCancellationRequested();
                Drarotro.Cs.ActivityStringsSet activityStringsSet;
                // The pool is empty only when no worker ran, and then an empty set is used.
                if (stringsSets.Count == 0)
                {
                    activityStringsSet = new Drarotro.Cs.ActivityStringsSet();
                }
                else
                {
                    Drarotro.Cs.ActivityStringsSet[] sets = stringsSets.ToArray();
                    // The first pooled set absorbs all the others. Each merged entry of the array
                    // is then set to null.
                    Drarotro.Cs.ActivityStringsSet merged = sets[0];
                    int j = 1;
                    while (j < sets.Length)
                    {
                        merged.AddRange(sets[j]);
                        sets[j] = null;
                        j = j + 1;
                    }

                    activityStringsSet = merged;
                }

                List<(string, System.Text.Encoding)> list;
                if (fileEncodings.Count == 0)
                {
                    list = new List<(string, System.Text.Encoding)>();
                }
                else
                {
                    // Concatenates every worker's file-encoding list. The order follows the
                    // stack's order, not the original file order.
                    List<(string, System.Text.Encoding)>[] lists = fileEncodings.ToArray();
                    List<(string, System.Text.Encoding)> mergedList = lists[0];
                    int j = 1;
                    while (j < lists.Length)
                    {
                        mergedList.AddRange(lists[j]);
                        j = j + 1;
                    }

                    list = mergedList;
                }

                // Adds the Ok project counts, with failed files counting 0. checked makes a total
                // above int.MaxValue throw OverflowException.
                int totalProjects = 0;
                int i = 0;
                while (i < results.Length)
                {
                    FSharpResult<int, Drarotro.XerCatalogParser.ParseFileCatalogError> result = results[i].Item2;
                    int projects;
                    if (result.Tag == FSharpResult<int, Drarotro.XerCatalogParser.ParseFileCatalogError>.Tags.Ok)
                    {
                        projects = result.ResultValue;
                    }
                    else
                    {
                        projects = 0;
                    }

                    totalProjects = checked(totalProjects + projects);
                    i = i + 1;
                }

                token.ThrowIfCancellationRequested();
                // Reports 90 before sorting and 99 after. The token lets BuildSortedList stop
                // early.
                progress.Report(90);
                Drarotro.Cs.ActivityStringsSortedList sortedStringsList = activityStringsSet.BuildSortedList(token);
                progress.Report(99);
                return (sortedStringsList, totalProjects, list);
            }
        }

        /// <summary>
        /// Progress target for the export job that forwards each percent to PercentComplete.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto)]
        internal sealed class ExportProgressHandler
        {
            public ExportXerCatalogVM @this;

            internal void Invoke(int percent)
            {
                @this.updatePercentComplete(percent);
            }
        }

        /// <summary>
        /// Holds the selected IDs and the strings pool so Invoke can serve as the export loop's
        /// per-worker init.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto)]
        internal sealed class ExportLocalInit
        {
            public string[] selectedActivityIds;

            public ConcurrentStack<Drarotro.Cs.ActivityStringsSet> stringsSets;

            public ExportLocalInit(string[] selectedActivityIds, ConcurrentStack<Drarotro.Cs.ActivityStringsSet> stringsSets)
            {
                this.selectedActivityIds = selectedActivityIds;
                this.stringsSets = stringsSets;
            }

            internal (Drarotro.Cs.ActivityIdSet, Drarotro.Cs.ActivityStringsSet) Invoke()
            {
                return XerCatalog.popExportLocals(selectedActivityIds, stringsSets);
            }
        }

        /// <summary>
        /// Captures the export job's shared state so Invoke can serve as the loop body over
        /// half-open file index ranges.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto)]
        internal sealed class ExportRangeBody
        {
            public ExportXerCatalogVM @this;

            public CancellationToken token;

            public IProgress<int> progress;

            public string[] files;

            public double totalFiles;

            public FSharpRef<int> filesProcessed;

            public (string, FSharpResult<Drarotro.XerCatalogParser.FileCatalog, Drarotro.XerCatalogParser.ParseFileCatalogError>)[] results;

            public ExportRangeBody(ExportXerCatalogVM @this, CancellationToken token, IProgress<int> progress, string[] files, double totalFiles, FSharpRef<int> filesProcessed, (string, FSharpResult<Drarotro.XerCatalogParser.FileCatalog, Drarotro.XerCatalogParser.ParseFileCatalogError>)[] results)
            {
                this.@this = @this;
                this.token = token;
                this.progress = progress;
                this.files = files;
                this.totalFiles = totalFiles;
                this.filesProcessed = filesProcessed;
                this.results = results;
            }

            internal (Drarotro.Cs.ActivityIdSet, Drarotro.Cs.ActivityStringsSet) Invoke(Tuple<int, int> range, System.Threading.Tasks.ParallelLoopState loopState, long loopIndex, (Drarotro.Cs.ActivityIdSet, Drarotro.Cs.ActivityStringsSet) locals)
            {
                return XerCatalog.exportFileRange<System.Threading.Tasks.ParallelLoopState, long>(this.@this, token, progress, files, totalFiles, results, filesProcessed, range.Item1, range.Item2, loopState, loopIndex, locals);
            }
        }

        /// <summary>
        /// Only the strings set goes back to the pool. The worker's ActivityIdSet is dropped.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto)]
        internal sealed class ExportLocalFinally
        {
            public ConcurrentStack<Drarotro.Cs.ActivityStringsSet> stringsSets;

            public ExportLocalFinally(ConcurrentStack<Drarotro.Cs.ActivityStringsSet> stringsSets)
            {
                this.stringsSets = stringsSets;
            }

            internal void Invoke((Drarotro.Cs.ActivityIdSet, Drarotro.Cs.ActivityStringsSet) locals)
            {
                stringsSets.Push(locals.Item2);
            }
        }

        /// <summary>
        /// Parses every .xer file against the selected IDs, writes the catalog workbook, and
        /// returns the sorted strings and the count of projects that are not external stubs. The
        /// folder, the options, the path and the IDs are held in the job's own fields, not read
        /// from the view model.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto)]
        internal sealed class ExportCatalogJob
        {
            public ExportXerCatalogVM @this;

            public CancellationToken token;

            public IProgress<int> progress;

            public bool includeSubDirectories;

            public string exportPath;

            public string[] selectedActivityIds;

            public string xerDirectory;

            public string xerDirectoryDirectory;

            internal (Drarotro.Cs.ActivityStringsSortedList, int) Invoke()
            {
                string[] files;
                try
                {
                    SearchOption searchOption;
                    // Uses the job's own copy of the subfolder option.
                    if (this.includeSubDirectories == true)
                    {
                        searchOption = SearchOption.AllDirectories;
                    }
                    else
                    {
                        searchOption = SearchOption.TopDirectoryOnly;
                    }

                    files = Directory.GetFiles(this.xerDirectory, "*.xer", searchOption);
                }
                catch (Exception exception)
                {
                    if (exception is DirectoryNotFoundException)
                    {
                        throw new ErrorMessageException("Export failed: could not find the specified .xers folder.");
                    }

                    if (exception is UnauthorizedAccessException)
                    {
                        throw new ErrorMessageException("Export failed: insufficient permission to scan the specified folder for .xers.");
                    }

                    // Same mapping as the scan job: the low 16 bits of HResult equal to 32 give
                    // the locked-file message.
                    if (exception is IOException ioException && (ioException.HResult & 0xffff) - 32 == 0)
                    {
                        throw new ErrorMessageException("Export failed: one or more of the .xers is currently locked by another application.");
                    }

                    throw new ErrorMessageException("Export failed: the .xer folder could not be scanned for an unknown reason; please contact Belrovel.");
                }

                double totalFiles = files.Length;
                FSharpRef<int> filesProcessed = new FSharpRef<int>(0);
                (string, FSharpResult<Drarotro.XerCatalogParser.FileCatalog, Drarotro.XerCatalogParser.ParseFileCatalogError>)[] results = ArrayModule.ZeroCreate<(string, FSharpResult<Drarotro.XerCatalogParser.FileCatalog, Drarotro.XerCatalogParser.ParseFileCatalogError>)>(files.Length);
                ConcurrentStack<Drarotro.Cs.ActivityStringsSet> stringsSets = new ConcurrentStack<Drarotro.Cs.ActivityStringsSet>();
                // Same half-open range split as the scan. An empty folder produces no ranges.
                OrderablePartitioner<Tuple<int, int>> ranges = System.Collections.Concurrent.Partitioner.Create(0, files.Length);
                ParallelOptions parallelOptions = new ParallelOptions()
                {
                    CancellationToken = token
                };

                int computeStepValue = Environment.ProcessorCount - 1;
                int computeMaxDegreeOfParallelism;
                if (1 < computeStepValue)
                {
                    computeMaxDegreeOfParallelism = computeStepValue;
                }
                else
                {
                    computeMaxDegreeOfParallelism = 1;
                }

                parallelOptions.MaxDegreeOfParallelism = computeMaxDegreeOfParallelism;
                // Each worker parses with its own ID set and a pooled strings set. Cancellation
                // surfaces as OperationCanceledException from ForEach.
                System.Threading.Tasks.Parallel.ForEach<Tuple<int, int>, (Drarotro.Cs.ActivityIdSet, Drarotro.Cs.ActivityStringsSet)>(ranges, parallelOptions, new System.Func<(Drarotro.Cs.ActivityIdSet, Drarotro.Cs.ActivityStringsSet)>(new ExportLocalInit(this.selectedActivityIds, stringsSets).Invoke), new System.Func<Tuple<int, int>, System.Threading.Tasks.ParallelLoopState, long, (Drarotro.Cs.ActivityIdSet, Drarotro.Cs.ActivityStringsSet), (Drarotro.Cs.ActivityIdSet, Drarotro.Cs.ActivityStringsSet)>(new ExportRangeBody(this.@this, token, progress, files, totalFiles, filesProcessed, results).Invoke), new System.Action<(Drarotro.Cs.ActivityIdSet, Drarotro.Cs.ActivityStringsSet)>(new ExportLocalFinally(stringsSets).Invoke));
                token.ThrowIfCancellationRequested();
                Drarotro.Cs.ActivityStringsSet activityStringsSet;
                if (stringsSets.Count == 0)
                {
                    activityStringsSet = new Drarotro.Cs.ActivityStringsSet();
                }
                else
                {
                    Drarotro.Cs.ActivityStringsSet[] sets = stringsSets.ToArray();
                    Drarotro.Cs.ActivityStringsSet merged = sets[0];
                    int j = 1;
                    while (j < sets.Length)
                    {
                        merged.AddRange(sets[j]);
                        sets[j] = null;
                        j = j + 1;
                    }

                    activityStringsSet = merged;
                }

                int totalProjects = 0;
                int i = 0;
                while (i < results.Length)
                {
                    FSharpResult<Drarotro.XerCatalogParser.FileCatalog, Drarotro.XerCatalogParser.ParseFileCatalogError> result = results[i].Item2;
                    int projects;
                    if (result.Tag == FSharpResult<Drarotro.XerCatalogParser.FileCatalog, Drarotro.XerCatalogParser.ParseFileCatalogError>.Tags.Ok)
                    {
                        Drarotro.XerCatalogParser.FileCatalog fileCatalog = result.ResultValue;
                        // Only projects that are not external stubs count. A file with 3 projects,
                        // one of them a stub, adds 2.
                        projects = Array.FindAll(fileCatalog.projects, project => !project.IsExternalStub).Length;
                    }
                    else
                    {
                        projects = 0;
                    }

                    totalProjects = checked(totalProjects + projects);
                    i = i + 1;
                }

                token.ThrowIfCancellationRequested();
                // The export reports 80 before sorting and 90 after, leaving room for the workbook
                // write before 99.
                progress.Report(80);
                Drarotro.Cs.ActivityStringsSortedList sortedStringsList = activityStringsSet.BuildSortedList(token);
                progress.Report(90);
                // Becomes true as soon as any file lies deeper than the chosen folder, and then
                // stays true for the rest of the loop.
                bool anyFileInSubDirectory = false;
                string[] fileNamesToMaybeCompress = new string[results.Length];
                i = 0;
                while (i < fileNamesToMaybeCompress.Length)
                {
                    string file = results[i].Item1;
                    string fileName;
                    try
                    {
                        string nameWithoutExtension = Path.GetFileNameWithoutExtension(file);
                        if (anyFileInSubDirectory)
                        {
                            anyFileInSubDirectory = true;
                        }
                        else
                        {
                            // The path minus the name, the ".xer" extension (4 characters) and one
                            // separator gives the length of the file's folder. With folder "C:\x"
                            // (4 characters), "C:\x\a.xer" gives 10-1-5 = 4, which is not greater
                            // than 4. "C:\x\s\a.xer" gives 12-1-5 = 6, which is, so the flag is
                            // set.
                            anyFileInSubDirectory = file.Length - nameWithoutExtension.Length - 5 > this.xerDirectory.Length;
                        }

                        fileName = nameWithoutExtension;
                    }
                    catch (Exception)
                    {
                        // If the path cannot be parsed, the full path is used as the name and the
                        // file is treated as being in a subfolder.
                        anyFileInSubDirectory = true;
                        fileName = file;
                    }

                    fileNamesToMaybeCompress[i] = fileName;
                    i = i + 1;
                }

                // Writes the workbook from the names, the selected IDs and the parse results,
                // passing the subfolder flag and xerDirectoryDirectory as they stand.
                XerCatalog.exportCatalogWorkbook<Drarotro.XerCatalogParser.ParseFileCatalogError>(token, anyFileInSubDirectory, false, fileNamesToMaybeCompress, this.xerDirectoryDirectory, this.selectedActivityIds, results, this.exportPath);
                progress.Report(99);
                return (sortedStringsList, totalProjects);
            }
        }

        [Serializable]
        [CompilationMapping(SourceConstructFlags.ObjectType)]
        public partial class BrowseXerDirCommand : ICommand
        {
            /// <summary>
            /// View model the folder-browse command works on.
            /// </summary>
            internal ExportXerCatalogVM vm;

            /// <summary>
            /// F# event that ICommand's event subscriptions for this command are attached to.
            /// </summary>
            internal FSharpEvent<EventHandler, EventArgs> ev;
        }

        [Serializable]
        [CompilationMapping(SourceConstructFlags.ObjectType)]
        public partial class CancelCommand : ICommand
        {
            /// <summary>
            /// View model the cancel command works on. The other commands below likewise keep a
            /// reference to the view model and an F# event.
            /// </summary>
            internal ExportXerCatalogVM vm;

            internal FSharpEvent<EventHandler, EventArgs> ev;
        }

        [Serializable]
        [CompilationMapping(SourceConstructFlags.ObjectType)]
        public partial class EnterIdCommand : ICommand
        {
            internal ExportXerCatalogVM vm;

            internal FSharpEvent<EventHandler, EventArgs> ev;
        }

        [Serializable]
        [CompilationMapping(SourceConstructFlags.ObjectType)]
        public partial class ProceedCommand : ICommand
        {
            internal ExportXerCatalogVM vm;

            internal FSharpEvent<EventHandler, EventArgs> ev;
        }

        [Serializable]
        [CompilationMapping(SourceConstructFlags.ObjectType)]
        public partial class RemoveAllIdsCommand : ICommand
        {
            internal ExportXerCatalogVM vm;

            internal FSharpEvent<EventHandler, EventArgs> ev;
        }

        [Serializable]
        [CompilationMapping(SourceConstructFlags.ObjectType)]
        public partial class RemoveIdCommand : ICommand
        {
            internal ExportXerCatalogVM vm;

            internal FSharpEvent<EventHandler, EventArgs> ev;
        }

        [Serializable]
        [CompilationMapping(SourceConstructFlags.ObjectType)]
        public partial class SelectIdFromTableCommand : ICommand
        {
            internal ExportXerCatalogVM vm;

            internal FSharpEvent<EventHandler, EventArgs> ev;
        }
    }
}
