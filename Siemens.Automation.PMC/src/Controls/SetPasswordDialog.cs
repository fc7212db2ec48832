using System.Linq;
using System.Windows.Forms;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Controls
{
    /// <summary>
    /// Changes the password of a device: either old and new password (PAC, DSP800), or the remote,
    /// user level and advanced level passwords of an ATC6x00 / PAC1600, preset with the current
    /// ones. OK closes with DialogResult.OK once every password is a number from 0 to 65535 (the callers send each
    /// as one register; the PAC1600 takes an empty one as 0) and the new password is confirmed.
    /// </summary>
    public class SetPasswordDialog : SimpleDialog
    {
        private readonly TextBox m_OldPassword;
        private readonly TextBox m_NewPassword;
        private readonly TextBox m_ConfirmPassword;
        private readonly TextBox m_RemotePassword;
        private readonly TextBox m_UserLevelPassword;
        private readonly TextBox m_AdvancedLevelPassword;
        private readonly CheckBox m_SavePassword;
        private readonly CheckBox m_ReusePassword;
        private readonly bool m_EmptyIsZero;

        public SetPasswordDialog(DeviceAction deviceAction, string oldPassword)
            : this(deviceAction)
        {
            m_OldPassword = AddTextBox("Old password", true);
            m_OldPassword.Text = oldPassword;
            m_NewPassword = AddTextBox("New password", true);
            m_ConfirmPassword = AddTextBox("Confirm new password", true);
            AddSaveOptions(out m_SavePassword, out m_ReusePassword);
        }

        public SetPasswordDialog(DeviceAction deviceAction, ushort remotePassword, ushort userLevelPassword, ushort advancedLevelPassword)
            : this(deviceAction)
        {
            m_RemotePassword = AddTextBox("Remote password", true);
            m_RemotePassword.Text = remotePassword.ToString();
            m_UserLevelPassword = AddTextBox("User level password", true);
            m_UserLevelPassword.Text = userLevelPassword.ToString();
            m_AdvancedLevelPassword = AddTextBox("Advanced level password", true);
            m_AdvancedLevelPassword.Text = advancedLevelPassword.ToString();
            AddSaveOptions(out m_SavePassword, out m_ReusePassword);
        }

        /// <summary>
        /// PAC1600: one general password, or user and advanced level display passwords.
        /// </summary>
        public SetPasswordDialog(DeviceAction deviceAction, bool twoLevelDisplayPassword, ushort firstPassword, ushort secondPassword)
            : this(deviceAction)
        {
            m_EmptyIsZero = true;
            if (twoLevelDisplayPassword)
            {
                m_UserLevelPassword = AddTextBox("User level password", true);
                m_UserLevelPassword.Text = firstPassword.ToString();
                m_AdvancedLevelPassword = AddTextBox("Advanced level password", true);
                m_AdvancedLevelPassword.Text = secondPassword.ToString();
            }
            else
            {
                m_RemotePassword = AddTextBox("Password", true);
                m_RemotePassword.Text = firstPassword.ToString();
            }
            AddSaveOptions(out m_SavePassword, out m_ReusePassword);
        }

        private SetPasswordDialog(DeviceAction deviceAction)
        {
            Text = deviceAction != null && deviceAction.Device != null ? deviceAction.Device.Text : string.Empty;
            OkButton.DialogResult = DialogResult.None;
            OkButton.Click += (sender, e) => ValidatePasswords();
        }

        /// <summary>
        /// OK is enabled while every password is one the callers take, as the fields change.
        /// </summary>
        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            Passwords.ForEach(x => x.TextChanged += (sender, args) => OkButton.Enabled = Passwords.All(IsPassword));
            OkButton.Enabled = Passwords.All(IsPassword);
        }

        /// <summary>
        /// A new password typed differently in the confirmation is told and both are typed again.
        /// </summary>
        private void ValidatePasswords()
        {
            if (!Passwords.All(IsPassword))
            {
                return;
            }
            if (m_ConfirmPassword != null && m_NewPassword.Text != m_ConfirmPassword.Text)
            {
                m_NewPassword.Text = m_ConfirmPassword.Text = string.Empty;
                FeedbackHandler.Show(Resource.ErrorMsgNewPasswordDoNotMatch_CAT_MESSAGE, "", PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK, default(DialogId), null);
                m_NewPassword.Focus();
                return;
            }
            DialogResult = DialogResult.OK;
        }

        private TextBox[] Passwords
        {
            get { return new[] { m_OldPassword, m_NewPassword, m_ConfirmPassword, m_RemotePassword, m_UserLevelPassword, m_AdvancedLevelPassword }.Where(x => x != null).ToArray(); }
        }

        private bool IsPassword(TextBox textBox)
        {
            ushort password;
            return ushort.TryParse(textBox.Text, out password) || m_EmptyIsZero && textBox.Text.Length == 0;
        }

        public string OldPassword
        {
            get { return Read(m_OldPassword); }
        }

        public string NewPassword
        {
            get { return Read(m_NewPassword); }
        }

        public string RemotePassword
        {
            get { return Read(m_RemotePassword); }
        }

        public string UserLevelPassword
        {
            get { return Read(m_UserLevelPassword); }
        }

        public string AdvancedLevelPassword
        {
            get { return Read(m_AdvancedLevelPassword); }
        }

        public bool SavePassword
        {
            get { return m_SavePassword.Checked; }
        }

        public bool ReusePassword
        {
            get { return m_ReusePassword.Checked; }
        }

        private static string Read(TextBox textBox)
        {
            return textBox != null ? textBox.Text : string.Empty;
        }

        private void AddSaveOptions(out CheckBox savePassword, out CheckBox reusePassword)
        {
            savePassword = AddRow(new CheckBox { Text = "Save password", AutoSize = true });
            reusePassword = AddRow(new CheckBox { Text = "Use password for all devices of the project", AutoSize = true });
        }
    }
}
