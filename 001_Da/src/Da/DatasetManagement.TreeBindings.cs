using System;
using Da.Shared;
using Elmish.WPF;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Da
{
    // The bindings of the open-project dialog's tree: Da.Cs/DatasetManagement.TreeGetters.cs holds their getters and
    // calls these lists; the snapshots' getters are the closures of DaCs.Shared.
    public static partial class DatasetManagement
    {
        /// A folder or XER file of the tree: its name, problem, active checkbox, child nodes and snapshots
        /// (`DatasetManagement.bindings` gives them as "RootNodes").
        internal static FSharpList<Binding<Tuple<Tuple<T, OpenProjectModel>, IOpenedDatasetNode>, Msg>> openedDatasetNodeBindings<T>()
        {
            // Wraps a C# delegate as an F# function, the form Elmish.WPF's binding builders take.
            static FSharpFunc<Tuple<Tuple<T, OpenProjectModel>, IOpenedDatasetNode>, U> Get<U>(Func<Tuple<Tuple<T, OpenProjectModel>, IOpenedDatasetNode>, U> f) => FuncConvert.FromFunc(f);
            // The strings given to Invoke are the binding names the tree's XAML uses, so renaming
            // one here breaks that binding. Every child node and snapshot is paired with the same
            // (T, OpenProjectModel) parent, so its getters see the whole model rather than just
            // their own node. The "Children" bindings come from childNodeBindings, which makes the
            // tree as deep as the folders. nodeId and snapshotId key each sub-model sequence, so
            // Elmish.WPF matches items across updates by id rather than by position.
            return ListModule.OfArray(new[] {
                Binding.oneWay<Tuple<Tuple<T, OpenProjectModel>, IOpenedDatasetNode>, int, Msg>(DatasetNodeId<T>.Instance).Invoke("Id"),
                Binding.oneWay<Tuple<Tuple<T, OpenProjectModel>, IOpenedDatasetNode>, string, Msg>(Get(nodeName<T>)).Invoke("Name"),
                Binding.oneWay<Tuple<Tuple<T, OpenProjectModel>, IOpenedDatasetNode>, bool, Msg>(Get(nodeIsFolder<T>)).Invoke("IsFolder"),
                Binding.oneWay<Tuple<Tuple<T, OpenProjectModel>, IOpenedDatasetNode>, bool, Msg>(Get(nodeIsRoot<T>)).Invoke("IsRoot"),
                Binding.oneWay<Tuple<Tuple<T, OpenProjectModel>, IOpenedDatasetNode>, bool, Msg>(Get(nodeIsEmpty<T>)).Invoke("IsEmpty"),
                Binding.oneWayOpt<Tuple<Tuple<T, OpenProjectModel>, IOpenedDatasetNode>, string, Msg>(Get(nodeProblemText<T>)).Invoke("ProblemText"),
                Binding.oneWayOpt<Tuple<Tuple<T, OpenProjectModel>, IOpenedDatasetNode>, string, Msg>(Get(nodeProblemDetail<T>)).Invoke("ProblemDetail"),
                Binding.twoWay<Tuple<Tuple<T, OpenProjectModel>, IOpenedDatasetNode>, bool, Msg>(Get(nodeIsActive<T>),
                    FuncConvert.FromFunc<bool, Tuple<Tuple<T, OpenProjectModel>, IOpenedDatasetNode>, Msg>(nodeSetActive<T>), null).Invoke("IsActive"),
                Binding.subModelSeq<Tuple<Tuple<T, OpenProjectModel>, IOpenedDatasetNode>, IOpenedDatasetNode[], IOpenedDatasetNode, Tuple<Tuple<T, OpenProjectModel>, IOpenedDatasetNode>, int, Msg, Msg>(
                    Get(nodeChildren<T>), FuncConvert.FromFunc<Tuple<Tuple<Tuple<T, OpenProjectModel>, IOpenedDatasetNode>, IOpenedDatasetNode>, Tuple<Tuple<T, OpenProjectModel>, IOpenedDatasetNode>>(childWithParentModel<T>),
                    FuncConvert.FromFunc<Tuple<Tuple<T, OpenProjectModel>, IOpenedDatasetNode>, int>(nodeId<T>), FuncConvert.FromFunc<Tuple<int, Msg>, Msg>(childNodeMsg),
                    FuncConvert.FromFunc<Unit, FSharpList<Binding<Tuple<Tuple<T, OpenProjectModel>, IOpenedDatasetNode>, Msg>>>(childNodeBindings<T>)).Invoke("Children"),
                Binding.subModelSeq<Tuple<Tuple<T, OpenProjectModel>, IOpenedDatasetNode>, OpenedSnapshot[], OpenedSnapshot, Tuple<Tuple<T, OpenProjectModel>, OpenedSnapshot>, int, Msg, Msg>(
                    Get(nodeSnapshots<T>), FuncConvert.FromFunc<Tuple<Tuple<Tuple<T, OpenProjectModel>, IOpenedDatasetNode>, OpenedSnapshot>, Tuple<Tuple<T, OpenProjectModel>, OpenedSnapshot>>(snapshotWithParentModel<T>),
                    FuncConvert.FromFunc<Tuple<Tuple<T, OpenProjectModel>, OpenedSnapshot>, int>(snapshotId<T>), FuncConvert.FromFunc<Tuple<int, Msg>, Msg>(snapshotMsg),
                    FuncConvert.FromFunc<Unit, FSharpList<Binding<Tuple<Tuple<T, OpenProjectModel>, OpenedSnapshot>, Msg>>>(childSnapshotBindings<T>)).Invoke("Snapshots"),
            });
        }

        /// A snapshot (project) of an XER file: its project, problem, duplicate data date and active checkbox.
        internal static FSharpList<Binding<Tuple<Tuple<T, OpenProjectModel>, OpenedSnapshot>, Msg>> snapshotBindings<T>() =>
            ListModule.OfArray(new[] {
                Binding.oneWay<Tuple<Tuple<T, OpenProjectModel>, OpenedSnapshot>, int, Msg>(SnapshotId<T>.Instance).Invoke("Id"),
                Binding.oneWay<Tuple<Tuple<T, OpenProjectModel>, OpenedSnapshot>, Types.ProjectInfoSDA, Msg>(SnapshotProjectInfo<T>.Instance).Invoke("ProjectInfo"),
                Binding.oneWay<Tuple<Tuple<T, OpenProjectModel>, OpenedSnapshot>, bool, Msg>(SnapshotIsSelected<T>.Instance).Invoke("IsRemovable"),
                Binding.oneWay<Tuple<Tuple<T, OpenProjectModel>, OpenedSnapshot>, bool, Msg>(SnapshotIsChecked<T>.Instance).Invoke("HasDuplicateDataDate"),
                Binding.oneWayOpt<Tuple<Tuple<T, OpenProjectModel>, OpenedSnapshot>, string, Msg>(SnapshotProjectId<T>.Instance).Invoke("ProblemText"),
                Binding.oneWayOpt<Tuple<Tuple<T, OpenProjectModel>, OpenedSnapshot>, string, Msg>(SnapshotProjectName<T>.Instance).Invoke("ProblemDetail"),
                Binding.twoWay<Tuple<Tuple<T, OpenProjectModel>, OpenedSnapshot>, bool, Msg>(SnapshotIsNotExcluded<T>.Instance, SetSnapshotIsActive<T>.Instance, null).Invoke("IsActive"),
            });
    }
}
