// Written from its caller (DeviceActionStrategy.Prepare): asks for the device password of an action; Yes confirms.
using System;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Powerconfig.Base.Strategies
{
    public class PasswordDialog : Form
    {
        private TextBox txtPassword = new TextBox();

        public PasswordDialog()
        {
            this.Text = "Password";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new System.Drawing.Size(260, 70);
            txtPassword.UseSystemPasswordChar = true;
            txtPassword.SetBounds(10, 10, 240, 20);
            Button ok = new Button();
            ok.Text = "OK";
            ok.DialogResult = DialogResult.Yes;
            ok.SetBounds(95, 40, 75, 23);
            Button cancel = new Button();
            cancel.Text = "Cancel";
            cancel.DialogResult = DialogResult.Cancel;
            cancel.SetBounds(175, 40, 75, 23);
            this.Controls.AddRange(new Control[] { txtPassword, ok, cancel });
            this.AcceptButton = ok;
            this.CancelButton = cancel;
        }

        public string Password
        {
            get { return txtPassword.Text; }
        }
    }
}
