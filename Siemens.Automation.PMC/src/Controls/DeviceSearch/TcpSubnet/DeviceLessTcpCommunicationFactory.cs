/*
 * Builds the communication objects used to probe one TCP address during a subnet device search.
 * There are three Create overloads. The interface overload picks a master by com interface and
 * Ethernet protocol, or reuses a registered one. The device-type overload builds a Modbus TCP
 * master suited to one device family. The PAC5x00 overload builds a PAC5100 master with a preset
 * write command. Each result wraps its master together with the address, port, timeout and the
 * caller's cancellation source, and null means no communication could be built for the given
 * inputs.
 */
using System.Net;
using System.Threading;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.ATC6300.Modbus;
using Siemens.Automation.PMC.Business.Devices.ATC6500.Action;
using Siemens.Automation.PMC.Business.Devices.ATC6300;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Http;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Protocols.Modbus.Tcp;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using Siemens.Automation.PMC.Business.Devices.PAC5100.Modbus;
using Siemens.Automation.PMC.Utils;
using Siemens.Automation.PMC.Business.Devices.UDC.Modbus;

namespace Siemens.Automation.PMC.Controls.DeviceSearch.TcpSubnet
{
    internal class DeviceLessTcpCommunicationFactory : IDeviceLessTcpCommunicationFactory
    {
        #region declaration
        /// <summary>
        /// Serializes the interface overload, the PAC5x00 overload and the Sentron3WL branch, but
        /// only per factory instance: the field is not static, so separate factories do not block
        /// each other.
        /// </summary>
        private readonly object m_Locker = new object();
        #endregion declaration

        #region constructor
        public DeviceLessTcpCommunicationFactory()
        {
        }
        #endregion constructor

        #region IDeviceLessTcpCommunicationFactory members
        /// <summary>
        /// Routes in priority order: a master registered under "TcpSubnetDiscoverProtocol" comes
        /// first, then the Http and UDC interfaces, then the Ethernet protocol. Returns null when
        /// the HTTP connect fails or when the protocol is neither ModbusTcp nor SeabusTcp.
        /// </summary>
        IDeviceLessTcpCommunication IDeviceLessTcpCommunicationFactory.Create(IPAddress ipAddress, ushort port, int timeout, ComInterfaceEnum comInterface,
            EthernetProtocol protocol, CancellationTokenSource cancellationTokenSource)
        {
            lock (m_Locker)
            {
                // Once a master is registered in DependencyLookup, every call shares it and
                // comInterface is not consulted; the caller's port and protocol are passed through
                // unchanged.
                var reusableMaster = DependencyLookup.Get("TcpSubnetDiscoverProtocol") as ICommunicationMaster;
                if (reusableMaster != null)
                {
                    return new DeviceLessTcpCommunication(ipAddress, port, timeout, protocol, reusableMaster, cancellationTokenSource);
                }
                if (comInterface == ComInterfaceEnum.Http)
                {
                    var httpMaster = new HttpMaster(ipAddress.ToString(), null, timeout);
                    // Only the HTTP route connects eagerly, and a failed connect yields null. A
                    // successful one is recorded with port 0 and protocol None, whatever the
                    // arguments were.
                    if (!httpMaster.Connect())
                        return null;
                    return new DeviceLessTcpCommunication(ipAddress, 0, timeout, EthernetProtocol.None, httpMaster, cancellationTokenSource);
                }
                // UDC via HTTP
                if (comInterface == ComInterfaceEnum.UDC)
                {
                    // UDC is reached over HTTP with the port passed as text. No connection is
                    // tried here, so an unreachable host only shows up on the first request.
                    var httpMaster = new UDCCustomHttpMaster(ipAddress.ToString(), port.ToString());
                    return new DeviceLessTcpCommunication(ipAddress, port, timeout, EthernetProtocol.None, httpMaster, cancellationTokenSource);
                }
                IModbusTransport transport;
                switch (protocol)
                {
                    case EthernetProtocol.ModbusTcp:
                        transport = ModbusFactory.CreateModbusTcpTransport(ipAddress, port, timeout);
                        break;
                    case EthernetProtocol.SeabusTcp:
                        transport = ModbusFactory.CreateSeabusTcpTransport(ipAddress, port, timeout);
                        break;
                    // Any other protocol value, including None, produces no communication.
                    default:
                        return null;
                }
                // Both Modbus TCP and Seabus TCP transports get a master with unit identifier 247.
                ModbusTcpMaster master = ModbusFactory.CreateTcpMaster(247, transport);
                return new DeviceLessTcpCommunication(ipAddress, port, timeout, protocol, master, cancellationTokenSource);
            }
        }

        #region device type specific
        /// <summary>
        /// Builds a Modbus TCP communication for one known device family and returns null for any
        /// type not listed. The unit id differs per family: 247 for SEM3 and Sentron3WL, 1 for
        /// Sentron3WL10 and Sentron3VA27, and the caller's modbusAddress for ATC6300, ATC6500 and
        /// Sentron3WA. Of these branches, only Sentron3WL takes the lock.
        /// </summary>
        public IDeviceLessTcpCommunication Create(IPAddress ipAddress, ushort port, int timeout, ComInterfaceEnum comInterface,
            EthernetProtocol protocol, CancellationTokenSource cancellationTokenSource, TypeId deviceType,int modbusAddress)
        {
            if (deviceType == TypeId.SEM3)
            {
                ModbusTcpTransport transport = ModbusFactory.CreateModbusTcpTransport(ipAddress, port, timeout);
                ModbusTcpMaster master = ModbusFactory.CreateTcpMaster(247, transport);
                return new SEM3DeviceLessTcpCommunication(ipAddress, port, timeout, EthernetProtocol.ModbusTcp, master, cancellationTokenSource);
            }
            if (deviceType == TypeId.Sentron3WL10 || deviceType == TypeId.Sentron3VA27)
            {
                var transport = ModbusFactory.CreateModbusTcpTransport(ipAddress, port, timeout);
                var master = ModbusFactory.CreateTcpMaster(1, transport);
                return new Sentron3WL10DeviceLessTcpCommunication(ipAddress, port, timeout, EthernetProtocol.ModbusTcp, master, cancellationTokenSource);
            }
            if (deviceType == TypeId.ATC6300)
            {
                var transport = ModbusFactory.CreateModbusTcpTransport(ipAddress, port, timeout);
                // The byte cast keeps only the low 8 bits of modbusAddress, so 300 becomes 44. The
                // uncast value is still handed to the communication object below.
                var master = ModbusFactory.CreateTcpMaster((byte)modbusAddress, transport);
                // ATC masters are wrapped in ATC6x00ModbusMaster with their family's address
                // container; ATC6300 and ATC6500 differ only in that container and in the
                // communication class.
                return new ATC6300DeviceLessTcpCommunication(ipAddress, port, timeout, EthernetProtocol.ModbusTcp,
                    new ATC6x00ModbusMaster(master, ATC6300DeviceAction.AddressContainer), cancellationTokenSource, modbusAddress);
            }
            if (deviceType == TypeId.ATC6500)
            {
                var transport = ModbusFactory.CreateModbusTcpTransport(ipAddress, port, timeout);
                var master = ModbusFactory.CreateTcpMaster((byte)modbusAddress, transport);
                return new ATC6500DeviceLessTcpCommunication(ipAddress, port, timeout, EthernetProtocol.ModbusTcp,
                    new ATC6x00ModbusMaster(master, ATC6500DeviceAction.AddressContainer), cancellationTokenSource,modbusAddress);
            }
            if (deviceType == TypeId.Sentron3WA)
            {
                var transport = ModbusFactory.CreateModbusTcpTransport(ipAddress, port, timeout);
                var master = ModbusFactory.CreateTcpMaster((byte)modbusAddress, transport);
                // Unlike the SEM3 and ATC branches, this one passes the caller's protocol. The
                // communication keeps its default Modbus address of 1 even though the master uses
                // modbusAddress.
                return new Sentron3WADeviceLessTcpCommunication(ipAddress, port, timeout, protocol, master, cancellationTokenSource);
            }
            if (deviceType == TypeId.Sentron3WL)
            {
                lock (m_Locker)
                {
                    var transport = ModbusFactory.CreateModbusTcpTransport(ipAddress, port, timeout);
                    var master = ModbusFactory.CreateTcpMaster(247, transport);
                    return new Sentron3WLDeviceLessTcpCommunication(ipAddress, port, timeout, protocol, master, cancellationTokenSource);
                }
            }
            return null;
        }
        #endregion device type specific

        #region PAC5x00
        /// <summary>
        /// Builds a Modbus TCP PAC5100 master with unit id 247. Its WriteCommand is an address made
        /// from a DeviceCommand with preselector 0x8602, and the resulting communication always
        /// reports ModbusTcp.
        /// </summary>
        public IDeviceLessTcpCommunication Create(IPAddress ipAddress, ushort port, int timeout, ComInterfaceEnum comInterface,
            CancellationTokenSource cancellationTokenSource)
        {
            lock (m_Locker)
            {
                var transport = ModbusFactory.CreateModbusTcpTransport(ipAddress, port, timeout);
                var requestCommand = new DeviceCommand { PreSelectorId = 0x8602 };
                PAC5100ModbusTcpMaster pac5200centerAndpac5100 = new PAC5100ModbusTcpMaster(247, transport) { WriteCommand = new Protocols.Address(requestCommand) };
                return new PAC5x00DeviceLessTcpCommunication(ipAddress, port, timeout, EthernetProtocol.ModbusTcp, pac5200centerAndpac5100, cancellationTokenSource);
            }
        }
        #endregion PAC5x00
        #endregion IDeviceLessTcpCommunicationFactory members
    }
}
