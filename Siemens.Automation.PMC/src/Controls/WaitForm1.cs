using System.Drawing;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Controls
{
    /// <summary>
    /// The wait form BaseWaitForm's splash screen manager shows: its caption and a running bar.
    /// </summary>
    public class WaitForm1 : Form
    {
        private readonly Label m_Caption = new Label { Dock = DockStyle.Top, Height = 24, TextAlign = ContentAlignment.MiddleCenter };

        public WaitForm1()
        {
            FormBorderStyle = FormBorderStyle.FixedSingle;
            ControlBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(246, 56);
            Controls.Add(new ProgressBar { Dock = DockStyle.Bottom, Style = ProgressBarStyle.Marquee, Height = 20 });
            Controls.Add(m_Caption);
            TextChanged += (s, e) => m_Caption.Text = Text;
        }
    }
}
