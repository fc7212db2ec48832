/*
 * Builds PortParameters in two ways. One takes PC interface port data with a pair of timeouts. The
 * other takes an IP address, port and protocol, where the timeout, host device name and module
 * settings are optional.
 */
using System;
using System.Net;
using Siemens.Automation.PMC.Business.Devices;

namespace Siemens.Automation.PMC.Controls.DeviceSearch.Serial
{
    public interface IPortParameterFactory
    {
        PortParameters Create(PCInterfacePortData portData, Tuple<int, int> timeoutMillisecs, SerialPortParameters serialPortParameters);

        PortParameters Create(IPAddress ipAddress, int port, SerialProtocolType protocol, Tuple<int, int> timeout = null, string hostDeviceName = "", SerialPortParameters hostDeviceModuleSettings = null);
    }
}
