/*
 * Resets both maximum and minimum values after the standard confirmation. It writes 0 to address
 * 60003 and then to 60004, the writes that ResetMaximums and ResetMinimums each do alone.
 */
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices.PAC3220.Action
{
    public class ResetExtrema : PAC3220DeviceAction
    {
        #region Construction and Destruction

        public ResetExtrema(Device device, string actionText)
            : base(device, actionText)
        {
        }

        #endregion

        #region Methods

        protected override bool Confirmation()
        {
            return StandardConfirmation();
        }

        public override void Execute()
        {
            ProgressBarDialog.PerformStep(33);
            ushort address = 60003;

            // The error is set only when both the general and the extrema checks fail. If either
            // scope passes, both writes proceed.
            if (!CheckWriteProtection(WriteProtectionScopes.General) && !CheckWriteProtection(WriteProtectionScopes.Extrema))
            {
                Status.SetError<FirmwareWriteProtectionError>();
                return;
            }

            SendToDevice(new Address(address), new ActionCommand(0));
            ProgressBarDialog.PerformStep(33);
            address = 60004;
            SendToDevice(new Address(address), new ActionCommand(0));
            // Using 34 here makes the three steps add up to 100 (33 + 33 + 34).
            ProgressBarDialog.PerformStep(34);
        }

        #endregion
    }
}
