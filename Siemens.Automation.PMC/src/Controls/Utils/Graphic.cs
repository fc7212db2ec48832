/*
 * Static GDI+ and Windows Forms helpers used while painting controls. They fill the parts of a
 * polyline that lie above a threshold, build marker bitmaps, switch window redraw off and on, and
 * fade images. They also convert between RGB and HSV and draw RTF through a hidden rich edit
 * control. Most of the code draws single- or multi-line text, either fitted into a rectangle with
 * a Tahoma font or drawn at the caller's font. Tagged text with sub, sup, b and i is split by a
 * regex into one static Tokens collection; Tokenize measures it and DrawFormatedText paints each
 * token at its stored offsets. That collection is shared by every caller, so each parse replaces
 * the tokens of the one before.
 */
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Utils;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Controls.Utils {
    /// <summary>
    /// Functions to support the rendering of advanced GUI elements.
    /// </summary>
    public static class Graphic {

        /// <summary>
        /// Font reduction factor for <see cref="ScriptType.SubScript"/> and <see cref="ScriptType.SuperScript"/> texts.
        /// </summary>
        public const float SCRIPTFACTOR = 0.875f;

        /// <summary>
        /// Height reduction factor for <see cref="ScriptType.SubScript"/> txets.
        /// </summary>
        public const float LOWEREDFACTOR = 0.55f;

        /// <summary>
        /// Height reduction factor for <see cref="ScriptType.SuperScript"/> txets.
        /// </summary>
        public const float HIGHEREDFACTOR = 0.23f;

        /// <summary>
        /// Groups consecutive points whose Y is below the threshold into polygons. Each group is
        /// closed down to the threshold line at its last and first X. Example: threshold 50 with
        /// points (0,60),(1,40),(2,30),(3,55) yields one polygon (1,40),(2,30),(2,50),(1,50).
        /// </summary>
        public static void DrawPeaks(PaintEventArgs e, Point[] line, int threshold) {
            var peaks = new List<List<Point>>();
            List<Point> peak = null;

            foreach(var pnt in line) {
                // A point at or below the threshold line ends the current group by adding its two
                // closing corners; points before any group are simply skipped.
                if(pnt.Y >= threshold) {
                    if(peak != null) {
                        var lastIndex = peak.Count - 1;
                        peak.Add(new Point(peak[lastIndex].X, threshold));
                        peak.Add(new Point(peak[0].X, threshold));
                        peak = null;
                    }
                    continue;
                }

                // The list is added to peaks when created, so later points appended to it show up
                // in the result without re-adding.
                if(peak == null) {
                    peak = new List<Point>();
                    peaks.Add(peak);
                }

                peak.Add(pnt);
            }

            // A run still open at the end of the line is closed the same way, so a trailing peak
            // is still drawn.
            if(peak != null) {
                var lastIndex = peak.Count - 1;
                peak.Add(new Point(peak[lastIndex].X, threshold));
                peak.Add(new Point(peak[0].X, threshold));
            }
            // Red vertical hatching over a transparent background, with a solid red outline drawn
            // on top of each filled polygon.
            var br = new HatchBrush(HatchStyle.LightVertical, Color.Red, Color.Transparent);
            foreach(var p in peaks) {
                e.Graphics.FillPolygon(br, p.ToArray());
                e.Graphics.DrawPolygon(Pens.Red, p.ToArray());
            }
            br.Dispose();
        }

        /// <summary>
        /// Shared background color, RGB 219, 226, 233 unless a caller assigns another value.
        /// </summary>
        public static Color ColorBackground { get; set; } = Color.FromArgb(0xDB, 0xE2, 0xE9);

        /// <summary>
        /// Returns a new 16x16 bitmap, transparent except for a 4 px thick horizontal stroke from x
        /// 3 to 13 at y 8 in the series color; the caller owns and disposes it.
        /// </summary>
        public static Bitmap GetMarkerImage(Color seriesColor) {
            Bitmap image = new Bitmap(16, 16);
            using(Pen pen = new Pen(seriesColor, 4))
            using(System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(image)) {
                g.DrawLine(pen, 3, 8, 13, 8);
            }

            return image;
        }

        /// <summary>
        /// Window message that turns a window's repainting off (wParam false) or back on (wParam
        /// true).
        /// </summary>
        private const int WM_SETREDRAW = 11;

        [DllImport("user32.dll", SetLastError = false)]
        public static extern int SendMessage(IntPtr hWnd, Int32 wMsg, bool wParam, Int32 lParam);

        /// <summary>
        /// Stops the control from repainting until ResumeDrawing is called; reading Handle creates
        /// the window handle if it does not exist yet.
        /// </summary>
        public static void SuspendDrawing(Control parent) {
            SendMessage(parent.Handle, WM_SETREDRAW, false, 0);
        }

        /// <summary>
        /// Redraw is re-enabled first, then Refresh repaints at once, because invalidations made
        /// while drawing was off were not painted.
        /// </summary>
        public static void ResumeDrawing(Control parent) {
            SendMessage(parent.Handle, WM_SETREDRAW, true, 0);
            parent.Refresh();
        }

        /// <summary>
        /// Each tag pair is captured lazily up to its first closing tag, case-insensitively. The b
        /// before the boundary keeps &lt;br&gt; from counting as bold. Any other character, or an
        /// empty match at the end, falls to the regular group one character at a time.
        /// </summary>
        const string Pattern = @"<sub\b[^>]*>(?<subscript>.*?)</sub\b[^>]*>" +
                                @"|<sup\b[^>]*>(?<superscript>.*?)</sup\b[^>]*>" +
                                @"|<b\b[^>]*>(?<bold>.*?)</b\b[^>]*>" +
                                @"|<i\b[^>]*>(?<italic>.*?)</i\b[^>]*>" +
                                @"|(?<regular>.?)";

        /// <summary>
        /// Returns a new bitmap of the same size; the source image is left unchanged.
        /// </summary>
        public static Image SetImageOpacity(Image image, float opacity) {
            try {
                Bitmap bmp = new Bitmap(image.Width, image.Height);
                using(System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bmp)) {
                    // Matrix33 scales the alpha channel, so opacity 0.5 halves every pixel's alpha
                    // and 1 keeps it.
                    ColorMatrix matrix = new ColorMatrix() { Matrix33 = opacity };
                    using(ImageAttributes att = new ImageAttributes()) {
                        att.SetColorMatrix(matrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
                        g.DrawImage(image, new Rectangle(0, 0, bmp.Width, bmp.Height), 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, att);
                    }
                }
                return bmp;
            }
            catch(Exception e) {
                MessageBox.Show(e.Message);
                return null;
            }
        }

        /// <summary>
        /// Draws a simple single line  rich formatted text.<br/>
        /// Returns <b>true</b>, when the text was cut off (hold down because of rectangle width)
        /// </summary>
        public static bool DrawRichText(PaintEventArgs e, string text, Font font, Color foreColor, Color backColor, Rectangle area, AlignmentType align) {
            Graphics g = e.Graphics;
            // Left maps to Near and every other AlignmentType to Center. The call keeps the
            // caller's font size, turns on the ellipsis and leaves word wrap off.
            StringAlignment sa = (align == AlignmentType.Left) ? StringAlignment.Near : StringAlignment.Center;
            return DrawRichText(g, text, font, foreColor, backColor, area, sa, false, true, false);
        }

        /// <summary>
        /// Same Left-to-Near, otherwise-Center mapping as above, without word wrap.
        /// </summary>
        public static bool DrawTextNoScale(PaintEventArgs e, string text, Font font, Color foreColor, Color backColor, Rectangle area, AlignmentType align) {
            if(align == AlignmentType.Left) {
                return DrawTextNoScale(e, text, font, foreColor, backColor, area, StringAlignment.Near, false);
            }
            else {
                return DrawTextNoScale(e, text, font, foreColor, backColor, area, StringAlignment.Center, false);
            }
        }

        /// <summary>
        /// Draws a simple single line text.<br/>
        /// Returns <b>true</b>, when the text was cut off (hold down because of rectangle width)
        /// </summary>
        public static bool DrawTextNoScale(PaintEventArgs e, string text, Font font, Color foreColor, Color backColor, Rectangle area) {
            // Centered variant, no word wrap.
            return DrawTextNoScale(e, text, font, foreColor, backColor, area, StringAlignment.Center, false);
        }

        /// <summary>
        /// Draws a simple single line text.<br/>
        /// Returns <b>true</b>, when the text was cut off (hold down because of rectangle width)
        /// </summary>
        public static bool DrawTextNoScaleLeftAlign(PaintEventArgs e, string text, Font font, Color foreColor, Color backColor, Rectangle area) {
            // Left-aligned variant, no word wrap.
            return DrawTextNoScale(e, text, font, foreColor, backColor, area, StringAlignment.Near, false);
        }

        /// <summary>
        /// Draws a simple single line text with a custom alignment.<br/>
        /// Returns <b>true</b>, when the text was cut off (hold down because of rectangle width)
        /// </summary>
        public static bool DrawTextNoScale(PaintEventArgs e, string text, Font font, Color foreColor, Color backColor, Rectangle area, StringAlignment alignment, bool wordWrap, StringAlignment vAlignment = StringAlignment.Center) {
            // Draws with the caller's font unchanged, after filling the whole area with the back
            // color.
            Graphics g = e.Graphics;

            using(var backBrush = new SolidBrush(backColor))
                g.FillRectangle(backBrush, area);

            using(var format = new StringFormat()) {
                format.Alignment = alignment;
                format.LineAlignment = vAlignment;
                // NoClip lets glyphs extend past the area; clearing NoWrap when wordWrap is set
                // allows line breaks.
                format.FormatFlags = StringFormatFlags.NoWrap | StringFormatFlags.NoClip;
                if(wordWrap) {
                    format.FormatFlags &= ~StringFormatFlags.NoWrap;
                }

                // The ellipsis trims only when GDI+ has to cut the string to fit its layout
                // rectangle.
                format.Trimming = StringTrimming.EllipsisCharacter;
                using(var brush = new SolidBrush(foreColor)) {
                    g.DrawString(text, font, brush, area, format);
                }
            }
            // The cut-off flag comes from a separate single-line measurement of the raw string, so
            // it is computed the same way whether or not the text wrapped.
            return ComputeTextWidth_old(text, font, g) > area.Width;
        }

        public static void DrawText(PaintEventArgs e, string text, Font font, Color foreColor, Color backColor, Rectangle area) {
            DrawText(e, text, font, foreColor, backColor, area, StringAlignment.Center);
        }

        public static void DrawTextLeftAlign(PaintEventArgs e, string text, Font font, Color foreColor, Color backColor, Rectangle area) {
            DrawText(e, text, font, foreColor, backColor, area, StringAlignment.Near);
        }

        /// <summary>
        /// The font is Tahoma at a size fitted to the area, keeping only the style of the passed
        /// font; the ellipsis is on.
        /// </summary>
        public static void DrawText(PaintEventArgs e, string text, Font font, Color foreColor, Color backColor, Rectangle area, StringAlignment alignment) {
            Graphics g = e.Graphics;

            // The size comes from the tag-stripped text, so markup characters do not count against
            // the width.
            float fonthohe = GetFontSizeForRectangle(g, area, false, font.Style, text);
            using(Font nFont = new Font("Tahoma", fonthohe, font.Style)) {
                using(Brush backbrush = new SolidBrush(backColor))
                    g.FillRectangle(backbrush, area);


                // The given alignment argument is passed on.
                DrawFormatedText(g, text, nFont, foreColor, backColor, area, alignment, true, false);
            }
        }


        /// <summary>
        /// Draws a simple multi-line text.
        /// </summary>
        public static void DrawRichText(PaintEventArgs e, string text, Font font, Color foreColor, Color backColor, Rectangle area, StringAlignment alignment, bool calcSize) {
            // Multi-line variant: ellipsis on, no word wrap.
            DrawRichText(e.Graphics, text, font, foreColor, backColor, area, alignment, calcSize, true, false);
        }

        /// <summary>
        ///  Draws a simple single line text.
        /// </summary>
        public static void DrawRichText(PaintEventArgs e, string text, Font font, Color foreColor, Color backColor, Rectangle area, StringAlignment alignment, bool calcSize, bool dotted) {
            // Like the overload above, but the caller chooses whether an ellipsis is drawn.
            DrawRichText(e.Graphics, text, font, foreColor, backColor, area, alignment, calcSize, dotted, false);
        }

        /// <summary>
        /// Unlike DrawText, this keeps the caller's font family. With calcSize the size is fitted
        /// to the area, otherwise the passed size is used. Returns DrawFormatedText's overflow
        /// flag.
        /// </summary>
        public static bool DrawRichText(Graphics g, string text, Font font, Color foreColor, Color backColor, Rectangle area, StringAlignment alignment, bool calcSize, bool dotted, bool wordWrap) {
            float fontheight;
            if(calcSize)
                fontheight = GetFontSizeForRectangle(g, area, false, font.Style, text);
            else
                fontheight = font.Size;

            using(Font nFont = new Font(font.Name, fontheight, font.Style)) {

                // An empty string leaves the area's existing background untouched.
                if(!string.Empty.Equals(text)) {
                    using(Brush backbrush = new SolidBrush(backColor))
                        g.FillRectangle(backbrush, area);
                }
                return DrawFormatedText(g, text, nFont, foreColor, backColor, area, alignment, dotted, wordWrap);
            }
        }

        /// <summary>
        /// Draws a simple single line text.
        /// </summary>
        public static void DrawText(PaintEventArgs e, string text, Font font, FontStyle style, Color foreColor, Color backColor, Rectangle area, bool withBorder, TextAttributes attrib) {
            // Word wrap off.
            DrawText(e, text, font, style, foreColor, backColor, area, withBorder, attrib, false);
        }

        /// <summary>
        /// Draws a simple single line text.
        /// </summary>
        public static void DrawText(PaintEventArgs e, string text, Font font, FontStyle style, Color foreColor, Color backColor, Rectangle area, bool withBorder, TextAttributes attrib, bool wordWrap) {
            Font fontSize;
            // Size fitting on; the resulting font is not passed back to the caller.
            DrawText(e, text, font, style, foreColor, backColor, area, withBorder, attrib, wordWrap, true, out fontSize);
        }

        /// <summary>
        /// Draws a simple single line text.
        /// </summary>
        public static void DrawText(PaintEventArgs e, string text, Font font, FontStyle style, Color foreColor, Color backColor, Rectangle area, bool withBorder, TextAttributes attrib, bool wordWrap, bool calcSize, out Font nFont) {
            // Vertical centering is fixed; the horizontal alignment and wrap flags come from the
            // attribute bits.
            StringFormat sf = new StringFormat() {
                LineAlignment = StringAlignment.Center
            };

            // Flags are checked in this order and the first set flag wins. For example,
            // CenterAlign together with RightAlign gives centered text. Center and Left keep
            // clipping, the others set NoClip.
            if((attrib & TextAttributes.CenterAlign) == TextAttributes.CenterAlign) {
                sf.Alignment = StringAlignment.Center;
                sf.FormatFlags = StringFormatFlags.NoWrap;
            }
            else if((attrib & TextAttributes.LeftAlign) == TextAttributes.LeftAlign) {
                sf.Alignment = StringAlignment.Near;
                sf.FormatFlags = StringFormatFlags.NoWrap;
            }
            else if((attrib & TextAttributes.RightAlign) == TextAttributes.RightAlign) {
                sf.Alignment = StringAlignment.Far;
                sf.FormatFlags = StringFormatFlags.NoWrap | StringFormatFlags.NoClip;
            }
            else if((attrib & TextAttributes.RightToLeft) == TextAttributes.RightToLeft) {
                sf.Alignment = StringAlignment.Near;
                sf.FormatFlags = StringFormatFlags.DirectionRightToLeft | StringFormatFlags.NoWrap | StringFormatFlags.NoClip;
            }
            else {
                sf.Alignment = StringAlignment.Center;
                sf.FormatFlags = StringFormatFlags.NoWrap | StringFormatFlags.NoClip;
            }
            // Applied after the alignment branch so that every branch can wrap.
            if(wordWrap)
                sf.FormatFlags &= ~StringFormatFlags.NoWrap;

            Graphics g = e.Graphics;
            float fonthohe = font.Size;
            Font newFont;

            // The starting pixel height is area height / 1.2 with a border, or height - 4 without;
            // an area 100x24 starts at 20 px either way. Usable width is always area width - 4.
            if(calcSize) {
                SizeF maxSize;
                if(withBorder) {
                    maxSize = new SizeF(area.Width - 4, area.Height / 1.2f);
                }
                else {
                    maxSize = new SizeF(area.Width - 4, area.Height - 4);
                }
                fonthohe = maxSize.Height;

                if(fonthohe < 1) fonthohe = 1f;

                // Sizes here are in pixels, unlike the point-based Tahoma fonts elsewhere in this
                // class.
                newFont = new Font("Tahoma", fonthohe, style, GraphicsUnit.Pixel, 0);

                // Word wrap measures at the full area width with unlimited height and shrinks by 1
                // px until the wrapped text fits the area height or the size reaches 1.
                if(wordWrap) {
                    // Calculate the maximum string height within the rectangle.
                    SizeF maxSize1 = new SizeF(area.Width, float.PositiveInfinity);
                    do {
                        SizeF size = g.MeasureString(text, newFont, maxSize1, sf);
                        if(size.Height <= area.Height)
                            break;

                        fonthohe--;
                        newFont.Dispose();
                        newFont = null;
                        if(fonthohe < 1) fonthohe = 1f;
                        newFont = new Font("Tahoma", fonthohe, style, GraphicsUnit.Pixel, 0);
                    } while(fonthohe > 1);
                }
                else {
                    // Without wrap the size is scaled once by the width ratio and rounded down.
                    // Example: 20 px text measuring 150 wide in a 96 px limit gives 20 * 0.64 =
                    // 12.8, so 12 px, without re-measuring.
                    int wid = g.MeasureString(text, newFont).ToSize().Width;
                    if(wid > maxSize.Width) {
                        var zw = maxSize.Width / wid;
                        fonthohe = (float)Math.Floor(fonthohe * zw);
                        if(fonthohe < 1) fonthohe = 1f;
                        newFont.Dispose();
                        newFont = new Font("Tahoma", fonthohe, style, GraphicsUnit.Pixel, 0);
                    }
                }
            }
            else {
                // Uses the caller's size in points with Tahoma and the requested style.
                newFont = new Font("Tahoma", font.Size, style);
            }

            nFont = newFont;

            // Saved before any transform so Restore below undoes the rotation and translation
            // together.
            var state = e.Graphics.Save();
            // For drawing verticle text we save the current graphics 
            // container, translate the graphics origin to where you
            // want to start drawing, then rotate the graphics.
            if((attrib & TextAttributes.VerticalBottomToTop) == TextAttributes.VerticalBottomToTop) {
                g.TranslateTransform(area.Left - area.Top, area.Top + area.Left);
                g.RotateTransform(-90);
            }
            else if((attrib & TextAttributes.VerticalTopToBottom) == TextAttributes.VerticalTopToBottom) {
                g.TranslateTransform(area.Left - area.Top, area.Top + area.Left);
                g.RotateTransform(90);
            }

            // The fill happens under the same transform as the text, so in vertical modes the
            // background turns with it.
            Brush backbrush = new SolidBrush(backColor);
            e.Graphics.FillRectangle(backbrush, area);
            backbrush.Dispose();

            Brush brush = new SolidBrush(foreColor);
            e.Graphics.DrawString(text, newFont, brush, area, sf);

            // Once DrawString is called, the container is restored 
            // and  us to draw regular text.
            e.Graphics.Restore(state);

            sf.Dispose();
            newFont.Dispose();
            brush.Dispose();
        }

        /// <summary>
        /// GDI (TextRenderer) drawing after passing the text through
        /// Macro.RemoveSubSuperscriptTags; no background fill.
        /// </summary>
        public static void DrawGDIText(Graphics g, string text, Font font, Color foreColor, Rectangle area, TextFormatFlags flags) {
            TextRenderer.DrawText(g, Macro.RemoveSubSuperscriptTags(text), font, area, foreColor, flags);
        }

        /// <summary>
        /// GDI drawing of the text exactly as given, with the back color passed to TextRenderer.
        /// </summary>
        public static void DrawGDIText(Graphics g, string text, Font font, Color foreColor, Color backColor, Rectangle area, TextFormatFlags flags) {
            TextRenderer.DrawText(g, text, font, area, foreColor, backColor, flags);
        }

        /// <summary>
        /// Derives a token's font the same way DrawFormatedText does, then measures only that
        /// token's value.
        /// </summary>
        internal static float MeasureTokenWidth(Graphics g, Token token, Font font) {
            FontStyle fs = font.Style;
            float size = font.Size;

            if(token.Type.IsSet(ScriptType.Bold))
                fs |= FontStyle.Bold;
            if(token.Type.IsSet(ScriptType.Italic))
                fs |= FontStyle.Italic;
            // Sub- and superscripts shrink by SCRIPTFACTOR, for example 8 pt to 7 pt.
            if(token.Type.IsSet(ScriptType.SubScript) || token.Type.IsSet(ScriptType.SuperScript))
                size *= SCRIPTFACTOR;

            // The font created for measuring is disposed after use.
            using(var nfont = new Font(font.FontFamily, size, fs))
                return ComputeTextWidth(token.Value, nfont, g);
        }


        /// <summary>
        /// Measures the exact ink span of the whole string with MeasureCharacterRanges; null or
        /// empty text gives 0.
        /// </summary>
        internal static float ComputeTextWidth(string text, Font font, Graphics g) {
            if(string.IsNullOrEmpty(text))
                return 0;
            StringFormat format = new StringFormat() {
                Alignment = StringAlignment.Near,
                HotkeyPrefix = HotkeyPrefix.Show,
                LineAlignment = StringAlignment.Near,
                Trimming = StringTrimming.None,
                FormatFlags = StringFormatFlags.MeasureTrailingSpaces | StringFormatFlags.NoWrap | StringFormatFlags.NoClip
            };
            // A fixed 2000x200 layout box; with NoWrap and MeasureTrailingSpaces, trailing spaces
            // count. Because of HotkeyPrefix.Show, an ampersand before a letter is not measured as
            // a glyph.
            var rcF = new RectangleF(0, 0, 2000, 200);
            CharacterRange[] ranges = { new CharacterRange(0, text.Length) };

            format.SetMeasurableCharacterRanges(ranges);
            rcF = g.MeasureCharacterRanges(text, font, rcF, format)[0].GetBounds(g);
            // The right edge of the range bounds minus 1 is returned as the width.
            return rcF.Right - 1;
        }

        /// <summary>
        /// Same format, but MeasureString includes GDI+ layout padding, so it usually reports more
        /// than ComputeTextWidth for the same string.
        /// </summary>
        internal static float ComputeTextWidth_old(string text, Font font, Graphics g) {
            if(string.IsNullOrEmpty(text))
                return 0;

            StringFormat format = new StringFormat() {
                Alignment = StringAlignment.Near,
                HotkeyPrefix = HotkeyPrefix.Show,
                LineAlignment = StringAlignment.Near,
                Trimming = StringTrimming.None,
                FormatFlags = StringFormatFlags.MeasureTrailingSpaces | StringFormatFlags.NoWrap | StringFormatFlags.NoClip
            };
            return g.MeasureString(text, font, 2000, format).Width;
        }

        /// <summary>
        /// Parses into the shared Tokens, replacing any earlier result, and returns their text
        /// without markup.
        /// </summary>
        public static string PlainText(string expression) {
            ParseFormattedText(expression);
            return Tokens.GetPlainText();
        }

        /// <summary>
        /// Tokens.Process receives the graphics and font; the total pixel width it produces is
        /// returned.
        /// </summary>
        public static float Tokenize(Graphics g, string expression, Font font) {
            ParseFormattedText(expression);
            Tokens.Process(g, font);
            return Tokens.TotalWidthInPx;
        }

        /// <summary>
        /// Holds the tokens of the last parsed expression, shared by all calls in this class.
        /// </summary>
        static readonly Tokens Tokens = new Tokens();

        private static void ParseFormattedText(string expression) {
            // Parsing the same string as last time reuses the existing tokens.
            if(expression == Tokens.BaseText) return;

            Tokens.Clear();
            Tokens.BaseText = expression;
            // Without a closing-tag sequence the text becomes one regular token and the regex is
            // skipped. For example, "a<b" stays one token.
            if(!expression.Contains(@"</")) {
                Tokens.Add(new Token(ScriptType.Regular, expression));
                return;
            }

            ParseText(expression, ScriptType.Regular);
        }

        /// <summary>
        /// Walks the regex matches and adds tokens whose type combines sType with the tag's flag.
        /// Nested tags accumulate flags: "&lt;b&gt;&lt;i&gt;x&lt;/i&gt;&lt;/b&gt;" yields x as Bold
        /// and Italic. Tags that are not properly paired stay literal; "&lt;b&gt;x&lt;/i&gt;"
        /// becomes eight single regular characters.
        /// </summary>
        private static void ParseText(string expression, ScriptType sType) {
            Regex parser = new Regex(Pattern, RegexOptions.IgnoreCase);
            MatchCollection matches = parser.Matches(expression);
            // Matches with every group empty, such as the final empty match at the end of the
            // string, add nothing.
            foreach(Match match in matches) {
                if(!string.IsNullOrEmpty(match.Groups["subscript"].Value)) {
                    // The pattern's last alternative can match an empty string, so Match succeeds
                    // for any content. The inner text is therefore parsed again and split into
                    // one-character tokens carrying the combined flags. "H<sub>2</sub>O" gives H,
                    // a subscript 2 and O.
                    if(parser.Match(match.Groups["subscript"].Value).Success)
                        ParseText(match.Groups["subscript"].Value, ScriptType.SubScript | sType);
                    else
                        Tokens.Add(new Token(ScriptType.SubScript | sType, match.Groups["subscript"].Value));
                }
                else if(!string.IsNullOrEmpty(match.Groups["superscript"].Value)) {
                    if(parser.Match(match.Groups["superscript"].Value).Success)
                        ParseText(match.Groups["superscript"].Value, ScriptType.SuperScript | sType);
                    else
                        Tokens.Add(new Token(ScriptType.SuperScript | sType, match.Groups["superscript"].Value));
                }
                else if(!string.IsNullOrEmpty(match.Groups["bold"].Value)) {
                    if(parser.Match(match.Groups["bold"].Value).Success)
                        ParseText(match.Groups["bold"].Value, ScriptType.Bold | sType);
                    else
                        Tokens.Add(new Token(ScriptType.Bold | sType, match.Groups["bold"].Value));
                }
                else if(!string.IsNullOrEmpty(match.Groups["italic"].Value)) {
                    if(parser.Match(match.Groups["italic"].Value).Success)
                        ParseText(match.Groups["italic"].Value, ScriptType.Italic | sType);
                    else
                        Tokens.Add(new Token(ScriptType.Italic | sType, match.Groups["italic"].Value));
                }
                else if(!string.IsNullOrEmpty(match.Groups["regular"].Value))
                    Tokens.Add(new Token(ScriptType.Regular | sType, match.Groups["regular"].Value));
            }
        }


        /// <summary>
        /// Draw a formated text with the selected font and clips the text at the rectangle
        /// </summary>
        public static bool DrawFormatedText(Graphics g, string text, Font font, Color foreColor, Color backColor, Rectangle area, StringAlignment alignment, bool dotted = false, bool wordWrap = false) {
            // Tokenizing first fills Tokens with widths and offsets that the loop below relies on.
            Tokenize(g, text, font);

            // set textrendering hint for small fonts
            g.TextRenderingHint = TextRenderingHint.SingleBitPerPixelGridFit;

            // Line height is the font height rounded up plus 1. With a 13.6 px height that is 15,
            // and one line in a 30 px area gives vpos (30 - 15) / 2 - 1 = 6.5.
            float textheight = (float)(Math.Ceiling(font.GetHeight()) + 1);
            int linebreaks = LineBreakCount(text);
            float vpos = (area.Height - (textheight * linebreaks)) / 2 - 1;
            // The 0.5 px tolerance only decides whether centering applies. The return value
            // compares strictly, so text 0.3 px too wide is still centered but reported as cut
            // off.
            bool widthExceeded = (Tokens.TotalWidthInPx > area.Width + 0.5f);

            // When both are requested, the ellipsis wins and wrapping is turned off.
            if(dotted | wordWrap)
                wordWrap = !dotted;

            // Replaces the caller's clip; ResetClip at the end clears clipping entirely. The text
            // rendering hint set above also stays on the graphics after return.
            g.SetClip(area);
            StringFormat stringformat = new StringFormat() {
                LineAlignment = StringAlignment.Near,
            };
            stringformat.FormatFlags &= ~StringFormatFlags.NoWrap;
            // Each token gets its own font from its flags and is drawn at its stored Start and Top
            // offsets added to the aligned origin.
            foreach(Token token in Tokens) {
                FontStyle fs = font.Style;
                float size = font.Size;

                if(token.Type.IsSet(ScriptType.Bold))
                    fs |= FontStyle.Bold;
                if(token.Type.IsSet(ScriptType.Italic))
                    fs |= FontStyle.Italic;
                if(token.Type.IsSet(ScriptType.SubScript) || token.Type.IsSet(ScriptType.SuperScript))
                    size *= SCRIPTFACTOR;

                var nfont = new Font(font.FontFamily, size, fs);

                float startX = area.X;
                float startY = area.Y;
                // Center falls back to left alignment when the text is too wide. Far always shifts
                // right, so an overlong text starts left of the area and its beginning is clipped
                // away.
                switch(alignment) {
                case StringAlignment.Center:
                    if(!widthExceeded) {
                        startX += (area.Width - Tokens.TotalWidthInPx) / 2;
                    }
                    break;
                case StringAlignment.Far:
                    startX += (area.Width - Tokens.TotalWidthInPx);
                    break;
                }

                using(var brush = new SolidBrush(foreColor))
                    g.DrawString(token.Value, nfont, brush, token.Start + startX, vpos + token.Top + startY, stringformat);
                nfont.Dispose();
            }

            // Paints a background box over the right end and draws three dots there. With X 0,
            // width 100 and dots 9 px wide, dottedWidth is 10 and xpos 91, so the box is 9 px
            // wide. vpos / 1.05 and the 1.08 factor make the box a little taller than a line.
            if(dotted && Tokens.TotalWidthInPx > area.Width) {
                float dottedWidth = 1 + ComputeTextWidth("...", font, g);
                float xpos;
                if(alignment == StringAlignment.Far) {
                    xpos = area.X - 1;
                }
                else {
                    xpos = area.X + area.Width - dottedWidth + 1;
                }
                using(var brush = new SolidBrush(backColor))
                    g.FillRectangle(brush, xpos, vpos / 1.05f, area.Width - xpos + area.X, textheight * 1.08f);

                using(var brush = new SolidBrush(foreColor))
                    g.DrawString("...", font, brush, xpos, vpos);
            }
            g.ResetClip();

            return (Tokens.TotalWidthInPx > area.Width);
        }


        /// <summary>
        /// Created on first use and then reused for every RTF drawing call.
        /// </summary>
        static RichTextBoxDrawer rtfDrawer;

        /// <summary>
        /// Extension method: loads the RTF into the shared control and renders it into the layout
        /// area.
        /// </summary>
        public static void DrawRtfText(this Graphics graphics, string rtf, Rectangle layoutArea) {
            if(rtfDrawer == null)
                rtfDrawer = new RichTextBoxDrawer();

            rtfDrawer.Rtf = rtf;
            rtfDrawer.Draw(graphics, layoutArea);
        }

        /// <summary>
        /// Zählt die Anzahl der Zeilenumbrüche. Ein String ohne Umbruch ist demzufolge eine Zeile hoch ;o)
        /// </summary>
        public static int LineBreakCount(string s) {
            // Null or empty counts as one line; otherwise the CR, LF and CRLF forms are counted.
            if(string.IsNullOrEmpty(s))
                return 1;
            else
                return LineBreakCount(s, "\r\n", "\r", "\n");
        }

        /// <summary>
        /// Zählt die Anzahl der Zeilenumbrüche. Ein String ohne Umbruch ist demzufolge eine Zeile hoch ;o)
        /// </summary>
        public static int LineBreakCount(string s, params string[] patterns) {
            // The count is the number of pieces after splitting. CRLF is listed first, so "a\r\nb"
            // counts 2, not 3, and a trailing break adds an empty piece: "a\n" counts 2.
            if(s == null || patterns == null)
                return 1;

            return s.Split(patterns, StringSplitOptions.None).Length;
        }


        /// <summary>
        /// Die Farbe in den HSV-Farbraum umrechnen
        /// </summary>
        /// <param name="h">Hue (0 .. 360)</param>
        /// <param name="s">Satu (0 .. 1)</param>
        /// <param name="v">Value (0 .. 1)</param>
        public static void Color2Hsv(Color color, out double h, out double s, out double v) {
            // Hue comes from Color.GetHue in degrees; saturation is 1 - min/max, or 0 for black;
            // value is max / 255. RGB (255,128,0) gives about h 30.1, s 1, v 1.
            int max = Math.Max(color.R, Math.Max(color.G, color.B));
            int min = Math.Min(color.R, Math.Min(color.G, color.B));

            h = color.GetHue();
            s = ((max > 0) ? 1 - (1.0 * min / max) : 0);
            v = (double)max / 255d;
        }

        /// <summary>
        /// HSV-Werte wieder in die RGB-Repräsentation umrechnen
        /// </summary>
        /// <param name="h">Hue in 60 steps</param>
        /// <param name="s">Satu (0 .. 1)</param>
        /// <param name="value">value (0 .. 1)</param>
        public static Color Hsv2Color(double h, double s, double value) {
            // h / 60 gives the sector and its fractional part hi. Example: h 30, s 1, v 1 gives
            // sector 0 and hi 0.5, so t = 127.5. Convert.ToInt32 rounds half to even, so t is 128,
            // giving RGB (255,128,0).
            double hi;

            hi = h / 60 - Math.Floor(h / 60);
            value = value * 255;

            // s and value must stay within 0 to 1; a channel outside 0 to 255 makes Color.FromArgb
            // throw.
            int v = System.Convert.ToInt32(value);
            int p = System.Convert.ToInt32((value * (1 - s)));
            int q = System.Convert.ToInt32((value * (1 - (hi * s))));
            int t = System.Convert.ToInt32((value * (1 - (1 - hi) * s)));

            switch(System.Convert.ToInt32(Math.Floor(h / 60)) % 6) {
            case 0:
                return Color.FromArgb(255, v, t, p);
            case 1:
                return Color.FromArgb(255, q, v, p);
            case 2:
                return Color.FromArgb(255, p, v, t);
            case 3:
                return Color.FromArgb(255, p, q, v);
            case 4:
                return Color.FromArgb(255, t, p, v);
            default:
                return Color.FromArgb(255, v, p, q);
            }

        }


        /// <summary>
        /// Starts at the same height DrawText uses and shrinks by 1 until the tag-stripped text
        /// fits both width and height, but never below 1. An area 100x24 without border starts at
        /// 20 within a 96x20 limit. PlainText here overwrites the shared tokens with this text.
        /// </summary>
        public static float GetFontSizeForRectangle(Graphics g, Rectangle area, bool withborder, FontStyle fontstyle, string text) {
            SizeF maxSize;
            if(withborder) {
                maxSize = new SizeF(area.Width - 4, area.Height / 1.2f);
            }
            else {
                maxSize = new SizeF(area.Width - 4, area.Height - 4);
            }
            float fonthohe = maxSize.Height;

            if(fonthohe < 1) fonthohe = 1f;
            Font nFont = new Font("Tahoma", fonthohe, fontstyle);

            text = Graphic.PlainText(text);
            // Calculate the maximum string height within the rectangle.
            SizeF size;
            using(StringFormat format = new StringFormat()) {
                format.Alignment = StringAlignment.Near;
                format.HotkeyPrefix = HotkeyPrefix.Show;
                format.LineAlignment = StringAlignment.Near;
                format.Trimming = StringTrimming.None;
                format.FormatFlags = StringFormatFlags.MeasureTrailingSpaces | StringFormatFlags.NoWrap | StringFormatFlags.NoClip;
                do {
                    size = g.MeasureString(text, nFont, maxSize, format);
                    if(size.Height <= maxSize.Height && size.Width <= maxSize.Width) break;
                    fonthohe--;
                    nFont.Dispose();
                    nFont = null;
                    if(fonthohe < 1) fonthohe = 1f;
                    nFont = new Font("Tahoma", fonthohe, fontstyle);
                } while(fonthohe > 1);
            }
            if(fonthohe < 1) fonthohe = 1f;
            nFont.Dispose();
            return fonthohe;
        }


        /// <summary>
        /// Draws a dragdrop line in the visual state of the current theme.
        /// </summary>
        public static void DrawDragDropLine(Graphics g, Point left, Point right) {
            // A 50 percent hatch in blue over transparent paints every other pixel, so the
            // background shows through the band.
            using(HatchBrush p = new HatchBrush(HatchStyle.Percent50, Color.FromArgb(0, 122, 204), Color.Transparent)) {
                // The 2-pixel-high band ends 2 px above left.Y. It runs from left.X + 1 to one
                // pixel before right.X.
                Rectangle rect = new Rectangle(left.X + 1, left.Y - 2, right.X - left.X - 2, 2);
                g.FillRectangle(p, rect);
            }
        }


        /// <summary>
        /// Hidden rich edit control used only to format RTF onto a device context through
        /// EM_FORMATRANGE.
        /// </summary>
        private class RichTextBoxDrawer: RichTextBox {
            /// <summary>
            /// Pixel coordinates are multiplied by this factor to get the twips that EM_FORMATRANGE
            /// expects; a left edge of 10 becomes 144.
            /// </summary>
            private const double anInch = 14.4;

            private static class SafeNativeMethods {
                public const Int32 WM_USER = 0x400;
                public const Int32 EM_FORMATRANGE = WM_USER + 57;
                public const Int32 WS_EX_TRANSPARENT = 0x20;

                [DllImport("USER32.dll")]
                public static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wp, IntPtr lp);
                [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
                public static extern IntPtr LoadLibrary(string lpFileName);

                /// <summary>
                /// These structs are marshaled into native memory for EM_FORMATRANGE, so their
                /// field order and sequential layout must match the Win32 definitions.
                /// </summary>
                [StructLayout(LayoutKind.Sequential)]
                public struct CHARRANGE {
                    public int cpMin;
                    public int cpMax;
                }

                [StructLayout(LayoutKind.Sequential)]
                public struct FORMATRANGE {
                    public IntPtr hdc;
                    public IntPtr hdcTarget;
                    public RECT rc;
                    public RECT rcPage;
                    public CHARRANGE chrg;
                }


                [StructLayout(LayoutKind.Sequential)]
                public struct RECT {
                    public int Left;
                    public int Top;
                    public int Right;
                    public int Bottom;
                }
            }

            protected override CreateParams CreateParams {
                get {
                    var cp = base.CreateParams;
                    // If msftedit.dll loads, the RICHEDIT50W class is used with a transparent
                    // extended style so its own background is not painted; otherwise the stock
                    // RichTextBox class stays.
                    if(SafeNativeMethods.LoadLibrary("msftedit.dll") != IntPtr.Zero) {
                        cp.ExStyle |= SafeNativeMethods.WS_EX_TRANSPARENT;
                        cp.ClassName = "RICHEDIT50W";
                    }
                    return cp;
                }
            }

            public void Draw(Graphics graphics, Rectangle layoutArea) {
                SafeNativeMethods.RECT rect = new SafeNativeMethods.RECT();
                // Each edge is converted separately and truncated to whole twips.
                rect.Top = (int)(layoutArea.Top * anInch);
                rect.Bottom = (int)(layoutArea.Bottom * anInch);
                rect.Left = (int)(layoutArea.Left * anInch);
                rect.Right = (int)(layoutArea.Right * anInch);

                // The HDC locks the Graphics until ReleaseHdc at the end, so the Graphics must not
                // be used in between.
                IntPtr hdc = graphics.GetHdc();
                SafeNativeMethods.FORMATRANGE fmtRange = new SafeNativeMethods.FORMATRANGE();
                // cpMin 0 to cpMax -1 selects the entire text. The same HDC serves as both render
                // and target device, and one rectangle is used for both the area and the page.
                fmtRange.chrg.cpMax = -1;
                fmtRange.chrg.cpMin = 0;
                fmtRange.hdc = hdc;
                fmtRange.hdcTarget = hdc;
                fmtRange.rc = rect;
                fmtRange.rcPage = rect;


                IntPtr wpar = IntPtr.Zero;
                // A nonzero wParam tells EM_FORMATRANGE to render the text and not only measure
                // it.
                wpar = new IntPtr(1);
                IntPtr lpar = IntPtr.Zero;
                // The struct is copied into unmanaged memory for the message and freed right after
                // the synchronous SendMessage returns.
                lpar = Marshal.AllocCoTaskMem(Marshal.SizeOf(fmtRange));
                Marshal.StructureToPtr(fmtRange, lpar, false);
                SafeNativeMethods.SendMessage(Handle, SafeNativeMethods.EM_FORMATRANGE, wpar, lpar);
                Marshal.FreeCoTaskMem(lpar);
                graphics.ReleaseHdc(hdc);
            }

        }

    }

}
