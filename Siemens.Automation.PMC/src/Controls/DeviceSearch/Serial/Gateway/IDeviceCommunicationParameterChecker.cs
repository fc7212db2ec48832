/*
 * Exposes a port number, the current Modbus address and the serial protocol, plus three yes-or-no
 * checks: device ping, module and protocol.
 */
using Siemens.Automation.PMC.Business.Devices;

namespace Siemens.Automation.PMC.Controls.DeviceSearch.Serial.Gateway
{
    internal interface IDeviceCommunicationParameterChecker
    {
        int PortNumber { get; }
        int CurrentModbusAddress { get; }
        SerialProtocolType ProtocolType { get; }

        bool PingDevice();
        bool IsModuleOk();
        bool IsProtocolOk();
    }
}
