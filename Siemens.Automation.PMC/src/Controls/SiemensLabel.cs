/*
 * Label that paints its own text through the Graphic helper onto a transparent window. It reports
 * a preferred size from the helper's width measurement and the text's line count, so auto-sizing
 * follows the painted text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Siemens.Automation.PMC.Controls.Utils;

namespace Siemens.Automation.PMC.Controls
{
    public class SiemensLabel : Label
    {

        #region constructors and destructors
        public SiemensLabel()
        {
            // Opaque with double buffering off, so only OnPaint draws and the window's transparent
            // style shows what lies beneath.
            SetStyle(ControlStyles.Opaque, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, false);
            base.AutoSize = true;
        }
        #endregion

        #region overrided methods

        public override Size GetPreferredSize(Size proposedSize)
        {
            // Empty text asks for a zero size.
            if (string.IsNullOrEmpty(Text)) return new Size();

            using (var g = CreateGraphics())
            {
                var textContenWidth = Graphic.Tokenize(g, Text, Font);
                var breakCount = Graphic.LineBreakCount(Text);
                // Height is the rounded-up font line height plus one, times the line count; a 15.2
                // px font over 3 lines gives 17 × 3 = 51.
                var textContenHeight = (float)(Math.Ceiling(Font.GetHeight(g) + 1) * breakCount);
                return new Size(Convert.ToInt32(textContenWidth + 1), Convert.ToInt32(textContenHeight));
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle rect = new Rectangle(new Point(0, 0), Size);
            // The whole control is painted with a transparent background.
            Graphic.DrawRichText(e, Text, Font, ForeColor, System.Drawing.Color.Transparent, rect, StringAlignment.Near, false);
        }
        #endregion
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams createParams = base.CreateParams;
                createParams.ExStyle |= 32; // WS_EX_TRANSPARENT
                return createParams;
            }
        }

        #region extended properties

        /// <summary>
        /// Kept out of the designer and its serialized code, so the constructor's true value holds.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DefaultValue(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override bool AutoSize { get => base.AutoSize; set => base.AutoSize = value; }

        #endregion


    }
}
