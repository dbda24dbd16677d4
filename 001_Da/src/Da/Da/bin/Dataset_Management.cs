/*
 * Defines dataset-management data types and the view model behind a schedule-merge dialog.
 * StoredDataset is an immutable record of a loaded dataset. Its equality, hashing and ordering all
 * use the same nine fields, so it can be used as a key or sorted. NodeStats gets equality over its
 * three counters, two further fields and a name suggestion. StoredDatasetsSearchProvider answers
 * search-box queries by matching dataset names and returning their list-box ids. ScheduleMergeVM
 * holds the merge settings, progress and result, runs the merge through Proceed, and while busy
 * defers a close or exit by cancelling the running session first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using System.Windows;

using Da.Views;
using Controls;

using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

namespace Da
{
    public static partial class DatasetManagement
    {
        [Serializable]
        public sealed partial class StoredDataset : IEquatable<StoredDataset>, IStructuralEquatable, IComparable<StoredDataset>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// Stores each argument as given and checks none of them. Null strings and tuples are
            /// tolerated by the comparison, equality and hashing members below.
            /// </summary>
            public StoredDataset(Guid id, int listBoxId, string path, int encodingIdx, string name, DateTime firstLoad, DateTime lastLoad, Tuple<int, int, int> createdVersion, Tuple<int, int, int> migratedVersion)
            {
                this.id = id;
                this.listBoxId = listBoxId;
                this.path = path;
                this.encodingIdx = encodingIdx;
                this.name = name;
                this.firstLoad = firstLoad;
                this.lastLoad = lastLoad;
                this.createdVersion = createdVersion;
                this.migratedVersion = migratedVersion;
            }

            /// <summary>
            /// Declared first and compared first in CompareTo, so datasets sort by id before any
            /// other field.
            /// </summary>
            public Guid id { get; }
            /// <summary>
            /// This is the value the search provider returns as the handle of a matching dataset.
            /// </summary>
            public int listBoxId { get; }
            public string path { get; }
            public int encodingIdx { get; }
            public string name { get; }
            public DateTime firstLoad { get; }
            public DateTime lastLoad { get; }
            /// <summary>
            /// Three-part version tuples, ordered component by component when compared.
            /// </summary>
            public Tuple<int, int, int> createdVersion { get; }
            public Tuple<int, int, int> migratedVersion { get; }

            public override string ToString()
            {
                // The doubled braces in the interpolated string emit literal braces, giving output
                // like { id = ...; path = "..."; ... }.
                return $"{{ id = {id}; listBoxId = {listBoxId}; path = \"{path}\"; encodingIdx = {encodingIdx}; name = \"{name}\"; firstLoad = {firstLoad}; lastLoad = {lastLoad}; createdVersion = {createdVersion}; migratedVersion = {migratedVersion} }}";
            }

            /// <summary>
            /// Orders lexicographically over the fields in declaration order and returns the first
            /// nonzero result. A null argument returns 1, so null sorts before every instance.
            /// Strings compare ordinally, so "B" sorts before "a".
            /// </summary>
            public int CompareTo(StoredDataset obj)
            {
                if (obj == null)
                {
                    return 1;
                }

                int result = id.CompareTo(obj.id);
                if (result != 0) return result;
                result = listBoxId.CompareTo(obj.listBoxId);
                if (result != 0) return result;
                result = string.CompareOrdinal(path, obj.path);
                if (result != 0) return result;
                result = encodingIdx.CompareTo(obj.encodingIdx);
                if (result != 0) return result;
                result = string.CompareOrdinal(name, obj.name);
                if (result != 0) return result;
                result = firstLoad.CompareTo(obj.firstLoad);
                if (result != 0) return result;
                result = lastLoad.CompareTo(obj.lastLoad);
                if (result != 0) return result;
                // The default comparer for Tuple compares Item1, then Item2, then Item3, and
                // places null before any tuple. For example, (1,2,3) against (1,3,0) is negative,
                // decided at the second component.
                result = Comparer<Tuple<int, int, int>>.Default.Compare(createdVersion, obj.createdVersion);
                if (result != 0) return result;
                return Comparer<Tuple<int, int, int>>.Default.Compare(migratedVersion, obj.migratedVersion);
            }

            /// <summary>
            /// The cast throws InvalidCastException for a non-null object of another type. A null
            /// object reaches the typed overload and returns 1.
            /// </summary>
            public int CompareTo(object obj)
            {
                return CompareTo((StoredDataset)obj);
            }

            /// <summary>
            /// The supplied comparer is ignored, so the ordering is always the field-by-field one
            /// above.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                return CompareTo((StoredDataset)obj);
            }

            /// <summary>
            /// Combines all nine fields, the same ones Equals tests, so equal instances hash
            /// equally. The comparer argument is not used.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                var hash = new HashCode();
                hash.Add(id);
                hash.Add(listBoxId);
                hash.Add(path);
                hash.Add(encodingIdx);
                hash.Add(name);
                hash.Add(firstLoad);
                hash.Add(lastLoad);
                hash.Add(createdVersion);
                hash.Add(migratedVersion);
                return hash.ToHashCode();
            }

            public override int GetHashCode()
            {
                // Delegates to the structural overload, which ignores its comparer, so the F#
                // generic comparer passed here has no effect on the result.
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Ignores the comparer and falls back to plain field equality.
            /// </summary>
            public bool Equals(StoredDataset obj, IEqualityComparer comp)
            {
                return Equals(obj);
            }

            public bool Equals(object obj, IEqualityComparer comp)
            {
                return obj is StoredDataset other && Equals(other, comp);
            }

            public bool Equals(StoredDataset obj)
            {
                // Strings compare ordinally and case-sensitively. The version tuples go through
                // the static object.Equals, which treats two nulls as equal and otherwise compares
                // the tuples by value.
                return obj != null
                    && id == obj.id
                    && listBoxId == obj.listBoxId
                    && string.Equals(path, obj.path)
                    && encodingIdx == obj.encodingIdx
                    && string.Equals(name, obj.name)
                    && DateTime.Equals(firstLoad, obj.firstLoad)
                    && DateTime.Equals(lastLoad, obj.lastLoad)
                    && Equals(createdVersion, obj.createdVersion)
                    && Equals(migratedVersion, obj.migratedVersion);
            }

            public override bool Equals(object obj)
            {
                return obj is StoredDataset other && Equals(other);
            }
        }

        public sealed partial class NodeStats
        {
            /// <summary>
            /// Uses the supplied comparer for _snapshotsWithDuplicateDataDates and _removableNodes,
            /// so the caller decides how those two are compared. The counters compare with == and
            /// the name suggestion compares ordinally.
            /// </summary>
            public bool Equals(NodeStats obj, IEqualityComparer comp)
            {
                return obj != null
                    && _numActiveSnapshots == obj._numActiveSnapshots
                    && _numActiveNodesWithStorageErrors == obj._numActiveNodesWithStorageErrors
                    && _numActiveSnapshotsWithDataErrors == obj._numActiveSnapshotsWithDataErrors
                    && comp.Equals(_snapshotsWithDuplicateDataDates, obj._snapshotsWithDuplicateDataDates)
                    && comp.Equals(_removableNodes, obj._removableNodes)
                    && string.Equals(_nameSuggestion, obj._nameSuggestion);
            }

            public bool Equals(object obj, IEqualityComparer comp)
            {
                return obj is NodeStats other && Equals(other, comp);
            }

            public bool Equals(NodeStats obj)
            {
                // Here those two fields go through the static object.Equals instead, so their own
                // Equals decides.
                return obj != null
                    && _numActiveSnapshots == obj._numActiveSnapshots
                    && _numActiveNodesWithStorageErrors == obj._numActiveNodesWithStorageErrors
                    && _numActiveSnapshotsWithDataErrors == obj._numActiveSnapshotsWithDataErrors
                    && Equals(_snapshotsWithDuplicateDataDates, obj._snapshotsWithDuplicateDataDates)
                    && Equals(_removableNodes, obj._removableNodes)
                    && string.Equals(_nameSuggestion, obj._nameSuggestion);
            }

            public override bool Equals(object obj)
            {
                return obj is NodeStats other && Equals(other);
            }
        }

        [Serializable]
        public class StoredDatasetsSearchProvider : ISuperSearchBoxProvider
        {
            /// <summary>
            /// Starts empty, so a search made before any datasets are assigned returns no matches
            /// rather than failing.
            /// </summary>
            internal StoredDataset[] storedDatasets = Array.Empty<StoredDataset>();
            /// <summary>
            /// A single buffer is reused across searches, and the result returned is this same
            /// list. A caller must finish reading it before the next search, which clears it.
            /// </summary>
            internal List<int> resultsBuf = new List<int>();

            ValueTask<(IEnumerable<int>, int, SuperSearchProvidedHandleTypes, string, TOperationId)> ISuperSearchBoxProvider.GetFilteredInHandles<TOperationId>(string searchText, TOperationId operationId)
            {
                // Reads the field once, so the loop works on one array even if the field is
                // replaced meanwhile.
                var storedDatasets = this.storedDatasets;
                resultsBuf.Clear();

                foreach (var dataset in storedDatasets)
                {
                    // This is a case-insensitive substring match, so "sales" matches "Q1 Sales
                    // Data". An empty search text matches every dataset, and a null one makes
                    // Contains throw ArgumentNullException.
                    if (dataset.name.Contains(searchText, StringComparison.OrdinalIgnoreCase))
                    {
                        resultsBuf.Add(dataset.listBoxId);
                    }
                }

                // Completes synchronously. It returns the matched ids, their count and the Int32
                // handle type, and echoes the search text and operation id so the caller can pair
                // the result with its request.
                return ValueTask.FromResult<(IEnumerable<int>, int, SuperSearchProvidedHandleTypes, string, TOperationId)>(
                    ((IEnumerable<int>)resultsBuf, resultsBuf.Count, SuperSearchProvidedHandleTypes.Int32, searchText, operationId));
            }
        }

        [Serializable]
        internal class ErrorMessageException : Exception, IStructuralEquatable
        {
            /// <summary>
            /// Holds the message text. It stays null when the parameterless constructor is used.
            /// </summary>
            internal string data0;

            internal ErrorMessageException(string data0)
            {
                this.data0 = data0;
            }

            internal ErrorMessageException()
            {
            }

            /// <summary>
            /// Restores only the base Exception state from the serialization data.
            /// </summary>
            protected ErrorMessageException(SerializationInfo info, StreamingContext context) : base(info, context)
            {
            }

            internal string Data0 => data0;

            /// <summary>
            /// For example, Data0 = disk full gives the message ErrorMessageException "disk full".
            /// </summary>
            public override string Message => $"ErrorMessageException \"{Data0}\"";

            public int GetHashCode(IEqualityComparer comp)
            {
                // Because hash starts at 0, both shift terms are 0, and the result is the constant
                // plus the string's hash code. A null Data0 yields the constant alone, and the
                // comparer is ignored.
                int hash = 0;
                int dataHash = Data0 == null ? 0 : Data0.GetHashCode();
                hash = -1640531527 + (dataHash + ((hash << 6) + (hash >> 2)));
                return hash;
            }

            public override int GetHashCode()
            {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            internal bool Equals(Exception obj, IEqualityComparer comp)
            {
                return Equals(obj);
            }

            public bool Equals(object obj, IEqualityComparer comp)
            {
                // Accepts any Exception here, but the typed overload returns true only for another
                // ErrorMessageException with the same Data0 text, compared ordinally.
                return obj is Exception other && Equals(other, comp);
            }

            internal bool Equals(Exception obj)
            {
                return obj is ErrorMessageException other && string.Equals(Data0, other.Data0);
            }

            public override bool Equals(object obj)
            {
                return obj is Exception other && Equals(other);
            }
        }

        [Serializable]
        public partial class ScheduleMergeVM : INotifyPropertyChanged
        {
            /// <summary>
            /// Read and written through EncodingIdx, whose setter assigns it directly without an
            /// update call.
            /// </summary>
            internal int encodingIdx = 0;
            internal FSharpEvent<PropertyChangedEventHandler, PropertyChangedEventArgs> ev = new FSharpEvent<PropertyChangedEventHandler, PropertyChangedEventArgs>();

            internal FSharpDelegateEvent<Action<bool>> closeRequestedEvent = new FSharpDelegateEvent<Action<bool>>();

            internal BrowseInputDirCommand browseInputDirCommand;

            internal OpenExcelCommand openExcelCommand;

            internal BrowseOutputDirCommand browseOutputDirCommand;

            internal ProceedCommand proceedCommand;

            internal CancelCommand cancelCommand;

            /// <summary>
            /// Cancel, TryClose and TryExit all act through this manager's current session.
            /// </summary>
            internal Helpers.CancellationSessionManager cancellationManager = new Helpers.CancellationSessionManager();

            internal string inputDir = null;
            internal bool autoDetect = false;

            internal string outputDir = null;
            internal bool consolidateOutput = false;

            internal int percentComplete = 0;

            internal string resultMessage = String.Empty;
            internal bool resultMessageIsError = false;

            /// <summary>
            /// isBusy gates TryClose and TryExit. The two flags after it record a close or an exit
            /// that was asked for while busy.
            /// </summary>
            internal bool isBusy = false;
            internal bool overallCloseRequested = false;
            internal bool exitRequested = false;

            internal FSharpValueOption<Task> pendingOperation = FSharpValueOption<Task>.ValueNone;

            [DynamicDependency(
                DynamicallyAccessedMemberTypes.PublicNestedTypes
                | DynamicallyAccessedMemberTypes.PublicFields
                | DynamicallyAccessedMemberTypes.PublicProperties
                | DynamicallyAccessedMemberTypes.PublicMethods, typeof(ScheduleMergeVM))]
            public ScheduleMergeVM()
            {
                @this.contents = this;
                // Each command receives this view model so it can call back into it.
                browseInputDirCommand =
                    new BrowseInputDirCommand(this);

                openExcelCommand = new OpenExcelCommand(this);

                browseOutputDirCommand =
                    new BrowseOutputDirCommand(this);

                proceedCommand = new ProceedCommand(this);

                cancelCommand = new CancelCommand(this);
                init = 1;
            }

            public void OpenExcel(string outputDir)
            {
                // Builds outputDir, then Belrovel, then MergeReport.xlsx with Path.Combine and
                // hands the result to tryOpenInExcel. For example, "out" gives
                // out\Belrovel\MergeReport.xlsx on Windows.
                tryOpenInExcel(Path.Combine(outputDir, "Belrovel", "MergeReport.xlsx"));
            }

            public int EncodingIdx
            {
                get { return encodingIdx; }

                set { encodingIdx = value; }
            }

            /// <summary>Starts running (merging process)</summary>
            public async Task Proceed()
            {
                // The prologue is awaited outside the try, so any exception it throws reaches the
                // caller instead of becoming a result message. The value it yields is passed to
                // both the body and the epilogue.
                var ct = await Proceed_Prologue();
                try
                {
                    // The epilogue runs only if the body returns normally, and both run without
                    // further awaits.
                    Proceed_Body(ct);
                    Proceed_Epilogue(ct);
                }
                catch (Exception ex)
                {
                    // A failure in the body or epilogue is shown through ResultMessage with the
                    // error flag set. It is also logged as a critical error that carries the
                    // exception.
                    SuspendedDebug.printStackTrace(ex);

                    ResultMessage = ex.Message;
                    ResultMessageIsError = true;

                    Comms.logCriticalError(
                        string.Format("An unhandled exception occurred during the merging operation: '{0}'", ex.Message), null, FSharpOption<Exception>.Some(ex));
                }
            }

            public void Cancel()
            {
                // Only requests cancellation of the current session and returns at once, without
                // waiting for the merge to stop.
                cancellationManager.TryCancelCurrentSession();
            }

            /// <summary>
            /// Returns true when idle, so the close may go ahead. While busy it records the
            /// request, cancels, and returns false.
            /// </summary>
            public bool TryClose()
            {
                if (isBusy)
                {
                    // We'll do the cancellation and this will complete later, and
                    //  the caller will also invoke this method later.
                    overallCloseRequested = true;
                    Cancel();
                    return false;
                }
                else
                {
                    return true;
                }
            }

            /// <summary>
            /// Works like TryClose but records an application exit instead of a close.
            /// </summary>
            public bool TryExit()
            {
                if (isBusy)
                {
                    // We'll do the cancellation and this will complete later, and
                    //  the caller will also invoke this method later.
                    exitRequested = true;
                    Cancel();
                    return false;
                }
                else
                {
                    return true;
                }
            }

            public bool CanProceed
            {
                // Checks only that both paths are non-empty. Whether the directories exist is not
                // tested here.
                get { return !String.IsNullOrEmpty(InputDir) && !String.IsNullOrEmpty(OutputDir); }
            }

            /// <summary>
            /// String.Equals is ordinal and null-safe, so assigning the current value, including
            /// null over null, skips updateInputDir.
            /// </summary>
            public string InputDir
            {
                get { return inputDir; }

                set
                {
                    // Let the caller set whatever it wants into `InputDir`, e.g. even a directory path to a non-existing
                    //  path. Then we will elide out the relevant code via the conditional in its setter.
                    if (!String.Equals(value, inputDir))
                    {
                        updateInputDir(value);
                    }
                }
            }

            public bool AutoDetect
            {
                get { return autoDetect; }

                set
                {
                    // updateAutoDetect runs only when the value actually changes.
                    // ConsolidateOutput below follows the same pattern.
                    var setter = value != autoDetect;
                    if (setter)
                    {
                        updateAutoDetect(value);
                    }
                }
            }

            public string OutputDir
            {
                get { return outputDir; }

                set
                {
                    // Let the caller set whatever it wants into `OutputDir`, e.g. even a directory path to a non-existing
                    //  path. Then we will elide out the relevant code via the conditional in its setter.
                    if (!String.Equals(value, outputDir))
                    {
                        updateOutputDir(value);
                    }
                }
            }

            public bool ConsolidateOutput
            {
                get { return consolidateOutput; }

                set
                {
                    var setter = value != consolidateOutput;
                    if (setter)
                    {
                        updateConsolidateOutput(value);
                    }
                }
            }

            public BrowseInputDirCommand BrowseInputDirCommand => browseInputDirCommand;

            public BrowseOutputDirCommand BrowseOutputDirCommand => browseOutputDirCommand;

            public ProceedCommand ProceedCommand => proceedCommand;

            public CancelCommand CancelCommand => cancelCommand;

            public OpenExcelCommand OpenExcelCommand => openExcelCommand;

            public int PercentComplete
            {
                get { return percentComplete; }

                // Unlike the directory and flag setters, this setter and the next three pass every
                // value to their update method without comparing it to the current one.
                set { updatePercentComplete(value); }
            }

            public bool IsBusy
            {
                get { return isBusy; }

                set { updateIsBusy(value); }
            }

            public string ResultMessage
            {
                get { return resultMessage; }

                set { updateResultMessage(value); }
            }

            public bool ResultMessageIsError
            {
                get { return resultMessageIsError; }

                set { updateResultMessageIsError(value); }
            }

            /// <summary>Exposes the close event.</summary>
            public event Action<bool> CloseRequested
            {
                // Add and remove forward to the F# event's Publish, so handlers receive the bool
                // passed when closeRequestedEvent is triggered.
                add { closeRequestedEvent.Publish.AddHandler(value); }
                remove { closeRequestedEvent.Publish.RemoveHandler(value); }
            }
        }
    }
}
