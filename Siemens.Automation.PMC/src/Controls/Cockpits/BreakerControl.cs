using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Siemens.Automation.PMC.Controls.Cockpits.BreakerStatus;

namespace Siemens.Automation.PMC.Controls.Cockpits
{
    /// <summary>
    /// Draws a circuit breaker in the state given by DisplayStatus: the contact closed or open, red
    /// when tripped, greyed while the state is unknown, drawn apart from its terminals when the
    /// breaker is disconnected, and the status text beneath it.
    /// </summary>
    public class BreakerControl : UserControl, IPaintable
    {
        private CBStatus m_DisplayStatus = CBStatus.StatusEmpty;
        private string m_DisplayStatusText = string.Empty;
        private bool m_DisplayStatusTextVisible = true;

        public BreakerControl()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
        }

        public CBStatus DisplayStatus
        {
            get { return m_DisplayStatus; }
            set { m_DisplayStatus = value; Invalidate(); }
        }

        public string DisplayStatusText
        {
            get { return m_DisplayStatusText; }
            set { m_DisplayStatusText = value ?? string.Empty; Invalidate(); }
        }

        public bool DisplayStatusTextVisible
        {
            get { return m_DisplayStatusTextVisible; }
            set { m_DisplayStatusTextVisible = value; Invalidate(); }
        }

        /// <summary>
        /// Fills the background with BackColor; otherwise the parent shows through.
        /// </summary>
        public bool UseBackColor { get; set; }

        public void Painting(PaintEventArgs e)
        {
            Draw(e.Graphics);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Draw(e.Graphics);
        }

        private void Draw(Graphics g)
        {
            if (UseBackColor)
            {
                using (var back = new SolidBrush(BackColor))
                {
                    g.FillRectangle(back, ClientRectangle);
                }
            }
            g.SmoothingMode = SmoothingMode.AntiAlias;
            int textHeight = m_DisplayStatusTextVisible ? Font.Height + 4 : 0;
            int height = ClientSize.Height - textHeight;
            int x = ClientSize.Width / 2;
            int top = height / 6;
            int bottom = height - height / 6;
            int contact = height / 3;
            bool tripped = (m_DisplayStatus & CBStatus.StatusTripped) == CBStatus.StatusTripped;
            bool closed = (m_DisplayStatus & CBStatus.StatusClosed) == CBStatus.StatusClosed;
            bool known = (m_DisplayStatus & (CBStatus.StatusClosed | CBStatus.StatusOpened | CBStatus.StatusTripped)) != CBStatus.StatusEmpty;
            bool disconnected = (m_DisplayStatus & CBStatus.PositionDisconnected) == CBStatus.PositionDisconnected;
            Color color = !known ? Color.Gray : tripped ? Color.Red : closed ? Color.Green : Color.Black;
            using (var pen = new Pen(color, 3))
            {
                int gap = disconnected ? 6 : 0;
                g.DrawLine(pen, x, top - gap, x, top + contact / 2 - gap);
                g.DrawLine(pen, x, bottom - contact / 2 + gap, x, bottom + gap);
                if (closed && !tripped)
                {
                    g.DrawLine(pen, x, top + contact / 2, x, bottom - contact / 2);
                }
                else
                {
                    g.DrawLine(pen, x, bottom - contact / 2, x - contact / 2, top + contact / 2);
                }
            }
            if (m_DisplayStatusTextVisible)
            {
                TextRenderer.DrawText(g, m_DisplayStatusText, Font, new Rectangle(0, height, ClientSize.Width, textHeight), ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            }
        }
    }
}
