// Written from its caller (MainForm.GetLogFile): picks one of the server's log files.
using System;
using System.Collections;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench
{
	/// <summary>
	/// Shows a list of files; Selection is -1 when the dialog is left without a choice.
	/// </summary>
	public class frmChooseFile : System.Windows.Forms.Form
	{
		private ListBox listFiles = new ListBox();
		private int selection = -1;
		private string selectedString = string.Empty;

		public frmChooseFile()
		{
			this.Text = "Log files";
			this.StartPosition = FormStartPosition.CenterParent;
			this.ClientSize = new System.Drawing.Size(300, 240);
			listFiles.Dock = DockStyle.Fill;
			listFiles.DoubleClick += new EventHandler(listFiles_DoubleClick);
			this.Controls.Add(listFiles);
		}

		public void FillList(ArrayList files)
		{
			listFiles.Items.Clear();
			foreach (object file in files)
				listFiles.Items.Add(file);
			selection = -1;
			selectedString = string.Empty;
		}

		private void listFiles_DoubleClick(object sender, EventArgs e)
		{
			selection = listFiles.SelectedIndex;
			if (selection >= 0)
				selectedString = listFiles.SelectedItem.ToString();
			this.Close();
		}

		public int Selection
		{
			get { return selection; }
		}

		public string SelectedString
		{
			get { return selectedString; }
		}
	}
}
