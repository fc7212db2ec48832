using System.Windows.Forms;
using Siemens.Automation.PMC.Business.Devices;

namespace Siemens.Automation.PMC.Controls
{
    /// <summary>
    /// Changes the Bluetooth passkey of a test device: old (preset) and new passkey.
    /// </summary>
    public class SetPasskeyDialog : SimpleDialog
    {
        private readonly TextBox m_OldPasskey;
        private readonly TextBox m_NewPasskey;

        public SetPasskeyDialog(DeviceAction deviceAction, string presentPasskey)
        {
            Text = deviceAction.Text;
            m_OldPasskey = AddTextBox("Old passkey", true);
            m_OldPasskey.Text = presentPasskey;
            m_NewPasskey = AddTextBox("New passkey", true);
        }

        public string OldPasskey
        {
            get { return m_OldPasskey.Text; }
        }

        public string NewPasskey
        {
            get { return m_NewPasskey.Text; }
        }
    }
}
