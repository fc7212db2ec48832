using System.Windows.Forms;

namespace Siemens.Automation.PMC.Controls
{
    /// <summary>
    /// Lets the user pick tariff 1 or tariff 2 of a PAC1600; the action writes the choice.
    /// </summary>
    public class TariffSwitchPAC1600Dialog : SimpleDialog
    {
        private readonly RadioButton m_Tariff1;
        private readonly RadioButton m_Tariff2;

        public TariffSwitchPAC1600Dialog()
        {
            Text = "Tariff";
            m_Tariff1 = AddRow(new RadioButton { Text = "Tariff 1", AutoSize = true, Checked = true });
            m_Tariff2 = AddRow(new RadioButton { Text = "Tariff 2", AutoSize = true });
        }

        public bool Tariff1
        {
            get { return m_Tariff1.Checked; }
        }

        public bool Tariff2
        {
            get { return m_Tariff2.Checked; }
        }
    }
}
