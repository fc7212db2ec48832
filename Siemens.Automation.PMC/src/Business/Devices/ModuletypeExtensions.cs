/*
 * Classifies a module type as filtering or not: None, Didomodul and NConductorModule give false,
 * and every other enum value falls to the default and gives true.
 */
namespace Siemens.Automation.PMC.Business.Devices
{
    internal static class ModuletypeExtensions
    {
        public static bool IsFiltering(this PacDeviceAction.ModuleTypeEnum moduleType)
        {
            switch (moduleType)
            {
                case PacDeviceAction.ModuleTypeEnum.None:
                case PacDeviceAction.ModuleTypeEnum.Didomodul:
                    return false;
                case PacDeviceAction.ModuleTypeEnum.NConductorModule:
                    return false;
                default:
                    return true;
            }
        }
    }
}
