/*
 * Provides a panel that subclasses paint on by overriding OnDraw, plus helpers for drawing text.
 * OnPaint stores the paint event's Graphics in the graphics field, sets high-quality rendering
 * options and then calls OnDraw. The protected DrawText overloads draw through that field, so they
 * work only from OnDraw or other code running during a paint. DoRefresh requests a repaint of the
 * whole client area and its children.
 */
using System.Drawing;
namespace Siemens.Automation.PMC.Controls.Cockpits.Communication
{
    public class DrawingArea : System.Windows.Forms.Panel
    {
        protected System.Drawing.Graphics graphics;

        public DrawingArea()
        {
            // User painting, with all painting done in WM_PAINT and optimized double buffering,
            // lets the panel draw itself off screen in one pass and avoids flicker.
            SetStyle(System.Windows.Forms.ControlStyles.UserPaint | System.Windows.Forms.ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(System.Windows.Forms.ControlStyles.OptimizedDoubleBuffer, true);
        }

        protected override System.Windows.Forms.CreateParams CreateParams
        {
            get
            {
                System.Windows.Forms.CreateParams cp = base.CreateParams;
                // This extended style makes the window paint itself and its child windows bottom
                // to top through an off-screen buffer.
                cp.ExStyle |= 0x02000000;	// WS_EX_COMPOSITED
                return cp;
            }
        }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            // The field holds the Graphics of the current paint event only; that object is not
            // usable after OnPaint returns.
            this.graphics = e.Graphics;

            graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear;
            graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
            graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

            OnDraw();
        }

        public void DoRefresh()
        {
            // Passing true also invalidates child controls, so they are redrawn along with the
            // panel.
            this.Invalidate(this.ClientRectangle, true);
        }

        protected virtual void OnDraw()
        {
        }

        public static void DrawText(System.Drawing.Graphics graphics, string text, string fontFamily, float fontSize, FontStyle style,
         Brush color, Point position)
        {
            // A new Font is created on every call and is disposed once the text is drawn.
            Font font = new Font(fontFamily, fontSize, style);
            SizeF fSize = graphics.MeasureString(text, font);
            // The measured size is rounded up so the layout rectangle is never smaller than the
            // text. For example, 40.2 by 13.1 becomes 41 by 14.
            int width = (int)System.Math.Ceiling(fSize.Width);
            int height = (int)System.Math.Ceiling(fSize.Height);
            Size size = new Size(width, height);
            Rectangle rc = new Rectangle(position, size);

            graphics.DrawString(text, font, color, rc);
            font.Dispose();
        }

        /// <summary>
        /// These overloads fill in defaults for what they are not given: Microsoft Sans Serif at
        /// 8.25 points, regular style and a black brush.
        /// </summary>
        protected void DrawText(string text, Point position)
        {
            DrawText(graphics, text, "Microsoft Sans Serif", 8.25f, FontStyle.Regular,
                      Brushes.Black, position);
        }

        protected void DrawText(string text, Brush color, Point position)
        {
            DrawText(graphics, text, "Microsoft Sans Serif", 8.25f, FontStyle.Regular,
                      color, position);
        }

        protected void DrawText(string text, FontStyle style, Point position)
        {
            DrawText(graphics, text, "Microsoft Sans Serif", 8.25f, style,
                      Brushes.Black, position);
        }

        protected void DrawText(string text, FontStyle style, Brush color, Point position)
        {
            DrawText(graphics, text, "Microsoft Sans Serif", 8.25f, style,
                     color, position);
        }

        protected void DrawText(string text, float fontSize, FontStyle style,
                           Brush color, Point position)
        {
            DrawText(graphics, text, "Microsoft Sans Serif", fontSize, style,
                     color, position);
        }

        protected void DrawText(string text, string fontFamily, float fontSize, FontStyle style,
                          Brush color, Point position)

        {
            DrawText(graphics, text, fontFamily, fontSize, style,
                     color, position);
        }
    }
}
