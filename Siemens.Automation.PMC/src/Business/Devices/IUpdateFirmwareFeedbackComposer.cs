/*
 * Extends action feedback with texts for a failed firmware update and for a mass operation that
 * the current interface does not allow.
 */
namespace Siemens.Automation.PMC.Business.Devices
{
    internal interface IUpdateFirmwareFeedbackComposer : IDeviceActionFeedbackComposer
    {
        void SetMassOperationFirmwareUpdateFailedText(string firmwareFilePath);
        void SetMassOperationNotAllowedThroughCurrentInterfaceText();
    }
}
