using System.Drawing;
using System.Windows.Forms;
using Siemens.Automation.PMC.S7DosApi;

namespace Siemens.Automation.PMC.PowerConfig
{
	/// <summary>
	/// Picks the PROFIBUS access point the program uses; OK makes the chosen one the default.
	/// </summary>
	internal class ProfibusSettings : Form
	{
		private readonly ComboBox m_ComboBoxAccessPoint;

		internal ProfibusSettings()
		{
			Text = "PROFIBUS";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = false;
			MaximizeBox = false;
			ClientSize = new Size(320, 90);

			m_ComboBoxAccessPoint = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(12, 12), Width = 296 };
			foreach (string accessPoint in S7PGPCInterface.GetAccessPoints())
			{
				m_ComboBoxAccessPoint.Items.Add(accessPoint);
			}
			m_ComboBoxAccessPoint.SelectedItem = S7PGPCInterface.GetCurrentAccessPoint();

			var buttonOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(152, 52) };
			var buttonCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(233, 52) };
			buttonOk.Click += (s, e) =>
			{
				if (m_ComboBoxAccessPoint.SelectedItem != null)
				{
					S7PGPCInterface.DefaultAccessPoint = (string)m_ComboBoxAccessPoint.SelectedItem;
				}
			};
			AcceptButton = buttonOk;
			CancelButton = buttonCancel;
			Controls.AddRange(new Control[] { m_ComboBoxAccessPoint, buttonOk, buttonCancel });
		}
	}
}
