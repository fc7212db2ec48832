/*
 * Selects the feedback composer to use for a given device action.
 */
namespace Siemens.Automation.PMC.Business.Devices
{
    internal interface IDeviceActionFeedbackComposerFactory
    {
        IDeviceActionFeedbackComposer GetFeedbackComposer(DeviceAction deviceAction);
    }
}
