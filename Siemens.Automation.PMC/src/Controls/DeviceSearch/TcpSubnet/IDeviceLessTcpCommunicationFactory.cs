/*
 * Builds a TCP device channel. All three overloads share the IP address, port, timeout, interface
 * and cancellation source. Two of them add a protocol, and one of those also takes a device type
 * and a Modbus address.
 */
using System.Net;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using System.Threading;

namespace Siemens.Automation.PMC.Controls.DeviceSearch.TcpSubnet
{
    internal interface IDeviceLessTcpCommunicationFactory
    {
        IDeviceLessTcpCommunication Create(IPAddress ipAddress, ushort port, int timeout, ComInterfaceEnum comInterface, EthernetProtocol protocol, CancellationTokenSource cancellationTokenSource);

        /// <summary>
        /// modbusAddress defaults to 1, so a call that leaves it out targets address 1.
        /// </summary>
        IDeviceLessTcpCommunication Create(IPAddress ipAddress, ushort port, int timeout, ComInterfaceEnum comInterface, EthernetProtocol protocol, CancellationTokenSource cancellationTokenSource, TypeId deviceType, int modbusAddress = 1);

        IDeviceLessTcpCommunication Create(IPAddress ipAddress, ushort port, int timeout, ComInterfaceEnum comInterface, CancellationTokenSource cancellationTokenSource);
    }
}
