/*
 * Searches for serial Modbus devices that sit behind a TCP gateway device. The constructor wires a
 * search core to this object's callbacks and registers it with the discover manager. Run starts
 * RunSynchronous on a background task, which builds the gateway's TCP port parameters, orders the
 * Modbus addresses to try and hands both to the core. The core reports each probed parameter
 * through HandleNextParameter, state changes through OnStateChanged and results through
 * HandleOnFinished, which are re-raised as this object's NextParameter and Finished events. The
 * lazily created gateway checker is shared by error detection, address ordering and result
 * building.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using log4net;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Controls.DeviceSearch.Serial.Common;
using Siemens.Automation.PMC.Controls.DeviceSearch.Serial.Common.Events;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Controls.DeviceSearch.Serial.Gateway
{
    internal class SerialGatewayDiscover : ISerialDiscover
    {
        private static readonly ILog s_Logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        private readonly ISerialDiscoverManager m_SerialDiscoverManager;
        private readonly ModbusAddresses m_ModbusAddresses;
        protected ISerialSearchCore SerialSearchCore;
        private readonly IProjectItemHandle m_GatewayHandle;
        private bool m_IsDisposed;
        /// <summary>
        /// Consulted in CheckAndFireFinished to drop a result whose gateway name and Modbus address
        /// pair is already held here.
        /// </summary>
        protected readonly SerialGatewayFoundDevices FoundDevices = new SerialGatewayFoundDevices();
        protected Tuple<int, int> TimeoutMillisecs;
        protected IPortParameterFactory PortParameterFactory;
        private readonly SerialCommunicationParametersCollection m_FoundParameters = new SerialCommunicationParametersCollection();
        private IDeviceCommunicationParameterChecker m_GatewayCommunicationChecker;
        /// <summary>
        /// State at the moment Run switched to Running, put back if the search is cancelled before
        /// it starts.
        /// </summary>
        private SerialSearchState m_StateBeforeRun;

        internal IDeviceCommunicationParameterChecker GatewayCommunicationChecker
        {
            get
            {
                // Created on first read from the gateway handle and TimeoutMillisecs, so the
                // timeouts must be set before then; the setter lets another checker take its
                // place.
                return m_GatewayCommunicationChecker ?? (m_GatewayCommunicationChecker = new CommunicationCheckerFactory().Create(m_GatewayHandle, TimeoutMillisecs, true));
            }
            set { m_GatewayCommunicationChecker = value; }
        }

        public string UID
        {
            get
            {
                return m_GatewayHandle != null
                           ? m_GatewayHandle.Communication.Tcp.HostAddress.IpAddress.ToString()
                           : "";
            }
        }

        public SerialGatewayDiscover(ISerialDiscoverManager serialDiscoverManager, IProjectItemHandle gatewayHandle, ModbusAddresses modbusAddresses, Tuple<int, int> timeoutMillisecs, TypeId[] deviceTypesToSearchFor)
        {
            TimeoutMillisecs = timeoutMillisecs;
            m_GatewayHandle = gatewayHandle;
            m_SerialDiscoverManager = serialDiscoverManager;
            m_ModbusAddresses = modbusAddresses;
            // The core calls HandleNextParameter for each probed parameter and raises Finished and
            // StateChanged, so results flow back through this object.
            SerialSearchCore = new SerialSearchCore(serialDiscoverManager, deviceTypesToSearchFor, false)
            {
                OnNextParameterCallBack = HandleNextParameter
            };
            SerialSearchCore.Finished += HandleOnFinished;
            SerialSearchCore.StateChanged += OnStateChanged;
            PortParameterFactory = new PortParameterFactory();
            // Registering here gives the manager this discover as soon as it exists; the manager's
            // cancellation flag is read later in RunSynchronous.
            serialDiscoverManager.Add(this);
        }

        /// <summary>
        /// Unhooks from the core's events so later core results no longer reach this object; the
        /// flag makes repeated calls do nothing.
        /// </summary>
        public void Dispose()
        {
            if (m_IsDisposed) return;
            m_IsDisposed = true;
            SerialSearchCore.Finished -= HandleOnFinished;
            SerialSearchCore.StateChanged -= OnStateChanged;
        }

        public event EventHandler<FinishedEventArgs> Finished;
        public event EventHandler<SerialNextParameterEventArgs> NextParameter;

        public Func<string> ErrorMessageGenerator { get; private set; }

        /// <summary>
        /// Checks run in order: reachability, device type (only PAC4200 or UMG pass), RS485 module,
        /// then module protocol. The first failure sets ErrorMessageGenerator and stops; when all
        /// pass, ErrorMessageGenerator keeps whatever value it already had.
        /// </summary>
        public void DetectPortErrors()
        {
            if (GatewayCommunicationChecker.PingDevice() == false)
            {
                ErrorMessageGenerator = () =>
                                        Resource.SerialGatewayDiscover_CommunicationError_CAT_MESSAGE;
                return;
            }
            if ((m_GatewayHandle.TypeId != TypeId.PAC4200) && (m_GatewayHandle.TypeId != TypeId.UMG))
            {
                ErrorMessageGenerator = () =>
                                        Resource.SerialGatewayDiscover_NotAGatewayDeviceError_CAT_MESSAGE;
                return;
            }

            if (GatewayCommunicationChecker.IsModuleOk() == false)
            {
                ErrorMessageGenerator = () =>
                                        Resource.SerialGatewayDiscover_NoRs485ModuleError_CAT_MESSAGE;
                return;
            }

            if (GatewayCommunicationChecker.IsProtocolOk() == false)
            {
                ErrorMessageGenerator = () =>
                                        Resource.SerialGatewayDiscover_ModuleProtocolError_CAT_MESSAGE;
            }
        }

        public SerialSearchState State { get; private set; }

        /// <summary>
        /// Returns at once while the search runs on a task, and a call made during Running is
        /// ignored; State afterwards follows the core through OnStateChanged.
        /// </summary>
        public void Run(Action onNext = null)
        {
            if (State == SerialSearchState.Running)
            {
                return;
            }
            m_StateBeforeRun = State;
            State = SerialSearchState.Running;
            m_FoundParameters.Clear();
            var task = new Task(() =>
                                RunSynchronous(onNext));
            task.Start();
        }

        protected virtual void RunSynchronous(Action onNext)
        {
            try
            {
                // A cancelled manager skips the search and restores the prior state, yet the
                // finally block still raises Finished with NoDeviceFound.
                if (m_SerialDiscoverManager.IsCancellationRequested)
                {
                    State = m_StateBeforeRun;
                    return;
                }
                // The checker's current Modbus address is probed first.
                var modbusAddresses = GetOrderedModbusAddresses(GatewayCommunicationChecker.CurrentModbusAddress);

                // Host parameters carry the gateway's IP, the checker's port and protocol, and
                // null serial settings; serial settings are added only in CheckAndFireFinished.
                var hostParams = PortParameterFactory.Create(m_GatewayHandle.Communication.Tcp.HostAddress.IpAddress,
                                                             GatewayCommunicationChecker.PortNumber,
                                                             GatewayCommunicationChecker.ProtocolType,
                                                             TimeoutMillisecs,
                                                             m_GatewayHandle.Name,
                                                             null);

                SerialSearchCore.PausableSearchCore(hostParams, modbusAddresses, onNext, true, m_GatewayHandle);
            }
            catch (IOException ex)
            {
                // I/O errors are logged as info, access and data errors are swallowed and
                // unsupported operations are logged as errors; any other exception leaves the
                // method after the finally block runs.
                s_Logger.InfoFormat("SerialOverGatewayDiscover.RunSynchronous: IOException: {0}", ex);
            }
            catch (UnauthorizedAccessException)
            {
            }
            catch (InvalidDataException)
            {
            }
            catch (NotSupportedException e)
            {
                s_Logger.ErrorFormat("ReadRs485ModuleSettings: {0}", e);
            }
            finally
            {
                // Runs on every exit path, including cancellation and handled exceptions, so
                // listeners get a NoDeviceFound Finished whenever RunSynchronous ends.
                FireFinished();
            }
        }

        /// <summary>
        /// Builds the probe order in three passes over m_ModbusAddresses: the given address if
        /// above -1 and present, then addresses matching a device default, then the rest, none
        /// added twice. For example, addresses 1, 2, 3 and 126, first address 3 and a default of
        /// 126 give 3, 126, 1, 2.
        /// </summary>
        protected virtual IEnumerable<int> GetOrderedModbusAddresses(int firstModbusAddress)
        {
            List<int> defaultModbusAddresses = GetDefaultParameters().Select(x => x.ModbusAddress).ToList();
            var orderedModbusAddresses = new List<int>();
            if ((firstModbusAddress > -1) && m_ModbusAddresses.Contains(firstModbusAddress))
            {
                orderedModbusAddresses.Add(firstModbusAddress);
            }
            orderedModbusAddresses.AddRange(m_ModbusAddresses.Where(x => defaultModbusAddresses.Contains(x) && (orderedModbusAddresses.Contains(x) == false)));
            orderedModbusAddresses.AddRange(m_ModbusAddresses.Where(modbusAddress => orderedModbusAddresses.Contains(modbusAddress) == false));
            return orderedModbusAddresses;
        }

        private IEnumerable<SerialCommunicationParameters> GetDefaultParameters()
        {
            // GetOrderedModbusAddresses reads only the ModbusAddress of each of these default
            // sets.
            return new List<SerialCommunicationParameters>
                  {
                      SerialCommunicationParameters.CreatePacModuleDefaultSerialCommunicationParameters(PCInterfacePortData.Empty),
                      SerialCommunicationParameters.CreateTdDefaultSerialCommunicationParameters(PCInterfacePortData.Empty),
                      SerialCommunicationParameters.CreateATC5300DefaultSerialCommunicationParameters(PCInterfacePortData.Empty),
                      SerialCommunicationParameters.CreateATC6300PAC1600DefaultSerialCommunicationParameters(PCInterfacePortData.Empty)
                  };
        }

        protected void OnStateChanged(object sender, SerialStateChangedEventArgs e)
        {
            State = e.State;
        }

        /// <summary>
        /// Forwards the core's per-probe callback as a NextParameter event tagged with the gateway
        /// name, but only when someone listens.
        /// </summary>
        private void HandleNextParameter(int modbusAddress, PortParameters portParameter)
        {
            if (NextParameter != null)
            {
                NextParameter(this, new SerialGatewayNextParameterEventArgs(portParameter, modbusAddress, m_GatewayHandle.Name));
            }
        }

        private void HandleOnFinished(object sender, FinishedEventArgs e)
        {
            // When no device was found, Finished is raised with NoDeviceFound and nothing else.
            if (e.ParametersFound == false)
            {
                FireFinished();
                return;
            }
            // A found device goes through duplicate filtering and, for some checkers, the addition
            // of serial settings.
            CheckAndFireFinished(e.PortParameters, e.ModbusAddress, e.DeviceIdentificationData);
        }

        /// <summary>
        /// Does nothing without subscribers or when this gateway name and Modbus address pair is
        /// already in FoundDevices.
        /// </summary>
        protected virtual void CheckAndFireFinished(PortParameters connectionParameters, int modbusAddress, Common.DeviceIdentificationData result)
        {
            s_Logger.InfoFormat("SerialDirectDiscover.CheckAndFireFinished: device is new, firing event");
            if (Finished == null)
            {
                return;
            }

            if (FoundDevices.Contains(connectionParameters.TcpParameters.HostDeviceName, modbusAddress))
            {
                return;
            }

            // With a Pac4200CommunicationParameterChecker, the result is rebuilt from the same TCP
            // address, port, protocol and host name plus the checker's RS485 baud rate, format and
            // protocol, with no timeout; with other checkers the parameters pass unchanged.
            var umgChecker = GatewayCommunicationChecker as Pac4200CommunicationParameterChecker;
            if (umgChecker != null)
            {
                var portSettings = new SerialPortParameters(null, umgChecker.Rs485Parameters.BaudRate, umgChecker.Rs485Parameters.Format, umgChecker.Rs485Parameters.Protocol);
                var parameters = new PortParameterFactory().Create(connectionParameters.TcpParameters.Address, connectionParameters.TcpParameters.Port, connectionParameters.TcpParameters.Protocol, null, connectionParameters.TcpParameters.HostDeviceName, portSettings);
                Finished(this, new FinishedEventArgs(parameters, modbusAddress, result));
                return;
            }

            s_Logger.InfoFormat("SerialDirectDiscover.CheckAndFireFinished: there are subscription to this event, firing event");
            Finished(this, new FinishedEventArgs(connectionParameters, modbusAddress, result));
        }


        /// <summary>
        /// Sends the shared NoDeviceFound arguments; called from HandleOnFinished and at the end of
        /// RunSynchronous.
        /// </summary>
        protected virtual void FireFinished()
        {
            if (Finished != null)
            {
                Finished(this, FinishedEventArgs.NoDeviceFound);
            }
        }
    }
}
