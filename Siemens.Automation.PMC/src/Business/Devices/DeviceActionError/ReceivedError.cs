/*
 * Informational entry for a received data package, carried through the error type. It uses the
 * processing phrase rather than the cannot-process phrase and maps to the Received call state.
 */
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Devices.DeviceActionError
{
    /// <summary>
    /// Data package received
    /// </summary>
    public class ReceivedError : ModbusRelatedDeviceActionError
    {
        public override string Text
        {
            get { return string.Format(DeviceAction.FeedbackComposer.FormatNewline(Resource.InfoMsgDataPackageReceived_CAT_MESSAGE), DeviceAction.Device.Text, DeviceAction.FeedbackComposer.ActionProcessing); }
        }

        public override CallStateEnum CallStateEquivalent
        {
            get { return CallStateEnum.Received; }
        }
    }
}
