/*
 * Builds and updates a tree of opened dataset nodes, folders and XER files, from file paths, using
 * F# closure objects that each capture a shared node-id counter (FSharpRef<int>) and the path
 * being added. Every node created here reads the counter, then increments it, so ids follow
 * creation order across all closures that share one counter. RootNodeInserter finds the root node
 * a path belongs under and either extends that folder, reuses an existing file node, or inserts a
 * new file node in the order given by compareOpenedDatasetNodes. Existing root arrays are not
 * written to; a changed folder goes into a copy. PathType compares, equates and hashes by its _tag
 * alone.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Da.Shared;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using UtilFs;

namespace Da
{
    public static partial class DatasetManagement
    {
        public sealed partial class PathType : IEquatable<PathType>, IStructuralEquatable, IComparable<PathType>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// Formats the value with F#'s "%+A" structured printer, the same text F# code would
            /// get from sprintf "%+A".
            /// </summary>
            public override string ToString()
            {
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<PathType, string>>(new PrintfFormat<FSharpFunc<PathType, string>, Unit, string, string, PathType>("%+A")).Invoke(this);
            }
            /// <summary>
            /// Orders by _tag only, with null sorting before any instance; two instances with the
            /// same tag compare as 0.
            /// </summary>
            public int CompareTo(PathType obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        int num;
                        int num2;
                        num = this._tag;
                        num2 = obj._tag;
                        if (num == num2)
                        {
                            return 0;
                        }
                        // The sign of the tag difference gives the order: tags 1 and 3 yield -2,
                        // so the first sorts earlier.
                        return num - num2;
                    }
                    // A non-null instance sorts after a null argument.
                    return 1;
                }
                else
                {
                    if (obj != null)
                    {
                        return -1;
                    }
                    return 0;
                }
            }

            /// <summary>
            /// Forwards to the typed overload through an explicit cast, so a non-PathType argument
            /// throws InvalidCastException, while null is compared as null.
            /// </summary>
            public int CompareTo(object obj)
            {
                return CompareTo((PathType)obj);
            }

            /// <summary>
            /// Same tag ordering as the typed CompareTo; the comparer argument is not used, and the
            /// cast rules for obj are the same as in the overload above.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                PathType pathType = (PathType)obj;
                if (this != null)
                {
                    if ((PathType)obj != null)
                    {
                        int num;
                        int num2;
                        num = this._tag;
                        num2 = pathType._tag;
                        if (num == num2)
                        {
                            return 0;
                        }
                        return num - num2;
                    }
                    return 1;
                }
                else
                {
                    if ((PathType)obj != null)
                    {
                        return -1;
                    }
                    return 0;
                }
            }

            /// <summary>
            /// The hash is the tag itself, so values that Equals treats as equal always hash alike;
            /// the comparer argument is not used.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this != null)
                {
                    return this._tag;
                }
                return 0;
            }

            public sealed override int GetHashCode()
            {
                return GetHashCode(Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Equality is tag equality; a null argument is unequal to an instance.
            /// </summary>
            public bool Equals(PathType obj, IEqualityComparer comp)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        int num;
                        int num2;
                        num = this._tag;
                        num2 = obj._tag;
                        return num == num2;
                    }
                    return false;
                }
                else
                {
                    return !(obj != null);
                }
            }

            /// <summary>
            /// Any argument that is not a PathType, null included, is unequal.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                PathType pathType = this;
                PathType pathType2 = obj as PathType;
                if (pathType2 != null)
                {
                    return pathType.Equals(pathType2, comp);
                }
                return false;
            }

            public bool Equals(PathType obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        int num;
                        int num2;
                        num = this._tag;
                        num2 = obj._tag;
                        return num == num2;
                    }
                    return false;
                }
                else
                {
                    return !(obj != null);
                }
            }

            /// <summary>
            /// Type-tests first, so other types and null give false rather than throwing.
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                PathType pathType = obj as PathType;
                if (pathType != null)
                {
                    return Equals(pathType);
                }
                return false;
            }
        }

        /// <summary>
        /// Fold step that wraps a child node in one new single-child folder, described by a pair of
        /// consecutive separator positions within path.
        /// </summary>
        internal sealed class FolderWrapper : OptimizedClosures.FSharpFunc<Tuple<int, int>, IOpenedDatasetNode, IOpenedDatasetNode>
        {
            /// <summary>
            /// Shared id counter; the same reference is passed on by whichever closure created this
            /// one, so ids stay unique across them.
            /// </summary>
            public FSharpRef<int> nextNodeId;
            public string path;

            internal FolderWrapper(FSharpRef<int> nextNodeId, string path)
            {
                this.nextNodeId = nextNodeId;
                this.path = path;
            }

            /// <summary>
            /// For the pair (2, 4) over "C:/a/b/f.xer", the folder's normalized path is "C:/a/"
            /// (the text up to and including endSep) and its name is "a" (the text strictly between
            /// the two separators).
            /// </summary>
            public override IOpenedDatasetNode Invoke(Tuple<int, int> tupledArg, IOpenedDatasetNode childNode)
            {
                int startSep = tupledArg.Item1;
                int endSep = tupledArg.Item2;
                // Takes the current counter value as this folder's id and then bumps it, so the
                // next node created gets the following number.
                int nodeId = nextNodeId.contents;
                nextNodeId.contents = nextNodeId.contents + 1;
                return new OpenedFolder(nodeId, path.Substring(0, endSep + 1), path.Substring(startSep + 1, endSep - startSep - 1), new IOpenedDatasetNode[] { childNode });
            }
        }

        internal sealed class FolderChainBuilder : OptimizedClosures.FSharpFunc<IReadOnlyCollection<int>, int, IOpenedDatasetNode, IOpenedDatasetNode>
        {
            public FSharpRef<int> nextNodeId;
            public string path;

            internal FolderChainBuilder(FSharpRef<int> nextNodeId, string path)
            {
                this.nextNodeId = nextNodeId;
                this.path = path;
            }

            /// <summary>
            /// Wraps node in one folder per consecutive pair of separator indices from position
            /// startSepNum onward, and returns the outermost folder.
            /// </summary>
            public override IOpenedDatasetNode Invoke(IReadOnlyCollection<int> sepIndices, int startSepNum, IOpenedDatasetNode node)
            {
                // With startSepNum at the last index no pair remains, so the node is returned with
                // no folder around it.
                if (startSepNum == sepIndices.Count - 1)
                {
                    return node;
                }
                // FoldBack applies the wrapper to the last pair first, so the deepest folder is
                // made first and gets the lowest id. With indices [2, 4, 6] and startSepNum 0, the
                // pairs are (2,4) and (4,6): node goes into folder "b", which then goes into
                // folder "a".
                return SeqModule.FoldBack<Tuple<int, int>, IOpenedDatasetNode>(new FolderWrapper(nextNodeId, path), SeqModule.Pairwise<int>(SeqModule.Skip<int>(startSepNum, sepIndices)), node);
            }
        }

        /// <summary>
        /// Predicate for the root node that a path falls under: either a folder whose normalized
        /// path prefixes it, or a file whose path equals it exactly.
        /// </summary>
        internal sealed class RootNodeMatcher : FSharpFunc<IOpenedDatasetNode, bool>
        {
            public string path;

            internal RootNodeMatcher(string path)
            {
                this.path = path;
            }

            public override bool Invoke(IOpenedDatasetNode node)
            {
                if (node is OpenedFolder folder)
                {
                    // Uses a plain prefix test, so any path that begins with the folder's
                    // normalized text matches it.
                    return path.StartsWith(folder.normalizedPath);
                }
                if (node is OpenedXerFile xerFile)
                {
                    // Files match only on an exact, case-sensitive ordinal equality of the full
                    // path.
                    return string.Equals(path, xerFile.path);
                }
                return false;
            }
        }

        /// <summary>
        /// Passes a node straight through to the wrapped function; the final stage of the curried
        /// chain built by PathFuncA.
        /// </summary>
        internal sealed class NodeFuncA : FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode>
        {
            public FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode> nodeFunc;

            internal NodeFuncA(FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode> nodeFunc)
            {
                this.nodeFunc = nodeFunc;
            }

            public override IOpenedDatasetNode Invoke(IOpenedDatasetNode node)
            {
                return nodeFunc.Invoke(node);
            }
        }

        /// <summary>
        /// Middle stage of the curried adapter: applies the wrapped function to startSepNum and
        /// wraps the result in NodeFuncA.
        /// </summary>
        internal sealed class StartSepNumFuncA : FSharpFunc<int, FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode>>
        {
            public FSharpFunc<int, FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode>> startSepNumFunc;

            internal StartSepNumFuncA(FSharpFunc<int, FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode>> startSepNumFunc)
            {
                this.startSepNumFunc = startSepNumFunc;
            }

            public override FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode> Invoke(int startSepNum)
            {
                FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode> nodeFunc = startSepNumFunc.Invoke(startSepNum);
                return new NodeFuncA(nodeFunc);
            }
        }

        internal sealed class SepIndicesFuncA : FSharpFunc<IReadOnlyList<int>, FSharpFunc<int, FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode>>>
        {
            public FSharpFunc<IReadOnlyCollection<int>, FSharpFunc<int, FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode>>> sepIndicesFunc;

            internal SepIndicesFuncA(FSharpFunc<IReadOnlyCollection<int>, FSharpFunc<int, FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode>>> sepIndicesFunc)
            {
                this.sepIndicesFunc = sepIndicesFunc;
            }

            /// <summary>
            /// Accepts an IReadOnlyList and hands it to a function typed over IReadOnlyCollection,
            /// which a list always satisfies, so a collection-typed builder can be used where a
            /// list-typed one is expected.
            /// </summary>
            public override FSharpFunc<int, FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode>> Invoke(IReadOnlyList<int> sepIndices)
            {
                FSharpFunc<int, FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode>> startSepNumFunc = sepIndicesFunc.Invoke(sepIndices);
                return new StartSepNumFuncA(startSepNumFunc);
            }
        }

        /// <summary>
        /// Curried entry point: given a path, produces path -&gt; separator indices -&gt; start
        /// index -&gt; node -&gt; node by wrapping the function folderChainBuilder returns for the
        /// captured counter and that path.
        /// </summary>
        internal sealed class PathFuncA : FSharpFunc<string, FSharpFunc<IReadOnlyList<int>, FSharpFunc<int, FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode>>>>
        {
            public FSharpRef<int> nextNodeId;

            internal PathFuncA(FSharpRef<int> nextNodeId)
            {
                this.nextNodeId = nextNodeId;
            }

            public override FSharpFunc<IReadOnlyList<int>, FSharpFunc<int, FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode>>> Invoke(string path)
            {
                FSharpFunc<IReadOnlyCollection<int>, FSharpFunc<int, FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode>>> sepIndicesFunc = folderChainBuilder(nextNodeId, path);
                return new SepIndicesFuncA(sepIndicesFunc);
            }
        }

        /// <summary>
        /// Two-argument adapter over compareOpenedDatasetNodes; NodeComparerA through NodeComparerE
        /// all have the same body, so any of them orders nodes the same way.
        /// </summary>
        internal sealed class NodeComparerA : OptimizedClosures.FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode, int>
        {
            internal NodeComparerA()
            {
            }

            public override int Invoke(IOpenedDatasetNode node1, IOpenedDatasetNode node2)
            {
                return compareOpenedDatasetNodes(node1, node2);
            }

            /// <summary>
            /// Shared singleton, since the comparer captures no state.
            /// </summary>
            internal static readonly NodeComparerA Instance = new NodeComparerA();
        }

        internal sealed class NodeComparerB : OptimizedClosures.FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode, int>
        {
            internal NodeComparerB()
            {
            }

            public override int Invoke(IOpenedDatasetNode node1, IOpenedDatasetNode node2)
            {
                return compareOpenedDatasetNodes(node1, node2);
            }

            internal static readonly NodeComparerB Instance = new NodeComparerB();
        }

        internal sealed class NodeComparerC : OptimizedClosures.FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode, int>
        {
            internal NodeComparerC()
            {
            }

            public override int Invoke(IOpenedDatasetNode node1, IOpenedDatasetNode node2)
            {
                return compareOpenedDatasetNodes(node1, node2);
            }

            internal static readonly NodeComparerC Instance = new NodeComparerC();
        }

        /// <summary>
        /// Adds path to an ordered array of root nodes and returns the id of the node standing for
        /// the path, along with the resulting array.
        /// </summary>
        internal sealed class RootNodeInserter : FSharpFunc<IOpenedDatasetNode[], Tuple<int, IOpenedDatasetNode[]>>
        {
            /// <summary>
            /// Scratch list that collectSeparatorIndices fills before addPathToFolder reads it, so
            /// it holds results for the current path only.
            /// </summary>
            public List<int> sepIndicesBuffer;
            public FSharpRef<int> nextNodeId;
            public string path;

            internal RootNodeInserter(List<int> sepIndicesBuffer, FSharpRef<int> nextNodeId, string path)
            {
                this.sepIndicesBuffer = sepIndicesBuffer;
                this.nextNodeId = nextNodeId;
                this.path = path;
            }

            public override Tuple<int, IOpenedDatasetNode[]> Invoke(IOpenedDatasetNode[] rootNodes)
            {
                // Takes the first root node that RootNodeMatcher accepts, so the order of
                // rootNodes decides which of several prefix folders is used.
                FSharpOption<int> foundIndex = ArrayModule.TryFindIndex<IOpenedDatasetNode>(new RootNodeMatcher(path), rootNodes);
                FSharpOption<Tuple<int, IOpenedDatasetNode>> found;
                if (foundIndex != null)
                {
                    int index = foundIndex.Value;
                    found = FSharpOption<Tuple<int, IOpenedDatasetNode>>.Some(new Tuple<int, IOpenedDatasetNode>(index, rootNodes[index]));
                }
                else
                {
                    found = null;
                }

                // A match that is neither a folder nor a file falls through to the new-file branch
                // below, the same as no match.
                if (found != null)
                {
                    if (found.Value.Item2 is OpenedFolder folder)
                    {
                        int index = found.Value.Item1;
                        // Starts the scan at folder.normalizedPath.Length - 1, the last character
                        // of the folder's normalized path, so only the part of path below that
                        // folder is split.
                        collectSeparatorIndices(sepIndicesBuffer, path, folder.normalizedPath.Length - 1, false);
                        // Starts at -1 and holds whatever id addPathToFolder stores for the added
                        // path.
                        FSharpRef<int> foundNodeId = new FSharpRef<int>(-1);
                        OpenedFolder updatedFolder = addPathToFolder(nextNodeId, foundNodeId, folder, path, sepIndicesBuffer, 0);
                        // An unchanged folder object means nothing was added, so the original
                        // array is returned with no copy made.
                        if (FSharpFunc<OpenedFolder, OpenedFolder>.InvokeFast<bool>(UtilFs.General.isSameObject<OpenedFolder>(), folder, updatedFolder))
                        {
                            return new Tuple<int, IOpenedDatasetNode[]>(foundNodeId.contents, rootNodes);
                        }
                        int nodeId = foundNodeId.contents;
                        // The changed folder goes into a copy, leaving the caller's array as it
                        // was.
                        IOpenedDatasetNode[] newRootNodes = ArrayModule.Copy<IOpenedDatasetNode>(rootNodes);
                        newRootNodes[index] = updatedFolder;
                        return new Tuple<int, IOpenedDatasetNode[]>(nodeId, newRootNodes);
                    }
                    // An exact file match reuses the existing node and its id and adds nothing.
                    if (found.Value.Item2 is OpenedXerFile existingFile)
                    {
                        return new Tuple<int, IOpenedDatasetNode[]>(existingFile.nodeId, rootNodes);
                    }
                }

                // With no usable match, the path becomes a root-level file node with the path as
                // both arguments, placed at its sorted position by NodeComparerC.
                OpenedXerFile newFile = createOpenedXerFile(nextNodeId, path, path);
                return new Tuple<int, IOpenedDatasetNode[]>(newFile.nodeId, insertIntoOrderedArray<IOpenedDatasetNode>(NodeComparerC.Instance, newFile, rootNodes));
            }
        }

        /// <summary>
        /// Predicate for folders whose normalized path is a prefix of the given normalized path;
        /// any node that is not a folder never matches.
        /// </summary>
        internal sealed class FolderPathMatcher : FSharpFunc<IOpenedDatasetNode, bool>
        {
            public string normalizedPath;

            internal FolderPathMatcher(string normalizedPath)
            {
                this.normalizedPath = normalizedPath;
            }

            public override bool Invoke(IOpenedDatasetNode node)
            {
                OpenedFolder folder = node as OpenedFolder;
                if (folder != null)
                {
                    return normalizedPath.StartsWith(folder.normalizedPath);
                }
                return false;
            }
        }

        /// <summary>
        /// Pass-through final stage of the curried adapter chain that PathFuncB builds, mirroring
        /// NodeFuncA.
        /// </summary>
        internal sealed class NodeFuncB : FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode>
        {
            public FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode> nodeFunc;

            internal NodeFuncB(FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode> nodeFunc)
            {
                this.nodeFunc = nodeFunc;
            }

            public override IOpenedDatasetNode Invoke(IOpenedDatasetNode node)
            {
                return nodeFunc.Invoke(node);
            }
        }

        /// <summary>
        /// Applies the wrapped function to startSepNum and wraps the result in NodeFuncB, mirroring
        /// StartSepNumFuncA.
        /// </summary>
        internal sealed class StartSepNumFuncB : FSharpFunc<int, FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode>>
        {
            public FSharpFunc<int, FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode>> startSepNumFunc;

            internal StartSepNumFuncB(FSharpFunc<int, FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode>> startSepNumFunc)
            {
                this.startSepNumFunc = startSepNumFunc;
            }

            public override FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode> Invoke(int startSepNum)
            {
                FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode> nodeFunc = startSepNumFunc.Invoke(startSepNum);
                return new NodeFuncB(nodeFunc);
            }
        }

        /// <summary>
        /// Same IReadOnlyList to IReadOnlyCollection adapter as SepIndicesFuncA, ending in
        /// StartSepNumFuncB.
        /// </summary>
        internal sealed class SepIndicesFuncB : FSharpFunc<IReadOnlyList<int>, FSharpFunc<int, FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode>>>
        {
            public FSharpFunc<IReadOnlyCollection<int>, FSharpFunc<int, FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode>>> sepIndicesFunc;

            internal SepIndicesFuncB(FSharpFunc<IReadOnlyCollection<int>, FSharpFunc<int, FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode>>> sepIndicesFunc)
            {
                this.sepIndicesFunc = sepIndicesFunc;
            }

            public override FSharpFunc<int, FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode>> Invoke(IReadOnlyList<int> sepIndices)
            {
                FSharpFunc<int, FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode>> startSepNumFunc = sepIndicesFunc.Invoke(sepIndices);
                return new StartSepNumFuncB(startSepNumFunc);
            }
        }

        /// <summary>
        /// Same path-first curried entry point as PathFuncA, built over folderChainBuilder with the
        /// captured counter, but ending in the B stage types.
        /// </summary>
        internal sealed class PathFuncB : FSharpFunc<string, FSharpFunc<IReadOnlyList<int>, FSharpFunc<int, FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode>>>>
        {
            public FSharpRef<int> nextNodeId;

            internal PathFuncB(FSharpRef<int> nextNodeId)
            {
                this.nextNodeId = nextNodeId;
            }

            public override FSharpFunc<IReadOnlyList<int>, FSharpFunc<int, FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode>>> Invoke(string path)
            {
                FSharpFunc<IReadOnlyCollection<int>, FSharpFunc<int, FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode>>> sepIndicesFunc = folderChainBuilder(nextNodeId, path);
                return new SepIndicesFuncB(sepIndicesFunc);
            }
        }

        /// <summary>
        /// Another stateless singleton adapter over compareOpenedDatasetNodes.
        /// </summary>
        internal sealed class NodeComparerD : OptimizedClosures.FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode, int>
        {
            internal NodeComparerD()
            {
            }

            public override int Invoke(IOpenedDatasetNode node1, IOpenedDatasetNode node2)
            {
                return compareOpenedDatasetNodes(node1, node2);
            }

            internal static readonly NodeComparerD Instance = new NodeComparerD();
        }

        internal sealed class NodeComparerE : OptimizedClosures.FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode, int>
        {
            internal NodeComparerE()
            {
            }

            public override int Invoke(IOpenedDatasetNode node1, IOpenedDatasetNode node2)
            {
                return compareOpenedDatasetNodes(node1, node2);
            }

            internal static readonly NodeComparerE Instance = new NodeComparerE();
        }

        /// <summary>
        /// Pass-through final stage that hands each node to the wrapped function.
        /// </summary>
        internal sealed class NodeFuncC : FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode>
        {
            public FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode> nodeFunc;

            internal NodeFuncC(FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode> nodeFunc)
            {
                this.nodeFunc = nodeFunc;
            }

            public override IOpenedDatasetNode Invoke(IOpenedDatasetNode node)
            {
                return nodeFunc.Invoke(node);
            }
        }

        internal sealed partial class StartSepNumFuncC : FSharpFunc<int, FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode>>
        {
            /// <summary>
            /// Holds the captured next stage, which receives the start separator index.
            /// </summary>
            public FSharpFunc<int, FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode>> startSepNumFunc;
        }
    }
}
