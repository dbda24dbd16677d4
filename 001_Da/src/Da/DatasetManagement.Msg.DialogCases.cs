/*
 * Gives the DatasetManagement.Msg message type structural equality and declares several of its
 * case subclasses. Each case is a nested subclass that passes a fixed integer tag to the Msg base
 * constructor. Equality first requires equal tags, then switches on the tag, casts both operands
 * to that case class and compares its payload fields. Equals(Msg, IEqualityComparer) passes a
 * caller-supplied comparer into nested comparisons, while Equals(Msg) uses FSharp.Core's default
 * generic equality and each payload's own Equals. The object overloads only filter by type and
 * hand off to these two, so the per-case rules live in the two switch statements, which must be
 * kept in step.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace Da
{
    public static partial class DatasetManagement
    {
        public partial class Msg : IEquatable<global::Da.DatasetManagement.Msg>, IStructuralEquatable
        {
            /// <summary>
            /// Comparer-aware equality, reached when a Msg is compared as an IStructuralEquatable.
            /// The comparer is passed on to optional values, arrays, dictionaries and nested
            /// structural payloads. Ints, bools and strings are compared directly and never see
            /// comp.
            /// </summary>
            public bool Equals(DatasetManagement.Msg obj, IEqualityComparer comp)
            {
                // A null argument is never equal; this instance cannot be null because the method
                // is an instance call.
                if (obj == null)
                {
                    return false;
                }
                // Different tags mean different cases, and the casts below are only valid once
                // this check passes. For example, RemoveNode (tag 8) against RemoveStoredDataset
                // (tag 15) returns false here even if both carry the same int.
                if (this._tag != obj._tag)
                {
                    return false;
                }
                // Each case number must match the tag its constructor passes to base, such as 1
                // for LoadDialogCompletedOrCanceled and 5 for BrowseForFilesCompleted.
                switch (this.Tag)
                {
                    case 1:
                    {
                        // Both casts succeed because the tags were checked equal above.
                        var self = (LoadDialogCompletedOrCanceled)this;
                        var other = (LoadDialogCompletedOrCanceled)obj;
                        // The payload is optional. FSharp.Core generic equality treats two absent
                        // values as equal, an absent and a present value as unequal, and otherwise
                        // compares the contained OpenProjectModel values using comp.
                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<OpenProjectModel>>(comp, self.item, other.item);
                    }
                    case 5:
                    {
                        var self = (BrowseForFilesCompleted)this;
                        var other = (BrowseForFilesCompleted)obj;
                        // Equal when both are absent, or when both hold arrays of the same length
                        // whose elements match in order. FSharp.Core generic equality compares
                        // arrays by content, not by reference.
                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string[]>>(comp, self.item, other.item);
                    }
                    case 6:
                    {
                        var self = (BrowseForFolderCompleted)this;
                        var other = (BrowseForFolderCompleted)obj;
                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, self.item, other.item);
                    }
                    case 7:
                    {
                        var self = (DropFiles)this;
                        var other = (DropFiles)obj;
                        // The array itself is not optional here. ["a","b"] equals a separate
                        // ["a","b"] array but not ["b","a"].
                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string[]>(comp, self.item, other.item);
                    }
                    case 8:
                    {
                        var self = (RemoveNode)this;
                        var other = (RemoveNode)obj;
                        return self.item == other.item;
                    }
                    case 9:
                    {
                        var self = (SetNodeIsActive)this;
                        var other = (SetNodeIsActive)obj;
                        // Both values of the pair must match, and && stops at the first
                        // difference.
                        return self.item1 == other.item1 && self.item2 == other.item2;
                    }
                    case 10:
                    {
                        var self = (SetSnapshotIsActive)this;
                        var other = (SetSnapshotIsActive)obj;
                        return self.item1 == other.item1 && self.item2 == other.item2;
                    }
                    case 11:
                    {
                        var self = (SetAllSnapshotsAreActive)this;
                        var other = (SetAllSnapshotsAreActive)obj;
                        return self.item == other.item;
                    }
                    case 13:
                    {
                        var self = (OpenStoredDataset)this;
                        var other = (OpenStoredDataset)obj;
                        // Only the _id field takes part in this comparison.
                        return self._id == other._id;
                    }
                    case 15:
                    {
                        var self = (RemoveStoredDataset)this;
                        var other = (RemoveStoredDataset)obj;
                        return self.item == other.item;
                    }
                    case 16:
                    {
                        var self = (RemoveStoredDatasetCompleted)this;
                        var other = (RemoveStoredDatasetCompleted)obj;
                        return self.item == other.item;
                    }
                    case 17:
                    {
                        var self = (UpdateAnalysisSetName)this;
                        var other = (UpdateAnalysisSetName)obj;
                        // Static string.Equals is an ordinal comparison. Two null names compare
                        // equal, while a null and a non-null name do not.
                        return string.Equals(self.item, other.item);
                    }
                    case 18:
                    {
                        var self = (UpdateAnalysisSetEncodingIdx)this;
                        var other = (UpdateAnalysisSetEncodingIdx)obj;
                        return self.item == other.item;
                    }
                    case 22:
                    {
                        var self = (LoadDatasetSucceeded)this;
                        var other = (LoadDatasetSucceeded)obj;
                        // The payloads go through comp itself, so the supplied comparer decides
                        // how the two values are matched.
                        return comp.Equals(self.item, other.item);
                    }
                    case 23:
                    {
                        var self = (LoadDatasetFailed)this;
                        var other = (LoadDatasetFailed)obj;
                        return comp.Equals(self.item, other.item);
                    }
                    case 24:
                    {
                        var self = (ShowUnalignedActivitiesDialog)this;
                        var other = (ShowUnalignedActivitiesDialog)obj;
                        // All four fields must match, checked left to right and stopping at the
                        // first mismatch. The stored dataset uses its own comparer-aware Equals,
                        // the name is compared as a string, the dataset goes through comp, and the
                        // unaligned-activities dictionary goes through FSharp.Core generic
                        // equality.
                        return self._storedDataset.Equals(other._storedDataset, comp)
                            && string.Equals(self._datasetName, other._datasetName)
                            && comp.Equals(self._dataset, other._dataset)
                            && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Dictionary<int, int[]>>(comp, self._unalignedActivities, other._unalignedActivities);
                    }
                    case 25:
                    {
                        var self = (SetShouldAlignActivities)this;
                        var other = (SetShouldAlignActivities)obj;
                        return self._shouldAlign == other._shouldAlign;
                    }
                    case 28:
                    {
                        var self = (ShowRdaConversionDialog)this;
                        var other = (ShowRdaConversionDialog)obj;
                        // Same pattern as tag 24 without the dictionary: stored dataset with comp,
                        // then name as a string, then the third item through comp.
                        return self._storedDataset.Equals(other._storedDataset, comp)
                            && string.Equals(self._datasetName, other._datasetName)
                            && comp.Equals(self.item3, other.item3);
                    }
                    case 36:
                    {
                        var self = (ObfuscateDatasetCompleted)this;
                        var other = (ObfuscateDatasetCompleted)obj;
                        // Equal only when the output directory string and the _filesWithError
                        // value both match.
                        return string.Equals(self._outputDir, other._outputDir)
                            && self._filesWithError == other._filesWithError;
                    }
                    case 37:
                    {
                        var self = (OperationCompleted)this;
                        var other = (OperationCompleted)obj;
                        // The first item uses its own comparer-aware Equals; the _saveDatasetFiles
                        // value is compared with == only if that succeeds.
                        return self.item1.Equals(other.item1, comp)
                            && self._saveDatasetFiles == other._saveDatasetFiles;
                    }
                    case 38:
                    {
                        var self = (OperationCompletedOrCanceled)this;
                        var other = (OperationCompletedOrCanceled)obj;
                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<OpenProjectModel>>(comp, self.item, other.item);
                    }
                    case 39:
                    {
                        var self = (External)this;
                        var other = (External)obj;
                        return self.item.Equals(other.item, comp);
                    }
                    // Any tag not listed above ends here, where equal tags alone decide equality.
                    // A case whose fields should affect equality needs its own branch here and in
                    // the comparer-free method below.
                    default:
                        return true;
                }
            }

            /// <summary>
            /// Object-typed entry for comparer-based equality. A null or non-Msg argument gives
            /// false; anything else goes to the typed overload above.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                DatasetManagement.Msg msg = obj as DatasetManagement.Msg;
                if (msg != null)
                {
                    return Equals(msg, comp);
                }
                return false;
            }

            /// <summary>
            /// Default equality, used by IEquatable&lt;Msg&gt; and by Equals(object). It mirrors
            /// the comparer-aware method case by case, but relies on FSharp.Core's ER generic
            /// equality and on each payload's own Equals. Both methods must list the same tags and
            /// fields, or comparing with and without a comparer gives different answers.
            /// </summary>
            public bool Equals(DatasetManagement.Msg obj)
            {
                if (obj == null)
                {
                    return false;
                }
                if (this._tag != obj._tag)
                {
                    return false;
                }
                switch (this.Tag)
                {
                    case 1:
                    {
                        var self = (LoadDialogCompletedOrCanceled)this;
                        var other = (LoadDialogCompletedOrCanceled)obj;
                        // Same optional-value rule as the comparer path: two absent values are
                        // equal, otherwise the contained values are compared.
                        return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<OpenProjectModel>>(self.item, other.item);
                    }
                    case 5:
                    {
                        var self = (BrowseForFilesCompleted)this;
                        var other = (BrowseForFilesCompleted)obj;
                        return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string[]>>(self.item, other.item);
                    }
                    case 6:
                    {
                        var self = (BrowseForFolderCompleted)this;
                        var other = (BrowseForFolderCompleted)obj;
                        return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(self.item, other.item);
                    }
                    case 7:
                    {
                        var self = (DropFiles)this;
                        var other = (DropFiles)obj;
                        // Element-by-element array comparison, as in the comparer path.
                        return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<string[]>(self.item, other.item);
                    }
                    case 8:
                    {
                        var self = (RemoveNode)this;
                        var other = (RemoveNode)obj;
                        return self.item == other.item;
                    }
                    case 9:
                    {
                        var self = (SetNodeIsActive)this;
                        var other = (SetNodeIsActive)obj;
                        return self.item1 == other.item1 && self.item2 == other.item2;
                    }
                    case 10:
                    {
                        var self = (SetSnapshotIsActive)this;
                        var other = (SetSnapshotIsActive)obj;
                        return self.item1 == other.item1 && self.item2 == other.item2;
                    }
                    case 11:
                    {
                        var self = (SetAllSnapshotsAreActive)this;
                        var other = (SetAllSnapshotsAreActive)obj;
                        return self.item == other.item;
                    }
                    case 13:
                    {
                        var self = (OpenStoredDataset)this;
                        var other = (OpenStoredDataset)obj;
                        return self._id == other._id;
                    }
                    case 15:
                    {
                        var self = (RemoveStoredDataset)this;
                        var other = (RemoveStoredDataset)obj;
                        return self.item == other.item;
                    }
                    case 16:
                    {
                        var self = (RemoveStoredDatasetCompleted)this;
                        var other = (RemoveStoredDatasetCompleted)obj;
                        return self.item == other.item;
                    }
                    case 17:
                    {
                        var self = (UpdateAnalysisSetName)this;
                        var other = (UpdateAnalysisSetName)obj;
                        return string.Equals(self.item, other.item);
                    }
                    case 18:
                    {
                        var self = (UpdateAnalysisSetEncodingIdx)this;
                        var other = (UpdateAnalysisSetEncodingIdx)obj;
                        return self.item == other.item;
                    }
                    case 22:
                    {
                        var self = (LoadDatasetSucceeded)this;
                        var other = (LoadDatasetSucceeded)obj;
                        // Unlike the comparer path, this calls Equals on the payload itself, so
                        // the payload type's own equality decides the result.
                        return self.item.Equals(other.item);
                    }
                    case 23:
                    {
                        var self = (LoadDatasetFailed)this;
                        var other = (LoadDatasetFailed)obj;
                        return self.item.Equals(other.item);
                    }
                    case 24:
                    {
                        var self = (ShowUnalignedActivitiesDialog)this;
                        var other = (ShowUnalignedActivitiesDialog)obj;
                        // Each field uses its own default equality in this order, stopping at the
                        // first mismatch. The dictionary still goes through FSharp.Core generic
                        // equality.
                        return self._storedDataset.Equals(other._storedDataset)
                            && string.Equals(self._datasetName, other._datasetName)
                            && self._dataset.Equals(other._dataset)
                            && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Dictionary<int, int[]>>(self._unalignedActivities, other._unalignedActivities);
                    }
                    case 25:
                    {
                        var self = (SetShouldAlignActivities)this;
                        var other = (SetShouldAlignActivities)obj;
                        return self._shouldAlign == other._shouldAlign;
                    }
                    case 28:
                    {
                        var self = (ShowRdaConversionDialog)this;
                        var other = (ShowRdaConversionDialog)obj;
                        return self._storedDataset.Equals(other._storedDataset)
                            && string.Equals(self._datasetName, other._datasetName)
                            && self.item3.Equals(other.item3);
                    }
                    case 36:
                    {
                        var self = (ObfuscateDatasetCompleted)this;
                        var other = (ObfuscateDatasetCompleted)obj;
                        return string.Equals(self._outputDir, other._outputDir)
                            && self._filesWithError == other._filesWithError;
                    }
                    case 37:
                    {
                        var self = (OperationCompleted)this;
                        var other = (OperationCompleted)obj;
                        // The first item's parameterless Equals replaces the comparer-aware
                        // overload used in the other method.
                        return self.item1.Equals(other.item1)
                            && self._saveDatasetFiles == other._saveDatasetFiles;
                    }
                    case 38:
                    {
                        var self = (OperationCompletedOrCanceled)this;
                        var other = (OperationCompletedOrCanceled)obj;
                        return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<OpenProjectModel>>(self.item, other.item);
                    }
                    case 39:
                    {
                        var self = (External)this;
                        var other = (External)obj;
                        return self.item.Equals(other.item);
                    }
                    default:
                        // As in the comparer path, a matching tag with no listed branch counts as
                        // equal.
                        return true;
                }
            }

            /// <summary>
            /// Sealed, so no case subclass can replace it and every case shares this tag-based
            /// equality. Non-Msg arguments, including null, give false.
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                DatasetManagement.Msg msg = obj as DatasetManagement.Msg;
                if (msg != null)
                {
                    return Equals(msg);
                }
                return false;
            }

            /// <summary>
            /// Case with tag 1, holding an optional OpenProjectModel. The debugger shows it through
            /// the result of __DebugDisplay(), without quotes.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class LoadDialogCompletedOrCanceled : DatasetManagement.Msg
            {
                /// <summary>
                /// Hidden from the debugger's field view so that the Item property shows instead.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly FSharpOption<OpenProjectModel> item;

                /// <summary>
                /// DynamicDependency tells the .NET trimmer to keep Msg's public and non-public
                /// fields and properties whenever this constructor is kept, so reflection over the
                /// case still finds them.
                /// </summary>
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Da.DatasetManagement.Msg))]
                [DebuggerNonUserCode]
                internal LoadDialogCompletedOrCanceled(FSharpOption<OpenProjectModel> item) : base(1)
                {
                    // Stored once and readonly, so the payload of a case never changes after
                    // construction.
                    this.item = item;
                }

                /// <summary>
                /// CompilationMapping marks this property, for FSharp.Core reflection, as field 0
                /// of the case with tag 1. Its second argument must stay equal to the tag passed to
                /// base.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
                [DebuggerNonUserCode]
                public FSharpOption<OpenProjectModel> Item
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.item;
                    }
                }
            }

            /// <summary>
            /// Case with tag 5, holding an optional array of file paths. The equality methods
            /// compare the array by content.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class BrowseForFilesCompleted : DatasetManagement.Msg
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly FSharpOption<string[]> item;

                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Da.DatasetManagement.Msg))]
                [DebuggerNonUserCode]
                internal BrowseForFilesCompleted(FSharpOption<string[]> item) : base(5)
                {
                    // The tag 5 passed to base is the value both Equals switches match against.
                    this.item = item;
                }

                /// <summary>
                /// Field 0 of case 5; keep the number in step with base(5).
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 5, 0)]
                [DebuggerNonUserCode]
                public FSharpOption<string[]> Item
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.item;
                    }
                }
            }

            /// <summary>
            /// Case with tag 6, holding at most one path as an optional string.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class BrowseForFolderCompleted : DatasetManagement.Msg
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly FSharpOption<string> item;

                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Da.DatasetManagement.Msg))]
                [DebuggerNonUserCode]
                internal BrowseForFolderCompleted(FSharpOption<string> item) : base(6)
                {
                    this.item = item;
                }

                /// <summary>
                /// Field 0 of case 6; keep the number in step with base(6).
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 6, 0)]
                [DebuggerNonUserCode]
                public FSharpOption<string> Item
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.item;
                    }
                }
            }

            /// <summary>
            /// Case with tag 7, holding a plain string array with no optional wrapper.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class DropFiles : DatasetManagement.Msg
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string[] item;

                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Da.DatasetManagement.Msg))]
                [DebuggerNonUserCode]
                internal DropFiles(string[] item) : base(7)
                {
                    // The array reference is stored as given. Later changes the caller makes to
                    // that array show through Item and change how this message compares.
                    this.item = item;
                }

                /// <summary>
                /// Field 0 of case 7; keep the number in step with base(7).
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 7, 0)]
                [DebuggerNonUserCode]
                public string[] Item
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.item;
                    }
                }
            }

            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public partial class RemoveNode : DatasetManagement.Msg
            {
                /// <summary>
                /// Integer payload of the tag 8 case. Both Equals methods compare it with ==.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly int item;
            }
        }
    }
}
