/*
 * Gives a WPF window its chrome through its control template: a title bar, caption buttons, an
 * icon and eight edge and corner strips. The code wires these parts to move, maximize, minimize,
 * close and resize the window. OnApplyTemplate looks up every named part, attaches its handlers
 * and adds a Win32 message hook, so each part must exist in the template with the expected type.
 * The hook answers WM_GETMINMAXINFO so that a maximized window fills the work area of its nearest
 * monitor and cannot be dragged smaller than 800 by 550. Title-bar handlers share _sizeToRestore
 * and _titleBarLastClickedPoint to restore the window and drag it out of the maximized state. The
 * resize strips share the isResizing flag, which is set on press and cleared on release.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Runtime.CompilerServices;


namespace Siemens.Common.UI.Controls
{
    /// <summary>
    /// Window subclass whose chrome behaviour depends entirely on the template parts named by the
    /// constants below.
    /// </summary>
    public class FxWindow : Window
    {
        
        /// <summary>
        /// Bounds in device-independent units, taken from Left, Top, ActualWidth and ActualHeight
        /// on each single title-bar press while the window is Normal; a double-click restore and a
        /// drag out of the maximized state both reapply this size.
        /// </summary>
        private Rect _sizeToRestore = new Rect();
        /// <summary>
        /// Pointer position relative to the window, recorded when the title bar is pressed while
        /// maximized; OnTitleBarMouseMove measures drag distance from it.
        /// </summary>
        private Point _titleBarLastClickedPoint = new Point();
        /// <summary>
        /// Title-bar element found in OnApplyTemplate; the move handler is added to and removed
        /// from its MouseMove event around each press.
        /// </summary>
        FrameworkElement _titlebar = null;

        /// <summary>
        /// Names passed to GetTemplateChild; the resize strip names are also compared with each
        /// strip's Name in OnResizeRectMouseMove, so the template must use exactly these strings.
        /// </summary>
        const string CloseButtonPart = "PART_Close";
        const string MaximizeButtonPart = "PART_Maximize";
        const string MinimizeButtonPart = "PART_Minimize";
        const string TitleBarPart = "PART_Titlebar";
        const string IconPart = "PART_Icon";

        const string ResizeTopPart = "PART_ResizeTop";
        const string ResizeLeftPart = "PART_ResizeLeft";
        const string ResizeRightPart = "PART_ResizeRight";
        const string ResizeBottomPart = "PART_ResizeBottom";
        const string ResizeBottomRightPart = "PART_ResizeBottomRight";
        const string ResizeBottomLeftPart = "PART_ResizeBottomLeft";
        const string ResizeTopRightPart = "PART_ResizeTopRight";
        const string ResizeTopLeftPart = "PART_ResizeTopLeft";

        
        /// <summary>
        /// static ctor
        /// </summary>
        static FxWindow()
        {
            // The default style, and with it the template holding the parts, is looked up under
            // the key typeof(FxWindow) instead of the plain Window style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(FxWindow), new FrameworkPropertyMetadata(typeof(FxWindow)));
        }
        /// <summary>
        /// True from a left press on a resize strip until a button release on a strip;
        /// OnResizeRectMouseMove ignores movement while it is false.
        /// </summary>
        private bool isResizing = false;

        /// <summary>
        /// Every lookup below expects its part to be present with the stated type, otherwise the
        /// cast or the handler attachment throws and the remaining wiring does not happen.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            //Add Hook to listen to WM_GETMINMAXINFO (in Win32 API)
            IntPtr wndHandle = new WindowInteropHelper(this).Handle;
            // Needs the window handle to exist already, since FromHwnd finds the source for that
            // handle; WindowProc then sees each message before WPF's own handling.
            HwndSource.FromHwnd(wndHandle).AddHook(new HwndSourceHook(WindowProc));

            // The as cast yields null for a part that is not a FrameworkElement, and the next line
            // then throws.
            _titlebar = this.GetTemplateChild(TitleBarPart) as FrameworkElement;
            _titlebar.MouseLeftButtonDown += OnTitleBarMouseLeftButtonDown;
            _titlebar.MouseLeftButtonUp += OnTitleBarMouseLeftButtonUp;

            Button minimize = (Button)GetTemplateChild(MinimizeButtonPart);
            Button maximize = (Button)GetTemplateChild(MaximizeButtonPart);
            Button close = (Button)GetTemplateChild(CloseButtonPart);

            minimize.Click += delegate { WindowState = WindowState.Minimized; };
            // Maximized goes to Normal and any other state goes to Maximized.
            maximize.Click += delegate { WindowState = WindowState == WindowState.Maximized ? WindowState.Normal : WindowState.Maximized; };
            close.Click += delegate { this.Close(); };

            Image imageicon = (Image)GetTemplateChild(IconPart);
            // Only a double click on the icon closes the window; a single click does nothing here.
            imageicon.MouseLeftButtonDown += delegate(object sender, MouseButtonEventArgs e)
            {
                if (e.ClickCount == 2)
                    this.Close();
            };

            AttachResizeRegions();

            // On a primary screen at most 1024 pixels wide, the window is moved to the top-left
            // corner and given a width of 800.
            if (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width <= 1024d)
            {
                this.Top = 0d;
                this.Left = 0d;
                this.Height = 0d;
                this.Width = 800d;
            }
        }

        /// <summary>
        /// Point structure
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct POINT
        {
            /// <summary>
            /// Two ints in sequential layout, matching the Win32 POINT used inside MINMAXINFO.
            /// </summary>
            public int x;
            public int y;
            public POINT(int x, int y)
            {
                this.x = x;
                this.y = y;
            }
        }

        /// <summary>
        /// MONITORINFO classs
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public class MONITORINFO
        {
            /// <summary>
            /// Size
            /// </summary>
            public int cbSize = Marshal.SizeOf(typeof(MONITORINFO));

            /// <summary>
            /// Monitor rectangle/ 
            /// </summary>
            public RECT rcMonitor = new RECT();

            /// <summary>
            /// Work Rect
            /// </summary>
            public RECT rcWork = new RECT();

            /// <summary>
            /// flags
            /// </summary>
            public int dwFlags = 0;
        }

        /// <summary>
        /// Win32 Rectangle
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct RECT
        {
            /// <summary>
            /// Win32 Rectangle
            /// </summary>
            public static readonly RECT Empty = new RECT();

            /// <summary>
            /// Win32 Rectangle
            /// </summary>
            public int left;
            /// <summary>
            /// Win32 Rectangle
            /// </summary>
            public int top;
            /// <summary>
            /// Win32 Rectangle
            /// </summary>
            public int right;
            /// <summary>
            /// Win32 Rectangle
            /// </summary>
            public int bottom;
            /// <summary>
            /// get rectangle width
            /// </summary>
            public int Width
            {
                // Absolute difference, so a rect with right left of left still yields a positive
                // width: left 100, right 40 gives 60.
                get { return Math.Abs(right - left); }
            }

            /// <summary>
            /// get rectangle height
            /// </summary>
            public int Height
            {
                // Plain difference, so this is negative when bottom lies above top: top 50, bottom
                // 20 gives -30.
                get { return bottom - top; }
            }

            /// <summary>
            /// constructor
            /// </summary>
            /// <param name="left"></param>
            /// <param name="top"></param>
            /// <param name="right"></param>
            /// <param name="bottom"></param>
            public RECT(int left, int top, int right, int bottom)
            {
                this.left = left;
                this.top = top;
                this.right = right;
                this.bottom = bottom;
            }


            /// <summary>
            /// constructor
            /// </summary>
            /// <param name="rcSrc"></param>
            public RECT(RECT rcSrc)
            {
                this.left = rcSrc.left;
                this.top = rcSrc.top;
                this.right = rcSrc.right;
                this.bottom = rcSrc.bottom;
            }

            /// <summary>
            /// Determine whether Rectangle empty
            /// </summary>
            public bool IsEmpty
            {
                get
                {
                    // Empty when there is no positive width or height: (10,10,10,50) is empty
                    // because left equals right.
                    return left >= right || top >= bottom;
                }
            }

            /// <summary>
            /// The return of a description of the Rectangle
            /// </summary>
            /// <returns></returns>
            public override string ToString()
            {
                // Only a rect equal to Empty, with all four fields zero, prints the short form;
                // other zero-size rects print their coordinates.
                if (this == RECT.Empty)
                {
                    return "RECT {Empty}";
                }
                return "RECT { left : " + left + " / top : " + top + " / right : " + right + " / bottom : " + bottom + " }";
            }

            /// <summary>
            /// compare to object
            /// </summary>
            /// <param name="obj"></param>
            /// <returns></returns>
            public override bool Equals(object obj)
            {
                // Only a boxed RECT can compare equal; any other type, or null, returns false.
                if (!(obj is RECT))
                {
                    return false;
                }
                return (this == (RECT)obj);
            }

            /// <summary>
            /// return HashCode for struct
            /// </summary>
            /// <returns></returns>
            public override int GetHashCode()
            {
                // Sum of the four field hashes, so equal rects hash alike as Equals requires;
                // (0,0,10,10) and (10,10,0,0) both hash to 20 but are not equal.
                return left.GetHashCode() + top.GetHashCode() + right.GetHashCode() + bottom.GetHashCode();
            }


            /// <summary>
            /// compare two rectangles
            /// </summary>
            /// <param name="rect1"></param>
            /// <param name="rect2"></param>
            /// <returns></returns>
            public static bool operator ==(RECT rect1, RECT rect2)
            {
                // Field-by-field comparison; Equals and the != operator both build on this.
                return (rect1.left == rect2.left && rect1.top == rect2.top && rect1.right == rect2.right && rect1.bottom == rect2.bottom);
            }

            /// <summary>
            /// compare two rectangles
            /// </summary>
            /// <param name="rect1"></param>
            /// <param name="rect2"></param>
            /// <returns></returns>
            public static bool operator !=(RECT rect1, RECT rect2)
            {
                return !(rect1 == rect2);
            }
        }

        /// <summary>
        /// MINMAXINFO structure
        /// </summary>
        public struct MINMAXINFO
        {
            /// <summary>
            /// Field order and int-sized POINTs mirror the Win32 MINMAXINFO that lParam points to;
            /// C# structs default to sequential layout, so PtrToStructure and StructureToPtr map
            /// each member in place.
            /// </summary>
            public POINT ptReserved;
            public POINT ptMaxSize;
            public POINT ptMaxPosition;
            public POINT ptMinTrackSize;
            public POINT ptMaxTrackSize;
        }

        #region Win32

        /// <summary>
        /// get monitorinfo from window handle
        /// </summary>
        /// <param name="hMonitor"></param>
        /// <param name="lpmi"></param>
        /// <returns></returns>
        [DllImport("user32")]
        internal static extern bool GetMonitorInfo(IntPtr hMonitor, MONITORINFO lpmi);

        /// <summary>
        /// Get a handle to the display
        /// </summary>
        /// <param name="handle"></param>
        /// <param name="flags"></param>
        /// <returns></returns>
        [DllImport("User32")]
        internal static extern IntPtr MonitorFromWindow(IntPtr handle, int flags);

        /// <summary>
        /// handle window proc
        /// </summary>
        /// <param name="hwnd"></param>
        /// <param name="msg"></param>
        /// <param name="wParam"></param>
        /// <param name="lParam"></param>
        /// <param name="handled"></param>
        /// <returns></returns>
        private static IntPtr WindowProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // Only 0x0024, the WM_GETMINMAXINFO message named where the hook is added, is
            // intercepted; every other message passes on unhandled.
            switch (msg)
            {
                case 0x0024:
                    WmGetMinMaxInfo(hwnd, lParam);
                    // Marking it handled keeps later hooks and WPF's default processing from
                    // replacing the adjusted values.
                    handled = true;
                    break;
            }
            // Zero is the result Windows expects from a processed WM_GETMINMAXINFO.
            return (IntPtr)0; ;
        }

        /// <summary>
        /// get max min info
        /// </summary>
        /// <param name="hwnd"></param>
        /// <param name="lParam"></param>
        private static void WmGetMinMaxInfo(System.IntPtr hwnd, System.IntPtr lParam)
        {
            // Copies the OS-filled structure out of unmanaged memory; the copy is changed and
            // written back at the end.
            MINMAXINFO mmi = (MINMAXINFO)Marshal.PtrToStructure(lParam, typeof(MINMAXINFO));
            // Adjust the maximized size and position to fit the work area of the correct monitor
            int MONITOR_DEFAULTTONEAREST = 0x00000002;
            IntPtr monitor = MonitorFromWindow(hwnd, MONITOR_DEFAULTTONEAREST);

            if (monitor != System.IntPtr.Zero)
            {

                MONITORINFO monitorInfo = new MONITORINFO();
                // cbSize already holds the marshaled size, which the call requires; the call fills
                // rcMonitor and rcWork in virtual-screen coordinates.
                GetMonitorInfo(monitor, monitorInfo);
                RECT rcWorkArea = monitorInfo.rcWork;
                RECT rcMonitorArea = monitorInfo.rcMonitor;
                // Max position is relative to the monitor's own origin, so it is the work area's
                // offset. Example: monitor (1920,0,3840,1080) with a 60-pixel taskbar docked left
                // has work area (1980,0,3840,1080), giving position (60,0) and size 1860 by 1080.
                mmi.ptMaxPosition.x = Math.Abs(rcWorkArea.left - rcMonitorArea.left);
                mmi.ptMaxPosition.y = Math.Abs(rcWorkArea.top - rcMonitorArea.top);
                mmi.ptMaxSize.x = Math.Abs(rcWorkArea.right - rcWorkArea.left);
                mmi.ptMaxSize.y = Math.Abs(rcWorkArea.bottom - rcWorkArea.top);
                // Minimum tracking size in device pixels: resizing by dragging stops at 800 by
                // 550.
                mmi.ptMinTrackSize.x = 800;
                mmi.ptMinTrackSize.y = 550;
            }

            // Writes the adjusted copy back into the OS buffer; true first frees nested content of
            // the old block, of which there is none since every field is an int.
            Marshal.StructureToPtr(mmi, lParam, true);
        }

        /// <summary>
        /// handle WM_GETMINMAXINFO on win32
        /// </summary>
        /// <param name="hwnd"></param>
        /// <param name="lParam"></param>
        private static void WmGetArea(System.IntPtr hwnd, System.IntPtr lParam)
        {
            // Same steps as WmGetMinMaxInfo, except that the minimum tracking size is left as the
            // OS supplied it.
            MINMAXINFO mmi = (MINMAXINFO)Marshal.PtrToStructure(lParam, typeof(MINMAXINFO));
            // Adjust the maximized size and position to fit the work area of the correct monitor
            int MONITOR_DEFAULTTONEAREST = 0x00000002;
            System.IntPtr monitor = MonitorFromWindow(hwnd, MONITOR_DEFAULTTONEAREST);

            if (monitor != System.IntPtr.Zero)
            {

                MONITORINFO monitorInfo = new MONITORINFO();
                GetMonitorInfo(monitor, monitorInfo);

                RECT rcWorkArea = monitorInfo.rcWork;
                RECT rcMonitorArea = monitorInfo.rcMonitor;
                mmi.ptMaxPosition.x = Math.Abs(rcWorkArea.left - rcMonitorArea.left);
                mmi.ptMaxPosition.y = Math.Abs(rcWorkArea.top - rcMonitorArea.top);
                mmi.ptMaxSize.x = Math.Abs(rcWorkArea.right - rcWorkArea.left);
                mmi.ptMaxSize.y = Math.Abs(rcWorkArea.bottom - rcWorkArea.top);
            }

            Marshal.StructureToPtr(mmi, lParam, true);
        }
        #endregion

        /// <summary>
        /// Returns the work area of the monitor nearest the window, built from int bounds, or the
        /// primary screen's maximized area when that cannot be read.
        /// </summary>
        private Rect GetScreenRect()
        {
            try
            {
                // Reads through reflection the Window property WorkAreaBoundsForNearestMonitor and
                // then its left, top, right and bottom int fields; a missing property or field, or
                // a failed cast, throws and sends control to the fallback.
                object wSA = typeof(System.Windows.Window).GetProperty("WorkAreaBoundsForNearestMonitor", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(this, null);
                int wSATop = (int)wSA.GetType().GetField("top", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(wSA);
                int wSABottom = (int)wSA.GetType().GetField("bottom", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(wSA);
                int wSALeft = (int)wSA.GetType().GetField("left", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(wSA);
                int wSARight = (int)wSA.GetType().GetField("right", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(wSA);
                // Width and height are edge differences: left 1920, right 3840 gives width 1920.
                return new System.Windows.Rect(wSALeft, wSATop, wSARight - wSALeft, wSABottom - wSATop);
            }
            catch (Exception)
            {
                // Fallback anchored at 0,0 with SystemParameters' maximized primary-screen size,
                // in device-independent units.
                return new System.Windows.Rect(0, 0, System.Windows.SystemParameters.MaximizedPrimaryScreenWidth, System.Windows.SystemParameters.MaximizedPrimaryScreenHeight);
            }
        }

        /// <summary>
        /// Attached only while the title bar is pressed; it lets a drag pull a maximized window
        /// back to Normal.
        /// </summary>
        private void OnTitleBarMouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Moves without the left button are ignored; a drag while Normal is handled by
            // DragMove in the press handler instead.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                if (this.WindowState == WindowState.Maximized)
                {
                    Point currentPosition = e.GetPosition(this);
                    // A threshold of 4 units keeps small jitter during a click or double click
                    // from restoring the window.
                    if (Point.Subtract(currentPosition, _titleBarLastClickedPoint).Length > 4)
                    {
                        // Capture is released and the handler detached before restoring, so this
                        // branch runs once per drag and DragMove can take over the pointer.
                        System.Windows.Input.Mouse.Capture(null);
                        _titlebar.MouseMove -= OnTitleBarMouseMove;
                        try
                        {
                            this.WindowState = System.Windows.WindowState.Normal;
                            Rect screenRect = GetScreenRect();
                            Rect restore = _sizeToRestore;
                            Point pt = e.GetPosition(null);
                            this.Top = -2;
                            // Keeps the pointer at the same fraction of the restored width as it
                            // had across the screen. Example: screen left 0, width 1920, pointer x
                            // 960, restored width 800 gives 960 - 0.5 * 800 + 0 = 560, so the
                            // pointer stays centred over the title bar. Top -2 places the window
                            // just above the screen's top edge.
                            this.Left = pt.X - (pt.X / (screenRect.Width + Math.Max(0, screenRect.Left)) * restore.Width) + (screenRect.Left);
                            this.Width = restore.Width;
                            this.Height = restore.Height;
                        }
                        catch (Exception)
                        { }
                        // Any failure while restoring is swallowed and the drag still proceeds
                        // with an arrow cursor; DragMove returns only after the button is
                        // released, and then the cursor override is cleared.
                        System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Arrow;
                        this.DragMove();
                        System.Windows.Input.Mouse.OverrideCursor = null;
                    }
                }
            }
        }

        private void OnTitleBarMouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Ends a press: releases title-bar capture and detaches the move handler, so later
            // moves without a press do nothing.
            System.Windows.Input.Mouse.Capture(null);
            _titlebar.MouseMove -= OnTitleBarMouseMove;
        }

        private void OnTitleBarMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A double click toggles maximized; when the result is Normal, the saved bounds are
            // applied explicitly.
            if (e.ClickCount == 2 )
            {
                this.WindowState = this.WindowState == WindowState.Maximized ? WindowState.Normal : WindowState.Maximized;
                if (this.WindowState == WindowState.Normal)
                {
                    this.Left = _sizeToRestore.Left;
                    this.Top = _sizeToRestore.Top;
                    this.Width = _sizeToRestore.Width;
                    this.Height = _sizeToRestore.Height;
                }
            }
            else
            {
                // The move handler is attached for this press only; DragMove blocks until the
                // button is released, and the last line of this branch detaches it.
                _titlebar.MouseMove += OnTitleBarMouseMove;
                if (this.WindowState == System.Windows.WindowState.Maximized)
                {
                    // Records the press point and captures the title bar, so moves keep arriving
                    // there even when the pointer leaves it.
                    _titleBarLastClickedPoint = e.GetPosition(this);
                    System.Windows.Input.Mouse.Capture(_titlebar);
                    _titlebar.MouseMove += OnTitleBarMouseMove;
                }
                else
                {
                    // Remembers the Normal bounds before any drag, so a later restore can return
                    // to them.
                    _sizeToRestore = new Rect(this.Left, this.Top, this.ActualWidth, this.ActualHeight);
                }
                // DragMove throws unless the left button is down, hence the check.
                if (e.LeftButton == MouseButtonState.Pressed)
                    DragMove();
                _titlebar.MouseMove -= OnTitleBarMouseMove;
            }
        }
        /// <summary>
        /// Hard casts require each strip to be a Rectangle; all eight share the same three
        /// handlers, and a strip is told apart by its Name.
        /// </summary>
        private void AttachResizeRegions()
        {
            // Get the border rectangles
            Rectangle rTop = (Rectangle)this.GetTemplateChild(ResizeTopPart);
            Rectangle rLeft = (Rectangle)this.GetTemplateChild(ResizeLeftPart);
            Rectangle rRight = (Rectangle)this.GetTemplateChild(ResizeRightPart);
            Rectangle rBottom = (Rectangle)this.GetTemplateChild(ResizeBottomPart);
            Rectangle rBottomRight = (Rectangle)this.GetTemplateChild(ResizeBottomRightPart);
            Rectangle rBottomLeft = (Rectangle)this.GetTemplateChild(ResizeBottomLeftPart);
            Rectangle rTopRight = (Rectangle)this.GetTemplateChild(ResizeTopRightPart);
            Rectangle rTopLeft = (Rectangle)this.GetTemplateChild(ResizeTopLeftPart);

            rTop.MouseDown += OnResizeRectMouseDown;
            rTop.MouseMove += OnResizeRectMouseMove;
            rTop.MouseUp += OnResizeRectMouseUp;

            rLeft.MouseDown += OnResizeRectMouseDown;
            rLeft.MouseMove += OnResizeRectMouseMove;
            rLeft.MouseUp += OnResizeRectMouseUp;

            rRight.MouseDown += OnResizeRectMouseDown;
            rRight.MouseMove += OnResizeRectMouseMove;
            rRight.MouseUp += OnResizeRectMouseUp;

            rBottom.MouseDown += OnResizeRectMouseDown;
            rBottom.MouseMove += OnResizeRectMouseMove;
            rBottom.MouseUp += OnResizeRectMouseUp;

            rBottomRight.MouseDown += OnResizeRectMouseDown;
            rBottomRight.MouseMove += OnResizeRectMouseMove;
            rBottomRight.MouseUp += OnResizeRectMouseUp;

            rBottomLeft.MouseDown += OnResizeRectMouseDown;
            rBottomLeft.MouseMove += OnResizeRectMouseMove;
            rBottomLeft.MouseUp += OnResizeRectMouseUp;

            rTopRight.MouseDown += OnResizeRectMouseDown;
            rTopRight.MouseMove += OnResizeRectMouseMove;
            rTopRight.MouseUp += OnResizeRectMouseUp;

            rTopLeft.MouseDown += OnResizeRectMouseDown;
            rTopLeft.MouseMove += OnResizeRectMouseMove;
            rTopLeft.MouseUp += OnResizeRectMouseUp;
        }

        /// <summary>
        /// Releases capture on the strip and ends the resize, so further moves over any strip are
        /// ignored.
        /// </summary>
        private void OnResizeRectMouseUp(object sender, MouseButtonEventArgs e)
        {
            Rectangle rect = (Rectangle)sender;
            rect.ReleaseMouseCapture();
            this.isResizing = false;
        }

        /// <summary>
        /// Routes each move during a resize to the handler for the strip's edge or corner.
        /// </summary>
        private void OnResizeRectMouseMove(object sender, MouseEventArgs e)
        {
            Rectangle rectangle = (Rectangle)sender;
            if (!this.isResizing) return;

            // The cast above already throws for a non-Rectangle sender, so this check only covers
            // a null sender.
            if (rectangle == null)
                return;
            try
            {
                // Matching on Name means each template element's Name must equal its part
                // constant; any other name does nothing, and exceptions from the handlers are
                // swallowed.
                switch (rectangle.Name)
                {
                    case ResizeLeftPart:
                        ResizeFromLeft(rectangle, e);
                        break;
                    case ResizeRightPart:
                        ResizeFromRight(rectangle, e);
                        break;
                    case ResizeBottomPart:
                        ResizeFromBottom(rectangle, e);
                        break;
                    case ResizeTopPart:
                        ResizeFromTop(rectangle, e);
                        break;
                    case ResizeBottomRightPart:
                        ResizeFromBottomRight(rectangle, e);
                        break;
                    case ResizeBottomLeftPart:
                        ResizeFromBottomLeft(rectangle, e);
                        break;
                    case ResizeTopRightPart:
                        ResizeFromTopRight(rectangle, e);
                        break;
                    case ResizeTopLeftPart:
                        ResizeFromTopLeft(rectangle, e);
                        break;
                    default:
                        break;
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// The pointer position relative to the window's top-left corner becomes the new size.
        /// </summary>
        private void ResizeFromBottomRight(System.Windows.Shapes.Rectangle sender, MouseEventArgs e)
        {
            Point screenPos = e.GetPosition(this);
            sender.CaptureMouse();
            // Height + (Y - Height) reduces to Y: a pointer at (900, 620) gives height 620 and
            // width 900.
            double tempHeight = this.Height + (screenPos.Y - this.Height);
            double tempWitdh = this.Width + (screenPos.X - this.Width);
            // BeginInit and EndInit bracket both changes so they are applied as one batch.
            this.BeginInit();
            // Comparisons are strict, so a value equal to MinHeight or MaxHeight is rejected; with
            // the default MaxHeight of infinity, only the lower bound matters.
            if (tempHeight < this.MaxHeight && tempHeight > this.MinHeight)
                this.Height = tempHeight;
            if (tempWitdh < this.MaxWidth && tempWitdh > this.MinWidth)
                this.Width = tempWitdh;
            this.EndInit();
            return;
        }

        /// <summary>
        /// The left edge follows the pointer horizontally while the bottom edge follows it
        /// vertically.
        /// </summary>
        private void ResizeFromBottomLeft(System.Windows.Shapes.Rectangle sender, MouseEventArgs e)
        {
            Point screenPos = e.GetPosition(this);
            sender.CaptureMouse();
            this.BeginInit();
            // X is negative when the pointer is left of the window: Width 1000 and X -30 give
            // width 1030.
            double tempWitdh = this.Width - screenPos.X;
            if (tempWitdh > this.MinWidth)
            {
                // PointToScreen converts the pointer to screen coordinates, so the new left edge
                // sits under it.
                var newLeft = this.PointToScreen(screenPos);
                this.Left = newLeft.X;
                this.Width = tempWitdh;
            }
            double tempHeight = screenPos.Y;
            if (tempHeight < this.MaxHeight && tempHeight > this.MinHeight)
                this.Height = tempHeight;
            this.EndInit();
            return;
        }

        /// <summary>
        /// The top edge follows the pointer vertically and the right edge follows it horizontally.
        /// </summary>
        private void ResizeFromTopRight(System.Windows.Shapes.Rectangle sender, MouseEventArgs e)
        {
            Point screenPos = e.GetPosition(this);
            sender.CaptureMouse();
            this.BeginInit();
            // Y is negative above the top edge: Height 600 and Y -20 give 620, and Top moves up to
            // the pointer.
            double tempHeight = this.Height - screenPos.Y;
            if (tempHeight < this.MaxHeight && tempHeight > this.MinHeight)
            {
                var newTop = this.PointToScreen(screenPos);
                this.Height = tempHeight;
                this.Top = newTop.Y;
            }
            // Reduces to the pointer's X, as in ResizeFromBottomRight.
            double tempWitdh = this.Width + (screenPos.X - this.Width);
            if (tempWitdh < this.MaxWidth && tempWitdh > this.MinWidth)
                this.Width = tempWitdh;
            this.EndInit();
        }

        /// <summary>
        /// Combines the top and left rules; each axis is checked separately, so one can change
        /// while the other is rejected.
        /// </summary>
        private void ResizeFromTopLeft(System.Windows.Shapes.Rectangle sender, MouseEventArgs e)
        {
            Point screenPos = e.GetPosition(this);
            sender.CaptureMouse();
            this.BeginInit();
            double tempHeight = this.Height - screenPos.Y;
            if (tempHeight < this.MaxHeight && tempHeight > this.MinHeight)
            {
                var newTop = this.PointToScreen(screenPos);
                this.Height = tempHeight;
                this.Top = newTop.Y;
            }
            double tempWitdh = this.Width - screenPos.X;
            if (tempWitdh > this.MinWidth)
            {
                var newLeft = this.PointToScreen(screenPos);
                this.Left = newLeft.X;
                this.Width = tempWitdh;
            }
            this.EndInit();
        }

        /// <summary>
        /// The bottom edge follows the pointer; the height is set without a BeginInit bracket.
        /// </summary>
        private void ResizeFromBottom(System.Windows.Shapes.Rectangle sender, MouseEventArgs e)
        {
            Point screenPos = e.GetPosition(this);
            sender.CaptureMouse();
            // The pointer's distance from the window top becomes the new height.
            double tempHeight = screenPos.Y;
            if (tempHeight < this.MaxHeight && tempHeight > this.MinHeight)
                this.Height = tempHeight;
        }

        /// <summary>
        /// The pointer's distance from the window's left edge becomes the new width, within strict
        /// Min and Max bounds.
        /// </summary>
        private void ResizeFromRight(System.Windows.Shapes.Rectangle sender, MouseEventArgs e)
        {
            Point screenPos = e.GetPosition(this);
            sender.CaptureMouse();
            double tempWitdh = this.Width + (screenPos.X - this.Width);
            if (tempWitdh < this.MaxWidth && tempWitdh > this.MinWidth)
                this.Width = tempWitdh;
        }

        /// <summary>
        /// The top edge moves to the pointer and the height grows or shrinks by the same amount,
        /// within strict Min and Max bounds.
        /// </summary>
        private void ResizeFromTop(Rectangle sender, MouseEventArgs e)
        {
            Point screenPos = e.GetPosition(this);
            sender.CaptureMouse();
            double tempHeight = this.Height - screenPos.Y;
            if (tempHeight < this.MaxHeight && tempHeight > this.MinHeight)
            {
                var newTop = this.PointToScreen(screenPos);
                this.Height = tempHeight;
                this.Top = newTop.Y;
            }
        }

        /// <summary>
        /// The left edge moves to the pointer; the width is checked only against MinWidth, not
        /// MaxWidth.
        /// </summary>
        private void ResizeFromLeft(Rectangle sender, MouseEventArgs e)
        {
            Point screenPos = e.GetPosition(this);
            sender.CaptureMouse();
            double tempWitdh = this.Width - screenPos.X;
            if (tempWitdh > this.MinWidth)
            {
                var newLeft = this.PointToScreen(screenPos);
                this.Left = newLeft.X;
                this.Width = tempWitdh;
            }
        }

        /// <summary>
        /// Only a left press starts a resize; capturing the strip keeps moves arriving once the
        /// pointer leaves its thin area.
        /// </summary>
        private void OnResizeRectMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton != MouseButtonState.Pressed)
            { return; }
            isResizing = true;
            Rectangle r = sender as Rectangle;
            r.CaptureMouse();
        }
    }
}
