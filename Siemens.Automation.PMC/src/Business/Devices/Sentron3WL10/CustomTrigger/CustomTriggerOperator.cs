/*
 * Operator that combines custom trigger conditions; Or is first, so it is the default value.
 */
namespace Siemens.Automation.PMC.Business.Devices.Sentron3WL10.CustomTrigger
{
    public enum CustomTriggerOperator
    {
        Or, 
        And
    }
}
