using System;
using Dapper;
using Da.Shared;
using Elmish;
using Elmish.WPF;
using HashDepot;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.Win32;
using Newtonsoft.Json;
using Serilog;

namespace Da {
	public static partial class DatasetManagement {

		private static bool nodeIsFolder<T>(Tuple<Tuple<T, OpenProjectModel>, IOpenedDatasetNode> args) {
			var node = args.Item2;
			return node is OpenedFolder;
		}

#if DA_BINDINGS_OTHER_MODEL // reads OpenProjectModel.TreeState (expanded ids), which the model does not declare: the model keeps no tree state, the view's tree keeps its own
		private static bool nodeIsExpanded<T>(Tuple<Tuple<T, OpenProjectModel>, IOpenedDatasetNode> args) {
			var model = args.Item1.Item2;
			var node = args.Item2;
			return model.TreeState.ExpandedIds.Contains(node.Id);
		}
#endif

		private static bool nodeIsRoot<T>(Tuple<Tuple<T, OpenProjectModel>, IOpenedDatasetNode> args) {
			var model = args.Item1.Item2;
			var node = args.Item2;
			return Array.Exists(model.rootNodes, n => n.Id == node.Id);
		}

		private static FSharpOption<Tuple<string, string>> findNodeProblem(OpenProjectModel model, IOpenedDatasetNode node) {
			var primary = model.storageErrors.TryFind(node.Id);
			return UtilFs.Option.orElse<Tuple<string, string>>(model.dataErrors.TryFind(node.Id), primary);
		}

		private static FSharpOption<string> nodeProblemText<T>(Tuple<Tuple<T, OpenProjectModel>, IOpenedDatasetNode> args) {
			var model = args.Item1.Item2;
			var node = args.Item2;
			var problem = findNodeProblem(model, node);
			if (problem is null) {
				return null;
			}
			return FSharpOption<string>.Some(problem.Value.Item1);
		}

		private static FSharpOption<string> nodeProblemDetail<T>(Tuple<Tuple<T, OpenProjectModel>, IOpenedDatasetNode> args) {
			var model = args.Item1.Item2;
			var node = args.Item2;
			var problem = findNodeProblem(model, node);
			if (problem is null) {
				return null;
			}
			return FSharpOption<string>.Some(problem.Value.Item2);
		}

		private static bool nodeIsActive<T>(Tuple<Tuple<T, OpenProjectModel>, IOpenedDatasetNode> args) {
			var model = args.Item1.Item2;
			var node = args.Item2;
			return !model.inactiveNodes.Contains(node.Id);
		}

		private static Msg nodeSetActive<T>(bool isIncluded, Tuple<Tuple<T, OpenProjectModel>, IOpenedDatasetNode> args) {
			var node = args.Item2;
			return Msg.NewSetNodeIsActive(node.Id, isIncluded);
		}

		private static string nodeName<T>(Tuple<Tuple<T, OpenProjectModel>, IOpenedDatasetNode> args) {
			var node = args.Item2;
			if (node is OpenedFolder folder) {
				return folder.displayPath;
			}
			if (node is OpenedXerFile file) {
				return file.displayPath;
			}
			return "";
		}

		private static bool nodeIsEmpty<T>(Tuple<Tuple<T, OpenProjectModel>, IOpenedDatasetNode> args) {
			var model = args.Item1.Item2;
			var node = args.Item2;
			if (node is OpenedFolder folder) {
				if (folder.children.Length == 0) {
					return !model.storageErrors.ContainsKey(folder.nodeId);
				}
				return false;
			}
			if (node is OpenedXerFile file) {
				if (file.snapshots.Length == 0) {
					return !model.storageErrors.ContainsKey(file.nodeId);
				}
				return false;
			}
			return false;
		}

		private static IOpenedDatasetNode[] nodeChildren<T>(Tuple<Tuple<T, OpenProjectModel>, IOpenedDatasetNode> args) {
			var node = args.Item2;
			if (node is OpenedFolder folder) {
				return folder.children;
			}
			return Array.Empty<IOpenedDatasetNode>();
		}

		private static Tuple<Tuple<T, OpenProjectModel>, IOpenedDatasetNode> childWithParentModel<T>(Tuple<Tuple<Tuple<T, OpenProjectModel>, IOpenedDatasetNode>, IOpenedDatasetNode> args) {
			var parent = args.Item1;
			var child = args.Item2;
			return new Tuple<Tuple<T, OpenProjectModel>, IOpenedDatasetNode>(parent.Item1, child);
		}

		private static int nodeId<T>(Tuple<Tuple<T, OpenProjectModel>, IOpenedDatasetNode> args) {
			var node = args.Item2;
			return node.Id;
		}

		private static Msg childNodeMsg(Tuple<int, Msg> args) {
			return args.Item2;
		}

		private static FSharpList<Binding<Tuple<Tuple<T, OpenProjectModel>, IOpenedDatasetNode>, Msg>> childNodeBindings<T>(Unit unit) {
			return openedDatasetNodeBindings<T>();
		}

		private static OpenedSnapshot[] nodeSnapshots<T>(Tuple<Tuple<T, OpenProjectModel>, IOpenedDatasetNode> args) {
			var node = args.Item2;
			if (node is OpenedXerFile file) {
				return file.snapshots;
			}
			return Array.Empty<OpenedSnapshot>();
		}

		private static Tuple<Tuple<T, OpenProjectModel>, OpenedSnapshot> snapshotWithParentModel<T>(Tuple<Tuple<Tuple<T, OpenProjectModel>, IOpenedDatasetNode>, OpenedSnapshot> args) {
			var parent = args.Item1;
			var snapshot = args.Item2;
			return new Tuple<Tuple<T, OpenProjectModel>, OpenedSnapshot>(parent.Item1, snapshot);
		}

		private static int snapshotId<T>(Tuple<Tuple<T, OpenProjectModel>, OpenedSnapshot> args) {
			var snapshot = args.Item2;
			return snapshot.nodeId;
		}

		private static Msg snapshotMsg(Tuple<int, Msg> args) {
			return args.Item2;
		}

		private static FSharpList<Binding<Tuple<Tuple<T, OpenProjectModel>, OpenedSnapshot>, Msg>> childSnapshotBindings<T>(Unit unit) {
			return snapshotBindings<T>();
		}

		private static string storedDatasetName<T>(Tuple<T, StoredDataset> args) {
			var dataset = args.Item2;
			return dataset.name;
		}

		private static DateTime storedDatasetDate<T>(Tuple<T, StoredDataset> args) {
			var dataset = args.Item2;
			return dataset.firstLoad;
		}

		private static bool modelIsImporting<T>(Tuple<T, OpenProjectModel> args) {
			var model = args.Item2;
			return model.processingMessage is not null;
		}

#if DA_BINDINGS_OTHER_MODEL // reads OpenProjectModel.HasChanges, which the model does not declare (another shape of the model); nothing calls it
		private static bool modelHasChanges<T>(Tuple<T, OpenProjectModel> args) {
			var model = args.Item2;
			return model.HasChanges;
		}
#endif

		private static bool canAddFolder<T>(Tuple<T, OpenProjectModel> args) {
			var model = args.Item2;
			return model.processingMessage is null;
		}

		private static bool canAddFiles<T>(Tuple<T, OpenProjectModel> args) {
			var model = args.Item2;
			return model.processingMessage is null;
		}

		private static bool canEditNodes<T>(Tuple<T, OpenProjectModel> args) {
			var model = args.Item2;
			return model.processingMessage is null;
		}

		private static FSharpValueOption<Msg> dropFiles<T>(object param, Tuple<T, OpenProjectModel> args) {
			var model = args.Item2;
			if (param is string[] files && model.processingMessage is null) {
				return FSharpValueOption<Msg>.NewValueSome(Msg.NewDropFiles(files));
			}
			return FSharpValueOption<Msg>.ValueNone;
		}

		private static IOpenedDatasetNode[] modelOpenedNodes<T>(Tuple<T, OpenProjectModel> args) {
			var model = args.Item2;
			return model.rootNodes;
		}

		private static int openedNodeId(IOpenedDatasetNode node) {
			return node.Id;
		}

		private static FSharpList<Binding<Tuple<Tuple<T, OpenProjectModel>, IOpenedDatasetNode>, Msg>> rootNodeBindings<T>(Unit unit) {
			return openedDatasetNodeBindings<T>();
		}

		private static bool modelHasNodes<T>(Tuple<T, OpenProjectModel> args) {
			var model = args.Item2;
			return model.rootNodes.Length > 0;
		}

	}
}
