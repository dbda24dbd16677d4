/*
 * Defines the message cases of DatasetManagement.Msg for an Elmish-style program. The cases cover
 * node and snapshot activation, opening and removing stored datasets, analysis set edits, dataset
 * load results, dialog requests and the completion of a dataset output job. Each case passes its
 * own integer tag to the Msg base constructor, and the tags shown here are all distinct. Payloads
 * sit in readonly fields that an internal constructor sets once, so a message can't change its
 * fields after creation and can only be built inside this assembly.
 */
using Controls;
using Da.Shared;
using Elmish;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using OfficeOpenXml;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Text.Json;
using UtilFs;

namespace Da;

public static partial class DatasetManagement
{
    public partial class Msg :
      IEquatable<Msg>,
      IStructuralEquatable
    {
        /// <summary>
        /// Remove the Node with the given id from the list
        /// </summary>
        public partial class RemoveNode : Msg
        {
            /// <summary>
            /// Tag 8 separates this case from the other Msg cases that carry a single int, such as
            /// RemoveStoredDataset.
            /// </summary>
            internal RemoveNode(int item) : base(8)
            {
                this.item = item;
            }

            public int Item => item;
        }

        public class SetNodeIsActive : Msg
        {
            internal readonly int item1;
            internal readonly bool item2;

            /// <summary>
            /// Tag 9 is the only thing that tells this case apart by tag from SetSnapshotIsActive,
            /// which has the same int and bool layout. Handlers must check the tag or the runtime
            /// type, not the shape of the payload.
            /// </summary>
            internal SetNodeIsActive(int item1, bool item2) : base(9)
            {
                this.item1 = item1;
                this.item2 = item2;
            }

            public int Item1 => item1;

            public bool Item2 => item2;
        }

        public class SetSnapshotIsActive : Msg
        {
            internal readonly int item1;
            internal readonly bool item2;

            /// <summary>
            /// Same int and bool payload as SetNodeIsActive, told apart by tag 10.
            /// </summary>
            internal SetSnapshotIsActive(int item1, bool item2) : base(10)
            {
                this.item1 = item1;
                this.item2 = item2;
            }

            public int Item1 => item1;

            public bool Item2 => item2;
        }

        /// <summary>
        /// Used to indicate one should include or not all snapshots from DatasetManagement
        /// </summary>
        public class SetAllSnapshotsAreActive : Msg
        {
            internal readonly bool item;

            /// <summary>
            /// One flag for all snapshots, with no int key, unlike SetSnapshotIsActive.
            /// </summary>
            internal SetAllSnapshotsAreActive(bool item) : base(11)
            {
                this.item = item;
            }

            public bool Item => item;
        }

        public class OpenStoredDataset : Msg
        {
            internal readonly int _id;

            /// <summary>
            /// The field carries a leading underscore, and the property id returns it unchanged.
            /// Tag 13.
            /// </summary>
            internal OpenStoredDataset(int _id) : base(13)
            {
                this._id = _id;
            }

            public int id => _id;
        }

        public class RemoveStoredDataset : Msg
        {
            internal readonly int item;

            /// <summary>
            /// Tag 15 marks the request. The matching completion case uses tag 16 with the same int
            /// payload.
            /// </summary>
            internal RemoveStoredDataset(int item) : base(15)
            {
                this.item = item;
            }

            public int Item => item;
        }

        public class RemoveStoredDatasetCompleted : Msg
        {
            internal readonly int item;

            /// <summary>
            /// Same int payload as RemoveStoredDataset, so only tag 16 or the type tells the
            /// completion from the request.
            /// </summary>
            internal RemoveStoredDatasetCompleted(int item) : base(16)
            {
                this.item = item;
            }

            public int Item => item;
        }

        public class UpdateAnalysisSetName : Msg
        {
            internal readonly string item;

            /// <summary>
            /// The string is stored as given, null included, with no trimming or validation.
            /// </summary>
            internal UpdateAnalysisSetName(string item) : base(17)
            {
                this.item = item;
            }

            public string Item => item;
        }

        public class UpdateAnalysisSetEncodingIdx : Msg
        {
            internal readonly int item;

            /// <summary>
            /// The index is stored without a range check, so negative or out-of-range values reach
            /// the handler unchanged.
            /// </summary>
            internal UpdateAnalysisSetEncodingIdx(int item) : base(18)
            {
                this.item = item;
            }

            public int Item => item;
        }

        public class LoadDatasetSucceeded : Msg
        {
            internal readonly DelayCalculation.LoadedDataset item;

            /// <summary>
            /// The success result, tag 22, pairs with LoadDatasetFailed, tag 23.
            /// </summary>
            internal LoadDatasetSucceeded(DelayCalculation.LoadedDataset item) : base(22)
            {
                this.item = item;
            }

            public DelayCalculation.LoadedDataset Item => item;
        }

        public class LoadDatasetFailed : Msg
        {
            internal readonly DelayCalculation.LoadFailureInfo item;

            /// <summary>
            /// Carries the failure details in place of a dataset.
            /// </summary>
            internal LoadDatasetFailed(DelayCalculation.LoadFailureInfo item) : base(23)
            {
                this.item = item;
            }

            public DelayCalculation.LoadFailureInfo Item => item;
        }

        /// <summary>
        /// Used when user wants to align activities after loading a 
        /// dataset that had some activities that didn't align
        /// </summary>
        public class ShowUnalignedActivitiesDialog : Msg
        {
            internal readonly StoredDataset _storedDataset;
            internal readonly string _datasetName;
            internal readonly DelayCalculation.LoadedDataset _dataset;
            internal readonly Dictionary<int, int[]> _unalignedActivities;

            /// <summary>
            /// The dictionary reference is kept, not copied. Later changes by the sender to the map
            /// or its int arrays show through unalignedActivities.
            /// </summary>
            internal ShowUnalignedActivitiesDialog(StoredDataset _storedDataset,
                string _datasetName,
                DelayCalculation.LoadedDataset _dataset,
                Dictionary<int, int[]> _unalignedActivities) : base(24)
            {
                this._storedDataset = _storedDataset;
                this._datasetName = _datasetName;
                this._dataset = _dataset;
                this._unalignedActivities = _unalignedActivities;
            }

            public StoredDataset storedDataset => _storedDataset;
            public string datasetName => _datasetName;
            public DelayCalculation.LoadedDataset dataset => _dataset;
            public Dictionary<int, int[]> unalignedActivities => _unalignedActivities;
        }

        /// <summary>
        /// Used to indicate whether the new dataset should align activities or not
        /// </summary>
        public class SetShouldAlignActivities : Msg
        {
            internal readonly bool _shouldAlign;

            /// <summary>
            /// A single flag with tag 25. The constructor adds no default or check.
            /// </summary>
            internal SetShouldAlignActivities(bool _shouldAlign) : base(25)
            {
                this._shouldAlign = _shouldAlign;
            }

            public bool shouldAlign => _shouldAlign;
        }

        public class ShowRdaConversionDialog : Msg
        {
            internal readonly StoredDataset _storedDataset;
            internal readonly string _datasetName;
            internal readonly DelayCalculation.LoadedDataset item3;

            /// <summary>
            /// Carries the same stored dataset, name and loaded dataset as
            /// ShowUnalignedActivitiesDialog but no activity map. The third value is exposed as
            /// Item3, not under a named property.
            /// </summary>
            internal ShowRdaConversionDialog(StoredDataset _storedDataset,
                string _datasetName,
                DelayCalculation.LoadedDataset item3) : base(28)
            {
                this._storedDataset = _storedDataset;
                this._datasetName = _datasetName;
                this.item3 = item3;
            }

            public StoredDataset storedDataset => _storedDataset;
            public string datasetName => _datasetName;
            public DelayCalculation.LoadedDataset Item3 => item3;
        }

        public class ObfuscateDatasetCompleted : Msg
        {
            internal readonly string _outputDir;
            internal readonly int _filesWithError;

            /// <summary>
            /// Both values are stored unchecked, so a null directory or a negative count passes
            /// through. Tag 36.
            /// </summary>
            internal ObfuscateDatasetCompleted(string _outputDir, int _filesWithError) : base(36)
            {
                this._outputDir = _outputDir;
                this._filesWithError = _filesWithError;
            }

            public string outputDir => _outputDir;
            public int filesWithError => _filesWithError;
        }
    }
}
