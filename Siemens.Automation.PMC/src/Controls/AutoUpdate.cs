using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Siemens.Automation.PMC.Controls
{
    /// <summary>
    /// class which implements progress bar that continously updates in a loop
    /// </summary>
    public class AutoUpdate : ProgressBarWorker
    {
        /// <summary>
        /// time after which state will be updated
        /// </summary>
        private readonly Timer m_AutoUpdateTimer;

        public AutoUpdate(PercentageProgressBar theForm, ProgressBarControl progressBarControl,
            Label currentActionLabel, SimpleButton stopButton, int theMinimum, int theMaximum) : base(theForm,
            progressBarControl, currentActionLabel, stopButton, theMinimum, theMaximum)
        {
            // A WinForms Timer raises Tick on the UI thread, so the tick handler may touch the bar
            // directly; the bar advances one step every 100 ms.
            m_AutoUpdateTimer = new Timer
            {
                Interval = 100
            };
            m_AutoUpdateTimer.Tick += OnAutoUpdateTimer_Tick;
        }

        public override void Start()
        {
            // Position is set directly here, so Start must be called on the UI thread.
            m_ProgressBarControl.Position = 0;
            m_AutoUpdateTimer.Start();
        }

        public override void Stop()
        {
            m_AutoUpdateTimer.Stop();
        }

        /// <summary>
        /// Updates progressbar state in every tick of m_AutoUpdateTimer
        /// </summary>
        private void OnAutoUpdateTimer_Tick(object sender, EventArgs e)
        {
            var currentValue = m_ProgressBarControl.Position;
            // Once the bar reaches its maximum, the next tick wraps it to its minimum, so the bar
            // loops indefinitely until Stop is called.
            if (currentValue == m_ProgressBarControl.Properties.Maximum)
                currentValue = m_ProgressBarControl.Properties.Minimum;
            else
                currentValue++;
            SetProgressBarPercentage(currentValue);
            RefreshForm();
        }
    }
}
