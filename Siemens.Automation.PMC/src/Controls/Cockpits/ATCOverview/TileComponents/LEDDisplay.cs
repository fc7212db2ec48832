using System.Drawing;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.TileComponents
{
    /// <summary>
    /// Round lamp with a caption; its colour is the state the channel update sets.
    /// </summary>
    public class LEDDisplay : Control, ILEDDisplay
    {
        private Color m_LedColor = Color.White;

        public LEDDisplay()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint, true);
            Size = new Size(120, 18);
        }

        public Color LedColor
        {
            get { return m_LedColor; }
            set
            {
                m_LedColor = value;
                if (IsHandleCreated)
                {
                    Invalidate();
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int diameter = Height - 4;
            using (var brush = new SolidBrush(m_LedColor))
            {
                e.Graphics.FillEllipse(brush, 1, 1, diameter, diameter);
            }
            e.Graphics.DrawEllipse(Pens.Gray, 1, 1, diameter, diameter);
            TextRenderer.DrawText(e.Graphics, Text, Font, new Point(diameter + 6, 1), ForeColor);
        }
    }
}
