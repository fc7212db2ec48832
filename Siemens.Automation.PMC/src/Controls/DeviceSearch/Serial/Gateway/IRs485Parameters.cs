/*
 * Describes an RS485 module's settings: Modbus address, baud rate, format and protocol. It adds an
 * IsEmpty flag and a check against a given protocol type.
 */
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;

namespace Siemens.Automation.PMC.Controls.DeviceSearch.Serial.Gateway
{
    public interface IRs485Parameters
    {
        bool IsEmpty { get; }
        int ModbusAddress { get; }
        BaudRate BaudRate { get; }
        Format Format { get; }
        SerialProtocolType Protocol { get; }

        bool IsProtocol(SerialProtocolType protocolType);
    }
}
