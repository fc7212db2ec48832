using System.Collections.Generic;
using System.IO.Ports;
using System.Net;
using Siemens.Automation.PMC.Protocols.Modbus.Serial;
using Siemens.Automation.PMC.Protocols.Modbus.Tcp;
using Siemens.Automation.PMC.Protocols.Seabus;
using Siemens.Automation.PMC.Protocols.Seabus.Serial;
using Siemens.Automation.PMC.Protocols.Seabus.Tcp;

namespace Siemens.Automation.PMC.Protocols.Modbus
{
    /// <summary>
    /// Creates transports and masters. Transports to the same end point or port share one dispatcher,
    /// which is disposed when its last transport is released.
    /// </summary>
    public static class ModbusFactory
    {
        private static readonly object m_Lock = new object();
        private static readonly Dictionary<string, IModbusTransportDispatcher> m_Dispatchers = new Dictionary<string, IModbusTransportDispatcher>();
        private static readonly Dictionary<IModbusTransport, IModbusTransportDispatcher> m_Transports = new Dictionary<IModbusTransport, IModbusTransportDispatcher>();

        public static ModbusTcpTransport CreateModbusTcpTransport(IPAddress ipAddress, int port, int timeout)
        {
            lock (m_Lock)
            {
                string key = "ModbusTcp:" + ipAddress + ":" + port;
                IModbusTransportDispatcher dispatcher;
                if (!m_Dispatchers.TryGetValue(key, out dispatcher))
                {
                    dispatcher = new ModbusTcpTransportDispatcher(new TcpClientAdapter(new IPEndPoint(ipAddress, port), key), timeout);
                    m_Dispatchers.Add(key, dispatcher);
                }
                var transport = new ModbusTcpTransport(dispatcher);
                dispatcher.AddTransport(transport);
                m_Transports.Add(transport, dispatcher);
                return transport;
            }
        }

        public static SeabusTcpTransport CreateSeabusTcpTransport(IPAddress ipAddress, int port, int timeout)
        {
            string key = "SeabusTcp:" + ipAddress + ":" + port;
            return Create(key, () => new SeabusTcpTransportDispatcher(new TcpClientAdapter(new IPEndPoint(ipAddress, port), key) { ComTimeout = timeout }), d => new SeabusTcpTransport(d));
        }

        /// <summary>
        /// Serial frames through a PAC4200 that passes them on to its RS485 port.
        /// </summary>
        public static ModbusSerialTransport CreateModbusPac4200GatewayTransport(IPAddress ipAddress, int port, int timeout)
        {
            string key = "ModbusGateway:" + ipAddress + ":" + port;
            return Create(key, () => new ModbusSerialTransportDispatcher(new TcpClientAdapter(new IPEndPoint(ipAddress, port), key) { ComTimeout = timeout }), d => new ModbusSerialTransport(d));
        }

        public static ModbusSerialTransport CreateModbusAsciiPac4200GatewayTransport(IPAddress ipAddress, int port, int timeout)
        {
            string key = "ModbusAsciiGateway:" + ipAddress + ":" + port;
            return Create(key, () => new ModbusSerialTransportDispatcher(new TcpClientAdapterAscii(new IPEndPoint(ipAddress, port), key) { ComTimeout = timeout }, true), d => new ModbusSerialTransport(d));
        }

        public static ModbusSerialTransport CreateModbusAsciiTransport(string portName, int baudRate, Parity parity, int dataBits, StopBits stopBits)
        {
            string key = "ModbusAscii:" + portName;
            return Create(key, () => new ModbusSerialTransportDispatcher(new SerialAsciiPortAdapter(new SerialPort(portName, baudRate, parity, dataBits, stopBits), key), true), d => new ModbusSerialTransport(d));
        }

        /// <summary>
        /// The infrared adapter on USB; it needs no port settings.
        /// </summary>
        public static ModbusSerialTransport CreateModbusRtuTransportViaUsb()
        {
            string key = "ModbusRtuUsb";
            return Create(key, () => new ModbusSerialTransportDispatcher(new UsbAdapter(key)), d => new ModbusSerialTransport(d));
        }

        public static SeabusRtuTransport CreateSeabusRtuTransport(string portName, int baudRate, Parity parity, int dataBits, StopBits stopBits)
        {
            string key = "SeabusRtu:" + portName;
            return Create(key, () => new SeabusSerialTransportDispatcher(new SerialPortAdapter(new SerialPort(portName, baudRate, parity, dataBits, stopBits), key)), d => new SeabusRtuTransport(d));
        }

        public static ModbusTcpMaster CreateTcpMaster(byte slaveId, IModbusTransport transport)
        {
            return new ModbusTcpMaster(slaveId, transport);
        }

        private static T Create<T>(string key, System.Func<IModbusTransportDispatcher> createDispatcher, System.Func<IModbusTransportDispatcher, T> createTransport) where T : IModbusTransport
        {
            lock (m_Lock)
            {
                IModbusTransportDispatcher dispatcher;
                if (!m_Dispatchers.TryGetValue(key, out dispatcher))
                {
                    dispatcher = createDispatcher();
                    m_Dispatchers.Add(key, dispatcher);
                }
                T transport = createTransport(dispatcher);
                dispatcher.AddTransport(transport);
                m_Transports.Add(transport, dispatcher);
                return transport;
            }
        }

        public static ModbusSerialTransport CreateModbusRtuTransport(string portName, int baudRate, Parity parity, int dataBits, StopBits stopBits)
        {
            lock (m_Lock)
            {
                string key = "ModbusRtu:" + portName;
                IModbusTransportDispatcher dispatcher;
                if (!m_Dispatchers.TryGetValue(key, out dispatcher))
                {
                    dispatcher = new ModbusSerialTransportDispatcher(new SerialPortAdapter(new SerialPort(portName, baudRate, parity, dataBits, stopBits), key));
                    m_Dispatchers.Add(key, dispatcher);
                }
                var transport = new ModbusSerialTransport(dispatcher);
                dispatcher.AddTransport(transport);
                m_Transports.Add(transport, dispatcher);
                return transport;
            }
        }

        public static ICommunicationMaster CreateSerialMaster(byte slaveId, IModbusTransport transport)
        {
            return new ModbusSerialMaster(slaveId, transport);
        }

        public static void ReleaseTcpTransport(ModbusTcpTransport transport)
        {
            Release(transport);
        }

        public static void ReleaseSerialTransport(ModbusSerialTransport transport)
        {
            Release(transport);
        }

        public static void ReleaseSeabusTcpTransport(SeabusTransport transport)
        {
            Release(transport);
        }

        public static void ReleaseSeabusRtuTransport(SeabusTransport transport)
        {
            Release(transport);
        }

        private static void Release(IModbusTransport transport)
        {
            lock (m_Lock)
            {
                IModbusTransportDispatcher dispatcher;
                if (!m_Transports.TryGetValue(transport, out dispatcher)) return;
                m_Transports.Remove(transport);
                dispatcher.RemoveTransport(transport);
                if (dispatcher.TransportCount > 0) return;
                foreach (var entry in m_Dispatchers)
                {
                    if (entry.Value == dispatcher)
                    {
                        m_Dispatchers.Remove(entry.Key);
                        break;
                    }
                }
                dispatcher.Dispose();
            }
        }

        /// <summary>
        /// Closes every connection still open, on program exit.
        /// </summary>
        public static void Shutdown()
        {
            lock (m_Lock)
            {
                foreach (IModbusTransportDispatcher dispatcher in m_Dispatchers.Values)
                {
                    dispatcher.Dispose();
                }
                m_Dispatchers.Clear();
                m_Transports.Clear();
            }
        }
    }
}
