/*
 * Feedback box options: which button accepts, which button set is shown and which icon appears.
 */
namespace Siemens.Automation.PMC.Controls
{
    public enum PmcFeedbackBoxAcceptButton
    {
        OK = 0,
        Cancel,
        Retry,
        Yes,
        No
    }

    /// <summary>
    /// Values are implicit and in declaration order, so a set added mid-list shifts the number of
    /// every set after it; OK is 0 and is the default.
    /// </summary>
    public enum PmcFeedbackBoxButton
    {
        OK = 0,
        OKDetails,
        OKCancel,
        OKCancelDetails,
        OnlineWizardRetryCancelDetails,
        OnlineWizardOKDetails,
        RetryCancel,
        RetryCancelDetails,
        YesNo,
        YesNoDetails,
        YesNoCancel,
        YesNoCancelDetails,
        YesNoDetailsDimmed,
        AppendOverwriteCancel,
        OverwriteCancel,
        InstallOpenlinkCancel,
        OpenlinkCancel
    }

    public enum PmcFeedbackBoxIcon
    {
        Error = 0,
        Warning,
        Info,
        Question,
        Stop
    }
}
