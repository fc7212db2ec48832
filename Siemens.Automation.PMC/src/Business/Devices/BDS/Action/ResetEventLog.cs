/*
 * Resets the device's event log after a write-protection check and the user's confirmation. It
 * sends one reset command addressed by the external identifier on a gateway device, or by the
 * Modbus address otherwise.
 */
using Siemens.Automation.PMC.Protocols;
using log4net;

namespace Siemens.Automation.PMC.Business.Devices.BDS.Action
{
    public class ResetEventLog : BDSDeviceAction
    {
        public ResetEventLog(Device device, string actionText) : base(device, actionText) { }

        protected override bool Confirmation()
        {
            return CheckWriteProtection() && StandardConfirmation();
        }

        public override void Execute()
        {
            ProgressBarDialog.PerformStep(50);
            // Both address sources are narrowed to ushort before the command is built; the send
            // result is not checked.
            var cmdPair = DeviceCommandFactory.CreateResetEvents(Device.Handle.IsUDCGateway ? (ushort)Device.Handle.Communication.ExternalIdentifier : (ushort)Device.Handle.Communication.ModbusAddress, Device.Handle.TypeId);
            ProgressBarDialog.PerformStep(75);
            SendToDevice(cmdPair.Item1, cmdPair.Item2);
            ProgressBarDialog.PerformStep(100);
        }
    }
}
