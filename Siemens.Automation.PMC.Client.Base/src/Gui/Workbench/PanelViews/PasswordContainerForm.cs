// Written from its caller (PasswordContainerEditor): asks for a user's new password and hands it back encrypted as
// User.Password stores it.
using System;
using System.Windows.Forms;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.DOM.Common.Entities.UserManagement;
using Siemens.Automation.PMC.Base.Util;

namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews
{
	/// <summary>
	/// Password dialog. The old password is asked for when users change their own password.
	/// </summary>
	public class PasswordContainerForm : System.Windows.Forms.Form
	{
		private TextBox txtOld = new TextBox();
		private TextBox txtNew = new TextBox();
		private TextBox txtConfirm = new TextBox();
		private User loginUser;
		private User user;
		private string oldPassword;
		private string encryptedPassword;

		public PasswordContainerForm()
		{
			this.Text = "Password";
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.StartPosition = FormStartPosition.CenterParent;
			this.ClientSize = new System.Drawing.Size(300, 130);
			AddRow("Old password", txtOld, 0);
			AddRow("New password", txtNew, 1);
			AddRow("Confirm", txtConfirm, 2);
			Button ok = new Button();
			ok.Text = "OK";
			ok.SetBounds(130, 98, 75, 23);
			ok.Click += new EventHandler(ok_Click);
			Button cancel = new Button();
			cancel.Text = "Cancel";
			cancel.DialogResult = DialogResult.Cancel;
			cancel.SetBounds(215, 98, 75, 23);
			this.Controls.Add(ok);
			this.Controls.Add(cancel);
			this.AcceptButton = ok;
			this.CancelButton = cancel;
		}

		private void AddRow(string text, TextBox box, int row)
		{
			Label label = new Label();
			label.Text = text;
			label.SetBounds(10, 12 + row * 28, 90, 20);
			box.SetBounds(110, 10 + row * 28, 180, 20);
			box.UseSystemPasswordChar = true;
			this.Controls.Add(label);
			this.Controls.Add(box);
		}

		public User LoginUser
		{
			get { return loginUser; }
			set { loginUser = value; }
		}

		public User User
		{
			get { return user; }
			set
			{
				user = value;
				txtOld.Enabled = (user == loginUser);
			}
		}

		public string OldPassword
		{
			get { return oldPassword; }
			set { oldPassword = value; }
		}

		public string EncryptedPassword
		{
			get { return encryptedPassword; }
		}

		private void ok_Click(object sender, EventArgs e)
		{
			if (txtOld.Enabled && Encryption.EncryptString(txtOld.Text, CryptoServiceProviderEnum.Md5) != oldPassword)
			{
				MessageBox.Show(this, "The old password is wrong.", this.Text);
				return;
			}
			if (txtNew.Text != txtConfirm.Text)
			{
				MessageBox.Show(this, "The passwords differ.", this.Text);
				return;
			}
			if (!User.CheckPassword(txtNew.Text))
			{
				MessageBox.Show(this, "Passwords must contain at least 7 characters.", this.Text);
				return;
			}
			encryptedPassword = Encryption.EncryptString(txtNew.Text, CryptoServiceProviderEnum.Md5);
			this.DialogResult = DialogResult.OK;
		}
	}
}
