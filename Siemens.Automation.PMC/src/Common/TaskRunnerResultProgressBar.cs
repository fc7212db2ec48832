/*
 * Runs a callback over each array element on a BackgroundWorker while a modal percentage progress
 * dialog is shown over the parent. RunTasks saves the caller's culture and opens the dialog. The
 * dialog's Shown handler then starts the worker, so work begins only once the dialog is on screen.
 * The worker loop processes elements in order, advances the bar and reports each finished element,
 * and ProgressChanged turns those reports into caption updates and ElementProcessed events. A
 * false return from the callback or the stop flag ends the loop, and an exception is kept as the
 * result and rethrown from the completion handler after the dialog closes.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Controls.Cockpits;

namespace Siemens.Automation.PMC.Common
{
    internal class TaskRunnerResultProgressBar<T>
    {
        /// <summary>
        /// Stop flag handed to the dialog as its IStoppable; the worker loop checks IsStopped
        /// before each element and also sets it itself when the callback returns false.
        /// </summary>
        class Stoppable : IStoppable
        {
            bool IStoppable.IsStoppable
            {
                get { return true; }
            }

            private bool m_IsStopped;
            bool IStoppable.IsStopped
            {
                get { return m_IsStopped; }
            }

            void IStoppable.Stop()
            {
                m_IsStopped = true;
            }

            void IStoppable.Resume()
            {
                m_IsStopped = false;
            }
        }

        private readonly T[] m_Elements;
        private readonly IStoppable m_Stoppable;
        private PercentageProgressBar m_ProgressBarDialog;

        private readonly Control m_Parent;
        private readonly Func<T, int, bool> m_ProcessElement;
        private readonly string m_ProgressBarTitleText;
        private readonly BackgroundWorker m_BackgroundWorker;

        /// <summary>
        /// Filled in RunTasks and applied in WorkAsync, so the worker thread formats text and looks
        /// up resources with the caller's culture rather than the pool thread's own.
        /// </summary>
        private System.Globalization.CultureInfo m_CultureInfo;
        private System.Globalization.CultureInfo m_UICultureInfo;

        internal TaskRunnerResultProgressBar(Control parent, T[] elements, Func<T, int, bool> processElement, string progressBarTitleText)
        {
            m_Elements = elements;
            m_Stoppable = new Stoppable();
            // The bar range is 0 to Length + 1: one step for the initial PerformStep in WorkAsync
            // plus one per processed element, so 3 elements give a maximum of 4, reached after all
            // 3 succeed.
            m_ProgressBarDialog = new PercentageProgressBar(progressBarTitleText, ProgressBarUpdateMode.Manual, 0, m_Elements.Length + 1, m_Stoppable);

            m_Parent = parent;
            m_ProcessElement = processElement;
            m_ProgressBarTitleText = progressBarTitleText;

            m_BackgroundWorker = new BackgroundWorker { WorkerSupportsCancellation = true, WorkerReportsProgress = true };
            m_BackgroundWorker.DoWork += WorkAsync;
            m_BackgroundWorker.ProgressChanged += ProgressChanged;
            m_BackgroundWorker.RunWorkerCompleted += WorkEnded;
        }

        /// <summary>
        /// Raised from ProgressChanged once per element whose callback returned without throwing,
        /// including an element whose callback returned false.
        /// </summary>
        internal event EventHandler<ElementProcessedEventArgs<T>> ElementProcessed;

        public void RunTasks()
        {
            // remember the language used before changing within run tasks async work
            m_CultureInfo = Thread.CurrentThread.CurrentCulture;
            m_UICultureInfo = Thread.CurrentThread.CurrentUICulture;

            // With no elements the dialog is never shown and no event is raised; the culture is
            // still captured.
            if (m_Elements.Length == 0)
                return;

            m_ProgressBarDialog.Shown += m_ProgressBarDialog_Shown;
            try
            {
                // Blocks until WorkEnded closes the dialog; the finally detaches the handler so a
                // later RunTasks call attaches it only once.
                m_ProgressBarDialog.ShowDialog(m_Parent);
            }
            finally
            {
                m_ProgressBarDialog.Shown -= m_ProgressBarDialog_Shown;
            }
        }

        private void m_ProgressBarDialog_Shown(object sender, EventArgs e)
        {
            // HACK: call RunWorkerAsynch on shown event to ensure shown dialog if the task is finished very quick
            m_BackgroundWorker.RunWorkerAsync();
            // Goes through ProgressChanged, which adds 1, so the caption reads "title (1/N)"
            // before the first element finishes.
            m_BackgroundWorker.ReportProgress(0);
        }

        private void ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // The reported value is the count of finished elements, and the +1 shows the next
            // element's 1-based number: after index 1 finishes, ReportProgress(2) shows "(3/N)".
            UpdateText(e.ProgressPercentage + 1);

            // The reports at 0 carry no user state, so only per-element reports raise
            // ElementProcessed.
            if (e.UserState != null && ElementProcessed != null)
                ElementProcessed(this, new ElementProcessedEventArgs<T>((T)e.UserState));
        }

        private void WorkAsync(object sender, DoWorkEventArgs e)
        {
            // for async working thread - keep the initial current used language along the executed work
            Thread.CurrentThread.CurrentCulture = m_CultureInfo;
            Thread.CurrentThread.CurrentUICulture = m_UICultureInfo;

            var bw = (BackgroundWorker)sender;
            bw.ReportProgress(0);

            m_ProgressBarDialog.PerformStep(1);

            // The stop flag is read before each element, so a stop takes effect only after the
            // current element's step and report are done.
            for (int i = 0; i < m_Elements.Length && !m_Stoppable.IsStopped; i++)
            {
                UpdateText(i + 1);

                try
                {
                    if (!m_ProcessElement(m_Elements[i], i))
                    {
                        m_Stoppable.Stop();
                    }
                }
                catch (Exception ex)
                {
                    // The break skips the step and the report for the failing element, so
                    // ElementProcessed is not raised for it.
                    e.Result = ex;
                    break;
                }
                m_ProgressBarDialog.PerformStep(1);

                bw.ReportProgress(i + 1, m_Elements[i]);
            }
        }

        void WorkEnded(object sender, RunWorkerCompletedEventArgs e)
        {
            // Closing first lets ShowDialog in RunTasks return; only then is a stored exception
            // rethrown.
            m_ProgressBarDialog.Close(DialogResult.OK);

            if (e.Result is Exception)
                throw e.Result as Exception;
        }

        private void UpdateText(int progressPercentage)
        {
            // For example, title "Load" at element 2 of 5 gives "Load (2/5)".
            m_ProgressBarDialog.SetText(string.Format("{0} ({1}/{2})", m_ProgressBarTitleText, progressPercentage, m_Elements.Length));
        }
    }
}
