/*
 * Writes a compact text dump of the test-data tree into a StringBuilder passed as the first
 * visitor parameter. The dump covers the root, then devices, reports and results, each indented
 * one tab deeper and skipping deleted entries. If the first parameter is not a StringBuilder, a
 * method appends nothing and does not descend. Report parameters are never printed.
 */
using System.Linq;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Controls.Cockpits.TdBreakerTests
{
    public class ToStringVisitor : ITestDataVisitor
    {
        void ITestDataVisitor.VisitTestDataRoot(TestDataRoot root, params object[] parameters)
        {
            var builder = parameters.FirstOrDefault() as System.Text.StringBuilder;
            if (null != builder)
            {
                builder.AppendFormat("Root ");

                // The second OrderBy makes OID the primary sort key; because LINQ ordering is
                // stable, the serial-number order only decides between devices with equal OIDs.
                root.TestDataDevices.Where(x=>!x.IsDeleted).OrderBy(x => x.TDIm0.SerialNumber).OrderBy(y=>y.OID).ForEach(x => x.AcceptVisitor(this, builder));
            }
        }

        void ITestDataVisitor.VisitTestDataDevice(TestDataDevice device, params object[] parameters)
        {
            var builder = parameters.FirstOrDefault() as System.Text.StringBuilder;
            if (null != builder)
            {
                builder.AppendFormat("\n\tDevice TdIm0={0}, OID={1}: ", device.TDIm0.SerialNumber, device.OID);

                device.TestDataReports.Where(x=>!x.IsDeleted).OrderBy(x=>x.OID).ForEach(x => x.AcceptVisitor(this, builder));
            }
        }

        void ITestDataVisitor.VisitTestDataReport(TestDataReport report, params object[] parameters)
        {
            var builder = parameters.FirstOrDefault() as System.Text.StringBuilder;
            if (null != builder)
            {
                // Results are listed in ascending OID order after the report header.
                builder.AppendFormat("\n\t\tReport {0}, OID = {1} IsDeleted={2}: ", report.Name, report.OID, report.IsDeleted);
                report.TestDataResults.Where(x=>!x.IsDeleted).OrderBy(x=>x.OID).ForEach(x => x.AcceptVisitor(this, builder));
            }
        }

        void ITestDataVisitor.VisitTestDataReportParameters(TestDataReportParameters reportParameter, params object[] parameters)
        {
        }

        void ITestDataVisitor.VisitTestDataResult(TestDataResult result, params object[] parameters)
        {
            var builder = parameters.FirstOrDefault() as System.Text.StringBuilder;
            if (null != builder)
            {
                AppendTestDataResult(result, builder);
            }
        }

        /// <summary>
        /// Public and static, so a single result can be formatted without a visitor. A deleted
        /// result with OID 17 appends "17d, ", and a non-deleted one appends "17, ".
        /// </summary>
        public static void AppendTestDataResult(TestDataResult result, System.Text.StringBuilder builder)
        {
            builder.AppendFormat("{0}{1}, ", result.OID, result.IsDeleted?"d":"");
        }
    }
}
