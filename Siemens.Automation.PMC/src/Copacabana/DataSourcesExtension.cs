/*
 * Adds an IsExternal test to DataSources values: it returns true for seven listed members and
 * false for every other value.
 */
namespace Siemens.Automation.PMC.Copacabana
{
    public static class DataSourcesExtension
    {
        public static bool IsExternal(this DataSources dataSources)
        {
            switch (dataSources)
            {
                case DataSources.TDUdc:
                case DataSources.ACCToNftsDeviceRackUnit:
                case DataSources.UDC_Variable:
                case DataSources.TDUdcNftsTempMeas:
                case DataSources.TDUdcNftsVoltageMeas:
                case DataSources.TDUdcNftsCurrentMeas:
                case DataSources.TDUdcNftsPowerMeas:
                    return true;
                // Any value not listed above, including a number cast to DataSources that names no
                // member, lands here and counts as not external.
                default:
                    return false;
            }
        }
    }
}
