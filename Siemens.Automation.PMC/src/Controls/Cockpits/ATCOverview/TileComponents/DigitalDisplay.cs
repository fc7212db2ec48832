using System;
using System.Drawing;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.TileComponents
{
    /// <summary>
    /// Value text with its unit behind it, as the tiles show a measured value.
    /// </summary>
    public class DigitalDisplay : Label, IDigitalDisplay
    {
        private string m_ValueCaption = "---";

        private string m_UnitCaption = string.Empty;

        public DigitalDisplay()
        {
            AutoSize = true;
            Font = new Font(FontFamily.GenericMonospace, 9f);
            Text = m_ValueCaption;
        }

        public String ValueCaption
        {
            get { return m_ValueCaption; }
            set
            {
                m_ValueCaption = value;
                ShowCaption();
            }
        }

        public String UnitCaption
        {
            get { return m_UnitCaption; }
            set
            {
                m_UnitCaption = value;
                ShowCaption();
            }
        }

        private void ShowCaption()
        {
            // Channel updates arrive on the polling thread.
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(ShowCaption));
                return;
            }
            Text = string.IsNullOrEmpty(m_UnitCaption) ? m_ValueCaption : m_ValueCaption + " " + m_UnitCaption;
        }
    }
}
