/*
 * Visitor with one void method per test data node: root, device, report, report parameters and
 * result. Its params array becomes empty when a caller passes no extra arguments.
 */
using Siemens.Automation.PMC.Controls.Cockpits.TdBreakerTests;

namespace Siemens.Automation.PMC.Controls.Cockpits.TdBreakerTests
{
    public interface ITestDataVisitor
    {
        void VisitTestDataRoot(TestDataRoot root, params object[] parameters);

        void VisitTestDataDevice(TestDataDevice device, params object[] parameters);

        void VisitTestDataReport(TestDataReport report, params object[] parameters);

        void VisitTestDataReportParameters(TestDataReportParameters reportParameter, params object[] parameters);

        void VisitTestDataResult(TestDataResult result, params object[] parameters);
    }
}
