/*
 * Sends a two-step job-switch command by writing to one device address twice: first 0, then a
 * nonzero value 500 ms later. The address and the second value depend on the device's COM
 * parameter. Confirmation requires CheckWriteProtection to pass, no DPWriteProtection read-only
 * tag, and acceptance of the standard prompt.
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
    internal class CloseCB : Sentron3WLDeviceAction
    {
        private const int ComInterfaceProfibus = 3;

        public CloseCB(Device device, string actionText) : base(device, actionText) { }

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
            // If the device lists DPWriteProtection among its read-only tags, the action fails
            // with a hardware-configuration error before any prompt is shown.
            if(this.Device.ReadOnlyTags.Contains(new [] {"DPWriteProtection"}))
            {
                this.Status.SetError<DeviceActionError.WrongHardwareConfigurationError>();
                return false;
            }
            return true;
        }

        public override void Execute()
        {
            int com = this.Device.Handle.GetRawBody().ParameterSetProperties.Get<Siemens.Automation.PMC.Business.Properties.IProperty>("COM").Value.ToInt();

            // With COM equal to 3, the writes go to 41242/161/25 and the second value is 2048. Any
            // other COM value uses 23814/93/5 and 8, the same address DelLogs writes to.
            UInt16 apNumber = (UInt16)(com == ComInterfaceProfibus ? 41242 : (UInt16)23814);
            UInt16 jobswitchStartIndex = (UInt16)(com == ComInterfaceProfibus ? 161 : (UInt16)93);
            UInt16 jobswitchBitNumber = (UInt16)(com == ComInterfaceProfibus ? 25 : (UInt16)5);

            var jobswitchValue = (UInt16)0;

            // The progress steps of 25, 25 and 50 add up to 100 across the two writes.
            ProgressBarDialog.PerformStep(25);
            SendToDevice(new Address(apNumber, jobswitchStartIndex, jobswitchBitNumber), new Protocols.ActionCommand((jobswitchValue)));
            ProgressBarDialog.PerformStep(25);

            Thread.Sleep(500);
            jobswitchValue = (UInt16)(com == ComInterfaceProfibus ? (UInt16)((int)2048) : (UInt16)((int)8));

            SendToDevice(new Address(apNumber, jobswitchStartIndex, jobswitchBitNumber), new Protocols.ActionCommand((jobswitchValue)));
            ProgressBarDialog.PerformStep(50);
        }
    }
}
