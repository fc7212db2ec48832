using System.Collections.Generic;
using System.IO.Ports;
using System.Net;
using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.Serial;
using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.Tcp;
using Siemens.Automation.PMC.Base.Driver.Protocols.Seabus.Serial;
using Siemens.Automation.PMC.Base.Driver.Protocols.Seabus.Tcp;

namespace Siemens.Automation.PMC.Base.Driver.Protocols.Modbus
{
    /// <summary>
    /// Creates the transports. All transports to one network (IP end point or COM port) share one
    /// dispatcher; the dispatcher and its network are closed when the last transport is released.
    /// </summary>
    public static class ModbusFactory
    {
        private static readonly object factoryLock = new object();

        private static readonly Dictionary<string, IModbusTransportDispatcher> dispatchers = new Dictionary<string, IModbusTransportDispatcher>();

        public static ModbusTcpTransport CreateModbusTcpTransport(IPAddress address, int port)
        {
            lock (factoryLock)
            {
                string key = "ModbusTcp:" + address + ":" + port;
                IModbusTransportDispatcher dispatcher;
                if (!dispatchers.TryGetValue(key, out dispatcher))
                {
                    dispatcher = new ModbusTcpTransportDispatcher(new TcpClientAdapter(new IPEndPoint(address, port), key));
                    dispatchers.Add(key, dispatcher);
                }
                ModbusTcpTransport transport = new ModbusTcpTransport(dispatcher);
                dispatcher.AddTransport(transport);
                return transport;
            }
        }

        /// <summary>
        /// A PAC4200 forwards Modbus TCP frames to the devices on its RS485 side; the unit id selects the device.
        /// </summary>
        public static ModbusTcpTransport CreateModbusPac4200GatewayTransport(IPAddress address, int port)
        {
            return CreateModbusTcpTransport(address, port);
        }

        public static ModbusSerialTransport CreateModbusRtuTransport(string portName, int baudRate, Parity parity, int dataBits, StopBits stopBits)
        {
            lock (factoryLock)
            {
                string key = "Serial:" + portName;
                IModbusTransportDispatcher dispatcher;
                if (!dispatchers.TryGetValue(key, out dispatcher))
                {
                    dispatcher = new ModbusSerialTransportDispatcher(new SerialPortAdapter(new SerialPort(portName, baudRate, parity, dataBits, stopBits), key));
                    dispatchers.Add(key, dispatcher);
                }
                ModbusSerialTransport transport = new ModbusSerialTransport(dispatcher);
                dispatcher.AddTransport(transport);
                return transport;
            }
        }

        public static ModbusSerialMaster CreateSerialMaster(byte slaveId, ModbusSerialTransport transport)
        {
            return new ModbusSerialMaster(slaveId, transport);
        }

        internal static void ReleaseTcpTransport(ModbusTcpTransport transport)
        {
            Release(transport, transport.Dispatcher);
        }

        internal static void ReleaseSerialTransport(ModbusSerialTransport transport)
        {
            Release(transport, transport.Dispatcher);
        }

        internal static void ReleaseSeabusTcpTransport(SeabusTcpTransport transport)
        {
            Release(transport, transport.Dispatcher);
        }

        internal static void ReleaseSeabusRtuTransport(SeabusRtuTransport transport)
        {
            Release(transport, transport.Dispatcher);
        }

        private static void Release(IModbusTransport transport, IModbusTransportDispatcher dispatcher)
        {
            lock (factoryLock)
            {
                dispatcher.RemoveTransport(transport);
                if (dispatcher.TransportCount == 0)
                {
                    foreach (KeyValuePair<string, IModbusTransportDispatcher> entry in dispatchers)
                    {
                        if (entry.Value == dispatcher)
                        {
                            dispatchers.Remove(entry.Key);
                            break;
                        }
                    }
                    dispatcher.Dispose();
                }
            }
        }
    }
}
