/*
 * Completes the Msg message type for dataset management with the cases from
 * ShowScheduleMergeDialog through NoOp, plus the shared members ToString, Tag and hashing. Each
 * case is identified by the integer _tag. Cases without data are served from shared instances, and
 * cases with data are built by New-methods that wrap their arguments in nested case classes. Each
 * Is-property is a single comparison on _tag, so it only stays correct if the numbers here match
 * the ones the case classes assign. Hashing switches on the same _tag, casts to the matching case
 * class and folds each field into a value seeded with the tag number.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Channels;
using Da.Shared;
using Elmish;

using Microsoft.FSharp.Core;
using Serilog;
#nullable enable
namespace Da;

public static partial class DatasetManagement
{
    /// <summary>
    /// Dataset Management messages.
    /// </summary>
    public partial class Msg : IEquatable<Msg>, IStructuralEquatable
    {
        public static Msg ShowScheduleMergeDialog
        {
            get
            {
                return _unique_ShowScheduleMergeDialog;
            }
        }

        /// <summary>
        /// Tags 33 to 40 in this file run in declaration order, from ShowScheduleMergeDialog up to
        /// NoOp; GetHashCode relies on the same numbering.
        /// </summary>
        public bool IsShowScheduleMergeDialog
        {
            get
            {
                return _tag == 33;
            }
        }

        public static Msg CloseScheduleMergeDialog
        {
            get
            {
                return _unique_CloseScheduleMergeDialog;
            }
        }

        public bool IsCloseScheduleMergeDialog
        {
            get
            {
                return _tag == 34;
            }
        }

        public static Msg ObfuscateDataset
        {
            get
            {
                return _unique_ObfuscateDataset;
            }
        }

        public bool IsObfuscateDataset
        {
            get
            {
                return _tag == 35;
            }
        }

        /// <summary>
        /// Builds the tag-36 case; GetHashCode folds its _filesWithError before _outputDir, and a
        /// null _outputDir contributes 0.
        /// </summary>
        public static Msg NewObfuscateDatasetCompleted(string _outputDir, int _filesWithError)
        {
            return new Msg.ObfuscateDatasetCompleted(_outputDir, _filesWithError);
        }

        public bool IsObfuscateDatasetCompleted
        {
            get
            {
                return _tag == 36;
            }
        }

        /// <summary>
        /// Builds the tag-37 case carrying an OpenProjectModel and the _saveDatasetFiles flag.
        /// </summary>
        public static Msg NewOperationCompleted(OpenProjectModel item1, bool _saveDatasetFiles)
        {
            return new Msg.OperationCompleted(item1, _saveDatasetFiles);
        }

        public bool IsOperationCompleted
        {
            get
            {
                return _tag == 37;
            }
        }

        /// <summary>
        /// The item is an F# option, so "no model" is expressed by the option's None case rather
        /// than a null OpenProjectModel.
        /// </summary>
        public static Msg NewOperationCompletedOrCanceled(FSharpOption<OpenProjectModel> item)
        {
            return new Msg.OperationCompletedOrCanceled(item);
        }

        public bool IsOperationCompletedOrCanceled
        {
            get
            {
                return _tag == 38;
            }
        }

        /// <summary>
        /// Wraps an ExternalMsg so it can travel through the same message type; hashing defers to
        /// the wrapped value's GetHashCode(comp).
        /// </summary>
        public static Msg NewExternal(ExternalMsg item)
        {
            return new Msg.External(item);
        }

        public bool IsExternal
        {
            get
            {
                return _tag == 39;
            }
        }

        /// <summary>
        /// Tag 40, the last case; hashing has no fields to mix for it, so its hash is simply 40.
        /// </summary>
        public static Msg NoOp
        {
            get
            {
                return _unique_NoOp;
            }
        }

        public bool IsNoOp
        {
            get
            {
                return _tag == 40;
            }
        }

        /// <summary>
        /// Raw case number, useful for switching on the case without type tests; it is the value
        /// every Is-property compares against.
        /// </summary>
        public int Tag
        {
            get
            {
                return _tag;
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        internal object __DebugDisplay()
        {
            // Formats the message with the "%+0.8A" structured format, which limits how deeply
            // nested values are printed in a debugger view.
            return Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Msg, string>>(new Microsoft.FSharp.Core.PrintfFormat<FSharpFunc<Msg, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
        }

        public override string ToString()
        {
            // Uses the "%+A" structured format, so the output shows the case name together with
            // its field values.
            return Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Msg, string>>(new Microsoft.FSharp.Core.PrintfFormat<FSharpFunc<Msg, string>, Unit, string, string, Msg>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Combines fields using the supplied comparer so that nested F# values such as options,
        /// arrays and records hash structurally.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            // Starts at 0, but every case that has fields overwrites it with its tag before
            // mixing, and every other case returns _tag at the end.
            int hash = 0;
            // Cases that simply break carry no fields and fall through to return their tag, which
            // gives each dataless case a distinct hash.
            switch (_tag)
            {
                case 0:
                    break;

                case 1:
                    {
                        var loadDialog = (Msg.LoadDialogCompletedOrCanceled)this;

                        hash = 1;
                        // Mixing step used throughout: new = constant + (fieldHash + (hash << 6) +
                        // (hash >> 2)). Integer overflow wraps in C#'s default unchecked context,
                        // so large results go negative instead of throwing.
                        hash = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<OpenProjectModel>>(comp, loadDialog.item) + ((hash << 6) + (hash >> 2)));
                        return hash;
                    }
                case 2:
                    break;

                case 3:
                    break;

                case 4:
                    break;

                case 5:
                    {
                        var browseFiles = (Msg.BrowseForFilesCompleted)this;

                        hash = 5;
                        hash = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string[]>>(comp, browseFiles.item) + ((hash << 6) + (hash >> 2)));
                        return hash;
                    }
                case 6:
                    {
                        var browseFolder = (Msg.BrowseForFolderCompleted)this;

                        hash = 6;
                        hash = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, browseFolder.item) + ((hash << 6) + (hash >> 2)));
                        return hash;
                    }
                case 7:
                    {
                        var dropFiles = (Msg.DropFiles)this;

                        hash = 7;
                        hash = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string[]>(comp, dropFiles.item) + ((hash << 6) + (hash >> 2)));
                        return hash;
                    }
                case 8:
                    {
                        var removeNode = (Msg.RemoveNode)this;

                        hash = 8;
                        // Worked example for RemoveNode with item 3: hash starts at 8, (8 << 6) =
                        // 512 and (8 >> 2) = 2, so 512 + 2 + 3 = 517, then -1640531527 + 517 =
                        // -1640531010.
                        hash = -1640531527 + (removeNode.item + ((hash << 6) + (hash >> 2)));
                        return hash;
                    }
                case 9:
                    {
                        var nodeActive = (Msg.SetNodeIsActive)this;

                        hash = 9;
                        // item2 is mixed before item1, and the order matters: swapping the two
                        // steps gives a different hash for the same message.
                        hash = -1640531527 + ((nodeActive.item2 ? 1 : 0) + ((hash << 6) + (hash >> 2)));
                        hash = -1640531527 + (nodeActive.item1 + ((hash << 6) + (hash >> 2)));
                        return hash;
                    }
                case 10:
                    {
                        var snapshotActive = (Msg.SetSnapshotIsActive)this;

                        hash = 10;
                        hash = -1640531527 + ((snapshotActive.item2 ? 1 : 0) + ((hash << 6) + (hash >> 2)));
                        hash = -1640531527 + (snapshotActive.item1 + ((hash << 6) + (hash >> 2)));
                        return hash;
                    }
                case 11:
                    {
                        var allSnapshotsActive = (Msg.SetAllSnapshotsAreActive)this;

                        hash = 11;
                        // A bool contributes 1 for true and 0 for false, so
                        // SetAllSnapshotsAreActive(true) and (false) differ only in that added
                        // unit.
                        hash = -1640531527 + ((allSnapshotsActive.item ? 1 : 0) + ((hash << 6) + (hash >> 2)));
                        return hash;
                    }
                case 12:
                    break;

                case 13:
                    {
                        var openStored = (Msg.OpenStoredDataset)this;

                        hash = 13;
                        // Mixes the _id field directly, because an int is its own hash.
                        hash = -1640531527 + (openStored._id + ((hash << 6) + (hash >> 2)));
                        return hash;
                    }
                case 14:
                    break;

                case 15:
                    {
                        var removeStored = (Msg.RemoveStoredDataset)this;

                        hash = 15;
                        hash = -1640531527 + (removeStored.item + ((hash << 6) + (hash >> 2)));
                        return hash;
                    }
                case 16:
                    {
                        var removeStoredCompleted = (Msg.RemoveStoredDatasetCompleted)this;

                        hash = 16;
                        hash = -1640531527 + (removeStoredCompleted.item + ((hash << 6) + (hash >> 2)));
                        return hash;
                    }
                case 17:
                    {
                        var setName = (Msg.UpdateAnalysisSetName)this;

                        hash = 17;
                        // Strings use their own GetHashCode rather than the comparer, with a null
                        // string contributing 0.
                        hash = -1640531527 + (((setName.item != null) ? (setName.item.GetHashCode()) : 0) + ((hash << 6) + (hash >> 2)));
                        return hash;
                    }
                case 18:
                    {
                        var encodingIdx = (Msg.UpdateAnalysisSetEncodingIdx)this;

                        hash = 18;
                        hash = -1640531527 + (encodingIdx.item + ((hash << 6) + (hash >> 2)));
                        return hash;
                    }
                case 19:
                    break;

                case 20:
                    break;

                case 21:
                    break;

                case 22:
                    {
                        var loadSucceeded = (Msg.LoadDatasetSucceeded)this;

                        hash = 22;
                        // The loaded item is passed to comp.GetHashCode, so the comparer decides
                        // how it hashes.
                        hash = -1640531527 + (comp.GetHashCode(loadSucceeded.item) + ((hash << 6) + (hash >> 2)));
                        return hash;
                    }
                case 23:
                    {
                        var loadFailed = (Msg.LoadDatasetFailed)this;

                        hash = 23;
                        hash = -1640531527 + (comp.GetHashCode(loadFailed.item) + ((hash << 6) + (hash >> 2)));
                        return hash;
                    }
                case 24:
                    {
                        var unaligned = (Msg.ShowUnalignedActivitiesDialog)this;

                        hash = 24;
                        // Four fields are folded in the order _unalignedActivities, _dataset,
                        // _datasetName, _storedDataset, each step feeding the previous hash into
                        // the next. The dictionary is hashed through the F# generic hash with the
                        // same comparer.
                        hash = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Dictionary<int, int[]>>(comp, unaligned._unalignedActivities) + ((hash << 6) + (hash >> 2)));
                        hash = -1640531527 + (comp.GetHashCode(unaligned._dataset) + ((hash << 6) + (hash >> 2)));
                        hash = -1640531527 + (((unaligned._datasetName != null) ? (unaligned._datasetName.GetHashCode()) : 0) + ((hash << 6) + (hash >> 2)));
                        hash = -1640531527 + (unaligned._storedDataset.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                        return hash;
                    }
                case 25:
                    {
                        var shouldAlign = (Msg.SetShouldAlignActivities)this;

                        hash = 25;
                        // Worked example for SetShouldAlignActivities(true): (25 << 6) = 1600 and
                        // (25 >> 2) = 6, so 1600 + 6 + 1 = 1607, and -1640531527 + 1607 =
                        // -1640529920.
                        hash = -1640531527 + ((shouldAlign._shouldAlign ? 1 : 0) + ((hash << 6) + (hash >> 2)));
                        return hash;
                    }
                case 26:
                    break;

                case 27:
                    break;

                case 28:
                    {
                        var rdaConversion = (Msg.ShowRdaConversionDialog)this;

                        hash = 28;
                        // Mixes item3 first, then the dataset name (0 when null), then the stored
                        // dataset through its comparer-aware GetHashCode.
                        hash = -1640531527 + (comp.GetHashCode(rdaConversion.item3) + ((hash << 6) + (hash >> 2)));
                        hash = -1640531527 + (((rdaConversion._datasetName != null) ? (rdaConversion._datasetName.GetHashCode()) : 0) + ((hash << 6) + (hash >> 2)));
                        hash = -1640531527 + (rdaConversion._storedDataset.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                        return hash;
                    }
                case 29:
                    break;

                case 30:
                    break;

                case 31:
                    break;

                case 32:
                    break;

                case 33:
                    break;

                case 34:
                    break;

                case 35:
                    break;

                case 36:
                    {
                        var obfuscateCompleted = (Msg.ObfuscateDatasetCompleted)this;

                        hash = 36;
                        // The int _filesWithError is mixed first and _outputDir second.
                        hash = -1640531527 + (obfuscateCompleted._filesWithError + ((hash << 6) + (hash >> 2)));
                        hash = -1640531527 + (((obfuscateCompleted._outputDir != null) ? (obfuscateCompleted._outputDir.GetHashCode()) : 0) + ((hash << 6) + (hash >> 2)));
                        return hash;
                    }
                case 37:
                    {
                        var operationCompleted = (Msg.OperationCompleted)this;

                        hash = 37;
                        // The flag goes in before item1, mirroring the field order used for the
                        // other two-field cases.
                        hash = -1640531527 + ((operationCompleted._saveDatasetFiles ? 1 : 0) + ((hash << 6) + (hash >> 2)));
                        hash = -1640531527 + (operationCompleted.item1.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                        return hash;
                    }
                case 38:
                    {
                        var completedOrCanceled = (Msg.OperationCompletedOrCanceled)this;

                        hash = 38;
                        // Like tag 1, this hashes an optional OpenProjectModel through the F#
                        // generic hash, so the empty option and present values are handled by that
                        // hash.
                        hash = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<OpenProjectModel>>(comp, completedOrCanceled.item) + ((hash << 6) + (hash >> 2)));
                        return hash;
                    }
                case 39:
                    {
                        var external = (Msg.External)this;

                        hash = 39;
                        hash = -1640531527 + (external.item.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                        return hash;
                    }
                // NoOp falls through like the other dataless cases; any tag not listed also
                // reaches the final return.
                case 40:
                    break;
            }

            return _tag;
        }

        /// <summary>
        /// Delegates to the comparer overload using F#'s generic equality comparer, so the
        /// parameterless hash and the structural hash give the same number.
        /// </summary>
        public sealed override int GetHashCode()
        {
            return GetHashCode(Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
        }
    }
}
