using Siemens.Automation.PMC.Business.Devices.TD.Action;
using System.Windows.Forms;
using Siemens.Automation.PMC.Business.Devices.TD;
using Siemens.Automation.PMC.Controls.Cockpits.TdBreakerTests;

namespace Siemens.Automation.PMC.Controls.Cockpits.TdBreakerTests
{
    /// <summary>
    /// Separate type from the Sentron3WA enum of the same name; the values match.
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
    /// Device actions for a Td breaker; each returns Failed, StoppedByUser or Succeeded.
    /// </summary>
    public interface ITdBreakerTestsDisplayControlDeviceActions
    {
        DeviceActionResult SynchronizeState();

        DeviceActionResult ExecuteTest(TestType testType);

        DeviceActionResult ActivateEtu();

        DeviceActionResult DeactivateEtu();
    }
}
