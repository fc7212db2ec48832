/*
 * Wraps an existing device-action feedback composer and passes almost every member straight
 * through to it, adding one thing: a mass-operation error prefix on the communication message
 * text. The prefix is stored in a field by one of two setters. FormatCommunicationMessage puts it
 * in front of the text only when the device action carries a mass operation parameter. If no
 * prefix was set earlier, a firmware-update-failed prefix built from the action's file path is
 * used, but only when the action exposes one. Calling a setter before formatting decides which
 * prefix appears.
 */
using System.Windows.Forms;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Properties;
// ReSharper disable CheckNamespace

namespace Siemens.Automation.PMC.Business.Devices
{
    public class UpdateFirmwareFeedbackComposer : IUpdateFirmwareFeedbackComposer
    {
        public UpdateFirmwareFeedbackComposer(IDeviceActionFeedbackComposer deviceActionComposer)
        {
            m_DeviceActionFeedbackComposer = deviceActionComposer;
        }

        public void FormatCommunicationMessage(out string text, out string detail)
        {
            // The inner composer fills both outputs first, and detail is returned exactly as it
            // produced it.
            m_DeviceActionFeedbackComposer.FormatCommunicationMessage(out text, out detail);
            if (m_DeviceActionFeedbackComposer.DeviceAction.MassOperationParameter != null)
            {
                // A prefix set earlier by either setter wins, and the firmware-failed text is only
                // a fallback. The field is never cleared, so once set, later calls reuse it.
                if (string.IsNullOrEmpty(m_MassOperationErrorMessage))
                {
                    // DeviceAction is the inner composer's action. If it does not implement
                    // IFirmwareFilePath, no prefix is built here.
                    var updateDeviceAction = DeviceAction as IFirmwareFilePath;
                    if (updateDeviceAction != null)
                        SetMassOperationFirmwareUpdateFailedText(updateDeviceAction.FilePath);
                }
                // A null prefix concatenates as empty, leaving text unchanged. With a prefix,
                // "Update failed. " + "Connection lost" gives "Update failed. Connection lost".
                text = m_MassOperationErrorMessage + text;
            }
        }

        public string ActionCannotProcess
        {
            get { return m_DeviceActionFeedbackComposer.ActionCannotProcess; }
        }

        public string ActionProcessing
        {
            get { return m_DeviceActionFeedbackComposer.ActionProcessing; }
        }

        public PmcFeedbackBoxButton ButtonsOfShowCommunicationError
        {
            get { return m_DeviceActionFeedbackComposer.ButtonsOfShowCommunicationError; }
            set { m_DeviceActionFeedbackComposer.ButtonsOfShowCommunicationError = value; }
        }

        public string CommunicationMessageDetails()
        {
            return m_DeviceActionFeedbackComposer.CommunicationMessageDetails();
        }

        public string NotSupportedCommunicationMessageDetails(string wrongInterfaceName)
        {
            return m_DeviceActionFeedbackComposer.NotSupportedCommunicationMessageDetails(wrongInterfaceName);
        }

        public string FormatNewline(string text, bool newLine = false)
        {
            return m_DeviceActionFeedbackComposer.FormatNewline(text, newLine);
        }

        public DeviceAction DeviceAction { get { return m_DeviceActionFeedbackComposer.DeviceAction; } }

        public void ShowCommunicationError()
        {
            m_DeviceActionFeedbackComposer.ShowCommunicationError();
        }

        public string GetS7DosCommunicationProperties()
        {
            return m_DeviceActionFeedbackComposer.GetS7DosCommunicationProperties();
        }

        public string GetWrongOnlineConfig(string defaultText)
        {
            return m_DeviceActionFeedbackComposer.GetWrongOnlineConfig(defaultText);
        }

        public void ShowWriteProtectionError()
        {
            m_DeviceActionFeedbackComposer.ShowWriteProtectionError();
        }

        public DialogResult ShowCommunicationError(string text, string details, PmcFeedbackBoxButton buttons)
        {
            return m_DeviceActionFeedbackComposer.ShowCommunicationError(text, details, buttons);
        }

        public DialogResult ShowCommunicationError(PmcFeedbackBoxButton buttons)
        {
            return m_DeviceActionFeedbackComposer.ShowCommunicationError(buttons);
        }

        public void SetMassOperationFirmwareUpdateFailedText(string firmwareFilePath)
        {
            // The trailing space separates this prefix from the message text it is later prepended
            // to.
            m_MassOperationErrorMessage = string.Format(Resource.ErrorMsgMassOpFirmwareUpdateFailed_CAT_MESSAGE, firmwareFilePath) + " ";
        }

        public void SetMassOperationNotAllowedThroughCurrentInterfaceText()
        {
            // The device action's Text is the format argument. The message replaces any
            // firmware-failed prefix stored earlier.
            m_MassOperationErrorMessage = string.Format(Resource.ErrorMsgNotAllowedThroughCurrentInterface_CAT_MESSAGE, m_DeviceActionFeedbackComposer.DeviceAction.Text) + " ";
        }

        private IDeviceActionFeedbackComposer m_DeviceActionFeedbackComposer;
        /// <summary>
        /// Null until one of the setters runs. Read only when a mass operation is being formatted.
        /// </summary>
        private string m_MassOperationErrorMessage;
    }
}
