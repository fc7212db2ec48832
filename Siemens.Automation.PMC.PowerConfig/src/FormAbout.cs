using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.PowerConfig
{
	/// <summary>
	/// The splash screen shown while the main window starts (closed by CloseIt once it is shown)
	/// and, from the Help menu, the About box (closed by a click).
	/// </summary>
	internal class FormAbout : Form
	{
		private static FormAbout s_Splash;

		private FormAbout(bool isAbout)
		{
			FormBorderStyle = FormBorderStyle.FixedSingle;
			ControlBox = false;
			ShowInTaskbar = !isAbout;
			StartPosition = FormStartPosition.CenterScreen;
			ClientSize = new Size(400, 160);
			BackColor = Color.White;

			Assembly assembly = Assembly.GetExecutingAssembly();
			var copyright = assembly.GetCustomAttribute<AssemblyCopyrightAttribute>();
			var label = new Label
			{
				Dock = DockStyle.Fill,
				TextAlign = ContentAlignment.MiddleCenter,
				Font = new Font(Font.FontFamily, 11f),
				Text = Application.ProductName + "\n" + PowerManagement.GetCurrentDisplayVersion(true) +
					(copyright != null ? "\n\n" + copyright.Copyright : "")
			};
			Controls.Add(label);

			if (isAbout)
			{
				label.Click += (s, e) => Close();
				Click += (s, e) => Close();
				KeyPreview = true;
				KeyDown += (s, e) => Close();
			}
		}

		/// <summary>
		/// isAbout: the About box, modal until clicked; otherwise the start splash, left open.
		/// </summary>
		internal static void SplashScreen(bool isAbout)
		{
			if (isAbout)
			{
				using (var form = new FormAbout(true))
				{
					form.ShowDialog();
				}
				return;
			}

			CloseIt();
			s_Splash = new FormAbout(false) { TopMost = true };
			s_Splash.Show();
			s_Splash.Refresh();
		}

		internal static void CloseIt()
		{
			if (s_Splash != null)
			{
				s_Splash.Close();
				s_Splash.Dispose();
				s_Splash = null;
			}
		}
	}
}
