using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using static FSharp.Control.Tasks.TaskBuilder;
#nullable enable

namespace Da;
public static partial class DatasetManagement
{
    internal sealed partial class AddLoadError : OptimizedClosures.FSharpFunc<FSharpMap<int, System.Tuple<string, string>>, System.Tuple<DelayCalculation.SnapshotToLoad, DelayCalculation.LoadFailure>, FSharpMap<int, System.Tuple<string, string>>>
    {
        /// <summary>
        /// Single shared instance. HandleSnapshotErrors passes it to ArrayModule.Fold as the folder
        /// that adds each (snapshot, failure) pair to the int-keyed error map.
        /// </summary>
        internal static readonly AddLoadError Instance = new AddLoadError();
    }

    [Serializable]
    internal sealed class HandleSnapshotErrors : FSharpFunc<Unit, Step<OpenProjectModel>>
    {
        /// <summary>
        /// Failed snapshots paired with their failures, as captured when the step is built.
        /// </summary>
        public Tuple<DelayCalculation.SnapshotToLoad, DelayCalculation.LoadFailure>[] snapshotErrors;
        /// <summary>
        /// Model as it was before the failures were handled; Invoke never mutates it and only
        /// builds a new one.
        /// </summary>
        public OpenProjectModel projectModel;

        internal HandleSnapshotErrors(Tuple<DelayCalculation.SnapshotToLoad, DelayCalculation.LoadFailure>[] snapshotErrors, OpenProjectModel projectModel)
        {
            this.snapshotErrors = snapshotErrors;
            this.projectModel = projectModel;
        }

        /// <summary>
        /// Picks one of two paths. If any failure calls for a reload, it reloads files and returns
        /// that step; otherwise the failures are recorded and the step returns at once. Failures
        /// are never both reloaded and recorded in one call.
        /// </summary>
        public override Step<OpenProjectModel> Invoke(Unit unitVar)
        {
            // MissingFileSnapshot acts as the chooser: it keeps the snapshot from each pair it
            // accepts and drops the rest, so an empty result means no reload.
            DelayCalculation.SnapshotToLoad[] snapshotsToReload = ArrayModule.Choose<Tuple<DelayCalculation.SnapshotToLoad, DelayCalculation.LoadFailure>, DelayCalculation.SnapshotToLoad>(MissingFileSnapshot.Instance, snapshotErrors);
            FSharpMap<int, Tuple<string, string>> xerLoadErrors;
            Tuple<int, string>[] filesToRefresh;
            int i;
            // Even one reloadable snapshot sends the whole call down the reload path. The fold
            // below then does not run, so none of the errors in this batch are added to dataErrors
            // here.
            if (snapshotsToReload.Length > 0)
            {
                // Groups the snapshots by the int the SnapshotSourceFileId key returns, using the
                // model's root nodes, so each source file is refreshed once however many of its
                // snapshots failed.
                Tuple<int, DelayCalculation.SnapshotToLoad[]>[] snapshotsByFile = ArrayModule.GroupBy<DelayCalculation.SnapshotToLoad, int>(new SnapshotSourceFileId(projectModel.rootNodes), snapshotsToReload);
                if (snapshotsByFile == null)
                {
                    throw new ArgumentNullException("array");
                }

                // One (file id, path) entry per group, in the order GroupBy produced the groups.
                filesToRefresh = new Tuple<int, string>[snapshotsByFile.Length];
                i = 0;
                while (i < filesToRefresh.Length)
                {
                    // Every GroupBy group has at least one element, so index 0 is always valid.
                    // The path comes from the first snapshot's Project.ContainingFile on the
                    // assumption that all snapshots in a group share it.
                    filesToRefresh[i] = new Tuple<int, string>(snapshotsByFile[i].Item1, snapshotsByFile[i].Item2[0].Project.ContainingFile);
                    i++;
                }

                // ReturnFrom hands control to the task from refreshXerFiles, so the model that
                // task produces becomes the result of this step.
                return Step<OpenProjectModel>.NewReturnFrom(DatasetManagement.refreshXerFiles(filesToRefresh, projectModel));
            }

            // The fold starts from the existing dataErrors map, so errors recorded earlier stay
            // and this batch is added on top, one pair at a time in array order.
            xerLoadErrors = ArrayModule.Fold<Tuple<DelayCalculation.SnapshotToLoad, DelayCalculation.LoadFailure>, FSharpMap<int, Tuple<string, string>>>(AddLoadError.Instance, projectModel.dataErrors, snapshotErrors);
            // Node statistics depend on the error maps, so they are recomputed from the updated
            // map rather than kept from the old model.
            NodeStats nodeStats = DatasetManagement.getNodeStats<Tuple<string, string>, Tuple<string, string>>(projectModel.rootNodes, projectModel.inactiveNodes, projectModel.storageErrors, xerLoadErrors);
            // Copies every field of the old model by position and replaces only dataErrors
            // (seventh argument) and nodeStats. Adding a constructor field means updating this
            // call in the same order.
            return Step<OpenProjectModel>.NewReturn(new OpenProjectModel(projectModel.database, projectModel.rootNodes, projectModel.inactiveNodes, projectModel.nextNodeId, projectModel.alignActivities, projectModel.storageErrors, xerLoadErrors, projectModel.hasNameBeenEdited, projectModel.analysisSetName, projectModel.isBusy, projectModel.isQuickLoadRequested, projectModel.processingMessage, nodeStats, projectModel.storedDatasets, projectModel.selectedStoredDatasetIdx, projectModel.storedDatasetsListBoxController, projectModel.storedDatasetsSearchProvider, projectModel.loadedDataset, projectModel.unalignedActivityItems, projectModel.rdaConversionItems, projectModel.xerCatalogModel, projectModel.xerCatalogEncodingIdx, projectModel.scheduleMergeViewModel, projectModel.scheduleMergeEncodingIdx, projectModel.currentEncodingIdx, projectModel.defaultEncodingIdx));
        }
    }

    [Serializable]
    internal sealed class NonWholeHourActivities : FSharpFunc<int, ValueTuple<int, int[]>>
    {
        /// <summary>
        /// Loaded dataset whose schedules array is indexed by the projId passed to Invoke.
        /// </summary>
        public DelayCalculation.LoadedDataset dataset;

        internal NonWholeHourActivities(DelayCalculation.LoadedDataset dataset)
        {
            this.dataset = dataset;
        }

        /// <summary>
        /// Collects the ids of activities whose actual start or finish has a nonzero minute, or
        /// whose remaining duration is not a multiple of 60. It returns them with projId so results
        /// computed separately can be keyed by project.
        /// </summary>
        public override ValueTuple<int, int[]> Invoke(int projId)
        {
            Tuple<Types.ProjectInfoSDA, Drarotro.Schedule>[] schedules = dataset.schedules;
            // projId is an array index into dataset.schedules, not a stored id. It must lie in
            // 0..Length-1 or the access throws.
            Drarotro.Schedule schedule = schedules[projId].Item2;
            List<int> list = new List<int>();
            Drarotro.Activity[] activities = schedule.Activities.rawArrayUnsafe;
            for (int i = 0; i < activities.Length; i++)
            {
                Drarotro.Activity activity = activities[i];
                FSharpValueOption<DateTime> actualStart = activity.ActualStart;
                // Tag 0 is the ValueNone case, so a missing actual start never flags an activity.
                // Only the minute is tested: 08:30 is flagged, while 08:00 with nonzero seconds is
                // not.
                bool startHasMinutes = actualStart.Tag != 0 && actualStart.Item.Minute != 0;
                FSharpValueOption<DateTime> actualFinish = activity.ActualFinish;
                bool finishHasMinutes = actualFinish.Tag != 0 && actualFinish.Item.Minute != 0;
                // Example: RemainingDuration 90 gives 90 % 60 = 30 and is flagged; 120 gives 0 and
                // is not, unless a start or finish minute flags it.
                if (startHasMinutes || finishHasMinutes || activity.RemainingDuration % 60 != 0)
                {
                    list.Add(activity.Id);
                }
            }

            // The array keeps the order the activities had in the schedule; an empty array means
            // no activity was flagged.
            return new ValueTuple<int, int[]>(projId, list.ToArray());
        }
    }

    [Serializable]
    internal sealed class StoreResult : FSharpFunc<ValueTuple<int, int[]>, Unit>
    {
        /// <summary>
        /// Dictionary shared with the caller; each Invoke writes into it in place.
        /// </summary>
        public Dictionary<int, int[]> output;

        internal StoreResult(Dictionary<int, int[]> output)
        {
            this.output = output;
        }

        /// <summary>
        /// The indexer assignment replaces any earlier entry for the same project id instead of
        /// throwing, so the last result stored for a key wins.
        /// </summary>
        public override Unit Invoke(ValueTuple<int, int[]> _arg1)
        {
            output[_arg1.Item1] = _arg1.Item2;
            // F# represents unit as null, so returning null satisfies the Unit result.
            return null!;
        }
    }

    /// <summary>
    /// Record of five ByteStringSet fields, one each for calendar names, task codes, task names,
    /// WBS short names and WBS names. Equality and hashing are structural over those five fields,
    /// while Add and EnterReadOnlyMode act on the sets the record holds.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class ObfuscationByteStringsSet : IEquatable<ObfuscationByteStringsSet>, IStructuralEquatable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Drarotro.Cs.ByteStringSet _calendarName;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Drarotro.Cs.ByteStringSet _taskCode;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Drarotro.Cs.ByteStringSet _taskName;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Drarotro.Cs.ByteStringSet _wbsShortName;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Drarotro.Cs.ByteStringSet _wbsName;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public Drarotro.Cs.ByteStringSet calendarName
        {
            [DebuggerNonUserCode]
            get
            {
                return _calendarName;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public Drarotro.Cs.ByteStringSet taskCode
        {
            [DebuggerNonUserCode]
            get
            {
                return _taskCode;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public Drarotro.Cs.ByteStringSet taskName
        {
            [DebuggerNonUserCode]
            get
            {
                return _taskName;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public Drarotro.Cs.ByteStringSet wbsShortName
        {
            [DebuggerNonUserCode]
            get
            {
                return _wbsShortName;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 4)]
        public Drarotro.Cs.ByteStringSet wbsName
        {
            [DebuggerNonUserCode]
            get
            {
                return _wbsName;
            }
        }

        /// <summary>
        /// The DynamicDependency attribute keeps this type's fields and properties from being
        /// trimmed away, since the %+A printing in ToString reaches them by reflection.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ObfuscationByteStringsSet))]
        public ObfuscationByteStringsSet(Drarotro.Cs.ByteStringSet calendarName, Drarotro.Cs.ByteStringSet taskCode, Drarotro.Cs.ByteStringSet taskName, Drarotro.Cs.ByteStringSet wbsShortName, Drarotro.Cs.ByteStringSet wbsName)
        {
            _calendarName = calendarName;
            _taskCode = taskCode;
            _taskName = taskName;
            _wbsShortName = wbsShortName;
            _wbsName = wbsName;
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ObfuscationByteStringsSet, string>>(new PrintfFormat<FSharpFunc<ObfuscationByteStringsSet, string>, Unit, string, string, ObfuscationByteStringsSet>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Combines the field hashes in reverse field order, wbsName first and calendarName last.
        /// Each step adds a fixed constant to the field hash plus the running value shifted left by
        /// 6 and right by 2, so the same sets in different fields hash differently.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if ((object)this != null)
            {
                int num = 0;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, _wbsName) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, _wbsShortName) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, _taskName) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, _taskCode) + ((num << 6) + (num >> 2)));
                return -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, _calendarName) + ((num << 6) + (num >> 2)));
            }

            // Reached only when the method is called on a null reference, for which the hash is 0.
            return 0;
        }

        [SpecialName]
        [DebuggerNonUserCode]
        public sealed override int GetHashCode()
        {
            // The parameterless overload uses F#'s generic equality comparer, so it agrees with
            // the comparer-based hash above.
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Compares fields in declaration order with the given comparer and stops at the first
        /// mismatch. A null argument gives false, and a null receiver equals only a null argument.
        /// </summary>
        public bool Equals(ObfuscationByteStringsSet obj, IEqualityComparer comp)
        {
            if ((object)this != null)
            {
                if (obj != null)
                {
                    if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, _calendarName, obj._calendarName))
                    {
                        if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, _taskCode, obj._taskCode))
                        {
                            if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, _taskName, obj._taskName))
                            {
                                if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, _wbsShortName, obj._wbsShortName))
                                {
                                    return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, _wbsName, obj._wbsName);
                                }

                                return false;
                            }

                            return false;
                        }

                        return false;
                    }

                    return false;
                }

                return false;
            }

            return (object)obj == null;
        }

        [SpecialName]
        [DebuggerNonUserCode]
        public bool Equals(object obj, IEqualityComparer comp)
        {
            // Any object that is not this record type, including null, compares unequal.
            if (obj is ObfuscationByteStringsSet obfuscationByteStringsSet)
            {
                return Equals(obfuscationByteStringsSet, comp);
            }

            return false;
        }

        /// <summary>
        /// Builds a record with five new empty sets that share nothing with any other record.
        /// </summary>
        public static ObfuscationByteStringsSet Create()
        {
            return new ObfuscationByteStringsSet(new Drarotro.Cs.ByteStringSet(), new Drarotro.Cs.ByteStringSet(), new Drarotro.Cs.ByteStringSet(), new Drarotro.Cs.ByteStringSet(), new Drarotro.Cs.ByteStringSet());
        }

        /// <summary>
        /// Calls TryAdd on each of this record's sets, field by field, with the matching set of
        /// other, so only this record's sets are the ones called. Each field is merged only with
        /// its counterpart: task codes never flow into task names.
        /// </summary>
        public void Add(ObfuscationByteStringsSet other)
        {
            _calendarName.TryAdd(other._calendarName);
            _taskCode.TryAdd(other._taskCode);
            _taskName.TryAdd(other._taskName);
            _wbsShortName.TryAdd(other._wbsShortName);
            _wbsName.TryAdd(other._wbsName);
        }

        /// <summary>
        /// Calls EnterReadOnlyMode on all five sets, so none of them is left writable on its own.
        /// </summary>
        public void EnterReadOnlyMode()
        {
            _calendarName.EnterReadOnlyMode();
            _taskCode.EnterReadOnlyMode();
            _taskName.EnterReadOnlyMode();
            _wbsShortName.EnterReadOnlyMode();
            _wbsName.EnterReadOnlyMode();
        }

        /// <summary>
        /// Same field order and early exit as the comparer overload, but uses the F#
        /// equivalence-relation equality that IEquatable callers expect.
        /// </summary>
        public bool Equals(ObfuscationByteStringsSet obj)
        {
            if ((object)this != null)
            {
                if (obj != null)
                {
                    if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(_calendarName, obj._calendarName))
                    {
                        if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(_taskCode, obj._taskCode))
                        {
                            if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(_taskName, obj._taskName))
                            {
                                if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(_wbsShortName, obj._wbsShortName))
                                {
                                    return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(_wbsName, obj._wbsName);
                                }

                                return false;
                            }

                            return false;
                        }

                        return false;
                    }

                    return false;
                }

                return false;
            }

            return (object)obj == null;
        }

        [SpecialName]
        [DebuggerNonUserCode]
        public sealed override bool Equals(object obj)
        {
            if (obj is ObfuscationByteStringsSet obfuscationByteStringsSet)
            {
                return Equals(obfuscationByteStringsSet);
            }

            return false;
        }
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class MergeFirstHalf
    {
        /// <summary>
        /// Records shared with MergeSecondHalf; each closure copies only its own half.
        /// </summary>
        public ObfuscationByteStringsSet[] sets;

        /// <summary>
        /// CPU budget split between the two halves.
        /// </summary>
        public int numCpus;

        public MergeFirstHalf(ObfuscationByteStringsSet[] sets, int numCpus)
        {
            this.sets = sets;
            this.numCpus = numCpus;
        }

        /// <summary>
        /// Takes the first sets.Length / 2 records. For a length of 5, last = min(1, 4) = 1 and
        /// count = 2, giving indexes 0 and 1; for a length of 0 or 1, last is -1 and count is 0, so
        /// an empty array goes to merge. The half gets numCpus / 2, rounded down.
        /// </summary>
        internal ObfuscationByteStringsSet Invoke()
        {
            int last = Math.Min(sets.Length / 2 - 1, sets.Length - 1);
            int count = Math.Max(last + 1, 0);
            ObfuscationByteStringsSet[] firstHalf = new ObfuscationByteStringsSet[count];
            for (int i = 0; i < count; i++)
            {
                firstHalf[i] = sets[i];
            }

            return DatasetManagement.merge(firstHalf, numCpus / 2);
        }
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class MergeSecondHalf
    {
        public ObfuscationByteStringsSet[] sets;

        public int numCpus;

        public MergeSecondHalf(ObfuscationByteStringsSet[] sets, int numCpus)
        {
            this.sets = sets;
            this.numCpus = numCpus;
        }

        /// <summary>
        /// Takes the records from index sets.Length / 2 to the end: a length of 5 gives start 2 and
        /// count 3, which with MergeFirstHalf covers every record exactly once. The budget numCpus
        /// - numCpus / 2 gets the odd CPU: for 3 CPUs the halves get 1 and 2, which always sum to
        /// numCpus.
        /// </summary>
        internal ObfuscationByteStringsSet Invoke()
        {
            int start = Math.Max(sets.Length / 2, 0);
            int count = Math.Max(sets.Length - start, 0);
            ObfuscationByteStringsSet[] secondHalf = new ObfuscationByteStringsSet[count];
            for (int i = 0; i < count; i++)
            {
                secondHalf[i] = sets[start + i];
            }

            return DatasetManagement.merge(secondHalf, numCpus - numCpus / 2);
        }
    }

    [Serializable]
    internal sealed class GatherSensitiveStrings : FSharpFunc<string, ValueTuple<ObfuscationByteStringsSet, string, FSharpResult<Unit, Drarotro.XerObfuscator.ObfuscateScheduleError>>>
    {
        /// <summary>
        /// Single shared instance; each Invoke creates its own record, so calls share no sets.
        /// </summary>
        internal static readonly GatherSensitiveStrings Instance = new GatherSensitiveStrings();

        private GatherSensitiveStrings()
        {
        }

        public override ValueTuple<ObfuscationByteStringsSet, string, FSharpResult<Unit, Drarotro.XerObfuscator.ObfuscateScheduleError>> Invoke(string file)
        {
            ObfuscationByteStringsSet obfuscationByteStringsSet = new ObfuscationByteStringsSet(new Drarotro.Cs.ByteStringSet(), new Drarotro.Cs.ByteStringSet(), new Drarotro.Cs.ByteStringSet(), new Drarotro.Cs.ByteStringSet(), new Drarotro.Cs.ByteStringSet());
            return new ValueTuple<ObfuscationByteStringsSet, string, FSharpResult<Unit, Drarotro.XerObfuscator.ObfuscateScheduleError>>(obfuscationByteStringsSet, file, Drarotro.XerObfuscator.gatherSensitiveByteStrings(default, obfuscationByteStringsSet.calendarName, obfuscationByteStringsSet.taskCode, obfuscationByteStringsSet.taskName, obfuscationByteStringsSet.wbsShortName, obfuscationByteStringsSet.wbsName, file));
        }
    }

    [Serializable]
    internal sealed class ObfuscateFile : OptimizedClosures.FSharpFunc<int, string, ValueTuple<string, string, FSharpResult<Unit, Drarotro.XerObfuscator.ObfuscateScheduleError>>>
    {
        /// <summary>
        /// Folder that every output file is written into.
        /// </summary>
        public string outputFolder;

        /// <summary>
        /// One record used for every file this closure handles.
        /// </summary>
        public ObfuscationByteStringsSet set;

        internal ObfuscateFile(string outputFolder, ObfuscationByteStringsSet set)
        {
            this.outputFolder = outputFolder;
            this.set = set;
        }

        /// <summary>
        /// Returns (input path, output path, Result) so each outcome can be matched to both files.
        /// </summary>
        public override ValueTuple<string, string, FSharpResult<Unit, Drarotro.XerObfuscator.ObfuscateScheduleError>> Invoke(int idx, string file)
        {
            // The %P() placeholder takes idx, so idx 3 gives "File3.xer" in outputFolder. The name
            // depends only on the index, so distinct indexes keep outputs from overwriting each
            // other whatever the input names were.
            string item = Path.Combine(outputFolder, Path.GetFileName(PrintfModule.PrintFormatToStringThen<string>(new PrintfFormat<string, Unit, string, string, int>("File%P().xer", new object[1] { idx }, null)))!);
            return new ValueTuple<string, string, FSharpResult<Unit, Drarotro.XerObfuscator.ObfuscateScheduleError>>(file, item, Drarotro.XerObfuscator.obfuscateSchedule(default, set.calendarName, set.taskCode, set.taskName, set.wbsShortName, set.wbsName, file, item));
        }
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract partial class ExternalMsg : IEquatable<ExternalMsg>, IStructuralEquatable
    {
        /// <summary>
        /// CloseDialog has no data, so every use shares this single instance.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly ExternalMsg _unique_CloseDialog = new _CloseDialog();

        /// <summary>
        /// The internal constructor keeps code outside the assembly from adding cases;
        /// DynamicDependency keeps the case types and members from being trimmed for the reflective
        /// debug printing.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ExternalMsg))]
        [DebuggerNonUserCode]
        internal ExternalMsg()
        {
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static ExternalMsg CloseDialog
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            [DebuggerNonUserCode]
            get
            {
                return _unique_CloseDialog;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsCloseDialog
        {
            [DebuggerNonUserCode]
            get
            {
                return this is _CloseDialog;
            }
        }

        /// <summary>
        /// Case 1 carries the stored dataset, its name and the loaded data, in that order.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
        [DebuggerNonUserCode]
        public static ExternalMsg NewDatasetLoaded(StoredDataset _storedDataset, string _datasetName, DelayCalculation.LoadedDataset item3)
        {
            return new DatasetLoaded(_storedDataset, _datasetName, item3);
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsDatasetLoaded
        {
            [DebuggerNonUserCode]
            get
            {
                return this is DatasetLoaded;
            }
        }

        /// <summary>
        /// Case 2 wraps the exception that was raised.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
        [DebuggerNonUserCode]
        public static ExternalMsg NewErrorOccurred(Exception item)
        {
            return new ErrorOccurred(item);
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsErrorOccurred
        {
            [DebuggerNonUserCode]
            get
            {
                return this is ErrorOccurred;
            }
        }

        /// <summary>
        /// Maps each case to its number by type test: ErrorOccurred gives 2, DatasetLoaded gives 1,
        /// and anything else, meaning CloseDialog, gives 0.
        /// </summary>
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int Tag
        {
            [DebuggerNonUserCode]
            get
            {
                return (this is ErrorOccurred) ? 2 : ((!(this is DatasetLoaded)) ?                 0                 : 1);
            }
        }

        /// <summary>
        /// The DebuggerDisplay attribute calls this method, so debugger views show the case and its
        /// fields formatted by %+0.8A.
        /// </summary>
        [SpecialName]
        [DebuggerNonUserCode]
        internal object __DebugDisplay()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ExternalMsg, string>>(new PrintfFormat<FSharpFunc<ExternalMsg, string>, Unit, string, string, ExternalMsg>("%+0.8A")).Invoke(this);
        }
    }
}
