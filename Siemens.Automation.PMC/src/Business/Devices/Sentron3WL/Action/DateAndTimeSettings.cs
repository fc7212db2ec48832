/*
 * Writes the PC's current local time to the device as an S7 time value at one fixed address. Over
 * TCP, DeviceValidation also requires CheckSNTPMode to pass. If it fails, a warning is shown and
 * the action is marked cancelled rather than failed. Confirmation then checks write protection
 * before the standard prompt.
 */
#region using Directives

using System;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using Siemens.Automation.PMC.S7DosApi;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Utils;
using Siemens.Automation.PMC.Controls;

#endregion

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WL.Action
{
    public class DateAndTimeSettings : Sentron3WLDeviceAction
    {
        #region Constructor

        public DateAndTimeSettings(Device device, String actionText): base(device, actionText) { }

        #endregion Constructor

        public override bool DeviceValidation()
        {
            if (!base.DeviceValidation())
            {
                return false;
            }
            // Only TCP connections get the SNTP-mode check; other connections pass after the base
            // validation.
            if(this.Device.Handle.Communication.IsTcp && !this.CheckSNTPMode())
            {
                FeedbackHandler.Show(Resource.ErrorMsgSetDateTimeNotValid, "", PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK);
                this.Status.IsCancelled = true;
                return false;
            }
            return true;
        }

        protected override bool Confirmation()
        {
            if(!CheckWriteProtection())
            {
                return false;
            }
            return base.StandardConfirmation();
        }

        public override void Execute()
        {
            ProgressBarDialog.PerformStep(50);

            UInt16 apNumber = (UInt16)17411;
            UInt16 systemblockStartIndex = (UInt16)68;
            UInt16 systemblockBitNumber = (UInt16)2;

            // DateTime.Now is taken at send time, after the first progress step.
            // TransportValueConverter turns it into the register words written to 17411/68/2.
            SendToDevice(new Address(apNumber, systemblockStartIndex, systemblockBitNumber), new Protocols.ActionCommand((TransportValueConverter.DateTimeToS7TimeToTransportValue(DateTime.Now))));
            ProgressBarDialog.PerformStep(50);
        }
    }
}
