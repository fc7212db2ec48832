/*
 * Moves the progress bar only when callers report progress, keeping the raw value in
 * CurrentValueField and turning it into a 0 to 100 percentage before handing it to
 * SetProgressBarPercentage. PerformUpdateValue sets an absolute value, PerformStep adds to the
 * current value within minimum and maximum, and SetCurrentProgress sets an absolute value but
 * skips the update when the percentage has not changed. Each path that updates the bar then
 * refreshes the form.
 */
using System;
using DevExpress.XtraEditors;

namespace Siemens.Automation.PMC.Controls
{
    /// <summary>
    /// class which implements progress bar that updates everytime PerformStep method is called
    /// </summary>
    public class ManualUpdate : ProgressBarWorker
    {
        public ManualUpdate(PercentageProgressBar theForm, ProgressBarControl progressBarControl,
            System.Windows.Forms.Label currentActionLabel, SimpleButton stopButton, int theMinimum, int theMaximum) :
            base(theForm,
                progressBarControl, currentActionLabel, stopButton, theMinimum, theMaximum)
        {
        }

        public override void PerformUpdateValue(int newProgressBarValue)
        {
            // Maps the value onto 0..100, e.g. minimum 10, maximum 60, value 35 gives 50. If
            // maximum equals minimum, the percentage is 100, as in PerformStep.
            var percentageOfNewValueInProgressBar =
                Convert.ToInt32((maximum != minimum ? Convert.ToDouble(newProgressBarValue - minimum) / Convert.ToDouble(maximum - minimum) : 1) * 100);
            CurrentValueField = newProgressBarValue;
            SetProgressBarPercentage(percentageOfNewValueInProgressBar);
            RefreshForm();
        }

        public override void PerformStep(double stepValue)
        {
            // A value below the range is raised to minimum before the step and the result is
            // capped at maximum, e.g. minimum 0, maximum 200, current 150, step 30 gives 180,
            // shown as 90.
            if (CurrentValueField < minimum) CurrentValueField = minimum;

            CurrentValueField = CurrentValueField + stepValue;
            if (CurrentValueField > maximum) CurrentValueField = maximum;

            var percentageOfCurrentValueInProgressBar =
                Convert.ToInt32((maximum > minimum ? Convert.ToDouble(CurrentValueField - minimum) / Convert.ToDouble(maximum - minimum) : 1) * 100);
            SetProgressBarPercentage(percentageOfCurrentValueInProgressBar);
            RefreshForm();
        }


        /// <summary>
        /// Sets the form's caption text.
        /// </summary>
        public override void SetText(string text)
        {
            SetFormText(text);
            RefreshForm();
        }


        public override void SetCurrentProgress(double progress, string currentOperationText)
        {
            // With equal bounds there is no range to map, so nothing is updated.
            if (maximum == minimum) return;
            // The percentage is truncated, e.g. minimum 0, maximum 200, progress 99 gives 49.5 and
            // then 49.
            var newPercentage = (int)((progress - minimum) * 100 / (maximum - minimum));
            // CurrentValueField holds minimum plus the percentage, e.g. minimum 10, maximum 210,
            // progress 110 gives 50 and stores 60; a repeated call with the same percentage
            // returns without redrawing.
            if (Math.Abs(CurrentValueField - (minimum + newPercentage)) < 1e-4) return;

            CurrentValueField = minimum + newPercentage;
            SetProgressBarPercentage(newPercentage);
            // The action text is set only by this overload; the overload without text leaves the
            // label as it is.
            SetCurrentActionText(currentOperationText);
            RefreshForm();
        }

        public override void SetCurrentProgress(double progress)
        {
            if (maximum == minimum) return;
            var newPercentage = (int)((progress - minimum) * 100 / (maximum - minimum));
            if (Math.Abs(CurrentValueField - (minimum + newPercentage)) < 1e-4) return;

            CurrentValueField = minimum + newPercentage;
            SetProgressBarPercentage(newPercentage);
            RefreshForm();
        }
    }
}
