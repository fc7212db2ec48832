/*
 * Asks the user to confirm a keyboard lock change on an ATC5300. If the user confirms, it sends
 * the KeyboardLock value as SetKeyboardLockCmd, and a failed send sets a ModbusExceptionError.
 */
using System;
using System.Windows.Forms;

using log4net;

using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Utils;


namespace Siemens.Automation.PMC.Business.Devices.ATC5300.Action
{
    public class SetKeyboardLock : ATC5300DeviceAction
    {
        /// <summary>
        /// Set this before Execute, since it is the value the command carries.
        /// </summary>
        internal KeyLockType KeyboardLock { get; set; }

        protected override bool Confirmation()
        {
            // It starts as Cancel, so the action counts as declined unless the dialog returns Yes.
            DialogResult dlgResult = DialogResult.Cancel;
            // The message is the action text followed by the On or Off resource string, chosen
            // from KeyboardLock.
            string lockText = Text + " " + ((KeyboardLock == KeyLockType.On) ? String.Format(PMC.Properties.Resource.On) : String.Format(PMC.Properties.Resource.Off));
            DoInMainThread(() =>
            {
                dlgResult = FeedbackHandler.Show(String.Format(PMC.Properties.Resource.StandardConfirmation_CAT_MESSAGE, lockText), "", PmcFeedbackBoxButton.YesNo, PmcFeedbackBoxIcon.Question, PmcFeedbackBoxAcceptButton.OK, default(DialogId), null);
            });
            if (dlgResult != DialogResult.Yes)
            {
                // Any answer other than Yes marks the action cancelled instead of setting an
                // error.
                Status.IsCancelled = true;
            }

            return dlgResult == DialogResult.Yes;
        }

        public SetKeyboardLock(Device device, string actionText)
            : base(device, actionText)
        { }

        public override void Execute()
        {
            // The enum is cast to byte and then widened to UInt16, so the command value is its
            // numeric value.
            var task = DeviceCommandFactory.CreateCommandTuple(Device, "SetKeyboardLockCmd", (UInt16)(byte)KeyboardLock);
            if (!SendToDevice(task.Item1, task.Item2))
            {
                this.Status.SetError<ModbusExceptionError>();
            }
        }
    }
}
