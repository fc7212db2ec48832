using System;
using System.Drawing;
using System.Windows.Forms;
using Siemens.Automation.PMC.Business.Devices;

namespace Siemens.Automation.PMC.Controls.Cockpits.BreakerStatus
{
    /// <summary>
    /// Bar of the breaker current against its limit (green up to 90 %, yellow up to 100 %, red
    /// above), with the phase, the values and, by display mode, the time-to-trip bar.
    /// </summary>
    public class BreakerCurrentBarControl : Control, IPaintable
    {
        private CBStatusValue m_CBStatusValue;

        public BreakerCurrentBarControl()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
        }

        public CBStatusValue CBStatusValue
        {
            get { return m_CBStatusValue; }
            set { m_CBStatusValue = value; Invalidate(); }
        }

        public void Painting(PaintEventArgs e)
        {
            CBStatusValue value = m_CBStatusValue;
            if (value == null)
            {
                return;
            }
            Graphics g = e.Graphics;
            int lineHeight = Font.Height + 4;
            var bar = new Rectangle(10, 10 + 2 * lineHeight, Math.Max(Width - 20, 1), lineHeight * 2);
            bool currentValid = value.CurrentQuality == DataTransfer.ValidData;
            TextRenderer.DrawText(g, value.CurrentDescription + " " + value.PhaseValue, Font, new Point(10, 10), ForeColor);
            TextRenderer.DrawText(g, currentValid ? value.CurrentValue + " " + value.CurrentUnit : "---", Font, new Point(10, 10 + lineHeight), ForeColor);
            g.DrawRectangle(Pens.Gray, bar);
            if (currentValid && value.LimitEnabled && value.LimitValue > 0)
            {
                double ratio = (double)value.CurrentValue / value.LimitValue;
                Color color = ratio > 1.0 ? Color.Red : ratio > 0.9 ? Color.Yellow : Color.Green;
                using (Brush brush = new SolidBrush(color))
                {
                    g.FillRectangle(brush, bar.X + 1, bar.Y + 1, (int)((bar.Width - 1) * Math.Min(ratio, 1.0)), bar.Height - 1);
                }
            }
            int y = bar.Bottom + 4;
            if (value.LimitEnabled)
            {
                TextRenderer.DrawText(g, value.LimitDescription + " " + (value.LimitQuality == DataTransfer.ValidData ? value.LimitValue + " " + value.LimitUnit : "---"), Font, new Point(10, y), ForeColor);
                y += lineHeight;
            }
            if (value.DisplayMode == CBStatusCurrentBar.ShowCurrentAndTimeBar && value.TimeToTrip100Percent > 0)
            {
                var timeBar = new Rectangle(10, y, bar.Width, lineHeight);
                g.DrawRectangle(Pens.Gray, timeBar);
                g.FillRectangle(Brushes.Red, timeBar.X + 1, timeBar.Y + 1, (int)((timeBar.Width - 1) * Math.Min(value.TimeToTripActPercent / value.TimeToTrip100Percent, 1.0f)), timeBar.Height - 1);
                y += lineHeight + 4;
            }
            if (value.DisplayMode != CBStatusCurrentBar.ShowJustCurrentBar)
            {
                TextRenderer.DrawText(g, value.TimeToTripDescription + " " + value.TimeToTripValue + " " + value.TimeToTripUnit, Font, new Point(10, y), ForeColor);
                y += lineHeight;
            }
            TextRenderer.DrawText(g, value.TripText, Font, new Point(10, y), ForeColor);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Painting(e);
            base.OnPaint(e);
        }
    }
}
