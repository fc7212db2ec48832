using Siemens.Automation.PMC.Controls.Cockpits.Sentron3WABreakerTests;

namespace Siemens.Automation.PMC.Controls.Cockpits.Sentron3WABreakerTests
{

    /// <summary>
    /// Interface which assumes that a value will be collected during the whole visit 
    /// starting at TestDataRoot and finally TestDataResult. The collector is generic
    /// from type object, so the real type can be hold inside.
    /// 
    /// Note: It is necessary to clearify if the method should continue with the 
    /// current visiting process if a specific entitiy is visited multiple times.
    /// 
    /// Use cases, for ISentron3WABreakerTestsDisplayControlDeviceActions interface:
    /// --> Method from DeviceActionResult
    /// </summary>
    internal interface ITestDataValueCollectorVisitor
    {
        /// <summary>
        /// Each visit returns the value collected so far; parameters pass extra state down the
        /// walk.
        /// </summary>
        object VisitTestDataRoot(TestDataRoot root, params object[] parameters);

        object VisitTestDataDevice(TestDataDevice device, params object[] parameters);

        object VisitTestDataReport(TestDataReport report, params object[] parameters);

        object VisitTestDataReportParameters(TestDataReportParameters reportParameter, params object[] parameters);

        object VisitTestDataResult(TestDataResult result, params object[] parameters);
    }
}
