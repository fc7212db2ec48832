/*
 * Provides a custom-painted, multi-column grid that shows item-node lines with one identifier
 * column and one content column per compared device, plus an optional description pane and one
 * in-place editor at a time. Line and device data come from an ItemNodeContainer, which is created
 * lazily and linked back to this grid. Change notifications from the project are posted back to
 * the grid, which rewrites node contents and repaints. An OnlineReceiver switches online and
 * offline, and after a switch the splitters, visible count and scroll bar are rebuilt in that
 * order. Whichever editor is open is held in m_CurrentEditor; HideEditor commits or discards its
 * value and then DisappearEditor hides it.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Commands;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Notification;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls.Cockpits;
using Siemens.Automation.PMC.Controls.Navigation;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Runtime;
using Siemens.Automation.PMC.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using log4net;
namespace Siemens.Automation.PMC.Controls
{
    public partial class ItemGrid : UserControl, IPaintable
    {
        /// <summary>
        /// Pixel adjustments in four parts (width, height, x, y) for each kind of in-place editor,
        /// with a separate group per editor type.
        /// </summary>
        private const int TEXTBOX_WIDTH_MODIFICATION = -3;
        private const int TEXTBOX_HEIGH_MODIFICATION = 0;
        private const int TEXTBOX_X_POS_MODIFICATION = 3;
        private const int TEXTBOX_Y_POS_MODIFICATION = 1;
        private const int DROPDOWNBOX_WIDTH_MODIFICATION = 1;
        private const int DROPDOWNBOX_HEIGH_MODIFICATION = 0;
        private const int DROPDOWNBOX_X_POS_MODIFICATION = 0;
        private const int DROPDOWNBOX_Y_POS_MODIFICATION = 1;
        private const int DATEBOX_WIDTH_MODIFICATION = 1;
        private const int DATEBOX_HEIGH_MODIFICATION = 0;
        private const int DATEBOX_X_POS_MODIFICATION = 0;
        private const int DATEBOX_Y_POS_MODIFICATION = 1;
        private const int TIMEBOX_WIDTH_MODIFICATION = -1;
        private const int TIMEBOX_HEIGH_MODIFICATION = 0;
        private const int TIMEBOX_X_POS_MODIFICATION = 3;
        private const int TIMEBOX_Y_POS_MODIFICATION = 4;
        private const int IPADDRESSBOX_WIDTH_MODIFICATION = 0;
        private const int IPADDRESSBOX_HEIGH_MODIFICATION = 0;
        private const int IPADDRESSBOX_X_POS_MODIFICATION = 3;
        private const int IPADDRESSBOX_Y_POS_MODIFICATION = 4;

        #region Private fields

        private Font m_Font;
        private Font m_FontContent;
        private Font m_CategoryFont;
        private Font m_ItalicFont;

        private Brush m_LineColorBrush;
        private Pen m_LineColorPen;

        /// <summary>
        /// Height in pixels of one grid row, fixed in the constructor as the base font height plus
        /// 7.
        /// </summary>
        private readonly int m_GridItemHeight;

        private Rectangle m_IdentifierCol;
        private Rectangle m_ContentArea1;

        private Color m_ReadOnlyTextCol = SystemColors.GrayText;
        private Brush m_HeaderBgColor = new SolidBrush(SiemensColor.PropertyGrid_Cat_BackGround);
        private Color borderColor = SiemensColor.PropertyGrid_Border;
        private int borderWidth = 1;

        private PropertyDisplayControl m_PropertyDisplayControl;
        private SiemensToolTip m_ToolTip;
        /// <summary>
        /// Index, among the potentially visible lines, of the line drawn at the top of the grid.
        /// </summary>
        private int m_FirstVisibleItem;
        private ItemNodeLine m_SelectedLine;
        private int m_VisibleItemCount;

        private bool m_IsCustomizedSize;
        private bool m_IsFocused;
        private bool m_IsShownOnlyDiffs;
        private bool m_ShowContentAsColumn;
        private bool m_ShowDescriptionField;
        private bool m_MinimizedDescriptionField;
        private bool m_ShowHeader;
        private bool m_VscrollBarVisible;
        private bool m_LastLineHalfDisplayed;

        /// <summary>
        /// Indent widths in pixels for category rows and for nested item rows.
        /// </summary>
        private int m_CatIndentWidth = 19;
        private int m_IndentWidth = 17;
        private MessageFilter m_MessageFilter = new MessageFilter();

        /// <summary>
        /// Starts at -1. SetVisiblePart sets it to the selected line's index among the potentially
        /// visible lines.
        /// </summary>
        private int m_SelectionIndex = -1;

        /// <summary>
        /// Height in pixels of the description pane when it is shown and not minimized.
        /// </summary>
        private int m_DescriptionFieldHeight = 55;

        /// <summary>
        /// m_SplitterPositions holds each splitter's x position in pixels,
        /// m_SplitterPositionsRelations holds the same position as a fraction of the usable width,
        /// and m_SplitterArea holds the 5-pixel-wide hit rectangle around each splitter.
        /// InitializeControl rebuilds all three.
        /// </summary>
        private List<int> m_SplitterPositions;
        private List<float> m_SplitterPositionsRelations;
        private List<Rectangle> m_SplitterArea = new List<Rectangle>();
        private int m_SelectedSplitter;

        private int m_SplitterMarginLeRi = 40;

        private int m_SplitterMarginBetween = 20;

        private IDropDownListItem[] m_DropDownCollectionItems;

        private System.Windows.Forms.Control m_CurrentEditor;

        /// <summary>
        /// Holds the adjustment of whichever editor is currently in use, chosen from the constant
        /// groups above.
        /// </summary>
        private int m_EditorWidthMod = 0;
        private int m_EditorHeighMod = 0;
        private int m_EditorXPosMod = 0;
        private int m_EditorYPosMod = 0;

        private ItemNodeContainer m_ItemNodeContainer;
        /// <summary>
        /// Backing field of ExtensionButtonFilter; null means the default filter, which accepts no
        /// line.
        /// </summary>
        private Func<ItemNodeLine, bool> m_CheckboxFilter;
        private WorkspaceControl m_Workbench;
        private OnlineReceiver m_OnlineReceiver;
        private MouseAction m_MouseAction;
        private IProperty m_PropertyPointedByMouse;
        private SubscriptionDisposers m_SubscriptionDisposers;
        private string m_ShowErrorMessage;
        private bool m_Closing;
        private int m_ScrollValue;

        private IContainer components;
        private ImageList imageList1;
        private SiemensComboBoxEditor m_DropDownBox;
        private SiemensDateEditor m_DateBox;
        private SiemensIPAddressEditor m_IPAddressBox;
        private SiemensTimeBox m_TimeBox;
        private SiemensTextEditor m_TextBox;
        private SiemensRichEditText DescriptionTextbox;
        private SiemensFloatEditor m_FloatBox;
        private ContextMenuStrip contextMenu;
        private ToolStripMenuItem CutMenuItem;
        private ToolStripMenuItem CopyMenuItem;
        private ToolStripMenuItem PasteMenuItem;
        private ImageList imageList2;
        private SiemensHotKeyBtn siemensCloseBtn2;
        private SiemensHotKeyBtn siemensCloseBtn3;
        private SiemensHotKeyBtn siemensCloseBtn4;
        private PictureBox pBLock;
        private ContextMenuStrip contextMenuLeft;
        private ToolStripMenuItem ExpandAllMenuItem;
        private ToolStripMenuItem CollapseAllMenuItem;
        private DevExpress.XtraEditors.VScrollBar vScrollBar;
        private SiemensToolTip toolTip;
        private System.Windows.Forms.Timer toolTipTimer;
        private ImageList imageList3;
        private SiemensMLFBEditor m_MLFBEditor;
        private ImageList imageList4;
        private SpinEdit NumericEdit;
        private ContextMenuStrip contextMenuEmpty;
        private ImageList imageList5;

        #endregion Private fields

        #region Public fields

        public Point m_location { get; set; }

        #endregion Public fields

        #region Public properties

        /// <summary>
        /// Created on first read if no container has been assigned. The setter calls SetItemGrid so
        /// the container can reach this grid, which means assigning null throws a
        /// NullReferenceException.
        /// </summary>
        internal ItemNodeContainer ItemNodeContainer
        {
            get
            {
                if (m_ItemNodeContainer == null)
                {
                    ItemNodeContainer = new ItemNodeContainer();
                }
                return m_ItemNodeContainer;
            }
            set
            {
                m_ItemNodeContainer = value;
                m_ItemNodeContainer.SetItemGrid(this);
            }
        }

        /// <summary>
        /// While online, the container's first compare device is the online node, so it is skipped
        /// and only the real devices are returned. m_OnlineReceiver must already be set before this
        /// is read.
        /// </summary>
        internal IEnumerable<Device> Devices
        {
            get
            {
                IEnumerable<Device> devices = ItemNodeContainer.CompareDevices;

                if (m_OnlineReceiver.Online)
                {
                    // In online, the first element holds online node, so we need to remove online node here
                    return devices.Skip(1);
                }
                else
                {
                    return devices;
                }
            }
        }

        internal OnlineReceiver OnlineReceiver
        {
            set { m_OnlineReceiver = value; }
        }

        internal int Count { get { return ItemNodeContainer.GetPotentialVisibleLineCount(); } }

        internal int DescriptionFieldHeight
        {
            get { return m_DescriptionFieldHeight; }
            set { m_DescriptionFieldHeight = value; }
        }

        /// <summary>
        /// Returns 0 when the description pane is hidden or minimized; otherwise returns
        /// DescriptionFieldHeight, which defaults to 55.
        /// </summary>
        internal int CalculatedDescriptionFieldHeight
        {
            get
            {
                if (ShowDescriptionField)
                {
                    return m_MinimizedDescriptionField ? 0 : DescriptionFieldHeight;
                }

                return 0;
            }
        }

        /// <summary>
        /// A line for which this returns true cannot have its checkbox checked (see CheckCheckbox).
        /// The getter stores a filter that always returns false the first time it is read while
        /// unset, so assigning null brings back that default.
        /// </summary>
        public Func<ItemNodeLine, bool> ExtensionButtonFilter
        {
            private get { return m_CheckboxFilter ?? (m_CheckboxFilter = x => false); }
            set { m_CheckboxFilter = value; }
        }

        public Font FontContent
        {
            get { return m_FontContent; }
            set
            {
                m_FontContent = value;
                this.Invalidate();
            }
        }

        public bool IsCustomizedSize
        {
            get { return m_IsCustomizedSize; }
            set { m_IsCustomizedSize = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public ItemNodeLine SelectedLine
        {
            get
            {
                return m_SelectedLine;
            }
            // Only a real change updates the description text and schedules a repaint, so setting
            // the same line again costs nothing.
            set
            {
                if (m_SelectedLine != value)
                {
                    m_SelectedLine = value;
                    if (ShowDescriptionField)
                    {
                        ChangeDescription();
                    }

                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Position of the selection relative to the top visible row; for example, selection index
        /// 10 with first visible item 7 gives 3. The value is negative when the selection has
        /// scrolled above the view.
        /// </summary>
        public int RelativSelectedLinePos
        {
            get
            {
                return m_SelectionIndex - m_FirstVisibleItem;
            }
        }

        public bool ShowContentAsColumn
        {
            get { return m_ShowContentAsColumn; }
            set
            {
                m_ShowContentAsColumn = value;
                this.Invalidate();
            }
        }

        public bool ShowDescriptionField
        {
            get { return m_ShowDescriptionField; }
            // The splitter strip above the description pane is 12 pixels high when the pane is
            // shown and 0 when it is hidden. The scroll bar layout and scaling are then redone to
            // fit the new height.
            set
            {
                m_ShowDescriptionField = value;

                if (value)
                {
                    ChangeDescription();

                    DescriptionSplitterHeight = 12;
                }
                else
                {
                    DescriptionSplitterHeight = 0;
                }

                LayoutScrollBar();
                Scale();
            }
        }

        private int DescriptionSplitterHeight { get; set; }

        public bool ShowHeader
        {
            // The header takes effect only when no container exists yet or the container has more
            // than one column. With a single column, ShowHeader reads false even after true has
            // been assigned.
            get
            {
                return m_ShowHeader && (m_ItemNodeContainer == null || m_ItemNodeContainer.ColumnNumber > 1);
            }
            set
            {
                m_ShowHeader = value;

                // Reads the effective ShowHeader value, so the scroll bar is moved down by one row
                // height plus one pixel only when the header will really be drawn.
                if (ShowHeader)
                {
                    vScrollBar.Top = m_GridItemHeight + 1;
                }
            }
        }

        internal WorkspaceControl Workbench
        {
            get { return m_Workbench; }
            set { m_Workbench = value; }
        }

        public bool IsShownOnlyDiffs
        {
            get { return m_IsShownOnlyDiffs; }
            set { m_IsShownOnlyDiffs = value; }
        }

        /// <summary>
        /// Always 0; this grid reserves no separate header height through this property.
        /// </summary>
        public int HeaderHeight { get { return 0; } }

        public int BorderWidth
        {
            get
            {
                return borderWidth;
            }
            set
            {
                borderWidth = value;
            }
        }

        public Color BorderColor
        {
            get
            {
                return borderColor;
            }
            set
            {
                borderColor = value;
            }
        }

        public bool ShowBorder
        {
            get;
            set;
        }

        public bool ReadOnly
        {
            get;
            set;
        }

        public string ShowErrorMessage
        {
            get { return m_ShowErrorMessage; }
            set
            {
                m_ShowErrorMessage = value;
                this.Invalidate();
            }
        }

        #endregion Public properties

        #region Constructor

        public ItemGrid() : this(null) { }

        /// <summary>
        /// Builds the fonts before InitializeComponent and derives the row height from the base
        /// font. InitializeToolTips must run after InitializeComponent because it attaches tooltips
        /// to the buttons and picture box created there.
        /// </summary>
        public ItemGrid(PropertyDisplayControl parent)
        {
            m_PropertyDisplayControl = parent;

            m_Font = new Font("Tahoma", 8, FontStyle.Regular);
            m_FontContent = m_Font;
            m_CategoryFont = new Font(m_Font, FontStyle.Bold);
            m_GridItemHeight = m_Font.Height + 7;
            // This font is bold italic, not plain italic.
            m_ItalicFont = new Font(m_Font, FontStyle.Bold | FontStyle.Italic);
           
            InitializeComponent();

            m_ToolTip = new SiemensToolTip();

            InitializeToolTips();

            MouseWheel += ItemGrid_MouseWheel;
            MouseUp += ItemGrid_MouseUp;

            DescriptionTextbox.BackColor = SiemensColor.PropertyGrid_Description_BackGround;

            // Selectable lets the control take keyboard focus. The user-paint and double-buffer
            // styles make all drawing go through OnPaint into an off-screen buffer, which reduces
            // flicker.
            SetStyle(ControlStyles.Selectable, true);
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);

            ShowBorder = true;
            ReadOnly = false;

            DescriptionSplitterHeight = 12;

            ShowErrorMessage = null;

            // Tooltips appear after the system mouse-hover delay instead of a fixed delay.
            toolTipTimer.Interval = SystemInformation.MouseHoverTime;
        }
        #endregion Constructor

        #region Private methods
        private void InitializeToolTips()
        {
            m_ToolTip.SetSiemensToolTipLocation(siemensCloseBtn2, ToolTipLocationEnum.Control);
            m_ToolTip.SetSiemensToolTipContent(siemensCloseBtn2, Resource.ToolTipClose);

            m_ToolTip.SetSiemensToolTipLocation(siemensCloseBtn3, ToolTipLocationEnum.Control);
            m_ToolTip.SetSiemensToolTipContent(siemensCloseBtn3, Resource.ToolTipClose);

            m_ToolTip.SetSiemensToolTipLocation(siemensCloseBtn4, ToolTipLocationEnum.Control);
            m_ToolTip.SetSiemensToolTipContent(siemensCloseBtn4, Resource.ToolTipClose);

            m_ToolTip.SetSiemensToolTipLocation(pBLock, ToolTipLocationEnum.Control);
            m_ToolTip.SetSiemensToolTipContent(pBLock, Resource.ToolTipLock);
        }

        /// <summary>
        /// m_Closing is set first so that code checking it can tell the control is being torn down.
        /// The handlers are removed from the runtime singleton so it no longer calls into this
        /// control or keeps it alive.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_Closing = true;

                Runtime.Runtime.Instance.BeforeRuntimeModeChanged -= BeforeRuntimeModeChanged;
                Runtime.Runtime.Instance.AfterRuntimeModeChanged -= AfterRuntimeModeChanged;

                Disposer.Dispose(components);

                Disposer.Dispose(m_CategoryFont);
                Disposer.Dispose(m_DateBox);
                Disposer.Dispose(m_DifferentBrush);
                Disposer.Dispose(m_DropDownBox);
                Disposer.Dispose(m_FloatBox);
                Disposer.Dispose(m_Font);
                Disposer.Dispose(m_FontContent);
                Disposer.Dispose(m_HeaderBgColor);
                Disposer.Dispose(m_IPAddressBox);
                Disposer.Dispose(m_ItalicFont);
                Disposer.Dispose(m_LineColorBrush);
                Disposer.Dispose(m_LineColorPen);
                Disposer.Dispose(m_MLFBEditor);
                Disposer.Dispose(m_ReadOnlyTextBrush);
                Disposer.Dispose(m_SubscriptionDisposers);
                Disposer.Dispose(m_TextBox);
                Disposer.Dispose(m_TextBrush);
                Disposer.Dispose(m_TimeBox);
                Disposer.Dispose(m_ToolTip);
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The caller's text is appended to a fixed query and then used as a format string, so a
        /// "{0}" in it receives the parent UI culture name, for example "de" for "de-DE". A missing
        /// default browser raises Win32Exception and is logged separately. Any other failure,
        /// including a malformed format string, is logged by the general catch.
        /// </summary>
        private void CallBrowser(string url)
        {
            var s_ServiceUrl = "http://www.product-info.example/product?" + url;
            try
            {
                Process.Start(string.Format(s_ServiceUrl, CultureInfo.CurrentUICulture.Parent.Name));
            }
            catch (System.ComponentModel.Win32Exception ex)
            {
                s_Logger.ErrorFormat("There is no default browser defined, cannot show link {1}, exception = {0}", ex, url);
            }
            catch (System.Exception ex)
            {
                s_Logger.ErrorFormat("There was an error showing location {1} in browser, exception = {0}", ex, url);
            }
        }

        /// <summary>
        /// Opens the shell's mail handler with a mailto URI for the address; a failure to start it
        /// is logged and not rethrown.
        /// </summary>
        private void OpenMail(string address)
        {
            try
            {
                Process.Start(string.Format("mailto:{0}", address));
            }
            catch (System.Exception ex)
            {
                s_Logger.ErrorFormat("There was an error opening email clinet, exception = {0}", ex);
            }
        }

        /// <summary>
        /// Navigates to the named cockpit for the workspace's currently selected item by sending a
        /// CommandSetCurrentItem through the command processor. Nothing happens when the cockpit
        /// control's parent is not a WorkspaceControl.
        /// </summary>
        private void GotoCockpit(string cockpit)
        {
            var parent = m_Workbench.CockpitControl.Parent as WorkspaceControl;
            if (parent != null)
            {
                var handle = parent.SelectedItem.Handle;
                CommandProcessor.Instance.Do(
                    new CommandSetCurrentItem(
                        new NavigationContext()
                        {
                            Handle = handle,
                            Topic = cockpit
                        }, NavigationCommand.Default));
            }
        }

        /// <summary>
        /// Unchecking is always allowed. Checking is refused when the extension filter rejects the
        /// line or when three lines are already checked; for example, with three boxes checked, a
        /// click on a fourth does nothing.
        /// </summary>
        private void CheckCheckbox(ItemNodeLine line)
        {
            ItemGridLineCheckbox checkbox = line.Checkbox;
            if (checkbox.Checked)
            {
                checkbox.Checked = false;
                // A checkbox change can alter how many lines are shown, so the scroll bar is laid
                // out again, and Refresh repaints at once instead of waiting for the next paint
                // message.
                LayoutScrollBar();
                this.Refresh();
            }
            else
            {
                int numberOfCheckedCheckBoxes = ItemNodeContainer.Lines.Count(x => x.Checkbox.Checked);

                if (!ExtensionButtonFilter(line) && numberOfCheckedCheckBoxes < 3)
                {
                    checkbox.Checked = true;
                    LayoutScrollBar();
                    this.Refresh();
                }
            }
        }

        /// <summary>
        /// Rebuilds the splitters from scratch when none exist or the column count has changed;
        /// otherwise it rescales the stored positions to the current width.
        /// </summary>
        private void InitializeControl()
        {
            if (m_SplitterPositions == null || m_SplitterPositions.Count == 0 || ItemNodeContainer.ColumnNumber != m_SplitterPositions.Count)
            {
                m_SplitterPositions = new List<int>(ItemNodeContainer.ColumnNumber);
                m_SplitterArea = new List<Rectangle>(ItemNodeContainer.ColumnNumber);
                m_SplitterPositionsRelations = new List<float>(ItemNodeContainer.ColumnNumber);

                // One pixel per column is set aside and the remaining width is split into
                // ColumnNumber + 1 equal parts. For example, Width 403 with 3 columns gives (403 -
                // 3) / 4 = 100, so splitters fall at 100, 200 and 300 with relations 0.25, 0.5 and
                // 0.75.
                int nodeWidth = (Width - ItemNodeContainer.ColumnNumber) / (ItemNodeContainer.ColumnNumber + 1);
                int nextPosition = 0;

                for (int i = 0; i < ItemNodeContainer.ColumnNumber; i++)
                {
                    nextPosition += nodeWidth;
                    m_SplitterPositions.Add(nextPosition);
                    m_SplitterPositionsRelations.Add(nextPosition * 1f / (Width - ItemNodeContainer.ColumnNumber));
                    // Each hit rectangle starts 3 pixels left of the splitter, is 5 pixels wide
                    // and spans the full control height.
                    m_SplitterArea.Add(new Rectangle(nextPosition - 3,
                                                 0,
                                                 5,
                                                 this.Height));
                }
            }
            else
            {
                // Keeps each splitter's relative position on resize. With relations 0.25, 0.5 and
                // 0.75, a width of 803 gives an available width of 800 and splitters at 200, 400
                // and 600.
                int availableWidth = this.Width - ItemNodeContainer.ColumnNumber;

                m_SplitterArea = new List<Rectangle>(ItemNodeContainer.ColumnNumber);
                for (int i = 0; i < ItemNodeContainer.ColumnNumber; i++)
                {
                    m_SplitterPositions[i] = Convert.ToInt32(m_SplitterPositionsRelations[i] * availableWidth);
                    m_SplitterArea.Add(new Rectangle(m_SplitterPositions[i] - 3,
                                                 0,
                                                 5,
                                                 this.Height));
                }
            }

            // With zero columns there is no splitter, so the identifier column keeps its previous
            // bounds.
            if (m_SplitterPositions.Count != 0)
            {
                m_IdentifierCol = new Rectangle(0, 0, m_SplitterPositions[0], this.Height);
            }
        }

        /// <summary>
        /// Toggles between a collapsed and a full description pane;
        /// CalculatedDescriptionFieldHeight reports 0 while the pane is collapsed, and the relayout
        /// uses that value.
        /// </summary>
        private void MinimizeDescriptionField()
        {
            m_MinimizedDescriptionField = !m_MinimizedDescriptionField;

            LayoutScrollBar();
            Scale();
        }

        /// <summary>
        /// Selects the container's line that matches the given line by compare id, then scrolls so
        /// that it appears pos rows below the top. If the line is not found among the visible
        /// lines, m_SelectionIndex keeps its previous value.
        /// </summary>
        public void SetVisiblePart(ItemNodeLine selectedLine, int pos)
        {
            if (m_ItemNodeContainer != null && selectedLine != null)
            {
                this.SelectedLine = m_ItemNodeContainer.SelectByCompareId(selectedLine);

                var lines = m_ItemNodeContainer.GetPotentialVisibleLines();

                for (int i = 0; i < lines.Count; i++)
                {
                    if (this.SelectedLine == lines[i])
                    {
                        m_SelectionIndex = i;
                        break;
                    }
                }

                // Clamps the top row to the range from 0 to (line count - visible count). For
                // example, index 10, pos 3, 20 lines and 8 visible rows give a top row of 7, which
                // is within the upper bound of 12.
                int firstItem = m_SelectionIndex - pos;
                m_FirstVisibleItem = firstItem > 0 ? firstItem : 0;
                // If there are fewer lines than visible slots, this upper bound is itself
                // kept at 0, so the result is never below zero.
                m_FirstVisibleItem = m_FirstVisibleItem > lines.Count - m_VisibleItemCount
                    ? Math.Max(0, lines.Count - m_VisibleItemCount)
                    : m_FirstVisibleItem;

                // The scroll bar works in pixels, so the row index is multiplied by the row height
                // and kept inside the bar's minimum and maximum. m_ScrollValue is set together
                // with the bar so that both hold the same value.
                int value = m_FirstVisibleItem * m_GridItemHeight;
                if (value < vScrollBar.Minimum)
                {
                    value = vScrollBar.Minimum;
                }
                else if (value > vScrollBar.Maximum)
                {
                    value = vScrollBar.Maximum;
                }

                m_ScrollValue = value;
                vScrollBar.Value = value;

                UpdateVisibleState();
            }
        }

        /// <summary>
        /// Returns false when there is no online receiver or its refresh fails; only after a
        /// successful refresh is the grid rebuilt through PrepareItemGrid.
        /// </summary>
        public bool RefreshOnlineValues()
        {
            // refresh value, then refresh UI
            if (m_OnlineReceiver == null || !m_OnlineReceiver.Refresh())
            {
                return false;
            }

            PrepareItemGrid();
            return true;
        }

        /// <summary>
        /// Disposes earlier subscriptions before subscribing again, so calling this more than once
        /// does not double the handlers. When no handler is passed, Workbench and its project must
        /// already be set. All handlers are posted, so they run later and not inside the notifying
        /// call.
        /// </summary>
        public void UpdateDeviceEventSubscription(INotificationHandlerProject notificationHandler = null)
        {
            LayoutScrollBar();

            if (m_SubscriptionDisposers != null)
            {
                m_SubscriptionDisposers.Dispose();
            }

            m_SubscriptionDisposers = new SubscriptionDisposers(notificationHandler ?? Workbench.Project.NotificationHandler);
            m_SubscriptionDisposers.Subscribe(ObjectNotification.AfterItemNameChanged, changes =>
            {
                foreach (var change in changes)
                {
                    // Device names are matched by position: index advances together with the
                    // device enumeration, so GetDeviceName(index) refers to the current element.
                    // Only the first device whose name matches is renamed for each change.
                    int index = 0;

                    foreach (var element in m_ItemNodeContainer.Devices)
                    {
                        if (m_ItemNodeContainer.GetDeviceName(index) != change.NameChanged.OldName)
                        {
                            index++;
                            continue;
                        }

                        m_ItemNodeContainer.SetDeviceName(index, change.NameChanged.NewName);

                        // The renamed device's "Name" property is looked up so that its visible
                        // node and any open editor show the new name. The loop stops even if no
                        // node exists for that property.
                        var prop = element.ParameterSetProperties.Get<IProperty>("Name");
                        var node = m_ItemNodeContainer.GetItemNode(prop);
                        if (node == null)
                        {
                            break;
                        }

                        node.Content = change.NameChanged.NewName;

                        UpdateEditorContent(prop);
                        break;
                    }
                }

                Invalidate(true);
            }, DispatchType.Post);

            m_SubscriptionDisposers.Subscribe(ObjectNotification.AfterItemValueChanged, changes =>
            {
                foreach (var change in changes)
                {
                    ItemNode node = ItemNodeContainer.GetItemNode(change.ValueChanged.Item);
                    if (node != null)
                    {
                        // The node shows the item's ToString text. The online receiver is told
                        // about every changed item, even when no node for it exists in this grid.
                        node.Content = change.ValueChanged.Item.ToString();
                        UpdateEditorContent(change.ValueChanged.Item);

                        Invalidate(true);
                    }

                    if (m_OnlineReceiver != null)
                    {
                        m_OnlineReceiver.PropertyValueChanged(this, change.ValueChanged.Item);
                    }
                }
            }, DispatchType.Post);

            m_SubscriptionDisposers.Subscribe(ObjectNotification.AfterItemLinkChanged, changes =>
            {
                Invalidate(true);
            }, DispatchType.Post);

            m_SubscriptionDisposers.Subscribe(TypeNotification.AfterItemRemoved, changes =>
            {
                // Only handles marked as deleted have their parameter-set items removed from the
                // grid.
                changes.Handles.Where(x => x.IsDeleted).ForEach(RemoveParameterSetItems);
            }, DispatchType.Post);
        }

        /// <summary>
        /// Returns false, and changes nothing, when there is no receiver or it refuses the switch.
        /// On success the splitters, visible count and scroll bar are rebuilt in that order,
        /// because the column count can change with the online state.
        /// </summary>
        public bool DoRuntimeModeChange(bool onlineState, bool closeEditor = true)
        {
            if (m_OnlineReceiver == null || !m_OnlineReceiver.SwitchOnlineState(onlineState))
            {
                return false;
            }

            InitializeControl();
            SetVisibleCount();
            SetVScrollBar();

            // hide editor
            if (closeEditor && !HideEditor(true))
            {
                // force hide editor if validation fail
                HideEditor(false);
            }

            Invalidate(true);

            return true;
        }

        /// <summary>
        /// Hide current showing editor
        /// </summary>
        /// <param name="useEditorValue">true if use current editor value, false if not use</param>
        /// <returns>true if editor is hidden or no editor showing, otherwise false</returns>
        public bool HideEditor(bool useEditorValue)
        {
            if (m_CurrentEditor != null)
            {
                // Each editor branch commits through that editor's own value-changed handler and
                // then removes the handler, so a later reuse of the same editor does not fire the
                // handler twice.
                if (m_CurrentEditor == m_TextBox)
                {
                    if (useEditorValue)
                    {
                        IProperty property = m_SelectedLine[0].ParameterSetItem as IProperty;
                        if (null != property)
                        {
                            // Text is checked against the property's conformance expression only
                            // when it is non-empty or the format requires non-empty text, the
                            // expression is set and the property is writable. A mismatch shows a
                            // warning and returns false with the editor still open.
                            if (!string.IsNullOrEmpty(m_TextBox.Text) ||
                                property.Format == PropertyFormat.Text_NonEmpty)
                            {
                                if (!string.IsNullOrEmpty(property.ConformanceExpression) &&
                                    !property.IsReadOnly() &&
                                    !new Regex(property.ConformanceExpression).Match(m_TextBox.Text).Success)
                                {
                                    FeedbackHandler.Show(GetErrorMessage(property), GetErrorMessageDetails(property),
                                        PmcFeedbackBoxButton.OK,
                                        PmcFeedbackBoxIcon.Warning,
                                        PmcFeedbackBoxAcceptButton.OK);
                                    return false;
                                }
                            }
                        }

                        ProcessEdit();
                    }
                }
                else if (m_CurrentEditor == m_TimeBox)
                {
                    if (useEditorValue)
                    {
                        ProcessTimeEdit();
                    }
                }
                else if (m_CurrentEditor == m_DropDownBox)
                {
                    if (useEditorValue)
                    {
                        m_DropDownBox_SelectedIndexChanged(this, new EventArgs());
                    }

                    m_DropDownBox.FinishEditing -= m_DropDownBox_SelectedIndexChanged;
                }
                else if (m_CurrentEditor == NumericEdit)
                {
                    if (useEditorValue)
                    {
                        m_NumericBox_ValueChanged(this, new EventArgs());
                    }

                    NumericEdit.Leave -= m_NumericBox_ValueChanged;
                }
                else if (m_CurrentEditor == m_FloatBox)
                {
                    if (useEditorValue)
                    {
                        m_FloatBox_ValueChanged(this, new EventArgs());
                    }

                    m_FloatBox.FinishEditing -= m_FloatBox_ValueChanged;
                }
                else if (m_CurrentEditor == m_IPAddressBox)
                {
                    if (useEditorValue)
                    {
                        m_IPAddressBox_ValueChanged(this, new EventArgs());
                    }

                    m_IPAddressBox.FinishEditing -= m_IPAddressBox_ValueChanged;
                }
                else if (m_CurrentEditor == m_MLFBEditor)
                {
                    if (useEditorValue)
                    {
                        m_MLFBEditor_ValueChanged(this, new EventArgs());
                    }

                    m_MLFBEditor.FinishEditing -= m_MLFBEditor_ValueChanged;
                }
                else if (m_CurrentEditor == m_DateBox)
                {
                    if (useEditorValue)
                    {
                        m_DateBox_ValueChanged(this, new EventArgs());
                    }

                    m_DateBox.FinishEditing -= m_DateBox_ValueChanged;
                }
                else if (m_CurrentEditor is Sentron3WL10CustomTriggerEditor)
                {
                    ((Sentron3WL10CustomTriggerEditor)m_CurrentEditor).FinishEditing -= m_ChiantiTriggerEditor_FinishEditing;
                    ((Sentron3WL10CustomTriggerEditor)m_CurrentEditor).Close();

                    return true;
                }

                // update content
                if (m_CurrentEditor != null)
                {
                    // Copies the editor's text into the first node of the selected line through
                    // SilentContent.
                    m_SelectedLine[0].SilentContent = m_CurrentEditor.Text;
                }

                DisappearEditor();
            }

            return true;
        }

        /// <summary>
        /// Hides and forgets the current editor, then puts focus back on the grid so keyboard input
        /// returns to it.
        /// </summary>
        private void DisappearEditor()
        {
            if (m_CurrentEditor != null)
            {
                m_CurrentEditor.Visible = false;
            }

            m_CurrentEditor = null;
            this.Focus();
        }

        #endregion Private methods
    }
}
