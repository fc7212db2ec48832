/*
 * Writes a detailed, multi-line text dump of a test data tree into the StringBuilder passed as the
 * first visit argument: a root line, then each device with serial number, order number and deleted
 * flag, then each of its reports, then the results of each report. Unlike ToStringVisitor it
 * filters nothing out, so deleted devices, reports and results all appear. Within a device or
 * report, live entries are written before deleted ones. Result text comes from
 * ToStringVisitor.AppendTestDataResult, so both visitors format results the same way.
 */
using System.Text;
using Siemens.Automation.PMC.Utils;
using System.Linq;

namespace Siemens.Automation.PMC.Controls.Cockpits.Sentron3WABreakerTests
{
    public class DetailedToStringVisitor : ITestDataVisitor
    {
        void ITestDataVisitor.VisitTestDataRoot(TestDataRoot root, params object[] parameters)
        {
            if (parameters.FirstOrDefault() is StringBuilder builder)
            {
                builder.AppendFormat("\n\tRoot");
                // Devices are not filtered, so deleted devices are dumped as well.
                root.TestDataDevices.ForEach(x => x.AcceptVisitor(this, builder));
            }
        }

        void ITestDataVisitor.VisitTestDataDevice(TestDataDevice device, params object[] parameters)
        {
            if (parameters.FirstOrDefault() is StringBuilder builder)
            {
                builder.AppendFormat("\n\tDevice {0}, {1} IsDeleted={2}: ", device.SerialNumber, device.OrderNumber, device.IsDeleted);
                // Two passes over the same list, live reports first and deleted ones second, so
                // each report is written exactly once and deleted ones are grouped at the end.
                device.TestDataReports.Where(x => !x.IsDeleted).ForEach(x => x.AcceptVisitor(this, builder));
                device.TestDataReports.Where(x => x.IsDeleted).ForEach(x => x.AcceptVisitor(this, builder));
            }
        }

        void ITestDataVisitor.VisitTestDataReport(TestDataReport report, params object[] parameters)
        {
            if (parameters.FirstOrDefault() is StringBuilder builder)
            {
                builder.AppendFormat("\n\t\tReport {0}, OID = {1} IsDeleted={2}: ", report.Name, report.OID, report.IsDeleted);
                report.TestDataResults.Where(x => !x.IsDeleted).ForEach(x => x.AcceptVisitor(this, builder));
                // Same ordering as for reports: live results first, then deleted ones, which show
                // the "d" suffix.
                report.TestDataResults.Where(x => x.IsDeleted).ForEach(x => x.AcceptVisitor(this, builder));
            }
        }

        public void VisitTestDataReportParameters(TestDataReportParameters reportParameter, params object[] parameters)
        {
        }

        void ITestDataVisitor.VisitTestDataResult(TestDataResult result, params object[] parameters)
        {
            if (parameters.FirstOrDefault() is StringBuilder builder)
            {
                ToStringVisitor.AppendTestDataResult(result, builder);
            }
        }
    }
}
