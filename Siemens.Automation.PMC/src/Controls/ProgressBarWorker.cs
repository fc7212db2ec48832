using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Siemens.Automation.PMC.Controls
{
    /// <summary>
    /// class which implements basic methods for managing progress bar
    /// inherited classes override methods that implement behaviour with respect to specific needs
    /// </summary>
    public abstract class ProgressBarWorker
    {
        protected readonly ProgressBarControl m_ProgressBarControl;
        protected PercentageProgressBar Form;
        protected Label CurrentActionLabel;
        protected int minimum;

        public int Minimum
        {
            get { return minimum; }
            set { minimum = value; }
        }

        protected double CurrentValueField;

        private const int DefaultMaximum = 100;

        public int Maximum
        {
            get { return maximum; }
            set { maximum = value; }
        }

        public SimpleButton StopButton { get; set; }

        /// <summary>
        /// The name of action property
        /// </summary>
        public string ActionName
        {
            set { SetFormText(value); }
        }

        protected int maximum = DefaultMaximum;

        public ProgressBarWorker(PercentageProgressBar theForm, ProgressBarControl progressBarControl,
            Label currentActionLabel, SimpleButton stopButton, int theMinimum, int theMaximum)
        {
            minimum = theMinimum;
            maximum = theMaximum;
            Form = theForm;
            m_ProgressBarControl = progressBarControl;
            StopButton = stopButton;
            CurrentActionLabel = currentActionLabel;
        }

        public virtual void Start()
        {
            // to be overridden by inherited classes
        }

        public virtual void Stop()
        {
            // to be overridden by inherited classes
        }

        public virtual void PerformUpdateValue(int value)
        {
            // to be overridden by inherited classes
        }

        public virtual void PerformStep(double step)
        {
            // to be overridden by inherited classes
        }

        public virtual void SetText(string text)
        {
            // to be overridden by inherited classes
        }

        public virtual void SetCurrentProgress(double progress, string currentOperationText)
        {
            // to be overridden by inherited classes
        }

        public virtual void SetCurrentProgress(double progress)
        {
            // to be overridden by inherited classes
        }

        protected void RefreshForm()
        {
            // Invoke marshals the refresh onto the form's UI thread, so a worker can be driven
            // from a background thread.
            ControlExtensions.Invoke(Form, () => Form.Refresh());
        }

        protected void SetFormText(string text)
        {
            ControlExtensions.Invoke(Form, () => Form.Text = text);
        }

        protected void SetProgressBarPercentage(int percentage)
        {
            // Negative percentages are dropped entirely, with no bar update and no FireProgress
            // notification.
            if (percentage >= 0)
            {
                ControlExtensions.Invoke(m_ProgressBarControl, () =>
                {
                    // The upper bound is checked against the control's own Maximum, not this
                    // worker's maximum; a value above it leaves the bar unchanged but is still
                    // passed to FireProgress.
                    if (percentage <= m_ProgressBarControl.Properties.Maximum)
                    {
                        m_ProgressBarControl.Position = percentage;
                    }
                });
                // FireProgress runs on the calling thread after the UI invoke, so listeners see
                // every non-negative percentage, including ones the bar ignored.
                Form.FireProgress(percentage);
            }
        }

        protected void SetCurrentActionText(string text)
        {
            ControlExtensions.Invoke(Form, () =>
            {
                CurrentActionLabel.Text = text;
                // A non-empty action text makes the dialog taller and moves the stop button down
                // to make room for the label; an empty text clears the label but does not shrink
                // the form back.
                if (!string.IsNullOrEmpty(text))
                {
                    Form.Height = 150;
                    StopButton.Location = new Point(StopButton.Location.X, 95);
                }
            });
            Form.FireProgress(text);
        }
    }
}
