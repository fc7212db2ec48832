/*
 * Writes a compact one-line summary of a test data tree into the StringBuilder passed as the first
 * visit argument. It writes "Root", then, for each live device, every live report's name, OID and
 * deleted flag followed by its live results in ascending OID order. Devices get no header of their
 * own. AppendTestDataResult is the shared result format that DetailedToStringVisitor also uses.
 */
using System.Text;
using Siemens.Automation.PMC.Utils;
using System.Linq;

namespace Siemens.Automation.PMC.Controls.Cockpits.Sentron3WABreakerTests
{
    public class ToStringVisitor : ITestDataVisitor
    {
        /// <summary>
        /// Any other first argument, or none, makes every visit do nothing.
        /// </summary>
        void ITestDataVisitor.VisitTestDataRoot(TestDataRoot root, params object[] parameters)
        {
            if (parameters.FirstOrDefault() is StringBuilder builder)
            {
                builder.AppendFormat("Root ");
                // Deleted devices are skipped entirely.
                root.TestDataDevices.Where(x => !x.IsDeleted).ForEach(x => x.AcceptVisitor(this, builder));
            }
        }

        void ITestDataVisitor.VisitTestDataDevice(TestDataDevice device, params object[] parameters)
        {
            if (parameters.FirstOrDefault() is StringBuilder builder)
            {
                // No device text is written, so the reports of all devices follow one another
                // directly.
                device.TestDataReports.Where(x => !x.IsDeleted).ForEach(x => x.AcceptVisitor(this, builder));
            }
        }

        void ITestDataVisitor.VisitTestDataReport(TestDataReport report, params object[] parameters)
        {
            if (parameters.FirstOrDefault() is StringBuilder builder)
            {
                builder.AppendFormat("\n\t\tReport {0}, OID = {1} IsDeleted={2}: ", report.Name, report.OID, report.IsDeleted);
                // Ordering by OID makes the output independent of list order: results stored as 9,
                // 4 print as "4, 9, ".
                report.TestDataResults.Where(x => !x.IsDeleted).OrderBy(x => x.OID).ForEach(x => x.AcceptVisitor(this, builder));
            }
        }

        void ITestDataVisitor.VisitTestDataReportParameters(TestDataReportParameters reportParameter, params object[] parameters)
        {
        }

        void ITestDataVisitor.VisitTestDataResult(TestDataResult result, params object[] parameters)
        {
            if (parameters.FirstOrDefault() is StringBuilder builder)
            {
                AppendTestDataResult(result, builder);
            }
        }

        public static void AppendTestDataResult(TestDataResult result, StringBuilder builder)
        {
            // Example: OID 12 flagged deleted prints "12d, ". The suffix shows up only through
            // DetailedToStringVisitor or direct calls, because this visitor passes only live
            // results.
            builder.AppendFormat("{0}{1}, ", result.OID, result.IsDeleted ? "d" : "");
        }
    }
}
