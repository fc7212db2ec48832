/*
 * Resets a PAC3220 device after the standard confirmation. It writes command 4711 to address
 * 60002, but only when general write protection allows it. Progress advances once before and twice
 * after the check.
 */
using System;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices.PAC3220.Action
{
    public class ResetDevice : PAC3220DeviceAction
    {
        #region Construction and Destruction

        public ResetDevice(Device device, string actionText)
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
            ProgressBarDialog.PerformStep(50);

            // When blocked, it records a firmware write-protection error and returns before
            // anything is sent.
            if (!CheckWriteProtection(WriteProtectionScopes.General))
            {
                Status.SetError<FirmwareWriteProtectionError>();
                return;
            }

            ProgressBarDialog.PerformStep(50);

            // It does not wait for a reply, unlike the extrema resets, which use SendToDevice.
            SendToDeviceNoResponse(new Address(60002), new ActionCommand(4711));
            ProgressBarDialog.PerformStep(100);
        }

        #endregion
    }
}
