/*
 * Base class for project devices: it holds a device's tags, wraps its parameter-set properties,
 * and derives the serial, Ethernet and bus interface descriptions used to reach it.
 * GetRSxxxInterface and GetEthernetGatewayInterface start from the device's own
 * Handle.Communication settings, then AdjustRsInterfaceFromGateway overwrites gateway fields from
 * the gateway parent's body and handle. CmdDeviceAction connects, processes and disconnects
 * through the lazily created CommunicationChannel and keeps the outcome in two flags for later
 * reads. AdjustParameter and ResetToDefaults reapply parameter dependencies, and
 * TriggerParameterSetChanged spreads change events down the gateway-child tree. The rest are
 * overridable conversions between device register or byte encodings and enums, addresses and
 * dates.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using log4net;
using Siemens.Automation.PMC.Business.Communication;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Protocols.Modbus.Parameter;
using Siemens.Automation.PMC.Protocols.Parameter;
using Siemens.Automation.PMC.Runtime;
using Siemens.Automation.PMC.Utils;
using TypeId = Siemens.Automation.PMC.Business.TypeId;
using System.Reflection;
using System.Net;
using Siemens.Automation.PMC.Ipc;
using Siemens.Automation.PMC.Protocols.Modbus.Functions;
using System.Timers;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Threading;
namespace Siemens.Automation.PMC.Business.Devices
{
    /// <summary>
    /// Abstract base for every device in a project; subclasses override the virtual hooks and
    /// conversions, and the ISuspendParameterChanges implementation forwards to AdjustParameter.
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("Name = {Name} Text = {Text}")]
    public abstract class Device : ProjectItem, ISuspendParameterChanges
    {
        /// <summary>
        /// Shared by all devices; assigned once in the static constructor and used only for the
        /// debug message in IsDropDownListItemFiltered.
        /// </summary>
        private static readonly ILog s_Logger;

        /// <summary>
        /// Raised by TriggerParameterSetChanged, which also raises it on every gateway child below
        /// this device.
        /// </summary>
        public event EventHandler<EventArgs> ParameterSetChanged;
        /// <summary>
        /// Raised only through InvokeSecuritySettingsUpdated.
        /// </summary>
        public event EventHandler<EventArgs> SecuritySettingsUpdated;
        /// <summary>
        /// Raised only through TriggerParameterSetDifferent and, unlike ParameterSetChanged, never
        /// passed on to gateway children.
        /// </summary>
        public event EventHandler<EventArgs> ParameterSetDifferent;
        /// <summary>
        /// Raised only through UpdateSecurityProperties.
        /// </summary>
        public event EventHandler<EventArgs> SecurityPropertiesUpdated;
        /// <summary>
        /// The displayed tag set; it can be replaced through the Tags setter, and
        /// TriggerTagsChanged sends a clone of whatever instance is current.
        /// </summary>
        private Tags m_Tags;

        /// <summary>
        /// Created once in the constructor and never replaced; AdjustParameter adds to it in
        /// IsStep7Project projects.
        /// </summary>
        private readonly Tags m_ReadOnlyTags;
        #region firmware version

        /// <summary>
        /// Prefers the firmware reported by the live handle's communication settings; without a
        /// handle it falls back to the "Firmware" parameter, and returns an empty string when that
        /// parameter is missing too.
        /// </summary>
        public string FirmwareRevision
        {
            get
            {
                if (Handle != null)
                {
                    return Handle.Communication.Firmware;
                }
                IProperty property = ParameterSetProperties.Get<IProperty>("Firmware");
                return property == null ? "" : property.Value.ToString();
            }
        }

        /// <summary>
        /// Unlike FirmwareRevision there is no fallback here, so the parameter set must contain a
        /// "ConnectionType" property.
        /// </summary>
        public string ConnectionType
        {
            get
            {
                return ParameterSetProperties.Get<IProperty>("ConnectionType").Value.ToString();
            }
        }

        #endregion firmware version

        /// <summary>
        /// The Mutex is created on first access and the same instance is returned afterwards.
        /// </summary>
        public Mutex Lock
        {
            get
            {
                return m_Lock ?? (m_Lock = new Mutex());
            }
        }

        /// <summary>
        /// Holds the outcome of the most recent CmdDeviceAction call; it is false after a null
        /// command or a refused connection.
        /// </summary>
        public bool CmdDeviceActionSucceed
        {
            get
            {
                return m_CmdDeviceActionSucceed;
            }
        }

        /// <summary>
        /// Becomes true only when the last connect attempt returned Cancelled or the processed
        /// request reported ActionStoppedByUser; a null command leaves the previous value in place.
        /// </summary>
        public bool CmdDeviceActionStoppedByUser
        {
            get
            {
                return m_CmdDeviceActionStoppedByUser;
            }
        }

        /// <summary>
        /// Saved password for remote device when checkbox "Do not ask again in this session" was checked.
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// Counter to prevent multiple request on device Master and its GW
        /// </summary>
        public int UseMasterCounter { get; set; }

        public IPeriodicalIdentityChecker IdentityChecker { get; set; }

        /// <summary>
        /// Guards both the lazy creation and the replacement of the communication channel, so a get
        /// and a set never interleave.
        /// </summary>
        private readonly object m_ComChannelLock = new object();

        /// <summary>
        /// The first get asks DependencyLookup for a registered "CommunicationChannelImpl"; if that
        /// yields nothing of type CommunicationChannel, a default CommunicationChannel bound to
        /// this device is built. Setting null makes the next get create a channel again.
        /// </summary>
        public ICommunicationChannel CommunicationChannel
        {
            get
            {
                lock (m_ComChannelLock)
                {
                    if (m_CommunicationChannel == null)
                    {
                        m_CommunicationChannel = DependencyLookup.Get("CommunicationChannelImpl", this) as CommunicationChannel ??
                                                 new CommunicationChannel(this);
                    }
                    return m_CommunicationChannel;
                }
            }
            set
            {
                lock (m_ComChannelLock)
                {
                    m_CommunicationChannel = value;
                }
            }
        }
        /// <summary>
        /// indicates whether the device is currently in polling state or not
        /// </summary>
        public bool IsPolling { get; set; }

        /// <summary>
        /// Represents a set of tags to be displayed by this device (written as "shown tags")
        /// </summary>
        public Tags Tags
        {
            get
            {
                return m_Tags;
            }
            set
            {
                m_Tags = value;
            }
        }

        /// <summary>
        /// Represents read only set of tags from type of this device (supported tags are not shown tags)
        /// </summary>
        internal Tags ReadOnlyTags { get { return m_ReadOnlyTags; } }

        /// <summary>
        /// The display text is backed by the "Name" parameter: the getter returns an empty string
        /// when it is missing, and the setter writes through SetValueRaw and does nothing when it
        /// is missing.
        /// </summary>
        public override string Text
        {
            get
            {
                IProperty nameProperty = ParameterSetProperties.Get<IProperty>("Name");
                return (nameProperty == null ? "" : nameProperty.Value.ToDisplayString());
            }
            set
            {
                IProperty nameProperty = ParameterSetProperties.Get<IProperty>("Name");
                if (nameProperty != null)
                    nameProperty.SetValueRaw(value);
            }
        }

        /// <summary>
        /// One factory shared by every device type, created in the static constructor.
        /// </summary>
        public static DeviceFactory DeviceFactory { get; private set; }

        /// <summary>
        /// ResetToDefaults resets only from this item onward in the property tree. With the base
        /// value null, its SkipWhile passes over every non-null tree item, so resetting reaches
        /// properties only when an override returns an item from the tree.
        /// </summary>
        internal virtual IParameterSetItem LastConfigProperty { get { return null; } }

        /// <summary>
        /// Created on first access as an ExpressionValueProviderDevice for this device; subclasses
        /// can put another provider in place through the protected setter.
        /// </summary>
        public IExpressionValueProvider ExpressionValueProvider
        {
            get { return m_ExpressionValueProvider ?? (m_ExpressionValueProvider = new ExpressionValueProviderDevice(this)); }
            protected set { m_ExpressionValueProvider = value; }
        }

        /// <summary>
        /// Starts true, so range adjusting is on until a caller switches it off.
        /// </summary>
        private bool m_ParameterValueRangeAdjust = true;
        /// <remarks>
        ///  Consumed by PLC device only. When deactivated, the whole property adjust-process will be reworked.
        /// </remarks>
        public bool ParameterValueRangeAdjust
        {
            get { return m_ParameterValueRangeAdjust; }
            set { m_ParameterValueRangeAdjust = value; }
        }
        /// <summary>
        /// Loading to the PC is offered only when the parameter set defines an
        /// "UploadConfiguration" command.
        /// </summary>
        public virtual bool IsLoadToPCSupported
        {
            get { return HasCommands("UploadConfiguration"); }
        }

        /// <summary>
        /// Loading to the device is offered only when the parameter set defines a
        /// "DownloadConfiguration" command.
        /// </summary>
        public virtual bool IsLoadToDeiceSupported
        {
            get { return HasCommands("DownloadConfiguration"); }
        }

        /// <summary>
        /// Backing field for Lock; it stays null until Lock is first read.
        /// </summary>
        private Mutex m_Lock;

        /// <summary>
        /// Written only by CmdDeviceAction.
        /// </summary>
        private bool m_CmdDeviceActionSucceed;

        /// <summary>
        /// Written only by CmdDeviceAction, on cancellation or from the processed request.
        /// </summary>
        private bool m_CmdDeviceActionStoppedByUser;

        /// <summary>
        /// Read and written only through the CommunicationChannel property, under m_ComChannelLock.
        /// </summary>
        private ICommunicationChannel m_CommunicationChannel;

        private IExpressionValueProvider m_ExpressionValueProvider;

        /// <summary>
        /// The feature-toggle visitor is accepted first, before either tag collection is created;
        /// after that the shown and read-only tag sets are built as two separate Tags instances.
        /// </summary>
        protected Device()
        {
            FeatureToggle.Accept(new TagFeatureVisitor(this));
            m_Tags = new Tags(this, Tags.TagsType.Tags);
            m_ReadOnlyTags = new Tags(this, Tags.TagsType.ReadOnlyTags);
        }

        /// <summary>
        /// GetCurrentMethod().DeclaringType is Device itself, so every subclass logs under the
        /// Device logger.
        /// </summary>
        static Device()
        {
            s_Logger = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
            DeviceFactory = new DeviceFactory();
        }

        /// <summary>
        /// AdjustRSInterface according to GW Protocol
        /// </summary>
        /// <param name="rsxxxInterface">Requested RS Interface</param>
        /// <param name="pcInterface"> Gateway receiving protocol</param>
        /// <param name="gatewayHandle">Gateway Device Handle</param>
        /// <param name="ethernetInterface">>Requested Ethernet Interface</param>
        private void AdjustRsInterfaceFromGateway(RSxxxInterface rsxxxInterface, string pcInterface, IProjectItemHandle gatewayHandle, EthernetInterface ethernetInterface = null)
        {
            // pcInterface says how the device is reached. The Ethernet-style cases configure a TCP
            // gateway and check its Modbus service. The gateway cases copy the gateway's address
            // and, for some, its serial settings. The default case treats the string as the local
            // COM port name.
            switch (pcInterface)
            {
                // These three labels share one path. It works on ethernetInterface when
                // GetEthernetGatewayInterface supplied one, otherwise on rsxxxInterface.
                case "OverGateway COM1":
                case "OverGateway COM2":
                case "Ethernet": //Loader, Gateway
                    // Without a gateway parent the interfaces are left exactly as the caller built
                    // them.
                    if (gatewayHandle == null)
                    {
                        return;
                    }
                    EthernetInterface gatewayInterface = null;

                    // The tcp->serial gateway must be updated with the IP-Address
                    Device tempGatewayDevice = gatewayHandle.GetBody<Device>();
                    // This is the Ethernet path: the gateway's Ethernet interface and its gateway
                    // port are attached to the caller's interface.
                    if (ethernetInterface != null)
                    {
                        ethernetInterface.GatewayInterface = tempGatewayDevice.GetEthernetInterface();
                        ethernetInterface.GatewayPort = ethernetInterface.GatewayInterface.GatewayPort;
                        if (ethernetInterface.GatewayInterface != null)
                        {
                            gatewayInterface = ethernetInterface.GatewayInterface;
                        }
                    }
                    else if (rsxxxInterface != null)
                    {
                        // This is the serial path: ethernetInterface is pointed at the gateway's
                        // interface, so the service-state block below runs on that interface too,
                        // and the protocol is forced to a Modbus gateway.
                        ethernetInterface = tempGatewayDevice.GetEthernetInterface();
                        rsxxxInterface.GatewayInterface = tempGatewayDevice.GetEthernetInterface();
                        rsxxxInterface.GatewayPort = rsxxxInterface.GatewayInterface.GatewayPort;
                        rsxxxInterface.GatewayProtocol = RSxxxInterface.GatewayProtocolType.ModbusGateway;
                        gatewayInterface = rsxxxInterface.GatewayInterface;
                    }

                    // If the gateway defines no such Command, the method returns before any
                    // service check, and IsGatewayServiceStopped keeps its earlier value.
                    var TempGatewayCheckModbusServiceStatus = tempGatewayDevice.GetParameterSet().DictionaryCommands["CheckModbusServiceStatus"] as Command;
                    if (TempGatewayCheckModbusServiceStatus == null)
                    {
                        return;
                    }
                    // Runs the status check through the gateway's own CmdDeviceAction with a quiet
                    // action and no progress bar; the returned result is not used, and only the
                    // service-state parameters read below matter.
                    tempGatewayDevice.CmdDeviceAction(TempGatewayCheckModbusServiceStatus, action =>
                    {
                        action.IsQuiet = true;
                        action.DisableProgressBar = true;
                    });

                    // All four addresses and ports are read without null checks, so the gateway's
                    // parameter set must define them.
                    string specifiedExternalGatewayIpAddress = tempGatewayDevice.ParameterSetProperties.Get<IProperty>("ExternalIpAddress").Value.ToString();
                    string specifiedExternalGatewayHttpPort = tempGatewayDevice.ParameterSetProperties.Get<IProperty>("ExternalHttpPort").Value.ToString();
                    string specifiedInternalGatewayIpAddress = tempGatewayDevice.ParameterSetProperties.Get<IProperty>("InternalIpAddress").Value.ToString();
                    string specifiedInternalGatewayHttpPort = tempGatewayDevice.ParameterSetProperties.Get<IProperty>("InternalHttpPort").Value.ToString();

                    if (ethernetInterface != null)
                    {
                        ethernetInterface.GatewayName = tempGatewayDevice.Name;
                        if (gatewayInterface != null)
                        {
                            if (gatewayInterface.HostAddress.IpAddress.ToString() == specifiedExternalGatewayIpAddress &&
                                gatewayInterface.HttpPort.ToString() == specifiedExternalGatewayHttpPort)
                            {
                                IParameterSetItemValue tempGatewayCheckModbusServiceParameter = tempGatewayDevice.ParameterSetProperties.Get<IProperty>("ExternalModbusGateway_ServiceState").Value;
                                // Any service-state value other than "2" marks the service stopped
                                // and ends the method; the value "2" leaves the flag as it was
                                // instead of clearing it.
                                if (tempGatewayCheckModbusServiceParameter != null && tempGatewayCheckModbusServiceParameter.Value.ToString() != "2")
                                {
                                    ethernetInterface.IsGatewayServiceStopped = true;
                                    return;
                                }
                            }
                            else if (gatewayInterface.HostAddress.IpAddress.ToString() == specifiedInternalGatewayIpAddress &&
                                     gatewayInterface.HttpPort.ToString() == specifiedInternalGatewayHttpPort)
                            {
                                IParameterSetItemValue tempGatewayCheckModbusServiceParameter = tempGatewayDevice.ParameterSetProperties.Get<IProperty>("InternalModbusGateway_ServiceState").Value;
                                if (tempGatewayCheckModbusServiceParameter != null && tempGatewayCheckModbusServiceParameter.Value.ToString() != "2")
                                {
                                    ethernetInterface.IsGatewayServiceStopped = true;
                                    return;
                                }
                            }
                            else
                            {
                                // Only an address and port that match neither the external nor the
                                // internal setting clear the stopped flag.
                                ethernetInterface.IsGatewayServiceStopped = false;
                            }
                        }
                    }
                    break;
                // This case and the ones after it write to rsxxxInterface, so they rely on being
                // called from GetRSxxxInterface, which always passes a non-null interface.
                case "OverGateway":
                    if (gatewayHandle == null)
                    {
                        return;
                    }
                    // The tcp->serial gateway must be updated with the IP-Address
                    Device tempGatewayDevice1 = gatewayHandle.GetBody<Device>();
                    // GatewaySerial maps to SerialGateway and GatewayModbus to ModbusGateway; any
                    // other gateway protocol leaves GatewayProtocol at the value it already had.
                    switch (tempGatewayDevice1.GetRSxxxInterface().Protocol)
                    {
                        case SerialProtocolType.GatewaySerial:
                            rsxxxInterface.GatewayProtocol = RSxxxInterface.GatewayProtocolType.SerialGateway;
                            break;
                        case SerialProtocolType.GatewayModbus:
                            rsxxxInterface.GatewayProtocol = RSxxxInterface.GatewayProtocolType.ModbusGateway;
                            break;
                    }
                    rsxxxInterface.GatewayInterface = tempGatewayDevice1.GetEthernetInterface();
                    rsxxxInterface.GatewayPort = gatewayHandle.Communication.Tcp.GatewayPort;
                    break;
                // Same as OverGateway but the protocol is always a Modbus gateway, and the serial
                // settings stay those of the device itself.
                case "OverPowerCenter1000":
                    if (gatewayHandle == null)
                    {
                        return;
                    }
                    Device tempGatewayDevice11 = gatewayHandle.GetBody<Device>();
                    rsxxxInterface.GatewayProtocol = RSxxxInterface.GatewayProtocolType.ModbusGateway;
                    rsxxxInterface.GatewayInterface = tempGatewayDevice11.GetEthernetInterface();
                    rsxxxInterface.GatewayPort = gatewayHandle.Communication.Tcp.GatewayPort;
                    break;

                // Besides the gateway address, the serial line settings are copied from the
                // gateway: the COM port from the gateway's own GetRSxxxInterface, and baud rate,
                // format and protocol from its RS485 settings.
                case "OverBDS":
                    if (gatewayHandle == null)
                    {
                        return;
                    }
                    // The modbus loader should be updated with modbus gateway configureation
                    Device tempGatewayDevice2 = gatewayHandle.GetBody<Device>();
                    rsxxxInterface.GatewayProtocol = RSxxxInterface.GatewayProtocolType.ModbusGateway;
                    rsxxxInterface.GatewayInterface = tempGatewayDevice2.GetEthernetInterface();
                    rsxxxInterface.GatewayPort = gatewayHandle.Communication.Tcp.GatewayPort;
                    rsxxxInterface.ComPort = tempGatewayDevice2.GetRSxxxInterface().ComPort;
                    rsxxxInterface.BaudRate = gatewayHandle.Communication.Rs485.BaudRate;
                    rsxxxInterface.Format = gatewayHandle.Communication.Rs485.Format;
                    rsxxxInterface.Protocol = gatewayHandle.Communication.Rs485.Protocol;
                    break;
                // No Ethernet gateway is set for these two cases; the COM port is the gateway's
                // own PCInterface, and the serial settings are the gateway's RS485 values.
                case "OverTD":
                case "OverTD400":  // The modbus UDC loader should be updated with modbus TD configureation
                    if (gatewayHandle == null)
                    {
                        return;
                    }

                    rsxxxInterface.GatewayProtocol = RSxxxInterface.GatewayProtocolType.ModbusGateway;
                    rsxxxInterface.ComPort = gatewayHandle.Communication.PCInterface;
                    rsxxxInterface.BaudRate = gatewayHandle.Communication.Rs485.BaudRate;
                    rsxxxInterface.Format = gatewayHandle.Communication.Rs485.Format;
                    rsxxxInterface.Protocol = gatewayHandle.Communication.Rs485.Protocol; // TD only allows modbus connection
                    break;

                // Example: a pcInterface of "COM3" simply becomes the COM port; the gateway handle
                // is not consulted here.
                default: // The com port come from the loader
                    rsxxxInterface.ComPort = pcInterface;
                    break;
            }
        }

        /// <summary>
        /// Subclasses can supply a different action; the base creates a DeviceStandardAction named
        /// "Standard".
        /// </summary>
        public virtual DeviceAction GetStandardDeviceAction() => new DeviceStandardAction(this, "Standard");

        /// <summary>
        /// Needs a live Handle, because it goes straight to Handle.Communication.
        /// </summary>
        public ComInterfaceEnum GetCommunicationType()
        {
            return Handle.Communication.GetCommunicationType();
        }

        /// <summary>
        /// The base device has no Ethernet interface; AdjustRsInterfaceFromGateway calls this on
        /// gateway devices to obtain their address.
        /// </summary>
        public virtual EthernetInterface GetEthernetInterface()
        {
            return null;
        }

        /// <summary>
        /// The device reference comes from the "TpfDeviceCommReference" property, or an empty
        /// string when it is missing; the server ProgId comes from the project, and FlexibleAccess
        /// is always false.
        /// </summary>
        public virtual Step7Interface GetStep7Interface()
        {
            return new Step7Interface
            {
                DeviceReference = PropertiesAccess.GetString("TpfDeviceCommReference", ""),
                CommServerProgId = Project.CommServerProgId,
                FlexibleAccess = false
            };
        }

        /// <summary>
        /// A device below a gateway uses the gateway parent's bus address instead of its own.
        /// </summary>
        public S7DosInterface GetS7DosInterface()
        {
            // (address, baudRate, protocol, format)
            int profibusAddress = Handle.Communication.Profibus.Address;
            IProjectItemHandle tempHandle = Handle.GetGatewayParent();
            if(tempHandle.IsNotNull())
            {
                profibusAddress = tempHandle.Communication.Profibus.Address;
            }

            // The int is cast to byte; in an unchecked context only the low 8 bits survive, so 300
            // would become 44.
            return new S7DosInterface()
            {
                ProfibusAddress = (byte)profibusAddress
            };
        }

        /// <summary>
        /// Creates RS485 sublayer ISO protocol structure.
        /// </summary>
        /// <returns> Sublayer ISO protocol structure </returns>
        public RSxxxInterface GetRSxxxInterface()
        {
            // Starts from the device's own Modbus address and RS485 settings; the gateway handling
            // below may overwrite them.
            var rsxxxInterface = new RSxxxInterface
            {
                Address = (byte)Handle.Communication.ModbusAddress,
                BaudRate = Handle.Communication.Rs485.BaudRate,
                Protocol = Handle.Communication.Rs485.Protocol,
                Format = Handle.Communication.Rs485.Format,
            };

            //ComPort is never set if Ethernet is selected.
            string pcInterface = Handle.Communication.PCInterface;

            // Walks up at most three gateway levels. For device D under G1 under G2, pcInterface
            // becomes G1's PCInterface and the gateway becomes G2; if G2 has a parent G3,
            // pcInterface becomes G2's and the gateway becomes G3. With a single parent, D's own
            // pcInterface and G1 are kept.
            IProjectItemHandle gatewayHandle = Handle.GetGatewayParent();

            if (gatewayHandle != null && gatewayHandle.GetGatewayParent() != null)
            {
                pcInterface = gatewayHandle.Communication.PCInterface;
                gatewayHandle = gatewayHandle.GetGatewayParent();
                if (gatewayHandle.GetGatewayParent().IsNotNull())
                {
                    pcInterface = gatewayHandle.Communication.PCInterface;
                    gatewayHandle = gatewayHandle.GetGatewayParent();
                }

                // When the top gateway reached is a UDC, the Modbus address is replaced by the
                // device's external identifier, also cast to byte.
                if (gatewayHandle.TypeId == TypeId.UDC)
                {
                    rsxxxInterface.Address = (byte)Handle.Communication.ExternalIdentifier;
                }
            }

            // gatewayHandle is null when the device has no gateway parent; then only the default
            // case has an effect and the other cases return early.
            AdjustRsInterfaceFromGateway(rsxxxInterface, pcInterface, gatewayHandle);

            return rsxxxInterface;
        }

        /// <summary>
        /// The same interface instance is returned after AdjustRsInterfaceFromGateway has filled in
        /// its gateway fields; no serial interface is passed in.
        /// </summary>
        public EthernetInterface GetEthernetGatewayInterface(EthernetInterface ethernetInterface, string pcInterface, IProjectItemHandle gatewayHandle)
        {
            AdjustRsInterfaceFromGateway(null, pcInterface, gatewayHandle, ethernetInterface);

            return ethernetInterface;
        }

        /// <summary>
        /// returns the datetimeformat value from the device property of a device
        /// </summary>
        /// <returns></returns>
        public virtual int GetDateFormatValue()
        {
            // Falls back to 0 when the parameter set has no "DateFormat" property.
            IDeviceProperty DateFormatTimeProperty = ParameterSetProperties.Get<IDeviceProperty>("DateFormat");

            return DateFormatTimeProperty == null ? 0 : DateFormatTimeProperty.Value.ToInt();
        }

        /// <summary>
        /// The base device reports no such interface; subclasses that have one override this.
        /// </summary>
        public virtual bool HasPROFINETInterface()
        {
            return false;
        }

        /// <summary>
        /// The base treats every element as valid data, whatever its status bits.
        /// </summary>
        public virtual DataTransfer EvaluateStatusBit(ICompoundElement crumb)
        {
            return DataTransfer.ValidData;
        }

        /// <summary>
        /// The base returns a plain ChannelDescriptor around the channel.
        /// </summary>
        public virtual IChannelDescriptor GetChannelDescriptor(IChannel channel)
        {
            return new ChannelDescriptor(channel);
        }

        /// <summary>
        /// Empty unless a subclass yields registers to refresh.
        /// </summary>
        public virtual IEnumerable<IRuntimeInfo> GetRegisterForTripLogUpdate()
        {
            yield break;
        }

        /// <summary>
        /// Empty unless a subclass yields registers to refresh.
        /// </summary>
        public virtual IEnumerable<IRuntimeInfo> GetRegisterForLoadProfileUpdate()
        {
            yield break;
        }

        public void InvokeSecuritySettingsUpdated()
        {
            // The handler is copied to a local first, so a subscriber removed between the null
            // check and the call cannot cause a null invocation.
            var handler = SecuritySettingsUpdated;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        public void UpdateSecurityProperties()
        {
            // The same local-copy pattern as InvokeSecuritySettingsUpdated.
            var handler = SecurityPropertiesUpdated;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Represents required community for the command: <br/>
        /// 1. Connects to the device using specified command <br/>
        /// 2. Calls command and returns state of that call <br/>
        /// 3. Finalizes connection with the device using specified command  <br/>
        /// 4. Returns the result of the command call
        /// </summary>
        public bool CmdDeviceAction(Command command, Action<DeviceAction> initDeviceAction = null)
        {
            // A null command fails at once and leaves the stopped-by-user flag unchanged.
            if (command == null)
            {
                m_CmdDeviceActionSucceed = false;
                return false;
            }

            // initDeviceAction lets the caller configure the DeviceAction before connecting; for
            // example, the gateway service check sets IsQuiet and DisableProgressBar.
            CommunicationState result = CommunicationChannel.Connect(command.Name, command.ActionText, initDeviceAction);
            // On a refused or cancelled connection, Disconnect is not called, and the stopped flag
            // is true only for Cancelled; every other state goes on to process the request.
            if (result == CommunicationState.Disconnected || result == CommunicationState.Cancelled)
            {
                m_CmdDeviceActionSucceed = false;
                m_CmdDeviceActionStoppedByUser = result == CommunicationState.Cancelled;
                return false;
            }

            try
            {
                // The request is created only after connecting, and both flags are taken from it
                // after processing, so they describe this call alone.
                IRequest request = CommunicationChannel.CreateRequest(command.Name);
                var crReturnCode = CommunicationChannel.Process(request);
                m_CmdDeviceActionSucceed = request.ActionSucceed;
                m_CmdDeviceActionStoppedByUser = request.ActionStoppedByUser;
                return crReturnCode;
            }
            finally
            {
                // Runs whenever Connect went through, even if Process throws, so the connection is
                // always released.
                CommunicationChannel.Disconnect(command.Name);
            }
        }

        public Type GetDeviceActionByCommandName(string commandName)
        {
            // Searches the executing assembly for a class whose name equals commandName and whose
            // namespace contains the runtime type's namespace plus ".Action". Example: a device in
            // N.Dev and command "Reset" matches a class Reset in N.Dev.Action, and also one in
            // N.Dev.Actions, because Contains is used. Returns null when nothing matches.
            return
                System.Reflection.Assembly.GetExecutingAssembly()
                    .GetLoadableTypes()
                    .Where(
                        types =>
                            types.IsClass && types.Namespace != null &&
                            types.Namespace.Contains(GetType().Namespace + ".Action") && types.Name.Equals(commandName))
                    .FirstOrDefault();
        }

        /// <summary>
        /// Returns DeviceСonnector for specified deviceProperty with settled RequestInfoProviders appropriate for capability to send and receive particular property
        /// </summary>
        public DeviceConnector GetDeviceConnector(IDeviceProperty deviceProperty)
        {
            // Read is mapped only when the property can be received, and Write, SingleWrite and
            // ProtectedWrite only when it can be sent; for example, a receive-only property gets
            // one entry.
            var modbusFunctionCodes = new Dictionary<RequestTypeEnum, ModbusFunctionCodeEnum>();

            if (deviceProperty.CanReceive)
            {
                modbusFunctionCodes.Add(RequestTypeEnum.Read, ModbusFunctionCodeEnum.Read);
            }

            if (deviceProperty.CanSend)
            {
                modbusFunctionCodes.Add(RequestTypeEnum.Write, ModbusFunctionCodeEnum.Write);
                modbusFunctionCodes.Add(RequestTypeEnum.SingleWrite, ModbusFunctionCodeEnum.SingleWrite);
                modbusFunctionCodes.Add(RequestTypeEnum.ProtectedWrite, ModbusFunctionCodeEnum.ProtectedWrite);
            }

            // A property that can neither be sent nor received gets no connector, so callers must
            // handle null.
            if (modbusFunctionCodes.Count == 0)
            {
                return null;
            }

            DeviceConnector sci = new DeviceConnector();

            // The connector is tagged with the property name, and the provider's RequestSource
            // points back to the connector, so each can reach the other.
            sci.Tag = deviceProperty.Name; // Mark device property
            sci.DeviceProperty = deviceProperty;
            sci.RequestInfoProvider = new ModbusRequestInfoProvider(deviceProperty, modbusFunctionCodes);
            sci.RequestInfoProvider.RequestSource = sci;

            return sci;
        }

        private static bool AreAllParameterSetsLoaded()
        {
            // For every TypeId, reads a static "IsParameterSetLoaded" property by reflection;
            // types without it are skipped. The result is true unless some type reports false, so
            // it is also true when no type has the property.
            return
                 !TypeId.GetAll()
                    .Select(x => x.ToType().GetProperty("IsParameterSetLoaded"))
                    .Where(info => info != null).Select(info => (bool)info.GetValue(null, null)).Any(a => a == false);
        }

        /// <summary>
        /// When everything is already loaded, the action runs at once on the calling thread.
        /// Otherwise a 100 ms System.Timers.Timer polls, and the action then runs on the timer's
        /// thread.
        /// </summary>
        internal static void OnAllParameterSetsLoaded(System.Action action)
        {
            if (AreAllParameterSetsLoaded())
            {
                action();
                return;
            }
            var timer = new System.Timers.Timer(100);
            timer.Elapsed += (s, e) =>
                {
                    // The timer is paused during the check so ticks cannot overlap; it restarts
                    // only while loading is unfinished, and it keeps polling with no limit.
                    timer.Enabled = false;
                    var succes = AreAllParameterSetsLoaded();
                    timer.Enabled = !succes;

                    if (succes)
                    {
                        // On success the timer is disposed before the action runs, so the action
                        // runs once.
                        timer.Dispose();
                        action();
                    }
                };
            timer.Enabled = true;
        }

        public void AdjustParameter()
        {
            // While dependencies are suspended on the handle, the call returns without adjusting
            // anything.
            if (Handle.SuspendDependenciesCount > 0)
            {
                return;
            }

            // Every change below happens inside the scope returned by BeginUpdate, and that scope
            // is disposed even if an adjustment throws.
            using (BeginUpdate())
            {
                if (Project != null)
                {
                    if (Project.IsStep7Project)
                    {
                        // The "Step7" tag is added to both tag sets in IsStep7Project projects,
                        // but nothing here removes it; "ShowVersions" is switched on or off to
                        // follow the project flag.
                        ReadOnlyTags.Add("Step7");
                        Tags.Add("Step7");
                    }

                    Tags.Update(Project.IsShowVersions, "ShowVersions");
                }

                // Handle-level dependencies run first; then each property goes through the virtual
                // AdjustProperty, so overrides see every property.
                GetParameterDependencies().AdjustHandle(this);

                foreach (var item in ParameterSetProperties.GetAll())
                {
                    AdjustProperty(item);
                }
            }
        }

        public virtual void AdjustProperty(IParameterSetItem item)
        {
            GetParameterDependencies().Adjust(this, item);
        }

        /// <summary>
        /// Returns null when the parameter set has no "ConnectionType" property.
        /// </summary>
        public virtual IProperty GetConnectorType()
        {
            return ParameterSetProperties.Get<IProperty>("ConnectionType");
        }

        /// <summary>
        /// Returns null when the parameter set has no "UsageType" property.
        /// </summary>
        public virtual IProperty GetLED_UsageType() // LED UsageType-Dropdownlist range workaround
        {
            return ParameterSetProperties.Get<IProperty>("UsageType");
        }

        /// <summary>
        /// The base builds the list straight from the property, with no filtering.
        /// </summary>
        internal virtual IDropDownList GetFilteredDropDownCollection(IProperty property)
        {
            return DropDownListInstance.Create(property);
        }

        public bool HasCommands(params string[] commands)
        {
            // True only when every named command exists; called with no names, All returns true.
            return commands.All(x => ParameterSet.DictionaryCommands.ContainsKey(x));
        }

        /// <summary>
        /// Checks of the provided TP Module Firmware Version for compatibility with Device
        /// </summary>
        public virtual bool IsCompatibleModulePackage(string package)
        {
            // The base accepts any package.
            return true;
        }

        internal virtual bool IsDropDownListItemFiltered(IProperty property)
        {
            var dropDownList = property.DropDownCollection;
            // Looks up the drop-down entry whose value member equals the property's current value.
            var dropDownValue = dropDownList.FindItemByValueMember(property.Value.ToString());
            if (dropDownValue != null) s_Logger.DebugFormat("IsDropDownListItemFiltered 0th element of DropdownCollection: '{0}' with DisplayText '{1}'", dropDownValue.Name, dropDownValue.DisplayMember);

            // A value with no matching entry counts as filtered, just like an entry that reports
            // itself filtered for this list name.
            return (dropDownValue == null || (dropDownValue.IsFiltered(property, dropDownList.Name)));
        }

        /// <summary>
        /// Sets all parameters to default values. Final state of the device is corresponded to last soft settings change.
        /// </summary>
        internal void ResetToDefaults()
        {
            // START Step 7 Specific
            // these parameters are configured by step 7 (SimaticManger) and have to be ignored for resetting to default.
            HashSet<string> namesToIgnore = new HashSet<string>();
            // In IsStep7Project projects, the names TpfDeviceProperties returns for this handle
            // are skipped, so those parameters keep their values.
            if (Project.IsStep7Project)
            {
                namesToIgnore = TpfDeviceProperties.GetNames(Handle).ToHashSet();
            }
            // END Step 7 Specific

            foreach (var item in ParameterSetProperties.GetTree()
                         .SkipWhile(x => x != LastConfigProperty)
                         .SelectMany(x => x.GetAllChildren())
                         .Where(x => !namesToIgnore.Contains(x.Name)).OfType<IProperty>())
            {
                // Covers the tree from LastConfigProperty onward, including that item, flattened
                // through GetAllChildren, without ignored names and only IProperty items. Example:
                // for a tree [A, B, C] with LastConfigProperty B, the children of B and C are
                // reset.
                item.Value.SetDefault();
            }

            // Dependencies are recomputed after the defaults are written, and then listeners are
            // told. If dependencies are suspended, AdjustParameter does nothing but the event
            // still fires.
            AdjustParameter();
            TriggerParameterSetChanged();
        }

        /// <summary>
        /// Raises the event here first, then calls the same method on each gateway child, and each
        /// child does the same for its own children, so the whole subtree below this device is
        /// notified depth first.
        /// </summary>
        public void TriggerParameterSetChanged()
        {
            if (ParameterSetChanged != null)
            {
                ParameterSetChanged(this, new EventArgs());
            }
            if (Handle != null)
            {
                foreach (var gwChild in Handle.GetGatewayChildren())
                {
                    gwChild.GetRawBody<Device>().TriggerParameterSetChanged();
                }
            }
        }

        /// <summary>
        /// Only this device's listeners are notified, not its gateway children.
        /// </summary>
        public void TriggerParameterSetDifferent()
        {
            if (ParameterSetDifferent != null)
            {
                ParameterSetDifferent(this, new EventArgs());
            }
        }

        internal void TriggerTagsChanged(Tags.TagsType type, Tags oldTags)
        {
            // Listeners get the old tags and a clone of the current m_Tags, so later changes to
            // the live set do not change what they received.
            this.Project.GetNotificationProvider().FireItemTagsChanged(Handle, type, oldTags, m_Tags.Clone());
        }

        /// <summary>
        /// No-op in the base.
        /// </summary>
        public virtual void UpdateVariantValues()
        {
        }

        /// <summary>
        /// Explicit interface member that forwards to the public AdjustParameter.
        /// </summary>
        void ISuspendParameterChanges.AdjustParameter()
        {
            AdjustParameter();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="registerAddress"></param>
        /// <returns>absolute address</returns>
        public virtual ushort GetRegisterAddress(IRegisterAddress registerAddress)
        {
            // The base returns the register address unchanged as the absolute address.
            return registerAddress.RegisterAddress;
        }

        public virtual StopBits StopBitsFromInt(int bits)
        {
            // A direct cast to System.IO.Ports.StopBits: 1 gives One, 2 gives Two and 0 gives
            // None.
            return (StopBits)bits;
        }

        public virtual BaudRate BaudrateFromTransportValue(ushort[] value)
        {
            // The register words are first joined into one integer and then mapped; for example, a
            // value of 2 gives 19200 baud, and an unknown code throws.
            int intValue = TransportValueConverter.TransportValueToInt32(value);
            BaudRate baudRate = BaudrateFromInt((int)intValue);
            if (baudRate != BaudRate.Empty)
                return baudRate;
            else
                throw new Exception("Unknown baudrate: " + value[1]);
        }

        public virtual BaudRate BaudrateFromContentValue(byte[] value)
        {
            // Only byte 1 is read and byte 0 is ignored, which pairs with BaudrateToContentValue
            // writing {0, code}; for example, {0, 3} gives 38400.
            BaudRate baudRate = BaudrateFromInt(value[1]);
            if (baudRate != BaudRate.Empty)
                return baudRate;
            else
                throw new Exception("Unknown baudrate: " + value[1]);
        }

        /// <summary>
        /// Codes 0 to 5 map in order to 4800, 9600, 19200, 38400, 57600 and 115200 baud; any other
        /// code gives Empty, which the callers turn into an exception.
        /// </summary>
        public virtual BaudRate BaudrateFromInt(int baudRate)
        {
            switch (baudRate)
            {
                case 0x00:
                    return BaudRate.BaudRate4800;
                case 0x01:
                    return BaudRate.BaudRate9600;
                case 0x02:
                    return BaudRate.BaudRate19200;
                case 0x03:
                    return BaudRate.BaudRate38400;
                case 0x04:
                    return BaudRate.BaudRate57600;
                case 0x05:
                    return BaudRate.BaudRate115200;
                default:
                    return BaudRate.Empty;
            }
        }

        public virtual Format BitSettingsFromTransportValue(ushort[] value)
        {
            // The same register-to-integer path as for baud rate; for example, 3 gives 8N1.
            int intValue = TransportValueConverter.TransportValueToInt32(value);
            Format format = BitSettingsFromInt(intValue);
            if (format != Format.Empty)
                return format;
            else
                throw new Exception("Unknown bitsettings: " + intValue);
        }

        public virtual Format BitSettingsFromContentValue(byte[] value)
        {
            // Only byte 1 is read; for example, {0, 1} gives 8E1.
            Format format = BitSettingsFromInt(value[1]);
            if (format != Format.Empty)
                return format;
            else
                throw new Exception("Unknown bitsettings: " + value[1]);
        }


        /// <summary>
        /// Codes 0 to 3 map to 8N2, 8E1, 8O1 and 8N1; anything else gives Empty.
        /// </summary>
        public virtual Format BitSettingsFromInt(int bitSettings)
        {
            switch (bitSettings)
            {
                case 0x00:
                    return Format.Format8N2;
                case 0x01:
                    return Format.Format8E1;
                case 0x02:
                    return Format.Format8O1;
                case 0x03:
                    return Format.Format8N1;
                default:
                    return Format.Empty;
            }
        }

        public virtual string IpAddressFromTransportValue(ushort[] value)
        {
            // Converts the register words to an IPAddress and returns its text form.
            return TransportValueConverter.TransportValueToIPAddress(value).ToString();
        }

        public virtual string MacAddressFromTransportValue(ushort[] value)
        {
            // Converts the register words to a MAC address and returns its text form.
            return TransportValueConverter.TransportValueToMACAddress(value).ToString();
        }

        public virtual ushort[] IpAddressToTransportValue(string value)
        {
            // The reverse of IpAddressFromTransportValue, producing register words from text.
            return TransportValueConverter.IPAddressToTransportValue(value);
        }

        public virtual IPAddress IpAddressFromString(string value)
        {
            // Parses the text through TransportValueConverter rather than IPAddress.Parse.
            return TransportValueConverter.GetIPAddress(value);
        }

        public virtual HostAddress HostAddressFromString(string value)
        {
            // Wraps the parsed IP address in a HostAddress.
            return HostAddress.FromIpAddress(IpAddressFromString(value));
        }

        public virtual DeviceVersion FirmwareVersionFromTransportValue(ushort[] value)
        {
            // Turns register words into a DeviceVersion.
            return TransportValueConverter.TransportValueToVersion(value);
        }

        public virtual ushort[] BaudrateToTransportValue(BaudRate baudRate)
        {
            // byte.MaxValue is the unknown-rate sentinel; for example, 57600 gives code 4, which
            // is then spread into register words.
            byte baudRateValue = BaudrateToByte(baudRate);
            if (baudRateValue == byte.MaxValue)
            {
                throw new Exception("Unknown baudrate: " + baudRate.ToValue());
            }

            return TransportValueConverter.Int32ToTransportValue(baudRateValue);
        }

        public virtual byte[] BaudrateToContentValue(BaudRate baudRate)
        {
            // For example, 9600 gives code 1, so the content is {0, 1}.
            byte baudRateValue = BaudrateToByte(baudRate);
            if (baudRateValue == byte.MaxValue)
            {
                throw new Exception("Unknown baudrate: " + baudRate.ToValue());
            }

            return new byte[] { 0, baudRateValue };
        }

        /// <summary>
        /// The reverse of BaudrateFromInt, keyed on the numeric baud rate; any rate not in the
        /// table gives byte.MaxValue.
        /// </summary>
        public virtual byte BaudrateToByte(BaudRate baudRate)
        {
            switch (baudRate.ToValue())
            {
                case 4800:
                    return 0x00;
                case 9600:
                    return 0x01;
                case 19200:
                    return 0x02;
                case 38400:
                    return 0x03;
                case 57600:
                    return 0x04;
                case 115200:
                    return 0x05;
                default:
                    return byte.MaxValue;
            }
        }

        public virtual ushort[] BitSettingsToTransportValue(Format format)
        {
            // The same sentinel check as for baud rate, so an unknown format throws before
            // anything is encoded.
            byte bitSettingValue = BitSettingsToByte(format);
            if (bitSettingValue == byte.MaxValue)
            {
                throw new Exception("Unknown bit settings: " + format.ToDisplayString());
            }

            return TransportValueConverter.Int32ToTransportValue(bitSettingValue);
        }

        public virtual byte[] BitSettingsToContentValue(Format format)
        {
            // For example, 8O1 gives code 2, so the content is {0, 2}.
            byte bitSettingValue = BitSettingsToByte(format);
            if (bitSettingValue == byte.MaxValue)
            {
                throw new Exception("Unknown bit settings: " + format.ToDisplayString());
            }

            return new byte[] { 0, bitSettingValue };
        }

        public virtual byte BitSettingsToByte(Format format)
        {
            // Matches on the display string, so it must read exactly "8N2", "8E1", "8O1" or "8N1"
            // to get codes 0 to 3.
            switch (format.ToDisplayString())
            {
                case "8N2":
                    return 0x00;
                case "8E1":
                    return 0x01;
                case "8O1":
                    return 0x02;
                case "8N1":
                    return 0x03;
                default:
                    return byte.MaxValue;
            }
        }

        public virtual SerialProtocolType SerialProtocolFromInt(int value)
        {
            // A plain cast: integers without a named member pass through unchanged instead of
            // failing.
            return (SerialProtocolType)value;
        }

        public virtual int SerialProtocolToInt(SerialProtocolType serialProtocolType)
        {
            // A plain cast back to the underlying integer.
            return (int)serialProtocolType;
        }

        /// <summary>
        /// Identity mapping in the base.
        /// </summary>
        public virtual int TcpProtocolFromInt(int value)
        {
            return value;
        }

        /// <summary>
        /// Identity mapping in the base.
        /// </summary>
        public virtual int TcpProtocolToInt(int tcpProtocolType)
        {
            return tcpProtocolType;
        }
        /// <summary>
        /// No-op hook in the base.
        /// </summary>
        public virtual void EnterMeasuringValuesCockpit()
        {
        }

        /// <summary>
        /// No-op hook in the base.
        /// </summary>
        public virtual void LeaveMeasuringValuesCockpit()
        {
        }

        public List<IChannel> GetResetableCounterList(bool energyCounters = false)
        {
            var result = new List<IChannel>();

            // prepare data
            IEnumerable<IChannel> channels;
            // With energyCounters set, only energy counters are taken; otherwise plain counters,
            // hour counters and energy counters are taken, so energy counters appear in both
            // lists.
            if (energyCounters)
            {
                channels = ParameterSetChannels.GetAll<IChannel>().Where(item => item.MeasurementType == MeasurementType.EnergyCounter);
            }
            else
            {
                channels = ParameterSetChannels.GetAll<IChannel>().Where(
                    item => item.MeasurementType == MeasurementType.Counter || item.MeasurementType == MeasurementType.CounterInHours || item.MeasurementType == MeasurementType.EnergyCounter);
            }
            // Only active channels that no firmware, tag or connection-type filter hides and that
            // can be sent are kept.
            IEnumerable<IChannel> shadowChannels = from item in channels
                                                   where item.Active && !item.FilteredBySupportedFirmware() && !item.FilteredBySupportedTags() && !item.FilteredBySupportedConnectionType() && item.CanSend
                                                   select item;

            // The query is materialized first; each channel is then cast to IRuntimeInfo itself
            // and refreshed with its current value before it is added.
            foreach (IChannel item in shadowChannels.ToArray())
            {
                IRuntimeInfo channelRuntimeinfo = (IRuntimeInfo)item;
                ChannelValueEventArgs valueArgs = channelRuntimeinfo.GetChannelValue();
                channelRuntimeinfo.UpdateData(valueArgs);
                result.Add(item);
            }

            return result;
        }

        /// <summary>
        /// Both out lists are assigned before the loop and filled together, so index i of
        /// channelCollection pairs with index i of sourceChannelCollection.
        /// </summary>
        public void GetCopyableCounterList(out List<IChannel> channelCollection, out List<IChannel> sourceChannelCollection)
        {
            var localCollection = new List<IChannel>();
            var sourceCollection = new List<IChannel>();

            channelCollection = localCollection;
            sourceChannelCollection = sourceCollection;

            // prepare channel lists
            var counterCollection = from item in ParameterSetChannels.GetAll<IChannel>()
                                    where item.MeasurementType == MeasurementType.Counter || item.MeasurementType == MeasurementType.EnergyCounter
                                    where item.Active && !item.FilteredBySupportedFirmware() && !item.Internal && item.Name.Contains("CopyOf")
                                    select item;
            foreach (IChannel item in counterCollection.ToList())
            {
                // Unlike GetResetableCounterList, this uses the channel's shadow runtime object.
                IRuntimeInfo channelRuntimeinfo = item.GetShadow<IRuntimeInfo>();
                ChannelValueEventArgs valueArgs = channelRuntimeinfo.GetChannelValue();
                channelRuntimeinfo.UpdateData(valueArgs);
                localCollection.Add((IChannel)channelRuntimeinfo);

                // The source is named by removing every "CopyOf"; for example,
                // "CopyOfEnergyImport" pairs with "EnergyImport", which is refreshed the same way.
                var itemName = channelRuntimeinfo.Name.Replace("CopyOf", "");
                var itemSource = ParameterSetChannels.Get<IChannel>(itemName).GetShadow<IRuntimeInfo>();
                valueArgs = itemSource.GetChannelValue();
                itemSource.UpdateData(valueArgs);
                sourceCollection.Add((IChannel)itemSource);
            }
        }

        #region Date/Time methods

        public virtual DateTime TransportValueToDateTime(ushort[] value)
        {
            // Turns register words into a DateTime.
            return TransportValueConverter.TransportValueToDateTime(value);
        }

        public virtual ushort[] DateTimeToTransportValue(DateTime value)
        {
            // Turns a DateTime into register words.
            return TransportValueConverter.DateTimeToTransportValue(value);
        }

        public virtual DateTime CrumbsToDateTime(byte[] value)
        {
            // Turns a byte-form value into a DateTime.
            return TransportValueConverter.CrumbsToDateTime(value);
        }

        public virtual byte[] DateTimeToCrumbs(DateTime value)
        {
            // Turns a DateTime into its byte form.
            return TransportValueConverter.DateTimeToCrumbs(value);
        }

        public string DeviceTimestampToString(DateTime timestamp)
        {
            // Formats a UTC timestamp through a device-dependent extension method on this device.
            return this.ConvertUtcToDeviceDependent(timestamp);
        }

        public virtual DateTime UtcToLocal(DateTime timestamp)
        {
            // Turns a UTC timestamp into the device-dependent time.
            return this.ConvertUtcToDeviceDependentDateTime(timestamp);
        }

        public DateTime LocalToUtc(DateTime timestamp)
        {
            // Turns a device-dependent time back to UTC.
            return this.ConvertDeviceDependentDataTimeToUtc(timestamp);
        }

        #endregion Date/Time methods

        public string BytesToString(ushort[] value)
        {
            // Decodes all the words as text and strips only trailing NUL characters; for example,
            // "AB\0\0" becomes "AB".
            return TransportValueConverter.TransportValueToTextReverse(value, value.Length).TrimEnd('\0');
        }

        /// <summary>
        /// No-op hook in the base.
        /// </summary>
        public virtual void InitializeBoilerPlates() { }

        /// <summary>
        /// No-op hook in the base.
        /// </summary>
        public virtual void DisposeBoilerPlates() { }
    }
}
