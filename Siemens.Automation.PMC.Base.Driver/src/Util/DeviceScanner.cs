using Siemens.Automation.PMC.Base.Datatypes.Drivers;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus;
using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.Tcp;
using Siemens.Automation.PMC.Base.InterfacesPure;
using System;
using System.Configuration;
using System.Net;
using System.Net.NetworkInformation;

namespace Siemens.Automation.PMC.Base.Driver.Util
{
    /// <summary>
    /// Base for network scanners; subclasses reach the driver through the protected field. The
    /// base scan asks each address of the setting "DeviceScannerAddresses" (comma separated) on the
    /// Modbus TCP port (setting "DeviceScannerPort", 502) for a register of unit 1; a device that answers,
    /// even with an exception, is a result of the driver's first catalog entry.
    /// </summary>
    public class DeviceScanner : IDeviceScanner, IDeviceIPConnection
    {
        protected IDeviceDriver deviceDriver = null;

        private volatile bool cancelled;

        /// <summary>
        /// Private so every subclass has to pass a driver to the public constructor.
        /// </summary>
        private DeviceScanner()
        {
        }

        public DeviceScanner(IDeviceDriver deviceDriver)
        {
            this.deviceDriver = deviceDriver;
        }

        public virtual IScanResults ScanNetwork()
        {
            return ScanNetwork(TimeSpan.FromSeconds(1));
        }

        /// <param name="scanTimeout">how long each address is waited for</param>
        public virtual IScanResults ScanNetwork(TimeSpan scanTimeout)
        {
            cancelled = false;
            ScanResults results = new ScanResults();
            string addresses = ConfigurationManager.AppSettings["DeviceScannerAddresses"];
            string portSetting = ConfigurationManager.AppSettings["DeviceScannerPort"];
            int port = portSetting != null ? int.Parse(portSetting) : 502;
            if (addresses == null)
                return results;
            foreach (string text in addresses.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (cancelled)
                    break;
                IPAddress address = IPAddress.Parse(text.Trim());
                using (ModbusTcpMaster master = new ModbusTcpMaster(1, ModbusFactory.CreateModbusTcpTransport(address, port)))
                {
                    master.ResponseTimeout = (int)scanTimeout.TotalMilliseconds;
                    CallStateEnum state = master.ReadHoldingRegisters(0, 1).CallState;
                    if (state == CallStateEnum.Finished || state == CallStateEnum.ModbusException)
                    {
                        DeviceCommunicationParameters parameters = new DeviceCommunicationParameters();
                        parameters.IpAddress = address.GetAddressBytes();
                        results.Add((uint)results.Results.Count, new ScanResult(this, deviceDriver.DriverInfos[0], new Datatypes.Drivers.Connection.Connection(ConnectionTypeEnum.tcp), parameters));
                    }
                }
            }
            return results;
        }

        public virtual void CancelScan()
        {
            cancelled = true;
        }

        /// <summary>
        /// A device found over Modbus TCP gets its address in its own configuration, not over the
        /// network: the base refuses.
        /// </summary>
        public virtual bool SetIPAddress(PhysicalAddress ethernetAddress, IPAddress newIPAddress, IPAddress newNetmask, IPAddress newGateway)
        {
            return false;
        }
    }
}
