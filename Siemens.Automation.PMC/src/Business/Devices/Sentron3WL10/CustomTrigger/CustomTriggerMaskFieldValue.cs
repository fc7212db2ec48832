/*
 * Three-state value for a custom trigger mask field; DontCare_X is first, so it is the default
 * value.
 */
namespace Siemens.Automation.PMC.Business.Devices.Sentron3WL10.CustomTrigger
{
    public enum CustomTriggerMaskFieldValue
    {
        DontCare_X,
        Yes_1,
        No_0
    }
}
