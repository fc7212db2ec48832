/*
 * Paints the item grid. Draw picks one of three layouts: an error overlay, the row view, or a
 * header-only view. It then draws the border and the description frame over that. For the duration
 * of one paint, Draw swaps in a fresh line brush and pen, which DrawPropertyGrid uses for every
 * separator. The outer pair is put back at the end. DrawPropertyGrid paints one row slot as a
 * category row or an item row, and it also places the description box. The bounds helpers split
 * ClientRectangle into content, splitter and description bands. GetItemNodeRectangle maps a line
 * index to its row and may scroll. The remaining helpers build the description text and enforce a
 * limit on checked checkboxes.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using Siemens.Automation.PMC.Business.Devices.Sentron3WL;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Controls
{
    public partial class ItemGrid : UserControl, IPaintable
    {
        /// <summary>
        /// pageView turns off the extra partial bottom row here, and DrawPropertyGrid uses it to
        /// skip selection marks and the description box.
        /// </summary>
        private void Draw(PaintEventArgs e, bool pageView)
        {
            // Used by DrawHeader and by the page-view DrawString calls in DrawPropertyGrid. NoWrap
            // with no trimming keeps every cell on a single line.
            var format = new StringFormat
            {
                Alignment = StringAlignment.Near,
                FormatFlags = StringFormatFlags.NoWrap,
                Trimming = StringTrimming.None,

                // Center text vertically
                LineAlignment = StringAlignment.Center
            };

            // These must be created before any row is drawn, because DrawPropertyGrid draws its
            // separator lines with m_LineColorPen. A paint that runs within this one (Mono paints
            // the grid again when a child is shown or hidden) gives the outer ones back at its end.
            Brush outerLineColorBrush = m_LineColorBrush;
            Pen outerLineColorPen = m_LineColorPen;
            m_LineColorBrush = new SolidBrush(SiemensColor.PropertyGrid_Cell_Border);
            m_LineColorPen = new Pen(m_LineColorBrush);

            // A non-empty ShowErrorMessage replaces all grid content. No header or rows are drawn,
            // only a hatched field, a faded image and the message.
            if (!string.IsNullOrEmpty(ShowErrorMessage))
            {
                var rect = new Rectangle(0, 0, ClientRectangle.Width - BorderWidth, ClientRectangle.Height - BorderWidth);

                using (HatchBrush hbrush = new HatchBrush(
                           HatchStyle.WideUpwardDiagonal,
                           SiemensColor.PropertyGrid_Cell_Border,
                           BackColor))
                {
                    // Moves the fill one pixel right and trims a pixel off the width and the
                    // height, so the leftmost column and bottom row of the area stay unpainted.
                    rect = new Rectangle(rect.Left + 1, rect.Top, rect.Width - 1, rect.Height - 1);
                    e.Graphics.FillRectangle(hbrush, rect);

                    // Example: a 300x200 client with BorderWidth 1 gives 299x199, then 298x198 at
                    // (1,0), and after the 15 pixel inset 268x168 at (16,15). The image is centred
                    // using only width/2 and height/2, which here is x = 134 minus half the image
                    // width.
                    rect.Inflate(-15, -15);
                    var drawImage = imageList3.Images[0];
                    // Lighten up overlay
                    drawImage = Utils.Graphic.SetImageOpacity(drawImage, 0.85F);
                    e.Graphics.DrawImageUnscaled(drawImage, rect.Width / 2 - drawImage.Width / 2,
                        rect.Height / 2 - drawImage.Height / 2);

                    // Measures with the inset width and unbounded height to get the wrapped text
                    // height. rect.Height becomes that value, so the text box keeps its top but is
                    // only as tall as the message.
                    SizeF fontSize = new SizeF(rect.Width, float.PositiveInfinity);
                    StringFormat stringFormat = StringFormat.GenericTypographic;
                    rect.Height = (int) Math.Ceiling(e.Graphics.MeasureString(ShowErrorMessage,
                        m_Font, fontSize, stringFormat).Height);
                    // Black text on white with alpha 150, so the message is drawn on a
                    // half-transparent backing over the hatch and image.
                    Utils.Graphic.DrawTextNoScale(e, ShowErrorMessage, m_Font, System.Drawing.Color.Black,
                        System.Drawing.Color.FromArgb(150, System.Drawing.Color.White),
                        rect, StringAlignment.Center, true, StringAlignment.Center);
                }
            }
            else if (m_VisibleItemCount > 0) // Ansicht mit ItemNodeLines
            {
                // Number of row slots painted in this pass.
                int drawLength;
                // Y coordinate where the first row starts. It is the border width, or it is
                // replaced further down by the header height when a header is shown.
                int graphDrawOffset = ShowBorder ? BorderWidth : 0;
                var visibleLines = ItemNodeContainer.GetPotentialVisibleLines();

                // Gebraucht zum zeichnen
                if (!pageView && (m_VisibleItemCount < ItemNodeContainer.GetPotentialVisibleLineCount() -
                                  m_FirstVisibleItem))
                {
                    drawLength = m_VisibleItemCount + 1;
                }
                else
                {
                    drawLength = m_VisibleItemCount;
                }

                // Caps the count at the lines left in visibleLines after m_FirstVisibleItem, which
                // keeps the indexing in the loop below in range. Example: 12 lines, first 5,
                // requested 11 gives min(11, 7) = 7.
                drawLength = Math.Min(drawLength, visibleLines.Count - m_FirstVisibleItem);


                if (ShowHeader)
                {
                    DrawHeader(e.Graphics, format, pageView);
                    // Rows start one row height plus one pixel down, below the header. This
                    // replaces the border offset set above.
                    graphDrawOffset = m_GridItemHeight + 1;
                }
                else
                {
                    // Runs on every paint without a header, so switching ShowHeader off hides
                    // these controls on the next repaint.
                    pBLock.Visible = false;
                    HideAllCloseBtns();
                }

                //Beginn Zeilenrahmen zeichnen
                if (m_ShowContentAsColumn)
                {
                    // Each splitter gets a vertical line from the top content edge to the bottom
                    // pixel of the last drawn row. Example: offset 21, row height 20, 7 rows gives
                    // an end y of 21 + 140 - 1 = 160.
                    foreach (var pos in m_SplitterPositions)
                    {
                        Point p1 = new Point(pos, ShowBorder ? BorderWidth : 0);
                        Point p2 = new Point(pos, graphDrawOffset + drawLength * m_GridItemHeight - 1);
                        e.Graphics.DrawLine(m_LineColorPen, p1, p2);
                    }
                }

                //Ende Zeilenrahmen zeichnen

                for (int i = 0; i < drawLength; i++)
                {
                    // i is the on-screen slot and i + m_FirstVisibleItem is the line index.
                    // DrawPropertyGrid turns i into y = drawOffset + i * m_GridItemHeight.
                    var gridLine = visibleLines[i + m_FirstVisibleItem];

                    DrawPropertyGrid(format, e, graphDrawOffset, i, gridLine, pageView);
                }
            }
            else if (ShowHeader)
            {
                // With no visible items but a header, only the header and splitter stubs down to y
                // = m_GridItemHeight are drawn.
                DrawHeader(e.Graphics, format, pageView);

                //Beginn Zeilenrahmen zeichnen
                if (m_ShowContentAsColumn)
                {
                    foreach (var pos in m_SplitterPositions)
                    {
                        Point p1 = new Point(pos, ShowBorder ? BorderWidth : 0);
                        Point p2 = new Point(pos, m_GridItemHeight);
                        e.Graphics.DrawLine(m_LineColorPen, p1, p2);
                    }
                }

                //Ende Zeilentrennung
            }


            // The border and the description frame are painted after the rows, so they lie on top
            // of any row pixels at the edges.
            if (ShowBorder)
            {
                // This area ends above the description splitter, so the frame does not enclose the
                // description field.
                Rectangle rect = GetPropertyContentBounds();

                using (var pen = new Pen(BorderColor, BorderWidth))
                {
                    e.Graphics.DrawRectangle(pen, rect);
                }

                if (ShowDescriptionField)
                {
                    rect = GetDescriptionBounds();
                    using (var sbc = new SolidBrush(SiemensColor.PropertyGrid_Description_BackGround))
                    {
                        e.Graphics.FillRectangle(sbc, rect);
                    }

                    // The fill stays inside, and the outline is drawn one border width outside it
                    // rather than over its edge pixels.
                    rect.Inflate(BorderWidth, BorderWidth);
                    using (var pen = new Pen(BorderColor, BorderWidth))
                    {
                        e.Graphics.DrawRectangle(pen, rect);
                    }
                }
            }

            // Disposes the pen and brush made at the start of this call, pen first, then restores
            // the pair held by any enclosing paint.
            if (m_LineColorPen != null)
            {
                m_LineColorPen.Dispose();
            }

            m_LineColorPen = outerLineColorPen;


            if (m_LineColorBrush != null)
            {
                m_LineColorBrush.Dispose();
            }

            m_LineColorBrush = outerLineColorBrush;
        }

        /// <summary>
        /// Paints line gridLine in slot i. Level 0 lines become category rows: a full-width band, a
        /// title and an open/closed glyph. Deeper lines become item rows: identifier text, one cell
        /// per value column, optional buttons and an expander.
        /// </summary>
        private void DrawPropertyGrid(StringFormat format, PaintEventArgs e, int drawOffset, int i,
            ItemNodeLine gridLine, bool pageView)
        {
            PointF p1, p2;
            // Only the border inset. The header offset arrives separately in drawOffset.
            int graphDrawOffset = ShowBorder ? BorderWidth : 0;
            int propertyContentBoundsWidth = ShowBorder ? ClientRectangle.Width - BorderWidth * 2 : ClientRectangle.Width;
            // X position where identifier text and the expander start. Example: border 1, category
            // indent 16, indent width 10, level 2 gives 1 + 16 + 20 = 37.
            int indent = graphDrawOffset + m_CatIndentWidth + m_IndentWidth * gridLine.Level;
            if (gridLine.Level == 0)
            {
                Rectangle cat;
                // CategoryLine
                cat = new Rectangle(graphDrawOffset, drawOffset + i * m_GridItemHeight, propertyContentBoundsWidth, m_GridItemHeight);

                using (SolidBrush sbrush = new SolidBrush(SiemensColor.PropertyGrid_Cat_BackGround))
                {
                    e.Graphics.FillRectangle(sbrush, cat);
                }


                // Separator drawn half a pixel above the row top, across to the right edge of the
                // content.
                p1 = new PointF(graphDrawOffset, cat.Top - 0.5f);
                p2 = new PointF(propertyContentBoundsWidth, p1.Y);
                e.Graphics.DrawLine(m_LineColorPen, p1, p2);

                Color catColor;
                var mycatItem = gridLine[0].ParameterSetItem;
                // The title turns red when the first cell's item is internal or the line carries
                // error text.
                if (mycatItem != null &&
                    mycatItem.Internal || gridLine.ErrorText.IsNotNullOrEmpty())
                {
                    catColor = System.Drawing.Color.Red;
                }
                else
                {
                    catColor = SiemensColor.PropertyGrid_Cat_ForeGround;
                }

                // The rectangle is reused both as the text area, shifted one pixel down, and as
                // the area DrawButton places the category glyph in.
                cat = new Rectangle(m_CatIndentWidth, drawOffset + i * m_GridItemHeight + 1, propertyContentBoundsWidth - m_CatIndentWidth - 1, m_GridItemHeight - 1);
                Utils.Graphic.DrawRichText(e, gridLine.Text, m_CategoryFont, catColor, Color.Transparent, cat, StringAlignment.Near, false,false);

                // Dotted box around the title of the selected category, outside page view only.
                // Its width is the measured text width plus 2 pixels.
                if (gridLine == m_SelectedLine && pageView == false)
                {
                    int textWidth = (int) e.Graphics.MeasureString(gridLine.Text, m_CategoryFont).Width;
                    Rectangle boundRect = new Rectangle(m_CatIndentWidth, drawOffset + i * m_GridItemHeight + 3, textWidth + 2, m_GridItemHeight - 5);
                    ControlPaint.DrawBorder(e.Graphics, boundRect, SiemensColor.PropertyGrid_Cat_ForeGround, ButtonBorderStyle.Dotted);
                }

                DrawButton(e.Graphics, cat, gridLine.Expanded ? ButtonStyle.CategoryOpen : ButtonStyle.CategoryClosed);
            }
            else
            {
                Rectangle itemIndent;
                // ItemLine
                itemIndent =
                    new Rectangle(graphDrawOffset, drawOffset + i * m_GridItemHeight, m_GridItemHeight, m_GridItemHeight);

                using (SolidBrush sbrush = new SolidBrush(SiemensColor.PropertyGrid_Cat_BackGround))
                {
                    e.Graphics.FillRectangle(sbrush, itemIndent);
                }

                // Identifier column band to the right of the category indent, up to
                // m_IdentifierCol.Width. The +1 and -1 on y cancel out.
                Rectangle item =
                    new Rectangle(graphDrawOffset + m_CatIndentWidth + 1, drawOffset + 1 + i * m_GridItemHeight - 1,
                        m_IdentifierCol.Width - m_CatIndentWidth - 1 - graphDrawOffset, m_GridItemHeight);
                // Unselected rows get the item background. Selected rows get a focus-dependent
                // selection colour, and in page view no fill at all.
                if (gridLine != m_SelectedLine)
                {
                    using (Brush brush = new SolidBrush(SiemensColor.PropertyGrid_Item_BackGround))
                    {
                        e.Graphics.FillRectangle(brush, item);
                    }

                    // Text is drawn only while the identifier column is wider than the indent, so
                    // deeply nested lines in a narrow column show no label.
                    if (m_IdentifierCol.Width - indent > 0)
                    {

                        item = new Rectangle(indent, drawOffset + i * m_GridItemHeight + 1,
                            m_IdentifierCol.Width - indent, m_GridItemHeight);

                        Color color;
                        var property = gridLine[0].ParameterSetItem as IProperty;
                        if (property != null &&
                            property.Internal || gridLine.ErrorText.IsNotNullOrEmpty())
                        {
                            color = System.Drawing.Color.Red;
                        }
                        else
                        {
                            color = SiemensColor.PropertyGrid_Item_ForeGround;
                        }

                        Utils.Graphic.DrawRichText(e, gridLine.Text, m_Font, color, Color.Transparent, item, StringAlignment.Near, false,false);
                    }
                }
                else
                {
                    if (m_IsFocused && pageView == false)
                    {
                        using (Brush brush = new SolidBrush(SiemensColor.PropertyGrid_Selection_BackGround))
                        {
                            e.Graphics.FillRectangle(brush, item);
                        }
                    }
                    else if (!m_IsFocused && pageView == false)
                    {
                        using (Brush brush = new SolidBrush(SiemensColor.PropertyGrid_Inactive_Selection_BackGround))
                        {
                            e.Graphics.FillRectangle(brush, item);
                        }
                    }

                    if (m_IdentifierCol.Width - indent > 0)
                    {
                        item = new Rectangle(indent, drawOffset + i * m_GridItemHeight + 1,
                            m_IdentifierCol.Width - indent, m_GridItemHeight);

                        // Same red or normal rule as for unselected rows, but this uses the
                        // DrawRichText overload without the last flag.
                        var property = gridLine[0].ParameterSetItem as IProperty;
                        if (property != null &&
                                property.Internal || gridLine.ErrorText.IsNotNullOrEmpty())
                        {
                            Utils.Graphic.DrawRichText(e, gridLine.Text, m_Font, Color.Red, Color.Transparent, item, StringAlignment.Near, false);
                        }
                        else
                        {
                            Utils.Graphic.DrawRichText(e, gridLine.Text, m_Font, SiemensColor.PropertyGrid_Item_ForeGround, Color.Transparent, item, StringAlignment.Near, false);
                        }
                    }
                }

                // Column j spans from splitter j to splitter j+1, and the last column reaches the
                // right content edge. Example: splitters [150, 300] and width 500 give 150 and
                // 200.
                for (var j = 0; j < m_ItemNodeContainer.ColumnNumber; j++)
                {
                    int columnWidth = j + 1 > m_ItemNodeContainer.ColumnNumber - 1
                        ? (propertyContentBoundsWidth - m_SplitterPositions[j])
                        : (m_SplitterPositions[j + 1] - m_SplitterPositions[j]);
                    //Schaltflächenbereich verkleinern
                    var property = gridLine[0].ParameterSetItem as IProperty;
                    // With a Button1 and a single splitter, the right 36 pixels of the cell are
                    // left free for the button.
                    int columnWidthButton1 = columnWidth;
                    if (property != null && property.Button1 != ButtonType.None && m_SplitterPositions.Count == 1)
                    {
                        columnWidthButton1 = columnWidth - 36;
                    }

                    // The cell starts one pixel right of its splitter line so the text does not
                    // cover it.
                    item = new Rectangle(m_SplitterPositions[j] + 1, drawOffset + i * m_GridItemHeight - 1,
                        columnWidthButton1, m_GridItemHeight);

                    // An unsupported cell gets a hatch and a resource text in the read-only
                    // colour. The value styling and button drawing are skipped for it.
                    if (gridLine[j].NotSupported)
                    {
                        using (HatchBrush hbrush = new HatchBrush(
                                  HatchStyle.WideUpwardDiagonal,
                                  SiemensColor.PropertyGrid_Item_BackGround,
                                  BackColor))
                        {
                            var adaptedItem = new Rectangle(item.Left + 1, item.Top, item.Width - 1, item.Height - 1);
                            e.Graphics.FillRectangle(hbrush, adaptedItem);
                            Utils.Graphic.DrawGDIText(e.Graphics, Resource.DataTransferNotSupported, m_Font,
                                m_ReadOnlyTextCol, item,
                                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                        }
                    }
                    else
                    {
                        // While Runtime.Runtime.Running is set, the first value column gets the
                        // description background over its full width, ignoring the button
                        // reservation.
                        if (j == 0 && Runtime.Runtime.Running)
                        {
                            Rectangle rectSelectedItem = new Rectangle(m_SplitterPositions[j] + 1,
                                drawOffset + i * m_GridItemHeight - 1, columnWidth, m_GridItemHeight);

                            using (Brush brush = new SolidBrush(SiemensColor.PropertyGrid_Description_BackGround))
                            {
                                e.Graphics.FillRectangle(brush, rectSelectedItem);
                            }
                        }

                        // The compare result picks the style. Page view uses DrawString with
                        // brushes. Otherwise DrawGDIText is used with colours and the shared
                        // TextBoxControl and VerticalCenter flags.
                        switch (gridLine.GetCompareResult(j))
                        {
                            case ItemNodeLine.MatchType.ReadOnly:
                                if (pageView)
                                {
                                    e.Graphics.DrawString(gridLine[j].Content, m_Font, m_TextBrush, item, format);
                                }
                                else
                                {
                                    Utils.Graphic.DrawGDIText(e.Graphics, gridLine[j].Content, m_Font, m_ReadOnlyTextCol,
                                        item, TextFormatFlags.TextBoxControl | TextFormatFlags.VerticalCenter);
                                }

                                break;
                            case ItemNodeLine.MatchType.Different:
                                if (pageView)
                                {
                                    e.Graphics.DrawString(gridLine[j].Content, m_ItalicFont, m_DifferentBrush, item,
                                        format);
                                }
                                else
                                {
                                    Utils.Graphic.DrawGDIText(e.Graphics, gridLine[j].Content, m_ItalicFont,
                                        SiemensColor.PropertyGrid_Different_Value_ForeGround, item, TextFormatFlags.TextBoxControl | TextFormatFlags.VerticalCenter);
                                }

                                break;
                            // Order of checks: running mode shows the read-only colour; error text
                            // shows the different-value colour; only then is a non-empty value
                            // range-checked.
                            default:
                                if (Runtime.Runtime.Running)
                                {
                                    Utils.Graphic.DrawGDIText(e.Graphics, gridLine[j].Content, m_Font, m_ReadOnlyTextCol,
                                        item, TextFormatFlags.TextBoxControl | TextFormatFlags.VerticalCenter);
                                }
                                else if (gridLine.ErrorText.IsNotNullOrEmpty())
                                {
                                    Utils.Graphic.DrawGDIText(e.Graphics, gridLine[j].Content, m_Font,
                                        SiemensColor.PropertyGrid_Different_Value_ForeGround, item,
                                        TextFormatFlags.TextBoxControl | TextFormatFlags.VerticalCenter);
                                }
                                else if (gridLine[j].Content.IsNotNullOrEmpty())
                                {
                                    // property now refers to this column's own item, so the button
                                    // block below uses column j's property.
                                    property = gridLine[j].ParameterSetItem as IProperty;
                                    if (property.Format == PropertyFormat.Float || IsNumeric(property))
                                    {
                                        float min = property.MinValue;
                                        float max = property.MaxValue;
                                        // For a nonzero scale, the bounds are multiplied by
                                        // 10^scale and widened by 0.0001 on each side. Example:
                                        // min 0, max 5, scale 2 gives -0.0001 to 500.0001, and a
                                        // value of 500 falls inside.
                                        if (property.GetScale() != 0)
                                        {
                                            min =
                                                min *
                                                (float) Math.Pow(10, property.GetScale()) -
                                                0.0001f;
                                            max =
                                                max *
                                                (float) Math.Pow(10, property.GetScale()) +
                                                0.0001f;
                                        }

                                        // Values inside the bounds use the normal font and colour.
                                        // Values outside use italic in the different-value colour.
                                        if (property.Value.ToFloat().IsBetween(min, max))
                                        {
                                            Utils.Graphic.DrawGDIText(e.Graphics, gridLine[j].Content, m_Font,
                                                SiemensColor.PropertyGrid_Item_ForeGround, item,
                                                TextFormatFlags.TextBoxControl | TextFormatFlags.VerticalCenter);
                                        }
                                        else
                                        {
                                            Utils.Graphic.DrawGDIText(e.Graphics, gridLine[j].Content, m_ItalicFont,
                                                SiemensColor.PropertyGrid_Different_Value_ForeGround, item,
                                                TextFormatFlags.TextBoxControl | TextFormatFlags.VerticalCenter);
                                        }
                                    }
                                    else
                                    {
                                        Utils.Graphic.DrawGDIText(e.Graphics, gridLine[j].Content, m_Font,
                                            SiemensColor.PropertyGrid_Item_ForeGround, item,
                                            TextFormatFlags.TextBoxControl | TextFormatFlags.VerticalCenter);
                                    }
                                }

                                break;
                        }

                        // Schaltflächen zeichnen
                        if (property != null)
                        {
                            // An MlfbLinkText button is drawn with the MlfbLinkValue image.
                            ButtonType type = property.Button1;
                            if (type == ButtonType.MlfbLinkText)
                            {
                                type = ButtonType.MlfbLinkValue; //No Text required
                            }

                            // A 16x16 button at item.Right + 18, two pixels below the row top,
                            // moved left by the scrollbar width when it is shown. Example:
                            // splitter 150, width 500 gives item x 151, width 314, right edge 465,
                            // button at 483 to 499.
                            Rectangle itemButton1 = new Rectangle(item.Right + 18 -
                                                                  (m_VscrollBarVisible ? vScrollBar.Width : 0), item.Y + 2, 16, 16);

                            // Under the mouse, with a link, mail or cockpit action pending, a
                            // selection-coloured square one pixel larger and offset by 1 is drawn
                            // behind the button.
                            if (property == m_PropertyPointedByMouse)
                            {
                                if (m_MouseAction == MouseAction.MlfbLink ||
                                    m_MouseAction == MouseAction.Email ||
                                    m_MouseAction == MouseAction.GotoCockpit)
                                {
                                    using (Brush brush = new SolidBrush(SiemensColor.PropertyGrid_Selection_BackGround))
                                    {
                                        Rectangle itemButton1Background = new Rectangle(itemButton1.Location, itemButton1.Size);
                                        var itemButton1BackgroundGrowth = new Size(1, 1);
                                        itemButton1Background.Inflate(itemButton1BackgroundGrowth);
                                        itemButton1Background.Offset(1, 1);
                                        e.Graphics.FillRectangle(brush, itemButton1Background);
                                    }
                                }
                            }

                            // No button image is drawn when there is no display control or its
                            // online device reports down.
                            if (m_PropertyDisplayControl != null && !m_PropertyDisplayControl.IsOnlineDeviceDown())
                            {
                                DrawButtonImage(e.Graphics, itemButton1, type);
                            }
                        }
                    }
                }

                // Top separator from the category indent to the right edge, followed by a vertical
                // line at the indent edge spanning the row.
                p1 = new PointF(graphDrawOffset + m_CatIndentWidth, drawOffset + i * m_GridItemHeight - 1);
                p2 = new PointF(propertyContentBoundsWidth, drawOffset + i * m_GridItemHeight - 1);
                e.Graphics.DrawLine(m_LineColorPen, p1, p2);

                p1 = new PointF(graphDrawOffset + m_CatIndentWidth, drawOffset + i * m_GridItemHeight - 1);
                p2 = new PointF(graphDrawOffset + m_CatIndentWidth, drawOffset + (i + 1) * m_GridItemHeight - 1);
                e.Graphics.DrawLine(m_LineColorPen, p1, p2); // vertical

                // Clips to the identifier column of this row so the expander cannot paint into the
                // value columns. Afterwards the clip is set back to e.ClipRectangle.
                Rectangle oldClip = e.ClipRectangle;
                e.Graphics.SetClip(
                    new Rectangle(0, drawOffset + i * m_GridItemHeight - 1, m_IdentifierCol.Width, m_GridItemHeight));

                Rectangle indentationRect = new Rectangle(indent, drawOffset + i * m_GridItemHeight + 1,
                    m_IdentifierCol.Width - indent, m_GridItemHeight);

                // The expander glyph is drawn only for lines with children, and its shape follows
                // Expanded.
                if (gridLine.Children.Count > 0)
                {
                    DrawButton(e.Graphics, indentationRect,
                        gridLine.Expanded ? ButtonStyle.FolderOpen : ButtonStyle.FolderClosed);
                }

                // Restore Clip-Region
                e.Graphics.SetClip(oldClip);
            }

            // Runs once for every row drawn. Each call refills the splitter band and repositions
            // the description box. In page view, or without the field, the box is hidden.
            if (ShowDescriptionField && pageView == false)
            {
                var rect = GetDescriptionSplitterBounds();
                using (var sbrush = new SolidBrush(SiemensColor.PropertyGrid_Description_Splitter_BackGround))
                {
                    e.Graphics.FillRectangle(sbrush, rect);
                }

                rect = GetDescriptionBounds();
                ShowDescriptionTextbox(rect, e.Graphics);
            }
            else
            {
                DescriptionTextbox.Visible = false;
            }
        }


        /// <summary>
        /// The splitter band spans the full client width directly above the description field.
        /// </summary>
        private Rectangle GetDescriptionSplitterBounds()
        {
            return new Rectangle(
                0,
                ClientRectangle.Height - CalculatedDescriptionFieldHeight - DescriptionSplitterHeight,
                ClientRectangle.Width,
                DescriptionSplitterHeight);
        }

        /// <summary>
        /// Example: a 400x300 client, BorderWidth 1 and field height 60 give (1, 239, 397, 59),
        /// inset by one border width at the left, right and bottom.
        /// </summary>
        private Rectangle GetDescriptionBounds()
        {
            int graphDrawOffset = ShowBorder ? 2 * BorderWidth : 0;
            return new Rectangle(
                graphDrawOffset / 2,
                ClientRectangle.Height - CalculatedDescriptionFieldHeight - (graphDrawOffset / 2),
                ClientRectangle.Width - graphDrawOffset - 1,
                CalculatedDescriptionFieldHeight - (graphDrawOffset / 2));
        }

        /// <summary>
        /// Runs from the top-left down to the splitter top, less one border width. Example: the
        /// same client with splitter height 5 gives 399 by 300 - 60 - 5 - 1 = 234.
        /// </summary>
        private Rectangle GetPropertyContentBounds()
        {
            int graphDrawOffset = ShowBorder ? 2 * BorderWidth : 0;

            return new Rectangle(0, 0,
                ClientRectangle.Width - (graphDrawOffset / 2),
                ClientRectangle.Height - CalculatedDescriptionFieldHeight -
                DescriptionSplitterHeight - (graphDrawOffset / 2));
        }


        /// <summary>
        /// Returns the row rectangle for a line index. Indices above m_FirstVisibleItem start as an
        /// empty rectangle. A row reaching below the content area scrolls the grid by one row as a
        /// side effect.
        /// </summary>
        private Rectangle GetItemNodeRectangle(int index)
        {
            Rectangle rect = new Rectangle();

            // plusOne skips the header slot. The correction is 1 without a header and 0 with one,
            // minus the border width. Example: header, border 1, index 7, first 5, height 20 gives
            // y = 3 * 20 + 1 = 61.
            int plusOne = ShowHeader ? 1 : 0;
            int verticalCorrection = 1;
            if (ShowHeader)
            {
                verticalCorrection = 0;
            }

            verticalCorrection = verticalCorrection - (ShowBorder ? BorderWidth : 0);

            if (m_FirstVisibleItem <= index)
            {
                rect = new Rectangle(
                    m_ContentArea1.Left,
                    (((index - m_FirstVisibleItem) + plusOne) * m_GridItemHeight) - verticalCorrection,
                    m_ContentArea1.Width,
                    m_GridItemHeight);
            }

            // If the row's bottom passes height - description height - 1, the view scrolls one
            // row. The scrollbar moves by one row height, Update repaints at once, and y is
            // recomputed without the correction.
            if ((rect.Y + m_GridItemHeight) -
                ((ClientRectangle.Height - CalculatedDescriptionFieldHeight) - 1) > 0)
            {
                MoveFirstPosition(vScrollBar.Value - m_FirstVisibleItem * m_GridItemHeight);
                m_ScrollValue = vScrollBar.Value + m_GridItemHeight;
                vScrollBar.Value = m_ScrollValue;
                MoveFirstPosition(vScrollBar.Value - m_FirstVisibleItem * m_GridItemHeight);
                Update();
                rect = new Rectangle(
                    m_ContentArea1.Left,
                    ((plusOne + (index - m_FirstVisibleItem)) * m_GridItemHeight),
                    m_ContentArea1.Width,
                    m_GridItemHeight);
            }



            return rect;
        }

        private void ShowDescriptionTextbox(Rectangle rect, Graphics graphics)
        {
            // The description box is placed 6 pixels inside the description bounds on every side.
            int shadowSize = 6;

            // Visible is changed only when it is false. As noted in Draw, showing a child can
            // start a nested paint.
            if (DescriptionTextbox.Visible == false)
            {
                DescriptionTextbox.Visible = true;
            }

            rect.Inflate(-shadowSize, -shadowSize);
            DescriptionTextbox.Size = new Size(rect.Width, rect.Height);
            DescriptionTextbox.Location = new Point(rect.X, rect.Y);

            // Draw Image in Splitterposition//
            Rectangle r = GetDescriptionSplitterBounds();
            // The grip image is centred in the splitter band and raised by one pixel.
            var drawImage = imageList2.Images[0];
            graphics.DrawImageUnscaled(drawImage, r.X + r.Width / 2 - drawImage.Width / 2,
                r.Y + r.Height / 2 - drawImage.Height / 2 - 1);
        }

        /// <summary>
        /// Returns a single space when nothing is selected. Otherwise it returns the first cell's
        /// item text with sub/superscript tags removed.
        /// </summary>
        private string GetDescriptionHeader()
        {
            if (SelectedLine == null)
            {
                return " ";
            }

            return SelectedLine[0].ParameterSetItem.Text.RemoveSubSuperscriptTags();
        }

        private string GetDescriptionText()
        {
            if (SelectedLine == null)
                return " ";
            // Turns literal backslash-r-backslash-n sequences in the stored text into real
            // newlines.
            string description = SelectedLine[0].ParameterSetItem.Description.Replace("\\r\\n",Environment.NewLine);
            
            // A description wrapped entirely in square brackets is treated as empty.
            if (description.StartsWith("[") && description.EndsWith("]"))
                description = "";
            
            var property = (m_SelectedLine[0].ParameterSetItem) as IProperty;
            // A min/max line is added only for properties without a drop-down list. The two named
            // properties on this device type return early without it.
            if (property != null && string.IsNullOrEmpty(property.DropDownListName))
            {
                if (SelectedLine[0].ParameterSetItem.Device is Sentron3WLDevice)
                {
                    if (property.Name == "ParatsdA" || property.Name == "ParatsdB")
                    {
                        return description;
                    }
                }
                if (IsNumeric(property) || property.Format == PropertyFormat.Float)
                {
                    // The range is appended only if either bound differs from zero by more than
                    // 1e-05. Bounds are scaled by 10^Scale only for IDeviceProperty. Example: 0 to
                    // 2.5 with Scale 1 gives 0...25.
                    if (Math.Abs(property.MaxValue) > 1e-05
                        || Math.Abs(property.MinValue) > 1e-05
                        )
                    {
                        float min = property.MinValue;
                        float max = property.MaxValue;
                        var deviceProperty = property as IDeviceProperty;
                        if (deviceProperty != null)
                        {
                            min *= (float)Math.Pow(10, deviceProperty.Scale);
                            max *= (float)Math.Pow(10, deviceProperty.Scale);
                        }

                        // A step between 0 and 0.01 shows up to three decimals, any other step up
                        // to two. The line is joined with a carriage return.
                        if (property != null && property.GetStep() < 0.01 && property.GetStep() > 0)
                        {
                            description += string.Format("\r" + Resource.MinMaxValue + ": {0:0.###}...{1:0.###}", min, max);
                        }
                        else
                        {
                            description += string.Format("\r" + Resource.MinMaxValue + ": {0:0.##}...{1:0.##}", min, max);                            
                        }
                        
                    }
                }
            }

            // Never returns an empty string. An empty result becomes a single space, as in the
            // no-selection case.
            if (description.IsNullOrEmpty())
                description = " ";
            return description;
        }

        private bool IsMaximumChecked()
        {
            // True once three or more lines in the container are checked.
            return ItemNodeContainer.Lines.Count(x => x.Checkbox.Checked) > 2;
        }

        private bool IsItemChecked(ItemNodeLine line)
        {
            // A line counts as checked only if ExtensionButtonFilter returns false for it.
            return !ExtensionButtonFilter(line) && line.Checkbox.Checked;
        }

        private bool IsCheckBoxItemDisabled(ItemNodeLine line)
        {
            // Once the limit is reached, every line that does not count as checked is disabled, so
            // only the checked ones can still be changed.
            return IsMaximumChecked() && !IsItemChecked(line);
        }
    }
}
