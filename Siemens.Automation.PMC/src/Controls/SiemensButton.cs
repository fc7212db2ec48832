/*
 * Paints a WinForms button itself in one of two modes picked by ButtonType. The standard mode
 * clears to a flat background, draws a two-tone bevel, focus outlines and centered text. The other
 * mode stretches one of three images over the client area. Mouse, focus and key overrides record
 * state in four flags before calling the base handler, and OnPaint reads those flags to choose
 * bevel direction, focus outline and image. The overrides request no repaint themselves, so a flag
 * change shows on the next paint.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Drawing2D;

namespace Siemens.Automation.PMC.Controls
{
    public class SiemensButton : Button
    {
        #region DefaultColor

        /// <summary>
        /// Face color, used to clear the whole surface at the start of every standard-mode paint.
        /// </summary>
        private static readonly Color _buttonBg = Color.FromArgb(219, 226, 233);
        private static readonly Color _buttonText = Color.FromArgb(0, 0, 122);
        /// <summary>
        /// Every channel is a little above the face color, so disabled text shows as a faint light
        /// label.
        /// </summary>
        private static readonly Color _buttonTextDisable = Color.FromArgb(237, 240, 244);
        /// <summary>
        /// The light and dark edge pens swap sides when pressed, so the face looks raised or sunk.
        /// </summary>
        private static readonly Color _buttonBorderLight = Color.FromArgb(238, 241, 244);
        private static readonly Color _buttonBorderDark = Color.FromArgb(125, 151, 176);
        /// <summary>
        /// Used solid for the outer frame and dotted for the inner rectangle, both only while
        /// focused.
        /// </summary>
        private static readonly Color _buttonOuterBorder = Color.Black;

        #endregion

        //Attribute
        private bool m_MouseDown;
        /// <summary>
        /// Set and cleared by the focus overrides; only standard mode reads it.
        /// </summary>
        private bool m_HasFocus;
        /// <summary>
        /// Set only by Space and cleared by any key release, so releasing another key while Space
        /// is held shows the raised face again.
        /// </summary>
        private bool m_PressedDown;
        /// <summary>
        /// Read only in image mode, to pick the hover image.
        /// </summary>
        private bool m_MouseOver;

        /// <summary>
        /// New buttons start in the drawn standard mode; image mode must be chosen by setting
        /// ButtonType.
        /// </summary>
        public SiemensButton()
        {
            ButtonType = SiemensButtonType.Standard;
            FlatStyle = FlatStyle.Flat;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            var Graph = e.Graphics;

            Graph.SmoothingMode = SmoothingMode.Default;

            if (this.ButtonType == SiemensButtonType.Standard)
            {
                Graph.Clear(_buttonBg);

                // The outer frame sits on the edge, the bevel 1 px in, the dotted focus box 4 px
                // in. With Width 80 these span x 0..79, 1..78 and 4..75.
                var BrushRectangle = new Rectangle(0, 0, Width - 1, Height - 1);
                var DrawRectangle = new Rectangle(1, 1, Width - 3, Height - 3);
                var DrawRectangleInner = new Rectangle(4, 4, Width - 9, Height - 9);

                using (var P1 = new Pen(_buttonBorderDark))
                using (var P2 = new Pen(_buttonBorderLight))
                using (var P3 = new Pen(_buttonOuterBorder))
                using (var P4 = new Pen(_buttonOuterBorder) { Width = 1, DashStyle = DashStyle.Dot })
                {
                    // Pressed by mouse or Space: dark edges go on top and left, light on bottom
                    // and right, so the face looks sunk.
                    if (m_MouseDown || m_PressedDown)
                    {
                        Graph.DrawLine(P1, DrawRectangle.Left, DrawRectangle.Top, DrawRectangle.Right, DrawRectangle.Top);
                        Graph.DrawLine(P1, DrawRectangle.Left, DrawRectangle.Top, DrawRectangle.Left, DrawRectangle.Bottom);

                        Graph.DrawLine(P2, DrawRectangle.Left, DrawRectangle.Bottom, DrawRectangle.Right, DrawRectangle.Bottom);
                        Graph.DrawLine(P2, DrawRectangle.Right, DrawRectangle.Top, DrawRectangle.Right, DrawRectangle.Height);
                    }
                    else
                    {
                        // Released: light top-left and dark bottom-right give a raised look.
                        Graph.DrawLine(P2, DrawRectangle.Left, DrawRectangle.Top, DrawRectangle.Right, DrawRectangle.Top);
                        Graph.DrawLine(P2, DrawRectangle.Left, DrawRectangle.Top, DrawRectangle.Left, DrawRectangle.Bottom);

                        Graph.DrawLine(P1, DrawRectangle.Left, DrawRectangle.Bottom, DrawRectangle.Right, DrawRectangle.Bottom);
                        Graph.DrawLine(P1, DrawRectangle.Right, DrawRectangle.Top, DrawRectangle.Right, DrawRectangle.Height);
                    }

                    if (m_HasFocus)
                    {
                        Graph.DrawRectangle(P3, BrushRectangle);
                        Graph.DrawRectangle(P4, DrawRectangleInner);
                    }
                }

                // Text is centered in a rectangle inset 1 px; HotkeyPrefix.Show draws an ampersand
                // mnemonic as an underlined letter instead of printing the ampersand.
                if (Enabled)
                {
                    using (var BrushText = new SolidBrush(_buttonText))
                    {
                        var Rect = new RectangleF(1, 1, Width - 2, Height - 2);
                        using (var StringFormat = new StringFormat())
                        {
                            StringFormat.Alignment = StringAlignment.Center;
                            StringFormat.LineAlignment = StringAlignment.Center;
                            StringFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
                            using (var TextFont = new Font("tahoma", 10))
                                Graph.DrawString(this.Text, TextFont, BrushText, Rect, StringFormat);
                        }
                    }
                }
                else
                {
                    // The disabled branch draws the same layout, only with the pale text brush.
                    using (var BrushText = new SolidBrush(_buttonTextDisable))
                    {
                        var Rect = new RectangleF(1, 1, Width - 2, Height - 2);
                        using (var StringFormat = new StringFormat())
                        {
                            StringFormat.Alignment = StringAlignment.Center;
                            StringFormat.LineAlignment = StringAlignment.Center;
                            StringFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
                            using (var TextFont = new Font("tahoma", 10))
                                Graph.DrawString(this.Text, TextFont, BrushText, Rect, StringFormat);
                        }
                    }
                    return;
                }
            }
            else  // Skin
            {
                // Order of choice is down image, then hover image, then default; a missing down or
                // hover image falls through to the default image.
                if (DefaultImage != null)
                {
                    if ((m_MouseDown || m_PressedDown) && DownImage != null)
                    {
                        Graph.DrawImage(DownImage, ClientRectangle);
                    }
                    else if (m_MouseOver && HoverImage != null)
                    {
                        Graph.DrawImage(HoverImage, ClientRectangle);
                    }
                    else  //Default
                    {
                        if (DefaultImage != null)
                        {
                            Graph.DrawImage(DefaultImage, ClientRectangle);
                        }
                    }
                }
                else
                {
                    // With no default image the button is filled orange-red, so an image-mode
                    // button left without images stays easy to spot.
                    var RectangleImage = new Rectangle(0, 0, Width - 1, Height - 1);

                    using (var FillBrush = new SolidBrush(Color.OrangeRed))
                        Graph.FillRectangle(FillBrush, RectangleImage);
                }
            }
        }

        protected override void OnMouseDown(MouseEventArgs mevent)
        {
            // Cleared again in OnMouseUp; together with the Space flag it picks the sunk look.
            m_MouseDown = true;

            base.OnMouseDown(mevent);
        }

        protected override void OnMouseUp(MouseEventArgs mevent)
        {
            m_MouseDown = false;

            base.OnMouseUp(mevent);
        }

        protected override void OnMouseEnter(System.EventArgs e)
        {
            m_MouseOver = true;

            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {

            // Leaving the button ends the hover image, while the pressed flag stays as it is until
            // the mouse is released.
            m_MouseOver = false;

            base.OnMouseLeave(e);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            m_HasFocus = true;

            base.OnGotFocus(e);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            m_HasFocus = false;

            base.OnLostFocus(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Only Space marks the button pressed; other keys pass through without changing the
            // look.
            if (e.KeyCode == Keys.Space)
                m_PressedDown = true;
            base.OnKeyDown(e);
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            m_PressedDown = false;
            base.OnKeyUp(e);
        }

        /// <summary>
        /// Any value other than Standard selects image mode.
        /// </summary>
        public SiemensButtonType ButtonType { get; set; }

        /// <summary>
        /// Image mode needs this one set; each image is stretched to the client area with no regard
        /// for its aspect ratio.
        /// </summary>
        public Image DefaultImage { get; set; }

        public Image HoverImage { get; set; }

        public Image DownImage { get; set; }

        [Category("Misc"),
        DescriptionAttribute("Name of Developer")]
        public string Author => "Jordan Example";
    }
}
