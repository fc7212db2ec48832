/*
 * Scans IP address and port pairs on a background task, probing up to five pairs at a time for
 * supported devices. For each pair, a fixed chain of protocol probes tries to open a device-less
 * communication and read a device type. The first probe that yields a type ends the chain. If that
 * type was requested, and an order and serial number can be read, DeviceFound is raised with the
 * device's network settings. NextParameter reports each probed pair. Finished is raised when the
 * scan ends, whether by completion, cancellation or a logged error.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Protocols.Modbus.Tcp;
using Siemens.Automation.PMC.UdcClient.Clients;
using Siemens.Automation.PMC.UdcClient.Contexts;
using Siemens.Automation.PMC.UdcClient.Models.Responses;
using Siemens.Automation.PMC.UdcClient.Models.Responses.JsonToResponse;
using Siemens.Automation.PMC.UdcClient.Queries;
using Siemens.Automation.PMC.UdcClient.UriProviding;
using Siemens.Automation.PMC.Utils.Network;
using IClient = Siemens.Automation.PMC.UdcClient.Clients.IClient;

namespace Siemens.Automation.PMC.Controls.DeviceSearch.TcpSubnet
{
    internal class TcpSearchDiscoverProtocol
    {
        /// <summary>
        /// DeviceFound and NextParameter are raised on worker threads. Several handlers may
        /// therefore run at the same time.
        /// </summary>
        public event EventHandler<TcpSubnetDeviceFoundEventArgs> DeviceFound;
        public event EventHandler<TcpSubnetSearchNextParameter> NextParameter;
        public event EventHandler<EventArgs> Finished;

        /// <summary>
        /// This source is replaced on every call to Discover. It is shared by the parallel loop,
        /// every communication created by the factory and the event guards. Discover must run
        /// before Cancel.
        /// </summary>
        private CancellationTokenSource m_CancellationTokenSource;
        private readonly IDeviceLessTcpCommunicationFactory m_DeviceLessTcpCommunicationFactory;

        public TcpSearchDiscoverProtocol(IDeviceLessTcpCommunicationFactory deviceLessTcpCommunicationFactory)
        {
            m_DeviceLessTcpCommunicationFactory = deviceLessTcpCommunicationFactory;
        }

        /// <summary>
        /// Returns as soon as DiscoverRange is queued. The argument tuple must match the cast in
        /// DiscoverRange. The modbusAddress argument reaches only the ATC6300 and ATC6500 probes.
        /// </summary>
        internal void Discover(IpAddressRange ipAddressRange, PortRange portRange, int timeout, HashSet<TypeId> devicesToFind, int modbusAddress = 1)
        {
            m_CancellationTokenSource = new CancellationTokenSource();
            Task.Factory.StartNew(DiscoverRange,
                                  Tuple.Create(new IpAddressAndPortRangeCombinator(ipAddressRange, portRange), timeout, devicesToFind, modbusAddress));
        }

        /// <summary>
        /// After cancellation, Parallel.ForEach starts no new pairs and DeviceFound and
        /// NextParameter are suppressed. Finished is still raised.
        /// </summary>
        internal void Cancel()
        {
            m_CancellationTokenSource.Cancel();
        }

        private void DiscoverRange(object parameterObject)
        {
            var parameters = parameterObject as Tuple<IpAddressAndPortRangeCombinator, int, HashSet<TypeId>, int>;
            if (parameters == null)
            {
                // This return happens before the try block, so a failed cast ends the scan without
                // raising Finished.
                return;
            }
            var combinator = parameters.Item1;
            // The token lets Parallel.ForEach stop scheduling pairs once Cancel is called.
            ParallelOptions opt = new ParallelOptions { CancellationToken = m_CancellationTokenSource.Token, MaxDegreeOfParallelism = 5 };

            try
            {
                // The check sits inside the try block so that an early cancel still reaches the
                // finally block and raises Finished.
                if (m_CancellationTokenSource.IsCancellationRequested)
                {
                    return;
                }
                // The connection timeout is set through a static call on TcpClientAdapter before
                // any probe starts.
                TcpClientAdapter.SetConnectionTimeout(parameters.Item2);
                Parallel.ForEach(combinator.Enumerate(), opt,
                                    x =>
                                    {
                                        DiscoverOneAddress(x, parameters.Item2, parameters.Item3, parameters.Item4);
                                        });
            }
            catch (OperationCanceledException)
            {
                // Parallel.ForEach throws this exception when the token is cancelled. The scan
                // ends quietly, and the finally block still runs.
                return;
            }
            catch (AggregateException ae)
            {
                // Exceptions thrown inside probes arrive wrapped in an AggregateException. Every
                // inner exception is logged, joined by newlines.
                s_Logger.ErrorFormat("Errors during TcpSubnetSearch: {0},\n InnerException: {1},\n InnerExceptions: {2}",
                    ae, ae.InnerException, string.Join("\n", ae.InnerExceptions));

            }
            catch (ObjectDisposedException e)
            {
                s_Logger.ErrorFormat("Errors during TcpSubnetSearch: {0},\n InnerException: {1}",
                    e, e.InnerException);
            }
            finally
            {
                // This runs on every exit from the try block: it resets the static timeout to 0
                // and raises Finished.
                TcpClientAdapter.SetConnectionTimeout(0);
                FireFinished();
            }

        }

        private void DiscoverOneAddress(Tuple<IPAddress, ushort> addressAndPort, int timeout, HashSet<TypeId> devicesToFind, int modbusAddress)
        {
            // Pool threads are reused, so a name is set only on a thread that has none yet.
            if (String.IsNullOrEmpty(Thread.CurrentThread.Name))
                Thread.CurrentThread.Name = "Subnet search";
            TypeId deviceType;
            // The using block disposes the communication on every path, including after
            // DeviceFound. A null result is allowed.
            using (var deviceLessTcpCommunication = TryCommunicateWithDevice(addressAndPort.Item1, addressAndPort.Item2, timeout, devicesToFind, out deviceType, modbusAddress))
            {
                // Raised for every pair once the probes finish, whether or not a device answered.
                FireNextParameter(addressAndPort.Item1, addressAndPort.Item2);
                // A probe may identify a type that was not requested. Because the chain stops at
                // the first identified type, such a device is skipped.
                if (deviceLessTcpCommunication == null || !devicesToFind.Contains(deviceType))
                {
                   return;
                }
               var deviceInformation = deviceLessTcpCommunication.ReadOrderNumberAndSerial(deviceType);
               // A device whose order and serial number read back empty is not reported.
               if (deviceInformation.IsEmpty)
               {
                   return;
               }
                // Netmask, gateway and MAC come from the device's active TCP parameters. The
                // protocol and Modbus address come from the communication that succeeded.
                var tcpParameters= deviceLessTcpCommunication.ReadActiveTcpParameters(deviceType);
                FireDeviceFound(deviceType, addressAndPort.Item1, deviceInformation.OrderNumber, deviceInformation.SerialNumber,
                            deviceLessTcpCommunication.Protocol, addressAndPort.Item2, tcpParameters.Netmask, tcpParameters.GatewayAddress, tcpParameters.MacAddress, deviceLessTcpCommunication.ModbusAddress);
            }
        }

        /// <summary>
        /// Runs the probes in a fixed order. Each probe runs only when a relevant type was
        /// requested, and the first non-null communication is returned to the caller, who owns it.
        /// For PAC1200 and UDC the type is assigned before the probe, because those probes do not
        /// read one.
        /// </summary>
        private IDeviceLessTcpCommunication TryCommunicateWithDevice(IPAddress ipAddress, ushort port, int timeout, HashSet<TypeId> devicesToFind, out TypeId deviceType, int modbusAddress)
        {
            deviceType = TypeId.Empty;
            IDeviceLessTcpCommunication deviceLessTcpCommunication;
            // The generic Modbus TCP probe runs only if the set holds a type outside these eight.
            // For {SEM3}, Except is empty and the probe is skipped. For {PAC3200}, it runs first,
            // and the Seabus TCP probe follows below.
            if (devicesToFind.Except(new[] { TypeId.PAC1200, TypeId.PAC5100, TypeId.PAC5200, TypeId.SEM3, TypeId.ATC6300, TypeId.UDC, TypeId.Sentron3WL, TypeId.Sentron3WA }).Any())
            {
                deviceLessTcpCommunication = TryProtocol(ipAddress, port, timeout, EthernetProtocol.ModbusTcp, out deviceType);
                if (deviceLessTcpCommunication != null)
                {
                    return deviceLessTcpCommunication;
                }
            }
           
            if (devicesToFind.Contains(TypeId.Sentron3WL))
            {
                deviceLessTcpCommunication = TryProtocolSentron3WL(ipAddress, port, timeout, EthernetProtocol.ModbusTcp, out deviceType);
                if (deviceLessTcpCommunication != null)
                {
                    return deviceLessTcpCommunication;
                }
            }
            if (devicesToFind.Contains(TypeId.Sentron3WA))
            {
                deviceLessTcpCommunication = TryProtocolSentron3WA(ipAddress, port, timeout, EthernetProtocol.ModbusTcp, out deviceType);
                if (deviceLessTcpCommunication != null)
                {
                    return deviceLessTcpCommunication;
                }
            }
            // PAC3200 is tried over Seabus TCP through the same generic TryProtocol.
            if (devicesToFind.Contains(TypeId.PAC3200))
            {
                deviceLessTcpCommunication = TryProtocol(ipAddress, port, timeout, EthernetProtocol.SeabusTcp, out deviceType);
                if (deviceLessTcpCommunication != null)
                {
                    return deviceLessTcpCommunication;
                }
            }
            // One probe covers both PAC5100 and PAC5200.
            if (devicesToFind.Contains(TypeId.PAC5100) || devicesToFind.Contains(TypeId.PAC5200))
            {
                deviceLessTcpCommunication = TryProtocolPac5x00(ipAddress, port, timeout, out deviceType);
                if (deviceLessTcpCommunication != null)
                {
                    return deviceLessTcpCommunication;
                }
            }
            if (devicesToFind.Contains(TypeId.SEM3))
            {
                deviceLessTcpCommunication = TryProtocolSEM3(ipAddress, port, timeout, out deviceType);
                if (deviceLessTcpCommunication != null)
                {
                    return deviceLessTcpCommunication;
                }
            }
            if (devicesToFind.Contains(TypeId.ATC6300))
            {
                deviceLessTcpCommunication = TryProtocolATC6300(ipAddress, port, timeout, out deviceType, modbusAddress);
                if (deviceLessTcpCommunication != null)
                {
                    return deviceLessTcpCommunication;
                }
            }
            if (devicesToFind.Contains(TypeId.ATC6500))
            {
                deviceLessTcpCommunication = TryProtocolATC6500(ipAddress, port, timeout, out deviceType, modbusAddress);
                if (deviceLessTcpCommunication != null)
                {
                    return deviceLessTcpCommunication;
                }
            }
            if (devicesToFind.Contains(TypeId.PAC1200))
            {
                // If this probe fails, deviceType keeps PAC1200, but the caller ignores it because
                // it checks for null first.
                deviceType = TypeId.PAC1200;
                deviceLessTcpCommunication = TryProtocolPac1200(ipAddress, port, timeout);
                if (deviceLessTcpCommunication != null)
                {
                    return deviceLessTcpCommunication;
                }
            }
            // One probe covers both types, created with the Sentron3WL10 type id and Modbus
            // address 1.
            if (devicesToFind.Contains(TypeId.Sentron3WL10) || devicesToFind.Contains(TypeId.Sentron3VA27))
            {
                deviceLessTcpCommunication = TryProtocol3WL10(ipAddress, port, timeout, out deviceType);
                if (deviceLessTcpCommunication != null)
                {
                    return deviceLessTcpCommunication;
                }
            }
            if (devicesToFind.Contains(TypeId.UDC))
            {
                deviceType = TypeId.UDC;
                deviceLessTcpCommunication = TryProtocolUDC(ipAddress, port, timeout);
                if (deviceLessTcpCommunication != null)
                {
                    return deviceLessTcpCommunication;
                }
            }
            // After a null return, deviceType holds whatever the last probe assigned, or Empty if
            // no probe ran.
            return null;
        }

        /// <summary>
        /// All Try probes share this pattern. Each creates a communication, reads the
        /// identification string and parses it into a TypeId. A non-empty type hands the open
        /// communication to the caller; otherwise the probe disposes it here.
        /// </summary>
        private IDeviceLessTcpCommunication TryProtocol3WL10(IPAddress ipAddress, ushort port, int timeout, out TypeId deviceType)
        {
            var deviceLessTcpCommunication = m_DeviceLessTcpCommunicationFactory.Create(ipAddress, port, timeout,
                ComInterfaceEnum.Ethernet, EthernetProtocol.ModbusTcp, m_CancellationTokenSource, TypeId.Sentron3WL10, 1);
            deviceType = TypeId.FromString(deviceLessTcpCommunication.ReadDeviceIdentification());
            if (!deviceType.IsEmpty())
            {
                return deviceLessTcpCommunication;
            }
            deviceLessTcpCommunication.Dispose();
            return null;
        }

        private IDeviceLessTcpCommunication TryProtocolSEM3(IPAddress ipAddress, ushort port, int timeout,
                                                            out TypeId deviceType)
        {
            // This probe uses a fixed Modbus address of 1.
            var deviceLessTcpCommunication = m_DeviceLessTcpCommunicationFactory.Create(ipAddress, port, timeout,
                ComInterfaceEnum.Ethernet, EthernetProtocol.ModbusTcp, m_CancellationTokenSource, TypeId.SEM3, 1);
            deviceType = TypeId.FromString(deviceLessTcpCommunication.ReadDeviceIdentification());
            if (!deviceType.IsEmpty())
            {
                return deviceLessTcpCommunication;
            }
            deviceLessTcpCommunication.Dispose();
            return null;
        }

        private IDeviceLessTcpCommunication TryProtocolATC6300(IPAddress ipAddress, ushort port, int timeout,
                                                               out TypeId deviceType, int modbusAddress)
        {
            // This probe and the ATC6500 probe pass the caller's modbusAddress instead of a fixed
            // 1.
            var deviceLessTcpCommunication = m_DeviceLessTcpCommunicationFactory.Create(ipAddress, port, timeout,
                ComInterfaceEnum.Ethernet, EthernetProtocol.ModbusTcp, m_CancellationTokenSource, TypeId.ATC6300, modbusAddress);
            deviceType = TypeId.FromString(deviceLessTcpCommunication.ReadDeviceIdentification());
            if (!deviceType.IsEmpty())
            {
                return deviceLessTcpCommunication;
            }
            deviceLessTcpCommunication.Dispose();
            return null;
        }

        private IDeviceLessTcpCommunication TryProtocolATC6500(IPAddress ipAddress, ushort port, int timeout,
                                                               out TypeId deviceType, int modbusAddress)
        {
            var deviceLessTcpCommunication = m_DeviceLessTcpCommunicationFactory.Create(ipAddress, port, timeout,
                ComInterfaceEnum.Ethernet, EthernetProtocol.ModbusTcp, m_CancellationTokenSource, TypeId.ATC6500, modbusAddress);
            deviceType = TypeId.FromString(deviceLessTcpCommunication.ReadDeviceIdentification());
            if (!deviceType.IsEmpty())
            {
                return deviceLessTcpCommunication;
            }
            deviceLessTcpCommunication.Dispose();
            return null;
        }
        private IDeviceLessTcpCommunication TryProtocolPac5x00(IPAddress ipAddress, ushort port, int timeout,
                                                               out TypeId deviceType)
        {
            // This factory overload receives neither a protocol nor a type id.
            var deviceLessTcpCommunication = m_DeviceLessTcpCommunicationFactory.Create(ipAddress, port, timeout,
                ComInterfaceEnum.Ethernet, m_CancellationTokenSource);
            deviceType = TypeId.FromString(deviceLessTcpCommunication.ReadDeviceIdentification());
            if (!deviceType.IsEmpty())
            {
                return deviceLessTcpCommunication;
            }
            deviceLessTcpCommunication.Dispose();
            return null;
        }

        private IDeviceLessTcpCommunication TryProtocol(IPAddress ipAddress, ushort port, int timeout, EthernetProtocol protocol,
                                                        out TypeId deviceType)
        {
            // The protocol comes from the caller. This method serves both the Modbus TCP and the
            // Seabus TCP probes.
            var deviceLessTcpCommunication = m_DeviceLessTcpCommunicationFactory.Create(ipAddress, port, timeout,
                ComInterfaceEnum.Ethernet, protocol, m_CancellationTokenSource);
            deviceType = TypeId.FromString(deviceLessTcpCommunication.ReadDeviceIdentification());
            
            if (!deviceType.IsEmpty())
            {
                return deviceLessTcpCommunication;
            }
            deviceLessTcpCommunication.Dispose();
            return null;
        }

        private IDeviceLessTcpCommunication TryProtocolSentron3WL(IPAddress ipAddress, ushort port, int timeout,
                                                        EthernetProtocol protocol,  out TypeId deviceType)
        {
            var deviceLessTcpCommunication = m_DeviceLessTcpCommunicationFactory.Create(ipAddress, port, timeout, 
                ComInterfaceEnum.Ethernet, protocol, m_CancellationTokenSource, TypeId.Sentron3WL, 1);
            // The identification is trimmed before parsing.
            deviceType = TypeId.FromString(deviceLessTcpCommunication.ReadDeviceIdentification().Trim());
            if (!deviceType.IsEmpty())
            {
                return deviceLessTcpCommunication;
            }
            deviceLessTcpCommunication.Dispose();
            return null;
        }

        private IDeviceLessTcpCommunication TryProtocolSentron3WA(IPAddress ipAddress, ushort port, int timeout,
                                                        EthernetProtocol protocol, out TypeId deviceType)
        {
            var deviceLessTcpCommunication = m_DeviceLessTcpCommunicationFactory.Create(ipAddress, port, timeout, ComInterfaceEnum.Ethernet, protocol, m_CancellationTokenSource, TypeId.Sentron3WA, 1);
            string result = deviceLessTcpCommunication.ReadDeviceIdentification().Trim();
            // Only the text before the first ';' is parsed. For example, "A;B" yields "A"; a
            // string without ';' is used whole.
            deviceType = TypeId.FromString(result.Split(';')[0]);
            if (!deviceType.IsEmpty())
            {
                return deviceLessTcpCommunication;
            }
            deviceLessTcpCommunication.Dispose();
            return null;
        }

        private IDeviceLessTcpCommunication TryProtocolPac1200(IPAddress ipAddress, ushort port, int timeout)
        {
            // This Modbus TCP connection only checks that a channel can be read, and it is
            // disposed on leaving the block. The communication returned afterwards is a new one
            // using the Http interface with no protocol.
            using (var deviceLessTcpCommunication = m_DeviceLessTcpCommunicationFactory.Create(ipAddress, port, timeout,
                   ComInterfaceEnum.Ethernet, EthernetProtocol.ModbusTcp, m_CancellationTokenSource))
            {
                if(!deviceLessTcpCommunication.CanReadChannelValue(TypeId.PAC1200, "V_LN/Inst/Value/L1N"))
                    return null;
            }
            return m_DeviceLessTcpCommunicationFactory.Create(ipAddress, port, timeout,
                ComInterfaceEnum.Http, EthernetProtocol.None, m_CancellationTokenSource);
        }

        private IDeviceLessTcpCommunication TryProtocolUDC(IPAddress ipAddress, ushort port, int timeout)
        {
            var client = new Client { HostAddress = String.Format("http://{0}:{1}", ipAddress, port) };
            client.Init();

            var query = new ItemsQuery(
                new Context(client, new UriProvider(),
                    new JsonToDtoConverter(new IJsonToSpecificDto[]
                        {
                            new JsonToItemConverter(),
                            new JsonToItemsConverter(),
                            new JsonToProblemConverter(),
                            new JsonToInvalidParameterConverter(),
                            new JsonToValuesConverter(),
                            new JsonToDtoMessagesConverter(),
                            new JsonToJobsConverter()
                        })));

            //rest framework does not respond immediately, thus try/catch and timeout 
            try
            {  
                // Result blocks the worker thread until the query completes. An empty item list
                // also returns null, since All is true for an empty sequence.
                if(query.ExecuteAsync().Result.Items.All(i => i.TypeName != "powercenter3000"))
                return null;
            }
            catch (Exception)
            {
                
                // Any failure, including an AggregateException raised by Result, is treated as no
                // UDC at this pair.
                return null;
            }
            
            return m_DeviceLessTcpCommunicationFactory.Create(ipAddress, port, timeout,
                ComInterfaceEnum.UDC, EthernetProtocol.None, m_CancellationTokenSource);
        }

        private void FireDeviceFound(TypeId typeId, IPAddress ipAddress, string orderNumber, string serialNumber,
                                     EthernetProtocol protocol, ushort port, IPAddress netmask, IPAddress gatewayAddress, string macAddress, int modbusAddress)
        {
            // Once cancellation is requested, an identified device is no longer reported.
            if (m_CancellationTokenSource.IsCancellationRequested)
            {
                return;
            }
            if (DeviceFound != null)
            {
                DeviceFound(this, new TcpSubnetDeviceFoundEventArgs(typeId, ipAddress, gatewayAddress, netmask, protocol, port, macAddress, orderNumber, serialNumber, modbusAddress));
            }
        }

        private void FireNextParameter(IPAddress address, ushort port)
        {
            if (m_CancellationTokenSource.IsCancellationRequested)
            {
                return;
            }
            if (NextParameter != null)
            {
                NextParameter(this, new TcpSubnetSearchNextParameter(address, port));
            }
        }

        private void FireFinished()
        {
            // Finished has no cancellation check, so it is raised after Cancel as well.
            if (Finished != null)
            {
                Finished(this, new EventArgs());
            }
        }

        /// <summary>
        /// The logger is named after the declaring class.
        /// </summary>
        private readonly static log4net.ILog s_Logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }

    /// <summary>
    /// Reports a probed pair. The port arrives as a ushort and is stored widened to int.
    /// </summary>
    public class TcpSubnetSearchNextParameter : EventArgs
    {
        public IPAddress Address { get; private set; }
        public int Port { get; private set; }

        public TcpSubnetSearchNextParameter(IPAddress address, int port)
        {
            Address = address;
            Port = port;
        }
    }
}
