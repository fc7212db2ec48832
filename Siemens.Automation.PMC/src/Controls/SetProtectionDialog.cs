using System.Windows.Forms;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls.Cockpits.Security;

namespace Siemens.Automation.PMC.Controls
{
    /// <summary>
    /// Switches the write protection of a meter. Init reads the device status: while the device
    /// still waits for a confirmation on its display it is busy and Init returns false. On OK the
    /// chosen level goes to the device through the action's own silent protection command.
    /// </summary>
    public class SetProtectionDialog : SimpleDialog
    {
        private readonly DeviceAction m_DeviceAction;
        private readonly ICompoundElement m_WriteProtection;
        private readonly ICompoundElement m_WaitingForConfirmation;
        private readonly CheckBox m_Protection;

        public SetProtectionDialog(DeviceAction deviceAction, ICompoundElement writeProtection, ICompoundElement waitingForConfirmation)
        {
            m_DeviceAction = deviceAction;
            m_WriteProtection = writeProtection;
            m_WaitingForConfirmation = waitingForConfirmation;
            Text = deviceAction.Text;
            m_Protection = AddRow(new CheckBox { Text = "Write protection", AutoSize = true });
            OkButton.Click += (s, e) => Send();
        }

        public bool Init()
        {
            ushort[] data;
            if (!m_DeviceAction.ReceiveFromDevice(m_WaitingForConfirmation.Compound, out data) || data == null || m_WaitingForConfirmation.GetBitCrumbValue(data) == 1)
            {
                return false;
            }
            if (!m_DeviceAction.ReceiveFromDevice(m_WriteProtection.Compound, out data) || data == null)
            {
                return false;
            }
            m_Protection.Checked = m_WriteProtection.GetBitCrumbValue(data) == 1;
            return true;
        }

        private void Send()
        {
            var command = m_DeviceAction as IProtectionCommand;
            if (command == null)
            {
                return;
            }
            command.Silent = true;
            command.SetProtection = m_Protection.Checked ? (ushort)1 : (ushort)0;
            try
            {
                m_DeviceAction.Execute();
            }
            finally
            {
                command.Silent = false;
            }
        }
    }
}
