// Written from its caller (ServerConnectorManager.ShowUserRigts): lists the rights of the logged-in user.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench
{
	/// <summary>
	/// Shows the names of the user's rights.
	/// </summary>
	public class UserRightsDlg : System.Windows.Forms.Form
	{
		public UserRightsDlg(List<string> rights)
		{
			this.Text = "User rights";
			this.StartPosition = FormStartPosition.CenterParent;
			this.ClientSize = new System.Drawing.Size(300, 240);
			ListBox list = new ListBox();
			list.Dock = DockStyle.Fill;
			foreach (string right in rights)
				list.Items.Add(right);
			this.Controls.Add(list);
		}
	}
}
