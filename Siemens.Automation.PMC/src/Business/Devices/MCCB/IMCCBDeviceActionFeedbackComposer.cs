/*
 * Declares filling wrong-module-configuration feedback from MCCB validation parameters.
 */
namespace Siemens.Automation.PMC.Business.Devices.MCCB
{
    internal interface IMCCBDeviceActionFeedbackComposer
    {
        void FillWrongModuleConfig(MCCBDeviceAction.ValidationParams validationParam);
    }
}
