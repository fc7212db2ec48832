/*
 * Collects an old password, a new password and its confirmation, and returns the first two to the
 * caller through read-only properties. Each of the three boxes' TextChanged handlers runs the same
 * check, so OK is enabled only while all three boxes hold text. Clicking OK closes the dialog with
 * DialogResult.OK only when the new and confirmation entries match; otherwise it resets them and
 * shows an error.
 */
using Siemens.Automation.PMC.Properties;
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Powerconfig.Base.Strategies
{
    public partial class SetPasswordDialog : Form
    {
        #region Constructor

        public SetPasswordDialog()
        {
            InitializeComponent();
            // Moves focus to the control after the old-password box in tab order, wrapping past
            // the last control.
            SelectNextControl(oldPwd_txtBox, true, true, true, true);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Returns the box's text as typed; callers read it after the dialog closes with OK.
        /// </summary>
        public string OldPassword
        {
            get { return oldPwd_txtBox.Text; }
        }

        public string NewPassword
        {
            get { return newPwd_txtBox.Text; }
        }

        #endregion

        #region EventHandler

        private void ok_Btn_Click(object sender, EventArgs e)
        {
            // The comparison is exact and case-sensitive: "Abc" against "abc" counts as a
            // mismatch.
            if (newPwd_txtBox.Text != confirmPwd_txtBox.Text)
            {
                // New password has to be retyped.
                newPwd_txtBox.Text = string.Empty;
                // Clearing these boxes fires their TextChanged handlers, which disable OK until
                // both are filled again.
                confirmPwd_txtBox.Text = string.Empty;
                pwdNotConfirmedErrorPrvd.SetError(confirmPwd_txtBox, Resources.ConfirmPasswordFailed);
                newPwd_txtBox.Focus();
            }
            else
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void cancel_Btn_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void confirmPwd_txtBox_TextChanged(object sender, EventArgs e)
        {
            // Recomputed on every edit, so emptying any one box disables OK again.
            if (newPwd_txtBox.Text != string.Empty && confirmPwd_txtBox.Text != string.Empty && oldPwd_txtBox.Text != string.Empty)
            {
                ok_Btn.Enabled = true;
            }
            else
            {
                ok_Btn.Enabled = false;
            }
        }

        private void newPwd_txtBox_TextChanged(object sender, EventArgs e)
        {
            if (confirmPwd_txtBox.Text != string.Empty && newPwd_txtBox.Text != string.Empty && oldPwd_txtBox.Text != string.Empty)
            {
                ok_Btn.Enabled = true;
            }
            else
            {
                ok_Btn.Enabled = false;
            }
        }

        private void oldPwd_txtBox_Click(object sender, EventArgs e)
        {
            // On an empty box, this puts the caret at position 0 instead of wherever the click
            // landed.
            if (((MaskedTextBox)sender).Text == string.Empty)
            {
                ((MaskedTextBox)sender).Select(0, 0);
            }
        }

        private void oldPwd_txtBox_TextChanged(object sender, EventArgs e)
        {
            if (confirmPwd_txtBox.Text != string.Empty && newPwd_txtBox.Text != string.Empty && oldPwd_txtBox.Text != string.Empty)
            {
                ok_Btn.Enabled = true;
            }
            else
            {
                ok_Btn.Enabled = false;
            }
        }

        #endregion

    }
}
