/*
 * Adds two device-specific Modbus requests: reading the expansion module report and presetting the
 * device password.
 */
using Siemens.Automation.PMC.Protocols.Modbus;

namespace Siemens.Automation.PMC.Business.Devices.ATC6300.Modbus
{
    public interface IATC6x00CustomMaster
    {
        IModbusResponseWithData<byte[]> ReportDeviceExpansionModule();
        IModbusResponse PreSetDevicePassword(string password);
    }
}
