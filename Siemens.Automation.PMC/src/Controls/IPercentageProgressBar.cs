namespace Siemens.Automation.PMC.Controls
{
    using System.Windows.Forms;

    /// <summary>Interface for a Percentage progress bar</summary>@en
    /// <summary>Interface für eine Percentage progress Bar</summary>@de
    public interface IPercentageProgressBar
    {
        /// <summary>
        /// Progress value and text of the current step.
        /// </summary>
        void SetCurrentProgress(double progress, string currentOperationText);

        /// <summary>
        /// Closes the dialog with the given result.
        /// </summary>
        void Close(DialogResult dialogResult);
    }
}
