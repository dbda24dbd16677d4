using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Drarotro;
using Drarotro.Cs;
using Xunit;

namespace Da.Tests.Drarotro
{
    /// <summary>
    /// Catalogue tests read the shared two-project file as Latin-1.
    /// </summary>
    public class XerCatalogParserTests
    {
        static readonly CancellationToken None = CancellationToken.None;

        [Fact]
        public void CataloguesTheProjectsTheirLastActivitiesAndExternalRelationships()
        {
            // Only F and Y are selected. SelectedActivityDates follows this order, so P1 has F at
            // index 0 and nothing at index 1, because Y is not in P1.
            var ids = new ActivityIdSet();
            ids.Add("F");
            ids.Add("Y");
            var catalog = XerCatalogParser.ParseFileCatalog(None, ids, new ActivityStringsSet(), Encoding.Latin1, XerParserTests.TwoProjects).ResultValue;

            Assert.Equal(new[] { "P1", "P2" }, catalog.projects.Select(p => p.ProjectId).ToArray());
            var p1 = catalog.projects[0];
            Assert.Equal(("Project One", 6), (p1.ProjectName.Value, p1.NumActivities));
            var finish = new DateTime(2024, 3, 12, 17, 0, 0);
            var last = Assert.Single(p1.LastActivities.ResultValue);
            // F finishes on Tuesday 12 March at 17:00 and is P1's only last activity.
            Assert.Equal((1006, "F", "Structure complete", finish), (last.xerId, last.actId, last.actName, last.date));
            Assert.Equal(("Structure complete", finish), (p1.SelectedActivityDates[0].nameOrNull, p1.SelectedActivityDates[0].date.DateTime));
            Assert.Null(p1.SelectedActivityDates[1].nameOrNull);
            // F is followed by Y of P2
            Assert.Equal(new XerCatalogParser.ExternalProjectInfo("P2", false, 1), Assert.Single(p1.Externals));
            Assert.Equal(new XerCatalogParser.ExternalProjectInfo("P1", false, 1), Assert.Single(catalog.projects[1].Externals));
            Assert.Equal("Y", Assert.Single(catalog.projects[1].LastActivities.ResultValue).actId);
        }

        [Fact]
        public void CatalogueForTheExternalsScanGivesTheActivitiesOfEachExternalRelationship()
        {
            // Activities refer to strings by their index in these sets. The same sets are reused
            // for the second file below.
            ByteStringSet2 ids = new ByteStringSet2(), names = new ByteStringSet2(), idNames = new ByteStringSet2();
            var catalog = XerCatalogParser.ParseFileCatalog2(None, ids, names, idNames, Encoding.Latin1, XerParserTests.TwoProjects).ResultValue;

            var p2 = catalog.projects[1];
            var y = Assert.Single(p2.Activities);
            Assert.Equal("Fit out", Encoding.Latin1.GetString(names.strings[y.nameIdx]));
            // remStart counts minutes from the project's BaseDate.
            Assert.Equal(new DateTime(2024, 3, 13, 8, 0, 0), p2.BaseDate.AddMinutes(y.remStart));
            Assert.Equal("Y\tFit out", Encoding.Latin1.GetString(idNames.strings[Assert.Single(p2.ActivityIdNameIndices)]));
            Assert.Equal("Standard 5 Day", p2.Calendars[1].Name);
            var external = Assert.Single(p2.ExternalRelationshipProjects);
            Assert.Equal(100, external.project);
            Assert.Empty(external.succRelationships);
            var rel = Assert.Single(external.predRelationships);
            Assert.Equal(("Y", "F", RelationshipType.FS),
                (Encoding.Latin1.GetString(ids.strings[rel.actIdIndex]), Encoding.Latin1.GetString(ids.strings[rel.relatedActIdIndex]), rel.relType));
            // Both projects share the ids set, so F has the same index on both sides of the
            // relationship.
            Assert.Equal(rel.relatedActIdIndex, Assert.Single(catalog.projects[0].ExternalRelationshipProjects).succRelationships.Single().actIdIndex);

            // A relationship with an activity of a project whose tasks the file does not hold leaves P1 in the catalogue
            var withOther = Path.GetTempFileName();
            try
            {
                // The row added before the ACTVTYPE table relates task 1001 to task 3001 of
                // project 300, whose tasks this file does not contain.
                File.WriteAllText(withOther, File.ReadAllText(XerParserTests.TwoProjects).Replace("%T\tACTVTYPE", "%R\t8\t1001\t3001\t100\t300\tPR_FS\t0\r\n%T\tACTVTYPE"), Encoding.Latin1);
                var withOtherCatalog = XerCatalogParser.ParseFileCatalog2(None, ids, names, idNames, Encoding.Latin1, withOther).ResultValue;
                // Both projects are still catalogued despite that relationship.
                Assert.Equal(2, withOtherCatalog.projects.Length);
            }
            finally
            {
                File.Delete(withOther);
            }
        }

        [Fact]
        public void GathersTheMilestonesWithTheirNumberOfProjects()
        {
            ActivityStringsSet set = new ActivityStringsSet(), other = new ActivityStringsSet();
            Assert.Equal(2, XerCatalogParser.ParseMilestoneStrings(None, set, Encoding.Latin1, XerParserTests.TwoProjects).ResultValue);
            XerCatalogParser.ParseMilestoneStrings(None, other, Encoding.Latin1, XerParserTests.TwoProjects);
            set.AddRange(other);

            var sorted = set.BuildSortedList(None);
            int row = Assert.Single(sorted.OrderedIndices);
            Assert.Equal(("F", 2), (sorted.AllocateActivityId(row), sorted.numProjects[row]));
            var found = new List<int>();
            // The upper-case search text still finds "Structure complete", so matching ignores
            // case.
            sorted.Search("COMPLETE", found);
            Assert.Equal(new[] { row }, found);
        }

        [Fact]
        public void ARelationshipLoopOrAMissingFileGivesItsError()
        {
            var loop = Path.GetTempFileName();
            try
            {
                // A after F closes a loop in P1
                File.WriteAllText(loop, File.ReadAllText(XerParserTests.TwoProjects).Replace("%T\tACTVTYPE", "%R\t8\t1001\t1006\t100\t100\tPR_FS\t0\r\n%T\tACTVTYPE"), Encoding.Latin1);
                var catalog = XerCatalogParser.ParseFileCatalog(None, new ActivityIdSet(), new ActivityStringsSet(), Encoding.Latin1, loop).ResultValue;
                // The loop affects only P1. P2 still gets its last activities.
                Assert.Same(XerCatalogParser.LastActivitiesError.CycleDetected, catalog.projects[0].LastActivities.ErrorValue);
                Assert.True(catalog.projects[1].LastActivities.IsOk);
            }
            finally
            {
                File.Delete(loop);
            }
            // A fresh GUID name in the temp folder makes sure the file does not exist.
            var missing = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xer");
            var error = XerCatalogParser.ParseFileCatalog(None, new ActivityIdSet(), new ActivityStringsSet(), Encoding.Latin1, missing).ErrorValue;
            Assert.IsType<XerCatalogParser.ParseFileCatalogError.FileNotFound>(error);
        }
    }
}
