using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Siemens.Automation.PMC.Controls
{
    /// <summary>
    /// Dialog showing the progress of a running job, with the text of the current step and a stop
    /// button that stops the job through its IStoppable.
    /// </summary>
    public class PercentageProgressBar : XtraForm, IPercentageProgressBar
    {
        private readonly ProgressBarControl m_ProgressBarControl;
        private readonly Label m_CurrentActionLabel;
        private readonly SimpleButton m_StopButton;
        private readonly ProgressBarWorker m_Worker;
        private readonly IStoppable m_Stoppable;

        public event EventHandler<ProgressPercentageEventArgs> ProgressPercentageChanged;
        public event EventHandler<ProgressTextEventArgs> ProgressTextChanged;

        public PercentageProgressBar(string title, ProgressBarUpdateMode updateMode, int minimum, int maximum, IStoppable stoppable)
        {
            m_Stoppable = stoppable;
            Text = title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(400, 90);

            m_ProgressBarControl = new ProgressBarControl { Location = new Point(12, 12), Size = new Size(376, 20) };
            m_CurrentActionLabel = new Label { Location = new Point(12, 40), Size = new Size(295, 40) };
            m_StopButton = new SimpleButton { Text = PMC.Properties.Resource.Stop, Location = new Point(313, 55), Size = new Size(75, 23) };
            m_StopButton.Visible = stoppable != null && stoppable.IsStoppable;
            m_StopButton.Click += OnStopButtonClick;
            Controls.Add(m_ProgressBarControl);
            Controls.Add(m_CurrentActionLabel);
            Controls.Add(m_StopButton);

            if (updateMode == ProgressBarUpdateMode.Auto)
            {
                m_Worker = new AutoUpdate(this, m_ProgressBarControl, m_CurrentActionLabel, m_StopButton, minimum, maximum);
                Shown += (sender, e) => m_Worker.Start();
                FormClosed += (sender, e) => m_Worker.Stop();
            }
            else
            {
                m_Worker = new ManualUpdate(this, m_ProgressBarControl, m_CurrentActionLabel, m_StopButton, minimum, maximum);
            }
        }

        public bool IsStopped
        {
            get { return m_Stoppable != null && m_Stoppable.IsStopped; }
        }

        public void PerformStep(double step)
        {
            m_Worker.PerformStep(step);
        }

        /// <summary>
        /// One unit further.
        /// </summary>
        public void PerformStep()
        {
            PerformStep(1);
        }

        public void SetCurrentProgress(double progress, string currentOperationText)
        {
            m_Worker.SetCurrentProgress(progress, currentOperationText);
        }

        public void SetCurrentProgress(double progress)
        {
            m_Worker.SetCurrentProgress(progress);
        }

        public void SetText(string text)
        {
            m_Worker.SetText(text);
        }

        public void SetMaximum(int maximum)
        {
            m_Worker.Maximum = maximum;
        }

        public void ShowStopButton(bool show)
        {
            ControlExtensions.Invoke(this, () => m_StopButton.Visible = show);
        }

        public void ShowControlBox(bool showCancelButton)
        {
            ControlExtensions.Invoke(this, () => ControlBox = showCancelButton);
        }

        public void Close(DialogResult dialogResult)
        {
            ControlExtensions.Invoke(this, () =>
            {
                DialogResult = dialogResult;
                Close();
            });
        }

        /// <summary>
        /// Runs the job on the dialog's thread, as a form's Invoke does; after ShowDialog ended the
        /// dialog keeps no window, and the job runs on the calling thread.
        /// </summary>
        public void Invoke(Action action)
        {
            // Mono keeps the thread of a closed dialog as its own (InvokeRequired) while it has no window to invoke on
            if (IsHandleCreated)
            {
                ControlExtensions.Invoke(this, action);
            }
            else
            {
                action();
            }
        }

        /// <summary>
        /// Hides the dialog from any thread: the hide runs on the dialog's thread. The dialog turns transparent, as the
        /// ATC strategies hide the running dialog, since a hidden dialog's ShowDialog would end while its job goes on.
        /// </summary>
        public new void Hide()
        {
            Invoke(() => Opacity = 0);
        }

        internal void FireProgress(int percentage)
        {
            ProgressPercentageChanged?.Invoke(this, new ProgressPercentageEventArgs(percentage));
        }

        internal void FireProgress(string text)
        {
            ProgressTextChanged?.Invoke(this, new ProgressTextEventArgs(text));
        }

        private void OnStopButtonClick(object sender, EventArgs e)
        {
            m_StopButton.Enabled = false;
            m_Stoppable.Stop();
        }
    }

    public class ProgressPercentageEventArgs : EventArgs
    {
        public ProgressPercentageEventArgs(int percentage)
        {
            Percentage = percentage;
        }

        public int Percentage { get; private set; }
    }

    public class ProgressTextEventArgs : EventArgs
    {
        public ProgressTextEventArgs(string text)
        {
            Text = text;
        }

        public string Text { get; private set; }
    }
}
