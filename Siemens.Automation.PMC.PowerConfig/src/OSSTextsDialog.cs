using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.PowerConfig
{
	/// <summary>
	/// Lists the third-party libraries loaded by the program with their version and copyright.
	/// </summary>
	internal class OSSTextsDialog : Form
	{
		internal OSSTextsDialog()
		{
			Text = "Open source software";
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(560, 400);

			var textBox = new TextBox
			{
				Multiline = true,
				ReadOnly = true,
				ScrollBars = ScrollBars.Both,
				WordWrap = false,
				Dock = DockStyle.Fill,
				Text = GetTexts()
			};
			Controls.Add(textBox);
		}

		internal static string GetTexts()
		{
			var text = new StringBuilder();
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies()
				.Where(x => !x.IsDynamic && !x.GlobalAssemblyCache)
				.Where(x => !x.GetName().Name.StartsWith("Siemens.", StringComparison.Ordinal))
				.OrderBy(x => x.GetName().Name))
			{
				string location = assembly.Location;
				string version = File.Exists(location) ? FileVersionInfo.GetVersionInfo(location).FileVersion : assembly.GetName().Version.ToString();
				var copyright = assembly.GetCustomAttribute<AssemblyCopyrightAttribute>();
				text.AppendLine(assembly.GetName().Name + " " + version);
				if (copyright != null)
				{
					text.AppendLine("  " + copyright.Copyright);
				}
			}
			return text.ToString();
		}
	}
}
