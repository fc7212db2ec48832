/*
 * Tells whether a cell kind is one of the six channel-based types that take their value by
 * polling.
 */
namespace Siemens.Automation.PMC.Controls.Cockpits.Value
{
    internal static class CellInfoTypeExtensions
    {
        internal static bool IsPollingType(this CellInfoType cellInfoType)
        {
            return cellInfoType == CellInfoType.ChannelValue || cellInfoType == CellInfoType.ChannelTimestamp ||
                cellInfoType == CellInfoType.ChannelLed || cellInfoType == CellInfoType.ChannelDropDownLed ||
                cellInfoType == CellInfoType.Channel3x20Led || cellInfoType == CellInfoType.ChannelValue3WA;
        }
    }
}
