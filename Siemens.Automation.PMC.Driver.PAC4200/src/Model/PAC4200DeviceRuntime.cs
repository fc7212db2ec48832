/*
 * Holds the Modbus master, transport and connection wrapper for one PAC4200 device and builds them
 * from a device configuration. CreatePAC4200DeviceRuntime picks transport and master from the
 * communication type and protocol, while ReInitializeFromConfig disposes the current transport and
 * rebuilds transport, master and request processor in place. The request processor is otherwise
 * built lazily from the current master, and Dispose releases only the transport. Unsupported
 * combinations end in an exception, except an unknown communication type in the factory, which
 * yields a runtime with null master and transport.
 */
#region References

using System;
using System.Reflection;

using log4net;

using Siemens.Automation.PMC.Base.Datatypes.Drivers;
using Siemens.Automation.PMC.Base.Driver;
using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus;
using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.Serial;
using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.Tcp;
using Siemens.Automation.PMC.Base.InterfacesPure;
using Siemens.Automation.PMC.Base.Properties;
using Siemens.Automation.PMC.Driver.PAC4200.Actions.CustomModbusFunctions;

#endregion

namespace Siemens.Automation.PMC.Driver.PAC4200.Model
{
    public class PAC4200DeviceRuntime : DeviceRuntime
    {
        public static readonly ILog logger =
            LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private IModbusMaster master;
        private IModbusTransport transport;
        private ConnectionStub connection;
        private PAC4200ModbusRequestProcessor modbusRequestProcessor;

        /// <summary>
        /// Created on first access from the current master; if master is null the processor is
        /// built around null too.
        /// </summary>
        public PAC4200ModbusRequestProcessor ModbusRequestProcessor
        {
            get
            {
                if (modbusRequestProcessor == null)
                {
                    modbusRequestProcessor = new PAC4200ModbusRequestProcessor(master);
                }
                return modbusRequestProcessor;
            }
        }

        #region c'tors
        /// <summary>
        /// The connection is wrapped in a ConnectionStub; the factory passes the transport's
        /// network as this argument.
        /// </summary>
        public PAC4200DeviceRuntime(IModbusMaster pmaster, IModbusTransport transport, IConnectable connection)
        {
            master = pmaster;
            this.transport = transport;
            this.connection = new ConnectionStub(connection);
        }

        /// <summary>
        /// Ethernet supports only Modbus TCP; serial supports only Modbus RTU, either directly on a
        /// COM port or through a serial gateway reached by IP address and port.
        /// </summary>
        public static IDeviceRuntime CreatePAC4200DeviceRuntime(IDeviceConfig deviceConfig)
        {
            IModbusTransport transport = null;
            IModbusMaster master = null;
            IDeviceRuntime deviceRuntime = null;

            switch (deviceConfig.GetCommunicationType())
            {
                case CommunicationType.Tcp:
                    EthernetInterface eIf = deviceConfig.GetEthernetInterface();
                    switch (eIf.Protocol)
                    {
                        case EthernetProtocol.ModbusTcp:
                            // TCP masters use slave id 247 here.
                            byte slaveId = 247;
                            transport = Base.Driver.Protocols.Modbus.ModbusFactory.CreateModbusTcpTransport(eIf.IPAddress, eIf.Port);
                            master = new PAC4200ModbusTcpMaster(slaveId, (ModbusTcpTransport)transport);
                            deviceRuntime = new PAC4200DeviceRuntime(master, transport, transport.Network);
                            return deviceRuntime;
                        default:
                            break;
                    }
                    // Any other Ethernet protocol breaks out to the throw after the switch.
                    break;
                case CommunicationType.Serial:
                    RS485Interface rsIf = deviceConfig.GetRS485Interface();
                    switch (rsIf.Protocol)
                    {
                        case SerialProtocolType.ModbusRTU:
                            // No COM port means the device is reached through a gateway by IP
                            // address and port.
                            if (rsIf.ComPort == null)
                            {
                                transport = Base.Driver.Protocols.Modbus.ModbusFactory.CreateModbusPac4200GatewayTransport(rsIf.IPAddressSerialGateway, rsIf.PortSerialGateway);
                                // The configured address is cast to byte, so only its low 8 bits
                                // are used as slave id.
                                master = new PAC4200ModbusSerialMaster((byte)rsIf.Address, (ModbusSerialTransport)transport);
                                deviceRuntime = new PAC4200DeviceRuntime(master, transport, transport.Network);
                            }
                            else
                            {
                                transport = Base.Driver.Protocols.Modbus.ModbusFactory.CreateModbusRtuTransport(rsIf.ComPort, rsIf.BaudRate, rsIf.Parity, rsIf.DataBits, rsIf.StopBits);
                                master = new PAC4200ModbusSerialMaster((byte)rsIf.Address, (ModbusSerialTransport)transport);
                                deviceRuntime = new PAC4200DeviceRuntime(master, transport, transport.Network);
                            }
                            return deviceRuntime;
                        default:
                            throw new InvalidOperationException();
                    }
                default:
                    // Unknown communication types get a runtime built on null master and transport
                    // instead of an exception.
                    return new PAC4200DeviceRuntime(null, null, null);
            }
            throw new InvalidOperationException();

        }

        public static void ReleasePAC4200DeviceRuntime(IDeviceRuntime deviceRuntime)
        {
            // Releasing is plain disposal, which frees the transport.
            deviceRuntime.Dispose();
        }
        #endregion
        public override IModbusMaster Master
        {
            get { return master; }
        }

        public override Base.Datatypes.Drivers.IConnectable Connection
        {
            get { return connection; }
        }

        /// <summary>
        /// The old transport is disposed before the new one is built; unsupported protocols throw
        /// NotImplementedException and unknown types InvalidOperationException. The connection
        /// keeps the stub made in the constructor.
        /// </summary>
        public override void ReInitializeFromConfig(IDeviceConfig deviceConfig)
        {
            if (deviceConfig == null)
                throw new ArgumentNullException("deviceConfig");

            if (transport != null)
                transport.Dispose();

            switch (deviceConfig.GetCommunicationType())
            {
                case CommunicationType.Tcp:
                    EthernetInterface eIf = deviceConfig.GetEthernetInterface();
                    switch (eIf.Protocol)
                    {
                        case EthernetProtocol.ModbusTcp:
                            byte slaveId = 247;
                            transport = Base.Driver.Protocols.Modbus.ModbusFactory.CreateModbusTcpTransport(eIf.IPAddress, eIf.Port);
                            master = new PAC4200ModbusTcpMaster(slaveId, (ModbusTcpTransport)transport);
                            // The processor is rebuilt eagerly so it does not keep the previous
                            // master.
                            modbusRequestProcessor = new PAC4200ModbusRequestProcessor(master);
                            break;
                        default:
                            throw new NotImplementedException();
                    }
                    break;

                case CommunicationType.Serial:
                    RS485Interface rsIf = deviceConfig.GetRS485Interface();
                    switch (rsIf.Protocol)
                    {
                        case SerialProtocolType.ModbusRTU:
                            if (rsIf.ComPort == null)
                            {
                                transport = Base.Driver.Protocols.Modbus.ModbusFactory.CreateModbusPac4200GatewayTransport(rsIf.IPAddressSerialGateway, rsIf.PortSerialGateway);
                                master = new PAC4200ModbusSerialMaster((byte)rsIf.Address, transport);
                                modbusRequestProcessor = new PAC4200ModbusRequestProcessor(master);
                            }
                            else
                            {
                                transport = Base.Driver.Protocols.Modbus.ModbusFactory.CreateModbusRtuTransport(rsIf.ComPort, rsIf.BaudRate, rsIf.Parity, rsIf.DataBits, rsIf.StopBits);
                                master = new PAC4200ModbusSerialMaster((byte)rsIf.Address, transport);
                                modbusRequestProcessor = new PAC4200ModbusRequestProcessor(master);
                            }
                            break;
                        default:
                            throw new NotImplementedException();
                    }
                    break;

                default:
                    throw new InvalidOperationException();
            }
        }

        public override bool CommConfigChanged(IDeviceConfig newConfig)
        {
            // Reports a change whatever newConfig holds.
            return true;
        }

        #region IDisposable Members

        /// <summary>
        /// Guards against disposing the transport twice.
        /// </summary>
        private bool disposed = false;

        protected override void Dispose(bool disposing)
        {
            // The base class is disposed first, on every call, before this class's guard is
            // checked.
            base.Dispose(disposing);

            if (!disposed)
            {
                // If disposing equals true, dispose all managed 
                // and unmanaged resources.
                if (disposing)
                {
                    // Dispose managed resources.
                    if (transport != null)
                    {
                        transport.Dispose();
                    }

                    // Note disposing has been done.
                    transport = null;
                }
                // Set even when disposing is false, in which case the transport is left alone.
                disposed = true;
            }
        }
        #endregion
    }
}
