/*
 * Panel that draws its own solid border of a set color and width around the whole window,
 * non-client edge included, on each paint while its border style is FixedSingle. The color and
 * width properties only store values that the paint handler reads.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Siemens.Automation.PMC.Controls
{
    internal class SiemensPanel : Panel
    {
        /// <summary>
        /// Default border color, used until BorderColor is set.
        /// </summary>
        private static readonly Color PanelOuterBorder = Color.FromArgb(125, 151, 176);

        [DllImport("user32.dll")]
        private static extern IntPtr GetWindowDC(IntPtr hwnd);
        [DllImport("user32.dll")]
        private static extern Int32 ReleaseDC(IntPtr hwnd, IntPtr hdc);

        private Color m_BorderColor = PanelOuterBorder;
        private int m_BorderWidth = 1;

        public SiemensPanel()
        {
            SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, false);
            // Repaints on resize so the border follows the new Width and Height.
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            BorderStyle = BorderStyle.FixedSingle;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Any other border style leaves the border to the base panel.
            if (BorderStyle != BorderStyle.FixedSingle)
            {
                return;
            }
            // A window DC covers the whole window, including the non-client area, so a rectangle
            // from 0,0 of Width by Height reaches the outer edge.
            IntPtr hdc = GetWindowDC(Handle);
            using (Graphics g = Graphics.FromHdc(hdc))
            {
                ControlPaint.DrawBorder(g, 
                    new Rectangle(0, 0, Width, Height),
                    m_BorderColor, m_BorderWidth, ButtonBorderStyle.Solid,
                    m_BorderColor, m_BorderWidth, ButtonBorderStyle.Solid,
                    m_BorderColor, m_BorderWidth, ButtonBorderStyle.Solid,
                    m_BorderColor, m_BorderWidth, ButtonBorderStyle.Solid
                    );
            }
            // Called after the Graphics is disposed, since each GetWindowDC needs a matching
            // ReleaseDC.
            ReleaseDC(Handle, hdc);
        }

        public int BorderWidth
        {
            get
            {
                return m_BorderWidth;
            }
            set
            {
                // The value is only stored, so the new width shows at the next paint.
                m_BorderWidth = value;
            }
        }

        public Color BorderColor
        {
            get
            {
                return m_BorderColor;
            }
            set
            {
                m_BorderColor = value;
            }
        }

        [Category("Misc"), Description("Name of Developer")]
        public string Author
        {
            get
            {
                return "Alex Example";
            }
        }
    }
}
