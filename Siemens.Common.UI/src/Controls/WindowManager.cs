/*
 * Keeps a stack of open windows so that each modal dialog is owned by, and centred on, the window
 * shown before it. While a dialog or file dialog is open, it dims a grid named "_grayoutArea" in
 * the main window. PushMainDialog seeds the stack with the main window, and message boxes are
 * refused until that window has loaded. Message boxes go through a replaceable delegate whose
 * default marshals onto the cached dispatcher, builds a MessageBox from a Message and shows it
 * through ShowDialog. The manager also listens on the mediator: a launch message opens a
 * WaitDialog over the top window unless a modal dialog is active.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using Microsoft.Win32;
using Siemens.Common.UI.Utilities;

namespace Siemens.Common.UI.Controls
{
    public enum ArrowDirection
    {
        Left = 0,
        Right = 1,
        Up = 2,
        Down = 3
    }

    public interface IDGridExporter
    {
        string ExportItem(object item);
    }
}

namespace Siemens.Common.UI.Utilities
{
    public enum VisibilityChecks
    {
        TrueCheck = 0,
        FalseCheck = 1,
        NotNullCheck = 2,
        NullCheck = 3,
        EmptyCheck = 4,
        NotEmptyCheck = 5,
        StringEmptyCheck = 6,
        StringNotEmptyCheck = 7
    }
}

namespace Siemens.Common.UI
{
    /// <summary>
    /// The MessageBoxButtons is used to indicate the type of message box buttons that should be displayed
    /// </summary>
    [Flags]
    public enum MessageBoxButtons
    {
        /// <summary>
        /// None doubles as "no choice made": ShowMessageBox returns it when no delegate is set, and
        /// InternalShowMessageBoxReal maps it to a default answer.
        /// </summary>
        None = 0x00,
        OK = 0x01,
        Cancel = 0x02,
        Yes = 0x04,
        No = 0x08,

        /// <summary>
        /// Combined values are bit unions, e.g. YesNoCancel = 0x04 | 0x08 | 0x02 = 0x0E; the
        /// default-answer switch matches only these exact combinations.
        /// </summary>
        OKCancel = OK | Cancel,
        YesNo = Yes | No,
        YesNoCancel = Yes | No | Cancel
    };

    /// <summary>
    /// The MessageBoxCaption is used to indicate the caption text on the MessageBox
    /// </summary>
    public enum MessageBoxCaption
    {
        Information = 0,
        Error,
        Warning,
        Question
    }

    /// <summary>
    /// Any method with this signature can be assigned to ShowMsgBoxFunc in place of
    /// InternalShowMessageBox.
    /// </summary>
    public delegate MessageBoxButtons WindowManagerShowMessageBoxDelegate(String uid, String contentRN, MessageBoxCaption caption,
                                                 MessageBoxButtons buttons, bool autoSize);

    public class WindowManager : ISubscriber
    {
        private static readonly object syncObject = new object();
        /// <summary>
        /// The bottom entry is the main dialog and the top entry is the owner for the next dialog;
        /// each push in ShowDialog is paired with a pop in its finally block.
        /// </summary>
        private readonly Stack<Window> m_Dialogs = new Stack<Window>();
        /// <summary>
        /// Set once the main dialog is loaded, either at push time or from its Loaded event;
        /// nothing resets it.
        /// </summary>
        private bool mainDialogLoaded;

        /// <summary>
        /// Only launch messages are subscribed here; close messages are published, not received.
        /// </summary>
        public WindowManager()
        {
            Mediator.Subscribe(this, typeof (LaunchWaitDialog2Message));
            AnyModalDialogActive = false;
            ShowMsgBoxFunc = InternalShowMessageBox;
        }

        private Stack<Window> Dialogs
        {
            get { return m_Dialogs; }
        }

        /// <summary>
        /// Call this before any ShowDialog so that later dialogs get an owner; each call pushes,
        /// and nothing here pops the main dialog.
        /// </summary>
        public void PushMainDialog(Window w)
        {
            Dialogs.Push(w);
            // When the window is not loaded yet, the flag is set later by MainDialog_Loaded.
            if (!w.IsLoaded)
                w.Loaded += MainDialog_Loaded;
            else mainDialogLoaded = true;
        }

        public bool MainDialogLoaded
        {
            get { return mainDialogLoaded; }
        }

        private void MainDialog_Loaded(object sender, RoutedEventArgs e)
        {
            mainDialogLoaded = true;
        }

        /// <summary>
        /// Setting this to null makes ShowMessageBox return None without showing anything.
        /// </summary>
        public WindowManagerShowMessageBoxDelegate ShowMsgBoxFunc { get; set; }

        /// <summary>
        /// Blocks until the dialog closes and returns its DialogResult. With a window on the stack,
        /// the top window becomes the owner and the dialog is centred on it; with an empty stack,
        /// it is centred on screen.
        /// </summary>
        public bool? ShowDialog(Window dialog)
        {
            // Set before graying, so a LaunchWaitDialog2Message arriving while the dialog is open
            // is ignored by ReceiveMessage.
            AnyModalDialogActive = true;

            MakeGray();
            bool? rValue;
            if (m_Dialogs.Count > 0)
            {
                // If WPF rejects the top window as owner, for instance a window not shown yet, the
                // dialog is shown unowned instead of failing.
                try
                {
                    dialog.Owner = m_Dialogs.Peek();
                }
                catch
                {
                    dialog.Owner = null;
                }
                dialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                // Pushed so that a dialog opened from inside this one is owned by it.
                m_Dialogs.Push(dialog);
                try
                {
                    // Published before the blocking ShowDialog, so an open WaitDialog marks itself
                    // to close at its next ten-tick check instead of staying up with the modal.
                    Mediator.Publish(new CloseWaitDialog2Message());
                    rValue = dialog.ShowDialog();
                }
                finally
                {
                    // Undone also when ShowDialog throws, so the dialog leaves the stack and the
                    // gray and the flag are cleared.
                    m_Dialogs.Pop();
                    MakeNormal();
                    AnyModalDialogActive = false;
                }
            }
            else
            {
                // This branch publishes no close message and sets no owner.
                m_Dialogs.Push(dialog);
                try
                {
                    dialog.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                    rValue = dialog.ShowDialog();
                }
                finally
                {
                    m_Dialogs.Pop();
                    MakeNormal();
                    AnyModalDialogActive = false;
                }
            }
            return rValue;
        }

        public bool? ShowDialog(FileDialog dialog)
        {
            return ShowDialog(dialog, false);
        }

        /// <summary>
        /// Runs on the cached dispatcher and shows a fresh dialog that copies only some settings.
        /// Only FileName is copied back to the caller's dialog, so the caller should check the
        /// result before using it.
        /// </summary>
        public bool? ShowDialog(FileDialog dialog, bool bShowTitle = false)
        {
            return (bool?) DispatcherCache.CachedDispatcher.Invoke(new Func<bool?>(() =>
                                                                                       {
                                                                                           FileDialog cloneFD = null;
                                                                                           // The save copy includes AddExtension, DefaultExt
                                                                                           // and OverwritePrompt; Title is copied only when
                                                                                           // bShowTitle is true, so otherwise the default
                                                                                           // caption shows.
                                                                                           if (dialog is SaveFileDialog)
                                                                                           {
                                                                                               cloneFD = new SaveFileDialog();
                                                                                               cloneFD.AddExtension =
                                                                                                   dialog.AddExtension;
                                                                                               cloneFD.DefaultExt =
                                                                                                   dialog.DefaultExt;
                                                                                               cloneFD.CheckFileExists =
                                                                                                   dialog.CheckFileExists
                                                                                                   ;
                                                                                               cloneFD.CheckPathExists =
                                                                                                   dialog.CheckPathExists
                                                                                                   ;
                                                                                               cloneFD.Filter =
                                                                                                   dialog.Filter;
                                                                                               cloneFD.ValidateNames =
                                                                                                   dialog.ValidateNames;
                                                                                               cloneFD.FileName =
                                                                                                   dialog.FileName;
                                                                                               ((SaveFileDialog) cloneFD).
                                                                                                   OverwritePrompt = ((SaveFileDialog) dialog).OverwritePrompt;
                                                                                               // prevent the dialog caption to be overriden
                                                                                               if (bShowTitle)
                                                                                                   cloneFD.Title = dialog.Title;
                                                                                           }
                                                                                           if (dialog is OpenFileDialog)
                                                                                           {
                                                                                               // The open copy carries Multiselect but not
                                                                                               // AddExtension or DefaultExt.
                                                                                               cloneFD = new OpenFileDialog();
                                                                                               cloneFD.CheckFileExists =
                                                                                                   dialog.CheckFileExists
                                                                                                   ;
                                                                                               ((OpenFileDialog) cloneFD).
                                                                                                   Multiselect = ((OpenFileDialog) dialog).Multiselect;
                                                                                               cloneFD.CheckPathExists =
                                                                                                   dialog.CheckPathExists
                                                                                                   ;
                                                                                               cloneFD.Filter =
                                                                                                   dialog.Filter;
                                                                                               cloneFD.ValidateNames =
                                                                                                   dialog.ValidateNames;
                                                                                               cloneFD.FileName =
                                                                                                   dialog.FileName;
                                                                                               // prevent the dialog caption to be overriden
                                                                                               if (bShowTitle)
                                                                                                   cloneFD.Title = dialog.Title;
                                                                                           }

                                                                                           bool? rValue =
                                                                                               ShowDialogReal(cloneFD);
                                                                                           // Copied back whatever the result, including after a
                                                                                           // cancel.
                                                                                           dialog.FileName =
                                                                                               cloneFD.FileName;
                                                                                           return rValue;
                                                                                       }), null);
        }

        /// <summary>
        /// Grays, marks a modal as active and closes wait dialogs, then sets the overlay brush
        /// directly. The overlay is therefore dark at once, rather than after the 200 ms fade that
        /// MakeGray starts.
        /// </summary>
        public bool? ShowDialogReal(FileDialog dialog)
        {
            MakeGray();
            AnyModalDialogActive = true;
            Mediator.Publish(new CloseWaitDialog2Message());

            // change the color of _grayoutArea
            Grid grayoutArea = Application.Current.MainWindow.FindVisualChild<Grid>(
                x => ((Grid) x).Name == "_grayoutArea");

            grayoutArea.Background = new SolidColorBrush(Color.FromArgb(64, 0, 0, 0));

            // open the dialog
            bool? rValue = dialog.ShowDialog();
            AnyModalDialogActive = false;
            MakeNormal();
            return rValue;
        }

        /// <summary>
        /// Delegates to ShowMsgBoxFunc; autoSize defaults to false.
        /// </summary>
        public MessageBoxButtons ShowMessageBox(string uid, string contentRN, MessageBoxCaption caption, MessageBoxButtons buttons, bool autoSize = false)
        {
            if (ShowMsgBoxFunc != null)
                return ShowMsgBoxFunc(uid, contentRN, caption, buttons, autoSize);
            return MessageBoxButtons.None;
        }

        /// <summary>
        /// Invoke blocks the caller until the box is answered; the object array holds the arguments
        /// in the delegate's parameter order.
        /// </summary>
        private MessageBoxButtons InternalShowMessageBox(string uid, string contentRN, MessageBoxCaption caption, MessageBoxButtons buttons, bool autoSize)
        {
            return (MessageBoxButtons) DispatcherCache.CachedDispatcher.Invoke(
                                           new WindowManagerShowMessageBoxDelegate((id, resourceName, msgCaption, msgButtons, size) => InternalShowMessageBoxReal(id, resourceName, msgCaption, msgButtons, size)),
                                           new object[] {uid, contentRN, caption, buttons, autoSize});
        }

        private MessageBoxButtons InternalShowMessageBoxReal(String uid, String contentRN, MessageBoxCaption caption,
                                                     MessageBoxButtons buttons, bool autoSize)
        {
            // Before the main dialog has loaded, every call answers Cancel without showing
            // anything.
            if(!mainDialogLoaded)
                return MessageBoxButtons.Cancel;
            // Remember current cursor in order to restore later. This is necessary because a ShowMessageBox
            // may be invoked after a long-standing process, which had an hour-glass cursor
            // however we want to show this cursor not an hour glass which can happen if long-standing operation still
            // keeps its hour glass when ShowMessageBox is invoked
            Cursor currentCursor = null;
            int oldValOfCursorChanges = 0;

            // A snapshot of the mediator's cursor-change count: if another cursor change happens
            // while the box is open, the saved cursor is not put back at the end.
            oldValOfCursorChanges = Mediator.numOfCursorChanges;
            // Clears OverrideCursor so the normal pointer shows over the box; the previous value
            // is kept in currentCursor.
            DispatcherCache.CachedDispatcher.Invoke(new Action(() =>
                                                                   {
                                                                       currentCursor = Mouse.OverrideCursor;
                                                                       Mouse.OverrideCursor = null;
                                                                   }), null);

            // create a new Message
            var msg = new Message {Uid = uid, Buttons = buttons, Caption = caption, MessageResourceName = contentRN};

            // build the MessageBox as per the Message
            var mb = new MessageBox(msg);
            if (autoSize)
            {
                // Fixes both Width and MaxWidth at 800 device-independent units.
                mb.Width = mb.MaxWidth = 800;
            }

            try
            {
                // The bool? result is ignored; the answer is read from msg.Result.
                ShowDialog(mb);
            }
            catch
            {
                // Any exception becomes Cancel, returned before the cursor step below.
                return MessageBoxButtons.Cancel;
            }

            // no selection made - use the default result of the shown buttons
            if (msg.Result == MessageBoxButtons.None)
            {
                // Closing the box without a choice gives a default: OK gives OK, YesNo gives No,
                // and OKCancel or YesNoCancel give Cancel. Any other mask stays None. These
                // returns also leave before the cursor step.
                switch (buttons)
                {
                    case MessageBoxButtons.OK:
                        msg.Result = MessageBoxButtons.OK;
                        return MessageBoxButtons.OK;
                    case MessageBoxButtons.OKCancel:
                        msg.Result = MessageBoxButtons.Cancel;
                        return MessageBoxButtons.Cancel;
                    case MessageBoxButtons.YesNo:
                        msg.Result = MessageBoxButtons.No;
                        return MessageBoxButtons.No;
                    case MessageBoxButtons.YesNoCancel:
                        msg.Result = MessageBoxButtons.Cancel;
                        return MessageBoxButtons.Cancel;
                }
            }

            // restore the old cursor if such
            if (Mediator.numOfCursorChanges == oldValOfCursorChanges)
                DispatcherCache.CachedDispatcher.Invoke(new Action(() => Mouse.OverrideCursor = currentCursor), null);

            return msg.Result;
        }

        #region ISubscriber

        /// <summary>
        /// Called on whatever thread publishes the message, and blocks there until the wait dialog
        /// closes. PushMainDialog must have run first, because Peek on an empty stack throws.
        /// </summary>
        public void ReceiveMessage(IMediatorMessage message)
        {
            // Wait dialog can only be launched when a main dialog is active. In other words
            // modal dialog is not available.
            if (message is LaunchWaitDialog2Message && !AnyModalDialogActive)
            {
                // The action travels from the message to the dialog, which runs it when activated.
                var wd = new WaitDialog
                             {
                                 Owner = m_Dialogs.Peek(),
                                 WindowStartupLocation = WindowStartupLocation.CenterOwner,
                                 Process = (message as LaunchWaitDialog2Message).Process
                             };
                // Shown directly rather than through ShowDialog, so it is not pushed on the stack
                // and AnyModalDialogActive stays false.
                wd.ShowDialog();
            }
        }

        #endregion ISubscriber

        /// <summary>
        /// True while ShowDialog or ShowDialogReal is open; a nested dialog closing sets it back to
        /// false.
        /// </summary>
        public bool AnyModalDialogActive { get; private set; }

        /// <summary>
        /// Static and callable from any thread: Invoke runs the work on the cached dispatcher and
        /// waits for it.
        /// </summary>
        public static void MakeGray()
        {
            DispatcherCache.CachedDispatcher.Invoke(new Action(()=>MakeGrayReal()), null);
        }

        static void MakeGrayReal()
        {
            Panel grayoutArea = GetGrayoutPanel();

            if (grayoutArea != null)
            {
                // A frozen or sealed brush cannot be animated, so it is replaced; the new brush is
                // unfrozen, so later calls animate it.
                if (grayoutArea.Background.IsFrozen || grayoutArea.Background.IsSealed)
                {
                    grayoutArea.Background = new SolidColorBrush(Color.FromArgb(64, 0, 0, 0));
                }
                else
                {
                    // Fades from the current colour to black at alpha 64 of 255 over 200 ms.
                    grayoutArea.Background.BeginAnimation(SolidColorBrush.ColorProperty,
                                                          new ColorAnimation
                                                              {
                                                                  To = Color.FromArgb(64, 0, 0, 0),
                                                                  Duration = TimeSpan.FromMilliseconds(200)
                                                              });
                }
            }
        }

        /// <summary>
        /// Mirror of MakeGray: runs MakeNormalReal on the cached dispatcher and waits for it.
        /// </summary>
        public static void MakeNormal()
        {
            DispatcherCache.CachedDispatcher.Invoke(new Action(MakeNormalReal), null);
        }

        static void MakeNormalReal()
        {
            // nothing to do while the main window is disabled
            if (Application.Current.MainWindow != null && !Application.Current.MainWindow.IsEnabled)
                return;

            Panel grayoutArea = GetGrayoutPanel();

            if (grayoutArea != null)
            {
                if (grayoutArea.Background.IsFrozen || grayoutArea.Background.IsSealed)
                {
                    // Alpha 0 leaves the overlay in place but invisible.
                    grayoutArea.Background = new SolidColorBrush(Color.FromArgb(0, 0, 0, 0));
                }
                else
                {
                    grayoutArea.Background.BeginAnimation(SolidColorBrush.ColorProperty,
                                                          new ColorAnimation
                                                              {
                                                                  To = Color.FromArgb(0, 0, 0, 0),
                                                                  Duration = TimeSpan.FromMilliseconds(200)
                                                              });
                }
            }
        }

        /// <summary>
        /// Returns null when there is no main window or no grid of that name; both callers check
        /// for null.
        /// </summary>
        public static Panel GetGrayoutPanel()
        {
            Window main = Application.Current.MainWindow;

            if (main == null)
                return null;

            // get _grayoutArea from MainWindow
            Grid grayoutArea =
                main.FindVisualChild<Grid>(
                    x => ((Grid) x).Name == "_grayoutArea");

            return grayoutArea;
        }
    }
}
