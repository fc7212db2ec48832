// Written from its callers (MainForm connect/upload/download, ServerConnectorManager): the dialog asking for the server
// address, port, user and password before a connection is made.
using System;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench
{
	/// <summary>
	/// Login dialog of the server connection.
	/// </summary>
	public class frmDownload : System.Windows.Forms.Form
	{
		private TextBox txtAddress = new TextBox();
		private NumericUpDown numPort = new NumericUpDown();
		private TextBox txtUser = new TextBox();
		private TextBox txtPassword = new TextBox();

		public frmDownload()
		{
			this.Text = "Server";
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.StartPosition = FormStartPosition.CenterParent;
			this.ClientSize = new System.Drawing.Size(300, 160);
			numPort.Maximum = 65535;
			txtPassword.UseSystemPasswordChar = true;
			AddRow("Address", txtAddress, 0);
			AddRow("Port", numPort, 1);
			AddRow("User", txtUser, 2);
			AddRow("Password", txtPassword, 3);
			Button ok = new Button();
			ok.Text = "OK";
			ok.DialogResult = DialogResult.OK;
			ok.SetBounds(130, 128, 75, 23);
			Button cancel = new Button();
			cancel.Text = "Cancel";
			cancel.DialogResult = DialogResult.Cancel;
			cancel.SetBounds(215, 128, 75, 23);
			this.Controls.Add(ok);
			this.Controls.Add(cancel);
			this.AcceptButton = ok;
			this.CancelButton = cancel;
		}

		private void AddRow(string text, Control control, int row)
		{
			Label label = new Label();
			label.Text = text;
			label.SetBounds(10, 12 + row * 28, 80, 20);
			control.SetBounds(100, 10 + row * 28, 190, 20);
			this.Controls.Add(label);
			this.Controls.Add(control);
		}

		public string Address
		{
			get { return txtAddress.Text; }
			set { txtAddress.Text = value; }
		}

		public int Port
		{
			get { return (int)numPort.Value; }
			set { numPort.Value = value; }
		}

		public string UserName
		{
			get { return txtUser.Text; }
			set { txtUser.Text = value; }
		}

		public string Password
		{
			get { return txtPassword.Text; }
			set { txtPassword.Text = value; }
		}
	}
}
