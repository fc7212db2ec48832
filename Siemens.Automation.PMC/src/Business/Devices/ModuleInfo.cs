/*
 * Reports whether a slot value counts as a communication module, which is true for exactly three
 * fixed values.
 */
namespace Siemens.Automation.PMC.Business.Devices
{
    internal static class ModuleInfo
    {
        #region Internal Methods

        internal static bool IsCommunicationModule(int slotValue)
        {
            return slotValue == 1 || slotValue == 2 || slotValue == 4;
        }

        #endregion Internal Methods
    }
}
