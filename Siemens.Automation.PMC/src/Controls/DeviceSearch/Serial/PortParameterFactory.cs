/*
 * Builds PortParameters for either a serial or a TCP connection.
 */
using System;
using System.Net;
using Siemens.Automation.PMC.Business.Devices;

namespace Siemens.Automation.PMC.Controls.DeviceSearch.Serial
{
    public class PortParameterFactory : IPortParameterFactory
    {
        /// <summary>
        /// Only the timeout and the serial settings are used here; portData is not read.
        /// </summary>
        public PortParameters Create(PCInterfacePortData portData, Tuple<int, int> timeoutMillisecs, SerialPortParameters serialPortParameters)
        {
            return new PortParameters(CommunicationType.Serial, timeoutMillisecs, serialPortParameters);
        }

        /// <summary>
        /// The optional serial settings of a host device are passed on as the serial part of the
        /// TCP parameters. If they are omitted, that part stays null.
        /// </summary>
        public virtual PortParameters Create(IPAddress ipAddress, int port, SerialProtocolType protocol, Tuple<int, int> timeout = null, string hostDeviceName = "",  SerialPortParameters hostDeviceModuleSettings = null)
        {
            return new PortParameters(CommunicationType.Tcp, timeout, hostDeviceModuleSettings, new TcpParameters(ipAddress, port, protocol, hostDeviceName));
        }
    }
}
