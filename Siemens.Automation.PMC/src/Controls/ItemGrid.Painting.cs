/*
 * Handles in-place editing, keyboard navigation, selection scrolling and header painting for the
 * item grid, a scrolling tree of property lines with several device columns. Key presses reach
 * ProcessCmdKey, which either moves the selection through SetSelection, expands or collapses the
 * selected line, or opens and closes an editor. Edit chooses an editor control from the selected
 * property's format and shows it over the row. The selection index, the first visible item and the
 * current editor are fields shared by all of these paths, so a change in one is seen by the
 * others. DrawHeader paints one cell per splitter position and places the lock picture and the
 * per-column close buttons, using GetCloseButtonBounds and GetCloseButtonBackgroundRect for their
 * geometry.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Siemens.Automation.PMC.Business.Commands;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.Sentron3WL10.CustomTrigger;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Runtime;

namespace Siemens.Automation.PMC.Controls
{
    /// <summary>
    /// The Data Grid which is used in the ConnectConfigurationView
    /// of the Mapi Application
    /// </summary>
    public partial class ItemGrid : System.Windows.Forms.UserControl, IPaintable
    {        
        private void Edit()
        {
            // Nothing is edited while the runtime is running or the grid is read-only, so every
            // later branch may assume an editable grid.
            if (Runtime.Runtime.Running || ReadOnly)
            {
                return;
            }

            // Only the first line of the selection is edited. A null or non-IProperty item leaves
            // the method without an editor, and without suspending the layout.
            var parameterSetItem = m_SelectedLine[0].ParameterSetItem as IProperty;
            // Compound properties are left out, so a line that groups other properties never opens
            // an editor.
            if (parameterSetItem != null && !(parameterSetItem is ICompound/*condition added to avoid compound properties*/))
            {
                // Suspending layout here is paired with the ResumeLayout and PerformLayout at the
                // end of this block, so the editor's position and size changes are laid out once.
                this.SuspendLayout();
                // due to priority, ColorOnProp,ColorOffProp will be checked first 
                // and if the properties satisfies the other comparison also it will not reach there
                if (parameterSetItem.Name == "ColorOnProp")
                {
                    // The colour dialog is placed just above the selected row: five pixels left of
                    // it and one row height higher, converted to screen coordinates, and given the
                    // row's width and height.
                    Rectangle rectangle = this.GetItemNodeRectangle(m_SelectionIndex);
                    Point SelectedLocation = new Point(rectangle.Left - 5, rectangle.Top - rectangle.Height);                 
                    Siemens.Automation.PMC.Controls.Cockpits.LED.LEDcolorStandard SelectedColorForm = new
                        Siemens.Automation.PMC.Controls.Cockpits.LED.LEDcolorStandard((Color)parameterSetItem.Value.Value);                   
                    SelectedColorForm.Location = this.PointToScreen(SelectedLocation);
                    SelectedColorForm.Width = rectangle.Width;
                    SelectedColorForm.Height = rectangle.Height;
                    // The dialog is modal. SelectedColor is then written back through SetValue and
                    // the form is disposed.
                    SelectedColorForm.ShowDialog(this);
                    parameterSetItem.SetValue(SelectedColorForm.SelectedColor);                    
                    SelectedColorForm.Dispose();
                }
                else if (parameterSetItem.Name == "ColorOffProp")
                {
                    // The colour-off property uses the same dialog placement and write-back as the
                    // colour-on property above.
                    Rectangle rectangle = this.GetItemNodeRectangle(m_SelectionIndex);
                    Point SelectedLocation = new Point(rectangle.Left - 5, rectangle.Top - rectangle.Height);
                    Siemens.Automation.PMC.Controls.Cockpits.LED.LEDcolorStandard SelectedColorForm = new
                        Siemens.Automation.PMC.Controls.Cockpits.LED.LEDcolorStandard((Color)parameterSetItem.Value.Value);
                    SelectedColorForm.Location = this.PointToScreen(SelectedLocation);
                    SelectedColorForm.Width = rectangle.Width;
                    SelectedColorForm.Height = rectangle.Height;
                    SelectedColorForm.ShowDialog(this);
                    parameterSetItem.SetValue(SelectedColorForm.SelectedColor);
                    SelectedColorForm.Dispose();
                }
                else if (parameterSetItem.IsReadOnly())
                {
                    // The four m_Editor*Mod fields are set before ShowEditor in every branch that
                    // uses it, and each editor kind gets its own width, height and position
                    // values.
                    m_EditorWidthMod = -3;
                    m_EditorHeighMod = 0;
                    m_EditorXPosMod = 3;
                    m_EditorYPosMod = 1;

                    // A read-only property still opens the text box so its content can be selected
                    // and copied, but with Readonly set.
                    m_TextBox.Text = m_SelectedLine[0].Content;
                    m_TextBox.Readonly = true;
                    ShowEditor(m_TextBox);
                    m_TextBox.SetFocus();
                }
                else if (!String.IsNullOrEmpty(parameterSetItem.DropDownListName) && parameterSetItem.Format != PropertyFormat.Sentron3WL10CustomTrigger)
                {
                    // This branch comes after the read-only check, so read-only properties with a
                    // drop-down list show a text box. The custom trigger format is excluded here
                    // so it reaches its own branch further down.
                    m_DropDownBox.AccessibleName = "AccEditor_" + m_SelectedLine[0].ParameterSetItem.Name;
                    m_DropDownBox.Items.Clear();
                    m_EditorWidthMod = 1;
                    m_EditorHeighMod = 0;
                    m_EditorXPosMod = 0;
                    m_EditorYPosMod = 1;

                    // check enum value with visible flag
                    m_DropDownCollectionItems = parameterSetItem.GetFilteredDropDownCollection().ToArray();
                    m_DropDownBox.Items.AddRange(m_DropDownCollectionItems.Select(x => x.Text).ToArray());

                    // The current value is matched against each entry's ValueMember by string
                    // comparison. When no entry matches, the first entry stays selected. For
                    // example, value "2" with entries whose value members are "0", "1", "2"
                    // selects index 2.
                    int selectIndex = 0;
                    for (int i = 0; i < m_DropDownCollectionItems.Length; ++i)
                    {
                        if (m_DropDownCollectionItems[i].ValueMember == ((IProperty)m_SelectedLine[0].ParameterSetItem).Value.ToString())
                        {
                            selectIndex = i;
                            break;
                        }
                    }

                    m_DropDownBox.SelectedIndex = selectIndex;
                    m_DropDownBox.FinishEditing += m_DropDownBox_SelectedIndexChanged;
                    ShowEditor(m_DropDownBox);
                    m_DropDownBox.SetFocus();
                }
                else if (parameterSetItem.Format == PropertyFormat.Float)
                {
                    m_EditorWidthMod = -2;
                    m_EditorHeighMod = 0;
                    m_EditorXPosMod = 3;
                    m_EditorYPosMod = 4;
                    // The float box's bounds come from the property's MaxValue and MinValue, cast
                    // to float.
                    var maximum = (float)parameterSetItem.MaxValue;
                    var minimum = (float)parameterSetItem.MinValue;

                    // For a device property with a negative scale, the bounds are scaled to
                    // display units. For example, MaxValue 1000 with scale -2 gives 1000 × 10^-2 =
                    // 10.0.
                    if (parameterSetItem.IsOfType<DeviceProperty>() && parameterSetItem.GetScale() < 0)
                    {
                        maximum = (float)(parameterSetItem.MaxValue * Math.Pow(10, parameterSetItem.GetScale()));
                        minimum = (float)(parameterSetItem.MinValue * Math.Pow(10, parameterSetItem.GetScale()));
                    }

                    m_FloatBox.Maximum = maximum;
                    m_FloatBox.Minimum = minimum;
                    m_FloatBox.Precision = parameterSetItem.GetPrecisionForFloat();
                    m_FloatBox.IsFloat = true;
                    m_FloatBox.Step = parameterSetItem.GetStep();
                    m_FloatBox.Value = parameterSetItem.Value.ToFloat();
                    m_FloatBox.FinishEditing += m_FloatBox_ValueChanged;
                    ShowEditor(m_FloatBox);
                }
                else if (parameterSetItem.IsOfType<DeviceProperty>() && IsNumeric(parameterSetItem) && parameterSetItem.GetScale() < 0)
                {
                    m_EditorWidthMod = -2;
                    m_EditorHeighMod = 0;
                    m_EditorXPosMod = 3;
                    m_EditorYPosMod = 4;

                    m_FloatBox.Maximum = parameterSetItem.MaxValue * Math.Pow(10, parameterSetItem.GetScale());
                    m_FloatBox.Minimum = parameterSetItem.MinValue * Math.Pow(10, parameterSetItem.GetScale());
                    // The number of decimals equals the size of the negative scale. For example,
                    // scale -3 gives a precision of 3.
                    m_FloatBox.Precision = Math.Abs(parameterSetItem.GetScale());
                    m_FloatBox.Step = parameterSetItem.GetStep();
                    m_FloatBox.Value = parameterSetItem.Value.ToFloat();
                    m_FloatBox.FinishEditing += m_FloatBox_ValueChanged;
                    ShowEditor(m_FloatBox);
                }
                else if (IsNumeric(parameterSetItem))
                {
                    // This branch handles integer formats that have no negative device scale, so a
                    // device property reaching here has a scale of zero or more.
                    m_EditorWidthMod = 0;
                    m_EditorHeighMod = -2;
                    m_EditorXPosMod = 0;
                    m_EditorYPosMod = 2;

                    if (parameterSetItem.IsOfType<DeviceProperty>())
                    {
                        // Device bounds are multiplied by 10^scale and converted with
                        // Convert.ToInt64, which rounds to the nearest whole number. For example,
                        // MaxValue 50 with scale 1 gives 500.
                        NumericEdit.Properties.MaxValue = Convert.ToInt64(parameterSetItem.MaxValue * Math.Pow(10, parameterSetItem.GetScale()));
                        NumericEdit.Properties.MinValue = Convert.ToInt64(parameterSetItem.MinValue * Math.Pow(10, parameterSetItem.GetScale()));
                    }
                    else
                    {
                        NumericEdit.Properties.MaxValue = (long)parameterSetItem.MaxValue;
                        NumericEdit.Properties.MinValue = (long)parameterSetItem.MinValue;
                    }

                    NumericEdit.Value = parameterSetItem.Value.ToLong();
                    // The numeric editor reports its value through its Leave event, not through
                    // FinishEditing as the other editors do.
                    NumericEdit.Leave += m_NumericBox_ValueChanged;
                    ShowEditor(NumericEdit);
                }
                else if (parameterSetItem.Format == PropertyFormat.Date || parameterSetItem.Format == PropertyFormat.Date_Ymd || parameterSetItem.Format == PropertyFormat.Date_Ymdh_BCD)
                {
                    m_EditorWidthMod = 1;
                    m_EditorHeighMod = 0;
                    m_EditorXPosMod = 0;
                    m_EditorYPosMod = 1;

                    DateTime foundDate;

                    // Only the text before the first space of the display string is parsed, in the
                    // current culture, so any time part after the date is dropped.
                    if (DateTime.TryParse(parameterSetItem.Value.ToDisplayString().Split(' ')[0], CultureInfo.CurrentCulture, DateTimeStyles.None, out foundDate))
                    {
                        m_DateBox.Value = foundDate;
                    }
                    else // Safety assignment
                    {
                        // If that text cannot be parsed, the editor opens on the current date.
                        m_DateBox.Value = DateTime.Now;
                    }

                    m_DateBox.FinishEditing += m_DateBox_ValueChanged;
                    ShowEditor(m_DateBox);
                }
                else if (parameterSetItem.Format == PropertyFormat.Time)
                {
                    m_EditorWidthMod = -1;
                    m_EditorHeighMod = 0;
                    m_EditorXPosMod = 3;
                    m_EditorYPosMod = 4;


                    m_TimeBox.Text = parameterSetItem.Value.ToDisplayString();
                    ShowEditor(m_TimeBox);
                }
                else if (parameterSetItem.Format == PropertyFormat.IPAddress || parameterSetItem.Format == PropertyFormat.StringIPAddress || parameterSetItem.Format == PropertyFormat.IPAddressStraightFormat)
                {
                    m_EditorWidthMod = 0;
                    m_EditorHeighMod = 0;
                    m_EditorXPosMod = 3;
                    m_EditorYPosMod = 4;

                    m_IPAddressBox.Text = parameterSetItem.Value.ToDisplayString();
                    m_IPAddressBox.FinishEditing += m_IPAddressBox_ValueChanged;
                    ShowEditor(m_IPAddressBox);
                }
                else if (parameterSetItem.Format == PropertyFormat.MLFB)
                {
                    m_EditorWidthMod = -3;
                    m_EditorHeighMod = 0;
                    m_EditorXPosMod = 3;
                    m_EditorYPosMod = 4;

                    m_MLFBEditor.Text = parameterSetItem.Value.ToDisplayString();
                    m_MLFBEditor.FinishEditing += m_MLFBEditor_ValueChanged;
                    // The first device of the container, if it implements IMLFBProvider, is handed
                    // to the MLFB editor. Otherwise the provider is null.
                    m_MLFBEditor.MLFBProvider = m_ItemNodeContainer.Devices.FirstOrDefault() as IMLFBProvider;
                    ShowEditor(m_MLFBEditor);
                }
                else if (parameterSetItem.Format == PropertyFormat.Sentron3WL10CustomTrigger)
                {
                    // The custom trigger editor is shown as its own window and not through
                    // ShowEditor. It is still stored in m_CurrentEditor, so key handling treats
                    // the grid as being in edit mode.
                    Sentron3WL10CustomTriggerEditor editor = new Sentron3WL10CustomTriggerEditor(new CustomTriggerLogic(parameterSetItem));
                    editor.FinishEditing += this.m_ChiantiTriggerEditor_FinishEditing;
                    m_CurrentEditor = editor;
                    m_CurrentEditor.Show();
                    m_CurrentEditor.Focus();
                }
                else
                {
                    // Any other format falls back to the editable text box, limited to MaxValue
                    // characters.
                    m_EditorWidthMod = -3;
                    m_EditorHeighMod = 0;
                    m_EditorXPosMod = 3;
                    m_EditorYPosMod = 1;

                    m_TextBox.Text = m_SelectedLine[0].Content;
                    m_TextBox.MaximumLength = (int)parameterSetItem.MaxValue;
                    m_TextBox.Readonly = false;

                    ShowEditor(m_TextBox);
                    m_TextBox.SetFocus();
                }

                this.ResumeLayout(false);
                this.PerformLayout();
            }
        }

        private void m_ChiantiTriggerEditor_FinishEditing(object sender, EventArgs eventArgs)
        {
            // The old value is compared by its display string with the editor's integer value
            // turned into a string. For example, display "12" against new value 12 issues no
            // command.
            Siemens.Automation.PMC.Business.Properties.IParameterSetItemValue oldValue = ((IProperty)m_SelectedLine[0].ParameterSetItem).Value;
            int newValue = (sender as Sentron3WL10CustomTriggerEditor).Value;

            if (oldValue.ToDisplayString() != newValue.ToString())
            {
                // A change is applied through the command processor with a CommandSetItemValue,
                // not by setting the property directly.
                CommandProcessor.Instance.Do(new CommandSetItemValue((IProperty)m_SelectedLine[0].ParameterSetItem, newValue));
            }
        }

        /// <summary>
        /// True for the five integer-like property formats listed. All other formats, Float
        /// included, return false.
        /// </summary>
        private bool IsNumeric(IProperty property)
        {
            return property.Format == PropertyFormat.Integer 
                || property.Format == PropertyFormat.Unsigned
                || property.Format == PropertyFormat.Unsigned100
                || property.Format == PropertyFormat.Unsigned_Minus
                || property.Format == PropertyFormat.Integer32;
        }
    
        /// <summary>
        /// Maps a client point to a line of the potentially visible list and returns its index
        /// through selectionPos. Returns null with -1 for points in the description field below the
        /// rows and for points on the header.
        /// </summary>
        private ItemNodeLine GetVisibleLine(System.Drawing.Point pt, out int selectionPos)
        {
            // Points inside the description field at the bottom of the control hit no line.
            if (pt.Y > this.ClientRectangle.Height - CalculatedDescriptionFieldHeight - 1)
            {
                selectionPos = -1;
                return null;
            }

            // Row index equals the pixel row divided by the row height plus the first visible
            // item. For example, with height 20, first visible item 5 and header shown, Y 45 gives
            // 45 / 20 + 5 = 7, then 6 after the header adjustment.
            selectionPos = (pt.Y / m_GridItemHeight) + m_FirstVisibleItem;

            if (this.ShowHeader)
            {
                selectionPos--;
            }

            if (selectionPos > -1)
            {
                if (this.ShowHeader && pt.Y <= m_GridItemHeight)
                {
                    selectionPos = -1;
                    return null;
                }

                // An index past the end of the list, such as a click below the last row, returns
                // null but keeps the computed selectionPos.
                if (selectionPos < this.ItemNodeContainer.GetPotentialVisibleLineCount())
                {
                    return this.ItemNodeContainer.GetPotentialVisibleLines()[selectionPos];
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        private void SelectionUp()
        {
            this.MoveSelection(-1);
        }

        private void SelectionDown()
        {
            this.MoveSelection(+1);
        }

        private void SelectionPageUp()
        {
            // Page moves step by the number of fully visible rows. SetSelection clamps the result
            // and scrolls.
            this.MoveSelection(-m_VisibleItemCount);
        }

        private void SelectionPageDown()
        {
            this.MoveSelection(m_VisibleItemCount);
        }

        private void SelectionHome()
        {
            // Home and End move by the whole line count. SetSelection then clamps to the first or
            // last line.
            this.MoveSelection(-this.ItemNodeContainer.GetPotentialVisibleLineCount());
        }

        private void SelectionEnd()
        {
            this.MoveSelection(this.ItemNodeContainer.GetPotentialVisibleLineCount());
        }

        /// <summary>
        /// Clamps the requested index into the list and scrolls by calling MoveFirstPosition with a
        /// pixel offset so the selection stays in view. It then stores the index, sets SelectedLine
        /// and repaints. With an empty list nothing changes.
        /// </summary>
        private void SetSelection(int newSelection)
        {
            List<ItemNodeLine> visibleLines = this.ItemNodeContainer.GetPotentialVisibleLines();
            if (visibleLines.Count > 0)
            {
                // Below zero, the overshoot times the row height is passed on. For example, -3
                // with row height 20 passes -60, and the selection becomes the first line.
                if (newSelection < 0)
                {
                    MoveFirstPosition(newSelection * m_GridItemHeight);
                    newSelection = 0;
                }
                else if (newSelection >= visibleLines.Count)
                {
                    // Past the end, the overshoot is passed with a negative sign, and the
                    // selection becomes the last line.
                    MoveFirstPosition((newSelection - visibleLines.Count) * (-m_GridItemHeight));
                    newSelection = visibleLines.Count - 1;
                }
                // A selection above the visible area is passed the negated distance to the first
                // visible item, in rows times row height. The index is then set to
                // m_FirstVisibleItem.
                if (newSelection < m_FirstVisibleItem)
                {
                    MoveFirstPosition((-newSelection + m_FirstVisibleItem) * (-m_GridItemHeight));
                    newSelection = m_FirstVisibleItem;
                }
                else if (newSelection > m_FirstVisibleItem + m_VisibleItemCount - 1)
                {
                    MoveFirstPosition((-newSelection + (m_FirstVisibleItem + m_VisibleItemCount - 1)) * (-m_GridItemHeight));
                }

                m_SelectionIndex = newSelection;
                this.SelectedLine = visibleLines[m_SelectionIndex];

                this.Invalidate();
            }
        }

        private void MoveSelection(int step)
        {
            this.SetSelection(m_SelectionIndex + step);
        }

        /// <summary>
        /// Sets the Visible flag of every potentially visible line. Lines before the first visible
        /// item and after the shown window are hidden, and lines in between are shown. Flags are
        /// only written when they change.
        /// </summary>
        private void UpdateVisibleState()
        {
            List<ItemNodeLine> vLines = this.ItemNodeContainer.GetPotentialVisibleLines();
            int count;
            if (m_VisibleItemCount >= vLines.Count - m_FirstVisibleItem)
            {
                count = vLines.Count - m_FirstVisibleItem;
            }
            else
            {
                count = m_VisibleItemCount;
                if (m_LastLineHalfDisplayed)
                {
                    count++;
                }
            }

            //lines before visible area
            int i = 0;
            for (; i < m_FirstVisibleItem; i++)
            {
                ItemNodeLine line = vLines[i];

                if (line.Visible)
                {
                    line.Visible = false;
                }
            }

            //lines within visible area
            for (; i < m_FirstVisibleItem + count; i++)
            {
                ItemNodeLine line = vLines[i];

                if (!line.Visible)
                {
                    line.Visible = true;
                }
            }

            //lines after visible area
            for (; i < vLines.Count; i++)
            {
                ItemNodeLine line = vLines[i];

                if (line.Visible)
                {
                    line.Visible = false;
                }
            }
        }

        /// <summary>
        /// Right-click handler. It does nothing unless focus is inside the grid. While an editor is
        /// open it sets the clipboard menu items for that editor and shows the editing context
        /// menu. Otherwise it shows the other menu only if the pointer is over the grid.
        /// </summary>
        private void MessageFilter_RMouseDown()
        {
            if (!this.ContainsFocus)
            {
                return;
            }

            if (m_CurrentEditor != null)
            {
                if (m_CurrentEditor is SiemensComboBoxEditor) // comboboxeditor.
                {
                    // For a combo box only Cut is disabled. Copy and Paste keep whatever enabled
                    // state they had before.
                    this.CutMenuItem.Enabled = false;
                }
                else if (m_CurrentEditor is SiemensTextEditor) // Smart-Editor
                {
                    SiemensTextEditor textEditor = m_CurrentEditor as SiemensTextEditor;
                    // A read-only text editor still allows Copy but disables Cut and Paste.
                    bool textEditor_readonly = textEditor.Readonly; //textEditor property. eg. IP_Address, Mac_Address readonly

                    this.CopyMenuItem.Enabled = true;
                    this.CutMenuItem.Enabled = !textEditor_readonly;
                    this.PasteMenuItem.Enabled = !textEditor_readonly;
                }
                else
                {
                    this.CopyMenuItem.Enabled = true;
                    this.CutMenuItem.Enabled = true;
                    this.PasteMenuItem.Enabled = true;
                }

                this.contextMenu.Show(Cursor.Position);
            }
            else
            {
                Point p = this.PointToClient(Control.MousePosition);
                if (this.ClientRectangle.Contains(p))
                {
                    this.contextMenuLeft.Show(System.Windows.Forms.Cursor.Position);
                }
            }
        }

        /// <summary>
        /// Key Input
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Keys are only interpreted for the two window message codes tested here. All other
            // messages go straight to the base class.
            if ((msg.Msg == 0x100) || (msg.Msg == 0x104))
            {
                switch (keyData)
                {
                    //Ctrl+Left, Ctrl+Right
                    case Keys.Left | Keys.Control:
                    case Keys.Right | Keys.Control:
                        //Nothing
                        break;
                    // right
                    case Keys.Right:
                        // Arrow navigation only runs when no editor is open, so the arrows keep
                        // working inside an open editor. Returning true marks the key as handled.
                        if (m_CurrentEditor == null)
                        {
                            this.Focus();
                            // Right expands a collapsed line that has children. In any other case
                            // it moves the selection down. After expanding, the visible row count
                            // and scroll bar are recomputed.
                            if (m_SelectedLine != null && m_SelectedLine.Children.Count > 0 && !m_SelectedLine.Expanded)
                            {
                                this.ExpandNoExpand(SelectedLine, true);
                                this.SetVisibleCount();
                                this.SetVScrollBar();
                            }
                            else
                            {
                                this.SelectionDown();
                            }

                            return true;
                        }
                        break;
                    // right-arrow with Shift Key
                    case (Keys.Right | Keys.Shift):
                        if (m_CurrentEditor == null)
                        {
                            this.Focus();
                            // Shift+Right uses ExpandNoExpandAll in place of ExpandNoExpand, but
                            // otherwise behaves like Right.
                            if (m_SelectedLine != null && m_SelectedLine.Children.Count > 0 && !m_SelectedLine.Expanded)
                            {
                                this.ExpandNoExpandAll(SelectedLine, true);
                                this.SetVisibleCount();
                                this.SetVScrollBar();
                            }
                            else
                            {
                                this.SelectionDown();
                            }

                            return true;
                        }
                        break;

                    // left
                    case Keys.Left:
                        if (m_CurrentEditor == null)
                        {
                            this.Focus();
                            // Left collapses an expanded line that has children. In any other case
                            // it moves the selection up.
                            if (m_SelectedLine != null && m_SelectedLine.Children.Count > 0 && m_SelectedLine.Expanded)
                            {
                                this.ExpandNoExpand(SelectedLine, false);
                                this.SetVisibleCount();
                                this.SetVScrollBar();
                            }
                            else
                            {
                                this.SelectionUp();
                            }

                            return true;
                        }
                        break;
                    // up
                    case Keys.Up:
                        if (m_CurrentEditor == null)
                        {
                            this.Focus();
                            this.SelectionUp();
                            return true;
                        }

                        break;
                    // down
                    case Keys.Down:
                        if (m_CurrentEditor == null)
                        {
                            this.Focus();
                            this.SelectionDown();
                            return true;
                        }

                        break;
                    // left-arrow with Shift Key
                    case (Keys.Left | Keys.Shift):
                        if (m_CurrentEditor == null)
                        {
                            this.Focus();
                            // Shift+Left collapses through ExpandNoExpandAll, but otherwise
                            // behaves like Left.
                            if (m_SelectedLine != null && m_SelectedLine.Children.Count > 0 && m_SelectedLine.Expanded)
                            {
                                this.ExpandNoExpandAll(SelectedLine, false);
                                this.SetVisibleCount();
                                this.SetVScrollBar();
                            }
                            else
                            {
                                this.SelectionUp();
                            }

                            return true;
                        }

                        break;
                    // tab
                    case Keys.Tab:
                        // Tab only acts on lines below the top level. It opens the editor when
                        // none is open, or calls HideEditor(true) on the open one. When HideEditor
                        // reports false, the key goes on to the base class.
                        if (m_SelectedLine != null && m_SelectedLine.Level > 0)
                        {
                            if (m_CurrentEditor == null)
                            {
                                this.Edit();
                            }
                            else
                            {
                                if (!this.HideEditor(true))
                                {
                                    break;
                                }
                            }

                            return true;
                        }
                        break;
                    // enter
                    case Keys.Return:
                        // Return toggles the selected line when no editor is open, or calls
                        // HideEditor(true) on an open one. In both cases focus returns to the grid
                        // and the key also goes on to the base class.
                        if (m_CurrentEditor == null)
                        {
                            this.ExpandNoExpand();
                        }
                        else
                        {
                            if (this.HideEditor(true) == false)
                                break;
                        }

                        this.Focus();
                        break;
                    // enter with Ctrl Key
                    case (Keys.Return | Keys.Control):
                        if (m_CurrentEditor == null)
                        {
                            this.ExpandNoExpandAll();
                        }

                        this.Focus();
                        break;
                    //'+' "add" only works on TR teuj
                    //"Oemplus" works also on DE Teuj
                    case Keys.Add:
                    case Keys.Oemplus:
                        if (m_CurrentEditor == null)
                        {
                            this.Focus();
                            this.ExpandNoExpand(SelectedLine, true);
                        }
                        break;
                    //'-' "Subtract" not works on TR Teuj
                    //"OemMinus" works on DE and TR Teuj
                    case Keys.Subtract:
                    case Keys.OemMinus:
                        if (m_CurrentEditor == null)
                        {
                            this.Focus();
                            this.ExpandNoExpand(SelectedLine, false);
                        }
                        break;
                    // home
                    case Keys.Home:
                        if (m_CurrentEditor == null)
                        {
                            this.Focus();
                            this.SelectionHome();
                        }

                        break;
                    // end
                    case Keys.End:
                        if (m_CurrentEditor == null)
                        {
                            this.Focus();
                            this.SelectionEnd();
                        }
                        break;
                    // pgdn
                    case Keys.PageDown:
                        // Paging first calls HideEditor(true) and only moves the selection when
                        // that call reports true.
                        if (this.HideEditor(true) == true)
                        {
                            this.Focus();
                            this.SelectionPageDown();
                            return true;
                        }
                        break;
                    // pgup
                    case Keys.PageUp:
                        if (this.HideEditor(true) == true)
                        {
                            this.Focus();
                            this.SelectionPageUp();
                            return false;
                        }
                        break;
                    // esc
                    case Keys.Escape:
                        // Escape closes an open editor by calling HideEditor(false), unlike the
                        // true passed by Tab, Return and paging.
                        if (m_CurrentEditor != null)
                        {
                            this.HideEditor(false);
                            this.Focus();
                            return true;
                        }
                        break;
                }

                return base.ProcessCmdKey(ref msg, keyData);
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }
        
        /// <summary>
        /// Draws the line's 16×16 picture from imageList1, selected by the line's ImageIndex. It is
        /// placed one pixel inside the left edge and centred vertically in the row, raised by 2
        /// pixels.
        /// </summary>
        private void DrawImage(Graphics g, ItemNodeLine gridLine, System.Drawing.Rectangle rc)
        {
            System.Drawing.Rectangle targetRectangle = new System.Drawing.Rectangle(rc.Left + 1, rc.Top + ((m_GridItemHeight - 16) / 2) - 2, 16, 16);

            System.Drawing.Image folderImage = imageList1.Images[gridLine.ImageIndex];
            ImageAttributes attributes = new ImageAttributes();
            attributes.SetColorKey(imageList1.TransparentColor, imageList1.TransparentColor);
            g.DrawImage(folderImage, targetRectangle);
            attributes.Dispose();
        }

        /// <summary>
        /// Maps the button type to picture 0 to 3 in imageList5. Any other type draws nothing.
        /// </summary>
        private void DrawButtonImage(Graphics g, System.Drawing.Rectangle rc, Siemens.Automation.PMC.Business.Properties.ButtonType buttonType)
        {
            int nr;
            switch (buttonType)
            {
                case ButtonType.MlfbLinkValue:
                    nr = 0;
                    break;
                case ButtonType.Email:
                    nr = 1;
                    break;
                case ButtonType.CockpitCommunication:
                    nr = 2;
                    break;
                case ButtonType.CockpitSecurity:
                    nr = 3;
                    break;
                default:
                    return;
            }

            System.Drawing.Rectangle targetRectangle = new System.Drawing.Rectangle(rc.Left + 1, rc.Top + ((m_GridItemHeight - 16) / 2) - 2, 16, 16);

            var openButton = imageList5.Images[nr];
            ImageAttributes attributes = new ImageAttributes();
            attributes.SetColorKey(imageList5.TransparentColor, imageList5.TransparentColor);
            // The colour-key attributes make the image list's transparent colour transparent when
            // the picture is drawn.
            g.DrawImage(openButton, targetRectangle, 0, 0, openButton.Width, openButton.Height, GraphicsUnit.Pixel, attributes);
            attributes.Dispose();
        }

        /// <summary>
        /// Draws the 13×13 expand or collapse glyph 14 pixels left of the given rectangle. Closed
        /// styles use picture 1, open styles picture 0, and other styles draw nothing.
        /// </summary>
        private void DrawButton(Graphics g, System.Drawing.Rectangle rc, ButtonStyle buttonStyle)
        {
            System.Drawing.Rectangle targetRectangle = new System.Drawing.Rectangle(rc.Left - 14, rc.Top + ((m_GridItemHeight - 13) / 2) - 1, 13, 13);

            switch (buttonStyle)
            {
                case ButtonStyle.CategoryClosed:
                case ButtonStyle.FolderClosed:
                    var closedButton = imageList4.Images[1];
                    g.DrawImageUnscaled(closedButton, targetRectangle);
                    break;
                case ButtonStyle.CategoryOpen:
                case ButtonStyle.FolderOpen:
                    var openButton = imageList4.Images[0];
                    g.DrawImageUnscaled(openButton, targetRectangle);
                    break;
                default:
                    return;
            }
        }

        /// <summary>
        /// Paints one header cell per splitter position. The first cell also covers the area left
        /// of the first splitter. Each cell gets its device name, and outside page view the lock
        /// picture and the close buttons of columns 2 to 4 are placed there.
        /// </summary>
        private void DrawHeader(Graphics g, System.Drawing.StringFormat sf, bool pageView)
        {
            int i = 0;
            int height = m_GridItemHeight + 1;

            foreach (int splitterPosition in m_SplitterPositions)
            {
                i++;
                System.Drawing.Rectangle rcText = default(System.Drawing.Rectangle);
                if (i == 1)
                {
                    rcText = new System.Drawing.Rectangle(0, 0, splitterPosition, height);
                    g.FillRectangle(m_HeaderBgColor, rcText);
                }

                if (i == m_ItemNodeContainer.ColumnNumber)
                {
                    // The cell of the last column reaches the right edge of the control. Every
                    // other cell ends at the next splitter, which is m_SplitterPositions[i]
                    // because i is already one-based. For example, splitters 150 and 300 give a
                    // first device cell from 151 that is 150 wide.
                    rcText = new System.Drawing.Rectangle(splitterPosition + 1, 0, this.ClientRectangle.Width - splitterPosition, height);
                }
                else
                {
                    rcText = new System.Drawing.Rectangle(splitterPosition + 1, 0, m_SplitterPositions[i] - splitterPosition, height);
                }

                g.FillRectangle(m_HeaderBgColor, rcText);

                // Columns after the first lose 15 pixels of text width to leave room for their
                // close button.
                if (i > this.GetFirstCloseButtonPos())
                {
                    rcText.Width -= 15;
                }

                rcText.Y += 1;

                // While the runtime is running, the first column's name is drawn from a point
                // offset 12 pixels right of the cell, which leaves room for the lock picture
                // placed at the cell's left. Otherwise the name is laid out in the full cell.
                if (!pageView && i == 1 && Siemens.Automation.PMC.Runtime.Runtime.Running)
                {
                    g.DrawString(this.ItemNodeContainer.GetDeviceName(i - 1), m_CategoryFont, Brushes.Black, new Point(rcText.X + 12, rcText.Y + 10), sf);
                }

                else
                {
                    g.DrawString(this.ItemNodeContainer.GetDeviceName(i - 1), m_CategoryFont, Brushes.Black, rcText, sf);
                }

                if (!pageView)
                {
                    System.Drawing.Rectangle closeBtnBounds = GetCloseButtonBounds(i);

                    System.Drawing.Rectangle closeBtnBgBounds = GetCloseButtonBackgroundRect(i);

                    // The lock picture is only visible while the runtime is running and is hidden
                    // in page view.
                    pBLock.Visible = Siemens.Automation.PMC.Runtime.Runtime.Running;

                    if (i == 1)
                    {
                        pBLock.Location = new Point(rcText.X, rcText.Y + 2);
                    }

                    // An empty rectangle means the column has no close button. The background
                    // patch is filled first so the button sits on header colour.
                    if (!closeBtnBounds.IsEmpty)
                    {
                        g.FillRectangle(m_HeaderBgColor, closeBtnBgBounds);
                        // Only columns 2, 3 and 4 have a close button control. Each button's Tag
                        // holds its column number.
                        switch (i)
                        {
                            case 2:
                                siemensCloseBtn2.Location = closeBtnBounds.Location;
                                siemensCloseBtn2.Tag = 2;
                                siemensCloseBtn2.Visible = true;
                                break;
                            case 3:
                                siemensCloseBtn3.Location = closeBtnBounds.Location;
                                siemensCloseBtn3.Tag = 3;
                                siemensCloseBtn3.Visible = true;
                                break;
                            case 4:
                                siemensCloseBtn4.Location = closeBtnBounds.Location;
                                siemensCloseBtn4.Tag = 4;
                                siemensCloseBtn4.Visible = true;
                                break;
                        }
                    }
                }
                else
                {
                    pBLock.Visible = false;
                }
            }
        }

        /// <summary>
        /// Columns up to this position have no close button. It is fixed at 1, so the first column
        /// never gets one.
        /// </summary>
        private int GetFirstCloseButtonPos()
        {
            return 1;
        }

        /// <summary>
        /// Returns a 16×16 rectangle centred vertically in the header row for columns 2 up to the
        /// splitter count. Other columns get an empty rectangle.
        /// </summary>
        private System.Drawing.Rectangle GetCloseButtonBounds(int columnIndex)
        {
            System.Drawing.Rectangle rcBounds = new System.Drawing.Rectangle();
            if (columnIndex > this.GetFirstCloseButtonPos() && columnIndex <= m_SplitterPositions.Count)
            {
                // For the last column the button sits 16 pixels inside the right edge, less the
                // border width and, when shown, the vertical scroll bar width.
                if (columnIndex == m_SplitterPositions.Count)
                {
                    //letzter Baugruppenslot einer Spalte
                    rcBounds = new System.Drawing.Rectangle(
                        this.ClientRectangle.Width -
                        16 -
                        (m_VscrollBarVisible ? this.vScrollBar.Width + BorderWidth :
                            BorderWidth), (m_GridItemHeight - 16) / 2, 16, 16);
                }
                else
                {
                    // For other columns the button ends at the next splitter. For example, a next
                    // splitter at 300 gives a left edge of 284, and row height 20 gives a top of
                    // (20 - 16) / 2 = 2.
                    rcBounds = new System.Drawing.Rectangle(m_SplitterPositions[columnIndex] - 16, (m_GridItemHeight - 16) / 2, 16, 16);
                }
            }
            return rcBounds;
        }

        /// <summary>
        /// Returns the 17×15 patch behind a close button, using the same column range as
        /// GetCloseButtonBounds and an empty rectangle outside it.
        /// </summary>
        private System.Drawing.Rectangle GetCloseButtonBackgroundRect(int columnIndex)
        {
            System.Drawing.Rectangle rcBgBounds = new System.Drawing.Rectangle();
            if (columnIndex > this.GetFirstCloseButtonPos() && columnIndex <= m_SplitterPositions.Count)
            {
                // For the last column the patch is widened by the scroll bar width when the bar is
                // shown, so it also covers the header above the scroll bar.
                if (columnIndex == m_SplitterPositions.Count)
                {
                    //letzter Slot einer Sp
                    rcBgBounds = new System.Drawing.Rectangle(this.ClientRectangle.Width -
                        17 -
                        (m_VscrollBarVisible ? this.vScrollBar.Width : 0), 0,
                        (m_VscrollBarVisible ? this.vScrollBar.Width + 17 : 17), 15);
                }
                else
                {
                    rcBgBounds = new System.Drawing.Rectangle(m_SplitterPositions[columnIndex] - 17, 0, 17, 15);
                }
            }
            return rcBgBounds;
        }
    }
}
