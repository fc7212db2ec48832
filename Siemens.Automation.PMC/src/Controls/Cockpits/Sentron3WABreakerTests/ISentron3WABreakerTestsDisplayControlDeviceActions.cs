using Siemens.Automation.PMC.Business.Devices.Sentron3WA.Action;
using System.Windows.Forms;
using Siemens.Automation.PMC.Business.Devices.Sentron3WA;
using Siemens.Automation.PMC.Controls.Cockpits.Sentron3WABreakerTests;

namespace Siemens.Automation.PMC.Controls.Cockpits.Sentron3WABreakerTests
{
    /// <summary>
    /// Separate type from the Td enum of the same name; the values match.
    /// </summary>
    public enum DeviceActionResult
    {
        /// <summary>
        /// All communcation failed
        /// </summary>
        Failed = 0,

        /// <summary>
        /// The execution has been interrubt by message box or by user
        /// </summary>
        StoppedByUser,

        /// <summary>
        /// Device action has been successfull executed
        /// </summary>
        Succeeded
    }

    /// <summary>
    /// Runs a breaker test and reports its outcome.
    /// </summary>
    public interface ISentron3WABreakerTestsDisplayControlDeviceActions
    {
        DeviceActionResult ExecuteTest(TestType testType);
    }
}
