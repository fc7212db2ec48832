/*
 * Draws each tree row of the item grid and handles the grid's scrolling, mouse wheel, resizing,
 * focus, culture change, clipboard and runtime-mode events. Scrolling keeps three values in step:
 * m_FirstVisibleItem (a row index), m_ScrollValue (pixels) and vScrollBar.Value, with
 * MoveFirstPosition as the single place that changes all three. Moves and focus loss first try
 * HideEditor(true) and treat a false result as a reason to refuse or to fall back to
 * HideEditor(false). Each inline editor's ValueChanged handler compares the editor's value with
 * the selected line's property and issues a CommandSetItemValue through CommandProcessor only when
 * the two differ.
 */
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Commands;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls.Utils;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Runtime;
using Siemens.Automation.PMC.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using StringAlignment = System.Drawing.StringAlignment;

namespace Siemens.Automation.PMC.Controls
{
    public partial class ItemGrid : UserControl, IPaintable
    {
        /// <summary>
        /// Paints row i of the tree. The indent grows with depth: with m_IndentWidth 16 and Level
        /// 2, currOffset is 48, the expand button and image start at x=48 and the text starts 20
        /// pixels further at x=68. pageView is true when drawing through IPaintable.Painting and
        /// false from OnPaint; in page view the selected row gets no highlight and the description
        /// pane is not drawn.
        /// </summary>
        private void DrawTreeView(StringFormat format, PaintEventArgs e, int i, ItemNodeLine gridLine, bool pageView)
        {
            Rectangle gridRectangle;
            int textOffset = 20;
            int currOffset = m_IndentWidth * (gridLine.Level + 1);
            int spacingVer = 1;

            bool isInternalVariable = false;
            // A row counts as internal when its item is flagged Internal or its first cell is not
            // Valid; internal rows use the italic font and the different brush, or red for inline
            // content.
            var isr = gridLine[0].ParameterSetItem;
            if (isr != null)
                isInternalVariable = isr.Internal || !gridLine[0].Valid;

            // Unselected rows, and every row in page view, take this branch; only the selected row
            // on screen gets the selection background drawn in the else branch.
            if (pageView || gridLine != m_SelectedLine)
            {
                // When the identifier column is narrower than the indent, there is no room for
                // text, so only the button, image and content column below are drawn.
                if (m_IdentifierCol.Width - currOffset > 0)
                {
                    gridRectangle = new Rectangle(currOffset + textOffset,
                        i * m_GridItemHeight + 1, m_IdentifierCol.Width - currOffset - textOffset,
                        m_GridItemHeight);

                    if (e.ClipRectangle.IntersectsWith(gridRectangle))
                    {
                        // There are three text styles. A checked item is drawn plain black. When
                        // IsMaximumChecked holds, internal rows are italic and use the different
                        // brush, and other rows are black in page view and use the read-only brush
                        // on screen. Otherwise the text goes through DrawRichText.
                        if (IsItemChecked(gridLine))
                            e.Graphics.DrawString(gridLine.Text, m_Font, Brushes.Black, gridRectangle, format);
                        else if (IsMaximumChecked())
                            if (pageView)
                                e.Graphics.DrawString(gridLine.Text, isInternalVariable ? m_ItalicFont : m_Font,
                                    isInternalVariable ? m_DifferentBrush : Brushes.Black, gridRectangle, format);
                            else
                                e.Graphics.DrawString(gridLine.Text, isInternalVariable ? m_ItalicFont : m_Font,
                                    isInternalVariable ? m_DifferentBrush : m_ReadOnlyTextBrush, gridRectangle, format);
                        else
                        {
                            Graphic.DrawRichText(e, gridLine.Text, m_Font, Color.Black, Color.Transparent,
                                gridRectangle, StringAlignment.Near, false);
                        }
                    }

                    // Without a separate content column, the first cell's content is drawn on the
                    // same line right after the identifier text. It starts at the measured text
                    // width converted to int plus 6 pixels of gap, so text measuring 50 pixels
                    // puts the content 56 pixels to the right of the text start.
                    if (!m_ShowContentAsColumn)
                    {
                        var tokenN = Convert.ToInt32(Graphic.Tokenize(e.Graphics, gridLine.Text, m_Font)) + 6;
                        gridRectangle = new Rectangle(gridRectangle.Left + tokenN,
                            i * m_GridItemHeight + 1,
                            gridRectangle.Width - tokenN, m_GridItemHeight);

                        if (e.ClipRectangle.IntersectsWith(gridRectangle))
                        {
                            // Content is drawn only when the container has at least one value
                            // column; otherwise gridLine[0] would have nothing meaningful to show.
                            if (this.ItemNodeContainer.ColumnNumber > 0)
                            {
                                Graphic.DrawRichText(e, gridLine[0].Content,
                                    isInternalVariable ? m_ItalicFont : m_FontContent,
                                    isInternalVariable
                                        ? Color.Red
                                        : SiemensColor.PropertyGrid_Cat_ForeGround, Color.Transparent, gridRectangle,
                                    StringAlignment.Near, false);
                            }
                        }
                    }
                }
            }
            else
            {
                // The selection band starts at x=0 and covers the whole identifier column. It
                // starts one pixel higher than the text rectangles, which use +1, so the fill
                // covers the row edges. Its colour depends on whether the grid currently has
                // focus.
                gridRectangle = new Rectangle(0, i * m_GridItemHeight - 1, m_IdentifierCol.Width, m_GridItemHeight);
                if (m_IsFocused)
                    using (var b = new SolidBrush(SiemensColor.PropertyGrid_Selection_BackGround))
                        e.Graphics.FillRectangle(b, gridRectangle);
                else
                    using (var b = new SolidBrush(SiemensColor.PropertyGrid_Inactive_Selection_BackGround))
                        e.Graphics.FillRectangle(b, gridRectangle);

                if (m_IdentifierCol.Width - currOffset > 0)
                {
                    gridRectangle = new Rectangle(currOffset + textOffset, i * m_GridItemHeight + 1,
                        m_IdentifierCol.Width - currOffset - textOffset, m_GridItemHeight);

                    // The selected row always uses rich text in black, whatever its checked or
                    // internal state.
                    if (e.ClipRectangle.IntersectsWith(gridRectangle))
                    {
                        Graphic.DrawRichText(e, gridLine.Text, m_Font, Color.Black, Color.Transparent,
                            gridRectangle, StringAlignment.Near, false);
                    }

                    if (!m_ShowContentAsColumn)
                    {
                        // Same inline content placement as in the unselected branch, so the
                        // content does not shift when a row becomes selected.
                        var tokenN = Convert.ToInt32(Siemens.Automation.PMC.Controls.Utils.Graphic.Tokenize(e.Graphics, gridLine.Text, m_Font)) + 6;
                        gridRectangle = new Rectangle(gridRectangle.Left + tokenN,
                            i * m_GridItemHeight + 1,
                            gridRectangle.Width - tokenN, m_GridItemHeight);
                        if (e.ClipRectangle.IntersectsWith(gridRectangle))
                        {
                            if (this.ItemNodeContainer.ColumnNumber > 0)
                            {
                                Graphic.DrawRichText(e, gridLine[0].Content,
                                    isInternalVariable ? m_ItalicFont : m_FontContent,
                                    isInternalVariable
                                        ? Color.Red
                                        : SiemensColor.PropertyGrid_Cat_ForeGround, Color.Transparent, gridRectangle,
                                    StringAlignment.Near, false);
                            }
                        }
                    }
                }
            }

            // In column mode, the content goes into m_ContentArea1 for every row, selected or not,
            // without a clip-rectangle test.
            if (m_ShowContentAsColumn)
            {
                gridRectangle = new Rectangle(m_ContentArea1.Left, i * m_GridItemHeight + 1, m_ContentArea1.Width,
                    m_GridItemHeight);
                e.Graphics.DrawString(gridLine[0].Content, isInternalVariable ? m_ItalicFont : m_Font,
                    isInternalVariable ? m_DifferentBrush : Brushes.Black, gridRectangle, format);
            }

            // This rectangle, starting at the indent and not shifted by textOffset, is where the
            // folder button and the item image are placed.
            gridRectangle = new Rectangle(currOffset, i * m_GridItemHeight + spacingVer, m_IdentifierCol.Width - currOffset,
                m_GridItemHeight);

            var clipRect = e.ClipRectangle;

            // Only rows with children get a folder button, and it shows the open or closed style
            // according to Expanded.
            if (gridLine.Children.Count > 0)
                DrawButton(e.Graphics, gridRectangle,
                    gridLine.Expanded ? ButtonStyle.FolderOpen : ButtonStyle.FolderClosed);

            // Resets the clip to the paint event's clip rectangle before the image is drawn, so
            // the image is clipped to the repainted area whatever clip was set earlier on this
            // Graphics.
            e.Graphics.SetClip(clipRect);

            DrawImage(e.Graphics, gridLine, gridRectangle);


            // The description splitter and text box are shown only on screen with
            // ShowDescriptionField set. In every other case the text box is hidden, so it does not
            // stay visible in page view.
            if (ShowDescriptionField && !pageView)
            {
                var descriptionSplitterBounds = GetDescriptionSplitterBounds();
                using (var b = new SolidBrush(SiemensColor.PropertyGrid_Description_Splitter_BackGround))
                    e.Graphics.FillRectangle(b, descriptionSplitterBounds);

                var descriptionBounds = GetDescriptionBounds();
                ShowDescriptionTextbox(descriptionBounds, e.Graphics);
            }
            else
                DescriptionTextbox.Visible = false;
        }

        /// <summary>
        /// Counts a line plus all of its descendants recursively, whether or not they are expanded.
        /// For example, a node with two children, one of which has three children, gives 1 + 1 + (1
        /// + 3) = 6.
        /// </summary>
        int GetNestedItemCount(ItemNodeLine gridLine)
        {
            return 1 + gridLine.Children.Sum(x => GetNestedItemCount(x));
        }

        /// <summary>
        /// Scrolls by p pixels, converted to whole rows by integer division, which truncates toward
        /// zero. With a row height of 20, p=45 moves down 2 rows and p=-45 moves up 2 rows.
        /// </summary>
        void MoveFirstPosition(int p)
        {
            var itemNumber = ItemNodeContainer.GetPotentialVisibleLineCount();

            int count = p / m_GridItemHeight;

            m_FirstVisibleItem += count;
            // The first row is clamped below at 0 and then above at line count minus visible
            // count. The upper clamp keeps the last page full instead of scrolling past the final
            // line.
            if (m_FirstVisibleItem < 0)
                m_FirstVisibleItem = 0;


           if( m_FirstVisibleItem > itemNumber - m_VisibleItemCount)
                m_FirstVisibleItem = itemNumber - m_VisibleItemCount;


            // The pixel scroll value is always rebuilt from the row index, so after any move it is
            // an exact multiple of m_GridItemHeight.
            m_ScrollValue = m_FirstVisibleItem*m_GridItemHeight;

            vScrollBar.Value = m_ScrollValue;

            Invalidate(true);

            // UpdateVisibleState runs after the invalidate request, so it sees the new
            // m_FirstVisibleItem.
            UpdateVisibleState();
        }

        /// <summary>
        /// Scroll-bar handler. It refuses the move when the open editor cannot be hidden. In that
        /// case m_ScrollValue keeps the old value, and vScrollBar_ValueChanged then writes that
        /// value back to the bar, snapping the thumb back.
        /// </summary>
        private void ItemGrid_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
        {
            if (e.NewValue == e.OldValue)
                return;

            if (!HideEditor(true))
            {
                m_ScrollValue = e.OldValue;
                return;
            }

            m_ScrollValue = e.NewValue;

            // Converts the requested pixel position into a relative move from the current first
            // row. For example, with a row height of 20, first row 3 (60 px) and NewValue 130, it
            // passes 70, which MoveFirstPosition turns into +3 rows.
            if (e.NewValue != m_FirstVisibleItem*m_GridItemHeight && e.NewValue != e.OldValue)
            {
                MoveFirstPosition(e.NewValue - m_FirstVisibleItem*m_GridItemHeight);
            }
        }

        /// <summary>
        /// Forces the bar to whatever value Scroll or MoveFirstPosition last accepted, so the bar
        /// never shows a position the grid rejected.
        /// </summary>
        private void vScrollBar_ValueChanged(object sender, EventArgs e)
        {
            vScrollBar.Value = m_ScrollValue;
        }

        /// <summary>
        /// The wheel is ignored while any editor is open.
        /// </summary>
        private void ItemGrid_MouseWheel(object sender, MouseEventArgs e)
        {
            if (m_CurrentEditor != null)
                return;

            if (!HideEditor(true))
                return;

            // A standard wheel notch of 120 gives 120/40 = 3 rows. The sign is inverted so
            // wheel-up (positive Delta) scrolls toward the top: with a row height of 20,
            // MoveFirstPosition receives -60. A Delta below 40 gives 0 after integer division and
            // moves nothing.
            MoveFirstPosition(e.Delta / 40 * m_GridItemHeight * -1);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Painting is skipped entirely while the container reports Busy, so a half-updated
            // line tree is never drawn.
            if (m_ItemNodeContainer.Busy)
                return;
            Draw(e, false);
        }

        public void Scale()
        {
            // A width of exactly 199 returns at once. Any smaller width is raised to 200, and
            // assigning Width raises size-change handling again, which re-enters Scale with the
            // new width.
            if (this.Size.Width == 199)
                return;

            InitializeControl();
            if (this.Width < 199)
                this.Width = 200;

            // The order matters: the visible row count feeds the scroll bar range, and both come
            // before the editor width and layout are recalculated. Refresh then repaints
            // synchronously.
            SetVisibleCount();

            SetVScrollBar();

            CaluculateEditWidth();

            SetEditorLayout();

            this.Refresh();
        }

        private void LayoutScrollBar()
        {
            // The border takes BorderWidth on each side, so half of borderWidth is the inset. With
            // BorderWidth 1 the bar sits 1 pixel in from the top and right, and its height is the
            // content height + 1 - 2.
            int borderWidth = ShowBorder ? 2 * BorderWidth : 0;

            vScrollBar.Location = new Point(this.Width - vScrollBar.Width - borderWidth / 2, borderWidth / 2);

            int height = GetPropertyContentBounds().Height + 1 - borderWidth;
            vScrollBar.Size = new Size(vScrollBar.Width, height);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            // The base call raises SizeChanged for other listeners first. The scroll bar is then
            // laid out before Scale recalculates the visible rows.
            base.OnSizeChanged(e);
            LayoutScrollBar();
            Scale();
        }

        #region IPaintable Members

        public void Painting(PaintEventArgs e)
        {
            // IPaintable entry point; draws in page view, so there is no selection highlight or
            // description pane.
            Draw(e, true);
        }

        #endregion

        #region Public Method
        public void OnlineReceiver_OnlineParameterSetChanged(object sender, OnlineParameterSetRefreshedEventArg e)
        {
            // The tree is updated only when a new collection arrives. The layout rebuild and the
            // forced editor close after it run in every case.
            if (e.Collection != null)
                ItemNodeContainer.UpdateItemNodeLineTree(1, e.Collection);

            InitializeControl();
            SetVisibleCount();
            SetVScrollBar();
            // HideEditor(false) is used here without first trying the true variant, so any open
            // editor is closed after the refresh.
            HideEditor(false);
            Invalidate(true);
        }
        #endregion

        #region Other Events
        private void m_DropDownBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Escape)
                HideEditor(false);
        }

        private void m_DropDownBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            int index = -1;
            // When the box lists every collection item, its positions match the collection one to
            // one. Otherwise the item is found by comparing display text, and the first match
            // wins.
            if (m_DropDownBox.Items.Count == m_DropDownCollectionItems.Length)
                index = m_DropDownBox.SelectedIndex;
            else
                for (int i = 0; i < m_DropDownCollectionItems.Length; i++)
                {
                    if (m_DropDownCollectionItems[i].Text == m_DropDownBox.Items[m_DropDownBox.SelectedIndex].ToString())
                    {
                        index = i;
                        break;
                    }
                }

            // No match means the selected text is not in the collection, so nothing is written.
            if (index == -1)
                return;

            IProperty prop = (IProperty)m_SelectedLine[0].ParameterSetItem;
            var value = prop.Value;
            // An unchanged value issues no command. A new value is parsed from ValueMember using
            // the property's scale and the invariant culture before it is sent through the command
            // processor.
            if (value.ToString() == m_DropDownCollectionItems[index].ValueMember)
                return;

            string newValueString = m_DropDownCollectionItems[index].ValueMember;
            CommandProcessor.Instance.Do(new CommandSetItemValue(prop, value.FromString(newValueString, prop.GetScale(), CultureInfo.InvariantCulture)));

            // After a successful change, the dropdown editor is closed.
            if (m_CurrentEditor != null)
                HideEditor(false);
        }

        private void m_FloatBox_ValueChanged(object sender, EventArgs e)
        {
            // Floats are compared with a tolerance of 0.00001, so rounding noise does not produce
            // a command. When the values match, Snyc is called on the box instead.
            if (Math.Abs((((IProperty)m_SelectedLine[0].ParameterSetItem)).Value.ToFloat() - m_FloatBox.NumValue) > 0.00001)
            {
                CommandProcessor.Instance.Do(new CommandSetItemValue(((IProperty)m_SelectedLine[0].ParameterSetItem), m_FloatBox.NumValue));
            }
            else
            {
                m_FloatBox.Snyc();
            }
        }

        private void m_NumericBox_ValueChanged(object sender, EventArgs e)
        {
            // DoValidate runs before Value is read, so the comparison and the command use the
            // validated number.
            NumericEdit.DoValidate();
            if (((IProperty)m_SelectedLine[0].ParameterSetItem).Value.ToInt() != NumericEdit.Value)
            {
                CommandProcessor.Instance.Do(new CommandSetItemValue(((IProperty)m_SelectedLine[0].ParameterSetItem), NumericEdit.Value));
            }
        }

        private void m_IPAddressBox_ValueChanged(object sender, EventArgs e)
        {
            // Addresses are compared as display strings, so a change that renders identically
            // issues no command.
            if (((IProperty)m_SelectedLine[0].ParameterSetItem).Value.ToDisplayString() != m_IPAddressBox.GetIPAddress())
            {
                CommandProcessor.Instance.Do(new CommandSetItemValue(((IProperty)m_SelectedLine[0].ParameterSetItem), m_IPAddressBox.GetIPAddress()));
            }
        }

        private void m_MLFBEditor_ValueChanged(object sender, EventArgs e)
        {
            if (((IProperty)m_SelectedLine[0].ParameterSetItem).Value.ToDisplayString() != m_MLFBEditor.Text)
                CommandProcessor.Instance.Do(new CommandSetItemValue(((IProperty)m_SelectedLine[0].ParameterSetItem), m_MLFBEditor.Text));
        }

        private void m_DateBox_ValueChanged(object sender, EventArgs e)
        {
            // Only the date parts are compared, so changing just the time of day issues no
            // command.
            if (((IProperty)m_SelectedLine[0].ParameterSetItem).Value.ToDateTime().Date != m_DateBox.Value.Date)
                CommandProcessor.Instance.Do(new CommandSetItemValue(((IProperty)m_SelectedLine[0].ParameterSetItem), m_DateBox.Value));
        }

        private void m_DateBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Escape)
                HideEditor(false);
        }

        /// <summary>
        /// Re-applies localized text after a culture switch: node names, each column's display
        /// strings, the description, the context-menu captions from the resources, and the close
        /// and lock tooltips.
        /// </summary>
        [UsedImplicitly]
        public void ChangeCulture(CultureInfo culture)
        {

            ItemNodeContainer.RefreshNames();
            for (int i = 0; i < this.ItemNodeContainer.ColumnNumber; i++)
                ItemNodeContainer.RefreshDisplayStrings(i);
            ChangeDescription();
            var resources = new ComponentResourceManager(typeof(ItemGrid));
            resources.ApplyResources(CutMenuItem, "CutMenuItem");
            resources.ApplyResources(CopyMenuItem, "CopyMenuItem");
            resources.ApplyResources(PasteMenuItem, "PasteMenuItem");
            resources.ApplyResources(ExpandAllMenuItem, "ExpandAllMenuItem");
            resources.ApplyResources(CollapseAllMenuItem, "CollapseAllMenuItem");
            //tooltip
            m_ToolTip.SetSiemensToolTipContent(siemensCloseBtn2, Resource.ToolTipClose);
            m_ToolTip.SetSiemensToolTipContent(siemensCloseBtn3, Resource.ToolTipClose);
            m_ToolTip.SetSiemensToolTipContent(siemensCloseBtn4, Resource.ToolTipClose);
            m_ToolTip.SetSiemensToolTipContent(pBLock, Resource.ToolTipLock);
        }

        /// <summary>
        /// Routes cut, copy and paste to whichever editor is open. With no editor open the command
        /// is ignored. NumericEdit is the one editor whose clipboard handling is done here, not in
        /// the editor itself.
        /// </summary>
        internal void ProcessSysCommand(SysCommand cmd)
        {
            if (m_CurrentEditor != null)
            {
                if (m_CurrentEditor == m_TextBox)
                {
                    m_TextBox.ProcessSysCommand(cmd);
                }
                else if (m_CurrentEditor == m_TimeBox)
                {
                    m_TimeBox.ProcessSysCommand(cmd);
                }
                else if (m_CurrentEditor == m_DropDownBox)
                {
                    m_DropDownBox.ProcessSysCommand(cmd);
                }
                else if (m_CurrentEditor == m_FloatBox)
                {
                    m_FloatBox.ProcessSysCommand(cmd);
                }
                else if (m_CurrentEditor == m_IPAddressBox)
                {
                    m_IPAddressBox.ProcessSysCommand(cmd);
                }
                else if (m_CurrentEditor == m_MLFBEditor)
                {
                    m_MLFBEditor.ProcessSysCommand(cmd);
                }
                else if (m_CurrentEditor == m_DateBox)
                {
                    m_DateBox.ProcessSysCommand(cmd);
                }
                else if (m_CurrentEditor == NumericEdit)
                {
                    switch (cmd)
                    {
                        case SysCommand.Copy:
                            // Copy with no selection copies the whole text. An empty result does
                            // not touch the clipboard.
                            string selText = NumericEdit.SelectionLength == 0 ? NumericEdit.Text : NumericEdit.Text.Substring(NumericEdit.SelectionStart, NumericEdit.SelectionLength);
                            if (!string.IsNullOrEmpty(selText))
                            {
                                Clipboard.SetText(selText);
                            }
                            break;
                        case SysCommand.Cut:
                            // Cut acts only on the selection, so an empty selection does nothing.
                            // The caret stays where the removed text began.
                            selText = NumericEdit.Text.Substring(NumericEdit.SelectionStart, NumericEdit.SelectionLength);
                            if (!string.IsNullOrEmpty(selText))
                            {
                                Clipboard.SetText(selText);
                                int selStart = NumericEdit.SelectionStart;
                                string newText = NumericEdit.Text.Remove(selStart, NumericEdit.SelectionLength);
                                NumericEdit.Text = newText;
                                NumericEdit.SelectionStart = selStart;
                            }
                            break;
                        case SysCommand.Paste:
                            if (Clipboard.ContainsText())
                            {
                                // Paste replaces the selection and puts the caret after the
                                // inserted text. For example, "1234" with selection start 1 and
                                // length 2, pasting "9", gives "194" with the caret at 2.
                                int selStart = NumericEdit.SelectionStart;
                                string newText = NumericEdit.Text.Remove(selStart, NumericEdit.SelectionLength);
                                string selectedText = Clipboard.GetText();
                                newText = newText.Insert(selStart, selectedText);
                                NumericEdit.Text = newText;
                                NumericEdit.SelectionStart = selStart + selectedText.Length;
                            }
                            break;
                    }
                }
            }
        }

        private void ItemGrid_Enter(object sender, EventArgs e)
        {
            // The filter and its RMouseDown handler are added here and removed in ItemGrid_Leave.
            // The two must stay paired.
            m_MessageFilter.RMouseDown += MessageFilter_RMouseDown;
            Application.AddMessageFilter(m_MessageFilter);

            m_IsFocused = true;
            Invalidate(true);
        }

        private void ItemGrid_Leave(object sender, EventArgs e)
        {
            // Unless the grid is closing, it tries HideEditor(true) first and forces
            // HideEditor(false) when that fails, so no editor stays open after focus leaves.
            if (!m_Closing && !HideEditor(true))
                HideEditor(false);

            m_MessageFilter.RMouseDown -= MessageFilter_RMouseDown;
            Application.RemoveMessageFilter(m_MessageFilter);
            m_IsFocused = false;
            Invalidate(true);
        }

        private void BeforeRuntimeModeChanged(object sender, RuntimeEventArgs e)
        {
            // Only mode changes of devices shown in this grid close the editor and trigger a
            // repaint.
            if (m_ItemNodeContainer.Devices.Contains(e.Device))
            {
                if (!HideEditor(true))
                {
                    HideEditor(false);
                }
                Invalidate();
            }
        }

        private void AfterRuntimeModeChanged(object sender, RuntimeEventArgs e)
        {
            Invalidate();
        }

        public void CloseCockpit()
        {
            // The editor is hidden before Dispose, so the control cannot be used after this call.
            HideEditor(true);
            Dispose();
        }

        public void CreateCockpit()
        {
            // Each handler is removed before it is added, so repeated calls leave exactly one
            // subscription per event.
            m_Closing = false;
            Runtime.Runtime.Instance.BeforeRuntimeModeChanged -= BeforeRuntimeModeChanged;
            Runtime.Runtime.Instance.BeforeRuntimeModeChanged += BeforeRuntimeModeChanged;
            Runtime.Runtime.Instance.AfterRuntimeModeChanged -= AfterRuntimeModeChanged;
            Runtime.Runtime.Instance.AfterRuntimeModeChanged += AfterRuntimeModeChanged;
        }

        internal void RestoreExpandedState(Dictionary<TypeId, Dictionary<string, bool>> expandedStates, TypeId deviceType)
        {
            SetExpandedStateMemento(expandedStates, deviceType);
        }

        internal Dictionary<string, bool> CreateExpandedStateMemento(IEnumerable<ItemNodeLine> lines)
        {
            // Keyed by line Name. ToDictionary throws if two lines share a name.
            return lines.ToDictionary(
                    itemNodeLine => itemNodeLine.Name,
                    itemNodeLine => itemNodeLine.Expanded);
        }

        void SetExpandedStateMemento(Dictionary<TypeId, Dictionary<string, bool>> expandedStates, TypeId deviceType)
        {
            // Lines are visited last to first. Only lines with a stored entry for this device type
            // and a different current state are toggled.
            foreach (var itemNodeLine in this.ItemNodeContainer.Lines.Reversed())
            {
                if (expandedStates.ContainsKey(deviceType) && expandedStates[deviceType].ContainsKey(itemNodeLine.Name))
                {
                    var isExpanded = expandedStates[deviceType][itemNodeLine.Name];
                    if (itemNodeLine.Expanded != isExpanded)
                    {
                        ExpandNoExpandAll(itemNodeLine, isExpanded);
                    }
                }
            }
        }

        private void CutMenuItem_Click(object sender, EventArgs e)
        {
            ProcessSysCommand(SysCommand.Cut);
        }

        private void CopyMenuItem_Click(object sender, EventArgs e)
        {
            ProcessSysCommand(SysCommand.Copy);
        }

        private void PasteMenuItem_Click(object sender, EventArgs e)
        {
            ProcessSysCommand(SysCommand.Paste);
        }

        private void siemensCloseBtn_Click(object sender, EventArgs e)
        {
            if (sender is SiemensHotKeyBtn)
            {
                // The column number to close comes from the clicked button's Tag.
                int column = Convert.ToInt16((sender as SiemensHotKeyBtn).Tag);
                CloseColumn(column);
            }
        }

        private void ExpandAllMenuItem_Click(object sender, EventArgs e)
        {
            ExpandNoExpandAll(true);
        }

        private void CollapseAllMenuItem_Click(object sender, EventArgs e)
        {
            ExpandNoExpandAll(false);
        }

        private void toolTipTimer_Tick(object sender, EventArgs e)
        {
            // The timer fires once per start because it disables itself first. The line under the
            // mouse shows its error text only while no editor is open.
            toolTipTimer.Enabled = false;
            int lineTab;   
            var line = GetVisibleLine(PointToClient(Control.MousePosition),out lineTab);
            if (m_CurrentEditor == null && line != null && line.ErrorText.IsNotNullOrEmpty())
            {
                toolTip.ShowFixToolTip(Control.MousePosition, line.ErrorText, string.Empty, null, ToolTipLocationEnum.Control);
            }
        }

        private void ItemGrid_MouseLeave(object sender, EventArgs e)
        {
            // The timer is stopped as well, so a pending tick cannot pop the tooltip up after the
            // mouse has left.
            toolTip.Hide();
            toolTipTimer.Enabled = false;
        }

        //Do not delete !,to show description window
        private void vScrollBar_MouseEnter(object sender, EventArgs e)
        {
            // Focusing the grid runs ItemGrid_Enter, which installs the message filter and marks
            // the grid focused before repainting.
            this.Focus();
        }
        #endregion
    }
}
