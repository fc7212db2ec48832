/*
 * Defines the actions for a TD400 device; most of them send at most one command through
 * SendToDevice in Execute. Some actions get the address and command from DeviceCommandFactory.
 * Others look up the address in the device's parameter set by name, and the Bluetooth pair uses a
 * fixed address. ChangePasskey needs Confirmation to run before Execute, because the dialog shown
 * there fills the passkey fields that Execute reads. Where the send result is checked, success and
 * communication failure are reported through FeedbackHandler and FeedbackComposer.
 */
namespace Siemens.Automation.PMC.Business.Devices.TD400.Action
{
    using System;
    using System.Windows.Forms;
    using Siemens.Automation.PMC.Business.Devices;
    using Siemens.Automation.PMC.Business.Properties.TypeConverters;
    using Siemens.Automation.PMC.Controls;
    using Siemens.Automation.PMC.Controls.Cockpits;
    using Siemens.Automation.PMC.Properties;
    using Siemens.Automation.PMC.Protocols;
    using Siemens.Automation.PMC.Utils;

    public class ChangePasskey : TD400DeviceAction
    {
        /// <summary>
        /// Both fields are set only when the passkey dialog closes with OK.
        /// </summary>
        private string m_NewPasskey;
        private string m_OldPasskey;

        public ChangePasskey(Device device, string actionText)
            : base(device, actionText)
        {
        }

        /// <summary>
        /// The dialog opens with the present passkey. Any result other than OK returns false and is
        /// recorded on Status: a quiet run is marked finished for the mass operation instead of
        /// cancelled.
        /// </summary>
        protected override bool Confirmation()
        {
            //. Get the old and new passkey
            SetPasskeyDialog dialog = new SetPasskeyDialog(this, GetPresentPasskey());
            if (dialog.ShowDialog() != DialogResult.OK)
            {
                if (IsQuiet)
                {
                    Status.IsFinishedForMassOp = true;
                }
                else
                {
                    Status.IsCancelled = true;
                }
                return false;
            }

            m_NewPasskey = dialog.NewPasskey;
            m_OldPasskey = dialog.OldPasskey;
            return true;
        }

        /// <summary>
        /// The progress bar advances in two steps of 50, one before validation and one after the
        /// send, so a failed validation stops it after the first step.
        /// </summary>
        public override void Execute()
        {
            //. Tell the progressBar the 50% and check the validation of old passkey
            ProgressBarDialog.PerformStep(50);
            // Any result other than Valid ends the action here, before anything is written to the
            // device.
            if (PasskeyValidation(m_OldPasskey, 0) != PasswordValidationResult.Valid)
            {
                return;
            }

            //. Set new passkey  
            SetPasskey(m_NewPasskey);
            //. Tell the progressBar the 100%
            ProgressBarDialog.PerformStep(50);
        }

        /// <summary>
        /// Parses the passkey as a decimal integer (for example "1234" becomes 1234) and writes it
        /// as a transport value. Convert.ToInt32 throws for non-numeric text or values outside the
        /// Int32 range, and nothing here catches that exception.
        /// </summary>
        private void SetPasskey(string newPasskey)
        {
            int password = Convert.ToInt32(newPasskey);
            var passkeyAddress = Device.ParameterSetProperties.Get<Business.Properties.IDeviceProperty>("PassKey");
            // The PassKey property is cast to IAddress and used as the target, so it must
            // implement IAddress or the cast throws. The send result decides between the success
            // message and the communication error.
            if (SendToDevice((IAddress)passkeyAddress, new Protocols.ActionCommand(TransportValueConverter.Int32ToTransportValue(password))))
            {
                FeedbackHandler.Show(Resource.InfoPasskeySuccessfull, "", PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Info, PmcFeedbackBoxAcceptButton.OK, default(DialogId), null);
            }
            else
            {
                FeedbackComposer.ShowCommunicationError();
            }
        }
    }

    public class DeleteSecurityDatabase : TD400DeviceAction
    {
        public DeleteSecurityDatabase(Device device, string actionText)
            : base(device, actionText)
            {
            }

        /// <summary>
        /// The factory returns the address as Item1 and the command as Item2. The send result is
        /// not checked, so no feedback is shown either way; ActivateETU and DeactivateETU work the
        /// same way.
        /// </summary>
        public override void Execute()
        {
            var deleteActionCommand = DeviceCommandFactory.CreateDeleteSecurityDatabase(this.Device);
            SendToDevice(deleteActionCommand.Item1, deleteActionCommand.Item2);
        }
    }

    public class EnableBluetooth : TD400DeviceAction
    {
        public EnableBluetooth(Device device, string actionText)
            : base(device, actionText)
        {
        }

        public override void Execute()
        {
            // Enable and disable write to the same address and differ only in the command value, 1
            // here and 2 in the disable action.
            // The confirmation message is shown only if the send succeeds; otherwise a
            // communication error is shown.
            if (SendToDevice(new Address(0x1182), new ActionCommand((ushort)1)))
            {
                FeedbackHandler.Show("Bluetooth is activated on TD400 device", "", PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Info, PmcFeedbackBoxAcceptButton.OK, default(DialogId), null);
            }
            else
            {
                FeedbackComposer.ShowCommunicationError();
            }
        }
    }

    public class DisableBluetooth : TD400DeviceAction
    {
        public DisableBluetooth(Device device, string actionText)
            : base(device, actionText)
        {
        }

        public override void Execute()
        {
            if (SendToDevice(new Address(0x1182), new ActionCommand((ushort)2)))
            {
                FeedbackHandler.Show("Bluetooth is deactivated on TD400 device", "", PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Info, PmcFeedbackBoxAcceptButton.OK, default(DialogId), null);
            }
            else
            {
                FeedbackComposer.ShowCommunicationError();
            }
        }
    }

    public class ResetPasskey : TD400DeviceAction
    {
        public ResetPasskey(Device device, string actionText)
            : base(device, actionText)
        {
        }

        /// <summary>
        /// The confirmation is asked inside Execute, after the bar reaches half. Answering No ends
        /// the action with no send and no further message.
        /// </summary>
        public override void Execute()
        {
            ProgressBarDialog.ShowControlBox(false);

            //. Tell the progressBar the 50%
            ProgressBarDialog.PerformStep(50);

            DialogResult acceptButton = FeedbackHandler.Show(Resource.InfoResetPasskey, "", PmcFeedbackBoxButton.YesNo, PmcFeedbackBoxIcon.Info, PmcFeedbackBoxAcceptButton.OK, default(DialogId), null);
            if (acceptButton == DialogResult.Yes)
            {
                var resetPasskeyAddress = Device.ParameterSetProperties.Get<Business.Properties.IDeviceProperty>("BLEFUNCTIONCONTROL");
                // Writes command value 3 to the BLEFUNCTIONCONTROL parameter, which is cast to
                // IAddress as in SetPasskey.
                if (SendToDevice((IAddress)resetPasskeyAddress, new ActionCommand((ushort)3)))
                {
                    FeedbackHandler.Show(Resource.InfoResetPasskeySuccessfull, "", PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Info, PmcFeedbackBoxAcceptButton.OK, default(DialogId), null);
                }
                else
                {
                    FeedbackComposer.ShowCommunicationError();
                }
            }
        }
    }

    public class ActivateETU : TD400DeviceAction
    {
        public ActivateETU(Device device, string actionText)
            : base(device, actionText)
        {
        }

        public override void Execute()
        {
            var activateActionCommand = DeviceCommandFactory.CreateActivateEtu(this.Device);
            SendToDevice(activateActionCommand.Item1, activateActionCommand.Item2);
        }
    }

    public class DeactivateETU : TD400DeviceAction
    {
        public DeactivateETU(Device device, string actionText)
            : base(device, actionText)
        {
        }

        public override void Execute()
        {
            var deactivateActionCommand = DeviceCommandFactory.CreateDeactivateEtu(this.Device);
            SendToDevice(deactivateActionCommand.Item1, deactivateActionCommand.Item2);
        }
    }

    public class LeaveRemoteMode : TD400DeviceAction
    {
        public LeaveRemoteMode(Device device, string actionText)
            : base(device, actionText)
        {
        }

        public override void Execute()
        {
        }
    }

    public class Ping : TD400DeviceAction
    {
        public Ping(Device device, string actionText)
            : base(device, actionText)
        {
        }

        public override void Execute()
        {
            // A false result puts DeviceChangedError on Status, and a true result leaves Status
            // unchanged.
            if (!CheckDeviceIdentification())
            {
                Status.SetError<Business.Devices.DeviceActionError.DeviceChangedError>();
            }            
        }
    }
}
