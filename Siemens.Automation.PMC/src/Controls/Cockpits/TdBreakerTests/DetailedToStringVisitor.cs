/*
 * Writes a detailed, indented text dump of a test data tree into a StringBuilder by walking it as
 * a visitor. The root lists its devices, each device lists its reports, and each report lists its
 * results; ToStringVisitor's shared helper writes each result line. Within a device or a report,
 * live entries are written first and deleted ones after, so deleted data ends up at the end of its
 * group.
 */
using System.Linq;
using System.Text;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Controls.Cockpits.TdBreakerTests
{
    public class DetailedToStringVisitor : ITestDataVisitor
    {
        void ITestDataVisitor.VisitTestDataRoot(TestDataRoot root, params object[] parameters)
        {
            // Every visit expects the StringBuilder as the first parameter; anything else, or none, makes
            // the visit write nothing.
            StringBuilder builder = parameters.FirstOrDefault() as StringBuilder;

            if (builder != null)
            {
                builder.AppendFormat("\n\tRoot");
                // LINQ's OrderBy is stable, so the second OrderBy sets the order and the serial
                // number only breaks ties between devices with equal OID.
                root.TestDataDevices.OrderBy(x => x.TDIm0.SerialNumber).OrderBy(y => y.OID).ForEach(x => x.AcceptVisitor(this, builder));
            }
        }

        void ITestDataVisitor.VisitTestDataDevice(TestDataDevice device, params object[] parameters)
        {
            StringBuilder builder = parameters.FirstOrDefault() as StringBuilder;

            if (builder != null)
            {
                builder.AppendFormat("\n\tDevice TdIm0= {0}, OID= {1}: ", device.TDIm0.SerialNumber, device.OID);
                device.TestDataReports.Where(x => !x.IsDeleted).OrderBy(x => x.OID).ForEach(x => x.AcceptVisitor(this, builder));
                device.TestDataReports.Where(x => x.IsDeleted).OrderBy(x => x.OID).ForEach(x => x.AcceptVisitor(this, builder));
            }
        }

        void ITestDataVisitor.VisitTestDataReport(TestDataReport report, params object[] parameters)
        {
            StringBuilder builder = parameters.FirstOrDefault() as StringBuilder;

            if (builder != null)
            {
                builder.AppendFormat("\n\t\tReport {0}, OID = {1} IsDeleted={2}: ", report.Name, report.OID, report.IsDeleted);
                // Results keep their stored order here; unlike reports, only the live/deleted
                // split is applied.
                report.TestDataResults.Where(x => !x.IsDeleted).ForEach(x => x.AcceptVisitor(this, builder));
                report.TestDataResults.Where(x => x.IsDeleted).ForEach(x => x.AcceptVisitor(this, builder));
            }
        }

        void ITestDataVisitor.VisitTestDataResult(TestDataResult result, params object[] parameters)
        {
            StringBuilder builder = parameters.FirstOrDefault() as StringBuilder;

            if (builder != null)
            {
                ToStringVisitor.AppendTestDataResult(result, builder);
            }
        }


        /// <summary>
        /// Report parameters add nothing to the dump.
        /// </summary>
        public void VisitTestDataReportParameters(TestDataReportParameters reportParameter, params object[] parameters)
        {
        }
    }
}
