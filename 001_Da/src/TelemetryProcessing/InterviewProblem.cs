/*
 * Models input files as records holding a line-index array plus a mutable successor link, lineage
 * id and visited flag, with structural equality, ordering and hashing over all of those fields.
 * Files are read in index ranges into byte-string sets taken from a concurrent pool. The sets are
 * then merged by a recursive parallel split, which records for each set a mapping array and the
 * ids of the sets folded into it. sortMergeMappingByIndex walks that tree from a root, composing
 * parent mappings into children. Similarity between two files is the share of line indices the two
 * have in common, with a length-based upper bound used to skip pairs that cannot beat the best
 * score so far.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.FSharp.Core;
using Da.Cs;
using DataProcessing = Da.Cs.DataProcessing;

public static partial class InterviewProblem
{
	/// <summary>
	/// The mutable successor, lineageId and visited fields all take part in Equals, GetHashCode and
	/// CompareTo, so setting them after a File is stored in a hashed or sorted collection changes
	/// how it compares there.
	/// </summary>
	[Serializable]
	public sealed class File: IEquatable<File>, IStructuralEquatable, IComparable<File>, IComparable, IStructuralComparable
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)] internal int iid;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)] internal int itimestamp;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)] internal int[] ilineIndices;
		/// <summary>
		/// Holds the successor file with its similarity score, or ValueNone when no successor has
		/// been set.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)] public FSharpValueOption<(File, double similarity)> isuccessor;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)] public FSharpValueOption<int> ilineageId;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)] public bool ivisited;
		public int id => iid;
		public int timestamp => itimestamp;
		public int[] lineIndices => ilineIndices;
		public FSharpValueOption<(File, double similarity)> successor { get => isuccessor; set => isuccessor = value; }
		public FSharpValueOption<int> lineageId { get => ilineageId; set => ilineageId = value; }
		public bool visited { get => ivisited; set => ivisited = value; }
		[DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(File))]
		public File(int id, int timestamp, int[] lineIndices, FSharpValueOption<(File, double similarity)> successor, FSharpValueOption<int> lineageId, bool visited) {
			iid = id;
			itimestamp = timestamp;
			ilineIndices = lineIndices;
			isuccessor = successor;
			ilineageId = lineageId;
			ivisited = visited;
		}
		public override string ToString() =>
			ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<File, string>>(new PrintfFormat<FSharpFunc<File, string>, Unit, string, string, File>("%+A")).Invoke(this);
		/// <summary>
		/// Orders by id, then timestamp, then lineIndices, successor, lineageId and visited. A null
		/// File sorts before any non-null one.
		/// </summary>
		public int CompareTo(File obj) {
			if (this is not null) {
				if (obj is not null) {
					int v1 = id.CompareTo(obj.id);
					if (v1 < 0) return v1;
					if (v1 > 0) return v1;
					int v2 = timestamp.CompareTo(obj.timestamp);
					if (v2 < 0) return v2;
					// A negative timestamp comparison has already returned, so compareFile gets
					// only zero or positive here and decides the remaining fields.
					return compareFile(this, obj, v2);
				}
				return 1;
			}
			return obj is null ? 0 : -1;
		}
		/// <summary>
		/// The cast throws for an object that is not a File; a null argument reaches the typed
		/// overload and yields 1.
		/// </summary>
		public int CompareTo(object obj) => CompareTo((File)obj);
		/// <summary>
		/// Same field order as the typed CompareTo, but the array and option fields are compared
		/// through the supplied comp.
		/// </summary>
		public int CompareTo(object obj, IComparer comp) {
			File objTemp = (File)obj;
			if (this is not null) {
				if ((File)obj is not null) {
					int v1 = id.CompareTo(objTemp.id);
					if (v1 < 0) return v1;
					if (v1 > 0) return v1;
					return compareFile(comp, this, objTemp);
				}
				return 1;
			}
			return obj is null ? 0 : -1;
		}
		/// <summary>
		/// Folds the fields from last declared to first; each step adds the field's hash to shifted
		/// copies of the running value, and unchecked lets overflow wrap instead of throwing.
		/// </summary>
		public int GetHashCode(IEqualityComparer comp) {
			if (this is not null) {
				int[] hash = new[] { 0 };
				hash[0] = unchecked(-1640531527 + ((visited?1 : 0) + ((hash[0] << 6) + (hash[0] >> 2))));
				hash[0] = unchecked(-1640531527 + (((FSharpValueOption<int>)lineageId).GetHashCode(comp) + ((hash[0] << 6) + (hash[0] >> 2))));
				hash[0] = unchecked(-1640531527 + (((FSharpValueOption<(File, double similarity)>)successor).GetHashCode(comp) + ((hash[0] << 6) + (hash[0] >> 2))));
				hash[0] = unchecked(-1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<int[]>(comp, lineIndices) + ((hash[0] << 6) + (hash[0] >> 2))));
				hash[0] = unchecked(-1640531527 + (timestamp + ((hash[0] << 6) + (hash[0] >> 2))));
				hash[0] = unchecked(-1640531527 + (id + ((hash[0] << 6) + (hash[0] >> 2))));
				return hash[0];
			}
			return 0;
		}
		public override sealed int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
		/// <summary>
		/// True only when all six fields match, with lineIndices compared element by element
		/// through comp.
		/// </summary>
		public bool Equals(File obj, IEqualityComparer comp) {
			if (this is not null) {
				if (obj is not null) {
					if (id == obj.id) {
						if (timestamp == obj.timestamp) {
							if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<int[]>(comp, lineIndices, obj.lineIndices)) {
								if (((FSharpValueOption<(File, double similarity)>)successor).Equals((object)obj.successor, comp)) {
									if (((FSharpValueOption<int>)lineageId).Equals((object)obj.lineageId, comp)) {
										return visited == obj.visited;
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
				return false;
			}
			return obj is null;
		}
		public bool Equals(object obj, IEqualityComparer comp) => obj is File ? this.Equals((File)obj, comp) : false;
		/// <summary>
		/// With no successor this yields int.MinValue as a double, so any real score compares
		/// greater; for example 0.4 is greater than -2147483648.
		/// </summary>
		public double SuccessorSimilarity => successor.IsNone ? int.MinValue : successor.Value.similarity;
		public bool Equals(File obj) {
			if (this is not null) {
				if (obj is not null) {
					if (id == obj.id) {
						if (timestamp == obj.timestamp) {
							if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<int[]>(lineIndices, obj.lineIndices)) {
								if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpValueOption<(File, double similarity)>>(successor, obj.successor)) {
									if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpValueOption<int>>(lineageId, obj.lineageId)) {
										return visited == obj.visited;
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
				return false;
			}
			return obj is null;
		}
		public override sealed bool Equals(object obj) => obj is File ? Equals((File)obj) : false;
	}
	/// <summary>
	/// Carries a bucket index; equality and hashing look only at bucketIdx, and Message prints the
	/// whole object with the %+A format.
	/// </summary>
	[Serializable]
	internal class SuccessorFoundException : Exception, IStructuralEquatable
	{
		internal int ibucketIdx;
		internal SuccessorFoundException(int bucketIdx) {
			ibucketIdx = bucketIdx;
		}
		internal SuccessorFoundException() { }
		protected SuccessorFoundException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
		internal int bucketIdx => ibucketIdx;
		public override string Message =>
			ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<SuccessorFoundException, string>>(new PrintfFormat<FSharpFunc<SuccessorFoundException, string>, Unit, string, string, SuccessorFoundException>("%+A")).Invoke(this);
		public int GetHashCode(IEqualityComparer comp) {
			if (this is not null) {
				int[] hash = new[] { 0 };
				hash[0] = unchecked(-1640531527 + (((SuccessorFoundException)this).bucketIdx + ((hash[0] << 6) + (hash[0] >> 2))));
				return hash[0];
			}
			return 0;
		}
		public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
		internal bool Equals(Exception obj, IEqualityComparer comp) {
			if (this is not null) {
				if (obj is not null) {
					if (obj is SuccessorFoundException) {
						return ((SuccessorFoundException)this).bucketIdx == ((SuccessorFoundException)obj).bucketIdx;
					}
					return false;
				}
				return false;
			}
			// Two nulls are equal; a null never equals a non-null.
			return !(obj is not null);
		}
		public bool Equals(object obj, IEqualityComparer comp) => obj is Exception ? this.Equals((Exception)obj, comp) : false;
		internal bool Equals(Exception obj) {
			if (this is not null) {
				if (obj is not null) {
					if (obj is SuccessorFoundException) {
						return ((SuccessorFoundException)this).bucketIdx == ((SuccessorFoundException)obj).bucketIdx;
					}
					return false;
				}
				return false;
			}
			return !(obj is not null);
		}
		public override bool Equals(object obj) => obj is Exception ? Equals((Exception)obj) : false;
	}
	/// <summary>
	/// These ranges are read straight from TelemetryGenerator on each access, so both sides always
	/// see the same values.
	/// </summary>
	public static (int, int) documentFilesRange => TelemetryGenerator.documentFilesRange;
	public static (int, int) documentStartingTimestampRange => TelemetryGenerator.documentStartingTimestampRange;
	public static (int, int) documentTimestampIncrementRange => TelemetryGenerator.documentTimestampIncrementRange;
	public static (int, int) fileLinesRange => TelemetryGenerator.fileLinesRange;
	public static (int, int) fileSharedLinePoolRange => TelemetryGenerator.fileSharedLinePoolRange;
	public static (int, int) lineAverageWordsRange => TelemetryGenerator.lineAverageWordsRange;
	public static (int, int) lineRemovalFraction => TelemetryGenerator.lineRemovalFraction;
	public static (int, int) lineAdditionFraction => TelemetryGenerator.lineAdditionFraction;
	public static (int, int) lineEditFraction => TelemetryGenerator.lineEditFraction;
	public static (int, int) wordEditFraction => TelemetryGenerator.wordEditFraction;
	/// <summary>
	/// Bucket size is tied to DataProcessing.defaultInputComprehensionBufferSpareCapacity rather
	/// than set on its own.
	/// </summary>
	public static int targetBucketSize => DataProcessing.defaultInputComprehensionBufferSpareCapacity;
	public static byte[] outputLineEndingBytes => interviewUtf8.GetBytes("\x0A");
	public static byte[] outputWordSeparatorBytes => interviewUtf8.GetBytes(" ");
	/// <summary>
	/// Called after a negative timestamp result has already returned; a positive result is returned
	/// as is, and zero falls through to the remaining fields compared with GenericComparer.
	/// </summary>
	static int compareFile(File @this, File obj, int timestampComparison) {
		if (timestampComparison > 0) return timestampComparison;
		int cv1 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<int[]>(LanguagePrimitives.GenericComparer, @this.lineIndices, obj.lineIndices);
		if (cv1 < 0) return cv1;
		if (cv1 > 0) return cv1;
		int cv2 = @this.successor.CompareTo((object)obj.successor, LanguagePrimitives.GenericComparer);
		if (cv2 < 0) return cv2;
		if (cv2 > 0) return cv2;
		int cv3 = @this.lineageId.CompareTo((object)obj.lineageId, LanguagePrimitives.GenericComparer);
		if (cv3 < 0) return cv3;
		if (cv3 > 0) return cv3;
		bool v2 = @this.visited;
		bool v3 = obj.visited;
		// An unvisited File sorts before a visited one: true against false gives 1 - 0 = 1.
		return (v2 ? 1 : 0) - (v3 ? 1 : 0);
	}
	/// <summary>
	/// Unlike the other overload, this one compares timestamp itself and uses the caller's comparer
	/// for every later field.
	/// </summary>
	static int compareFile(IComparer comp, File @this, File objTemp) {
		int cv1 = @this.timestamp.CompareTo(objTemp.timestamp);
		if (cv1 < 0) return cv1;
		if (cv1 > 0) return cv1;
		int cv2 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<int[]>(comp, @this.lineIndices, objTemp.lineIndices);
		if (cv2 < 0) return cv2;
		if (cv2 > 0) return cv2;
		int cv3 = ((FSharpValueOption<(File, double similarity)>)@this.successor).CompareTo((object)objTemp.successor, comp);
		if (cv3 < 0) return cv3;
		if (cv3 > 0) return cv3;
		int cv4 = ((FSharpValueOption<int>)@this.lineageId).CompareTo((object)objTemp.lineageId, comp);
		if (cv4 < 0) return cv4;
		if (cv4 > 0) return cv4;
		bool v2 = @this.visited;
		bool v3 = objTemp.visited;
		return (v2 ? 1 : 0) - (v3 ? 1 : 0);
	}
	/// <summary>
	/// Reuses a pooled set when one is available; otherwise makes a new one whose id comes from an
	/// atomic increment of the shared counter, so concurrent callers get distinct ids.
	/// </summary>
	static InterviewByteStringSet getByteStringSet(ConcurrentStack<InterviewByteStringSet> byteStringSets, ref int nextByteStringSetId) =>
		(byteStringSets.TryPop(out var v) ? v : new InterviewByteStringSet(Interlocked.Increment(ref nextByteStringSetId)));
	/// <summary>
	/// Reads the files at indices startInc up to finishExc into a single set and writes each result
	/// at its own index, so results stay in filePaths order whichever thread handles a range.
	/// </summary>
	static InterviewByteStringSet processFilesRange(
		string[] filePaths,
		Encoding utf8,
		(int byteStringSetId, File project, int id)[] results,
		int startInc, int finishExc,
		ParallelLoopState par,
		long idx,
		InterviewByteStringSet byteStringSet
	) {
		for (int i = startInc; i < finishExc; ++i) {
			File proj = readInterviewFile(utf8, byteStringSet, filePaths[i]);
			results[i] = (byteStringSet.Id, proj, i);
		}
		return byteStringSet;
	}
	/// <summary>
	/// Merges every set into one and returns it, recording in mergeMetadata (indexed by set id) the
	/// mapping array and merged-in child ids for each set; sets must not be empty.
	/// </summary>
	static InterviewByteStringSet mergeSortedSetsLinear(
		(int[] mapping, List<int> mergeChildren)[] mergeMetadata, InterviewByteStringSet[] sets, int numCpus
	) {
		// Builds the root's map of length size, filled by DataProcessing.FillIncreasing starting
		// from 0.
		int[] createEmptyAscendingMap(int size) {
			var res = new int[size];
			DataProcessing.FillIncreasing(res, 0);
			return res;
		}
		// Sequential case: each later set is folded into sets[0], GetOrAdd fills a mapping sized
		// to that set's Count, and the folded set gets an empty child list.
		if (numCpus == 1 || sets.Length < 4) {
			InterviewByteStringSet r = sets[0];
			var mergeChildren = new List<int>();
			for (int i = 1; i < sets.Length; ++i) {
				var f = sets[i];
				var mapping = new int[f.Count];
				r.GetOrAdd(f, mapping);
				mergeMetadata[f.Id] = (mapping, new List<int>());
				mergeChildren.Add(f.Id);
			}
			var mapping2 = createEmptyAscendingMap(r.Count);
			mergeMetadata[r.Id] = (mapping2, mergeChildren);
			return r;
		}
		// Here sets.Length is at least 4, so Length/2 never exceeds Length - 1 and the halves
		// split cleanly; for 5 sets the lower half takes indices 0 and 1 and the upper takes 2 to
		// 4, and 3 CPUs split as 1 and 2.
		Task<InterviewByteStringSet> mergeLowers() => Task.Run(() => mergeSortedSetsLinear(mergeMetadata, sets[0..Math.Min(sets.Length/2, sets.Length - 1)], numCpus/2));
		Task<InterviewByteStringSet> mergeUppers() => Task.Run(() => mergeSortedSetsLinear(mergeMetadata, sets[(sets.Length/2)..sets.Length], numCpus - numCpus/2));
		var lowersTask = mergeLowers();
		var uppersTask = mergeUppers();
		// Both halves run at once and write mergeMetadata only at the ids of their own sets;
		// Result blocks until each finishes.
		InterviewByteStringSet lower = lowersTask.Result;
		InterviewByteStringSet upper = uppersTask.Result;
		// The upper root's mapping was sized to upper.Count by its own merge, which matches what
		// GetOrAdd fills here; upper then becomes a child of lower.
		lower.GetOrAdd(upper, mergeMetadata[upper.Id].mapping);
		// Lower grew during the merge, so its map is rebuilt at the new Count.
		var mergedMapping = createEmptyAscendingMap(lower.Count);
		var lowerChildren = mergeMetadata[lower.Id].mergeChildren;
		lowerChildren.Add(upper.Id);
		mergeMetadata[lower.Id] = (mergedMapping, lowerChildren);
		return lower;
	}
	/// <summary>
	/// Depth-first pass: each child's mapping is composed with the parent's before the walk
	/// descends into that child, so the child's own children see it after that call.
	/// </summary>
	static void sortMergeMappingByIndex(
		(int[] mapping, List<int> mergeChildren)[] mergeMetadata, int setId
	) {
		ReadOnlySpan<int> parentMapping = mergeMetadata[setId].mapping;
		foreach (var child in mergeMetadata[setId].mergeChildren) {
			var (mapping, _) = mergeMetadata[child];
			composeMappings(parentMapping, mapping);
			sortMergeMappingByIndex(mergeMetadata, child);
		}
	}
	/// <summary>
	/// Walks both arrays as ascending sequences. Each value found in only one of them counts as one
	/// substitution, and the score is (total - subs) / total. For [1,3,5] and [3,5,7], the 1 and
	/// the tail 7 give subs = 2, so the score is 4/6 ≈ 0.667. With both arrays empty, total is 0
	/// and the result is NaN.
	/// </summary>
	static FSharpValueOption<double> editDistanceUnionFind(int[] indices1, int[] indices2, int totalIndices) {
		int iIdx1 = 0, iIdx2 = 0, subs = 0;
		while (iIdx1 < indices1.Length && iIdx2 < indices2.Length) {
			int v1 = indices1[iIdx1], v2 = indices2[iIdx2];
			if (v1 < v2) { ++subs; ++iIdx1; }
			else if (v2 < v1) { ++subs; ++iIdx2; }
			else { ++iIdx1; ++iIdx2; }
		}
		// Whatever is left in either array after the other runs out has no match.
		subs += (indices1.Length - iIdx1) + (indices2.Length - iIdx2);
		return FSharpValueOption<double>.NewValueSome((totalIndices - subs)/((double)totalIndices));
	}
	/// <summary>
	/// The best possible score is reached when the whole shorter array matches, giving (total -
	/// |len1 - len2|) / total. For lengths 3 and 5 that is 6/8 = 0.75, so the pair is skipped with
	/// ValueNone, and prunes is incremented atomically, once bestScoreSoFar is at least 0.75. Equal
	/// lengths give a bound of 1.0.
	/// </summary>
	static FSharpValueOption<double> editDistanceUnionFind(ref int prunes, double bestScoreSoFar, File f1, File f2) {
		var indices1 = f1.ilineIndices;
		var indices2 = f2.ilineIndices;
		var indicesTotal = indices1.Length + indices2.Length;
		double bestPossibleScore = (double)(indicesTotal - Math.Abs(indices1.Length - indices2.Length))/((double)indicesTotal);
		if (bestPossibleScore <= bestScoreSoFar) { Interlocked.Increment(ref prunes); return FSharpValueOption<double>.ValueNone; }
		return editDistanceUnionFind(indices1, indices2, indicesTotal);
	}
}
