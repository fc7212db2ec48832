/*
 * Switches DSP800 password protection on or off. The shared protection handler supplies the
 * confirmation. Execute builds the enable/disable command from the current protected state, sends
 * it, and then lets the handler finish its post-processing.
 */
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business.PasswordHandling;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;
using System;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Business.Devices.DSP800.Action
{
    [UsedImplicitly]
    public class EnableDisable : DSP800DeviceAction
    {
        private readonly PasswordProtectionHandler m_PasswordProtectionHandler;

        public EnableDisable(Device device, string actionText) : base(device, actionText)
        {
            m_PasswordProtectionHandler = new PasswordProtectionHandler(this, true);
        }

        protected override bool Confirmation()
        {
            return m_PasswordProtectionHandler.EnableDisableConfirmation();
        }

        public override void Execute()
        {
            // The command is chosen from the current PasswordProtected value, so it toggles
            // whichever state the device reports.
            Tuple<IAddress, ActionCommand> addressCommandPair = DeviceCommandFactory.CreateEnableDisablePassword(this, PasswordProtected);
            SendToDevice(addressCommandPair.Item1, addressCommandPair.Item2);

            // The post-step runs whether or not the send succeeded, and the progress bar is then
            // set to 100.
            m_PasswordProtectionHandler.EnableDisablePostExecute();
            ProgressBarDialog.SetCurrentProgress(100d, string.Empty);
        }
    }
}
