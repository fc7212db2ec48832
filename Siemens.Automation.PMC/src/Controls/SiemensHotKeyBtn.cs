#define Has_Accessibility

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Security.Permissions; 
 

namespace Siemens.Automation.PMC.Controls
{
    public class SiemensHotKeyBtn : PictureBox
    {
        static Color _btnHoverBg = Color.FromArgb(0xB6, 0xC4, 0xD3);
        static Color _btnHoverBorder = Color.FromArgb(0x7D, 0x97, 0xB0);
        static Color _btnPressedBg = Color.FromArgb(0x7D, 0x97, 0xB0);
        static Color _btnPressedBorder = Color.FromArgb(0x7D, 0x97, 0xB0);
        static Color _btnText = Color.FromArgb(0, 0, 0x7A);

        bool pressedDown = false;
        bool mouseOver = false;
        bool mouseDown = false;
        private Image m_DefaultImage;
        private Image m_HoverImage;
        private Image m_DownImage;


        public SiemensHotKeyBtn()
        {
            SetStyle(ControlStyles.Selectable, false);
            this.BackColor = Color.Transparent;
            this.Size = new Size(16, 16);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            if (this.Image != null)
            {
                base.OnPaint(e);
                return;
            }
            if (!this.Enabled)
            {
                if (this.DefaultImage != null)
                {
                    ControlPaint.DrawImageDisabled(g, this.DefaultImage, 0, 0, Color.Transparent);
                }
                return;
            }
            if (pressedDown || mouseDown)
            {
                using (SolidBrush brush = new SolidBrush(_btnPressedBg))
                {
                    g.FillRectangle(brush, this.ClientRectangle);
                }

                using (Pen pen = new Pen(_btnPressedBorder))
                {
                    Rectangle r = new Rectangle(0, 0, this.Width - 1, this.Height - 1);
                    g.DrawRectangle(pen, r);
                }

                if (DownImage != null)
                {
                    g.DrawImage(DownImage, this.ClientRectangle);
                }
                else if (DefaultImage != null)
                {
                    g.DrawImage(DefaultImage, this.ClientRectangle);
                }
            }
            else if (mouseOver)
            {

                using (SolidBrush brush = new SolidBrush(_btnHoverBg))
                {
                    g.FillRectangle(brush, this.ClientRectangle);
                }

                using (Pen pen = new Pen(_btnHoverBorder))
                {
                    Rectangle r = new Rectangle(0, 0, this.Width - 1, this.Height - 1);
                    g.DrawRectangle(pen, r);
                }

                if (HoverImage != null)
                {
                    g.DrawImage(HoverImage, this.ClientRectangle);
                }
                else if (DefaultImage != null)
                {
                    g.DrawImage(DefaultImage, this.ClientRectangle);
                }
            }
            else
            {
                if (DefaultImage != null)
                {
                    g.DrawImage(DefaultImage, this.ClientRectangle);
                }
            }


        }

        protected void InvalidateEx()
        {
            Refresh();
        }

        protected override void OnMouseDown(MouseEventArgs mevent)
        {
            mouseDown = true;
            base.OnMouseDown(mevent);
            InvalidateEx();
        }

        protected override void OnMouseUp(MouseEventArgs mevent)
        {
            mouseDown = false;
            base.OnMouseUp(mevent);
            InvalidateEx();
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            mouseOver = true;
            base.OnMouseEnter(e);
            InvalidateEx();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            mouseOver = false;
            base.OnMouseLeave(e);
            InvalidateEx();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space)
            {
                pressedDown = true;
            }
            base.OnKeyDown(e);
            InvalidateEx();
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            pressedDown = false;
            base.OnKeyUp(e);
            InvalidateEx();
        }

#if Has_Accessibility
        //
        // Accessibility
        //
        protected override AccessibleObject CreateAccessibilityInstance()
        {
            return new SiemensHotkeyBtnAccessibleObject(this);
        }
#endif	// #if Has_Accessibility

        public Image DefaultImage
        {
            get { return m_DefaultImage; }
            set
            {
                m_DefaultImage = value;
                Refresh();
            }
        }


        public Image HoverImage
        {
            get { return m_HoverImage; }
            set
            {
                m_HoverImage = value;
                Refresh();
            }
        }

        public Image DownImage
        {
            get { return m_DownImage; }
            set
            {
                m_DownImage = value;
                Refresh();
            }
        }

        public bool IsDown { get { return mouseDown; } }

        [Browsable(false)]
        public string Text { get; set; }

        [Browsable(false)]
        public int TabIndex { get; set; }

        [Browsable(false)]
        public bool TabStop { get; set; }


         [Category("Misc")]
        [Description("Name of Developer")]
        public string Author { get { return "Alex Example"; } }



        internal void PerformClick()
        {
            this.OnClick(EventArgs.Empty);
        }
    }
}
