/*
 * Carries out single device commands on a TD device: each public call looks up a named command in
 * the device's parameter set and runs it through one shared routine. That routine applies the
 * suppression flags, passes the test type to a test action, and folds the outcome into a
 * DeviceActionResult.
 */
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.TD;
using Siemens.Automation.PMC.Business.Devices.TD.Action;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Controls.Cockpits.TdBreakerTests
{
    internal class TdBreakerTestsDisplayControlDeviceActions : ITdBreakerTestsDisplayControlDeviceActions
    {
        private readonly TDDevice m_TDDevice;

        /// <summary>
        /// When true, the action shows no communication errors, confirmations or progress bar.
        /// </summary>
        public bool SuppressMessages { get; set; }
        public bool SuppressValidation { get; set; }

        internal TdBreakerTestsDisplayControlDeviceActions(TDDevice tdDevice)
        {
            m_TDDevice = tdDevice;
            SuppressMessages = false;
            SuppressValidation = false;
        }

        public DeviceActionResult ActivateEtu()
        {
            return ExecuteDeviceAction(m_TDDevice.GetParameterSet().DictionaryCommands["ActivateETU"] as Command);
        }

        public DeviceActionResult DeactivateEtu()
        {
            return ExecuteDeviceAction(m_TDDevice.GetParameterSet().DictionaryCommands["DeactivateETU"] as Command);
        }

        public DeviceActionResult ExecuteTest(TestType testType)
        {
            return ExecuteDeviceAction(m_TDDevice.GetParameterSet().DictionaryCommands["ExecuteTestTDDeviceAction"] as Command, testType);
        }
        
        public DeviceActionResult SynchronizeState()
        {
            return ExecuteDeviceAction(
                m_TDDevice.GetParameterSet().DictionaryCommands["UploadStateAndResult"] as Command);
        }

        private DeviceActionResult ExecuteDeviceAction(Command command, TestType test = TestType.I)
        {
            DeviceAction action = null;
            m_TDDevice.CmdDeviceAction(command, x =>
            {
                action = x;
                x.DisableCommunicationError = SuppressMessages;
                x.DisableConfirmation = SuppressMessages;
                x.DisableProgressBar = SuppressMessages;
                // When SuppressValidation is false, the action keeps its own ValidateDevice
                // setting instead of having it forced to true.
                if (SuppressValidation)
                {
                    x.ValidateDevice = !SuppressValidation;
                }

                if (x is ExecuteTestTDDeviceAction)
                {
                    (x as ExecuteTestTDDeviceAction).CurrentTestType = test;
                }
            });
            if (action.Status.IsStopped)
            {
                return DeviceActionResult.StoppedByUser;
            }
            // Success is read from device state after CmdDeviceAction returns, not from the action
            // object.
            if (!m_TDDevice.CmdDeviceActionSucceed)
            {
                return DeviceActionResult.Failed;
            }
            return DeviceActionResult.Succeeded;
        }
    }
}
