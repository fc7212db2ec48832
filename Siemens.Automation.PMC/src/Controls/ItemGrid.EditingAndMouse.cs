/*
 * Handles the property grid's in-place editing, scrolling, tree expand and collapse, and mouse
 * interaction. Edits are committed through CommandProcessor as CommandSetItemValue commands.
 * Layout changes follow a fixed sequence: SetVisibleCount, then SetVScrollBar, which calls
 * CaluculateEditWidth, then SetEditorLayout. Mouse handlers share m_MouseAction as a small state
 * machine: MouseDown starts a splitter or description drag, MouseMove applies it or sets hover and
 * link states, and MouseUp ends a drag. m_SelectedLine, m_SelectionIndex and m_CurrentEditor are
 * shared by selection, editing and editor placement.
 */
using DevExpress.XtraEditors;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Commands;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Utils;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Controls
{
	/// <summary>
	/// Zeichnung des Attributdisplays.
	/// </summary>
	public partial class ItemGrid : UserControl, Siemens.Automation.PMC.Controls.IPaintable
	{
        /// <summary>
        /// Picks the error text for a rejected value. The station-name test on the name suffix is
        /// checked first and wins over any conformance expression. Properties matching neither rule
        /// get an empty string.
        /// </summary>
        private string GetErrorMessage(IProperty property)
        {
            if (property.Name.EndsWith("StationName") || property.Name.EndsWith("STATION_NAME"))
            {
                return Properties.Resource.ErrorMsgPNModuleStationNameFormat_CAT_MESSAGE;
			}
            if (property.ConformanceExpression.IsNotNullOrEmpty())
            {
                // This is an exact string comparison with this one pattern, not a regex
                // evaluation. Any other non-empty expression gets the generic input message, which
                // includes property.Text.
                if (property.ConformanceExpression == "^[ -~]*$")
                {
                    return string.Format(Properties.Resource.ErrorMsgDevicePropertyFormat_CAT_MESSAGE);
                }
                return string.Format(Properties.Resource.ErrorMsgDevicePropertyInput_CAT_MESSAGE, property.Text);
            }
            return "";
        }
        /// <summary>
        /// Uses the same name-suffix test as GetErrorMessage, so only station-name properties get a
        /// details text.
        /// </summary>
        private string GetErrorMessageDetails(IProperty property)
        {
            if (property.Name.EndsWith("StationName") || property.Name.EndsWith("STATION_NAME"))
            {
                return Properties.Resource.ErrorMsgDetailsPNModuleStationNameFormatDetails_CAT_MESSAGEDETAILS;
            }
            return "";
        }
        /// <summary>
        /// Commits the text box content to the property in the first cell of the selected line, so
        /// a line must be selected. Non-property items and read-only properties are skipped. The
        /// comparison with the current display string means that leaving the text unchanged issues
        /// no command.
        /// </summary>
        private void ProcessEdit()
        {
            IProperty property = m_SelectedLine[0].ParameterSetItem as IProperty;
            if (property != null && !property.IsReadOnly() && property.Value.ToDisplayString() != m_TextBox.Text)
            {
                CommandProcessor.Instance.Do(new CommandSetItemValue(property, m_TextBox.Text));
            }
        }
        /// <summary>
        /// Commits the time editor to the selected line's property. The stored value and the parsed
        /// entry are compared as long time strings, so a change to the date part alone issues no
        /// command. For example, a stored 08:15:00 and a typed "8:15" give the same string, and
        /// nothing is sent.
        /// </summary>
        private void ProcessTimeEdit()
        {
            IProperty property = m_SelectedLine[0].ParameterSetItem as IProperty;
            if (property != null)
            {
                DateTime dateTime;
                if (!DateTime.TryParse(m_TimeBox.Text, out dateTime))
                {
                    // An entry that fails the culture-dependent parse, such as empty text, falls
                    // back to midnight parsed with the invariant culture. Such input is therefore
                    // stored as 00:00:00 instead of being rejected.
                    DateTime.TryParse("00:00:00", CultureInfo.InvariantCulture, DateTimeStyles.None, out dateTime);
                }

                if (property.Value.ToDateTime().ToLongTimeString() != dateTime.ToLongTimeString())
                {
                    CommandProcessor.Instance.Do(new CommandSetItemValue(property, dateTime));
                }
            }
        }
        /// <summary>
        /// Hides the tooltip so it does not cover the editor. m_CurrentEditor must be set before
        /// SetEditorLayout runs, because that method does nothing while it is null. A SpinEdit gets
        /// its content selected so that typing replaces the old number.
        /// </summary>
        private void ShowEditor(Control editor)
        {
            toolTip.Hide();

            editor.Visible = true;
            m_CurrentEditor = editor;
            SetEditorLayout();
            editor.Focus();

            SpinEdit m_Spinbox =  editor as SpinEdit;
            if (m_Spinbox != null)
            {
                m_Spinbox.SelectAll();
            }
        }
        /// <summary>
        /// Counts the whole rows that fit in the content area below the optional header row. It
        /// also records whether a partial row remains. For example, a height of 100 with 18-pixel
        /// rows and the header shown leaves 82, which gives 4 rows with 10 pixels left over, so
        /// m_LastLineHalfDisplayed becomes true.
        /// </summary>
        private int GetMaxVisible()
        {
            int itemHeight = ShowHeader ? m_GridItemHeight : 0;
            int height = GetPropertyContentBounds().Height - itemHeight;
            int count = height / m_GridItemHeight;
            m_LastLineHalfDisplayed = (height % m_GridItemHeight) > 0;
            // A content area shorter than the header gives a negative height, and integer division
            // can then go below zero, so the count is clamped to 0.
            count = count < 0 ? 0 : count;
            return count;
        }
        /// <summary>
        /// The visible count is the smaller of the rows that fit and the lines that could be shown.
        /// If the first visible line is too far down and would leave empty rows, the view is
        /// scrolled back by the excess in pixels. For example, with 10 lines, 6 visible and the
        /// first at 7: 10 - 6 - 7 = -3 rows, so MoveFirstPosition receives -3 times the row height.
        /// </summary>
        private void SetVisibleCount()
        {
            int maxCount = GetMaxVisible();
            int potentialCount = this.ItemNodeContainer.GetPotentialVisibleLineCount();
            m_VisibleItemCount = (maxCount < potentialCount) ? maxCount : potentialCount;
            if (m_FirstVisibleItem > potentialCount - m_VisibleItemCount)
            {
                MoveFirstPosition((potentialCount - m_VisibleItemCount - m_FirstVisibleItem) * m_GridItemHeight);
            }
            UpdateVisibleState();
        }
        /// <summary>
        /// Scroll values are in pixels, and LargeChange is one page, so this must run after
        /// SetVisibleCount. The bar shows only when more lines exist than fit. The
        /// m_VscrollBarVisible flag is set before CaluculateEditWidth is called, because that
        /// method subtracts the bar width from the content column only when the flag is set.
        /// </summary>
        private void SetVScrollBar()
        {
            vScrollBar.Maximum = this.ItemNodeContainer.GetPotentialVisibleLineCount() * m_GridItemHeight;
            vScrollBar.SmallChange = m_GridItemHeight;
            vScrollBar.LargeChange = m_VisibleItemCount * m_GridItemHeight;
            vScrollBar.Visible = m_VscrollBarVisible = (this.ItemNodeContainer.GetPotentialVisibleLineCount() > m_VisibleItemCount);
            CaluculateEditWidth();
        }
        /// <summary>
        /// Switches the container's difference filter, then rebuilds the visible count, the scroll
        /// bar and the editor state for the new set of lines.
        /// </summary>
        public void SetShowOnlyDifferences(bool toggle)
        {
            this.ItemNodeContainer.ShowOnlyDifferences = toggle;
            PrepareItemGrid();
        }
        /// <summary>
        /// Shared relayout sequence. The editor is closed with HideEditor(false) and its result is
        /// ignored, whereas the HideEditor(true) calls elsewhere abort their action when they
        /// return false. Invalidate(true) also repaints the child controls.
        /// </summary>
        private void PrepareItemGrid()
        {
            SetVisibleCount();
            SetVScrollBar();
            HideEditor(false);
            this.Invalidate(true);
        }
        /// <summary>
        /// Rebuilds the difference tree in the container before the grid is laid out again.
        /// </summary>
        public void ResetShowOnlyDifference()
        {
            this.ItemNodeContainer.BuildItemNodeLineDiffTree();
            PrepareItemGrid();
        }
        /// <summary>
        /// InitializeControl runs before PrepareItemGrid so that the layout is computed for the new
        /// set of columns.
        /// </summary>
        public void AddParameterSetItems(IEnumerable<IParameterSetItem> value)
        {
            this.ItemNodeContainer.AddItemNodeLineTree(value);
            InitializeControl();
            PrepareItemGrid();
        }
        public void RemoveParameterSetItems(IProjectItemHandle handle)
        {
            // A position of -1 means the handle is not shown in the grid, and the method returns
            // without hiding buttons or changing the layout.
            int removeIndex = this.ItemNodeContainer.GetParameterSetPos(handle);
             if (removeIndex == -1)
                  return;
            // The close buttons are hidden before the tree is removed, as in CloseColumn.
            siemensCloseBtn2.Visible = false;
            siemensCloseBtn3.Visible = false;
            siemensCloseBtn4.Visible = false;

            this.ItemNodeContainer.RemoveItemNodeLineTree(removeIndex );
            InitializeControl();
            PrepareItemGrid();
        }
        /// <summary>
        /// The control is reinitialized and scrolled back to the top only when InitItemNodeLineTree
        /// returns true; otherwise the scroll position is kept. The editor is not hidden here.
        /// SetEditorLayout moves an open editor to the row at m_SelectionIndex, and the selection
        /// is then reapplied by index.
        /// </summary>
        public void SetParameterSetItems(IEnumerable<IParameterSetItem> value)
        {
            if (this.ItemNodeContainer.InitItemNodeLineTree(value))
            {
                InitializeControl();
                m_FirstVisibleItem = 0;
            }
            SetVisibleCount();
            SetVScrollBar();
            SetEditorLayout();
            SetSelection(m_SelectionIndex);
            this.Invalidate();
        }
        /// <summary>
        /// Rebuilds the description text: the header in the category font followed by a newline,
        /// then the body in the normal font when it is not blank. Each SelectionFont assignment
        /// comes before the text insertion it is meant to style.
        /// </summary>
        public void ChangeDescription()
		{
			DescriptionTextbox.Text = "";
			DescriptionTextbox.SelectionFont = m_CategoryFont;
			DescriptionTextbox.SelectedText = GetDescriptionHeader() + Environment.NewLine;

			if (GetDescriptionText().Trim() != string.Empty)
			{
				DescriptionTextbox.SelectionFont = m_Font;
				DescriptionTextbox.SelectedText += GetDescriptionText();
			}
		}
        /// <summary>
        /// Toggles the selected line. With no selection it does nothing.
        /// </summary>
        private void ExpandNoExpand()
        {
            if (m_SelectedLine != null)
            {
                ExpandNoExpand(m_SelectedLine, !m_SelectedLine.Expanded);
            }
        }

        /// <summary>
        /// Returns false only when the open editor cannot be hidden, which lets the recursive
        /// ExpandNoExpandAll stop. A line without children, or one already in the requested state,
        /// returns true without changes. Lines are stored flat in m_ItemNodeContainer, with a
        /// line's descendants directly after it from Index + 1. GetNestedItemCount includes the
        /// line itself, hence the -1.
        /// </summary>
        private bool ExpandNoExpand(ItemNodeLine toggleLine, bool expanded)
        {
            if (HideEditor(true) == false)
                return false;
            if (toggleLine != null && toggleLine.Expanded != expanded && toggleLine.Children.Count > 0)
            {
                int itemCount = GetNestedItemCount(toggleLine) - 1;

                // The new state is set before the loops, and the collapse branch hides every
                // descendant, including lines inside children that were expanded.
                toggleLine.Expanded = expanded;
                if (toggleLine.Expanded == false)
                {
                    List<ItemNodeLine> potentialExpand = new List<ItemNodeLine>();
                    for (int i = 0; i < itemCount; i++)
                    {
                        ItemNodeLine nodeLine = m_ItemNodeContainer[toggleLine.Index + 1 + i];
                        if (nodeLine.PotentialVisible)
                        {
                            potentialExpand.Add(nodeLine);
                            nodeLine.PotentialVisible = false;
                            nodeLine.Visible = false;
                        }
                    }
                }
                else
                {
                    // Expanding shows direct children and walks into expanded children, but skips
                    // the subtree of a collapsed child. For example, with children A (collapsed, 2
                    // descendants) and B, itemCount is 4. At i=0, A is shown and i jumps to 2. The
                    // loop then moves to 3 and shows B, while A's descendants stay hidden.
                    int rest = 0;
                    for (int i = 0; i < itemCount; i++)
                    {
                        ItemNodeLine nodeLine = m_ItemNodeContainer[toggleLine.Index + 1 + i];
                        nodeLine.PotentialVisible = true;
                        if (nodeLine.Expanded == false)
                        {
                            int nested = GetNestedItemCount(nodeLine) - 1;
                            i = i + nested;
                        }
                        rest++;
                    }
                }
                SetVisibleCount();
                SetVScrollBar();
                this.Invalidate();
            }
            return true;
        }

        /// <summary>
        /// Toggles the selected line and its entire subtree to the opposite of the selected line's
        /// current state. Unlike ExpandNoExpand(), this overload does not check for a null
        /// selection, so a line must be selected.
        /// </summary>
        private void ExpandNoExpandAll()
        {
            ExpandNoExpandAll(m_SelectedLine);
        }
        private void ExpandNoExpandAll(ItemNodeLine toggleLine)
        {
            ExpandNoExpandAll(toggleLine, !toggleLine.Expanded);
        }
        /// <summary>
        /// Applies the state to every top-level line and its subtree. It stops and returns false as
        /// soon as the editor cannot be hidden, and lines already processed keep their new state. A
        /// null Lines collection returns true.
        /// </summary>
        public bool ExpandNoExpandAll(bool expanded)
        {
            if (this.ItemNodeContainer.Lines != null)
            {
                foreach (ItemNodeLine line in this.ItemNodeContainer.Lines)
                {
                    if (ExpandNoExpandAll(line, expanded) == false)
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The parent is handled before its children. Each ExpandNoExpand call recalculates the
        /// visible count and the scroll bar.
        /// </summary>
        private bool ExpandNoExpandAll(ItemNodeLine toggleLine,bool expanded)
        {
            if (ExpandNoExpand(toggleLine, expanded) == false)
                return false;
            foreach (ItemNodeLine nodeLine in toggleLine.Children)
            {
                if (ExpandNoExpandAll(nodeLine, expanded) == false)
                    return false;
            }
            return true;
        }
        /// <summary>
        /// Ends a vertical or description splitter drag by releasing the mouse capture and
        /// recomputing the column widths. Link hover states are left for MouseMove to clear.
        /// </summary>
        private void ItemGrid_MouseUp(object sender, MouseEventArgs e)
        {
            switch (m_MouseAction)
            {
                case MouseAction.Splitter:
                case MouseAction.Description:
                    Capture = false;
                    m_MouseAction = MouseAction.None;
                    CaluculateEditWidth();
                    break;
            }
        }
        private void ItemGrid_MouseMove(object sender, MouseEventArgs e)
        {
            // The handler has three modes: dragging a column splitter, dragging the description
            // splitter, or, when neither drag is active, choosing the cursor and the link hover
            // state.
            int x = e.X, y = e.Y;
            switch (m_MouseAction)
            {
                case MouseAction.Splitter:
                    {
                        // The splitter is kept between its neighbours with a margin. The first
                        // splitter's left limit is m_SplitterMarginLeRi, and the last splitter's
                        // right limit is the client right edge minus that margin. For example,
                        // with positions [120, 300] and a between-margin of 20, dragging splitter
                        // 1 to x=130 clamps it to 140.
                        int leftScroll = m_SelectedSplitter > 0 ? m_SplitterPositions[m_SelectedSplitter - 1] + m_SplitterMarginBetween : m_SplitterMarginLeRi;
                        int rightScroll = m_SelectedSplitter + 1 == m_SplitterPositions.Count ? this.ClientRectangle.Right - m_SplitterMarginLeRi : m_SplitterPositions[m_SelectedSplitter + 1] - m_SplitterMarginBetween;
                        
                        if (x < leftScroll)
                            x = leftScroll;
                        else if (x > rightScroll)
                            x = rightScroll;

                        m_SplitterPositions[m_SelectedSplitter] = x;
                        // The hit area is 5 pixels wide around the new position, and the
                        // identifier column always ends at the first splitter.
                        m_SplitterArea[m_SelectedSplitter] = new Rectangle(x - 3, 0, 5, this.Height);
                        m_IdentifierCol = new Rectangle(0, 0, m_SplitterPositions[0], this.Height);
                        // CaluculateEditWidth may clamp the position again before the editor is
                        // moved. Refresh repaints immediately during the drag.
                        CaluculateEditWidth();
                        SetEditorLayout();
                        this.Refresh();
                    }
                    break;
                case MouseAction.Description:
                    // The separator is clamped so the description keeps half a splitter height at
                    // the bottom and the grid keeps two rows above. The description height is
                    // measured from the separator to the bottom. For example, with a client height
                    // of 400, a splitter height of 8 and y=300, the height is 400 - 300 - 4 = 96.
                    int sepNewPosition = y;
                    int sepMaxPos = this.ClientSize.Height - DescriptionSplitterHeight / 2;
                    int sepMinPos = 2 * m_GridItemHeight + DescriptionSplitterHeight / 2 + 1;

                    if (y > sepMaxPos)
                    {
                        sepNewPosition = sepMaxPos;
                    }
                    else if (y < sepMinPos)
                    {
                        sepNewPosition = sepMinPos;
                    }
                    // Dragging always leaves the minimized description state.
                    m_MinimizedDescriptionField = false;
                    DescriptionFieldHeight = this.ClientSize.Height - sepNewPosition - DescriptionSplitterHeight / 2;
                    SetVisibleCount();
                    LayoutScrollBar();
                    SetVScrollBar();
                    this.Invalidate(true);
                    break;
                default:
                    // The cursor resets to default and is then chosen by what lies under the
                    // mouse. The vertical split cursor appears only above the content bottom and
                    // over a line, and the loop stops at the first splitter area hit.
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                    foreach (Rectangle r in m_SplitterArea)
                    {
                        if (e.X > r.Left && e.X < r.Right
                                         && e.Y < GetPropertyContentBounds().Height)
                        {
                            int pos;
                            if (GetVisibleLine(e.Location, out pos) != null)
                            {
                                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.VSplit;
                            }
                            break;
                        }
                    }
                    // The description splitter band takes precedence: inside it the horizontal
                    // split cursor is set, and the line hover logic is skipped.
                    if (e.Y > GetDescriptionSplitterBounds().Top 
                        && e.Y < GetDescriptionSplitterBounds().Top + DescriptionSplitterHeight - 2 * BorderWidth)
                    {
                        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.HSplit; 
                    }
                    else
                    {
                        int pos;
                        ItemNodeLine line = GetVisibleLine(e.Location, out pos);
                        if (line != null)
                        {   
                            // The button hover logic applies only in single-column mode. The
                            // button is the 20-pixel square at the right end of the row, the same
                            // square OnMouseDown tests and SetEditorLayout leaves uncovered.
                            IProperty property = line[0].ParameterSetItem as IProperty;
                            //Handle mouse over for mlfb link
                            if (property != null && property.Button1 != Business.Properties.ButtonType.None
                                            && m_SplitterPositions.Count == 1)
                            {
                                Rectangle itemRectangle = GetItemNodeRectangle(pos);
                                Rectangle overlappingButtonArea = new Rectangle(itemRectangle.Right - 20, itemRectangle.Top, 20, 20);
                                Point mousePoint = new Point(e.X, e.Y);
                                if (overlappingButtonArea.Contains(mousePoint))
                                {
                                    // The pointed property and a link action are recorded, and
                                    // Refresh repaints with them. Both cockpit button types map to
                                    // the same GotoCockpit action.
                                    m_PropertyPointedByMouse = property;
                                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Hand;

                                    switch (property.Button1)
                                    {
                                        case Business.Properties.ButtonType.MlfbLinkValue:
                                        case Business.Properties.ButtonType.MlfbLinkText:
                                            m_ToolTip.ShowFixToolTip(this.PointToScreen(mousePoint),
                                                Properties.Resource.ProductLink,
                                                Properties.Resource.ProductCatalog,
                                                null, ToolTipLocationEnum.Control);
                                            m_MouseAction = MouseAction.MlfbLink;
                                            break;

                                        case Business.Properties.ButtonType.Email:
                                            m_ToolTip.ShowFixToolTip(this.PointToScreen(mousePoint),
                                                Properties.Resource.OpenEmailClient,
                                                 null,null, ToolTipLocationEnum.Control);
                                            m_MouseAction = MouseAction.Email;
                                            break;

                                        case Business.Properties.ButtonType.CockpitCommunication:
                                            m_ToolTip.ShowFixToolTip(this.PointToScreen(mousePoint),
                                                Properties.Resource.CockpitCommunicationLink,
                                                 null,null, ToolTipLocationEnum.Control);
                                            m_MouseAction = MouseAction.GotoCockpit;
                                            break;

                                        case Business.Properties.ButtonType.CockpitSecurity:
                                            m_ToolTip.ShowFixToolTip(this.PointToScreen(mousePoint),
                                                Properties.Resource.CockpitSecurityLink,
                                                null, null, ToolTipLocationEnum.Control);
                                            m_MouseAction = MouseAction.GotoCockpit;
                                            break;
                                    }
                                    Refresh();
                                }
                                else
                                {
                                    // Leaving the button square clears the hover state and the
                                    // tooltip.
                                    m_PropertyPointedByMouse = null;
                                    m_MouseAction = MouseAction.None;
                                    m_ToolTip.Hide();
                                    Refresh();
                                }
                            }
                            else
                            {
                                // Lines without a button, or any line in multi-column mode, clear
                                // a leftover link state from an earlier hover.
                                m_ToolTip.Hide();
                                if (m_MouseAction == MouseAction.MlfbLink || m_MouseAction == MouseAction.Email || m_MouseAction == MouseAction.GotoCockpit)
                                {
                                    m_PropertyPointedByMouse = null;
                                    m_MouseAction = MouseAction.None;
                                    Refresh();
                                }
                            }
                        }
                    }
                    break;
            }
            // Disabling and re-enabling the timer restarts its interval, so it elapses only after
            // the mouse has rested for a full period.
            toolTipTimer.Enabled = false; // Stop, wenn die Maus bewegt wird.
            toolTipTimer.Enabled = true;
        }
        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            Point p = new Point(e.X, e.Y);
            // A double click on the description splitter collapses the description field.
            if (GetDescriptionSplitterBounds().Contains(p))
            {
                MinimizeDescriptionField();
            }
        }
        protected override void OnMouseDown(MouseEventArgs e)
        {
			// Takes focus first. A press during an active splitter drag is ignored.
			Focus();
            switch (m_MouseAction)
            {
                case MouseAction.Splitter:
                    break;
                default:
                    int pos;
                    var line = this.GetVisibleLine(e.Location, out pos);
					m_location = e.Location;
					// The description splitter is checked before HideEditor, so starting that drag
					// does not close the editor. Every later action is aborted when the editor
					// cannot be hidden.
					if (e.Y > GetDescriptionSplitterBounds().Top&&
                        e.Y < GetDescriptionSplitterBounds().Top + DescriptionSplitterHeight - 2 * BorderWidth)
                    {
                        m_MouseAction = MouseAction.Description;
                        Capture = true;
                        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.HSplit;
                        return;
                    }
                    if (HideEditor(true) == false)
                        break;

                    int splitterPosition = 0;
                    foreach (Rectangle r in m_SplitterArea)
                    {
                        if (e.X > r.Left && e.X < r.Right)
                        {
                            // A column splitter drag starts only above the description field. The
                            // index in m_SplitterArea is kept as m_SelectedSplitter for MouseMove.
                            if (e.Y < this.ClientSize.Height - CalculatedDescriptionFieldHeight + 1)
                            {
                                m_SelectedSplitter = splitterPosition;
                                m_MouseAction = MouseAction.Splitter;
                                this.Capture = true;
                                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.VSplit;
                                return;
                            }
                        }
                        splitterPosition++;
                    }

                    line = GetVisibleLine(e.Location, out pos);
                    if (line != null)
                    {
                        // handle mlfb link
                        IProperty property = line[0].ParameterSetItem as IProperty;
                        // In single-column mode, a click in the 20-pixel button square runs the
                        // button action and returns without changing the selection.
                        if (property != null && property.Button1 != Business.Properties.ButtonType.None
                            && m_SplitterPositions.Count == 1)
                        {
                            Rectangle itemRectangle = GetItemNodeRectangle(pos);
                            Rectangle overlappingButtonArea = new Rectangle(itemRectangle.Right - 20, itemRectangle.Top, 20, 20);
                            Point mousePoint = new Point(e.X, e.Y);
                            if (overlappingButtonArea.Contains(mousePoint))
                            {
                                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Hand;
                                switch (property.Button1)
                                {
                                    case Business.Properties.ButtonType.MlfbLinkValue:
                                        // MlfbLinkValue passes the display string. MlfbLinkText
                                        // looks up the drop-down entry whose value member matches
                                        // the current value and passes its display member; with no
                                        // match, nothing happens.
                                        CallBrowser(property.Value.ToDisplayString());
                                        return;


                                    case Business.Properties.ButtonType.MlfbLinkText:
                                        DropDownListItem item = property.DropDownCollection.FindItemByValueMember(property.Value.Value.ToString());
                                        if (item != null)
                                            CallBrowser(item.DisplayMember);
                                        return;
                                    case Business.Properties.ButtonType.Email:
                                        OpenMail(property.Value.ToDisplayString());
                                        return;
                                    case Business.Properties.ButtonType.CockpitCommunication:
                                        // The cockpit buttons pass fixed section names to
                                        // GotoCockpit.
                                        GotoCockpit("Communication");
                                        return;
                                    case Business.Properties.ButtonType.CockpitSecurity:
                                        GotoCockpit("Security");
                                        return;
                                }
                            }
                            else
                            {
                                // A click elsewhere on the row selects it. The expander hit area
                                // is 13 pixels wide and ends 1 pixel before the indent position.
                                // For example, with a border of 1, a category indent of 20, an
                                // indent of 16 and level 2: 1 + 20 + 32 - 14 = 39, so x must be in
                                // [39, 52).
                                SelectedLine = line;
                                m_SelectionIndex = pos;

                                int expandStart = (ShowBorder ? BorderWidth : 0) + m_CatIndentWidth + m_IndentWidth * m_SelectedLine.Level - 14;
                                int expandEnd = expandStart + 13;
                                if (e.X >= expandStart && e.X < expandEnd && e.Button == MouseButtons.Left)
                                {
                                    // Shift or Ctrl toggles the whole subtree; a plain click
                                    // toggles only this line.
                                    if ((ModifierKeys & Keys.Shift) == Keys.Shift || (ModifierKeys & (Keys.Control)) == Keys.Control)
                                        this.ExpandNoExpandAll();
                                    else
                                        this.ExpandNoExpand();
                                    this.Invalidate();
                                    return;
                                }
                                // A left double click to the right of the expander toggles only
                                // lines that have children.
                                if (e.Button == MouseButtons.Left && e.Clicks == 2 && e.X >= expandEnd && m_SelectedLine.Children.Count>0)
                                {
                                    this.ExpandNoExpand();
                                    return;
                                }
                                // Clicking the first content column opens the editor, but only for
                                // non-top-level lines when content is shown as a column.
                                if (e.X >= m_ContentArea1.Left && e.X < m_ContentArea1.Right && m_SelectedLine.Level > 0 && m_ShowContentAsColumn)
                                {
                                    this.Edit();
                                }
                            }
                        }
                        else
                        {
                            // handle mlfb link 
                            if (property != null && property.Button1 == Business.Properties.ButtonType.MlfbLinkText)
                            {
                                DropDownListItem item = property.DropDownCollection.FindItemByValueMember(property.Value.Value.ToString());
                                if (item != null)
                                {
                                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Hand;
                                    CallBrowser(item.DisplayMember);
                                    return;
                                }
                            }
                            // The selection, expander, double-click and edit logic below matches
                            // the single-column branch.
                            SelectedLine = line;
                            m_SelectionIndex = pos;

                            int expandStart = (ShowBorder ? BorderWidth : 0)+ m_CatIndentWidth + m_IndentWidth * m_SelectedLine.Level - 14;
                            int expandEnd = expandStart + 13;
                            if (e.X >= expandStart && e.X < expandEnd && e.Button == MouseButtons.Left)
                            {
                                if ((ModifierKeys & Keys.Shift) == Keys.Shift || (ModifierKeys & (Keys.Control)) == Keys.Control)
                                    this.ExpandNoExpandAll();
                                else
                                    this.ExpandNoExpand();
                                this.Invalidate();
                                return;
                            }
                            if (e.Button == MouseButtons.Left && e.Clicks == 2 && e.X >= expandEnd && m_SelectedLine.Children.Count > 0)
                            {
                                this.ExpandNoExpand();
                                return;
                            }
                            if (e.X >= m_ContentArea1.Left && e.X < m_ContentArea1.Right && m_SelectedLine.Level > 0 && m_ShowContentAsColumn)
                            {
                                this.Edit();
                            }
                        }

                    }
                    break;
            }
        }
        /// <summary>
        /// Hides the three close buttons without any other layout change.
        /// </summary>
        private void HideAllCloseBtns()
        {
            siemensCloseBtn2.Visible = false;
            siemensCloseBtn3.Visible = false;
            siemensCloseBtn4.Visible = false;
        }

        private void CloseColumn(int column)
        {
            siemensCloseBtn2.Visible = false;
            siemensCloseBtn3.Visible = false;
            siemensCloseBtn4.Visible = false;

            // Closing column 2 while the online receiver is online switches the online device
            // state off instead of removing the column.
            if (column == 2 && m_OnlineReceiver != null && m_OnlineReceiver.Online == true)
            {
                 m_PropertyDisplayControl.ChangeOnlineDeviceState( false);
            }
            else
            {
                // Column n removes the tree at parameter-set position n - 1; for example, column 3
                // removes position 2. Unlike PrepareItemGrid, this sequence also calls
                // LayoutScrollBar and does not hide the editor.
                this.ItemNodeContainer.RemoveItemNodeLineTree(column - 1);
                InitializeControl();
                SetVisibleCount();
                SetVScrollBar();
                LayoutScrollBar();
                this.Invalidate(true);
            }
        }
        /// <summary>
        /// Inhalt-Breiten berechnen
        /// </summary>
        private void CaluculateEditWidth()
        {
            // Splitters are processed from last to first. Each one is capped so it leaves the
            // outer margin plus one between-margin per splitter to its right. For example, with a
            // width of 500, LeRi 10, a between-margin of 20 and 3 splitters, the caps are 450, 470
            // and 490. The minimum i times the between-margin plus LeRi/2 is applied afterwards
            // and wins on a narrow control.
            for (int i = m_SplitterPositions.Count; i > 0; i--)
            {
                int minScroll = m_SplitterMarginLeRi + (m_SplitterPositions.Count - i) * m_SplitterMarginBetween;
                if (m_SplitterPositions[i - 1] + minScroll > this.ClientRectangle.Width)
                {
                    m_SplitterPositions[i - 1] = this.ClientRectangle.Width - minScroll;
                    m_SplitterArea[i - 1] = new Rectangle(this.ClientRectangle.Width - minScroll - 3, 0, 5, this.Height);
                }
                if (m_SplitterPositions[i - 1] < i * m_SplitterMarginBetween + m_SplitterMarginLeRi/2)
                {
                    m_SplitterPositions[i - 1] = i * m_SplitterMarginBetween + m_SplitterMarginLeRi / 2;
                }
                // The position is also kept as a fraction of the width less the column count.
                m_SplitterPositionsRelations[i - 1] = (float)m_SplitterPositions[i - 1] / (float)(this.Width - this.ItemNodeContainer.ColumnNumber);
                m_SplitterArea[i - 1] = new Rectangle(m_SplitterPositions[i - 1] - 3, 0, 5, this.Height);
                m_IdentifierCol = new Rectangle(0, 0, m_SplitterPositions[0], this.Height);
            }
            // The first content column spans from just right of the first splitter to the next
            // splitter or the client edge. It excludes the border, and excludes the scroll bar
            // only in single-column mode when the bar is visible. For example, with the splitter
            // at 150, a width of 500, a border of 1 and a 17-pixel bar, the width is 331. With no
            // columns the rectangle is empty, so the edit test in OnMouseDown never matches.
            if (this.ItemNodeContainer.ColumnNumber > 0)
            {
                m_ContentArea1 = new Rectangle(
                    m_SplitterPositions[0] + 1,
                    0,
                    ((m_SplitterPositions.Count > 1) ? m_SplitterPositions[1] : this.ClientRectangle.Width) - m_SplitterPositions[0] - 1 - (ShowBorder ? BorderWidth : 0)
                    - (m_VscrollBarVisible&&m_SplitterPositions.Count ==1 ? this.vScrollBar.Width: 0),
                    this.Height);
            }
            else
                m_ContentArea1 = new Rectangle(0, 0,0,0);
        }
        /// <summary>
        /// Refreshes the open editor after a property value changes, but only when the property is
        /// the first item of the selected line. Text, date, time and IP editors take the display
        /// string.
        /// </summary>
        private void UpdateEditorContent(IProperty property)
        {
            if (m_SelectedLine != null && m_CurrentEditor != null && m_SelectedLine[0].ParameterSetItem == property)
            {
                if( m_CurrentEditor == m_TextBox)
                {
                    m_TextBox.Text = property.Value.ToDisplayString();
                    return;
                }
                
                if( m_CurrentEditor == m_DropDownBox)
                {
                    // The drop-down match compares value members with Value.ToString(), not the
                    // display string. With no match, the current selection stays.
                    for( int i = 0; i < m_DropDownCollectionItems.Length; i++)
                    {
                        if (m_DropDownCollectionItems[i].ValueMember == property.Value.ToString())
                        {
                            m_DropDownBox.SelectedIndex = i;
                            return;
                        }
                    }
                }

                // The float editor is left as it is.
                if (m_CurrentEditor == m_FloatBox)
                {
                    return;
                }
                if (m_CurrentEditor == m_DateBox)
                {
                    m_DateBox.Text = property.Value.ToDisplayString();
                    return;
                }
                if (m_CurrentEditor == m_TimeBox)
                {
                    m_TimeBox.Text = property.Value.ToDisplayString();
                    return;
                }
                if ( m_CurrentEditor == m_IPAddressBox)
                {
                    m_IPAddressBox.Text = property.Value.ToDisplayString();
                    return;
                }
            }
        }

        /// <summary>
        /// Editor neu groessen
        /// </summary>
        private void SetEditorLayout()
        {
            // Places the open editor over the row at m_SelectionIndex, so the selection index must
            // be current before this call, and a line must be selected. When the property has a
            // button, the width shrinks by 19 pixels to keep the 20-pixel button square clickable.
            // For example, a 300-pixel row with a width offset of -2 gives 298, or 279 with a
            // button.
            if (m_CurrentEditor == null)
                return;
            Rectangle itemRectangle = this.GetItemNodeRectangle(m_SelectionIndex);
            IProperty property = m_SelectedLine[0].ParameterSetItem as IProperty;
            m_CurrentEditor.Location = new Point(itemRectangle.X + m_EditorXPosMod, itemRectangle.Y + m_EditorYPosMod);
            int width = itemRectangle.Width + m_EditorWidthMod;
            if (property != null && property.Button1 != Business.Properties.ButtonType.None)
            {
                width = width - 19;
            }
            // Combo box editors get only their width set, while other editors get a new size that
            // keeps their current height. The height is then set from the row height for every
            // editor type.
            if (m_CurrentEditor is SiemensComboBoxEditor)
            {
                m_CurrentEditor.Width = width;
            }
            else
            {
                m_CurrentEditor.Size = new Size(width, m_CurrentEditor.Size.Height);
            }
            m_CurrentEditor.Height = itemRectangle.Height + m_EditorHeighMod;
        }
    }
}
