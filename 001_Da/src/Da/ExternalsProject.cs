/*
 * Parses a directory of .xer catalogs and scores how well projects and their external
 * relationships match one another. Files are parsed in ranges, each range into an ActivityStrings
 * set of shared string tables drawn from a concurrent pool. Each result is tagged with the id of
 * the set that interned its strings. The sets are then merged into one, recording per-set index
 * mappings in a metadata array indexed by set id, and composeChildMappings walks the resulting
 * tree of merges. The scoring functions compare projects by id and planned start, by mirrored
 * relationships and by overlap of sorted activity-name indexes, returning ValueNone when no match
 * is possible.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Da.Cs;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Drarotro;
using Drarotro.Cs;
using UtilFs;
using static Drarotro.XerCatalogParser;

namespace Da
{
	public static partial class ExternalsProject
	{
		[CompilationMapping(SourceConstructFlags.Value)]
		public static int TargetBucketSize => targetBucketSize;

		/// <summary>
		/// Carries a user-facing text in Data0, which run prints verbatim instead of the generic
		/// failure message; equality and hashing depend on Data0 alone.
		/// </summary>
		[Serializable]
		[CompilationMapping(SourceConstructFlags.Exception)]
		internal class ErrorMessageException : Exception, IStructuralEquatable
		{
			public override bool Equals(object obj) => this.Equals(obj as Exception);

			internal string data0;

			internal ErrorMessageException(string data0)
			{
				this.data0 = data0;
			}
			internal ErrorMessageException() { }
			protected ErrorMessageException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			  : base(info, context)
			{
			}
			[CompilationMapping(SourceConstructFlags.Field, 0)]
			internal string Data0 => data0;

			/// <summary>
			/// Renders the exception with the structured "%+A" format, so the text shows the Data0
			/// field rather than just the string.
			/// </summary>
			public override string Message => ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ErrorMessageException, string>>(
				new PrintfFormat<FSharpFunc<ErrorMessageException, string>, Unit, string, string, ErrorMessageException>("%+A")).Invoke(this);

			public int GetHashCode(System.Collections.IEqualityComparer comp)
			{
				if (this != null)
				{
					int num = 0;
					// Only one field is mixed in, so two instances with equal Data0 always hash
					// alike, matching the Data0-only equality below.
					num = -1640531527 + ((object)Data0 == null ? 0 : ((object)Data0).GetHashCode()) + ((num << 6) + (num >> 2));
					return num;
				}
				else
					return 0;
			}

			public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

			/// <summary>
			/// Two exceptions are equal only when both are ErrorMessageException with ordinal-equal
			/// Data0; a null argument is never equal.
			/// </summary>
			internal bool Equals(Exception obj, System.Collections.IEqualityComparer comp)
			{
				if (this != null)
				{
					if (!(obj is null))
						return obj is ErrorMessageException _obj && string.Equals(this.Data0, _obj.Data0);
					else
						return false;
				}
				else
					return (object)obj == null;
			}
			public bool Equals(object obj, System.Collections.IEqualityComparer comp) => obj is Exception _obj && Equals(_obj, comp);

			internal bool Equals(Exception obj)
			{
				if (this != null)
				{
					if (!(obj is null))
						return obj is ErrorMessageException _obj && string.Equals(this.Data0, _obj.Data0);
					else
						return false;
				}
				else
					return (object)obj == null;
			}
		}

		[Serializable]
		[CompilationMapping(SourceConstructFlags.RecordType)]
		public sealed partial class ActivityStrings : IEquatable<ActivityStrings>, IStructuralEquatable
		{
			/// <summary>
			/// Set id used as the index into the merge metadata array and stamped on every parse
			/// result interned through this set.
			/// </summary>
			[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
			internal int _id;

			[CompilationMapping(SourceConstructFlags.Field, 0)]
			public int id { [System.Diagnostics.DebuggerNonUserCode] get => this._id; }
			/// <summary>
			/// Interned activity ids; parseAndCache passes this to the parser, so result indexes
			/// refer to positions in this set until remapped by a merge.
			/// </summary>
			[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
			internal ByteStringSet2 _actIds;

			[CompilationMapping(SourceConstructFlags.Field, 1)]
			public ByteStringSet2 actIds { [System.Diagnostics.DebuggerNonUserCode] get => this._actIds; }
			[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
			internal ByteStringSet2 _actNames;

			[CompilationMapping(SourceConstructFlags.Field, 2)]
			public ByteStringSet2 actNames { [System.Diagnostics.DebuggerNonUserCode] get => this._actNames; }
			[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
			internal ByteStringSet2 _actIdNames;

			[CompilationMapping(SourceConstructFlags.Field, 3)]
			public ByteStringSet2 actIdNames { [System.Diagnostics.DebuggerNonUserCode] get => this._actIdNames; }

			[global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Da.ExternalsProject.ActivityStrings))]
			public ActivityStrings(int id, ByteStringSet2 actIds, ByteStringSet2 actNames, ByteStringSet2 actIdNames)
			{
				this._id = id;
				this._actIds = actIds;
				this._actNames = actNames;
				this._actIdNames = actIdNames;
			}

			public override string ToString() => ExtraTopLevelOperators.PrintFormatToString(
				new PrintfFormat<FSharpFunc<ActivityStrings, string>, Unit, string, string, ActivityStrings>("%+A")).Invoke(this);

			/// <summary>
			/// Folds the fields in reverse declaration order, actIdNames first and id last, so
			/// reordering these lines changes every hash value.
			/// </summary>
			public int GetHashCode(IEqualityComparer comp)
			{
				if (this != null)
				{
					int num = 0;
					num = -1640531527 + comp.GetHashCode(_actIdNames) + ((num << 6) + (num >> 2));
					num = -1640531527 + comp.GetHashCode(_actNames) + ((num << 6) + (num >> 2));
					num = -1640531527 + comp.GetHashCode(_actIds) + ((num << 6) + (num >> 2));
					num = -1640531527 + _id + ((num << 6) + (num >> 2));
					return num;
				}
				else
					return 0;
			}

			public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
		}

		/// <summary>
		/// Locks on the cell itself so concurrent callers each get a distinct incremented value,
		/// which createActivityStrings uses as a fresh set id.
		/// </summary>
		private static int incrementCell(FSharpRef<int> cell)
		{
			lock (cell)
			{
				cell.contents = cell.contents + 1;
				return cell.contents;
			}
		}

		/// <summary>
		/// Reuses a set returned to the pool when one is available, keeping its id and contents;
		/// otherwise builds empty tables under a new id taken from the shared counter.
		/// </summary>
		internal static ExternalsProject.ActivityStrings createActivityStrings(ConcurrentStack<ExternalsProject.ActivityStrings> activityStringSets, FSharpRef<int> nextActivityStringSetId, Unit unitVar0)
		{
			ExternalsProject.ActivityStrings ActivityStrings;
			if (activityStringSets.TryPop(out ActivityStrings))
			{
				ExternalsProject.ActivityStrings activityStrings = ActivityStrings;
				return activityStrings;
			}
			else
				return new ExternalsProject.ActivityStrings(incrementCell(nextActivityStringSetId), new ByteStringSet2(), new ByteStringSet2(), new ByteStringSet2());
		}

		/// <summary>
		/// Parses files[startInc] up to but not including files[finishExc], writing each outcome
		/// into results at the same index so ranges handled in parallel never overlap. The stored
		/// set id records which string tables the result's indexes belong to.
		/// </summary>
		internal static ExternalsProject.ActivityStrings parseAndCache<TArg2, TArg1>(CancellationToken token, System.Text.Encoding encoding, string[] files,
			AdjustableTuple3<int, FSharpResult<FileCatalog2, ParseFileCatalogError>, int>[] results, int startInc, int finishExc, TArg2 _arg2, TArg1 _arg1, ExternalsProject.ActivityStrings activityStrings)
		{
			int num = 0;
			for (int index = startInc; index < finishExc; ++index)
			{
				string path = files[index];
				FSharpResult<FileCatalog2, ParseFileCatalogError> result = XerCatalogParser.ParseFileCatalog2(token, activityStrings.actIds, activityStrings.actNames, activityStrings.actIdNames, encoding, path);
				results[index] = new AdjustableTuple3<int, FSharpResult<FileCatalog2, ParseFileCatalogError>, int>(index, result, activityStrings.id);
				num += 1;
			}
			return activityStrings;
		}
		/// <summary>
		/// Merges every set into sets[0], which becomes the root and is returned. Each other set
		/// gets metadata holding the arrays filled by GetOrAdd, sized to that set's own counts, and
		/// the root's child list names every other set.
		/// </summary>
		internal static ExternalsProject.ActivityStrings mergeSetsSingleThreaded(AdjustableTuple4<int[], int[], int[], List<int>>[] mergeMetadata, ExternalsProject.ActivityStrings[] sets, Unit unitVar)
		{
			ExternalsProject.ActivityStrings activityStrings = sets[0];
			List<int> aints = new List<int>();
			for (int index = 1; index < sets.Length; ++index)
			{
				var set = sets[index];
				int[] earr = new int[set.actIds.Count];
				int[] earr_1 = new int[set.actNames.Count];
				int[] earr_2 = new int[set.actIdNames.Count];

				activityStrings.actIds.GetOrAdd(set.actIds, earr);
				activityStrings.actNames.GetOrAdd(set.actNames, earr_1);
				activityStrings.actIdNames.GetOrAdd(set.actIdNames, earr_2);

				// Stored under the child's id, so each set id must be below mergeMetadata.Length.
				mergeMetadata[set.id] = new AdjustableTuple4<int[], int[], int[], List<int>>(earr, earr_2, earr_1, new List<int>());

				aints.Add(set.id);
			}
			// Sized after all merges, so the root's arrays cover its grown tables; FillIncreasing
			// starts at 0.
			int[] earr_3 = new int[activityStrings.actIds.Count];
			int[] earr_4 = new int[activityStrings.actNames.Count];
			int[] earr_5 = new int[activityStrings.actIdNames.Count];
			DataProcessing.FillIncreasing(earr_3, 0);
			DataProcessing.FillIncreasing(earr_4, 0);
			DataProcessing.FillIncreasing(earr_5, 0);

			mergeMetadata[activityStrings.id] = new AdjustableTuple4<int[], int[], int[], List<int>>(earr_3, earr_5, earr_4, aints);
			return activityStrings;
		}
		/// <summary>
		/// Fewer than four sets, or a single CPU, skips the two-task split and merges on the
		/// calling thread.
		/// </summary>
		internal static ExternalsProject.ActivityStrings mergeSetsMultiThreaded(AdjustableTuple4<int[], int[], int[], List<int>>[] mergeMetadata, ExternalsProject.ActivityStrings[] sets, int numCpus)
		{
			if (numCpus == 1 || sets.Length < 4)
				return mergeSetsSingleThreaded(mergeMetadata, sets, null);
			Task<ExternalsProject.ActivityStrings> task1 = Task.Run(new Func<ExternalsProject.ActivityStrings>(new ExternalsProject.MergeFirstPart(mergeMetadata, sets, numCpus).Invoke));
			Task<ExternalsProject.ActivityStrings> task2 = Task.Run(new Func<ExternalsProject.ActivityStrings>(new ExternalsProject.MergeSecondPart(mergeMetadata, sets, numCpus).Invoke));
			// Result blocks until both halves are merged, so set2's metadata is complete before
			// the final merge reads it.
			var set1 = task1.Result;
			var set2 = task2.Result;
			// set2's existing mapping arrays are passed to GetOrAdd for the final merge into set1.
			set1.actIds.GetOrAdd(set2.actIds, mergeMetadata[set2.id].actIdMapping);
			set1.actNames.GetOrAdd(set2.actNames, mergeMetadata[set2.id].actNameMapping);
			set1.actIdNames.GetOrAdd(set2.actIdNames, mergeMetadata[set2.id].actIdNameMapping);
			// set1 is now the root, so its mappings are rebuilt with FillIncreasing from 0 at the
			// merged sizes, and set2 is appended to its existing children to keep the merge tree
			// connected.
			int[] earr = new int[set1.actIds.Count];
			int[] earr_1 = new int[set1.actNames.Count];
			int[] earr_2 = new int[set1.actIdNames.Count];
			DataProcessing.FillIncreasing(earr, 0);
			DataProcessing.FillIncreasing(earr_1, 0);
			DataProcessing.FillIncreasing(earr_2, 0);
			var c = mergeMetadata[set1.id].mergeChildren;
			c.Add(set2.id);
			mergeMetadata[set1.id] = new AdjustableTuple4<int[], int[], int[], List<int>>(earr, earr_2, earr_1, c);
			return set1;
		}
		/// <summary>
		/// Depth-first over the merge tree: each child's three mappings are composed with its
		/// parent's before recursing, so a grandchild is composed with a parent mapping that
		/// already includes the step to the root. Call it on the root after merging; a set with no
		/// children does nothing.
		/// </summary>
		internal static void composeChildMappings(AdjustableTuple4<int[], int[], int[], List<int>>[] mergeMetadata, int setId)
		{
			ReadOnlySpan<int> mapping = mergeMetadata[setId].actIdMapping;
			ReadOnlySpan<int> mapping_1 = mergeMetadata[setId].actNameMapping;
			ReadOnlySpan<int> mapping_2 = mergeMetadata[setId].actIdNameMapping;
			foreach (var item in mergeMetadata[setId].mergeChildren)
			{
				composeMappings(mapping, mergeMetadata[item].actIdMapping.AsSpan());
				composeMappings(mapping_1, mergeMetadata[item].actNameMapping.AsSpan());
				composeMappings(mapping_2, mergeMetadata[item].actIdNameMapping.AsSpan());
				composeChildMappings(mergeMetadata, item);
			}
		}
		/// <summary>
		/// A parse error counts as zero here; otherwise the count is the catalog's
		/// numFailedProjects plus the projects that ProjectFilter.Instance accepts.
		/// </summary>
		internal static int chkErrorCount(AdjustableTuple3<int, FSharpResult<FileCatalog2, ParseFileCatalogError>, int> result)
		{
			var parseResult = result.result;
			if (parseResult.IsError)
				return 0;
			else
			{
				FileCatalog2 resultValue = parseResult.ResultValue;
				int numFailedProjects = resultValue.numFailedProjects;
				CatalogProject2[] projects = resultValue.projects;
				int num = numFailedProjects;
				var fsCollection = projects;
				return num + SeqModule.Length(SeqModule.Filter<CatalogProject2>(ExternalsProject.ProjectFilter.Instance, fsCollection));
			}
		}
		/// <summary>
		/// Scores whether two relationship tables mirror each other: every key in each table,
		/// flipped in direction, must be a key in the other, or the result is ValueNone. When both
		/// directions hold, 1.0 means every value matched its flipped counterpart under generic
		/// equality, and 0.8 means at least one differed.
		/// </summary>
		internal static FSharpValueOption<double> relsMirror<TValue>(Dictionary<ExternalsProject.RelationshipIdentity, TValue> relLookup1, Dictionary<ExternalsProject.RelationshipIdentity, TValue> relLookup2)
		{
			bool rels1Found = true;
			bool relsTypesMatch = true;
			foreach (var kvpair in relLookup1)
			{
				// The helper returns an option whose IsNone marks a missing key.
				FSharpValueOption<TValue> foundValue = UtilFs.General.__neced109b72586d28fcac4bd5(relLookup2, kvpair.Key.FlipDirection());
				if (foundValue.IsNone)
					rels1Found = false;
				else
				{
					var otherRelType = foundValue.Item;
					if (!LanguagePrimitives.HashCompare.GenericEqualityIntrinsic(kvpair.Value, otherRelType))
						relsTypesMatch = false;
				}
			}
			if (!rels1Found)
				return FSharpValueOption<double>.ValueNone;
			// Reset for the reverse check; relsTypesMatch is not reset because values are compared
			// only in the first pass.
			rels1Found = true;
			foreach (var kvpair in relLookup2)
			{
				if (!relLookup1.ContainsKey(kvpair.Key.FlipDirection()))
					rels1Found = false;
			}
			if (rels1Found)
			{
				var endScore = relsTypesMatch ? 1.0 : 0.8;
				return FSharpValueOption<double>.NewValueSome(endScore);
			}
			else
				return FSharpValueOption<double>.ValueNone;
		}
		/// <summary>
		/// Requires every relationship's related activity index to exist in actLookup, or returns
		/// ValueNone. Names are compared against the predecessor name for external predecessor
		/// relationships and the successor name otherwise: 1.0 if all match, 0.8 if any differ.
		/// </summary>
		internal static FSharpValueOption<double> multiMirror(Dictionary<ExternalsProject.RelationshipIdentity, ExternalsProject.ExternalRelationshipInfo> relLookup, Dictionary<int, CatalogActivity2> actLookup)
		{
			bool rels1Found = true;
			bool namesMatch = true;
			foreach (var kvpair in relLookup)
			{
				FSharpValueOption<CatalogActivity2> foundAct = UtilFs.General.__neced109b72586d28fcac4bd5(actLookup, kvpair.Key.RelatedActIdIndex);
				if (foundAct.IsNone)
					rels1Found = false;
				else
				{
					var relatedActName = foundAct.Item.nameIdx;
					int foreignActName;
					if (kvpair.Key.isExternalPredRel)
						foreignActName = kvpair.Value.predNameIdx;
					else
						foreignActName = kvpair.Value.succNameIdx;
					if (foreignActName != relatedActName)
						namesMatch = false;
				}
			}
			if (!rels1Found)
				return FSharpValueOption<double>.ValueNone;
			var endScore = namesMatch ? 1.0 : 0.8;
			return FSharpValueOption<double>.NewValueSome(endScore);
		}
		/// <summary>
		/// Combines the mirror score with a project-name check on both sides. An exact mirror gives
		/// 1.0 when both names match, else 0.9; a 0.8 mirror gives 0.8 or 0.8 × 0.9 = 0.72.
		/// </summary>
		internal static FSharpValueOption<double> calcMatchingScoreSingleMaster(ExternalsProject.PoolProject predProj, ExternalsProject.ExternalProjectRelationships extPredProj, ExternalsProject.PoolProject succProj, ExternalsProject.ExternalProjectRelationships extSuccProj, Unit unitVar)
		{
			var relExactScore = relsMirror(extPredProj.relLookup, extSuccProj.relLookup);
			if (relExactScore.IsNone)
				return FSharpValueOption<double>.ValueNone;
			else
			{
				double num = relExactScore.Item;
				if (num == 1.0)
				{
					if (predProj.proj.ProjectName.Equals(extPredProj.xerProj.ProjectName, LanguagePrimitives.GenericEqualityComparer)
						&& succProj.proj.ProjectName.Equals(extSuccProj.xerProj.ProjectName, LanguagePrimitives.GenericEqualityComparer))
						return FSharpValueOption<double>.NewValueSome(1.0);
					else
						return FSharpValueOption<double>.NewValueSome(0.9);
				}
				else
				{
					var num2 = relExactScore.Item;
					if (predProj.proj.ProjectName.Equals(extPredProj.xerProj.ProjectName, LanguagePrimitives.GenericEqualityComparer)
						&& succProj.proj.ProjectName.Equals(extSuccProj.xerProj.ProjectName, LanguagePrimitives.GenericEqualityComparer))
						return FSharpValueOption<double>.NewValueSome(num2);
					else
						return FSharpValueOption<double>.NewValueSome(num2 * 0.9);
				}
			}
		}
		/// <summary>
		/// Both projects must agree with their external counterparts on ProjectId and PlannedStart
		/// before any relationship scoring; a mismatch on either side is ValueNone.
		/// </summary>
		internal static FSharpValueOption<double> calcMatchingScore(ExternalsProject.PoolProject predProj, ExternalsProject.ExternalProjectRelationships extPredProj, ExternalsProject.PoolProject succProj, ExternalsProject.ExternalProjectRelationships extSuccProj)
		{
			if (string.Equals(predProj.proj.ProjectId, extPredProj.xerProj.ProjectId)
				&& predProj.proj.PlannedStart.Equals(extPredProj.xerProj.PlannedStart)
				&& string.Equals(succProj.proj.ProjectId, extSuccProj.xerProj.ProjectId)
				&& succProj.proj.PlannedStart.Equals(extSuccProj.xerProj.PlannedStart))
			{
				return calcMatchingScoreSingleMaster(predProj, extPredProj, succProj, extSuccProj, null);
			}

			return FSharpValueOption<double>.ValueNone;
		}
		/// <summary>
		/// Single-project form: same id and planned start gate, then multiMirror against the
		/// candidate's activities, with the same 1.0/0.9 name rule and 0.9 penalty on a partial
		/// score.
		/// </summary>
		internal static FSharpValueOption<double> calcMatchingScore2(ExternalsProject.PoolProject candidateProj, ExternalsProject.ExternalProjectRelationships extProj)
		{
			if (string.Equals(candidateProj.proj.ProjectId, extProj.xerProj.ProjectId)
				&& candidateProj.proj.PlannedStart.Equals(extProj.xerProj.PlannedStart))
			{
				var relExactScore = multiMirror(extProj.relLookup, candidateProj.actLookup);
				if (relExactScore.IsNone)
					return FSharpValueOption<double>.ValueNone;
				else
				{
					double num = relExactScore.Item;
					if (num == 1.0)
					{
						if (candidateProj.proj.ProjectName.Equals(extProj.xerProj.ProjectName, LanguagePrimitives.GenericEqualityComparer))
							return FSharpValueOption<double>.NewValueSome(1.0);
						else
							return FSharpValueOption<double>.NewValueSome(0.9);
					}
					else
					{
						var num2 = relExactScore.Item;
						if (candidateProj.proj.ProjectName.Equals(extProj.xerProj.ProjectName, LanguagePrimitives.GenericEqualityComparer))
							return FSharpValueOption<double>.NewValueSome(num2);
						else
							return FSharpValueOption<double>.NewValueSome(num2 * 0.9);
					}
				}
			}

			return FSharpValueOption<double>.ValueNone;
		}
		/// <summary>
		/// Walks both arrays in step like a merge, so both must be sorted ascending. Each unmatched
		/// element counts as a difference and the score is (totalNames − differences) / totalNames.
		/// Example: [1,3,5] and [3,4], total 5: 1 and 4 differ, 3 matches, 5 is left over, giving 3
		/// differences and 2/5 = 0.4.
		/// </summary>
		internal static FSharpValueOption<double> calcJaccardIndex(int[] names1, int[] names2, int totalNames, Unit unitVar)
		{
			int index1 = 0;
			int index2 = 0;
			int differences = 0;

			while (index1 < names1.Length && index2 < names2.Length)
			{
				int _n1 = names1[index1], _n2 = names2[index2];

				if (_n1 < _n2)
				{
					++differences;
					++index1;
				}
				else if (_n2 < _n1)
				{
					++differences;
					++index2;
				}
				else
				{
					++index1;
					++index2;
				}
			}
			// Elements left in either array after the walk have no partner and all count as
			// differences.
			differences = differences + (names1.Length - index1) + (names2.Length - index2);
			// Two empty arrays give 0.0 / 0, which is NaN in double arithmetic.
			return FSharpValueOption<double>.NewValueSome(((double)(totalNames - differences)) / totalNames);
		}
		/// <summary>
		/// Upper bound before the full comparison: at best every name of the shorter list matches,
		/// leaving only the length gap as differences. With 10 and 6 names the bound is (16 − 4) /
		/// 16 = 0.75; if the best score so far is at least that, the pair is skipped and the prune
		/// counter incremented.
		/// </summary>
		internal static FSharpValueOption<double> calcMatchingScoreNamesOnly(FSharpRef<int> prunes, double bestScoreSoFar, ExternalsProject.PoolProject p1, ExternalsProject.PoolProject p2)
		{
			int[] xs = p1.actNameIndexes;
			int[] ys = p2.actNameIndexes;
			int totalNames = xs.Length + ys.Length;
			double largestPossibleScore = ((double)(totalNames - Math.Abs(xs.Length - ys.Length))) / totalNames;
			if (largestPossibleScore <= bestScoreSoFar)
			{
				int _ = incrementCell(prunes);
				return FSharpValueOption<double>.ValueNone;
			}
			else
				return calcJaccardIndex(xs, ys, totalNames, null);
		}

		[CompilationArgumentCounts(new int[] { 1, 1 })]
		public static void run(bool includeSubDirectories, string xerDirectory)
		{
			try
			{
				// Code page 1252 is not available through Encoding.GetEncoding on .NET Core
				// without registering this provider first.
				Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
				runInternal(CancellationToken.None, Encoding.GetEncoding(1252), includeSubDirectories, xerDirectory);
			}
			catch (Exception ex)
			{
				// ErrorMessageException text is shown as is, cancellation is silent, and any other
				// exception gets one generic line; the scanned message below prints in every case.
				if (ex is ErrorMessageException)
					Console.WriteLine(((ErrorMessageException)ex).Data0);
				else if (!(ex is OperationCanceledException))
					Console.WriteLine("Could not scan the .xer files; please contact Belrovel.");
			}
			Console.WriteLine($"\nscanned {xerDirectory}\n");
		}
	}
}
