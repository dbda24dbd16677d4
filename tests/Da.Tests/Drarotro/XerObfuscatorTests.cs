using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Drarotro;
using Drarotro.Cs;
using Microsoft.FSharp.Core;
using Xunit;

namespace Da.Tests.Drarotro
{
    public class XerObfuscatorTests
    {
        /// <summary>
        /// Both calls take the five sets in the same order.
        /// </summary>
        static ByteStringSet[] newSets() => Enumerable.Range(0, 5).Select(_ => new ByteStringSet()).ToArray();

        static Schedule schedule(ProjectInfo project) =>
            XerParser.ParseSchedule(CancellationToken.None, FSharpValueOption<Encoding>.ValueNone,
                new XerParser.Options(XerParser.CalculatedFieldsToParse.AllCalculatedFields, true, XerParser.CalendarMode.FullCalendarData), project).ResultValue.Schedule;

        static ProjectInfo[] projects(string path) => XerParser.ParseProjectInfos(FSharpValueOption<Encoding>.ValueNone, path).ResultValue.normalProjects;

        [Fact]
        public void TheObfuscatedCopyHidesTheNamesAndKeepsTheSchedule()
        {
            var s = newSets();
            Assert.True(XerObfuscator.gatherSensitiveByteStrings(CancellationToken.None, s[0], s[1], s[2], s[3], s[4], XerParserTests.TwoProjects).IsOk);
            // The sets become read-only after gathering and before writing.
            foreach (var set in s)
                set.EnterReadOnlyMode();
            var export = Path.GetTempFileName();
            try
            {
                Assert.True(XerObfuscator.obfuscateSchedule(CancellationToken.None, s[0], s[1], s[2], s[3], s[4], XerParserTests.TwoProjects, export).IsOk);

                string text = File.ReadAllText(export, Encoding.Latin1);
                foreach (var name in new[] { "Project One", "Project Two", "Excavate", "Structure complete", "Fit out", "Standard 5 Day" })
                    Assert.DoesNotContain(name, text);
                // Relationship rows are copied unchanged, ids and type included.
                Assert.Contains("%R\t7\t2001\t1006\t200\t100\tPR_FS\t0\r\n", text);
                ProjectInfo[] before = projects(XerParserTests.TwoProjects), after = projects(export);
                Assert.Equal(2, after.Length);
                for (int i = 0; i < 2; i++)
                {
                    Schedule original = schedule(before[i]), obfuscated = schedule(after[i]);
                    Assert.Equal(before[i].DataDate, after[i].DataDate);
                    Assert.Equal((original.Statistics.NumActivities, original.Statistics.NumRelationships), (obfuscated.Statistics.NumActivities, obfuscated.Statistics.NumRelationships));
                    // Each activity's stored start and finish must survive the copy, compared in
                    // activity order.
                    Assert.Equal(original.ActivityCalculatedFields.rawArrayUnsafe.Select(f => (f.Start, f.Finish)), obfuscated.ActivityCalculatedFields.rawArrayUnsafe.Select(f => (f.Start, f.Finish)));
                }
            }
            finally
            {
                File.Delete(export);
            }
        }

        [Fact]
        public void AMissingFileOrANameNotGatheredGivesItsError()
        {
            // Gathering from a missing file fails, and the sets stay empty and are never made
            // read-only.
            var s = newSets();
            var missing = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xer");
            Assert.IsType<XerObfuscator.ObfuscateScheduleError.InputFileNotFound>(
                XerObfuscator.gatherSensitiveByteStrings(CancellationToken.None, s[0], s[1], s[2], s[3], s[4], missing).ErrorValue);

            var export = Path.GetTempFileName();
            try
            {
                // With nothing gathered, the names in the file are not in the sets, and writing
                // fails with a field-set error.
                var error = XerObfuscator.obfuscateSchedule(CancellationToken.None, s[0], s[1], s[2], s[3], s[4], XerParserTests.TwoProjects, export).ErrorValue;
                Assert.True(error.IsFieldSetCorruption);
            }
            finally
            {
                File.Delete(export);
            }
        }
    }
}
