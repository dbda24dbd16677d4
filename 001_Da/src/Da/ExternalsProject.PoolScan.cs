using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Da.Cs;
using Drarotro;
using Drarotro.Cs;
using Microsoft.FSharp.Core;
using OfficeOpenXml;
using UtilFs.Collections;
using static Drarotro.XerCatalogParser;

namespace Da.Cs
{
    public static class DataProcessing
    {
        /// <summary>Fills <paramref name="array"/> with <paramref name="start"/>, <paramref name="start"/> + 1, ...: the identity mapping when 0.</summary>
        public static void FillIncreasing(int[] array, int start)
        {
            for (int i = 0; i < array.Length; i++)
                array[i] = start + i;
        }
    }

    /// <summary>The result of parsing one file of the pool: its index, its catalogue and the string set it was parsed into.</summary>
    public struct AdjustableTuple3<T1, T2, T3>
    {
        public T1 index;
        public T2 result;
        public T3 setId;

        public AdjustableTuple3(T1 index, T2 result, T3 setId)
        {
            this.index = index;
            this.result = result;
            this.setId = setId;
        }
    }

    /// <summary>
    /// How the strings of one set were merged into another: for its activity ids, id-name pairs and names, the index
    /// in the merged set of each of its strings; and the sets merged into it.
    /// </summary>
    public struct AdjustableTuple4<T1, T2, T3, T4>
    {
        public T1 actIdMapping;
        public T2 actIdNameMapping;
        public T3 actNameMapping;
        public T4 mergeChildren;

        public AdjustableTuple4(T1 actIdMapping, T2 actIdNameMapping, T3 actNameMapping, T4 mergeChildren)
        {
            this.actIdMapping = actIdMapping;
            this.actIdNameMapping = actIdNameMapping;
            this.actNameMapping = actNameMapping;
            this.mergeChildren = mergeChildren;
        }
    }
}

namespace Da
{
    public static partial class ExternalsProject
    {
        /// <summary>The number of files in each range of the parallel scan.</summary>
        internal static readonly int targetBucketSize = 4;

        /// <summary>Maps each index of <paramref name="childMapping"/> on through <paramref name="parentMapping"/>.</summary>
        internal static void composeMappings(ReadOnlySpan<int> parentMapping, Span<int> childMapping)
        {
            // Works in place, and each childMapping[i] must be a valid index into parentMapping.
            // With parentMapping [2, 0, 1] and childMapping [1, 2], childMapping becomes [0, 1].
            for (int i = 0; i < childMapping.Length; i++)
                childMapping[i] = parentMapping[childMapping[i]];
        }

        /// <summary>
        /// Merges the first half of the sets using half the CPUs. MergeSecondPart takes the rest,
        /// and both share one metadata array.
        /// </summary>
        internal sealed class MergeFirstPart
        {
            public AdjustableTuple4<int[], int[], int[], List<int>>[] mergeMetadata;
            public ActivityStrings[] sets;
            public int numCpus;

            public MergeFirstPart(AdjustableTuple4<int[], int[], int[], List<int>>[] mergeMetadata, ActivityStrings[] sets, int numCpus)
            {
                this.mergeMetadata = mergeMetadata;
                this.sets = sets;
                this.numCpus = numCpus;
            }

            /// <summary>
            /// For 5 sets this half takes sets 0 to 1 and the other half takes sets 2 to 4. With 1
            /// set this half takes none. numCpus 5 splits as 2 here and 3 there.
            /// </summary>
            internal ActivityStrings Invoke() => mergeSetsMultiThreaded(mergeMetadata, sets[0..Math.Min(sets.Length / 2, sets.Length - 1)], numCpus / 2);
        }

        internal sealed class MergeSecondPart
        {
            public AdjustableTuple4<int[], int[], int[], List<int>>[] mergeMetadata;
            public ActivityStrings[] sets;
            public int numCpus;

            public MergeSecondPart(AdjustableTuple4<int[], int[], int[], List<int>>[] mergeMetadata, ActivityStrings[] sets, int numCpus)
            {
                this.mergeMetadata = mergeMetadata;
                this.sets = sets;
                this.numCpus = numCpus;
            }

            internal ActivityStrings Invoke() => mergeSetsMultiThreaded(mergeMetadata, sets[(sets.Length / 2)..sets.Length], numCpus - numCpus / 2);
        }

        /// <summary>A project that counts as an error: one that is no external stub and has no data date.</summary>
        [Serializable]
        internal sealed class ProjectFilter : FSharpFunc<CatalogProject2, bool>
        {
            /// <summary>
            /// Holds for projects that are not an external stub and lack a data date. Stubs never
            /// count, and a project this accepts is never in the pool.
            /// </summary>
            public override bool Invoke(CatalogProject2 project) => !project.IsExternalStub && !project.DataDate.HasValidDateTime;

            internal static readonly ProjectFilter Instance = new ProjectFilter();
        }

        /// <summary>
        /// A relationship with an activity of another project: the names of its activities, their remaining dates (in
        /// minutes from the catalogue's base date) on the sides that the relationship type joins, and the relationship's
        /// own dates.
        /// </summary>
        public sealed class ExternalRelationshipInfo
        {
            public int predNameIdx { get; }
            public int succNameIdx { get; }
            public int predActDate_minutes { get; }
            public int succActDate_minutes { get; }
            public FSharpValueOption<DateTime> predRelDate_opt { get; }
            public FSharpValueOption<DateTime> succRelDate_opt { get; }

            public ExternalRelationshipInfo(int predNameIdx, int succNameIdx, int predActDate_minutes, int succActDate_minutes,
                FSharpValueOption<DateTime> predRelDate_opt, FSharpValueOption<DateTime> succRelDate_opt)
            {
                this.predNameIdx = predNameIdx;
                this.succNameIdx = succNameIdx;
                this.predActDate_minutes = predActDate_minutes;
                this.succActDate_minutes = succActDate_minutes;
                this.predRelDate_opt = predRelDate_opt;
                this.succRelDate_opt = succRelDate_opt;
            }

            // Compared by value, as a record: relsMirror asks whether two files show a relationship alike
            public override bool Equals(object obj) =>
                obj is ExternalRelationshipInfo other && predNameIdx == other.predNameIdx && succNameIdx == other.succNameIdx
                && predActDate_minutes == other.predActDate_minutes && succActDate_minutes == other.succActDate_minutes
                && predRelDate_opt.Equals(other.predRelDate_opt) && succRelDate_opt.Equals(other.succRelDate_opt);

            /// <summary>
            /// Built from the same six fields as Equals, so equal infos hash alike.
            /// </summary>
            public override int GetHashCode() => HashCode.Combine(predNameIdx, succNameIdx, predActDate_minutes, succActDate_minutes, predRelDate_opt, succRelDate_opt);
        }

        /// <summary>
        /// The relationships of a pool project with one external project (as the file holds that project), the pool
        /// project that it is when the same file holds it in full, and the pool projects found to match it, best first.
        /// </summary>
        public sealed class ExternalProjectRelationships
        {
            public Dictionary<RelationshipIdentity, ExternalRelationshipInfo> relLookup { get; }
            public CatalogProject2 xerProj { get; }
            public FSharpValueOption<int> matchedPoolIdx { get; }
            public List<(int, double)> candidates { get; }

            public ExternalProjectRelationships(Dictionary<RelationshipIdentity, ExternalRelationshipInfo> relLookup, CatalogProject2 xerProj,
                FSharpValueOption<int> matchedPoolIdx, List<(int, double)> candidates)
            {
                this.relLookup = relLookup;
                this.xerProj = xerProj;
                this.matchedPoolIdx = matchedPoolIdx;
                this.candidates = candidates;
            }
        }

        /// <summary>
        /// A project of the pool (a project of an XER file, no external stub, with a data date): its position in the
        /// pool, its catalogue entry, its activity names (sorted, for the lineage search) and activities (by activity id
        /// index), its external projects; whether it continues another project's lineage, the later project that
        /// continues its own (with their similarity), its number of unresolved external projects, and whether it lies
        /// off the OBS.
        /// </summary>
        public sealed class PoolProject
        {
            public int poolProjCurrLink { get; }
            public CatalogProject2 proj { get; }
            public DateTime DataDate { get; }
            public FSharpValueOption<DateTime> plannedStart { get; }
            public int[] actNameIndexes { get; }
            public Dictionary<int, CatalogActivity2> actLookup { get; }
            public ExternalProjectRelationships[] poolProjRels { get; }
            public bool visited { get; set; }
            public FSharpValueOption<(PoolProject project, double similarity)> successor { get; set; }
            public int numUnresolvedExternals { get; set; }
            public bool isOffObs { get; set; }

            public PoolProject(int poolProjCurrLink, CatalogProject2 proj, DateTime dataDate, FSharpValueOption<DateTime> plannedStart, int[] actNameIndexes,
                Dictionary<int, CatalogActivity2> actLookup, ExternalProjectRelationships[] poolProjRels, bool visited,
                FSharpValueOption<(PoolProject project, double similarity)> successor, int numUnresolvedExternals, bool isOffObs)
            {
                this.poolProjCurrLink = poolProjCurrLink;
                this.proj = proj;
                DataDate = dataDate;
                this.plannedStart = plannedStart;
                this.actNameIndexes = actNameIndexes;
                this.actLookup = actLookup;
                this.poolProjRels = poolProjRels;
                this.visited = visited;
                this.successor = successor;
                this.numUnresolvedExternals = numUnresolvedExternals;
                this.isOffObs = isOffObs;
            }

            /// <summary>
            /// Gives int.MinValue when there is no successor, so any real similarity compares above
            /// it.
            /// </summary>
            public double SuccessorSimilarity => successor.IsNone ? int.MinValue : successor.Value.similarity;

            public DateTime? FinishDate => proj.CurrentFinish.HasValidDateTime ? proj.CurrentFinish.DateTime : null;
        }

        /// <summary>The pool projects of one data date.</summary>
        public sealed class DataDateBucket
        {
            public DateTime dataDate { get; }
            public PoolProject[] projects { get; }

            public DataDateBucket(DateTime dataDate, PoolProject[] projects)
            {
                this.dataDate = dataDate;
                this.projects = projects;
            }
        }

        /// <summary>The remaining start and finish of an activity as the lineage's last snapshot before showed them.</summary>
        internal sealed class ActXerDates
        {
            internal FSharpValueOption<DateTime> remStart;
            internal FSharpValueOption<DateTime> remFinish;

            internal ActXerDates(FSharpValueOption<DateTime> remStart, FSharpValueOption<DateTime> remFinish)
            {
                this.remStart = remStart;
                this.remFinish = remFinish;
            }
        }

        /// <summary>The dates of a relationship as the lineage's last snapshot before showed them.</summary>
        internal sealed class RelXerDates
        {
            internal FSharpValueOption<DateTime> matRelPredDate_opt;
            internal FSharpValueOption<DateTime> matRelSuccDate_opt;

            internal RelXerDates(FSharpValueOption<DateTime> matRelPredDate_opt, FSharpValueOption<DateTime> matRelSuccDate_opt)
            {
                this.matRelPredDate_opt = matRelPredDate_opt;
                this.matRelSuccDate_opt = matRelSuccDate_opt;
            }
        }

        public sealed partial class LinkedPoolProjectTrackingInfo
        {
            public bool Equals(LinkedPoolProjectTrackingInfo obj, IEqualityComparer comp) =>
                obj is not null && _destination.Equals(obj._destination, comp) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, _sources, obj._sources);

            public bool Equals(object obj, IEqualityComparer comp) => obj is LinkedPoolProjectTrackingInfo other && Equals(other, comp);

            public bool Equals(LinkedPoolProjectTrackingInfo obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

            public override bool Equals(object obj) => obj is LinkedPoolProjectTrackingInfo other && Equals(other);
        }

        internal sealed partial class PoolProjectBuilder
        {
            /// <summary>The sorted activity names and the activities (by activity id index) of each project, by (file, XER id).</summary>
            internal Dictionary<(int, int), (int[], Dictionary<int, CatalogActivity2>)> indexLookups;
            internal AdjustableTuple4<int[], int[], int[], List<int>>[] mergeMetadata;
            /// <summary>Each project of each file, by (file, XER id), with its position in the pool if it belongs there.</summary>
            internal Dictionary<(int, int), (CatalogProject2, FSharpValueOption<int>)> projXerIdLookup;

            internal PoolProjectBuilder(Dictionary<(int, int), (int[], Dictionary<int, CatalogActivity2>)> indexLookups,
                AdjustableTuple4<int[], int[], int[], List<int>>[] mergeMetadata, Dictionary<(int, int), (CatalogProject2, FSharpValueOption<int>)> projXerIdLookup)
            {
                this.indexLookups = indexLookups;
                this.mergeMetadata = mergeMetadata;
                this.projXerIdLookup = projXerIdLookup;
            }
        }

        /// <summary>
        /// Finds, for project <paramref name="index"/> of bucket <paramref name="i"/>, the project of an earlier data
        /// date whose activity names are the most alike (at least the basic threshold, lower for the same planned start),
        /// searching back until a strong match; makes it that project's successor unless a better one already is.
        /// </summary>
        internal static void probeBucket(DataDateBucket[] poolBuckets, int i, DataDateBucket bucket, FSharpRef<int> totalSkippedBuckets, FSharpRef<int> probeSuccesses,
            FSharpRef<int> prunes, int index)
        {
            // bucket must be poolBuckets[i]. Only buckets before i are searched, newest first.
            PoolProject proj = bucket.projects[index];
            PoolProject best = null;
            double bestScore = 0.0;
            for (int j = i - 1; j >= 0; j--)
            {
                foreach (PoolProject candidate in poolBuckets[j].projects)
                {
                    // The lower threshold applies only when both planned starts are equal, which
                    // includes both being ValueNone.
                    double threshold = candidate.plannedStart.Equals(proj.plannedStart) ? BasicSimilarityThresholdSamePlannedStart : BasicSimilarityThreshold;
                    // A candidate must beat both the threshold and the best so far. The strict >
                    // keeps the first candidate found on ties, which is the one in the newer
                    // bucket or earlier in the same bucket.
                    double toBeat = Math.Max(bestScore, threshold);
                    FSharpValueOption<double> score = calcMatchingScoreNamesOnly(prunes, toBeat, candidate, proj);
                    if (score.IsSome && score.Value > toBeat)
                    {
                        bestScore = score.Value;
                        best = candidate;
                    }
                }

                // A bucket is always searched in full before stopping, so the best of that bucket
                // wins even after a strong match appears in it.
                if (bestScore >= StrongSimilarityThreshold)
                    break;
                // Counts each earlier bucket searched without a strong match.
                incrementCell(totalSkippedBuckets);
            }

            if (best != null)
            {
                incrementCell(probeSuccesses);
                // Probes of one bucket run in parallel and may pick the same earlier project, so
                // its successor is read and written under its lock. On equal similarity, whichever
                // probe got there first keeps it. A project displaced here has no predecessor and
                // starts its own lineage.
                lock (best)
                {
                    if (best.successor.IsNone || best.successor.Value.similarity < bestScore)
                        best.successor = FSharpValueOption<(PoolProject project, double similarity)>.NewValueSome((proj, bestScore));
                }
            }
        }

        /// <summary>Marks a date that moved since the lineage's snapshot before: ◄ before it when earlier, ► after it when later.</summary>
        internal static void markDateShift(bool isEarlier, ExcelRange cell)
        {
            // Green marks earlier dates, red marks later ones.
            cell.Value = isEarlier ? "◄" : "►";
            cell.Style.Font.Color.SetColor(isEarlier ? System.Drawing.Color.FromArgb(0, 128, 0) : System.Drawing.Color.Red);
            cell.Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;
        }

        /// <summary>
        /// The projects of an XER pool linked through their external relationships: the pool (each project's external
        /// projects with the pool projects that match them), its lineages (the snapshots of one schedule, by data date),
        /// the activity strings, the number of files and of those or their projects that could not be read.
        /// </summary>
        public sealed class PoolScan
        {
            public TypedIndexArray<PoolProject> pool { get; }
            public List<List<PoolProject>> lineages { get; }
            public ActivityStringLookup actStrings { get; }
            public int numFiles { get; }
            public int numErrors { get; }

            public PoolScan(TypedIndexArray<PoolProject> pool, List<List<PoolProject>> lineages, ActivityStringLookup actStrings, int numFiles, int numErrors)
            {
                this.pool = pool;
                this.lineages = lineages;
                this.actStrings = actStrings;
                this.numFiles = numFiles;
                this.numErrors = numErrors;
            }
        }

        static ByteStringRef2[] allRefs(ByteStringSet2 set)
        {
            var refs = new ByteStringRef2[set.Count];
            for (int i = 0; i < refs.Length; i++)
                refs[i] = set.GetRef(i);
            return refs;
        }

        /// <summary>
        /// Reads the catalogue of every .xer of <paramref name="xerDirectory"/> (in parallel, each range of files into
        /// its own string set, the sets then merged), builds the pool, matches each project's external projects with the
        /// pool projects that they are, and finds the lineages.
        /// </summary>
        internal static PoolScan scanPool(CancellationToken token, Encoding encoding, bool includeSubDirectories, string xerDirectory)
        {
            string[] files;
            try
            {
                files = Directory.GetFiles(xerDirectory, "*.xer", includeSubDirectories ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly);
            }
            catch (DirectoryNotFoundException)
            {
                throw new ErrorMessageException("Scan failed: could not find the specified .xers folder.");
            }
            catch (UnauthorizedAccessException)
            {
                throw new ErrorMessageException("Scan failed: insufficient permission to scan the specified folder for .xers.");
            }

            if (files.Length == 0)
                throw new ErrorMessageException("Scan failed: no .xer files were found in the specified folder.");
            // Directory.GetFiles gives no guaranteed order. Sorting ordinally keeps each file's
            // index, and so every (file, XER id) key, the same across runs and cultures.
            Array.Sort(files, StringComparer.Ordinal);

            // Parse: each range of files into a string set of its own
            var results = new AdjustableTuple3<int, FSharpResult<FileCatalog2, ParseFileCatalogError>, int>[files.Length];
            var activityStringSets = new ConcurrentStack<ActivityStrings>();
            // Set ids are handed out from this counter. The merge metadata is sized from its final
            // value plus one, so the counter must end at the highest id given.
            var nextActivityStringSetId = new FSharpRef<int>(-1);
            var options = new ParallelOptions { CancellationToken = token, MaxDegreeOfParallelism = h.u.ExternalsProject.maxDegreeOfParallelism };
            // The partitioner gives ranges of up to four files. Each task creates its own string
            // set once and parses all its ranges into it, so a set is only ever filled by one
            // thread. The task pushes its set when done.
            Parallel.ForEach(System.Collections.Concurrent.Partitioner.Create(0, files.Length, targetBucketSize), options,
                () => createActivityStrings(activityStringSets, nextActivityStringSetId, null),
                (range, loopState, loopIndex, activityStrings) => parseAndCache(token, encoding, files, results, range.Item1, range.Item2, loopState, loopIndex, activityStrings),
                activityStrings => activityStringSets.Push(activityStrings));
            token.ThrowIfCancellationRequested();

            // Merge the string sets; each set's mappings then lead to the merged set
            var mergeMetadata = new AdjustableTuple4<int[], int[], int[], List<int>>[nextActivityStringSetId.contents + 1];
            // ToArray returns the stack in reverse push order, which depends on which tasks
            // finished first.
            ActivityStrings merged = mergeSetsMultiThreaded(mergeMetadata, activityStringSets.ToArray(), Environment.ProcessorCount);
            composeChildMappings(mergeMetadata, merged.id);

            // Index the projects of every file
            var indexLookups = new Dictionary<(int, int), (int[], Dictionary<int, CatalogActivity2>)>();
            var projXerIdLookup = new Dictionary<(int, int), (CatalogProject2, FSharpValueOption<int>)>();
            var poolEntries = new List<(int, int, CatalogProject2)>();
            int numErrors = 0;
            foreach (var result in results)
            {
                // A file that failed to parse counts as one error and adds no projects.
                if (result.result.IsError)
                {
                    numErrors++;
                    continue;
                }

                numErrors += chkErrorCount(result);
                AdjustableTuple4<int[], int[], int[], List<int>> mapping = mergeMetadata[result.setId];
                foreach (CatalogProject2 project in result.result.ResultValue.projects)
                {
                    var activities = new Dictionary<int, CatalogActivity2>();
                    var names = new SortedSet<int>();
                    foreach (CatalogActivity2 act in project.Activities)
                    {
                        // Activity id and name indexes are translated from the file's own set into
                        // the merged set. The other fields are kept.
                        var mapped = new CatalogActivity2(mapping.actIdMapping[act.idIdx], mapping.actNameMapping[act.nameIdx], act.remStart, act.remFinish, act.calId);
                        // A project with a repeated activity id keeps its last activity.
                        activities[mapped.idIdx] = mapped;
                        // SortedSet drops repeated names, so ToArray gives the names distinct and
                        // ascending.
                        names.Add(mapped.nameIdx);
                    }

                    // A repeated XER id in one file overwrites the earlier entry.
                    indexLookups[(result.index, project.XerId)] = (names.ToArray(), activities);
                    // Uses the same rule as the pool: no external stub and a valid data date.
                    bool inPool = !project.IsExternalStub && project.DataDate.HasValidDateTime;
                    projXerIdLookup[(result.index, project.XerId)] = (project,
                        inPool ? FSharpValueOption<int>.NewValueSome(poolEntries.Count) : FSharpValueOption<int>.ValueNone);
                    if (inPool)
                        poolEntries.Add((result.index, result.setId, project));
                }
            }

            var builder = new PoolProjectBuilder(indexLookups, mergeMetadata, projXerIdLookup);
            PoolProject[] pool = poolEntries.Select(builder.Invoke).ToArray();

            // Match each external project with the pool projects that it is
            Dictionary<string, PoolProject[]> byProjectId = pool.GroupBy(p => p.proj.ProjectId).ToDictionary(g => g.Key, g => g.ToArray());
            foreach (PoolProject proj in pool)
            {
                token.ThrowIfCancellationRequested();
                int numUnresolved = 0;
                foreach (ExternalProjectRelationships ext in proj.poolProjRels)
                {
                    // Externals already matched to a project the same file holds in full are not
                    // searched. Only pool projects with the same ProjectId are tried.
                    if (ext.matchedPoolIdx.IsNone && byProjectId.TryGetValue(ext.xerProj.ProjectId, out PoolProject[] sameId))
                    {
                        foreach (PoolProject candidate in sameId)
                        {
                            // A project is never its own candidate.
                            if (candidate == proj)
                                continue;
                            // Mirrored: the candidate holds this project as an external project too
                            FSharpValueOption<double> score = FSharpValueOption<double>.ValueNone;
                            foreach (ExternalProjectRelationships back in candidate.poolProjRels)
                            {
                                if (back.xerProj.ProjectId == proj.proj.ProjectId)
                                {
                                    // Uses the first of the candidate's externals with this
                                    // project's ProjectId that gives a score. calcMatchingScore2
                                    // is the fallback when none does.
                                    score = calcMatchingScore(proj, back, candidate, ext);
                                    if (score.IsSome)
                                        break;
                                }
                            }

                            if (score.IsNone)
                                score = calcMatchingScore2(candidate, ext);
                            if (score.IsSome)
                                ext.candidates.Add((candidate.poolProjCurrLink, score.Value));
                        }

                        // Best score first; of equal scores, the data date nearest this project's
                        ext.candidates.Sort((a, b) =>
                        {
                            // Higher scores come first. Equal scores are ordered by distance in
                            // ticks from this project's data date, nearest first.
                            int byScore = NegatedScore.Instance.Invoke(a).CompareTo(NegatedScore.Instance.Invoke(b));
                            return byScore != 0 ? byScore
                                : Math.Abs((pool[a.Item1].DataDate - proj.DataDate).Ticks).CompareTo(Math.Abs((pool[b.Item1].DataDate - proj.DataDate).Ticks));
                        });
                    }

                    // An external counts as unresolved only when it has neither a same-file match
                    // nor any candidate.
                    if (ext.matchedPoolIdx.IsNone && ext.candidates.Count == 0)
                        numUnresolved++;
                }

                proj.numUnresolvedExternals = numUnresolved;
            }

            // Lineages: each project continues the most alike project of an earlier data date
            DataDateBucket[] buckets = pool.OrderBy(ProjectDataDate.Instance.Invoke).GroupBy(PoolDataDate.Instance.Invoke)
                .Select(g => new DataDateBucket(g.Key, g.ToArray())).ToArray();
            FSharpRef<int> totalSkippedBuckets = new FSharpRef<int>(0), probeSuccesses = new FSharpRef<int>(0), prunes = new FSharpRef<int>(0);
            // Bucket 0 is skipped because it has no earlier bucket. Grouping after OrderBy keeps
            // keys in first-appearance order, so buckets run in ascending data date, which the
            // backward search relies on.
            for (int i = 1; i < buckets.Length; i++)
            {
                token.ThrowIfCancellationRequested();
                // Projects of one bucket are probed in parallel, while buckets are handled one
                // after another.
                Parallel.For(0, buckets[i].projects.Length, options, new BucketProbe(buckets, totalSkippedBuckets, probeSuccesses, prunes, i, buckets[i]).Invoke);
            }

            // Every project that is some project's successor is marked, so only lineage heads
            // remain unvisited.
            foreach (PoolProject proj in pool)
                if (proj.successor.IsSome)
                    proj.successor.Value.project.visited = true;
            var lineages = new List<List<PoolProject>>();
            foreach (DataDateBucket bucket in buckets)
            {
                foreach (PoolProject first in bucket.projects)
                {
                    if (first.visited)
                        continue;
                    var lineage = new List<PoolProject>();
                    // Follows successors from a head. Each one lies in a later bucket, so the walk
                    // ends.
                    for (var proj = FSharpValueOption<(PoolProject project, double similarity)>.NewValueSome((first, 1.0)); proj.IsSome; proj = proj.Value.project.successor)
                        lineage.Add(proj.Value.project);
                    lineages.Add(lineage);
                }
            }

            // Refs are taken in set order, so GetActId(i) and GetActName(i) read the i-th id and
            // name of the merged set.
            var actStrings = new ActivityStringLookup(merged, allRefs(merged.actIds), allRefs(merged.actNames));
            return new PoolScan(new TypedIndexArray<PoolProject>(pool), lineages, actStrings, files.Length, numErrors);
        }

        /// <summary>
        /// Writes the workbook of a pool scan: the sheet "Lineages" (each lineage's snapshots) and a sheet per lineage
        /// with each snapshot's external projects, their relationships and matches; each match links to its snapshot.
        /// </summary>
        internal static void exportExternalsWorkbook(Encoding encoding, PoolScan scan, string outputPath)
        {
            using var package = new ExcelPackage();
            ExcelWorksheet overview = package.Workbook.Worksheets.Add("Lineages");
            var overviewCells = new Dictionary<int, (int, int)>();
            exportLineages(overviewCells, scan.lineages, overview);
            var linkTrackingInfo = new Dictionary<int, LinkedPoolProjectTrackingInfo>();
            var sheets = new List<ExcelWorksheet>();
            for (int lineageIdx = 0; lineageIdx < scan.lineages.Count; lineageIdx++)
            {
                // Sheet names number lineages from 1, while LineageWorksheetRef.lineageIdx counts
                // from 0 into sheets.
                ExcelWorksheet ws = package.Workbook.Worksheets.Add("Lineage " + (lineageIdx + 1));
                exportLineageDetail(encoding, linkTrackingInfo, scan.actStrings, scan.pool, lineageIdx, scan.lineages[lineageIdx], ws);
                sheets.Add(ws);
            }

            // Sheet names are quoted, as a reference to a sheet whose name has spaces requires.
            string address(LineageWorksheetRef cell) => "'" + sheets[cell.lineageIdx].Name + "'!" + ExcelCellBase.GetAddress(cell.row, cell.col);
            foreach (KeyValuePair<int, LinkedPoolProjectTrackingInfo> kv in linkTrackingInfo)
            {
                // A tracked project without a destination cell gets no links at all.
                if (kv.Value.destination.IsNone)
                    continue;
                string destination = address(kv.Value.destination.Value);
                foreach (LineageWorksheetRef source in kv.Value.sources)
                    sheets[source.lineageIdx].Cells[source.row, source.col].Hyperlink = new ExcelHyperLink(destination, kv.Key.ToString());
                // The overview cell is linked too when the project appears there.
                if (overviewCells.TryGetValue(kv.Key, out (int, int) overviewCell))
                    overview.Cells[overviewCell.Item1, overviewCell.Item2].Hyperlink = new ExcelHyperLink(destination, kv.Key.ToString());
            }

            Directory.CreateDirectory(Path.GetDirectoryName(outputPath));
            package.SaveAs(new FileInfo(outputPath));
        }

        /// <summary>Scans the pool of <paramref name="xerDirectory"/>, writes its workbook to Belrovel/Externals.xlsx there and prints a summary.</summary>
        internal static void runInternal(CancellationToken token, Encoding encoding, bool includeSubDirectories, string xerDirectory)
        {
            PoolScan scan = scanPool(token, encoding, includeSubDirectories, xerDirectory);
            // The workbook goes inside the scanned folder. Being .xlsx, it is not picked up by the
            // *.xer search of a later scan.
            string outputPath = Path.Combine(xerDirectory, "Belrovel", "Externals.xlsx");
            exportExternalsWorkbook(encoding, scan, outputPath);
            PoolProject[] pool = scan.pool.rawArrayUnsafe;
            Console.WriteLine($"{scan.numFiles} files, {pool.Length} schedules in {scan.lineages.Count} lineages; " +
                $"{pool.Count(p => p.poolProjRels.Length > 0)} schedules with externals, {pool.Count(p => p.numUnresolvedExternals > 0)} with unresolved externals; " +
                $"{scan.numErrors} files or projects could not be read");
            Console.WriteLine("saved " + outputPath);
        }
    }
}
