/*
 * A tool window that swaps its hourglass image every 40 ms, runs a supplied action each time it is
 * activated, and closes itself from the timer. Every tenth tick it closes if a close message has
 * arrived, if the tick budget from the mediator timeouts is spent, or if the shared mediator
 * counter is positive, which it decrements or resets. On closing it unsubscribes, stops the timer
 * and clears the mediator's alternative timeout and add-on text.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Siemens.Common.UI.Controls;

using Siemens.Common.Localization;

// Implements a dialog used to show a wait icon
// when something is happening in the application.

namespace Siemens.Common.UI
{
    /// <summary>
    /// Interaction logic for WaitDialog.xaml
    /// </summary>
    public partial class WaitDialog : ToolWindow, ISubscriber
    {
        /// <summary>
        /// Frame number, cycling 0 to 29 and picking the loopNN image.
        /// </summary>
        private int _animationIndex;
        /// <summary>
        /// Ticks since opening, never reset; compared against the tick budget.
        /// </summary>
        private int _totalAnimationIndex;
        private bool bDoCloseNow = false;
        private int timeoutForWindowTimerTicks;
        private DispatcherTimer _animationTimer = new DispatcherTimer();

        public WaitDialog()
        {
            // CanClose is only ever set to true, so OnClosing lets every close through.
            CanClose = true;

            // register as Subscriber
            Mediator.Subscribe(this, typeof (CloseWaitDialog2Message));

            InitializeComponent();

            this.Title = new HelperTool().ShrinkMainTitle(Application.Current.MainWindow.Title);

            if (!String.IsNullOrEmpty(Mediator.strWaitDialogAddOnText))
            {
                AddOnTextLabel.Content = Mediator.strWaitDialogAddOnText;
                AddOnTextLabel.IsEnabled = true;
            }

            _animationTimer = new DispatcherTimer();
            _animationTimer.Tick += AnimationTimer_Tick;
            _animationTimer.Interval = TimeSpan.FromMilliseconds(40);
            _animationTimer.Start();

            // Example: with a 5 s default and no alternative, 5000 ms; an alternative of 3 s gives
            // 3000 ms, which is raised back to 5000 below; 10 s stays at 10000 ms. The alternative
            // can only lengthen the wait.
            int timeoutForWindowTimerMS = (Mediator.useAlternativeTimeoutWaitDialogSeconds == 0)
                                               ? Mediator.timeoutWaitDialogSeconds*1000
                                               : Mediator.useAlternativeTimeoutWaitDialogSeconds*1000;

            if (timeoutForWindowTimerMS < Mediator.timeoutWaitDialogSeconds*1000)
                timeoutForWindowTimerMS = Mediator.timeoutWaitDialogSeconds*1000;
            // Integer division by the 40 ms interval: 5000 / 40 = 125 ticks.
            timeoutForWindowTimerTicks = timeoutForWindowTimerMS/40;

            this.Activated += WaitDialog_Activated;
        }

        /// <summary>
        /// Activated runs on the UI thread each time the window gains focus, so Process can run
        /// more than once, and no timer tick fires while it runs.
        /// </summary>
        void WaitDialog_Activated(object sender, EventArgs e)
        {
            var process = Process;
            if (process != null) process();
        }

        public Action Process { get; set; }

        private void AnimationTimer_Tick(object sender, EventArgs e)
        {
            // Increment animation index and reset if needed.
            // this animation makes the sand clock appear to be rolling by cycling through a bunch of progress icons
            _animationIndex++;
            _totalAnimationIndex++;
            // Once the budget is spent, this is set on every tick; the mediator flag makes the
            // counter branch zero the counter instead of decrementing it.
            if (_totalAnimationIndex >= timeoutForWindowTimerTicks)
            {
                Mediator.bDoAdjustOfAvoidStuckBalanceEnableWndCounter = true;
                bDoCloseNow = true;
            }
            // The wrap happens before the check, so the checks fall at frames 10, 20 and 0, every
            // 10 ticks or about 400 ms.
            if (_animationIndex >= 30) _animationIndex = 0;

            // After 10 ticks then close the window if possible.
            if (_animationIndex%10 == 0)
            {
                if (Mediator.avoidStuckBalanceEnableWndCounter > 0 || bDoCloseNow)
                {
                    if (Mediator.avoidStuckBalanceEnableWndCounter > 0)
                    {
                        // Normally one close uses up one unit of the shared counter.
                        if (!Mediator.bDoAdjustOfAvoidStuckBalanceEnableWndCounter)
                            Interlocked.Decrement(ref Mediator.avoidStuckBalanceEnableWndCounter);
                        else
                        {
                            Mediator.bDoAdjustOfAvoidStuckBalanceEnableWndCounter = false;
                            Mediator.avoidStuckBalanceEnableWndCounter = 0;
                        }
                    }
                    else
                        Mediator.bDoAdjustOfAvoidStuckBalanceEnableWndCounter = false;
                    bDoCloseNow = false;
                    CanClose = true;
                    Close();
                }
            }

            // Point the image's source to the new animation.
            imgSandClock.Source = new BitmapImage(
                new Uri(String.Format("/Siemens.Common.UI;component/Resources/progress/loop{0:00}.gif",
                                      _animationIndex), UriKind.RelativeOrAbsolute));
        }

        private bool CanClose { get; set; }

        protected override void OnClosing(CancelEventArgs e)
        {
            if (CanClose == false)
            {
                e.Cancel = true;
            }
            else
            {
                e.Cancel = false;
            }

            base.OnClosing(e);

            // deregister as Subscriber
            Mediator.Unsubscribe(this, typeof (CloseWaitDialog2Message));

            _animationTimer.Stop();
            _animationTimer.Tick -= AnimationTimer_Tick;

            Mediator.useAlternativeTimeoutWaitDialogSeconds = 0;
            Mediator.strWaitDialogAddOnText = null;
        }

        #region ISubscriber

        /// <summary>
        /// Only sets the flag; the window closes at the next ten-tick check, up to about 400 ms
        /// later.
        /// </summary>
        public void ReceiveMessage(IMediatorMessage message)
        {
            if (message is CloseWaitDialog2Message)
            {
                bDoCloseNow = true;
            }
        }

        #endregion ISubscriber
    }


    /// <summary>
    /// Interface declarition for any object planning to subscribe to mediator messages
    /// </summary>
    public interface ISubscriber
    {
        void ReceiveMessage(IMediatorMessage message);
    }

    /// <summary>
    /// Mediator message for closing a wait dialog
    /// </summary>
    public class CloseWaitDialog2Message : IMediatorMessage{}

    public class LaunchWaitDialog2Message : IMediatorMessage
    {
        /// <summary>
        /// WindowManager.ReceiveMessage hands this action to the WaitDialog it opens.
        /// </summary>
        public LaunchWaitDialog2Message(Action process)
        {
            this.Process = process;
        }

        public Action Process { get; private set; }
    }
}
