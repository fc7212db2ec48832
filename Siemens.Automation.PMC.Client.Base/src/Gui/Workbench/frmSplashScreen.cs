// Written from its callers (MainForm constructor: shown while the workbench starts; cmdAbout: shown as a dialog).
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench
{
	/// <summary>
	/// Splash and about window naming the program and its version; a click closes it.
	/// </summary>
	public class frmSplashScreen : System.Windows.Forms.Form
	{
		public frmSplashScreen()
		{
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.ControlBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.ClientSize = new Size(360, 120);
			Label label = new Label();
			label.Dock = DockStyle.Fill;
			label.TextAlign = ContentAlignment.MiddleCenter;
			Assembly entry = Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly();
			label.Text = entry.GetName().Name + Environment.NewLine + entry.GetName().Version;
			label.Click += delegate { this.Close(); };
			this.Controls.Add(label);
		}
	}
}
