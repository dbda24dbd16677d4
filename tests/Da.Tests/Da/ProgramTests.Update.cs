using Controls;
using Xunit;

namespace Da.Tests.Da
{
    /// The WPF-free rules the Program's update closures rest on (the update itself takes the application context, which
    /// holds a WPF Window, and is not run here).
    public class ProgramUpdateTests
    {
        /// GoToReportSection: the report loads the section asked for and the table of contents selects it; the rest of
        /// the report is kept.
        [Fact]
        public void GoingToAReportSectionLoadsAndSelectsIt()
        {
            var tableOfContents = new SuperListBoxController();
            var report = new Report.Core.ReportData(null, default, 0, default, null, null, null);

            var updated = Report.Core.goToSection(tableOfContents, report, 2);

            Assert.Equal(2, updated.loadedSection);
            Assert.Equal(2, tableOfContents.SelectedId);
            Assert.Equal(0, report.loadedSection);
        }
    }
}
