/*
 * Modbus register location: two register addresses and a register count, all settable.
 */
namespace Siemens.Automation.PMC.Business.Properties
{
    public interface IModbusInfo
    {
        ushort RegisterAddress { get; set; }

        ushort RegisterAddress2 { get; set; }

        ushort RegisterCount { get; set; }
    }
}
