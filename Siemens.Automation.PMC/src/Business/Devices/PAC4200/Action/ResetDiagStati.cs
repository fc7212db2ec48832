/*
 * Resets the diagnostic states by writing 65535 to register 60008, after the usual
 * write-protection check and confirmation.
 */
using Siemens.Automation.PMC.Protocols;
using System;

namespace Siemens.Automation.PMC.Business.Devices.PAC4200.Action
{
    public class ResetDiagStati : PAC4200DeviceAction
    {
        public ResetDiagStati(Device device, string actionText) : base(device, actionText)
        {

        }

        protected override bool Confirmation()
        {
            if (!this.CheckWriteProtection())
            {
                return false;
            }

            return this.StandardConfirmation();
        }

        public override void Execute()
        {
            this.ProgressBarDialog.PerformStep(50);
            // Unlike the other actions here, this one uses the no-response send. 65535 is 0xFFFF,
            // every bit of the 16-bit word set.
            this.SendToDeviceNoResponse(new Address(60008), new ActionCommand((ushort)65535));
            this.ProgressBarDialog.PerformStep(50);
        }
    }
}
