/*
 * Runs one action over each element of an array on a BackgroundWorker while a modal percentage
 * progress dialog blocks the caller. RunTasks records the caller's cultures and shows the dialog.
 * The dialog's Shown handler starts the worker, so work begins only once the dialog is up. The
 * worker handles elements in array order until all are done, the stop flag is set, or one throws,
 * and it reports each finished element so ElementProcessed fires for it. On completion the dialog
 * closes and any captured exception is rethrown.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Controls.Cockpits
{
    internal class ElementProcessedEventArgs<T> : EventArgs
    {
        public ElementProcessedEventArgs(T processedElement)
        {
            this.ProcessedElement = processedElement;
        }

        public T ProcessedElement { get; private set; }
    }

    internal class TaskRunnerProgressBar<T>
    {
        internal event EventHandler<ElementProcessedEventArgs<T>> ElementProcessed;

        private readonly T[] _elements;
        private readonly IStoppable _stoppable;
        private readonly PercentageProgressBar _progressBarDialog;
        private readonly Control _parent;
        private readonly Action<T, int> _processElement;
        private readonly string _progressBarTitleText;
        private readonly BackgroundWorker _backgroundWorker;
        private CultureInfo _cultureInfo;
        private CultureInfo _uiCultureInfo;


        internal TaskRunnerProgressBar(Control parent, T[] elements, Action<T, int> processElement,
            string progressBarTitleText)
        {
            this._elements = elements;
            this._stoppable = new Stoppable();
            // The progress range runs from 0 to the element count, and the dialog gets the private
            // Stoppable, so a stop request from it ends the loop in WorkAsync.
            this._progressBarDialog = new PercentageProgressBar(progressBarTitleText, 
                ProgressBarUpdateMode.Manual, 0, this._elements.Length, this._stoppable);
            this._parent = parent;
            this._processElement = processElement;
            this._progressBarTitleText = progressBarTitleText;
            this._backgroundWorker = new BackgroundWorker
            {
                WorkerSupportsCancellation = true,
                WorkerReportsProgress = true
            };
            this._backgroundWorker.DoWork += this.WorkAsync;
            this._backgroundWorker.ProgressChanged += this.ProgressChanged;
            this._backgroundWorker.RunWorkerCompleted += this.WorkEnded;
        }

        public void RunTasks()
        {
            // Pool threads do not take the caller's culture, so it is stored here and applied in
            // WorkAsync; text formatted by processElement then matches the calling thread.
            this._cultureInfo = Thread.CurrentThread.CurrentCulture;
            this._uiCultureInfo = Thread.CurrentThread.CurrentUICulture;

            // With no elements the dialog is never shown, no work runs and ElementProcessed is
            // never raised.
            if (this._elements.Length != 0)
            {
                this._progressBarDialog.Shown += this.m_ProgressBarDialog_Shown;
                try
                {
                    this._progressBarDialog.ShowDialog(this._parent);
                }
                finally
                {
                    this._progressBarDialog.Shown -= this.m_ProgressBarDialog_Shown;
                }
            }
        }

        private void m_ProgressBarDialog_Shown(object sender, EventArgs e)
        {
            this._backgroundWorker.RunWorkerAsync();
            this._backgroundWorker.ReportProgress(0);
        }

        private void ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            this.UpdateText(e.ProgressPercentage);

            // Reports without user state only refresh the text; reports carrying an element raise
            // ElementProcessed for it.
            if (e.UserState != null && this.ElementProcessed != null)
            {
                this.ElementProcessed.Invoke(this, new ElementProcessedEventArgs<T>((T)e.UserState));
            }
        }

        private void WorkAsync(object sender, DoWorkEventArgs e)
        {
            Thread.CurrentThread.CurrentCulture = this._cultureInfo;
            Thread.CurrentThread.CurrentUICulture = this._uiCultureInfo;

            var bw = (BackgroundWorker)sender;
            bw.ReportProgress(0, null);
            // The stop flag is checked before each element, so an element already in progress
            // always finishes.
            for (var index = 0; index < this._elements.Length && !this._stoppable.IsStopped; index++)
            {
                this._progressBarDialog.PerformStep(1d);
                // The text shows the one-based position before the element is processed; for three
                // elements, the second shows "(2/3)".
                this.UpdateText(index + 1);
                try
                {
                    this._processElement(this._elements[index], index);
                }
                catch (Exception ex)
                {
                    // The first failure ends the loop; the failing element is not reported and
                    // later elements are skipped.
                    e.Result = ex;
                    break;
                }
                // The count of finished elements is passed as the progress value, and UpdateText
                // shows it as a count rather than a percentage.
                bw.ReportProgress(index + 1, this._elements[index]);
            }
        }

        private void WorkEnded(object sender, RunWorkerCompletedEventArgs e)
        {
            // The dialog closes with OK whether the run finished, was stopped or failed, which
            // lets ShowDialog in RunTasks return.
            this._progressBarDialog.Close(DialogResult.OK);
            if (e.Result is Exception)
            {
                throw e.Result as Exception;
            }
        }

        private void UpdateText(int progressPercentage)
        {
            this._progressBarDialog.SetText($"{this._progressBarTitleText} ({progressPercentage}/{this._elements.Length})");
        }

        private class Stoppable : IStoppable
        {
            private bool m_IsStopped;

            bool IStoppable.IsStoppable => true;

            bool IStoppable.IsStopped => this.m_IsStopped;

            void IStoppable.Stop()
            {
                this.m_IsStopped = true;
            }

            void IStoppable.Resume()
            {
                this.m_IsStopped = false;
            }
        }
    }
}
