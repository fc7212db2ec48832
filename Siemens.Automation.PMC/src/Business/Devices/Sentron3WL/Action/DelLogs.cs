/*
 * Sends a two-step job-switch command to address 23814/93/5: first 0, then 0x4000. Confirmation
 * passes only when CheckWriteProtection succeeds, the device has no DPWriteProtection read-only
 * tag, and the standard prompt is accepted.
 */
#region using Directives

using System;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.S7DosApi;
using Siemens.Automation.PMC.Business.Properties;
using System.Threading;

#endregion

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WL.Action
{
    internal class DelLogs : Sentron3WLDeviceAction
    {
        #region Constructor

        public DelLogs(Device device, string actionText) : base(device, actionText) { }

        protected override bool Confirmation()
        {
            if(!CheckWriteProtection())
            {
                return false;
            }
            return this.ConditionsStillFulfilled() && base.StandardConfirmation();
        }

        private bool ConditionsStillFulfilled()
        {           
            // If the device lists DPWriteProtection among its read-only tags, a
            // hardware-configuration error is set and no prompt is shown.
            if(this.Device.ReadOnlyTags.Contains(new [] {"DPWriteProtection"}))
            {
                this.Status.SetError<DeviceActionError.WrongHardwareConfigurationError>();
                return false;
            }
            return true;
        }

        #endregion Constructor

        public override void Execute()
        {
            UInt16 apNumber = (UInt16) 23814;
            UInt16 jobswitchValue = (UInt16) 0;
            UInt16 jobswitchStartIndex = (UInt16) 93;
            UInt16 jobswitchBitNumber = (UInt16) 5;

            // Four progress steps of 25 reach 100. The two 500 ms sleeps sit between the writes,
            // so the 0x4000 write follows the zero write by at least one second.
            ProgressBarDialog.PerformStep(25);
            SendToDevice(new Address(apNumber, jobswitchStartIndex, jobswitchBitNumber), new Protocols.ActionCommand(jobswitchValue));

            ProgressBarDialog.PerformStep(25);
            Thread.Sleep(500);

            ProgressBarDialog.PerformStep(25);
            Thread.Sleep(500);

            jobswitchValue = (UInt16) 0x4000;
            SendToDevice(new Address(apNumber,jobswitchStartIndex, jobswitchBitNumber), new Protocols.ActionCommand(jobswitchValue));

            ProgressBarDialog.PerformStep(25);
        }
    }
}
