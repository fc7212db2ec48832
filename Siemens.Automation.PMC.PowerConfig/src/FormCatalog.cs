using System.Drawing;
using System.Windows.Forms;
using Siemens.Automation.PMC.Business.Commands;

namespace Siemens.Automation.PMC.PowerConfig
{
	/// <summary>
	/// A small window beside a library entry showing its catalogue link; a click on the link opens
	/// it in the browser, leaving the window closes it.
	/// </summary>
	internal class FormCatalog : Form
	{
		private readonly LinkLabel m_LinkLabel;

		internal FormCatalog()
		{
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			StartPosition = FormStartPosition.Manual;
			ShowInTaskbar = false;
			AutoSize = true;
			AutoSizeMode = AutoSizeMode.GrowAndShrink;
			Padding = new Padding(8);

			m_LinkLabel = new LinkLabel { AutoSize = true, Location = new Point(8, 8) };
			m_LinkLabel.LinkClicked += (s, e) =>
			{
				CommandProcessor.Instance.Do(new CommandOpenLink(Url));
				Close();
			};
			Controls.Add(m_LinkLabel);
			Deactivate += (s, e) => Close();
		}

		internal string Url
		{
			get { return m_LinkLabel.Text; }
			set { m_LinkLabel.Text = value; }
		}
	}
}
