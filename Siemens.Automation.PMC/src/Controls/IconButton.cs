/*
 * Draws a flat button by hand, keeping hover and pressed state in two flags that the mouse
 * handlers set and OnPaint reads. Hovering shows the active color, pressing while hovered shows
 * gold, and otherwise it paints its own back color or, when that is transparent, the nearest
 * non-transparent ancestor's, with white if there is none. It draws either its image, shifted a
 * little by state and swapped for a disabled image when one is set, or its text. When given a
 * ToolBar it takes the toolbar's image list and passes focus to it, and Painting lets children
 * that implement IPaintable draw into a shared Graphics.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Controls
{
    public class IconButton : Button, IPaintable
    {
        private ToolBar m_ToolBar;

        private Color m_ActiveColor = Color.FromArgb(255, 158, 0);

        /// <summary>
        /// -1 means no disabled image; DisabledImage returns null for any index outside the image
        /// list.
        /// </summary>
        private int m_DisabledImageIndex = -1;

        private bool m_IsHover;
        private bool m_IsDown;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        // set visibility hidden so the designer.cs doesn't get bloated with unnecessary attribue definition
        public StringFormat TextFormat { get; set; }

        /// <summary>
        /// Because this hides Enabled rather than overriding it, the hover reset runs only when the
        /// property is set through an IconButton reference. Disabling while hovered clears the
        /// highlight, since a disabled button no longer receives the mouse-leave that would clear
        /// it.
        /// </summary>
        public new bool Enabled
        {
            get { return base.Enabled; }
            set
            {
                base.Enabled = value;

                if (value == false && m_IsHover)
                {
                    m_IsHover = false;
                    Invalidate();
                }
            }
        }

        [Browsable(true)]
        public int DisableImageIndex
        {
            get { return m_DisabledImageIndex; }
            set { m_DisabledImageIndex = value; }
        }

        [Browsable(true)]
        private Image DisabledImage
        {
            get
            {
                if (ImageList == null)
                {
                    return null;
                }

                return m_DisabledImageIndex >= 0 && m_DisabledImageIndex < ImageList.Images.Count
                    ? ImageList.Images[m_DisabledImageIndex]
                    : null;
            }
        }

        public ToolBar ToolBar
        {
            get { return m_ToolBar; }
            set
            {
                // At design time the toolbar is not stored, so no image list is copied and focus
                // is not redirected in the designer.
                if (DesignMode)
                {
                    return;
                }

                m_ToolBar = value;
                // The toolbar's image list is taken only when the button uses an image index.
                if (m_ToolBar != null && ImageIndex >= 0)
                {
                    ImageList = m_ToolBar.ImageList;
                }
            }
        }

        public IconButton()
        {
            Font = new Font("Microsoft Sans Serif", 12);
            Size = new Size(20, 20);

            TextFormat = new StringFormat
            {
                LineAlignment = StringAlignment.Center,
                Alignment = StringAlignment.Near
            };
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            // Resetting the clip lets the fill and image cover the whole client area, not only the
            // invalidated part.
            pe.Graphics.ResetClip();

            Color ddd;
            if (m_IsHover)
            {
                if (m_IsDown == false)
                {
                    ddd = m_ActiveColor;
                }
                else
                {
                    ddd = Color.Gold;
                }
            }
            else
            {
                // Walks up the parents until one has a real color, e.g. a button in a transparent
                // panel on a gray form paints gray.
                if (BackColor == Color.Transparent)
                {
                    var tempParent = Parent;
                    while (tempParent != null && tempParent.BackColor == Color.Transparent)
                    {
                        tempParent = tempParent.Parent;
                    }

                    if (tempParent != null)
                    {
                        ddd = tempParent.BackColor;
                    }
                    else
                    {
                        ddd = Color.FromArgb(255, 255, 255);
                    }
                }
                else
                {
                    ddd = BackColor;
                }
            }

            using (var brush = new SolidBrush(ddd))
            {
                pe.Graphics.FillRectangle(brush, ClientRectangle);
            }

            if (Image != null)
            {
                // Vertical image offset: 3 while pressed (even outside the button), 1 while
                // hovered, 2 otherwise, so the image lifts on hover and sinks when pressed.
                var offset = m_IsDown ? 3 : m_IsHover ? 1 : 2;

                Image imageToUse;
                if (!Enabled && DisabledImage != null)
                {
                    imageToUse = DisabledImage;
                }
                else
                {
                    imageToUse = Image;
                }

                pe.Graphics.DrawImage(imageToUse, new Point(2, offset));
            }
            else
            {
                // Text is drawn only when there is no image.
                DrawText(pe);
            }
        }

        protected virtual void DrawText(PaintEventArgs pe)
        {
            var rect = ClientRectangle;

            pe.Graphics.DrawString(Text, Font, (Enabled) ? SystemBrushes.ControlText : SystemBrushes.GrayText, rect,
                TextFormat);
        }

        protected override void OnPaintBackground(PaintEventArgs pe)

        {
            // do not use enabled here as it causes flicker
            base.OnPaintBackground(pe);
        }

        protected override void OnMouseHover(EventArgs e)
        {
            if (Enabled)
            {
                m_IsHover = true;
                Invalidate();
            }

            base.OnMouseHover(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            if (Enabled)
            {
                m_IsHover = false;
                Invalidate();
            }

            base.OnMouseLeave(e);
        }

        /// <summary>
        /// Capturing the mouse sends the mouse-up here even if the button is released outside it,
        /// so m_IsDown is cleared.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs me)
        {
            if (Enabled)
            {
                m_IsDown = true;
            }

            base.OnMouseDown(me);

            Capture = true;
        }

        protected override void OnMouseUp(MouseEventArgs me)
        {
            if (Enabled)
            {
                m_IsDown = false;
            }

            base.OnMouseUp(me);

            Capture = false;
        }

        /// <summary>
        /// Focus is handed on to the linked toolbar, so the button itself does not stay focused.
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
            if (m_ToolBar != null)
            {
                m_ToolBar.Focus();
            }

            base.OnGotFocus(e);
        }

        private void Draw(PaintEventArgs e)
        {
        }

        /// <summary>
        /// For each child the Graphics state is saved, moved to the child's location and restored
        /// afterwards, so offsets do not build up across children; children that do not implement
        /// IPaintable are skipped.
        /// </summary>
        public void Painting(PaintEventArgs e)
        {
            Draw(e);

            foreach (Control control in Controls)
            {
                var gr = e.Graphics;
                var status = gr.Save();
                gr.TranslateTransform(control.Location.X, control.Location.Y);
                var e2 = new PaintEventArgs(gr, control.ClientRectangle);
                if (control is IPaintable)
                {
                    (control as IPaintable).Painting(e2);
                }

                gr.Restore(status);
                e2.Dispose();
            }
        }
    }
}
