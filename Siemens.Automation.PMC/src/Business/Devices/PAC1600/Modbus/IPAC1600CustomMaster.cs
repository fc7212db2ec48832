/*
 * Adds two custom calls: one reports the expansion module as raw bytes, and one presets the device
 * password from a string.
 */
using Siemens.Automation.PMC.Protocols.Modbus;

namespace Siemens.Automation.PMC.Business.Devices.PAC1600.Modbus
{
    public interface IPAC1600CustomMaster
    {
        IModbusResponseWithData<byte[]> ReportDeviceExpansionModule();
        IModbusResponse PreSetDevicePassword(string password);
    }
}
