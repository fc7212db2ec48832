using System.Drawing;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Controls.Cockpits
{
    /// <summary>
    /// Draws the selection frame with its resize pads around the selected display control.
    /// </summary>
    public class SelectorFrame : UserControl
    {
        private Rectangle m_Frame;

        public Control Desinger { get; set; }

        public DisplayControl SelectedDisplayControl { get; set; }

        public bool MouseIsDown { get; set; }

        public bool ShowFrame { get; set; }

        public bool ShowPads { get; set; }

        public Rectangle Frame
        {
            get { return m_Frame; }
            set
            {
                m_Frame = value;
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (ShowFrame)
            {
                e.Graphics.DrawRectangle(Pens.Black, m_Frame);
            }
            if (!ShowPads)
            {
                return;
            }
            // Pads in SelectorPadTypes order: NorthWest, West, SouthWest, South, SouthEast, East, NorthEast, North.
            Point[] hotspots =
            {
                new Point(m_Frame.Left, m_Frame.Top), new Point(m_Frame.Left, m_Frame.Top + m_Frame.Height / 2), new Point(m_Frame.Left, m_Frame.Bottom),
                new Point(m_Frame.Left + m_Frame.Width / 2, m_Frame.Bottom), new Point(m_Frame.Right, m_Frame.Bottom), new Point(m_Frame.Right, m_Frame.Top + m_Frame.Height / 2),
                new Point(m_Frame.Right, m_Frame.Top), new Point(m_Frame.Left + m_Frame.Width / 2, m_Frame.Top)
            };
            for (int i = 0; i < hotspots.Length; i++)
            {
                var pad = new SelectorPad((SelectorPadTypes)i, Cursors.SizeAll, Cursors.SizeAll) { Hotspot = hotspots[i] };
                e.Graphics.FillRectangle(Brushes.White, pad.Frame);
                e.Graphics.DrawRectangle(Pens.Black, pad.Frame);
            }
        }
    }
}
