// Written from its caller (AdminPanelPresenter's import-archive command): asks for the archive to import.
using System;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench.Dialogs
{
	/// <summary>
	/// Lets the user choose an archive file, starting in the configured archive path.
	/// </summary>
	public class frmImportArchive : System.Windows.Forms.Form
	{
		private TextBox txtPath = new TextBox();
		private string archivePath;

		public frmImportArchive(string archivePath)
		{
			this.archivePath = archivePath;
			this.Text = "Import archive";
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.StartPosition = FormStartPosition.CenterParent;
			this.ClientSize = new System.Drawing.Size(400, 70);
			txtPath.SetBounds(10, 10, 300, 20);
			Button browse = new Button();
			browse.Text = "...";
			browse.SetBounds(315, 9, 75, 23);
			browse.Click += new EventHandler(browse_Click);
			Button ok = new Button();
			ok.Text = "OK";
			ok.DialogResult = DialogResult.OK;
			ok.SetBounds(235, 40, 75, 23);
			Button cancel = new Button();
			cancel.Text = "Cancel";
			cancel.DialogResult = DialogResult.Cancel;
			cancel.SetBounds(315, 40, 75, 23);
			this.Controls.AddRange(new Control[] { txtPath, browse, ok, cancel });
			this.AcceptButton = ok;
			this.CancelButton = cancel;
		}

		private void browse_Click(object sender, EventArgs e)
		{
			using (OpenFileDialog ofd = new OpenFileDialog())
			{
				ofd.InitialDirectory = archivePath;
				if (ofd.ShowDialog(this) == DialogResult.OK)
				{
					txtPath.Text = ofd.FileName;
				}
			}
		}

		public string PathToArchive
		{
			get { return txtPath.Text; }
		}
	}
}
