/*
 * Extends the base feedback composer with a settable error message and a local-mode message setter
 * that takes the mode.
 */
namespace Siemens.Automation.PMC.Business.Devices.Sentron3WL10
{
    internal interface ISentron3WL10DeviceActionFeedbackComposer : IDeviceActionFeedbackComposer
    {
        string ErrorMessage { get; set; }

        void SetDeviceIsInLocalModeErrorMessage(string mode);
    }
}
