/*
 * A single shared controller stores tooltip data for each Control or ToolStripItem and drives one
 * FormToolTip window. Registering an object attaches handlers. MouseEnter puts the object's
 * ToolTipData into the form's Tag and starts a 500 ms timer, whose tick positions and shows the
 * form. Leave, click, enabled, visibility and disposal events hide it. FixPosition tips are not
 * hidden on mouse leave; instead a 10 ms timer polls the cursor and hides them once it leaves the
 * owner's bounds. Toasts and fixed tips skip registration and appear at a given screen point; a
 * toast closes when its own timer fires.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using DevExpress.XtraVerticalGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraBars;
using DevExpress.XtraTreeList.Columns;
using DevExpress.Utils;
using Timer = System.Windows.Forms.Timer;


namespace Siemens.Automation.PMC.Controls {
    public class ToolTipController
    {
        /// <summary>
        /// The one window reused for every tooltip and toast, so showing one replaces whatever it
        /// displayed before.
        /// </summary>
        readonly FormToolTip formToolTip = new FormToolTip();
        /// <summary>
        /// Keyed by the Control or ToolStripItem instance; DataDictionary exposes this same
        /// dictionary to the extender component.
        /// </summary>
        public Dictionary<object, ToolTipData> toolTipsData { get; set; } = new Dictionary<object, ToolTipData>();
        /// <summary>
        /// The MouseEnter delegate attached to each registered object, kept so that exactly that
        /// instance can be unsubscribed later; presence here marks an object as wired.
        /// </summary>
        readonly Dictionary<object, EventHandler> toolTips = new Dictionary<object, EventHandler>();
        private readonly Timer timerTip;
        private readonly Timer timerToast;
        private readonly Timer timerPositionPoll;
        /// <summary>
        /// Screen rectangle of the owner of the tip ShowTooltip last opened; the position poll
        /// hides the tip once the cursor is outside it.
        /// </summary>
        private Rectangle controlRect;


        #region Private fields

        // Singleton
        private static readonly object syncRoot = new Object();
        /// <summary>
        /// volatile stops the unlocked null test in Instance from seeing the reference before
        /// construction has finished.
        /// </summary>
        private static volatile ToolTipController instance;


        /// <summary>
        /// Win32 call that fills the point with the cursor position in screen coordinates; the
        /// position poll uses it.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern bool GetCursorPos(ref Point lpPoint);

        #endregion
        #region Properties

        public static ToolTipController Instance
        {
            get
            {
                // Double-checked locking: the outer test avoids the lock once the controller
                // exists, and the inner test stops two threads that both passed the outer one from
                // creating two controllers.
                if (instance == null)
                {
                    lock (syncRoot)
                    {
                        if (instance == null)
                            instance = new ToolTipController();
                    }
                }
                return instance;
            }
        }

        /// <summary>
        /// Gets the tooltip form.
        /// </summary>
        /// <value>The tooltip form.</value>
        public FormToolTip ToolTipForm
        {
            get
            {
                return formToolTip;
            }
        }

        public Dictionary<object, ToolTipData> DataDictionary
        {
            get
            {
                return toolTipsData;
            }
        }
        #endregion

        #region Default tip distance from boundaries of control
        /// <summary>
        /// The default tip distance from boundaries of control
        /// </summary>
        private int defaultTipDistance = 5;
        /// <summary>
        /// Gets or sets the default tip distance from boundaries of control
        /// </summary>
        /// <value></value>
        public int DefaultTipDistance
        {
            get { return this.defaultTipDistance; }
            set { this.defaultTipDistance = value; }
        }
        #endregion

        #region Arrow height

        /// <summary>
        /// Static, so all callers share it; ShowTooltip subtracts it from the owner's horizontal
        /// center when anchoring the tip.
        /// </summary>
        private static int arrowHeight = 10;

        public static int ArrowHeight
        {
            get { return arrowHeight; }
            set { arrowHeight = value; }
        }

        #endregion

        /// <summary>
        /// Private, so Instance is the only way to obtain a controller.
        /// </summary>
        private ToolTipController()
        {
            timerTip = new Timer();
            timerPositionPoll = new Timer();
            timerToast = new Timer();

            // Hover delay before a registered tip appears.
            timerTip.Interval = 500;
            timerTip.Tick += timerTip_Tick;

            timerPositionPoll.Interval = 10;
            timerPositionPoll.Tick += TimerPositionPollTick;
            // Initial toast lifetime; ShowToast sets Interval to the requested duration before
            // each start.
            timerToast.Interval = 2000;
            timerToast.Tick += TimerToastTick;
        }

        #region Methods

        /// <summary>
        /// A null icon stores nothing, so it never clears an existing icon, yet the object is still
        /// re-registered; without an entry a new ToolTipData holding only the icon is created.
        /// </summary>
        public void SetToolTipIconImplementation(Object control, Image icon)
        {
            if (icon != null)
            {
                if (toolTipsData.ContainsKey(control))
                    toolTipsData[control].TipIcon = icon;
                else
                {
                    var data = new ToolTipData { TipIcon = icon };
                    toolTipsData[control] = data;
                }
            }
            RegisterToolTip(control);
        }


        public void SetToolTipContentImplementation(Object control, string content)
        {
            // Null or empty content is not stored, matching the icon and title setters; only the
            // location setter stores every value it gets.
            if (!string.IsNullOrEmpty(content))
            {
                if (toolTipsData.ContainsKey(control))
                    toolTipsData[control].Content = content;
                else
                {
                    var data = new ToolTipData { Content = content };
                    toolTipsData[control] = data;
                }
            }
            RegisterToolTip(control);
        }

        public void SetToolTipTitleImplementation(Object control, [Localizable(true)] string title)
        {
            if (!string.IsNullOrEmpty(title))
            {
                if (toolTipsData.ContainsKey(control))
                    toolTipsData[control].Title = title;
                else
                {
                    var data = new ToolTipData { Title = title };
                    toolTipsData[control] = data;
                }
            }
            RegisterToolTip(control);
        }

        public void SetToolTipLocationImplementation(Object control, ToolTipLocationEnum location)
        {
            if (toolTipsData.ContainsKey(control))
                toolTipsData[control].Location = location;
            else
            {
                var data = new ToolTipData { Location = location };
                toolTipsData[control] = data;
            }
            RegisterToolTip(control);
        }

        /// <summary>
        /// Stopping both timers before hiding means neither a pending hover tick nor a poll tick
        /// can act on the form after it is hidden.
        /// </summary>
        public void HideTooltip()
        {
            timerTip.Stop();
            timerPositionPoll.Stop();
            formToolTip.HideFix();
        }

        /// <summary>
        /// Toasts share the form with ordinary tips, so hiding a toast also hides any tip currently
        /// shown.
        /// </summary>
        public void HideToast()
        {
            timerToast.Stop();
            formToolTip.HideFix();
        }

        /// <summary>
        /// Handlers are detached before the data is dropped, so the object stops reacting to mouse
        /// events once its entry is gone.
        /// </summary>
        public void Remove(object item)
        {
            RemoveToolTipEvents(item);
            toolTipsData.Remove(item);
        }

        public void Remove(IEnumerable<object> items)
        {
            foreach (var item in items)
                Remove(item);
        }

        /// <summary>
        /// Restarting the timer gives a new toast its full duration even if an earlier toast was
        /// still counting down; Timer rejects an Interval of zero or less.
        /// </summary>
        public void ShowToast(Point p, string content, string title, Image icon, int duration)
        {

            timerToast.Stop();
            timerToast.Interval = duration;
            timerToast.Start();
            ShowFixToolTip(p, content, title, icon, ToolTipLocationEnum.FixPosition);

        }

        public void ShowFixToolTip(Point p, string content, string title, Image icon, ToolTipLocationEnum locationEnum)
        {
            // Nothing is shown when both texts are null or empty; an icon alone is not enough.
            if (string.IsNullOrEmpty(content) && string.IsNullOrEmpty(title))
                return;
            var oldSize = formToolTip.Size;
            formToolTip.Content = content;
            formToolTip.Title = title;
            formToolTip.TipIcon = icon;
            formToolTip.ToolTipType = locationEnum;
            int pX, pY;
            // PerformLayout lets the form resize to the new text before its size is read for
            // clamping. FixPosition places the tip 10 px left of and 7 px above the point; any
            // other type puts it 10 px left and 15 px below.
            if (locationEnum == ToolTipLocationEnum.FixPosition) {
                formToolTip.PerformLayout();
                pX = p.X - 10;
                pY = p.Y-7;
            }
            else {
                formToolTip.PerformLayout();
                pX = p.X - 10;
                pY = p.Y + 15;
            }


            var newSize = formToolTip.Size;
            // Clamping uses the virtual screen's right and bottom edges. With a width of
            // 1920 and a tip 300 wide, pX 1700 becomes 1620.
            var workingArea = SystemInformation.VirtualScreen;
            if (pX + formToolTip.Width > workingArea.Right) {
                pX = workingArea.Right - formToolTip.Width;
                
            }
            if (pY + formToolTip.Height > workingArea.Bottom) {
                pY = workingArea.Bottom - formToolTip.Height;
                // If even the requested point leaves too little room below, the tip is placed
                // above it instead: with bottom 1080, height 100 and p.Y 1000, pY 1015 is first
                // clamped to 980, then moved to 1000 - 15 - 100 = 885.
                if (p.Y + formToolTip.Height > workingArea.Bottom) {
                    pY = p.Y - 15 - formToolTip.Height;
                }
            }
            formToolTip.Location = new Point(pX, pY);
            // The flag tells the form whether layout changed its size since the previous show.
            formToolTip.ShowItFix(newSize != oldSize);
        }

        /// <summary>
        /// Replaces only the content; the title, icon and location shown are taken from the
        /// object's stored data.
        /// </summary>
        public void UpdateContent(Object control, string content)
        {
            if ((!(control is Control)) && !(control is ToolStripItem))
                throw new ArgumentException("The argument must be a Control or a ToolStripItem");

            // The new text is compared with what the form shows now, not with the stored content,
            // so text already on screen causes no new layout.
            if (content == formToolTip.Content || string.IsNullOrEmpty(content))
                return;

            var data = toolTipsData.ContainsKey(control) ? toolTipsData[control] : null;
            if (data == null)
                return;

            // Stopping the hover timer keeps a pending tick from showing the form again with the
            // data held in Tag.
            timerTip.Stop();

            var oldSize = formToolTip.Size;

            data.Content = content;
            formToolTip.Content = data.Content;
            formToolTip.Title = data.Title;
            formToolTip.TipIcon = data.TipIcon;
            formToolTip.ToolTipType = data.Location;
            if (data.TipIcon == null)
                formToolTip.TipIcon = null;
            formToolTip.PerformLayout();

            formToolTip.ShowIt(formToolTip.Size != oldSize);
        }

        /// <summary>
        /// Unlike the Set methods, this overwrites both the stored title and content, so a null or
        /// empty value for one of them clears it whenever the other is not empty.
        /// </summary>
        public void UpdateToolTip(Object control, string title, string content)
        {
            if (!(control is Control) && !(control is ToolStripItem))
                throw new ArgumentException("The argument must be a Control or a ToolStripItem");

            if (string.IsNullOrEmpty(content) && string.IsNullOrEmpty(title))
                return;

            var data = toolTipsData.ContainsKey(control) ? toolTipsData[control] : null;
            if (data == null)
                return;

            // An unchanged tip is skipped, except for MousePointer tips, which are laid out and
            // shown again each time.
            if (content == formToolTip.Content && title == formToolTip.Title && data.Location != ToolTipLocationEnum.MousePointer)
                return;

            timerTip.Stop();

            var oldSize = formToolTip.Size;

            data.Content = content;
            data.Title = title;
            formToolTip.Content = data.Content;
            formToolTip.Title = data.Title;
            formToolTip.TipIcon = data.TipIcon;
            formToolTip.ToolTipType = data.Location;
            formToolTip.PerformLayout();
            formToolTip.ShowIt(formToolTip.Size != oldSize);
        }
        #endregion


        #region Event Handlers

        /// <summary>
        /// Reads the form's Tag, which holds the data of the last entered object, rather than the
        /// sender; FixPosition tips are left for the position poll to hide.
        /// </summary>
        void control_MouseLeave(object sender, EventArgs e)
        {
            var data = formToolTip.Tag;

            if (data == null)
                return;
            if (((ToolTipData)data).Location != ToolTipLocationEnum.FixPosition) {
                HideTooltip();
            }
        }

        void control_MouseMove(object sender, MouseEventArgs e)
        {
        }

        void control_EnabledChanged(object sender, EventArgs e)
        {
            HideTooltip();
        }

        /// <summary>
        /// Removing the entry releases the references both dictionaries hold on the disposed
        /// object.
        /// </summary>
        void control_Disposed(object sender, EventArgs e)
        {
            HideTooltip();
            Remove(sender);
        }

        void control_VisibleChanged(object sender, EventArgs e)
        {
            HideTooltip();
        }

        void control_Click(object sender, EventArgs e)
        {
            HideTooltip();
        }

        /// <summary>
        /// Stopping first makes the hover timer fire only once per MouseEnter.
        /// </summary>
        void timerTip_Tick(object sender, EventArgs e)
        {
            timerTip.Stop();
            ShowTooltip(formToolTip.Tag as ToolTipData);
        }

        /// <summary>
        /// Runs every 10 ms while a FixPosition tip is open.
        /// </summary>
        private void TimerPositionPollTick(object sender, EventArgs e)
        {
            var point = new Point();
            GetCursorPos(ref point);
            CheckMousePosition(point.X, point.Y);
        }

        private void TimerToastTick(object sender, EventArgs e)
        {
            HideToast();
        }

        /// <summary>
        /// Called by every Set method. It throws for anything but a Control or ToolStripItem, then
        /// detaches earlier handlers, so each call leaves at most one subscription of each handler.
        /// </summary>
        private void RegisterToolTip(Object control)
        {
            if (!(control is Control) && !(control is ToolStripItem))
                throw new ArgumentException("The argument must be a Control or a ToolStripItem");

            RemoveToolTipEvents(control);

            var data = toolTipsData.ContainsKey(control) ? toolTipsData[control] : new ToolTipData();

            // Nothing is attached when the entry has no title, content or icon and its location is
            // at or before MousePointer in the enum; the handlers removed above stay removed.
            if (string.IsNullOrEmpty(data.Title) && string.IsNullOrEmpty(data.Content) && data.Location <= ToolTipLocationEnum.MousePointer && data.TipIcon == null)
                return;

            // Owner lets ShowTooltip find the element's position on screen.
            data.Owner = control;

            // ToolStripItems get no MouseMove handler, and RemoveToolTipEvents detaches MouseMove
            // only from Controls.
            if (control is Control)
            {
                ((Control)control).MouseLeave += control_MouseLeave;
                ((Control)control).EnabledChanged += control_EnabledChanged;
                ((Control)control).VisibleChanged += control_VisibleChanged;
                ((Control)control).Disposed += control_Disposed;
                ((Control)control).Click += control_Click;
                ((Control)control).MouseMove += control_MouseMove;
            }
            else if (control is ToolStripItem)
            {
                ((ToolStripItem)control).MouseLeave += control_MouseLeave;
                ((ToolStripItem)control).EnabledChanged += control_EnabledChanged;
                ((ToolStripItem)control).VisibleChanged += control_VisibleChanged;
                ((ToolStripItem)control).Disposed += control_Disposed;
                ((ToolStripItem)control).Click += control_Click;
            }

            // The lambda captures this data object, so later Set calls that change the same
            // instance take effect when the tip opens. Only locations after MousePointer in the
            // enum start the delay, and Tag records which data the tick will show.
            toolTips[control] = (a, b) =>
            {
                if (data.Location <= ToolTipLocationEnum.MousePointer)
                    return;

                formToolTip.Tag = data;
                timerTip.Start();
            };

            if (control is Control)
                ((Control)control).MouseEnter += toolTips[control];
            else if (control is ToolStripItem)
                ((ToolStripItem)control).MouseEnter += toolTips[control];
        }

        private void RemoveToolTipEvents(Object control)
        {
            // An object that was never wired has no stored delegate and nothing to detach.
            if (!toolTips.ContainsKey(control))
                return;

            if (control is Control)
            {
                ((Control)control).MouseEnter -= toolTips[control];
                ((Control)control).MouseLeave -= control_MouseLeave;
                ((Control)control).MouseMove -= control_MouseMove;
                ((Control)control).EnabledChanged -= control_EnabledChanged;
                ((Control)control).VisibleChanged -= control_VisibleChanged;
                ((Control)control).Disposed -= control_Disposed;
                ((Control)control).Click -= control_Click;
            }
            else if (control is ToolStripItem)
            {
                ((ToolStripItem)control).MouseEnter -= toolTips[control];
                ((ToolStripItem)control).MouseLeave -= control_MouseLeave;
                ((ToolStripItem)control).EnabledChanged -= control_EnabledChanged;
                ((ToolStripItem)control).Disposed -= control_Disposed;
                ((ToolStripItem)control).VisibleChanged -= control_VisibleChanged;
                ((ToolStripItem)control).Click -= control_Click;
            }

            toolTips.Remove(control);
        }

        /// <summary>
        /// Both the coordinates and controlRect are in screen pixels, so they can be compared
        /// directly.
        /// </summary>
        private void CheckMousePosition(int x, int y)
        {
            if (controlRect.Contains(new Point(x, y)) == true)
                return;

            timerPositionPoll.Stop();
            HideTooltip();
        }

        private void ShowTooltip(ToolTipData data)
        {
            // A hover tip with a title but no content is never shown.
            if (data == null || string.IsNullOrEmpty(data.Content))
                return;
            Point p;
            Size size;

            // Read before layout, so MousePointer tips use the cursor position from the moment the
            // timer fired.
            var cursorPos = Control.MousePosition;

            formToolTip.Title = !string.IsNullOrEmpty(data.Title) ? data.Title : string.Empty;
            formToolTip.Content = !string.IsNullOrEmpty(data.Content) ? data.Content : string.Empty;
            formToolTip.TipIcon = data.TipIcon;

            if (data.Owner is Control control)
            {
                // The owner may have been disposed during the hover delay; such tips are skipped.
                if (control.Disposing || control.IsDisposed)
                    return;

                p = control.PointToScreen(new Point(0, 0));
                size = control.Size;
            }
            else if (data.Owner is ToolStripItem item)
            {
                if (item.IsDisposed)
                    return;

                // Item bounds are relative to the item's ToolStrip, so the parent converts them to
                // screen coordinates.
                p = item.GetCurrentParent().PointToScreen(item.Bounds.Location);
                size = item.Size;
            }
            else
            {
                // Without a Control or ToolStripItem owner, the tip is anchored at the cursor with
                // an empty rectangle.
                p = cursorPos;
                size = new Size(0, 0);
            }

            controlRect = new Rectangle(p, size);

            // Anchors the tip below the owner, ArrowHeight left of its center: a control at x 100,
            // 80 wide, with ArrowHeight 10 gives pX 100 + 40 - 10 = 130.
            int pX = p.X + size.Width / 2 - ArrowHeight;
            int pY = p.Y + size.Height;
            int xOffset = 0;

            var defaultTipSize = formToolTip.Size;

            formToolTip.PerformLayout();

            var tipSize = formToolTip.Size;
            // Uses the working area of the monitor under the tip's center, whereas ShowFixToolTip
            // clamps to the whole virtual screen.
            var workingArea = Screen.FromPoint(new Point(pX + tipSize.Width / 2, pY + tipSize.Height / 2)).WorkingArea;

            if (data.Location == ToolTipLocationEnum.Control)
            {
                // A tip wider than the monitor that starts left of it is pinned to the left edge.
                // One that overruns the right edge is shifted left, and xOffset records the shift,
                // capped at width minus 17: with Right 1920, width 300 and pX 1700, pX becomes
                // 1620 and xOffset 80.
                if (pX < workingArea.X && tipSize.Width >= workingArea.Width)
                    pX = workingArea.X;
                else if (pX + tipSize.Width > workingArea.Right)
                {
                    pX = workingArea.Right - tipSize.Width;
                    xOffset = (p.X + size.Width / 2 - ArrowHeight) + tipSize.Width - workingArea.Right;
                    xOffset = Math.Min(xOffset, tipSize.Width - 17);
                }

                // YOffset becomes 1 whenever the tip had to be moved vertically, otherwise 0.
                if (pY < workingArea.Y && tipSize.Height >= workingArea.Height)
                {
                    pY = workingArea.Y;
                    formToolTip.YOffset = 1;
                }
                else if (pY + tipSize.Height > workingArea.Bottom)
                {
                    pY = workingArea.Bottom - tipSize.Height;
                    formToolTip.YOffset = 1;
                }
                else
                    formToolTip.YOffset = 0;

                // If clamping pushed the tip over the owner, positions below, above, right and
                // left of it are tried in that order, each DefaultTipDistance pixels away; if none
                // fits, the working area's top-left corner is used.
                var elementRect = new Rectangle(p, size);
                if (elementRect.IntersectsWith(new Rectangle(pX, pY, tipSize.Width, tipSize.Height)))
                {
                    if (elementRect.Bottom + tipSize.Height + DefaultTipDistance <= workingArea.Bottom)
                        pY = elementRect.Bottom + DefaultTipDistance;
                    else if (elementRect.Y - tipSize.Height - DefaultTipDistance >= workingArea.Y)
                        pY = elementRect.Y - tipSize.Height - DefaultTipDistance;
                    else if (elementRect.Right + tipSize.Width + DefaultTipDistance <= workingArea.Right)
                        pX = elementRect.Right + DefaultTipDistance;
                    else if (elementRect.X - tipSize.Width - DefaultTipDistance >= workingArea.X)
                        pX = elementRect.X - tipSize.Width - DefaultTipDistance;
                    else
                    {
                        pX = workingArea.X;
                        pY = workingArea.Y;
                    }
                }
            }
            else if (data.Location == ToolTipLocationEnum.MousePointer)
            {
                // MousePointer tips open 3 px below the cursor, with no clamping.
                pX = cursorPos.X;
                pY = cursorPos.Y + 3;
                xOffset = 0;
            }
            else if (data.Location == ToolTipLocationEnum.FixPosition)
            {
                // FixPosition tips sit 8 px left of and 6 px above the owner's top-left corner.
                pX = p.X-8;
                pY = p.Y-6;
                xOffset = 0;
            }


            formToolTip.ToolTipType = data.Location;
            // Tag holds this same data because the timer tick passed it in, so FixPosition tips
            // start the poll that takes the place of hiding on mouse leave.
            if (((ToolTipData)formToolTip.Tag).Location == ToolTipLocationEnum.FixPosition) {
                timerPositionPoll.Start();
            }

            formToolTip.Location = new Point(pX, pY);
            formToolTip.XOffset = xOffset;
            // The flag reports whether layout changed the form's size.
            formToolTip.ShowIt(tipSize != defaultTipSize);
        }



        #endregion
    }
}
