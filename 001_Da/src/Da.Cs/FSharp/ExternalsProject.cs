namespace Da
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using Microsoft.FSharp.Core;
    using Drarotro;
    using static Drarotro.XerCatalogParser;

    /// <summary>
    /// Use with a catalog file to detect predecessor-successor pairs.
    /// </summary>
    public static partial class ExternalsProject
    {
        /// <summary>
        /// Builds a pool project from a catalog project, including the relationships to its external projects.
        /// </summary>
        [Serializable]
        internal sealed partial class PoolProjectBuilder : FSharpFunc<(int, int, CatalogProject2), PoolProject>
        {
            public override PoolProject Invoke((int, int, CatalogProject2) arg)
            {
                var (catalogIdx, mergeIdx, project) = arg;
                var (actIds, activities) = indexLookups[(catalogIdx, project.XerId)];
                var actIdMapping = mergeMetadata[mergeIdx].actIdMapping;

                var externals = Array.ConvertAll(project.ExternalRelationshipProjects, ext =>
                {
                    var relationships = new Dictionary<RelationshipIdentity, ExternalRelationshipInfo>();
                    var otherActivities = indexLookups[(catalogIdx, ext.project)].Item2;

                    foreach (var rel in ext.predRelationships)
                    {
                        var id = new RelationshipIdentity(actIdMapping[rel.relatedActIdIndex], actIdMapping[rel.actIdIndex], rel.relType, true);
                        relationships[id] = relationshipInfo(id, otherActivities, activities, rel);
                    }

                    foreach (var rel in ext.succRelationships)
                    {
                        var id = new RelationshipIdentity(actIdMapping[rel.actIdIndex], actIdMapping[rel.relatedActIdIndex], rel.relType, false);
                        relationships[id] = relationshipInfo(id, activities, otherActivities, rel);
                    }

                    var (extProject, extPosition) = projXerIdLookup[(catalogIdx, ext.project)];
                    return new ExternalProjectRelationships(relationships, extProject, extPosition, new List<(int, double)>());
                });

                var position = projXerIdLookup[(catalogIdx, project.XerId)].Item2.Value;
                var dataDate = project.DataDate.DateTime;
                var plannedStart = project.PlannedStart.HasValidDateTime
                    ? FSharpValueOption<DateTime>.NewValueSome(project.PlannedStart.DateTime)
                    : FSharpValueOption<DateTime>.ValueNone;

                return new PoolProject(position, project, dataDate, plannedStart, actIds, activities, externals, false, default, int.MinValue, false);
            }

            private static ExternalRelationshipInfo relationshipInfo(
                RelationshipIdentity id,
                Dictionary<int, CatalogActivity2> predActivities,
                Dictionary<int, CatalogActivity2> succActivities,
                CatalogExternalRelationship rel)
            {
                var predNameIdx = predActivities[id.predActIdIndex].nameIdx;
                var succNameIdx = succActivities[id.succActIdIndex].nameIdx;

                var pred = predActivities[id.predActIdIndex];
                var predDate = id.relType is RelationshipType.SS or RelationshipType.SF ? pred.remStart : pred.remFinish;

                var succ = succActivities[id.succActIdIndex];
                var succDate = id.relType is RelationshipType.FF or RelationshipType.SF ? succ.remFinish : succ.remStart;

                return new ExternalRelationshipInfo(predNameIdx, succNameIdx, predDate, succDate, rel.relEarlyFinish, rel.relLateStart);
            }
        }

        [Serializable]
        internal sealed class ProjectDataDate : FSharpFunc<PoolProject, DateTime>
        {
            [DebuggerNonUserCode]
            internal ProjectDataDate()
            {
            }

            public override DateTime Invoke(PoolProject proj) => proj.DataDate;

            internal static readonly ProjectDataDate Instance = new ProjectDataDate();
        }

        internal static class ProjectDataDateStatic
        {
            internal static DateTime Invoke(PoolProject proj) => proj.DataDate;
        }

        [Serializable]
        internal sealed class NegatedScore : FSharpFunc<(int, double), double>
        {
            [DebuggerNonUserCode]
            internal NegatedScore()
            {
            }

            public override double Invoke((int, double) arg) => -arg.Item2;

            internal static readonly NegatedScore Instance = new NegatedScore();
        }

        [Serializable]
        internal sealed class BucketProbe
        {
            public DataDateBucket[] poolBuckets;
            public FSharpRef<int> totalSkippedBuckets;
            public FSharpRef<int> probeSuccesses;
            public FSharpRef<int> prunes;
            public int i;
            public DataDateBucket bucket;

            public BucketProbe(DataDateBucket[] poolBuckets, FSharpRef<int> totalSkippedBuckets, FSharpRef<int> probeSuccesses, FSharpRef<int> prunes, int i, DataDateBucket bucket)
            {
                this.poolBuckets = poolBuckets;
                this.totalSkippedBuckets = totalSkippedBuckets;
                this.probeSuccesses = probeSuccesses;
                this.prunes = prunes;
                this.i = i;
                this.bucket = bucket;
            }

            internal void Invoke(int index)
            {
                probeBucket(poolBuckets, i, bucket, totalSkippedBuckets, probeSuccesses, prunes, index);
            }
        }

        [Serializable]
        internal sealed class DataDateAndSimilarity : FSharpFunc<PoolProject, (DateTime, double)>
        {
            [DebuggerNonUserCode]
            internal DataDateAndSimilarity()
            {
            }

            public override (DateTime, double) Invoke(PoolProject p) => (p.DataDate, p.SuccessorSimilarity);

            internal static readonly DataDateAndSimilarity Instance = new DataDateAndSimilarity();
        }

        [Serializable]
        internal sealed class PoolDataDate : FSharpFunc<PoolProject, DateTime>
        {
            [DebuggerNonUserCode]
            internal PoolDataDate()
            {
            }

            public override DateTime Invoke(PoolProject p) => p.DataDate;

            internal static readonly PoolDataDate Instance = new PoolDataDate();
        }
    }
}


namespace h.u
{
    using System;
    using System.Diagnostics;

    /// <summary>
    /// Intended to not be reloaded but has to be so we have to put whatever we deem
    /// should not be changed between reloads here.
    /// </summary>
    internal static class ExternalsProject
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly int maxDegreeOfParallelism;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static int nLoadsOfMergeProj;

        static ExternalsProject()
        {
            maxDegreeOfParallelism = 10 * Environment.ProcessorCount;
        }
    }
}


// Test code (a check that XER project infos round-trip), not part of the program: kept out of the build.
#if DA_BASIC_TESTS
namespace Da
{
    using System;
    using System.Text;
    using Microsoft.FSharp.Core;

    public static partial class BasicTests
    {
        public static void testThatXerProjectsRoundTrip(string xerFile)
        {
            var r = Drarotro.XerParser.ParseProjectInfos(FSharpValueOption<Encoding>.ValueNone, xerFile);
            if (r.IsError) throw new Exception($"couldn't parse project infos: {r.ErrorValue}");
            var res = r.ResultValue;
            foreach (var proj in res.normalProjects)
                testThatProjectInfoRoundTrips(proj);

        }
    }
}
#endif
