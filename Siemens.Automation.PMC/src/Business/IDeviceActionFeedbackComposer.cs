/*
 * Composes and shows feedback for the DeviceAction it holds. String helpers build the
 * communication error text and details, and the ShowCommunicationError overloads display them. The
 * overloads that take buttons return the WinForms DialogResult.
 */
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Controls;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Business
{
    public interface IDeviceActionFeedbackComposer
    {
        DeviceAction DeviceAction { get; }
        PmcFeedbackBoxButton ButtonsOfShowCommunicationError { get; set; }
        string ActionCannotProcess { get; }
        string ActionProcessing { get; }

        string CommunicationMessageDetails();

        string NotSupportedCommunicationMessageDetails(string wrongInterfaceName);

        string FormatNewline(string text, bool newLine = false);

        /// <summary>
        /// Fills text and detail through out parameters, the same pair that the three-argument
        /// ShowCommunicationError accepts.
        /// </summary>
        void FormatCommunicationMessage(out string text, out string detail);

        /// <summary>
        ///     Communication Error in Action S7ReadADiag顯示窗口
        /// </summary>
        void ShowCommunicationError();

        string GetS7DosCommunicationProperties();

        string GetWrongOnlineConfig(string defaultText);

        void ShowWriteProtectionError();

        DialogResult ShowCommunicationError(string text, string details, PmcFeedbackBoxButton buttons);

        DialogResult ShowCommunicationError(PmcFeedbackBoxButton buttons);
    }
}
