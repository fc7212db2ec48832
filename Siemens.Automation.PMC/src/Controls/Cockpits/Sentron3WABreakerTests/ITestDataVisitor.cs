/*
 * Visitor over the test data tree, with one method per node kind: root, device, report, report
 * parameters and result. Extra arguments arrive through a params array, so a caller may pass none
 * and the method then gets an empty array.
 */
using Siemens.Automation.PMC.Controls.Cockpits.Sentron3WABreakerTests;

namespace Siemens.Automation.PMC.Controls.Cockpits.Sentron3WABreakerTests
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
