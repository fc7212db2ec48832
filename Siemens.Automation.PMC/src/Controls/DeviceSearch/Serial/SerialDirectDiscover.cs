/*
 * Searches one PC serial interface for Modbus devices by trying serial settings and slave
 * addresses, and reports each newly found setting-address pair through the Finished event. Run
 * starts a background task that first tries any caller-given specific pairs, then four built-in
 * default settings, then every combinator setting with last-known-good values first. A
 * SerialSearchCore does the probing; this class supplies its validation callback and a progress
 * callback. The validation callback reads the device's own RS485 settings back over Modbus and
 * compares them with the probe. m_FoundParameters is shared by validation and reporting, so a pair
 * is reported once per run; DetectPortErrors is a separate probe that only turns port exceptions
 * into an error message.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using log4net;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.PAC1500;
using Siemens.Automation.PMC.Business.Devices.PAC1600;
using Siemens.Automation.PMC.Business.Devices.PAC1600.Modbus;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using Siemens.Automation.PMC.Controls.DeviceSearch.Serial.Common;
using Siemens.Automation.PMC.Controls.DeviceSearch.Serial.Common.Events;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Protocols.Modbus.Serial;
using ATC6300 = Siemens.Automation.PMC.Business.Devices.ATC6300;
using ATC6500 = Siemens.Automation.PMC.Business.Devices.ATC6500;

namespace Siemens.Automation.PMC.Controls.DeviceSearch.Serial
{
    internal partial class SerialDirectDiscover : ISerialOverComDiscover
    {
        /// <summary>
        /// Raised once for each new setting-address pair found, and with
        /// FinishedEventArgs.NoDeviceFound when a run ends or the core reports a result without
        /// parameters, so subscribers must tell these two kinds apart.
        /// </summary>
        public event EventHandler<FinishedEventArgs> Finished;

        /// <summary>
        /// Progress event: during the specific search it carries only the port's friendly name,
        /// during the brute-force search also the settings and address being probed.
        /// </summary>
        public event EventHandler<SerialNextParameterEventArgs> NextParameter;

        public PCInterfacePortData PcInterfacePortData => m_SerialPortParameterCombinator.PcInterfacePortData;

        public string UID => m_SerialPortParameterCombinator.PcInterfacePortData.Name;

        /// <summary>
        /// Assigned by DetectPortErrors to a deferred formatter of a localized port error; a later
        /// run without error does not reset it.
        /// </summary>
        public Func<string> ErrorMessageGenerator { get; private set; }

        /// <summary>
        /// Run sets Running before starting its task so a second Run call returns early; afterwards
        /// the value follows the core's StateChanged events, and RunSynchronous sets Off when
        /// cancellation was requested up front.
        /// </summary>
        public SerialSearchState State
        {
            get { return _state; }
            private set { _state = value; }
        }

        /// <summary>
        /// True by default from both constructors; when set, the specific and the second
        /// brute-force pass stop after the first found device, while the default-settings pass
        /// ignores it.
        /// </summary>
        public bool IsQuickSearch { get; set; }

        private readonly ISerialDiscoverManager m_SerialDiscoverManager;
        private readonly SerialPortParameterCombinator m_SerialPortParameterCombinator;
        private readonly ModbusAddresses m_ModbusAddresses;
        /// <summary>
        /// Used only to reorder addresses and serial settings so these are tried first; the
        /// specific-parameter constructor leaves it empty.
        /// </summary>
        private readonly IEnumerable<SerialCommunicationParameters> m_LastKnownGoodParameters;
        /// <summary>
        /// Pairs already reported in the current run: cleared by Run, filled by
        /// CheckAndFireFinished, and read by the PAC1600 and infrared ATC validations to reject
        /// repeats.
        /// </summary>
        private readonly SerialCommunicationParametersCollection m_FoundParameters = new SerialCommunicationParametersCollection();
        /// <summary>
        /// Types whose RS485 settings are read back over Modbus in ValidateRS485ModuleDevice; any
        /// other identified type goes through ValidateRS485Format instead.
        /// </summary>
        private readonly HashSet<TypeId> m_DirectDiscoverableDevices = new HashSet<TypeId>(new[]
        {
            TypeId.PAC4200,
            TypeId.PAC1020,
            TypeId.PAC3100,
            TypeId.PAC3120,
            TypeId.PAC3200,
            TypeId.ATC5300,
            TypeId.COM800,
            TypeId.COM100,
            TypeId.PAC1500,
            TypeId.PAC2200,
            TypeId.PAC1600,
            TypeId.ATC6300,
            TypeId.ATC6500
        });

        /// <summary>
        /// Trimmed PAC1600 order numbers for which a COM prefix is looked up and the port settings
        /// are compared; a PAC1600 with any other order number is accepted without that comparison.
        /// </summary>
        private readonly HashSet<string> m_ReadableMlfbs = new HashSet<string>(new[]
        {
            "7KT1661",
            "7KT1665",
            "7KT1682"
        });

        /// <summary>
        /// Protected and writable, so a derived class can replace how PortParameters are built from
        /// port, timeouts and serial settings.
        /// </summary>
        protected IPortParameterFactory PortParameterFactory = new PortParameterFactory();
        protected ISerialSearchCore m_SerialSearchCore;
        private bool m_IsDisposed;
        /// <summary>
        /// Passed unchanged to PortParameterFactory for every probe.
        /// </summary>
        private Tuple<int, int> m_TimeoutMillisecs;
        private SerialSearchState _state;

        /// <summary>
        /// Builds a discoverer for a full search over all given baud rates, formats and protocols
        /// and the given address set; m_SpecificParameters stays null, so SpecificSearch returns at
        /// once and RunSynchronous goes straight to the brute-force search. The instance registers
        /// itself with the manager, whose cancellation flag RunSynchronous and DetectPortErrors
        /// check.
        /// </summary>
        public SerialDirectDiscover(SerialPortParameterCombinator.AllCommunicationParameters allCommunicationParameters,
            ModbusAddresses modbusAddresses, ISerialDiscoverManager manager,
            IEnumerable<SerialCommunicationParameters> lastKnownGoodParameters, Tuple<int, int> timeoutMillisecs,
            TypeId[] deviceTypesToSearchFor)
        {
            m_TimeoutMillisecs = timeoutMillisecs;
            m_SerialPortParameterCombinator = new SerialPortParameterCombinator(allCommunicationParameters);
            m_ModbusAddresses = modbusAddresses;
            m_SerialDiscoverManager = manager;
            m_LastKnownGoodParameters = lastKnownGoodParameters;
            // fixedAddress is false here; the specific-parameter constructor lets the caller
            // choose it.
            m_SerialSearchCore = new SerialSearchCore(manager, deviceTypesToSearchFor, false);
            m_SerialSearchCore.ValidationFunction = SerialOverLineValidation;
            m_SerialSearchCore.OnNextParameterCallBack = HandleNextParameter;
            // Only these two subscriptions are removed again by Dispose.
            m_SerialSearchCore.Finished += HandleOnFinished;
            m_SerialSearchCore.StateChanged += OnStateChanged;
            State = SerialSearchState.Off;
            IsQuickSearch = true;
            manager.Add(this);
        }

        /// <summary>
        /// Builds a discoverer that starts with the given setting-address pairs; its combinator
        /// gets empty baud-rate, format and protocol sets, its address set is built from an empty
        /// string, and it keeps no last-known-good values.
        /// </summary>
        public SerialDirectDiscover(PCInterfacePortData pcInterfacePortData,
            IEnumerable<SerialCommunicationParameters> specificParameters, ISerialDiscoverManager manager,
            Tuple<int, int> timeoutMillisecs, TypeId[] deviceTypesToSearchFor, bool fixedAddress = false)
        {
            m_SpecificParameters = specificParameters;
            m_TimeoutMillisecs = timeoutMillisecs;
            m_SerialPortParameterCombinator = new SerialPortParameterCombinator(new SerialPortParameterCombinator.AllCommunicationParameters(pcInterfacePortData, new BaudRate[0], new Format[0], new SerialProtocolType[0]));
            m_ModbusAddresses = new ModbusAddresses("");
            m_SerialDiscoverManager = manager;
            m_LastKnownGoodParameters = new SerialCommunicationParameters[0];
            m_SerialSearchCore = new SerialSearchCore(manager, deviceTypesToSearchFor, fixedAddress);
            m_SerialSearchCore.ValidationFunction = SerialOverLineValidation;
            m_SerialSearchCore.OnNextParameterCallBack = HandleNextParameter;
            m_SerialSearchCore.Finished += HandleOnFinished;
            m_SerialSearchCore.StateChanged += OnStateChanged;
            State = SerialSearchState.Off;
            IsQuickSearch = true;
            manager.Add(this);
        }

        private readonly IEnumerable<SerialCommunicationParameters> m_SpecificParameters;

        private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Returns immediately while a run is in progress; otherwise clears the found set, so pairs
        /// from an earlier run are reported again, and starts RunSynchronous on a new task without
        /// waiting for it.
        /// </summary>
        public virtual void Run(System.Action onNext = null)
        {
            if (State == SerialSearchState.Running)
            {
                return;
            }

            State = SerialSearchState.Running;
            m_FoundParameters.Clear();

            var runThread = new Task(() => RunSynchronous(onNext));
            runThread.Start();
        }

        /// <summary>
        /// Runs the specific search and then the brute-force search on the calling thread.
        /// Exceptions of the three caught port types end the search and are only logged; other
        /// exception types leave the method after the finally block. FireFinished runs on every
        /// exit path, so subscribers get NoDeviceFound at the end even after devices were reported.
        /// </summary>
        protected void RunSynchronous(System.Action onNext)
        {
            try
            {
                // Checked only once up front; cancellation during the searches arrives as
                // Cause.Cancel from the core.
                if (m_SerialDiscoverManager.IsCancellationRequested)
                {
                    State = SerialSearchState.Off;
                    return;
                }

                SpecificSearch(m_SpecificParameters, PcInterfacePortData, onNext);
                BruteForceSearch(onNext);
            }
            catch (IOException e)
            {
                LogError(e);
            }
            catch (UnauthorizedAccessException e)
            {
                LogError(e);
            }
            catch (InvalidDataException e)
            {
                LogError(e);
            }
            finally
            {
                FireFinished();
            }
        }

        /// <summary>
        /// Tries only the first default pair, the one from
        /// CreatePacModuleDefaultSerialCommunicationParameters, with its own address.
        /// </summary>
        private void DefaultSearch(System.Action onNext, bool fireEvent = true)
        {
            SpecificSearch(new[] { GetDefaultParameters().First() }, m_SerialPortParameterCombinator.PcInterfacePortData, onNext, fireEvent);
        }

        /// <summary>
        /// Probes each given pair in order on the given port, one address per probe. Null or empty
        /// input does nothing, which is how the full-search constructor skips this step. It stops
        /// after the first device in quick search or on cancellation, and leaves its reduced
        /// progress callback in place until BruteForceSearch replaces it.
        /// </summary>
        private void SpecificSearch(IEnumerable<SerialCommunicationParameters> specificParameters, PCInterfacePortData pcInterfacePortData, System.Action onNext, bool fireEvent = true)
        {
            if (specificParameters == null || !specificParameters.Any())
            {
                return;
            }

            // Replaces the core's progress callback for this pass so NextParameter carries only
            // the port's friendly name, without settings or address.
            m_SerialSearchCore.OnNextParameterCallBack = (i, parameters) =>
            {
                if (NextParameter != null)
                {
                    NextParameter(this,new SerialDirectNextParameterEventArgs(PcInterfacePortData.FriendlyName));
                }
            };

            var searchPosition = SearchPosition.Empty;

            foreach (var parameter in specificParameters)
            {
                var portParameters = PortParameterFactory.Create(pcInterfacePortData, m_TimeoutMillisecs, parameter.SerialPortParameters);
                searchPosition = m_SerialSearchCore.PausableSearchCore(
                                                                    portParameters,
                                                                    new List<int> { parameter.ModbusAddress },
                                                                    onNext,
                                                                    fireEvent);

                // && binds tighter than ||, so cancellation always ends the loop while a found
                // device ends it only in quick search.
                if (searchPosition.StateCause == SearchPosition.Cause.DeviceFound && IsQuickSearch
                                || searchPosition.StateCause == SearchPosition.Cause.Cancel)
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Restores the detailed progress callback, then runs two passes over the port.
        /// </summary>
        private void BruteForceSearch(System.Action onNext)
        {
            m_SerialSearchCore.OnNextParameterCallBack = HandleNextParameter;

            var orderedSerialPortParameters  = GetOrderedSerialPortParameters();
            var orderedModbusAddresses      = GetOrderedModbusAddresses();

            // First pass: each of the four default settings with its own default address; only
            // cancellation stops it, so every default is tried even after a find.
            foreach (var p in GetDefaultParameters())
            {
                var portParameters = PortParameterFactory.Create(PcInterfacePortData, m_TimeoutMillisecs, p.SerialPortParameters);
                var searchPosition = m_SerialSearchCore.PausableSearchCore(
                    portParameters,
                    new[] { p.ModbusAddress},
                    onNext);

                if (searchPosition.StateCause == SearchPosition.Cause.Cancel)
                {
                    return;
                }
            }

            // Second pass: each setting from GetOrderedSerialPortParameters against all ordered
            // addresses.
            foreach (var serialPortParameter in orderedSerialPortParameters)
            {
                var portParameters = PortParameterFactory.Create(PcInterfacePortData, m_TimeoutMillisecs, serialPortParameter);

                IEnumerable<int> addresses = orderedModbusAddresses;
                // A setting equal to a default set already had that set's address probed in the
                // first pass, so that address is left out. Example: with addresses 1, 2, 3 and a
                // matching default whose address is 1, only 2 and 3 are probed; with several
                // matching defaults, the first one's address is used.
                if (GetDefaultParameters().Any(x => x.SerialPortParameters.Compare(serialPortParameter)))
                {
                    addresses = orderedModbusAddresses.Where(x => GetDefaultParameters().First(y => y.SerialPortParameters.Compare(serialPortParameter)).ModbusAddress != x);
                }

                var searchPosition = m_SerialSearchCore.PausableSearchCore(
                    portParameters,
                    addresses,
                    onNext);

                // Cancellation always stops; a found device stops only in quick search.
                if (searchPosition.StateCause == SearchPosition.Cause.Cancel
                    || (searchPosition.StateCause == SearchPosition.Cause.DeviceFound && IsQuickSearch))
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Builds four fixed setting-address pairs for this port on every call; since the callers
        /// create new sets inside their loops, matches are found with Compare rather than by
        /// reference.
        /// </summary>
        private IEnumerable<SerialCommunicationParameters> GetDefaultParameters()
        {
            return new[]
        {
            SerialCommunicationParameters.CreatePacModuleDefaultSerialCommunicationParameters(PcInterfacePortData),
            SerialCommunicationParameters.CreateTdDefaultSerialCommunicationParameters(PcInterfacePortData),
            SerialCommunicationParameters.CreateATC5300DefaultSerialCommunicationParameters(PcInterfacePortData),
            SerialCommunicationParameters.CreateATC6300PAC1600DefaultSerialCommunicationParameters(PcInterfacePortData),
        };
        }

        /// <summary>
        /// Last known good addresses of the search set first, then the rest in configured order; each address once.
        /// </summary>
        private IEnumerable<int> GetOrderedModbusAddresses()
        {
            // Example: last known good addresses 5, 3, 5, 99 with configured addresses 1, 3, 5
            // give 5, 3 after the filter and Distinct, then 1 is appended, giving 5, 3, 1.
            var orderedModbusAddresses = m_LastKnownGoodParameters.Select(x => x.ModbusAddress).Where(x => m_ModbusAddresses.Contains(x)).Distinct().ToList();
            orderedModbusAddresses.AddRange(m_ModbusAddresses.Where(x => !orderedModbusAddresses.Contains(x)));
            return orderedModbusAddresses;
        }

        /// <summary>
        /// Returns every combinator setting with those that appear among the last-known-good values
        /// moved to the front in last-known-good order. A last-known-good setting outside the
        /// search set is dropped, and removing each match from the remaining list keeps a repeated
        /// one from being added twice.
        /// </summary>
        private IEnumerable<SerialPortParameters> GetOrderedSerialPortParameters()
        {
            var orderedSerialPortParameters = m_SerialPortParameterCombinator.EnumerateAllSerialParameters().ToList();
            var returnList = new List<SerialPortParameters>();

            if (!orderedSerialPortParameters.Any())
            {
                return returnList;
            }

            //take all the last known parameters which are part of the search set.
            foreach (var lastKnownSerialParameter in m_LastKnownGoodParameters)
            {
                if (orderedSerialPortParameters.Contains(lastKnownSerialParameter.SerialPortParameters))
                {
                    returnList.Add(lastKnownSerialParameter.SerialPortParameters);
                    orderedSerialPortParameters.Remove(lastKnownSerialParameter.SerialPortParameters);
                }
            }

            returnList.AddRange(orderedSerialPortParameters);

            return returnList;
        }

        /// <summary>
        /// Reports a found device once per setting-address pair in this run: a known pair is
        /// ignored, otherwise it is recorded before the event is raised, whether or not anyone
        /// subscribes, so later validations see it.
        /// </summary>
        private void CheckAndFireFinished(PortParameters parameterWithCurrentComPortName, int modbusAddress, DeviceIdentificationData result)
        {
            var combination = SerialCommunicationParameters.Create(parameterWithCurrentComPortName.SerialPortParameters, modbusAddress);

            if (m_FoundParameters.Contains(combination))
            {
                return;
            }

            s_Logger.InfoFormat("SerialDirectDiscover.CheckAndFireFinished: device is new, firing event");
            m_FoundParameters.Add(combination);
            // Copying the delegate to a local keeps an unsubscription between the null check and
            // the call from causing a null call.
            var handler = Finished;
            if (handler != null)
            {
                s_Logger.InfoFormat("SerialDirectDiscover.CheckAndFireFinished: there are subscription to this event, firing event");
                handler(this, new FinishedEventArgs(parameterWithCurrentComPortName, modbusAddress, result));
            }
        }

        /// <summary>
        /// Raises the no-device result; used at the end of every run and when the core reports a
        /// result without parameters.
        /// </summary>
        private void FireFinished()
        {
            var handler = Finished;
            if (handler != null)
            {
                handler(this, FinishedEventArgs.NoDeviceFound);
            }
        }

        /// <summary>
        /// Brute-force progress callback; forwards the address and settings currently probed
        /// together with the port's friendly name.
        /// </summary>
        private void HandleNextParameter(int modbusAddress, PortParameters portParameter)
        {
            if (NextParameter != null)
            {
                NextParameter.Invoke(this, new SerialDirectNextParameterEventArgs(portParameter, modbusAddress, PcInterfacePortData.FriendlyName));
            }
        }

        /// <summary>
        /// Relays the core's Finished event: a result without parameters first raises
        /// NoDeviceFound, and in both cases the pair from the event then goes through
        /// CheckAndFireFinished.
        /// </summary>
        private void HandleOnFinished(object sender, FinishedEventArgs e)
        {
            if (e.ParametersFound == false)
            {
                FireFinished();
            }
            CheckAndFireFinished(e.PortParameters, e.ModbusAddress, e.DeviceIdentificationData);
        }

        /// <summary>
        /// Unhooks the two core events; the flag makes repeated calls do nothing.
        /// </summary>
        public void Dispose()
        {
            if (!m_IsDisposed)
            {
                m_IsDisposed = true;
                m_SerialSearchCore.Finished -= HandleOnFinished;
                m_SerialSearchCore.StateChanged -= OnStateChanged;
            }
        }

        /// <summary>
        /// Probes the port once with the first default pair, without progress callback and with
        /// fireEvent false, to learn whether the port can be used. Each of the three port exception
        /// types sets a deferred localized message naming the port and is logged; nothing is
        /// rethrown and Finished is not raised here.
        /// </summary>
        public void DetectPortErrors()
        {
            try
            {
                if (m_SerialDiscoverManager.IsCancellationRequested)
                {
                    return;
                }

                DefaultSearch(null, false);
            }
            catch (IOException exception)
            {
                ErrorMessageGenerator = () =>
                {
                    return string.Format(Properties.Resource.SearchForAccessibleDevices_Serial_ComPortCannotBeWrittenTo_CAT_MESSAGE, PcInterfacePortData.Name);
                };
                LogError(exception);
            }
            catch (UnauthorizedAccessException exception)
            {
                ErrorMessageGenerator = () =>
                {
                    return string.Format(Properties.Resource.SearchForAccessibleDevices_Serial_ComPortIsInUse_CAT_MESSAGE, PcInterfacePortData.Name); ;
                };
                LogError(exception);
            }
            catch (InvalidDataException exception)
            {
                ErrorMessageGenerator = () =>
                {
                    return string.Format(Properties.Resource.SearchForAccessibleDevices_Serial_CouldNotDetermineDeviceType_CAT_MESSAGE, PcInterfacePortData.Name); ;
                };
                LogError(exception);
            }
        }

        /// <summary>
        /// Mirrors the core's search state into State.
        /// </summary>
        protected void OnStateChanged(object sender, SerialStateChangedEventArgs e)
        {
            State = e.State;
        }

        private static void LogError(Exception e)
        {
            s_Logger.ErrorFormat("Serial search: port error detected: {0}", e);
        }

        /// <summary>
        /// Validation callback given to the search core: decides whether an identified device's
        /// answer counts as a match for the probed settings. Types in m_DirectDiscoverableDevices
        /// have their settings read back; every other type goes to ValidateRS485Format.
        /// </summary>
        private bool SerialOverLineValidation(PortParameters portParameter, DeviceIdentificationData result, IModbusTransport modbusTransport, int modbusAddress)
        {
            if (m_DirectDiscoverableDevices.Contains(result.DeviceType))
            {
                return ValidateRS485ModuleDevice(result.DeviceType, modbusTransport, modbusAddress, portParameter);
            }
            else
            {
                return ValidateRS485Format(result.DeviceType, portParameter);
            }
            
        }

        /// <summary>
        /// For Sentron 3WL and 3WT the probed format is converted to the device's byte encoding and
        /// back; Format.Empty means the device cannot use that format and the answer is rejected.
        /// Every other type is accepted.
        /// </summary>
        private bool ValidateRS485Format(TypeId deviceType, PortParameters portParameters)
        {
            if (deviceType == TypeId.Sentron3WL || deviceType == TypeId.Sentron3WT)
            {
                var device = (Device)(new AnonymousDevices()).Get(deviceType, null).GetBody();
                byte bits = device.BitSettingsToByte(portParameters.SerialPortParameters.Format);
                return device.BitSettingsFromInt(bits) != Format.Empty;
            }

            return true;
        }

        /// <summary>
        /// Confirms a direct-discoverable device by reading its configured settings through a
        /// template device action whose master targets the answering address on the same transport.
        /// Branches: PAC4200 with its RS485 module in slot 2, types for which IsATC6x00ATL holds,
        /// PAC1600, and a generic Slot1 bit-settings path for the rest; BDS types also have their
        /// address read back.
        /// </summary>
        private bool ValidateRS485ModuleDevice(TypeId deviceType, IModbusTransport transport, int modbusAddress, PortParameters portParameters)
        {
            if (portParameters.SerialPortParameters == null)
            {
                return false;
            }

            var device = (Device)(new AnonymousDevices()).Get(deviceType, null).GetBody();
            var action = device.GetStandardDeviceAction();

            action.Master = new ModbusSerialMaster((byte)modbusAddress, transport);
            Property btl1;
            if (deviceType == TypeId.PAC4200)
            {
                var action4200  = action as PacDeviceAction;
                // Slot occupancy maps slot number to module; the key of the RS485 module is taken,
                // and 0 when there is none, so anything but slot 2 falls through to the Slot1 path
                // below.
                var slotsCount4200dicts = action4200.GetSlotOccupancy();
                var slotsCount4200 = slotsCount4200dicts.Where(x => x.Value.ModuleType == PacDeviceAction.ModuleTypeEnum.Rs485Module)
                                        .Select(x => x.Key).SingleOrDefault();
                if(slotsCount4200 == 2)
                {
                    btl1 = device.GetParameterSet().DictionaryProperties.Values.OfType<DeviceProperty>().FirstOrDefault(x => x.CompareId == "Slot2_RS485_BitSettings");
                    return ValidateFormat(action, modbusAddress, (DeviceProperty)btl1, portParameters);
                }
            }
            if (deviceType.IsATC6x00ATL())
            {
                // Over an infrared interface nothing is read back; the device is accepted only if
                // no pair found in this run used the same port name.
                if (portParameters.SerialPortParameters.PcInterfacePortData.IsInfraRed())
                {
                    return IsUniqueDeviceViaPortName(portParameters);
                }

                // ATC6300 is accepted if COM1 or COM2 reports the probed address, protocol and
                // stop bits; ATC6500 also tries COM3. || stops at the first match. Other
                // IsATC6x00ATL types fall through to the Slot1 path.
                if (deviceType == TypeId.ATC6300)
                {
                    var atc6300DeviceAction = new ATC6300.ATC6300DeviceAction(new ATC6300.ATC6300Device(), "") { Master = new ATC6300.Modbus.ATC6x00ModbusMaster(action.Master, ATC6300.ATC6300DeviceAction.AddressContainer) };
                    return ValidateFormatATC6x00(atc6300DeviceAction, device, portParameters, "COM1") ||
                                ValidateFormatATC6x00(atc6300DeviceAction, device, portParameters, "COM2");
                }
                else if(deviceType == TypeId.ATC6500)
                {
                    var atc6500DeviceAction = new ATC6500.Action.ATC6500DeviceAction(new ATC6500.ATC6500Device(), "") { Master = new ATC6300.Modbus.ATC6x00ModbusMaster(action.Master, ATC6500.Action.ATC6500DeviceAction.AddressContainer) };
                    return ValidateFormatATC6x00(atc6500DeviceAction, device, portParameters, "COM1") ||
                            ValidateFormatATC6x00(atc6500DeviceAction, device, portParameters, "COM2") ||
                            ValidateFormatATC6x00(atc6500DeviceAction, device, portParameters, "COM3");
                }

                
            }
            else if (deviceType == TypeId.PAC1600)
            {
                var pac1600 = (PAC1600Device)device;
                var action1600 = new PAC1600DeviceAction((PAC1600Device)device, "") { Master = new PAC1600ModbusMaster(new ModbusSerialMaster(Convert.ToByte(modbusAddress), transport)) };
                // The order number read next decides the check; a problematic status or no value
                // means it cannot be checked and the device is accepted.
                action1600.GetDeviceIM0Data();

                object mlfb = action1600.ReceiveFromDevice("IM0_DATA_ORIG_OrderNumber");
                if (action1600.Status.IsProblematic || mlfb == null)
                {
                    //in this case validation is not possible, but PAC1600 has to be shown as PAC does in case of older PAC firmware versions
                    return true;
                }

                // Rejects a pair already found in this run, also with the stop bits swapped, so
                // the same PAC1600 answering under both stop-bit settings is reported once.
                if(CheckContains(portParameters, modbusAddress))
                {
                    return false;
                }

                // Trailing blanks are trimmed before the lookup; an order number outside
                // m_ReadableMlfbs is accepted without reading settings.
                string mlfbCutted = mlfb.ToString().TrimEnd();
                if (!m_ReadableMlfbs.Contains(mlfbCutted))
                {
                    return true;
                }

                // Records the trimmed order number as the template's Variant, then gets the COM
                // prefix for it; ValidateFormatPAC1600 accepts when that prefix is null.
                pac1600.ParameterSetProperties.Get<IProperty>("Variant").SetValue(mlfbCutted);
                string usedCom = pac1600.GetRelevantCOMPrefix(mlfbCutted);

                return ValidateFormatPAC1600(action1600, pac1600, portParameters, usedCom);
            }

            // Generic path: a type without a Slot1_RS485_BitSettings property is rejected.
            btl1 = device.GetParameterSet().DictionaryProperties.Values.OfType<Property>().FirstOrDefault(x => x.CompareId == "Slot1_RS485_BitSettings");

            if (btl1 == null)
            {
                return false;
            }

            if (btl1.GetType() == typeof(BitCrumb))
            {
                btl1 = ((BitCrumb)btl1).CompoundStatus; //PACs have a slightly different BTL1 layout
            }

            if(!ValidateFormat(action, modbusAddress, (DeviceProperty)btl1, portParameters))
            {
                return false;
            }

            // Only BDS types need the extra address check; any other type is accepted once its
            // format matched.
            if (!deviceType.IsBds())
            {
                return true;
            }

            // Reads one holding register and accepts only if its value, taken after the first two
            // response bytes, equals the probed address; no response or an unfinished call
            // rejects.
            IModbusResponse response = transport.ReadHoldingRegisters(modbusAddress, m_SerialSearchCore.GetTimeOut(portParameters), 48999, 1);
            if (response == null || response.CallState != CallStateEnum.Finished)
            {
                return false;
            }
            return TransportValueConverter.CrumbsToUInt16(response.ResponseData.Skip(2).ToArray()) == modbusAddress;
        }

        /// <summary>
        /// True when no found pair uses this port name, including when the found set is empty.
        /// </summary>
        private bool IsUniqueDeviceViaPortName(PortParameters portParameters)
        {
            return m_FoundParameters.All(x => x.SerialPortParameters.PcInterfacePortData.Name != portParameters.SerialPortParameters.PcInterfacePortData.Name);
        }

        /// <summary>
        /// Reads address, baud rate, data format, stop bits and protocol from properties named by
        /// the prefix, e.g. COM1_Address for prefix COM1, and rejects at the first problematic
        /// status or differing value. The address compares only the low byte with the master's
        /// SlaveId, and of the data format only the data bits are compared.
        /// </summary>
        private bool ValidateFormatPAC1600(DeviceAction pac1600DeviceAction, Device device, PortParameters portParameters, string usedCom)
        {
            // Without an interface prefix nothing can be read, and the device is accepted.
            if(usedCom == null)
            {
                return true;
            }

            ushort[] responses = new ushort[0];
            pac1600DeviceAction.ReceiveFromDevice(device.ParameterSetProperties.Get<global::Siemens.Automation.PMC.Protocols.IAddress>(usedCom + "_Address"), out responses);
            if (pac1600DeviceAction.Status.IsProblematic || (byte)responses[0] != pac1600DeviceAction.Master.SlaveId)
            {
                return false;
            }

            pac1600DeviceAction.ReceiveFromDevice(device.ParameterSetProperties.Get<global::Siemens.Automation.PMC.Protocols.IAddress>(usedCom + "_BaudRate"), out responses);
            if (pac1600DeviceAction.Status.IsProblematic || pac1600DeviceAction.Device.BaudrateFromInt(responses[0]) != portParameters.SerialPortParameters.BaudRate)
            {
                return false;
            }

            pac1600DeviceAction.ReceiveFromDevice(device.ParameterSetProperties.Get<global::Siemens.Automation.PMC.Protocols.IAddress>(usedCom + "_DataFormat"), out responses);
            if (pac1600DeviceAction.Status.IsProblematic || pac1600DeviceAction.Device.BitSettingsFromInt(responses[0]).DataBits != portParameters.SerialPortParameters.Format.DataBits)
            {
                return false;
            }

            pac1600DeviceAction.ReceiveFromDevice(device.ParameterSetProperties.Get<global::Siemens.Automation.PMC.Protocols.IAddress>(usedCom + "_StopBits"), out responses);
            if (pac1600DeviceAction.Status.IsProblematic || pac1600DeviceAction.Device.StopBitsFromInt(responses[0]) != portParameters.SerialPortParameters.Format.StopBits)
            {
                return false;
            }

            pac1600DeviceAction.ReceiveFromDevice(device.ParameterSetProperties.Get<global::Siemens.Automation.PMC.Protocols.IAddress>(usedCom + "_Protocol"), out responses);
            if (pac1600DeviceAction.Status.IsProblematic || pac1600DeviceAction.Device.SerialProtocolFromInt(responses[0]) != portParameters.SerialPortParameters.SerialProtocolType)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// True if this run already found the same settings and address, or the same with the stop
        /// bits swapped; an empty found set returns false at once.
        /// </summary>
        private bool CheckContains(PortParameters parameterWithCurrentComPortName, int modbusAddress)
        {
            if(m_FoundParameters.Count() == 0)
            {
                return false;
            }

            var combination = SerialCommunicationParameters.Create(parameterWithCurrentComPortName.SerialPortParameters, modbusAddress);

            if (m_FoundParameters.Contains(combination))
            {
                return true;
            }

            return CheckContainsForOtherFormat(parameterWithCurrentComPortName, modbusAddress);
        }

        /// <summary>
        /// Builds the pair with the other stop-bit setting, One becoming Two and any other value
        /// One, keeping data bits, parity, port, baud rate, protocol and address. Example: a probe
        /// with 8 data bits, even parity and one stop bit looks for the same pair with two stop
        /// bits.
        /// </summary>
        private bool CheckContainsForOtherFormat(PortParameters parameterWithCurrentComPortName, int modbusAddress)
        {
            var format = parameterWithCurrentComPortName.SerialPortParameters.Format;
            format = Format.FromSerialPort(format.DataBits, format.Parity, format.StopBits == System.IO.Ports.StopBits.One ? System.IO.Ports.StopBits.Two : System.IO.Ports.StopBits.One);

            var combination = SerialCommunicationParameters.Create(new SerialPortParameters(parameterWithCurrentComPortName.SerialPortParameters.PcInterfacePortData,
                                                                                    parameterWithCurrentComPortName.SerialPortParameters.BaudRate,
                                                                                    format,
                                                                                    parameterWithCurrentComPortName.SerialPortParameters.SerialProtocolType), modbusAddress);

            return m_FoundParameters.Contains(combination);
        }

        /// <summary>
        /// Checks one interface, named by usedCom, by reading its address, protocol and stop bits
        /// in that order; baud rate and data bits are not read. Any problematic status or mismatch
        /// rejects.
        /// </summary>
        private bool ValidateFormatATC6x00(DeviceAction atc6300DeviceAction, Device device, PortParameters portParameters, string usedCom)
        {
            ushort[] responses = new ushort[0];
            atc6300DeviceAction.ReceiveFromDevice(device.ParameterSetProperties.Get<global::Siemens.Automation.PMC.Protocols.IAddress>(usedCom + "_Address"), out responses);
            if (atc6300DeviceAction.Status.IsProblematic || (byte)responses[0] != atc6300DeviceAction.Master.SlaveId)
            {
                return false;
            }

            atc6300DeviceAction.ReceiveFromDevice(device.ParameterSetProperties.Get<global::Siemens.Automation.PMC.Protocols.IAddress>(usedCom + "_Protocol"), out responses);
            if (atc6300DeviceAction.Status.IsProblematic || atc6300DeviceAction.Device.SerialProtocolFromInt(responses[0]) != portParameters.SerialPortParameters.SerialProtocolType)
            {
                return false;
            }

            atc6300DeviceAction.ReceiveFromDevice(device.ParameterSetProperties.Get<global::Siemens.Automation.PMC.Protocols.IAddress>(usedCom + "_StopBits"), out responses);
            if (atc6300DeviceAction.Status.IsProblematic || atc6300DeviceAction.Device.StopBitsFromInt(responses[0]) != portParameters.SerialPortParameters.Format.StopBits)
            {
                return false;
            }
            return true;
        }



        /// <summary>
        /// Reads the bit-settings registers from the answering address, sending up to ten requests
        /// while the call stays unfinished, then decodes them into a Format by the template's type
        /// id and compares it with the probed format.
        /// </summary>
        private bool ValidateFormat(DeviceAction deviceAction, int modbusAddress, DeviceProperty bitSettings, PortParameters portParameters)
        {
            IModbusResponse response;
            int tries = 0;
            do
            {
                // The request starts at RegisterAddress minus one, e.g. a property at register 100
                // is requested at 99, for RegisterCount registers with the probe's timeout.
                var asyncResult = deviceAction.Master.Transport.BeginRequest(
                                                                  new Protocols.Modbus.Functions.ReadHoldingRegistersRequest(
                                                                      (byte)modbusAddress,
                                                                                            m_SerialSearchCore.GetTimeOut(portParameters),
                                                                                            (ushort)(bitSettings.RegisterAddress - 1),

                                                                                      bitSettings.RegisterCount), null);

                response = deviceAction.Master.Transport.EndRequest(asyncResult);
                tries++;
            }
            while (response.CallState != CallStateEnum.Finished && tries < 10);

            if (response.CallState != CallStateEnum.Finished)
            {
                return false;
            }

            int registerValue;
            // For a PAC compound status the Slot1 BitCrumb locates the field: skip two leading
            // response bytes plus BitOffset/8, take BitCount/8 bytes and reverse them, since
            // Modbus sends registers big-endian. Example: BitOffset 16 and BitCount 16 take bytes
            // 4 and 5.
            if (bitSettings is CompoundStatus)
            {
                var btl1 = deviceAction.Device.GetParameterSet().DictionaryProperties.Values.OfType<BitCrumb>().FirstOrDefault(x => x.CompareId == "Slot1_RS485_BitSettings");
                registerValue = BitConverter.ToInt16(response.ResponseData.Skip(2 + btl1.BitOffset / 8).Take(btl1.BitCount / 8).Reverse().ToArray(), 0);
            }
            else
            {
                // Reversing the whole response makes ToInt16 read its last two bytes, so the last
                // register is used. Example: bytes a, b, c, d give c·256+d on a little-endian
                // machine.
                registerValue = BitConverter.ToInt16(response.ResponseData.Reverse().ToArray(), 0);
            }

            // The loop can also end with an unfinished call on the tenth try; that is rejected
            // above.
            if (response.CallState == CallStateEnum.Finished)
            {
                // ATC5300 decodes the single register through its transport-value mapping.
                if (deviceAction.Device.Handle.TypeId == TypeId.ATC5300)
                {
                    if (portParameters.SerialPortParameters.Format == deviceAction.Device.BitSettingsFromTransportValue(new[] { (ushort)registerValue }))
                    {
                        return true;
                    }
                }
                else if (deviceAction.Device.Handle.TypeId == TypeId.PAC1500)
                {
                    // PAC1500 decodes two registers, response bytes 2–3 and 4–5, each converted
                    // big-endian, using a new PAC1500Device instead of the template.
                    Format format = new PAC1500Device().BitSettingsFromTransportValue(new[]
                    {
                        BitConverter.ToUInt16(response.ResponseData.Skip(2).Take(2).Reverse().ToArray(),0),
                        BitConverter.ToUInt16(response.ResponseData.Skip(4).Take(2).Reverse().ToArray(),0)
                    });
                    if (portParameters.SerialPortParameters.Format == format)
                    {
                        return true;
                    }
                }
                else if (deviceAction.Device.Handle.TypeId == TypeId.Sentron3WL || deviceAction.Device.Handle.TypeId == TypeId.Sentron3VL || deviceAction.Device.Handle.TypeId == TypeId.Sentron3WT)
                {
                    // Sentron 3WL, 3VL and 3WT, like all remaining types below, decode the
                    // register value with BitSettingsFromInt.
                    if(portParameters.SerialPortParameters.Format == deviceAction.Device.BitSettingsFromInt(registerValue))
                    {
                        return true;
                    }
                }
                else 
                {
                    if (portParameters.SerialPortParameters.Format == deviceAction.Device.BitSettingsFromInt(registerValue))
                    {
                        return true;
                    }
                }
            }

            return false;
        }


    }
}
