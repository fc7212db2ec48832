/*
 * Turns port parameters into a Modbus transport from ModbusFactory, choosing the builder first by
 * communication type and then by protocol. Serial settings become RTU, Seabus or ASCII serial
 * transports. TCP settings go through a gateway device and are built only for the PAC4200 and UMG
 * gateway types. The timeout pair is split by protocol: Item1 serves the RTU, Seabus and gateway
 * Modbus or serial cases, and Item2 serves the ASCII cases. Missing parameters or another gateway
 * type give null, while an unhandled communication or protocol type throws.
 */
using System;
using Siemens.Automation.PMC.Business.Devices;

namespace Siemens.Automation.PMC.Controls.DeviceSearch.Serial
{
    public class SerialTransportFactory: ISerialTransportFactory
    {
        /// <summary>
        /// Dispatches on CommunicationType. gatewayDevice is used only on the TCP branch, where
        /// leaving it at its default of null makes the result null.
        /// </summary>
        public Siemens.Automation.PMC.Protocols.Modbus.IModbusTransport Create(PortParameters portParameters, Siemens.Automation.PMC.Business.IProjectItemHandle gatewayDevice = null)
        {
            switch (portParameters.CommunicationType)
            {
                case CommunicationType.Serial:
                    return Create(portParameters.SerialPortParameters, portParameters.TimeOut);
                case CommunicationType.Tcp:
                    return Create(portParameters.TcpParameters, gatewayDevice, portParameters.TimeOut);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
        
        /// <summary>
        /// Builds a serial transport for callers holding bare SerialPortParameters and a timeout
        /// pair, without a PortParameters wrapper.
        /// </summary>
        public Siemens.Automation.PMC.Protocols.Modbus.IModbusTransport CreateSerial(SerialPortParameters portParameters, Tuple<int, int> timeout)
        {
            return Create(portParameters, timeout);
        }
        
        /// <summary>
        /// Null settings return null. The timeout must not be null, because one of its items
        /// becomes the transport's write timeout.
        /// </summary>
        private Siemens.Automation.PMC.Protocols.Modbus.IModbusTransport Create(SerialPortParameters portParameters, Tuple<int, int> timeout)
        {
            if (portParameters == null)
            {
                return null;
            }

            switch (portParameters.SerialProtocolType)
            {
                case SerialProtocolType.ModbusRTU:
                    // The infrared port type uses the USB RTU transport, which takes no port name,
                    // baud rate or format, so only the write timeout is applied.
                    if (portParameters.PcInterfacePortData.CommPortType == CommPortType.Cx01InfraRed)
                    {
                        var transport = Protocols.Modbus.ModbusFactory.CreateModbusRtuTransportViaUsb();
                        transport.Network.WriteTimeout = timeout.Item1;
                        return transport;
                    }
                    else
                    {
                        var transport = Protocols.Modbus.ModbusFactory.CreateModbusRtuTransport(
                        portParameters.PcInterfacePortData.Name,
                        portParameters.BaudRate.ToValue(),
                        portParameters.Format.Parity,
                        portParameters.Format.DataBits,
                        portParameters.Format.StopBits);
                        // Serial RTU, like Seabus below, takes the first timeout item.
                        transport.Network.WriteTimeout = timeout.Item1;
                        return transport;
                    }
                    
                case SerialProtocolType.SeabusSerial:
                {
                    var seabusRtuTransport = Protocols.Modbus.ModbusFactory.CreateSeabusRtuTransport(
                        portParameters.PcInterfacePortData.Name,
                        portParameters.BaudRate.ToValue(),
                        portParameters.Format.Parity,
                        portParameters.Format.DataBits,
                        portParameters.Format.StopBits);
                    seabusRtuTransport.Network.WriteTimeout = timeout.Item1;
                    return seabusRtuTransport;
                }
                case SerialProtocolType.ModbusAscii:
                {
                    var transport = Protocols.Modbus.ModbusFactory.CreateModbusAsciiTransport(
                        portParameters.PcInterfacePortData.Name,
                        portParameters.BaudRate.ToValue(),
                        portParameters.Format.Parity,
                        portParameters.Format.DataBits,
                        portParameters.Format.StopBits);
                    // ASCII framing takes the second timeout item, unlike the RTU and Seabus
                    // branches.
                    transport.Network.WriteTimeout = timeout.Item2;
                        return transport;
                }
                default:
                {
                    throw new ArgumentOutOfRangeException("Invalid discover protocol type");
                }
            }
        }
        
        /// <summary>
        /// Both the settings and a gateway device are required. Any gateway type other than PAC4200
        /// or UMG returns null instead of throwing.
        /// </summary>
        private Siemens.Automation.PMC.Protocols.Modbus.IModbusTransport Create(TcpParameters portParameters, Siemens.Automation.PMC.Business.IProjectItemHandle gatewayDevice, Tuple<int, int> timeoutMillisecs)
        {
            if (portParameters == null || gatewayDevice == null)
            {
                return null;
            }

            if (gatewayDevice.TypeId == Siemens.Automation.PMC.Business.TypeId.PAC4200)
            {
                return CreateTransportOverPac4200(portParameters, timeoutMillisecs);
            }
            else if (gatewayDevice.TypeId == Siemens.Automation.PMC.Business.TypeId.UMG)
            {
                return CreateTransportOverUmg(portParameters, timeoutMillisecs);
            }

            return null;
        }

        /// <summary>
        /// A UMG gateway always gets a plain Modbus TCP transport. Only the timeout depends on the
        /// protocol, through GetTimeout.
        /// </summary>
        private  Siemens.Automation.PMC.Protocols.Modbus.IModbusTransport CreateTransportOverUmg(TcpParameters tcpParameters, Tuple<int, int> timeoutMillisecs)
        {
            return Protocols.Modbus.ModbusFactory.CreateModbusTcpTransport(tcpParameters.Address, tcpParameters.Port,
                GetTimeout(tcpParameters.Protocol, timeoutMillisecs));
        }

        /// <summary>
        /// For a PAC4200 the protocol picks the transport: gateway serial and both ASCII variants
        /// get PAC4200-specific transports, and gateway Modbus gets plain TCP. Any other protocol
        /// throws, unlike the UMG path.
        /// </summary>
        private static Siemens.Automation.PMC.Protocols.Modbus.IModbusTransport CreateTransportOverPac4200(TcpParameters portParameters, Tuple<int, int> timeoutMillisecs)
        {
            switch (portParameters.Protocol)
            {
                case SerialProtocolType.GatewaySerial:
                    return Protocols.Modbus.ModbusFactory.CreateModbusPac4200GatewayTransport(portParameters.Address, portParameters.Port, timeoutMillisecs.Item1);
                case SerialProtocolType.ModbusAscii:
                case SerialProtocolType.ModbusAsciiModem:
                    return Protocols.Modbus.ModbusFactory.CreateModbusAsciiPac4200GatewayTransport(portParameters.Address, portParameters.Port, timeoutMillisecs.Item2);
                case SerialProtocolType.GatewayModbus:
                    return Protocols.Modbus.ModbusFactory.CreateModbusTcpTransport(portParameters.Address, portParameters.Port, timeoutMillisecs.Item1);
                default:
                    throw new ArgumentOutOfRangeException("Protocol not used yet");
            }
        }
        
        /// <summary>
        /// Maps a protocol to one item of the timeout pair; for example, ModbusRTU gives Item1 and
        /// ModbusAsciiModem gives Item2.
        /// </summary>
        private int GetTimeout(SerialProtocolType serialProtocolType, Tuple<int, int> timeoutMillisecs)
        {
            switch (serialProtocolType)
            {
                case SerialProtocolType.GatewaySerial:
                case SerialProtocolType.SeabusSerial:
                case SerialProtocolType.ModbusRTU:
                case SerialProtocolType.GatewayModbus:
                    return timeoutMillisecs.Item1;
                case SerialProtocolType.ModbusAscii:
                case SerialProtocolType.ModbusAsciiModem:
                    return timeoutMillisecs.Item2;
            }

            // Any protocol not listed above falls back to Item2, so this mapping never throws.
            return timeoutMillisecs.Item2;
        }
    }
}
