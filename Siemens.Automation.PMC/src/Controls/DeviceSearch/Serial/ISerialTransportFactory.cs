/*
 * Creates Modbus transports: Create works from port parameters with an optional gateway device
 * handle, and CreateSerial from serial port settings and a pair of timeouts.
 */
using System;
using System.Net.Sockets;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Protocols.Modbus;

namespace Siemens.Automation.PMC.Controls.DeviceSearch.Serial
{
    public interface ISerialTransportFactory
    {
        IModbusTransport Create(PortParameters portParameters, IProjectItemHandle gatewayDevice = null);
        IModbusTransport CreateSerial(SerialPortParameters portParameters, Tuple<int, int> timeout);
    }
}
