/*
 * Gives a unit, picked out by its order and serial number, a new Modbus address. After the user
 * confirms, Execute probes the new address and, if it is free, sends the command built by
 * DeviceCommandFactory, moving the progress bar to 33, 66 and 100. The probe runs only when the
 * device interface is 1. It reads the ETU_STATE register at the new address, and any result other
 * than a timeout or initiated error is taken to mean the address is in use, which aborts the
 * action with an error box.
 */
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Business.Devices.MCCB;
using Siemens.Automation.PMC.Controls;
using System;
using System.Windows.Forms;
using Siemens.Automation.PMC.Utils;
using Resource = Siemens.Automation.PMC.Properties.Resource;

namespace Siemens.Automation.PMC.Business.Devices.BDS.Action
{

    public class AssignUnitAddress : BDSDeviceAction
    {
        public string OrderNumberComCan { get; set; }

        public string SerialNumberComCan { get; set; }

        public byte ModbusAddress { get; set; }

        public AssignUnitAddress( Device device,string actionText )
            : base( device, actionText )
        {
            // Unlike DeleteBreakerImage, this action shows both a progress bar and a confirmation
            // dialog.
            DisableProgressBar = false;
            DisableConfirmation = false;
        }


        public override bool IsStoppable
        {
            get { return false; }
        }

        protected override bool Confirmation()
        {
            // Starts as Cancel, so unless the dialog yields Yes the action counts as refused. Any
            // answer but Yes also marks Status as cancelled.
            var dlgResult = DialogResult.Cancel;
            // Address 126 gets its own warning with a warning icon, formatted with the action Text
            // instead of the address.
            if (ModbusAddress == 126)
            {
                DoInMainThread(() => dlgResult = FeedbackHandler.Show(string.Format(Resource.WarningMsgSetToDefaultBreakerAddress_CAT_MESSAGE, Text),
                "", PmcFeedbackBoxButton.YesNo, PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK));
                if (dlgResult != DialogResult.Yes)
                    Status.IsCancelled = true;
                return dlgResult == DialogResult.Yes;
            }
            DoInMainThread(() => dlgResult = FeedbackHandler.Show(string.Format(Resource.WarningMsgSetBreakerAddress_CAT_MESSAGE,ModbusAddress),
                "", PmcFeedbackBoxButton.YesNo, PmcFeedbackBoxIcon.Question, PmcFeedbackBoxAcceptButton.OK));
            if (dlgResult != DialogResult.Yes)
                Status.IsCancelled = true;
            return dlgResult == DialogResult.Yes;
        }

        public override void Execute()
        {
            ProgressBarDialog.SetCurrentProgress(33);

            if(!CheckAddressOnSerialLine())
                return;

            ProgressBarDialog.SetCurrentProgress(66);

            var command = DeviceCommandFactory.CreateAssignUnitAddress( Device, OrderNumberComCan, SerialNumberComCan,  ModbusAddress);

            SendToDevice(command.Item1, command.Item2);
            ProgressBarDialog.SetCurrentProgress(100);
        }

        private bool CheckAddressOnSerialLine()
        {
            if (Device.Handle.Communication.DeviceInterface == 1)
            {
                RunActionWithTemporaryAddress(ModbusAddress, () =>
                {
                    var prop = (DeviceProperty)MCCBDevice.ParameterSet.DictionaryChannels["ETU_STATE"];
                    var address = new Address(prop.RegisterAddress, prop.RegisterCount);
                    var result = Master.ReadHoldingRegisters(address);
                    Status.SetFromCallStateEnum(result.CallState);
                });

                // Example: with target 5 and nothing listening, the read times out and the method
                // returns true. If a device answers at 5 there is no timeout, so Status is reset,
                // the in-use box is shown and Execute stops before writing.
                if (!Status.Error.Is<DeviceActionError.TimeoutError>() && !Status.Error.Is<DeviceActionError.InitiatedError>())
                {
                    Status.Reset();
                    DoInMainThread(() =>
                    {
                        FeedbackHandler.Show(Resource.BreakerAddressInUse, "",
                            PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Error, PmcFeedbackBoxAcceptButton.OK);
                    });
                    return false;
                }     
            }
            return true;
        }
    }
}
