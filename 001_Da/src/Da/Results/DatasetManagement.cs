/*
 * Imports file and folder paths into an opened project's tree of dataset nodes, removes nodes from
 * that tree, re-reads .xer files, and turns snapshot load failures into error titles and
 * descriptions. An import runs ImportPathStep once per path inside a task forLoop. Each step
 * mutates the same refs and lists: the next node id, the root node array, the .xer files to
 * refresh and the storage errors to add. FinishImport then folds that state into a new
 * OpenProjectModel and hands it to refreshXerFiles. RemoveNode walks the tree as a chooser and
 * records each dropped id in a shared set, which IsNotRemoved, KeepStorageError and KeepLoadError
 * test. AddLoadError folds load failures into a map keyed by snapshot id.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using Da.Shared;
using FSharp.Control.Tasks;
using Framework;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Drarotro;
using static Da.DelayCalculation;
using static Drarotro.XerParser;
using Activity = Drarotro.Activity;

namespace Da;

public static partial class DatasetManagement
{
    internal sealed partial class ImportPathStep : FSharpFunc<(string, PathType), TaskBuilder.Step<Unit>>
    {
        /// <summary>
        /// Handles one (path, known type) pair by replacing rootNodes.contents with a new array and
        /// appending to the shared lists. The result is a task step, so a folder import can run
        /// asynchronously before the loop moves to the next path.
        /// </summary>
        public override TaskBuilder.Step<Unit> Invoke((string, PathType) _arg1)
        {
            var path = _arg1.Item1;
            var knownPathType = _arg1.Item2;
            FSharpOption<bool> isDir;
            // Any exception from the existence checks or from GetAttributes counts as "does not
            // exist". The path then takes the missing-path branch below instead of failing the
            // whole import.
            try
            {
                // Both checks are needed because either kind of entry may be present.
                // GetAttributes then decides whether an existing path is a directory.
                if (Directory.Exists(path) || File.Exists(path))
                    isDir = FSharpOption<bool>.Some((File.GetAttributes(path) & FileAttributes.Directory) == FileAttributes.Directory);
                else
                    isDir = null;
            }
            catch (Exception)
            {
                isDir = null;
            }
            if (isDir != null)
            {
                if (isDir.Value)
                {
                    // An existing folder is listed asynchronously. ImportFolderFiles gets the same
                    // shared state, so the nodes and ids it adds carry on from those of earlier
                    // paths.
                    var files = findFilesAsync(path);
                    var importFiles = new ImportFolderFiles(nextNodeId, movedNodeIds, sepIndicesBuffer, xersToRefresh, rootNodes, path);
                    return TaskBuilder.BindS.op_GreaterGreaterEquals<string[], Unit>(TaskBuilder.BindS.Priority1, files).Invoke(importFiles);
                }
                // rootPathInserter returns the new node's id and the new root array. The id is
                // queued with the path so that FinishImport re-reads the file.
                var added = rootPathInserter(sepIndicesBuffer, nextNodeId, path).Invoke(rootNodes.contents);
                xersToRefresh.Add(new Tuple<int, string>(added.Item1, path));
                rootNodes.contents = added.Item2;
                return ContextSensitive.task.Zero();
            }
            // A missing path whose type is unknown is only logged. It gets no node and no storage
            // error.
            if (knownPathType.IsUnknown)
            {
                Log.Verbose("Trying to import non-existent path {path} with Unkown path type", path);
                return ContextSensitive.task.Zero();
            }
            // A missing path of known type still gets a node, so it stays visible in the tree, and
            // an error marks it as not found. It is not queued for refresh.
            var isFile = knownPathType.Equals(PathType.KnownAsFile, LanguagePrimitives.GenericEqualityComparer);
            // A missing file is inserted like an existing one. A missing folder goes through
            // makeMoveNodes, which also receives movedNodeIds.
            var addedMissing = isFile
                ? rootPathInserter(sepIndicesBuffer, nextNodeId, path).Invoke(rootNodes.contents)
                : makeMoveNodes(movedNodeIds, sepIndicesBuffer, nextNodeId, path).Invoke(rootNodes.contents);
            // The error is keyed by the new node's id, so FinishImport can merge it into the
            // model's storage errors.
            storageErrorsToAdd.Add(new Tuple<int, Tuple<string, string>>(addedMissing.Item1, isFile ? fileNotFoundMsgs : folderNotFoundMsgs));
            rootNodes.contents = addedMissing.Item2;
            return ContextSensitive.task.Zero();
        }
    }

    [Serializable]
    internal sealed class AddStorageError : OptimizedClosures.FSharpFunc<FSharpMap<int, Tuple<string, string>>, Tuple<int, Tuple<string, string>>, FSharpMap<int, Tuple<string, string>>>
    {
        [DebuggerNonUserCode]
        internal AddStorageError()
        {
        }
        /// <summary>
        /// Fold step for the storage error map. F# Map.Add replaces any entry already under the id,
        /// so with duplicate ids the later tuple wins.
        /// </summary>
        public override FSharpMap<int, Tuple<string, string>> Invoke(FSharpMap<int, Tuple<string, string>> map, Tuple<int, Tuple<string, string>> tupledArg)
        {
            var id = tupledArg.Item1;
            var _arg2 = tupledArg.Item2;
            return map.Add(id, _arg2);
        }

        /// <summary>
        /// Stateless, so one shared instance serves every fold.
        /// </summary>
        internal static readonly AddStorageError Instance = new AddStorageError();
    }

    [Serializable]
    internal sealed class FinishImport : FSharpFunc<Unit, TaskBuilder.Step<OpenProjectModel>>
    {
        internal FinishImport(OpenProjectModel projectModel, FSharpRef<int> nextNodeId, List<Tuple<int, string>> xersToRefresh, List<Tuple<int, Tuple<string, string>>> storageErrorsToAdd, FSharpRef<IOpenedDatasetNode[]> rootNodes)
        {
            this.projectModel = projectModel;
            this.nextNodeId = nextNodeId;
            this.xersToRefresh = xersToRefresh;
            this.storageErrorsToAdd = storageErrorsToAdd;
            this.rootNodes = rootNodes;
        }

        /// <summary>
        /// The model as it was before the import. Its other fields are copied unchanged into the
        /// result.
        /// </summary>
        public readonly OpenProjectModel projectModel;
        /// <summary>
        /// Shared with ImportPathStep. By the time Invoke runs, this holds the id following the
        /// last one assigned during the import.
        /// </summary>
        public readonly FSharpRef<int> nextNodeId;
        /// <summary>
        /// Pairs of node id and path, in the order the paths were imported.
        /// </summary>
        public readonly List<Tuple<int, string>> xersToRefresh;
        public readonly List<Tuple<int, Tuple<string, string>>> storageErrorsToAdd;
        public readonly FSharpRef<IOpenedDatasetNode[]> rootNodes;

        /// <summary>
        /// Must run only after the path loop has finished, because it reads the refs and lists that
        /// the loop fills.
        /// </summary>
        public override TaskBuilder.Step<OpenProjectModel> Invoke(Unit unitVar)
        {
            // Folds the model's existing storage errors first and then the new ones in list order.
            // A new error for an id that already has one replaces it.
            var storageErrors = SeqModule.Fold<Tuple<int, Tuple<string, string>>, FSharpMap<int, Tuple<string, string>>>(AddStorageError.Instance, projectModel.storageErrors, storageErrorsToAdd);
            // The new model differs from the old only in rootNodes, nextNodeId and storageErrors.
            // The step returns whatever refreshXerFiles produces from that model, not the model
            // itself.
            return TaskBuilder.Step<OpenProjectModel>.NewReturnFrom(refreshXerFiles(xersToRefresh, new OpenProjectModel(projectModel.database, this.rootNodes.contents, projectModel.inactiveNodes, this.nextNodeId.contents, projectModel.alignActivities, storageErrors, projectModel.dataErrors, projectModel.hasNameBeenEdited, projectModel.analysisSetName, projectModel.isBusy, projectModel.isQuickLoadRequested, projectModel.processingMessage, projectModel.nodeStats, projectModel.storedDatasets, projectModel.selectedStoredDatasetIdx, projectModel.storedDatasetsListBoxController, projectModel.storedDatasetsSearchProvider, projectModel.loadedDataset, projectModel.unalignedActivityItems, projectModel.rdaConversionItems, projectModel.xerCatalogModel, projectModel.xerCatalogEncodingIdx, projectModel.scheduleMergeViewModel, projectModel.scheduleMergeEncodingIdx, projectModel.currentEncodingIdx, projectModel.defaultEncodingIdx)));
        }
    }

    [Serializable]
    internal sealed class ImportPaths : FSharpFunc<Unit, TaskBuilder.Step<OpenProjectModel>>
    {
        internal ImportPaths((string, PathType)[] paths, OpenProjectModel projectModel)
        {
            this.paths = paths;
            this.projectModel = projectModel;
        }

        public readonly (string, PathType)[] paths;
        public readonly OpenProjectModel projectModel;

        /// <summary>
        /// Creates the mutable state for one import, loops over the paths and then finishes.
        /// </summary>
        public override TaskBuilder.Step<OpenProjectModel> Invoke(Unit unitVar)
        {
            // With no paths, the model is returned as is and no .xer refresh is started.
            if (paths.Length == 0)
                return TaskBuilder.Step<OpenProjectModel>.NewReturn(this.projectModel);
            // Seeding the refs from the model makes new node ids continue from the existing ones
            // and new nodes join the current roots.
            var nextNodeId = new FSharpRef<int>(projectModel.nextNodeId);
            var movedNodeIds = new HashSet<int>();
            var sepIndicesBuffer = new List<int>();
            var xersToRefresh = new List<Tuple<int, string>>();
            var storageErrorsToAdd = new List<Tuple<int, Tuple<string, string>>>();
            var rootNodes = new FSharpRef<IOpenedDatasetNode[]>(projectModel.rootNodes);
            // combine runs the whole forLoop before FinishImport. That order lets FinishImport see
            // every id, root, refresh path and error that the steps recorded.
            return TaskBuilder.combine<OpenProjectModel>(TaskBuilder.forLoop<(string, PathType)>(paths, new ImportPathStep(nextNodeId, movedNodeIds, sepIndicesBuffer, xersToRefresh, storageErrorsToAdd, rootNodes)), new FinishImport(projectModel, nextNodeId, xersToRefresh, storageErrorsToAdd, rootNodes));
        }
    }

    [Serializable]
    internal sealed class NodeHasId : FSharpFunc<IOpenedDatasetNode, bool>
    {
        internal NodeHasId(int id)
        {
            this.id = id;
        }

        public readonly int id;

        /// <summary>
        /// Predicate for finding a node by id.
        /// </summary>
        public override bool Invoke(IOpenedDatasetNode node)
        {
            return node.Id == id;
        }
    }

    [Serializable]
    internal sealed class SnapshotHasId : FSharpFunc<OpenedSnapshot, bool>
    {
        internal SnapshotHasId(int id)
        {
            this.id = id;
        }

        public readonly int id;

        /// <summary>
        /// Matches a snapshot by its node id, which is the id RemoveNode is looking for.
        /// </summary>
        public override bool Invoke(OpenedSnapshot snap)
        {
            return snap.nodeId == id;
        }
    }

    [Serializable]
    internal sealed class RemoveNode : FSharpFunc<IOpenedDatasetNode, FSharpValueOption<IOpenedDatasetNode>>
    {
        internal RemoveNode(int id, HashSet<int> removedIds)
        {
            this.id = id;
            this.removedIds = removedIds;
        }

        public readonly int id;
        public readonly HashSet<int> removedIds;

        /// <summary>
        /// Chooser over the tree. ValueNone drops a node and ValueSome keeps a node, possibly
        /// rebuilt. Each id it drops goes into removedIds.
        /// </summary>
        public override FSharpValueOption<IOpenedDatasetNode> Invoke(IOpenedDatasetNode node)
        {
            if (node is OpenedFolder)
            {
                var f = (OpenedFolder)node;
                // Removing a folder drops its whole subtree, and collectRemovedIds records the ids
                // within it.
                if (f.nodeId == id)
                {
                    collectRemovedIds(removedIds, node);
                    return default(FSharpValueOption<IOpenedDatasetNode>);
                }
                // Recurses by passing this same chooser over the children, so a match is found at
                // any depth.
                var children = UtilFs.General.choosev<IOpenedDatasetNode, IOpenedDatasetNode>(this, f.children);
                // A folder left with no children is dropped too. For example, removing file 7, the
                // only child of folder 3, also removes folder 3 and adds 3 to removedIds. A folder
                // that was already empty is dropped the same way.
                if (children.Length == 0)
                {
                    removedIds.Add(f.nodeId);
                    return default(FSharpValueOption<IOpenedDatasetNode>);
                }
                // The folder is rebuilt with the filtered children, whether or not anything
                // changed below it.
                return FSharpValueOption<IOpenedDatasetNode>.NewValueSome(new OpenedFolder(f.nodeId, f.normalizedPath, f.displayPath, children));
            }
            else if (node is OpenedXerFile)
            {
                var xf = (OpenedXerFile)node;
                if (xf.nodeId == id)
                {
                    collectRemovedIds(removedIds, node);
                    return default(FSharpValueOption<IOpenedDatasetNode>);
                }
                // The id may name one snapshot inside this file rather than the file itself.
                var schedIdx = ArrayModule.TryFindIndex(new SnapshotHasId(id), xf.snapshots);
                if (!(schedIdx == null))
                {
                    var index = schedIdx.Value;
                    // Only the snapshot's id is recorded. The file stays in the tree even if this
                    // leaves it with no snapshots.
                    removedIds.Add(id);
                    return FSharpValueOption<IOpenedDatasetNode>.NewValueSome(new OpenedXerFile(xf.nodeId, xf.path, xf.displayPath, UtilFs.General.removeAt(index, xf.snapshots)));
                }
                // A file that neither matches nor holds the snapshot is returned unchanged.
                return FSharpValueOption<IOpenedDatasetNode>.NewValueSome(node);
            }
            else
                throw new Exception("impossible");
        }
    }

    [Serializable]
    internal sealed class IsNotRemoved : FSharpFunc<int, bool>
    {
        internal IsNotRemoved(HashSet<int> removedIds)
        {
            this.removedIds = removedIds;
        }

        public readonly HashSet<int> removedIds;

        /// <summary>
        /// True for ids that the last removal did not record.
        /// </summary>
        public override bool Invoke(int id)
        {
            return !removedIds.Contains(id);
        }
    }

    [Serializable]
    internal sealed class KeepStorageError : OptimizedClosures.FSharpFunc<int, Tuple<string, string>, bool>
    {
        internal KeepStorageError(HashSet<int> removedIds)
        {
            this.removedIds = removedIds;
        }

        public readonly HashSet<int> removedIds;

        /// <summary>
        /// Keeps a storage error only if its node was not removed. The message tuple is ignored.
        /// </summary>
        public override bool Invoke(int id, Tuple<string, string> _arg1)
        {
            return !removedIds.Contains(id);
        }
    }

    [Serializable]
    internal sealed class KeepLoadError : OptimizedClosures.FSharpFunc<int, Tuple<string, string>, bool>
    {
        internal KeepLoadError(HashSet<int> removedIds)
        {
            this.removedIds = removedIds;
        }

        public readonly HashSet<int> removedIds;

        /// <summary>
        /// Same test as KeepStorageError, applied to load errors keyed by id.
        /// </summary>
        public override bool Invoke(int id, Tuple<string, string> _arg2)
        {
            return !removedIds.Contains(id);
        }
    }

    [Serializable]
    internal sealed class CollectXerPaths : FSharpFunc<IOpenedDatasetNode, TaskBuilder.Step<Unit>>
    {
        internal CollectXerPaths(List<Tuple<int, string>> xersToRefresh)
        {
            this.xersToRefresh = xersToRefresh;
        }

        public readonly List<Tuple<int, string>> xersToRefresh;

        /// <summary>
        /// Adds the .xer files found under one root to the shared list. collectXersToRefresh is the
        /// function that walks the root.
        /// </summary>
        public override TaskBuilder.Step<Unit> Invoke(IOpenedDatasetNode root)
        {
            collectXersToRefresh(xersToRefresh, root);
            return ContextSensitive.task.Zero();
        }
    }

    [Serializable]
    internal sealed class RefreshCollectedXers : FSharpFunc<Unit, TaskBuilder.Step<OpenProjectModel>>
    {
        internal RefreshCollectedXers(OpenProjectModel projectModel, List<Tuple<int, string>> xersToRefresh)
        {
            this.projectModel = projectModel;
            this.xersToRefresh = xersToRefresh;
        }

        public readonly OpenProjectModel projectModel;
        public readonly List<Tuple<int, string>> xersToRefresh;

        public override TaskBuilder.Step<OpenProjectModel> Invoke(Unit unitVar)
        {
            // Runs after CollectXerPaths has filled the list. The step returns whatever
            // refreshXerFiles produces from the unchanged model.
            return TaskBuilder.Step<OpenProjectModel>.NewReturnFrom(refreshXerFiles(xersToRefresh, this.projectModel));
        }
    }

    [Serializable]
    internal sealed class RefreshAllXers : FSharpFunc<Unit, TaskBuilder.Step<OpenProjectModel>>
    {
        internal RefreshAllXers(OpenProjectModel projectModel)
        {
            this.projectModel = projectModel;
        }

        public readonly OpenProjectModel projectModel;

        /// <summary>
        /// Re-reads every .xer file in the current tree. A fresh list is filled by a loop over the
        /// roots, and combine makes the refresh start only after the loop ends.
        /// </summary>
        public override TaskBuilder.Step<OpenProjectModel> Invoke(Unit unitVar)
        {
            var xersToRefresh = new List<Tuple<int, string>>();
            return TaskBuilder.combine<OpenProjectModel>(TaskBuilder.forLoop<IOpenedDatasetNode>(projectModel.rootNodes, new CollectXerPaths(xersToRefresh)), new RefreshCollectedXers(projectModel, xersToRefresh));
        }
    }

    [Serializable]
    internal sealed class MissingFileSnapshot : FSharpFunc<Tuple<SnapshotToLoad, LoadFailure>, FSharpOption<SnapshotToLoad>>
    {
        [DebuggerNonUserCode]
        internal MissingFileSnapshot()
        {
        }
        /// <summary>
        /// Chooser that keeps only snapshots whose failure is a parse error of the FileNotFound
        /// kind. Every other failure yields None.
        /// </summary>
        public override FSharpOption<SnapshotToLoad> Invoke(Tuple<SnapshotToLoad, LoadFailure> tupledArg)
        {
            var snap = tupledArg.Item1;
            var failure = tupledArg.Item2;
            if (failure is LoadFailure.ParseError)
            {
                var parseError = (LoadFailure.ParseError)failure;
                if (parseError.item is ParseScheduleError.FileNotFound)
                    return FSharpOption<SnapshotToLoad>.Some(snap);
            }
            // F# encodes None as null, so this drops the pair.
            return null;
        }

        internal static readonly MissingFileSnapshot Instance = new MissingFileSnapshot();
    }

    [Serializable]
    internal sealed class SnapshotToLoadId : FSharpFunc<SnapshotToLoad, int>
    {
        [DebuggerNonUserCode]
        internal SnapshotToLoadId()
        {
        }
        /// <summary>
        /// Projection to the snapshot id, the key used for load errors.
        /// </summary>
        public override int Invoke(SnapshotToLoad snap)
        {
            return snap.SnapshotId;
        }

        internal static readonly SnapshotToLoadId Instance = new SnapshotToLoadId();
    }

    [Serializable]
    internal sealed class CalendarErrorFormatRest : FSharpFunc<string, string>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public readonly FSharpFunc<string, string> clo2;

        [DebuggerNonUserCode]
        internal CalendarErrorFormatRest(FSharpFunc<string, string> clo2)
        {
            this.clo2 = clo2;
        }
        /// <summary>
        /// Second stage of the curried two-string formatter, applying the already-bound format
        /// closure to the error message.
        /// </summary>
        public override string Invoke(string arg20)
        {
            return clo2.Invoke(arg20);
        }
    }

    [Serializable]
    internal sealed class CalendarErrorFormat : FSharpFunc<string, FSharpFunc<string, string>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public readonly FSharpFunc<string, FSharpFunc<string, string>> clo1;

        [DebuggerNonUserCode]
        internal CalendarErrorFormat(FSharpFunc<string, FSharpFunc<string, string>> clo1)
        {
            this.clo1 = clo1;
        }
        /// <summary>
        /// Takes the calendar name and returns a function that waits for the message. Used through
        /// InvokeFast with both arguments at once.
        /// </summary>
        public override FSharpFunc<string, string> Invoke(string arg10)
        {
            var clo2 = clo1.Invoke(arg10);
            return new CalendarErrorFormatRest(clo2);
        }
    }

    [Serializable]
    internal sealed class ActivityBullet : FSharpFunc<Activity, string>
    {
        [DebuggerNonUserCode]
        internal ActivityBullet()
        {
        }
        /// <summary>
        /// Formats one bullet line. For example, code A100 and name Pour slab give "• [A100] Pour
        /// slab".
        /// </summary>
        public override string Invoke(Activity act)
        {
            return string.Concat("• [", act.Code, "] ", act.Name);
        }

        internal static readonly ActivityBullet Instance = new ActivityBullet();
    }

    [Serializable]
    internal sealed partial class AddLoadError : OptimizedClosures.FSharpFunc<FSharpMap<int, Tuple<string, string>>, Tuple<SnapshotToLoad, LoadFailure>, FSharpMap<int, Tuple<string, string>>>
    {
        [DebuggerNonUserCode]
        internal AddLoadError()
        {
        }
        /// <summary>
        /// Fold step that turns one failure into a (title, description) pair stored under the
        /// snapshot id. An earlier error under the same id is replaced.
        /// </summary>
        public override FSharpMap<int, Tuple<string, string>> Invoke(FSharpMap<int, Tuple<string, string>> errors, Tuple<SnapshotToLoad, LoadFailure> tupledArg)
        {
            var snap = tupledArg.Item1;
            var failure = tupledArg.Item2;
            if (failure is LoadFailure.ParseError)
            {
                var parseError = (LoadFailure.ParseError)failure;
                var binderArg = parseError.item;
                string title;
                string description;
                // Of the parse errors, FileNotFound and BadCalendarData are matched explicitly.
                // Any other parse error is read as Unknown below.
                if (binderArg is ParseScheduleError.FileNotFound)
                {
                    var fileNotFound = (ParseScheduleError.FileNotFound)binderArg;
                    var e = fileNotFound.Item;
                    title = "File not found";
                    description = e.Message;
                }
                else if (binderArg is ParseScheduleError.BadCalendarData)
                {
                    var failedToParseCalData = (ParseScheduleError.BadCalendarData)binderArg;
                    var ex = failedToParseCalData.Item2;
                    var calName = failedToParseCalData.calendarName;
                    title = "Couldn't read file";
                    // For calendar "Main" and the message "bad time", this produces "The data for
                    // calendar 'Main' could not be read: bad time".
                    var clo1 = PrintfModule.PrintFormatToStringThen<FSharpFunc<string, FSharpFunc<string, string>>>(new PrintfFormat<FSharpFunc<string, FSharpFunc<string, string>>, Unit, string, string, Tuple<string, string>>("The data for calendar '%s' could not be read: %s"));
                    description = FSharpFunc<string, string>.InvokeFast<string>(new CalendarErrorFormat(clo1), calName, ex.Message);
                }
                else
                {
                    var failed = (ParseScheduleError.Unknown)binderArg;
                    var exn = failed.Item;
                    title = "Couldn't read file";
                    description = exn.Message;
                }
                var errTitleAndDescription = new Tuple<string, string>(title, description);
                return errors.Add(snap.SnapshotId, errTitleAndDescription);
            }
            else if (failure is LoadFailure.UsesUnsupportedFeatures)
            {
                var unsupported = (LoadFailure.UsesUnsupportedFeatures)failure;
                var options = unsupported.item1;
                var sb = new StringBuilder();
                sb.AppendLine("The following unsupported features were in use:");
                // Each setting that is in use but not supported adds one bullet to the list.
                if (options.LagCalendarMode != LagCalendarMode.PredActivity)
                    sb.Append("• ").AppendLine("A lag calendar scheduling mode other than Predecessor Activity Calendar");
                if (options.ProgressedSchedulingMode == ProgressedSchedulingMode.ActualDates)
                    sb.Append("• ").AppendLine("The Actual Dates progress scheduling mode");
                var title_1 = "Schedule uses P6 features that are not yet supported by Delay Analyzer. Please contact us to discuss accelerating support for these features.";
                // TrimEnd drops the last line break. If neither setting matches, the description
                // is just the header line.
                var description_1 = sb.ToString().TrimEnd();
                return errors.Add(snap.SnapshotId, new Tuple<string, string>(title_1, description_1));
            }
            else if (failure is LoadFailure.HasCalendarWithNoWorkHours)
            {
                var calWithNoWorkHours = (LoadFailure.HasCalendarWithNoWorkHours)failure;
                var cal = calWithNoWorkHours.item;
                // The calendar's name goes into the title. The description warns what importing
                // the file into P6 would do to the calendar.
                var title_2 = string.Concat("The calendar '", cal.Name, "' has no standard work hours.");
                var description_2 = "Beware that importing the .xer into P6 will cause P6 to assign the default work hours (Mon-Fri, 8a-4p) to the calendar, which could completely change the calculated dates.";
                return errors.Add(snap.SnapshotId, new Tuple<string, string>(title_2, description_2));
            }
            else
            {
                // Every failure case not matched above is read as HasCycle.
                var hasCycle = (LoadFailure.HasCycle)failure;
                var culpritActivities = hasCycle.item;
                // The culprit activities become one bullet per line under a heading, for example
                // "An example cycle:\n• [A100] Pour slab\n• [A200] Cure slab".
                var culpritStr = string.Concat("An example cycle:\n", string.Join('\n', SeqModule.Map<Activity, string>(ActivityBullet.Instance, culpritActivities)));
                var title_3 = "The schedule contains at least one activity cycle (circular relationships); please review and correct in P6";
                var description_3 = culpritStr;
                return errors.Add(snap.SnapshotId, new Tuple<string, string>(title_3, description_3));
            }
        }
    }
}
