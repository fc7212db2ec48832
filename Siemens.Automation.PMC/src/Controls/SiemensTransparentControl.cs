/*
 * Lets what lies behind it show through by not painting its own background: the constructor sets
 * the opaque and transparent-back-color styles, and CreateParams adds the transparent extended
 * window style. Changing Opacity asks the parent to repaint the covered area.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Controls
{
    public class SiemensTransparentControl : Control
    {
        private int m_Opacity = 100;

        public SiemensTransparentControl()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.Opaque, true);
            BackColor = Color.Transparent;
        }

        public int Opacity
        {
            get
            {
                // The getter clamps the stored value into 1..100 and writes it back, so a stored
                // 150 reads as 100 and 0 reads as 1.
                if (m_Opacity > 100)
                {
                    m_Opacity = 100;
                }
                else if (m_Opacity < 1)
                {
                    m_Opacity = 1;
                }
                return m_Opacity;
            }
            set
            {
                m_Opacity = value;
                if (Parent != null)
                {
                    // The parent repaints this control's bounds, children included, so what shows
                    // through is refreshed.
                    Parent.Invalidate(Bounds, true);
                }
            }
        }

        protected override CreateParams CreateParams
        {
            get
            {
                var parms = base.CreateParams;
                parms.ExStyle |= 0x00000020;    //Turn on WS_EX_TRANSPARENT
                parms.Style &= ~0x02000000;     //Turn off WS_CLIPCHILDREN
                return parms;
            }
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            Invalidate();
        }
    }
}
