/*
 * Holds a project item's communication settings and keeps them in step with the item's loaded
 * device body. A setter ignores an unchanged value; otherwise it stores the new value, usually
 * writes it into the body through SetParameter, marks the item modified and may fire a change
 * notification or run the gateway checks again. Create picks a subclass and its defaults from the
 * TypeId. Init, OnBodyLoaded and OnSetParameter copy values between the body's parameter set and
 * these properties through the subclass's property mappings. The gateway methods attach slaves and
 * give out external bus identifiers from the map of the root UDC, found by walking up the gateway
 * parents.
 */
namespace Siemens.Automation.PMC.Business
{
    using Commands;
    using Controls;
    using Controls.Navigation;
    using Devices;
    using Properties;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net;
    using System.Xml.Linq;
    using Utils;
    using _CommunicationParameters;

    /// <summary>
    ///     Communication parameters for a project item.
    /// </summary>
    public class CommunicationParameters : IGatewayDevice, IServiceProvider, ISuspendCommunicationParameterChanges
    {
        /// <summary>
        ///  The deviceInterface
        /// </summary>
        private int m_DeviceInterface = -1; // set to a wrong value to ensure to the set once.

        /// <summary>
        ///  The dependencies list
        /// </summary>
        private List<string> m_SuspendCommunicationParameterDependenciesList = new List<string>();

        /// <summary>
        ///  The body item whose change is being taken (OnSetParameter)
        /// </summary>
        private string m_ParameterSetFromBody;

        /// <summary>
        ///     Handle to item.
        /// </summary>
        public IProjectItemHandle Handle { get; internal set; }

        /// <summary>
        ///     Reference to TPF Device in an external TPF file.
        /// </summary>
        private string m_TpfDeviceReference;

        /// <summary>
        /// The string settings below follow one pattern. Assigning the current value does nothing.
        /// A new value is stored, passed to SetParameter under the property's own name so that any
        /// mapped body item receives it, and the item is marked modified. None of these fires a
        /// communication-value notification.
        /// </summary>
        public string TpfDeviceReference
        {
            get { return m_TpfDeviceReference; }
            set
            {
                if (m_TpfDeviceReference != value)
                {
                    m_TpfDeviceReference = value;
                    // The name passed here has to match a mapping's PropertyName for a body item
                    // to be written. Even without a match, SetParameter still runs the body's
                    // dependency handling for "Communication." plus this name while the body is
                    // loaded.
                    SetParameter("TpfDeviceReference", value);
                    SetModified();
                }
            }
        }

        /// <summary>
        ///     The 16 character Order number.
        /// </summary>
        private string m_OrderNumber;

        /// <summary>
        /// Same pattern as TpfDeviceReference. The value is kept as given; this setter checks
        /// neither its length nor its characters.
        /// </summary>
        public string OrderNumber
        {
            get { return m_OrderNumber; }
            set
            {
                if (m_OrderNumber != value)
                {
                    m_OrderNumber = value;
                    SetParameter("OrderNumber", value);
                    SetModified();
                }
            }
        }

        /// <summary>
        ///     Serial Number
        /// </summary>
        private string m_SerialNumber;

        public string SerialNumber
        {
            get { return m_SerialNumber; }
            set
            {
                if (m_SerialNumber != value)
                {
                    m_SerialNumber = value;
                    SetParameter("SerialNumber", value);
                    SetModified();
                }
            }
        }

        /// <summary>
        ///     PlantIdentifier
        /// </summary>
        private string m_PlantIdentifier;

        /// <summary>
        /// Unlike the order and serial number, a change here also raises OnPropertyChanged on the
        /// handle under the property's name. That call is skipped while no handle is attached,
        /// which is the case inside Create and Init.
        /// </summary>
        public string PlantIdentifier
        {
            get { return m_PlantIdentifier; }
            set
            {
                if (m_PlantIdentifier != value)
                {
                    m_PlantIdentifier = value;
                    SetParameter("PlantIdentifier", value);
                    SetModified();
                    if (Handle != null)
                    {
                        Handle.OnPropertyChanged("PlantIdentifier");
                    }
                }
            }
        }

        /// <summary>
        ///     LocationIdentifier
        /// </summary>
        private string m_LocationIdentifier;

        /// <summary>
        /// Same pattern as PlantIdentifier: the value is written back to the body, the item is
        /// marked modified, and OnPropertyChanged is raised for "LocationIdentifier" when a handle
        /// is attached.
        /// </summary>
        public string LocationIdentifier
        {
            get { return m_LocationIdentifier; }
            set
            {
                if (m_LocationIdentifier != value)
                {
                    m_LocationIdentifier = value;
                    SetParameter("LocationIdentifier", value);
                    SetModified();
                    if (Handle != null)
                    {
                        Handle.OnPropertyChanged("LocationIdentifier");
                    }
                }
            }
        }

        /// <summary>
        /// Starts at 0, so assigning 0 to a fresh instance does nothing: no write-back and no
        /// gateway check.
        /// </summary>
        private int m_EtuType;

        /// <summary>
        /// After the write-back, UpdateGatewayConnections runs the gateway and slave checks again
        /// with the new value. A subclass whose checks read this value therefore sees the new value
        /// at once.
        /// </summary>
        internal int EtuType
        {
            get { return m_EtuType; }
            set
            {
                if (m_EtuType != value)
                {
                    m_EtuType = value;
                    SetParameter("EtuType", value);
                    SetModified();
                    UpdateGatewayConnections();
                }
            }
        }

        /// <summary>
        /// After the port rule, SetParameter writes the slot value to the body and
        /// UpdateGatewayConnections runs again. Because the port is set first, the Tcp.GatewayPort
        /// notification fires before the slot value reaches the body.
        /// </summary>
        public int Slot1
        {
            get { return m_Slot1; }
            set
            {
                if (m_Slot1 != value)
                {
                    m_Slot1 = value;
                    // Slot1, Slot2 and Slot3 with value 1 use gateway ports 17002, 17003 and
                    // 17004; other values leave the port as it is.
                    if (value == 1)
                    {
                        Tcp.GatewayPort = 17002;
                    }
                    SetParameter("Slot1", value);
                    SetModified();

                    // Update connection if item is a gateway
                    UpdateGatewayConnections();
                }
            }
        }

        /// <summary>
        /// Same as Slot1, with gateway port 17003. Whichever slot was set to 1 last decides the
        /// gateway port.
        /// </summary>
        public int Slot2
        {
            get { return m_Slot2; }
            set
            {
                if (m_Slot2 != value)
                {
                    m_Slot2 = value;
                    if (value == 1)
                    {
                        Tcp.GatewayPort = 17003;
                    }
                    SetParameter("Slot2", value);
                    SetModified();

                    // Update connection if item is a gateway
                    UpdateGatewayConnections();
                }
            }
        }

        /// <summary>
        /// -1 is never a real slot value, so the first assignment, even of 0, always runs the
        /// setter.
        /// </summary>
        private int m_Slot1 = -1; // set to a wrong value to ensure to the set once.
        private int m_Slot2 = -1; // set to a wrong value to ensure to the set once.
        private int m_Slot3 = -1; // set to a wrong value to ensure to the set once.
        /// <summary>
        /// GWCOMSlot starts out as string.Empty, and AddSlaveToUDC compares it with string.Empty to
        /// choose between plain "OverGateway" and "OverGateway " followed by the slot.
        /// </summary>
        private string m_GWCOMSlot = string.Empty;
        /// <summary>
        /// The gateway methods only read and write this map on the root UDC's instance. Each key is
        /// a handle's NameAndObjId and each value is the external identifier recorded for that
        /// item.
        /// </summary>
        private Dictionary<string, int> m_ExtModbusAddressMap = new Dictionary<string, int>();

        /// <summary>
        /// A change runs SetDeviceInterface, which can overwrite ModbusAddress and serial or TCP
        /// values. In Create's initializers ModbusAddress comes after DeviceInterface, so it is the
        /// value that stays. For example, LAN first sets 247 through the Ethernet defaults, and
        /// then ModbusAddress = 126 replaces it.
        /// </summary>
        public int DeviceInterface
        {
            get { return m_DeviceInterface; }
            set
            {
                if (m_DeviceInterface != value)
                {
                    m_DeviceInterface = value;
                    SetDeviceInterface(value);
                }
            }
        }

        /// <summary>
        ///     PC interface
        /// </summary>
        private string m_PcInterface;

        /// <summary>
        /// GetCommunicationType and the slave branch of UpdateGatewayConnections both switch on
        /// this text. Besides the body write-back, a change fires a communication-value
        /// notification that carries the old and the new text.
        /// </summary>
        internal string PCInterface
        {
            get { return m_PcInterface; }
            set
            {
                if (m_PcInterface != value)
                {
                    var oldValue = m_PcInterface;

                    m_PcInterface = value;
                    SetParameter("PCInterface", value);
                    SetModified(); // also Communication parameters
                    // Handle is used without a null check, so the value must be set through Create
                    // or while a handle is attached.
                    Handle.GetNotificationProvider().FireItemCommunicationValueChanged(Handle, "PCInterface", oldValue, value);
                }
            }
        }

        /// <summary>
        ///     Firmware version
        /// </summary>
        private string m_Firmware;

        /// <summary>
        /// AddSlaveRs485 writes "3.0" here when it moves a PAC2200 to MID 1. That write goes
        /// through SetParameter like any other firmware change.
        /// </summary>
        public string Firmware
        {
            get { return m_Firmware; }
            set
            {
                if (m_Firmware != value)
                {
                    m_Firmware = value;
                    SetParameter("Firmware", value);
                    SetModified();
                }
            }
        }

        /// <summary>
        ///     Firmware version
        /// </summary>
        private string m_FirmwareRevision;

        /// <summary>
        /// When this value comes from the body through OnSetParameter, it is taken as the body
        /// item's display string and not as its raw value. FirmwareComRevision is handled the same
        /// way.
        /// </summary>
        public string FirmwareRevision
        {
            get { return m_FirmwareRevision; }
            set
            {
                if (m_FirmwareRevision != value)
                {
                    m_FirmwareRevision = value;
                    SetParameter("FirmwareRevision", value);
                    SetModified();
                }
            }
        }

        /// <summary>
        ///     FirmwareCom version
        /// </summary>
        private string m_FirmwareCom;

        public string FirmwareCom
        {
            get { return m_FirmwareCom; }
            set
            {
                if (m_FirmwareCom != value)
                {
                    m_FirmwareCom = value;
                    SetParameter("FirmwareCom", value);
                    SetModified();
                }
            }
        }

        /// <summary>
        ///     FirmwareComRevision version
        /// </summary>
        private string m_FirmwareComRevision;

        public string FirmwareComRevision
        {
            get { return m_FirmwareComRevision; }
            set
            {
                if (m_FirmwareComRevision != value)
                {
                    m_FirmwareComRevision = value;
                    SetParameter("FirmwareComRevision", value);
                    SetModified();
                }
            }
        }

        /// <summary>
        ///     FirmwareSlot1 version as DeviceVersion structure (cached version).
        /// </summary>
        private DeviceVersion m_FirmwareSlot1;

        /// <summary>
        /// Incoming versions are adjusted before the comparison. A missing Version becomes 0.0.0
        /// with an empty prefix, and a Build of -1 is replaced by 0. For example, a version 5.0
        /// with Build -1 is stored as 5.0.0, so it counts as equal to an existing 5.0.0.
        /// </summary>
        public DeviceVersion FirmwareSlot1
        {
            get { return m_FirmwareSlot1; }
            set
            {
                // if version is null we assume invalid
                if (value.Version == null)
                {
                    value = new DeviceVersion(0, 0, 0, "");
                }
                else if (value.Version.Build == -1)
                {
                    //convert it to (x.y.0) -> TD500 V150 ST (must not fail on TD400 5.0 e.g. Firmware is "5.0.0")
                    value = new DeviceVersion(value.Version.Major, value.Version.Minor, 0, value.Prefix);
                }
                // Only the version decides; a new prefix with the same version is not stored.
                if (m_FirmwareSlot1.Version != value.Version)
                {
                    m_FirmwareSlot1 = value;
                    SetParameter("FirmwareSlot1", value);
                    SetModified();
                }
            }
        }

        /// <summary>
        ///     FirmwareSlot2 version as DeviceVersion structure (cached version).
        /// </summary>
        private DeviceVersion m_FirmwareSlot2;

        /// <summary>
        /// Same rules as FirmwareSlot1: a missing version becomes 0.0.0, a Build of -1 becomes 0,
        /// and only a different Version is stored and written to the body.
        /// </summary>
        public DeviceVersion FirmwareSlot2
        {
            get { return m_FirmwareSlot2; }
            set
            {
                // if version is null we assume invalid
                if (value.Version == null)
                {
                    value = new DeviceVersion(0, 0, 0, "");
                }
                else if (value.Version.Build == -1)
                {
                    //convert it to (x.y.0) -> TD500 V150 ST
                    value = new DeviceVersion(value.Version.Major, value.Version.Minor, 0, value.Prefix);
                }
                if (m_FirmwareSlot2.Version != value.Version)
                {
                    m_FirmwareSlot2 = value;
                    SetParameter("FirmwareSlot2", value);
                    SetModified();
                }
            }
        }

        /// <summary>
        /// Same as Slot1, with gateway port 17004. Create sets only Slot1 and Slot2, so this slot
        /// keeps -1 until a caller assigns it.
        /// </summary>
        public int Slot3
        {
            get { return m_Slot3; }
            set
            {
                if (m_Slot3 != value)
                {
                    m_Slot3 = value;
                    if (value == 1)
                    {
                        Tcp.GatewayPort = 17004;
                    }
                    SetParameter("Slot3", value);
                    SetModified();

                    // Update connection if item is a gateway
                    UpdateGatewayConnections();
                }
            }
        }

        /// <summary>
        /// AddSlaveToUDC stores "COM1" here for serial slaves. It then builds PCInterface as
        /// "OverGateway COM1", which GetCommunicationType maps to serial RS485.
        /// </summary>
        public string GWCOMSlot
        {
            get { return m_GWCOMSlot; }
            // Written without SetParameter, SetModified or a notification.
            set { m_GWCOMSlot = value; }
        }

        /// <summary>
        /// Create gives a UDC a new empty map through this setter. The SetExtModbusAddress
        /// overloads add and change entries in place through the getter.
        /// </summary>
        public Dictionary<string, int> ExtModbusAddressMap
        {
            get { return m_ExtModbusAddressMap; }
            set
            {
                // The check looks at the old map, so a null value is still stored and later reads
                // return null.
                if (m_ExtModbusAddressMap == null)
                {
                    m_ExtModbusAddressMap = new Dictionary<string, int>();
                }
                m_ExtModbusAddressMap = value;
            }
        }

        /// <summary>
        ///     FirmwareSlot3 version as DeviceVersion structure (cached version).
        /// </summary>
        private DeviceVersion m_FirmwareSlot3;

        /// <summary>
        /// Same rules as FirmwareSlot1 and FirmwareSlot2: the version is normalised first, then
        /// compared, and it is written to the body only when it differs.
        /// </summary>
        public DeviceVersion FirmwareSlot3
        {
            get { return m_FirmwareSlot3; }
            set
            {
                // if version is null we assume invalid
                if (value.Version == null)
                {
                    value = new DeviceVersion(0, 0, 0, "");
                }
                else if (value.Version.Build == -1)
                {
                    //convert it to (x.y.0) -> TD500 V150 ST
                    value = new DeviceVersion(value.Version.Major, value.Version.Minor, 0, value.Prefix);
                }
                if (m_FirmwareSlot3.Version != value.Version)
                {
                    m_FirmwareSlot3 = value;
                    SetParameter("FirmwareSlot3", value);
                    SetModified();
                }
            }
        }

        /// <summary>
        /// SetDeviceInterface uses these three front-interface values when the interface switches
        /// to FrontInterface. The base values are address 11, 38400 baud and 8E1, and each can be
        /// overridden.
        /// </summary>
        internal virtual int FrontInterfaceSerialAddress => 11;

        internal virtual BaudRate FrontIntefaceBaudRate => BaudRate.BaudRate38400;

        internal virtual Format FrontIntefaceFormat => Format.Format8E1;

        /// <summary>
        /// These checks compare the stored int with single DeviceIdentifier values. IsTcp, which is
        /// virtual, is the only one a subclass can redefine.
        /// </summary>
        internal bool IsProfibus => DeviceInterface == (int)DeviceIdentifier.PROFIBUS;

        internal bool IsProfinet => DeviceInterface == (int)DeviceIdentifier.PROFINET;

        /// <summary>
        /// The front and device interfaces count as RS485 as well as RS232/RS485.
        /// </summary>
        internal bool IsRs485 => (DeviceInterface == (int)DeviceIdentifier.RS232RS485) || DeviceInterface == (int)DeviceIdentifier.FrontInterface ||
                                 DeviceInterface == (int)DeviceIdentifier.DeviceInterface;

        /// <summary>
        /// PROFINET devices are treated as TCP too.
        /// </summary>
        internal virtual bool IsTcp => (DeviceInterface == (int)DeviceIdentifier.LAN) || (DeviceInterface == (int)DeviceIdentifier.PROFINET);

        /// <summary>
        ///     Modbus address
        /// </summary>
        private int m_ModbusAddress;

        /// <summary>
        /// This setter never calls SetParameter, so a change is not written to a body item. It only
        /// marks the item modified and fires the "ModbusAddress" notification. SetDeviceInterface
        /// and the initializers in Create both assign it.
        /// </summary>
        public int ModbusAddress
        {
            get { return m_ModbusAddress; }
            set
            {
                if (m_ModbusAddress != value)
                {
                    var oldValue = m_ModbusAddress;

                    m_ModbusAddress = value;
                    SetModified();
                    // Handle is dereferenced here with no null check.
                    Handle.GetNotificationProvider().FireItemCommunicationValueChanged(Handle, "ModbusAddress", oldValue, value);
                }
            }
        }

        /// <summary>
        ///     ExternalIdentifier address
        ///     External Modbus Identifier
        /// </summary>
        private int m_ExternalIdentifier;

        /// <summary>
        /// For items under a UDC, this holds the number given out by the root's
        /// SetExtModbusAddress. When the body loads, MapExternalIdentifier puts the stored value
        /// back into the root's map.
        /// </summary>
        public int ExternalIdentifier
        {
            get { return m_ExternalIdentifier; }
            set
            {
                if (m_ExternalIdentifier != value)
                {
                    var oldValue = m_ExternalIdentifier;

                    m_ExternalIdentifier = value;
                    SetModified();
                    Handle.GetNotificationProvider().FireItemCommunicationValueChanged(Handle, "ExternalIdentifier", oldValue, value);
                }
            }
        }

        /// <summary>
        ///     Profibus parameters
        /// </summary>
        private ProfibusParameters m_ProfibusParameters;

        /// <summary>
        /// The object is created on first read and then kept, so every caller works on the same
        /// instance, which is tied to this object.
        /// </summary>
        public ProfibusParameters Profibus
        {
            get { return m_ProfibusParameters ?? (m_ProfibusParameters = new ProfibusParameters(this)); }
        }

        /// <summary>
        /// Keeps a reference to its owner so that its setter can mark the owner modified and fire
        /// notifications named with the "Profibus." prefix.
        /// </summary>
        public class ProfibusParameters
        {
            private readonly CommunicationParameters m_CommunicationParameters;

            internal ProfibusParameters(CommunicationParameters communicationParameters)
            {
                m_CommunicationParameters = communicationParameters;
            }

            private int m_Address;

            public int Address
            {
                get { return m_Address; }
                set
                {
                    if (m_Address != value)
                    {
                        var oldValue = m_Address;

                        m_Address = value;
                        m_CommunicationParameters.SetModified();
                        m_CommunicationParameters.Handle.GetNotificationProvider().FireItemCommunicationValueChanged(m_CommunicationParameters.Handle, "Profibus.Address", oldValue, value);
                    }
                }
            }
        }

        /// <summary>
        ///     RS485 parameters
        /// </summary>
        private Rs485Parameters m_Rs485Parameters;

        /// <summary>
        /// Created lazily and kept, like Profibus. SetDeviceInterface and Create write to it
        /// through this getter.
        /// </summary>
        internal Rs485Parameters Rs485
        {
            get { return m_Rs485Parameters ?? (m_Rs485Parameters = new Rs485Parameters(this)); }
        }

        /// <summary>
        /// The serial settings keep a back reference to their owner. Each change marks the owner
        /// modified and fires a notification named with the "Rs485." prefix. None of these setters
        /// calls SetParameter.
        /// </summary>
        internal class Rs485Parameters
        {
            private readonly CommunicationParameters m_CommunicationParameters;

            internal Rs485Parameters(CommunicationParameters communicationParameters)
            {
                m_CommunicationParameters = communicationParameters;
            }

            private BaudRate m_BaudRate;

            /// <summary>
            /// Also set by SetDeviceInterface from FrontIntefaceBaudRate when the interface
            /// switches to FrontInterface.
            /// </summary>
            internal BaudRate BaudRate
            {
                get { return m_BaudRate; }
                set
                {
                    if (m_BaudRate != value)
                    {
                        var oldValue = m_BaudRate;

                        m_BaudRate = value;
                        m_CommunicationParameters.SetModified();
                        m_CommunicationParameters.Handle.GetNotificationProvider().FireItemCommunicationValueChanged(m_CommunicationParameters.Handle, "Rs485.BaudRate", oldValue, value);
                    }
                }
            }

            private Format m_Format;

            internal Format Format
            {
                get { return m_Format; }
                set
                {
                    if (m_Format != value)
                    {
                        var oldValue = m_Format;

                        m_Format = value;
                        m_CommunicationParameters.SetModified();
                        m_CommunicationParameters.Handle.GetNotificationProvider().FireItemCommunicationValueChanged(m_CommunicationParameters.Handle, "Rs485.Format", oldValue, value);
                    }
                }
            }

            private SerialProtocolType m_Protocol;

            /// <summary>
            /// This serial protocol is independent of Tcp.Protocol. Setting it changes no port and
            /// no address.
            /// </summary>
            internal SerialProtocolType Protocol
            {
                get { return m_Protocol; }
                set
                {
                    if (m_Protocol != value)
                    {
                        var oldValue = m_Protocol;

                        m_Protocol = value;
                        m_CommunicationParameters.SetModified();
                        m_CommunicationParameters.Handle.GetNotificationProvider().FireItemCommunicationValueChanged(m_CommunicationParameters.Handle, "Rs485.Protocol", oldValue, value);
                    }
                }
            }
        }

        /// <summary>
        ///     TCP parameters
        /// </summary>
        private TcpParameters m_TcpParameters;

        /// <summary>
        /// Created lazily and kept. The slot setters, SetDeviceInterface and the Ethernet defaults
        /// all write to this one instance.
        /// </summary>
        public TcpParameters Tcp
        {
            get { return m_TcpParameters ?? (m_TcpParameters = new TcpParameters(this)); }
        }

        public class TcpParameters
        {
            private readonly CommunicationParameters m_CommunicationParameters;

            internal TcpParameters(CommunicationParameters communicationParameters)
            {
                m_CommunicationParameters = communicationParameters;
            }

            private HostAddress m_HostAddress = HostAddress.Empty;

            public HostAddress HostAddress
            {
                get { return m_HostAddress; }
                set
                {
                    if (!m_HostAddress.IsEqualTo(value))
                    {
                        var oldValue = m_HostAddress;
                        // An invalid address is not stored; the user gets a warning and the old
                        // address stays.
                        if (IPAddressValidator.ValidIp(Convert.ToString(value.IpAddress)))
                        {
                            // The stored value and the one passed in the notification are the same
                            // object, so the notification carries the value as it was stored.
                            m_HostAddress = value ?? HostAddress.Empty;
                            m_CommunicationParameters.SetModified();
                            m_CommunicationParameters.Handle.GetNotificationProvider().FireItemCommunicationValueChanged(m_CommunicationParameters.Handle, "Tcp.HostAddress", oldValue, m_HostAddress);
                        }
                        else
                        {
                            // The message comes from the ErrorMsgInvalidIP resource, and no
                            // exception is thrown. A caller can only see the rejection in that the
                            // property still returns the old address.
                            FeedbackHandler.Show(PMC.Properties.Resource.ErrorMsgInvalidIP, "", PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Warning,
                                PmcFeedbackBoxAcceptButton.OK);
                        }
                    }
                }
            }

            private ushort m_Port = 502;

            /// <summary>
            /// Tcp.Protocol and SetDeviceModbusAddressAndPortForEthernet also write this port, so
            /// an earlier value can be replaced. In Create, ports set after DeviceInterface, such
            /// as 1001 or 80, are the ones that stay.
            /// </summary>
            public ushort Port
            {
                get { return m_Port; }
                set
                {
                    if (m_Port != value)
                    {
                        var oldValue = m_Port;

                        m_Port = value;
                        m_CommunicationParameters.SetModified();
                        m_CommunicationParameters.Handle.GetNotificationProvider().FireItemCommunicationValueChanged(m_CommunicationParameters.Handle, "Tcp.Port", oldValue, value);
                    }
                }
            }

            private ushort m_HttpPort = 80;

            /// <summary>
            /// Kept separately from Port. No other member here writes it, so it stays at 80 unless
            /// it is assigned directly.
            /// </summary>
            public ushort HttpPort
            {
                get { return m_HttpPort; }
                set
                {
                    if (m_HttpPort != value)
                    {
                        var oldValue = m_HttpPort;

                        m_HttpPort = value;
                        m_CommunicationParameters.SetModified();
                        m_CommunicationParameters.Handle.GetNotificationProvider().FireItemCommunicationValueChanged(m_CommunicationParameters.Handle, "Tcp.HttpPort", oldValue, value);
                    }
                }
            }

            private int m_GatewayPort = 502;

            /// <summary>
            /// The Slot1, Slot2 and Slot3 setters write this when their value becomes 1 (17002,
            /// 17003 and 17004). Every other write comes from callers.
            /// </summary>
            internal int GatewayPort
            {
                get { return m_GatewayPort; }
                set
                {
                    if (m_GatewayPort != value)
                    {
                        var oldValue = m_GatewayPort;

                        m_GatewayPort = value;
                        m_CommunicationParameters.SetModified();
                        m_CommunicationParameters.Handle.GetNotificationProvider().FireItemCommunicationValueChanged(m_CommunicationParameters.Handle, "Tcp.GatewayPort", oldValue, value);
                    }
                }
            }

            private IPAddress m_Gateway = IPAddress.None;

            /// <summary>
            /// A null value is stored as IPAddress.None, the same value the field starts with, and
            /// the notification reports the stored value.
            /// </summary>
            internal IPAddress Gateway
            {
                get { return m_Gateway; }
                set
                {
                    if (!m_Gateway.IsEqualTo(value))
                    {
                        var oldValue = m_Gateway;

                        m_Gateway = value ?? IPAddress.None;
                        m_CommunicationParameters.SetModified();
                        m_CommunicationParameters.Handle.GetNotificationProvider().FireItemCommunicationValueChanged(m_CommunicationParameters.Handle, "Tcp.Gateway", oldValue, m_Gateway);
                    }
                }
            }

            /// <summary>
            /// This one static mask instance is the start value, the value stored for a null
            /// assignment, and the fallback when the field reads null.
            /// </summary>
            private static IPAddress DEF_SUBNET = new IPAddress(new byte[] {255, 255, 255, 0});

            private IPAddress m_SubnetMask = DEF_SUBNET;

            internal IPAddress SubnetMask
            {
                get { return m_SubnetMask ?? DEF_SUBNET; }
                set
                {
                    if (!m_SubnetMask.IsEqualTo(value))
                    {
                        var oldValue = m_SubnetMask;

                        m_SubnetMask = value ?? DEF_SUBNET;
                        m_CommunicationParameters.SetModified();
                        m_CommunicationParameters.Handle.GetNotificationProvider().FireItemCommunicationValueChanged(m_CommunicationParameters.Handle, "Tcp.SubnetMask", oldValue, m_SubnetMask);
                    }
                }
            }

            private string m_MacAddress = "00-00-00-00-00-00";

            internal string MacAddress
            {
                get { return m_MacAddress; }
                set
                {
                    if (m_MacAddress != value)
                    {
                        var oldValue = m_MacAddress;

                        // A null assignment is turned back into the default MAC text, and the
                        // notification reports that text.
                        m_MacAddress = value ?? "00-00-00-00-00-00";
                        m_CommunicationParameters.SetModified();
                        m_CommunicationParameters.Handle.GetNotificationProvider().FireItemCommunicationValueChanged(m_CommunicationParameters.Handle, "Tcp.MacAddress", oldValue, m_MacAddress);
                    }
                }
            }

            private bool m_Dhcp;

            /// <summary>
            /// Only stored and reported. Nothing here changes the addresses when DHCP is switched
            /// on or off.
            /// </summary>
            internal bool Dhcp
            {
                get { return m_Dhcp; }
                set
                {
                    if (m_Dhcp != value)
                    {
                        var oldValue = m_Dhcp;

                        m_Dhcp = value;
                        m_CommunicationParameters.SetModified();
                        m_CommunicationParameters.Handle.GetNotificationProvider().FireItemCommunicationValueChanged(m_CommunicationParameters.Handle, "Tcp.Dhcp", oldValue, value);
                    }
                }
            }

            private EthernetProtocol m_Protocol;

            /// <summary>
            /// The Tcp.Protocol notification fires before the port is adjusted, so a listener still
            /// sees the previous port. The Port setter then fires its own Tcp.Port notification,
            /// but only if the port actually changes.
            /// </summary>
            internal EthernetProtocol Protocol
            {
                get { return m_Protocol; }
                set
                {
                    if (m_Protocol != value)
                    {
                        var oldValue = m_Protocol;
                        m_Protocol = value;
                        m_CommunicationParameters.SetModified();
                        m_CommunicationParameters.Handle.GetNotificationProvider().FireItemCommunicationValueChanged(m_CommunicationParameters.Handle, "Tcp.Protocol", oldValue, value);
                        // Choosing a protocol also sets its standard port: 502 for Modbus TCP,
                        // 17001 for Seabus TCP; other protocols keep the port.
                        switch (value)
                        {
                            case EthernetProtocol.ModbusTcp:
                            {
                                Port = 502;
                                break;
                            }
                            case EthernetProtocol.SeabusTcp:
                            {
                                Port = 17001;
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This auto-property has no change tracking: setting it neither marks the item modified
        /// nor writes to the body.
        /// </summary>
        public string BluetoothLeDeviceId { get; set; } = string.Empty;

        /// <summary>
        /// The constructor is protected, so instances come from Create or from subclasses. Only the
        /// firmware text is set here; everything else keeps its field initialiser.
        /// </summary>
        protected CommunicationParameters()
        {
            m_Firmware = "";
        }

        /// <summary>
        ///     Communication parameters for a project item.
        /// </summary>
        internal static CommunicationParameters Create(TypeId typeId)
        {
            // Each branch creates the subclass for typeId. Its initializer sets PCInterface, then
            // DeviceInterface, which can reset the address and ports, then ModbusAddress and
            // ExternalIdentifier. Serial or TCP values that must survive are assigned after the
            // initializer.
            CommunicationParameters communicationParameters;
            // Projects get no defaults here apart from the two slot assignments at the end.
            if (typeId == TypeId.Project)
            {
                communicationParameters = new CommunicationParametersProject();
            }
            else if (typeId == TypeId.Folder)
            {
                communicationParameters = new CommunicationParametersFolder();
                // Set after construction because the setter returns early when the value is
                // already 0.
                communicationParameters.ExternalIdentifier = 0;
            }
            else if (typeId == TypeId.ATC5300)
            {
                communicationParameters = new CommunicationParametersATC5300
                {
                    PCInterface = "---",
                    DeviceInterface = (int)DeviceIdentifier.RS232RS485,
                    ModbusAddress = 1
                };
                communicationParameters.Rs485.BaudRate = BaudRate.BaudRate9600;
                communicationParameters.Rs485.Format = Format.Format8N1;
                communicationParameters.Rs485.Protocol = SerialProtocolType.ModbusRTU;
            }
            else if (typeId.IsATC6x00ATL())
            {
                communicationParameters = new CommunicationParametersATC6300
                {
                    PCInterface = "Ethernet",
                    DeviceInterface = (int)DeviceIdentifier.LAN,
                    ModbusAddress = 1
                };
                communicationParameters.Tcp.Port = 1001;
                communicationParameters.Rs485.BaudRate = BaudRate.BaudRate9600;
                communicationParameters.Rs485.Format = Format.Format8N1;
                communicationParameters.Rs485.Protocol = SerialProtocolType.ModbusRTU;
            }
            else if (typeId == TypeId.COM800 || typeId == TypeId.COM100)
            {
                // COM800 and COM100 share one subclass. ExternalIdentifier = 0 equals the field's
                // start value on a new object, so that assignment changes nothing and fires
                // nothing.
                communicationParameters = new CommunicationParametersCOM800
                {
                    PCInterface = "Ethernet",
                    DeviceInterface = (int)DeviceIdentifier.LAN,
                    ModbusAddress = 247,
                    ExternalIdentifier = 0
                };
                communicationParameters.Rs485.BaudRate = BaudRate.BaudRate19200;
                communicationParameters.Rs485.Format = Format.Format8N2;
                communicationParameters.Rs485.Protocol = SerialProtocolType.ModbusRTU;
            }
            else if (typeId == TypeId.DSP800)
            {
                // Only the interface is set. Unless this subclass overrides
                // SetDeviceModbusAddressAndPortForEthernet, the address stays at the LAN default
                // of 247.
                communicationParameters = new CommunicationParametersDSP800
                {
                    PCInterface = "Ethernet",
                    DeviceInterface = (int)DeviceIdentifier.LAN
                };
            }
            else if (typeId == TypeId.PAC1500)
            {
                communicationParameters = new CommunicationParametersPAC1500
                {
                    PCInterface = "---",
                    DeviceInterface = (int)DeviceIdentifier.RS232RS485,
                    ModbusAddress = 1
                };
                communicationParameters.Rs485.BaudRate = BaudRate.BaudRate19200;
                communicationParameters.Rs485.Format = Format.Format8N1;
                communicationParameters.Rs485.Protocol = SerialProtocolType.ModbusRTU;
            }
            else if (typeId == TypeId.PAC1600)
            {
                communicationParameters = new CommunicationParametersPAC1600
                {
                    PCInterface = "---",
                    DeviceInterface = (int)DeviceIdentifier.RS232RS485,
                    ModbusAddress = 1,
                    ExternalIdentifier = 0
                };
                communicationParameters.Rs485.BaudRate = BaudRate.BaudRate9600;
                communicationParameters.Rs485.Format = Format.Format8N1;
                communicationParameters.Rs485.Protocol = SerialProtocolType.ModbusRTU;
            }
            else if (typeId == TypeId.PAC2200)
            {
                // No serial protocol is set in this branch, so Rs485.Protocol keeps its enum
                // default.
                communicationParameters = new CommunicationParametersPAC2200
                {
                    PCInterface = "Ethernet",
                    DeviceInterface = (int)DeviceIdentifier.LAN,
                    ModbusAddress = 126,
                    ExternalIdentifier = 0,
                };
                communicationParameters.Rs485.BaudRate = BaudRate.BaudRate19200;
                communicationParameters.Rs485.Format = Format.Format8N2;
                // Setting Modbus TCP also sets the port to 502.
                communicationParameters.Tcp.Protocol = EthernetProtocol.ModbusTcp;
            }
            else if (typeId == TypeId.PAC1020)
            {
                communicationParameters = new CommunicationParametersPAC1020
                {
                    PCInterface = "---",
                    DeviceInterface = (int)DeviceIdentifier.RS232RS485,
                    ModbusAddress = 126,
                    ExternalIdentifier = 0
                };
                communicationParameters.Rs485.BaudRate = BaudRate.BaudRate19200;
                communicationParameters.Rs485.Format = Format.Format8N2;
                communicationParameters.Rs485.Protocol = SerialProtocolType.ModbusRTU;
            }
            else if (typeId == TypeId.PAC3100)
            {
                communicationParameters = new CommunicationParametersPAC3100
                {
                    PCInterface = "---",
                    DeviceInterface = (int)DeviceIdentifier.RS232RS485,
                    ModbusAddress = 126,
                    ExternalIdentifier = 0
                };
                communicationParameters.Rs485.BaudRate = BaudRate.BaudRate19200;
                communicationParameters.Rs485.Format = Format.Format8N2;
                communicationParameters.Rs485.Protocol = SerialProtocolType.ModbusRTU;
            }
            else if (typeId == TypeId.PAC3120)
            {
                communicationParameters = new CommunicationParametersPAC3120
                {
                    PCInterface = "---",
                    DeviceInterface = (int)DeviceIdentifier.RS232RS485,
                    ModbusAddress = 126
                };
                communicationParameters.Rs485.BaudRate = BaudRate.BaudRate19200;
                communicationParameters.Rs485.Format = Format.Format8N2;
                communicationParameters.Rs485.Protocol = SerialProtocolType.ModbusRTU;
            }
            else if (typeId == TypeId.PAC3200)
            {
                communicationParameters = new CommunicationParametersPAC3200
                {
                    PCInterface = "Ethernet",
                    DeviceInterface = (int)DeviceIdentifier.LAN,
                    ModbusAddress = 126,
                    ExternalIdentifier = 0
                };
                // Seabus TCP sets the port to 17001 through the Protocol setter.
                communicationParameters.Tcp.Protocol = EthernetProtocol.SeabusTcp;
                communicationParameters.Rs485.BaudRate = BaudRate.BaudRate19200;
                communicationParameters.Rs485.Format = Format.Format8N2;
                communicationParameters.Rs485.Protocol = SerialProtocolType.ModbusRTU;
            }
            else if (typeId == TypeId.PAC3200T)
            {
                communicationParameters = new CommunicationParametersPAC3200T
                {
                    PCInterface = "Ethernet",
                    DeviceInterface = (int)DeviceIdentifier.LAN,
                    ModbusAddress = 126,
                    ExternalIdentifier = 0
                };
                communicationParameters.Tcp.Protocol = EthernetProtocol.ModbusTcp;
            }
            else if (typeId == TypeId.PAC3220)
            {
                communicationParameters = new CommunicationParametersPAC3220
                {
                    PCInterface = "Ethernet",
                    DeviceInterface = (int)DeviceIdentifier.LAN,
                    ModbusAddress = 126
                };
                communicationParameters.Tcp.Protocol = EthernetProtocol.ModbusTcp;
            }
            else if (typeId == TypeId.PAC4200)
            {
                communicationParameters = new CommunicationParametersPAC4200
                {
                    PCInterface = "Ethernet",
                    DeviceInterface = (int)DeviceIdentifier.LAN,
                    ModbusAddress = 126,
                    ExternalIdentifier = 0
                };
                communicationParameters.Rs485.BaudRate = BaudRate.BaudRate19200;
                communicationParameters.Rs485.Format = Format.Format8N2;
                communicationParameters.Rs485.Protocol = SerialProtocolType.ModbusRTU;
            }
            else if (typeId == TypeId.PAC5100 || typeId == TypeId.PAC5200)
            {
                // PAC5100 and PAC5200 share one subclass and the same defaults.
                communicationParameters = new CommunicationParametersPAC5100
                {
                    PCInterface = "Ethernet",
                    DeviceInterface = (int)DeviceIdentifier.LAN,
                    ModbusAddress = 126
                };
                communicationParameters.Tcp.Protocol = EthernetProtocol.ModbusTcp;
            }
            else if (typeId == TypeId.Sentron3VA)
            {
                // The FrontInterface branch of SetDeviceInterface already sets the address, baud
                // rate and format from the front-interface members. The lines that follow assign
                // 11, 38400 and 8E1 again, which changes nothing unless the subclass overrides
                // those members.
                communicationParameters = new CommunicationParametersSentron3VA
                {
                    PCInterface = "OverTD",
                    DeviceInterface = (int)DeviceIdentifier.FrontInterface,
                    ModbusAddress = 11,
                    ExternalIdentifier = 0
                };
                communicationParameters.Rs485.BaudRate = BaudRate.BaudRate38400;
                communicationParameters.Rs485.Format = Format.Format8E1;
                communicationParameters.Rs485.Protocol = SerialProtocolType.ModbusRTU;
            }
            else if (typeId == TypeId.Sentron3WL10 || typeId == TypeId.Sentron3VA27)
            {
                // Sentron3WL10 and Sentron3VA27 share one subclass. ModbusAddress = 3 replaces the
                // front-interface address that was set when DeviceInterface was assigned.
                communicationParameters = new CommunicationParametersSentron3WL10
                {
                    PCInterface = "---",
                    DeviceInterface = (int)DeviceIdentifier.FrontInterface,
                    ModbusAddress = 3
                };
                communicationParameters.Rs485.BaudRate = BaudRate.BaudRate38400;
                communicationParameters.Rs485.Format = Format.Format8E1;
                communicationParameters.Rs485.Protocol = SerialProtocolType.ModbusRTU;
            }
            else if (typeId == TypeId.Sentron3VL)
            {
                communicationParameters = new CommunicationParametersSentron3VL
                {
                    PCInterface = "---",
                    DeviceInterface = (int)DeviceIdentifier.RS232RS485,
                    ModbusAddress = 126
                };
                communicationParameters.Rs485.BaudRate = BaudRate.BaudRate19200;
                communicationParameters.Rs485.Format = Format.Format8E1;
                communicationParameters.Rs485.Protocol = SerialProtocolType.ModbusRTU;
            }
            else if (typeId == TypeId.Sentron3WL || typeId == TypeId.Sentron3WT)
            {
                communicationParameters = new CommunicationParametersSentron3WL
                {
                    PCInterface = "---",
                    DeviceInterface = (int)DeviceIdentifier.RS232RS485,
                    ModbusAddress = 126,
                    ExternalIdentifier = 0
                };
                communicationParameters.Rs485.BaudRate = BaudRate.BaudRate19200;
                communicationParameters.Rs485.Format = Format.Format8E1;
                communicationParameters.Rs485.Protocol = SerialProtocolType.ModbusRTU;
            }
            else if (typeId == TypeId.TD500)
            {
                communicationParameters = new CommunicationParametersTD500
                {
                    PCInterface = "---",
                    DeviceInterface = (int)DeviceIdentifier.RS232RS485,
                    ModbusAddress = 10
                };
                communicationParameters.Rs485.BaudRate = BaudRate.BaudRate38400;
                communicationParameters.Rs485.Format = Format.Format8E1;
                communicationParameters.Rs485.Protocol = SerialProtocolType.ModbusRTU;
            }
            else if (typeId == TypeId.UMG)
            {
                communicationParameters = new CommunicationParametersUMG
                {
                    PCInterface = "Ethernet",
                    DeviceInterface = (int)DeviceIdentifier.LAN
                };
                // The set happens after DeviceInterface = LAN, so 80 replaces the port chosen by
                // SetDeviceModbusAddressAndPortForEthernet.
                communicationParameters.Tcp.Port = 80;
                // This branch sets only the serial protocol, to GatewayModbus. Baud rate and
                // format keep their defaults.
                communicationParameters.Rs485.Protocol = SerialProtocolType.GatewayModbus;
            }
            else if (typeId == TypeId.ThirdPartyDevice)
            {
                communicationParameters = new CommunicationParametersThirdPartyDevice
                {
                    PCInterface = "Ethernet",
                    DeviceInterface = (int)DeviceIdentifier.LAN
                };
            }
            else if (typeId == TypeId.SEM3)
            {
                communicationParameters = new CommunicationParametersSEM3
                {
                    PCInterface = "Ethernet",
                    DeviceInterface = (int)DeviceIdentifier.LAN
                };
            }
            else if (typeId == TypeId.CDC)
            {
                communicationParameters = new CommunicationParametersCDC
                {
                    PCInterface = "Ethernet",
                    DeviceInterface = (int)DeviceIdentifier.LAN,
                    ModbusAddress = 255
                };
            }
            else if (typeId == TypeId.PAC1200)
            {
                // TypeId.PAC1200 uses the BCM subclass. Like UMG, it gets GatewayModbus as its
                // serial protocol.
                communicationParameters = new CommunicationParametersBCM
                {
                    PCInterface = "Ethernet",
                    DeviceInterface = (int)DeviceIdentifier.LAN
                };
                communicationParameters.Rs485.Protocol = SerialProtocolType.GatewayModbus;
            }
            else if (typeId == TypeId.TD400)
            {
                communicationParameters = new CommunicationParametersTD400
                {
                    PCInterface = "---",
                    DeviceInterface = (int)DeviceIdentifier.RS232RS485,
                    ModbusAddress = 1
                };
                communicationParameters.Rs485.BaudRate = BaudRate.BaudRate9600;
                communicationParameters.Rs485.Format = Format.Format8E1;
                communicationParameters.Rs485.Protocol = SerialProtocolType.ModbusRTU;
            }
            else if (typeId == TypeId.UDC)
            {
                // The UDC gets a new empty identifier map through the ExtModbusAddressMap setter.
                // The gateway methods later fill it for the items below this UDC.
                communicationParameters = new CommunicationParametersUDC
                {
                    PCInterface = "Ethernet",
                    DeviceInterface = (int)DeviceIdentifier.LAN,
                    ModbusAddress = 126,
                    ExtModbusAddressMap = new Dictionary<string, int>()
                };
            }
            else if (typeId == TypeId.Sentron3WA)
            {
                communicationParameters = new CommunicationParametersSentron3WA
                {
                    PCInterface = "Ethernet",
                    DeviceInterface = (int)DeviceIdentifier.LAN
                };
                communicationParameters.Rs485.BaudRate = BaudRate.BaudRate9600;
                communicationParameters.Rs485.Format = Format.Format8E1;
                communicationParameters.Rs485.Protocol = SerialProtocolType.ModbusRTU;
            }
            else if (typeId == TypeId.AUXCOM)
            {
                // This branch and the next three use "OverPowerCenter1000", which
                // GetCommunicationType maps to Ethernet, together with LAN and address 1.
                communicationParameters = new CommunicationParametersAUXCOM
                {
                    PCInterface = "OverPowerCenter1000",
                    DeviceInterface = (int)DeviceIdentifier.LAN,
                    ModbusAddress = 1
                };
            }
            else if (typeId == TypeId.MCBAFDDEM)
            {
                communicationParameters = new CommunicationParametersMCBAFDDEM
                {
                    PCInterface = "OverPowerCenter1000",
                    DeviceInterface = (int)DeviceIdentifier.LAN,
                    ModbusAddress = 1
                };
            }
            else if (typeId == TypeId.SMARTFUSE)
            {
                communicationParameters = new CommunicationParametersSMARTFUSE
                {
                    PCInterface = "OverPowerCenter1000",
                    DeviceInterface = (int)DeviceIdentifier.LAN,
                    ModbusAddress = 1
                };
            }
            else if (typeId == TypeId.MCBEM)
            {
                communicationParameters = new CommunicationParametersMCBEM
                {
                    PCInterface = "OverPowerCenter1000",
                    DeviceInterface = (int)DeviceIdentifier.LAN,
                    ModbusAddress = 1
                };
            }
            else
            {
                // Every other type gets the base class. Its virtual members configure nothing,
                // report no gateway and accept every slave.
                communicationParameters = new CommunicationParameters();
            }
            // Slots start at -1, so setting them to 0 always runs the setter and writes the
            // parameter once.
            communicationParameters.Slot1 = 0;
            // Slot3 is not set, so it keeps -1.
            communicationParameters.Slot2 = 0;
            return communicationParameters;
        }

        /// <summary>
        /// The defaults from Create(typeId) come first, and Init then replaces those that the
        /// item's stored parameter set holds. Handle is not set here, so no change is written to a
        /// body or marked modified.
        /// </summary>
        internal static CommunicationParameters Create(TypeId typeId, ProjectItem projectItem)
        {
            var communicationParameters = Create(typeId);
            Init(projectItem, communicationParameters);
            return communicationParameters;
        }

        /// <summary>
        /// Fills the new parameters from the item's stored parameter set; mappings whose value is
        /// missing leave the defaults from Create.
        /// </summary>
        private static void Init(ProjectItem projectItem, CommunicationParameters parameters)
        {
            // Only mappings whose predicate holds for the new instance are read. The predicate
            // already sees Create's defaults, such as the chosen DeviceInterface.
            foreach (var propertyMapping in parameters.GetPropertyMappings().Where(x => x.Predicate(parameters)))
            {
                var itemValue = projectItem.ParameterSetProperties.Get<IProperty>(propertyMapping.ParameterSetItemName);
                if (itemValue != null)
                {
                    // Goes through the static OnSetParameter, so the property setters and their
                    // side rules run. SetParameter and SetModified skip their work while Handle is
                    // null.
                    OnSetParameter(parameters, propertyMapping, itemValue.Value);
                }
            }
        }

        /// <summary>
        /// Copies the current values into a freshly loaded body, then registers the item's external
        /// identifier with its root UDC. Each mapped property must exist in the body.
        /// </summary>
        internal virtual void OnBodyLoaded(ProjectItem body)
        {
            // Here values flow from the object to the body, the reverse of Init. SetValueRaw is
            // used rather than the SetValue that SetParameter calls.
            foreach (var propertyMapping in GetPropertyMappings().Where(x => x.Predicate(this)))
            {
                var value = propertyMapping.GetPropertyValue(this);
                body.ParameterSetProperties.Get<IProperty>(propertyMapping.ParameterSetItemName).SetValueRaw(value);
            }
            // The handle's current ExternalIdentifier is recorded in the root UDC's map, so that
            // number is reserved before new numbers are given out.
            MapExternalIdentifier(body.Handle);
        }

        /// <summary>
        /// Empty hook for subclasses; the base class keeps no state per body.
        /// </summary>
        internal virtual void OnBodyUnloading(ProjectItem body)
        {
        }

        /// <summary>
        /// Frees this item's entry in the root UDC's map so the number can be reused, and clears
        /// IsCloudCockpitEnabled on its body. Nothing happens when there is no root UDC or no
        /// entry.
        /// </summary>
        internal virtual void OnExternalIdentifierUnloading()
        {
            var root = GetRootUDCHandle(Handle);
            if (root.IsNotNull() && root.Communication.ExtModbusAddressMap.Keys.Contains(Handle.NameAndObjId))
            {
                var adressMap = root.Communication.ExtModbusAddressMap;
                // The freed number can be given to the next item that asks
                // SetExtModbusAddress(itemId), which picks the lowest unused value. This item's
                // own ExternalIdentifier keeps its old number.
                adressMap.Remove(Handle.NameAndObjId);

                var isCloudCockpitEnabled = Handle.GetRawBody().ParameterSetProperties.Get<IProperty>("IsCloudCockpitEnabled");
                isCloudCockpitEnabled?.SetValueRaw(0);
            }
        }

        /// <summary>
        /// A device value changed in the body is taken by its mappings; the body item it came from
        /// is not written back (its device's SetValue rules would run again on it).
        /// </summary>
        internal virtual void OnSetParameter(string parameterName, IParameterSetItemValue value)
        {
            // The outer source name is saved and restored, so a nested call, made when a setter
            // changes another body value, leaves the guard as it found it.
            var parameterSetFromBody = m_ParameterSetFromBody;
            m_ParameterSetFromBody = parameterName;
            // Several mappings may use the same body item name, and each one whose predicate holds
            // is applied in turn.
            foreach (var propertyMapping in GetPropertyMappings().Where(x => x.Predicate(this)).Where(x => x.ParameterSetItemName == parameterName))
            {
                OnSetParameter(this, propertyMapping, value);
            }
            m_ParameterSetFromBody = parameterSetFromBody;
        }

        /// <summary>
        /// The base class adds nothing. IGatewayDevice.AddSlave calls ConfigureAsGateway before
        /// this method.
        /// </summary>
        protected virtual void AddSlave(IProjectItemHandle slaveHandle, bool isForce)
        {
        }

        /// <summary>
        /// Makes the slave an RS485 member under this gateway: configures its RS485 module for the
        /// listed types, switches interface and gateway parent, then, under a root UDC, gives it
        /// and its gateway children external identifiers.
        /// </summary>
        protected void AddSlaveRs485(IProjectItemHandle slaveHandle, bool isForce)
        {
            // Each listed type gets the same RS485 ConfigureModule call. Types not listed skip
            // module setup but are still switched to RS485 below.
            if ((slaveHandle.TypeId == TypeId.COM100) || (slaveHandle.TypeId == TypeId.COM800))
            {
                slaveHandle.Communication.ConfigureModule((int)ModuleSlot.ModuleRs485, isForce);
            }
            else if (slaveHandle.TypeId == TypeId.PAC3200)
            {
                slaveHandle.Communication.ConfigureModule((int)ModuleSlot.ModuleRs485, isForce);
            }
            else if (slaveHandle.TypeId == TypeId.PAC4200)
            {
                slaveHandle.Communication.ConfigureModule((int)ModuleSlot.ModuleRs485, isForce);
            }
            else if (slaveHandle.TypeId == TypeId.UDC)
            {
                slaveHandle.Communication.ConfigureModule((int)ModuleSlot.ModuleRs485, isForce);
            }
            else if (slaveHandle.TypeId == TypeId.Sentron3VA)
            {
                slaveHandle.Communication.ConfigureModule((int)ModuleSlot.ModuleRs485, isForce);
            }
            else if (slaveHandle.TypeId == TypeId.Sentron3VL)
            {
                slaveHandle.Communication.ConfigureModule((int)ModuleSlot.ModuleRs485, isForce);
            }
            else if ((slaveHandle.TypeId == TypeId.Sentron3WL) || (slaveHandle.TypeId == TypeId.Sentron3WT))
            {
                slaveHandle.Communication.ConfigureModule((int)ModuleSlot.ModuleRs485, isForce);
            }
            else if (slaveHandle.TypeId == TypeId.PAC2200)
            {
                slaveHandle.Communication.ConfigureModule((int)ModuleSlot.ModuleRs485, isForce);
                // A PAC2200 whose MID is "2" is moved to MID 1, interface variant 1 and firmware
                // "3.0".
                if (slaveHandle.GetBody().ParameterSetProperties.Get<IProperty>("MID").Value.ToString() == "2")
                {
                    slaveHandle.GetBody().ParameterSetProperties.Get<IProperty>("MID").SetValue(1);
                    slaveHandle.GetBody().ParameterSetProperties.Get<IProperty>("InterfaceVariant").SetValue(1);
                    // This firmware write goes through SetParameter, so the mapped body item and
                    // its dependency handling see it as well.
                    slaveHandle.Communication.Firmware = "3.0";
                }
            }
            else if (slaveHandle.TypeId == TypeId.Sentron3WL10 || slaveHandle.TypeId == TypeId.Sentron3VA27)
            {
                slaveHandle.Communication.ConfigureModule((int)ModuleSlot.ModuleRs485, isForce);
            }

            // Dependencies stay suspended while the interface values change, so the setters record
            // the names instead of running dependency rules between the two assignments.
            using (new SuspendParameterDependencies(slaveHandle))
            {
                // Perform not nested call.
                slaveHandle.Communication.PCInterface = "OverGateway";
                // DeviceInterface is set after PCInterface inside the suspension, so the
                // dependency handling of both setters only records the names.
                slaveHandle.Communication.DeviceInterface = (int)DeviceIdentifier.RS232RS485;
                // Once GatewayParentId is set, GetRootUDCHandle below can walk from the slave up
                // through this gateway.
                slaveHandle.GatewayParentId = Handle.ObjectId;
            }

            // Set modified to force saving
            slaveHandle.IsAdjusted = false;

            // Assign external identifier
            var root = GetRootUDCHandle(slaveHandle);
            // Folders get no external identifier; the slave is also moved under this gateway in
            // the tree only in this branch.
            if (root.IsNotNull() && slaveHandle.TypeId != TypeId.Folder)
            {
                // The slave takes a number from the root's map first; then its own gateway
                // children take theirs from the same root through the recursive helper.
                slaveHandle.Communication.ExternalIdentifier = root.Communication.SetExtModbusAddress(slaveHandle.NameAndObjId);
                SetExtModbusAddressForChildHandles(slaveHandle);
                // ParentId moves the slave in the item tree under this gateway. AddSlaveToUDC does
                // this in every case.
                slaveHandle.ParentId = Handle.ObjectId;

                var isCloudCockpitEnabled = slaveHandle.GetRawBody().ParameterSetProperties.Get<IProperty>("IsCloudCockpitEnabled");
                isCloudCockpitEnabled?.SetValueRaw(1);
            }
        }

        /// <summary>
        /// Joins the slave to this UDC. The device type, and for 3WL the COM parameter, picks
        /// serial (COM1) or LAN and the module to configure. A 3WL with COM other than 1 or 3 keeps
        /// its interface and configures no module.
        /// </summary>
        protected void AddSlaveToUDC(IProjectItemHandle slaveHandle, bool isForce)
        {
            // Serial branch: storing "COM1" makes the PCInterface text built below read
            // "OverGateway COM1".
            if (slaveHandle.TypeId == TypeId.Sentron3VA ||
                slaveHandle.TypeId == TypeId.PAC3100)
            {
                slaveHandle.Communication.DeviceInterface = (int)DeviceIdentifier.RS232RS485;
                slaveHandle.Communication.GWCOMSlot = "COM1";
                slaveHandle.Communication.ConfigureModule((int)ModuleSlot.ModuleLan, isForce);
            }
            else if ((slaveHandle.TypeId == TypeId.PAC4200) ||
                     (slaveHandle.TypeId == TypeId.PAC2200) ||
                     (slaveHandle.TypeId == TypeId.PAC3200T) ||
                     (slaveHandle.TypeId == TypeId.COM100) ||
                     (slaveHandle.TypeId == TypeId.COM800) ||
                     (slaveHandle.TypeId == TypeId.PAC3200) ||
                     (slaveHandle.TypeId == TypeId.PAC3220) ||
                     (slaveHandle.TypeId == TypeId.ThirdPartyDevice))
            {
                // LAN branch. GWCOMSlot is left as it is, so the PCInterface text below uses the
                // slot the item already holds, or plain "OverGateway" when that slot is empty.
                slaveHandle.Communication.DeviceInterface = (int)DeviceIdentifier.LAN;
                slaveHandle.Communication.ConfigureModule((int)ModuleSlot.ModuleLan, isForce);
                if (slaveHandle.TypeId == TypeId.PAC3200)
                {
                    // A PAC3200 behind a UDC is moved to Modbus TCP, which also sets its port to
                    // 502.
                    slaveHandle.Communication.Tcp.Protocol = EthernetProtocol.ModbusTcp;
                }
            }
            else if (slaveHandle.TypeId == TypeId.Sentron3WL)
            {
                // The COM body value picks the link for a 3WL: 1 selects serial through COM1, 3
                // selects LAN, and any other number configures nothing.
                var com = slaveHandle.GetRawBody().ParameterSetProperties.Get<IProperty>("COM").Value.ToInt();
                if (com == 1)
                {
                    slaveHandle.Communication.DeviceInterface = (int)DeviceIdentifier.RS232RS485;
                    slaveHandle.Communication.GWCOMSlot = "COM1";
                    slaveHandle.Communication.ConfigureModule((int)ModuleSlot.ModuleRs485, isForce);
                }
                else if (com == 3)
                {
                    slaveHandle.Communication.DeviceInterface = (int)DeviceIdentifier.LAN;
                    slaveHandle.Communication.ConfigureModule((int)ModuleSlot.ModuleLan, isForce);
                }
            }
            else
            {
                // Types not listed above are joined over LAN with the LAN module.
                slaveHandle.Communication.DeviceInterface = (int)DeviceIdentifier.LAN;
                slaveHandle.Communication.ConfigureModule((int)ModuleSlot.ModuleLan, isForce);
            }

            // DeviceInterface was set above, outside this block, so its dependency handling has
            // already run. Only the PCInterface change is held back here.
            using (new SuspendParameterDependencies(slaveHandle))
            {
                // Perform not nested call.
                slaveHandle.Communication.PCInterface = slaveHandle.Communication.GWCOMSlot == string.Empty
                    ? "OverGateway"
                    : "OverGateway " + slaveHandle.Communication.GWCOMSlot;
                slaveHandle.GatewayParentId = Handle.ObjectId;
                // Both the gateway link and the tree parent point to this UDC, so GetRootUDCHandle
                // on the slave returns this handle.
                slaveHandle.ParentId = Handle.ObjectId;

                var isCloudCockpitEnabled = slaveHandle.GetRawBody().ParameterSetProperties.Get<IProperty>("IsCloudCockpitEnabled");
                isCloudCockpitEnabled?.SetValueRaw(1);
            }

            // The identifier comes from this UDC's map directly, because this handle is the root.
            slaveHandle.Communication.ExternalIdentifier = Handle.Communication.SetExtModbusAddress(slaveHandle.NameAndObjId);
            SetExtModbusAddressForChildHandles(slaveHandle);
            // This comes last, after the identifiers of the slave and its children are assigned.
            slaveHandle.IsAdjusted = false;
        }

        /// <summary>
        /// The base class has no mappings, so SetParameter, Init, OnBodyLoaded and OnSetParameter
        /// move no values for it. Subclasses supply the table that links a property name to a body
        /// item name, with a predicate for each entry.
        /// </summary>
        protected virtual IEnumerable<PropertyMapping> GetPropertyMappings()
        {
            return new List<PropertyMapping>();
        }

        /// <summary>
        /// The base class accepts being a gateway and returns a message generator that produces an
        /// empty string.
        /// </summary>
        protected virtual bool CanBeConfiguredAsGateway(out Func<string> errorMsgGenerator)
        {
            errorMsgGenerator = () => "";
            return true;
        }

        /// <summary>
        /// The base class accepts being a slave of any gateway type and returns an empty message
        /// generator.
        /// </summary>
        protected virtual bool CanBeConfiguredAsSlave(out Func<string> errorMsg, TypeId gatewayType)
        {
            errorMsg = () => "";
            return true;
        }

        /// <summary>
        /// Hook called by IGatewayDevice.AddSlave before the slave is added; the base class does
        /// nothing.
        /// </summary>
        protected virtual void ConfigureAsGateway(bool isForce)
        {
        }

        /// <summary>
        /// The base class ignores the call. SetDeviceInterface and the AddSlave methods pass
        /// ModuleSlot values cast to int, together with the force flag.
        /// </summary>
        protected virtual void ConfigureModule(int module, bool isForce)
        {
        }

        /// <summary>
        /// The base class is never a gateway, so UpdateGatewayConnections clears the gateway parent
        /// of every gateway child of a base-class item.
        /// </summary>
        protected virtual bool IsConfiguredAsGateway()
        {
            return false;
        }

        /// <summary>
        /// The base class always passes the slave check with an empty message, so
        /// UpdateGatewayConnections leaves its gateway parent alone.
        /// </summary>
        protected virtual bool IsConfiguredAsSlave(out string errorMsg)
        {
            errorMsg = "";
            return true;
        }

        /// <summary>
        /// The base class is a valid gateway for no type.
        /// </summary>
        protected virtual bool IsValidGatewayFor(TypeId typeId)
        {
            return false;
        }

        /// <summary>
        /// The mapping is built only to reach its property setter by name; the item name and
        /// predicate are not used.
        /// </summary>
        internal void Set(string propertyName, object value)
        {
            var propertyMapping = new PropertyMapping(propertyName, "", null);
            propertyMapping.SetPropertyValue(this, value);
        }

        /// <summary>
        /// Writes a communication value back into the loaded device body for every mapping whose
        /// predicate holds for this instance. Nothing is written while the body is not loaded,
        /// which also makes it safe during Create when Handle is still null.
        /// </summary>
        internal void SetParameter<T>(string propertyName, T value)
        {
            if (Handle != null && Handle.IsBodyLoaded)
            {
                // If GetBody<Device> yields null, nothing happens at all: no dependency handling
                // and no write.
                var body = Handle.GetBody<Device>();
                if (body != null)
                {
                    (this as ISuspendCommunicationParameterChanges).AdjustCommunicationParameter(body, propertyName);
                    // The dependency handling above runs for the name even when no mapping matches
                    // it, and it runs before any body item is written.
                    foreach (var propertyMapping in GetPropertyMappings().Where(x => x.Predicate(this)))
                    {
                        if (propertyMapping.PropertyName == propertyName)
                        {
                            var itemValue = body.ParameterSetProperties.Get<IProperty>(propertyMapping.ParameterSetItemName);
                            // Outside OnSetParameter the source name is null, so every matching
                            // item that exists is written.
                            if (itemValue != null && propertyMapping.ParameterSetItemName != m_ParameterSetFromBody)
                            {
                                itemValue.SetValue(value);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Revision mappings take the display string of the value rather than its raw form; the
        /// rest go through the mapping's setter.
        /// </summary>
        private static void OnSetParameter(CommunicationParameters p, PropertyMapping propertyMapping, IParameterSetItemValue itemValue)
        {
            if (propertyMapping.PropertyName == "FirmwareRevision")
            {
                p.FirmwareRevision = itemValue.ToDisplayString();
                return;
            }
            if (propertyMapping.PropertyName == "FirmwareComRevision")
            {
                p.FirmwareComRevision = itemValue.ToDisplayString();
                return;
            }
            propertyMapping.SetPropertyValue(p, itemValue);
        }

        /// <summary>
        /// Applies defaults for the new interface, then writes the parameter, checks gateway links
        /// and marks the item changed. Each branch may overwrite a ModbusAddress or port that was
        /// set before.
        /// </summary>
        private void SetDeviceInterface(int value)
        {
            switch (value)
            {
                // LAN goes through SetDeviceModbusAddressAndPortForEthernet, which is virtual, so
                // a subclass's override decides the address and the port.
                case (int)DeviceIdentifier.LAN:
                {
                    SetDeviceModbusAddressAndPortForEthernet();
                    break;
                }
                case (int)DeviceIdentifier.RS232RS485:
                case (int)DeviceIdentifier.BACnetMs:
                case (int)DeviceIdentifier.FrontInterfaceOld:
                {
                    // The serial interfaces keep the current ModbusAddress. Only the RS485 module
                    // is configured, with force set.
                    ConfigureModule((int)ModuleSlot.ModuleRs485, true);
                    break;
                }
                case (int)DeviceIdentifier.PROFINET:
                {
                    ModbusAddress = 247;
                    // Setting Modbus TCP also resets Tcp.Port to 502, through the Protocol setter.
                    Tcp.Protocol = EthernetProtocol.ModbusTcp;
                    // The PROFINET module is configured after the address and protocol are set, so
                    // it sees the new values.
                    ConfigureModule((int)ModuleSlot.ModuleProfinet, true);
                    break;
                }
                case (int)DeviceIdentifier.PROFIBUS:
                {
                    // PROFIBUS sets address 247 but leaves the TCP protocol and port untouched.
                    ModbusAddress = 247;
                    ConfigureModule((int)ModuleSlot.ModuleProfibus, true);
                    break;
                }
                case (int)DeviceIdentifier.FrontInterface:
                {
                    // The values come from the virtual front-interface members: in the base class,
                    // address 11, 38400 baud and 8E1.
                    ModbusAddress = FrontInterfaceSerialAddress;
                    Rs485.BaudRate = FrontIntefaceBaudRate;
                    Rs485.Format = FrontIntefaceFormat;
                    break;
                }
                case (int)DeviceIdentifier.DeviceInterface:
                {
                    // The device interface changes only the address. Values not handled by the
                    // switch reach the code below with nothing changed.
                    ModbusAddress = 126;
                    break;
                }
            }

            // SetParameter comes after the switch, so the dependency handling for DeviceInterface
            // sees the address and ports already changed. The gateway checks run before the item
            // is marked modified.
            SetParameter("DeviceInterface", value);
            UpdateGatewayConnections();
            SetModified();
        }

        /// <summary>
        /// Ethernet default: address 247 and the port that belongs to the current protocol; any
        /// other protocol leaves the port as it is.
        /// </summary>
        protected virtual void SetDeviceModbusAddressAndPortForEthernet()
        {
            ModbusAddress = 247;

            switch (Tcp.Protocol)
            {
                case EthernetProtocol.ModbusTcp:
                {
                    Tcp.Port = 502;
                    break;
                }
                case EthernetProtocol.SeabusTcp:
                {
                    Tcp.Port = 17001;
                    break;
                }
            }
        }

        /// <summary>
        /// Calls the handle with true twice. It does nothing while no handle is attached, as in
        /// Create and Init.
        /// </summary>
        protected void SetModified()
        {
            if (Handle != null)
            {
                Handle.SetModified(true, true);
            }
        }

        /// <summary>
        ///     Updates the connection to gateway and enforces a change to the gateway
        /// </summary>
        protected void UpdateGatewayConnections()
        {
            // With no handle, as during Create, the gateway checks are skipped entirely.
            if (Handle.IsNotNull())
            {
                if (!IsConfiguredAsGateway())
                {
                    // ToArray takes a copy first, because resetting GatewayParentId changes the
                    // set that GetGatewayChildren returns.
                    foreach (var child in Handle.GetGatewayChildren().ToArray())
                    {
                        // A new ObjectId is assigned as an empty gateway parent, so the child no
                        // longer counts as attached to this item.
                        child.GatewayParentId = new ObjectId();
                    }
                }

                string errorMsg;
                // When the slave check fails, the item leaves its gateway and may get a different
                // DeviceInterface depending on its PCInterface text.
                if (!IsConfiguredAsSlave(out errorMsg))
                {
                    Handle.GatewayParentId = new ObjectId();

                    // Front and device interface are chosen again only when the slave check gave
                    // no message; a non-empty message is shown as a warning and traced as an error
                    // that can mark and open the item.
                    if (Handle.Communication.PCInterface == "OverBDS" && errorMsg == string.Empty)
                    {
                        // This nested DeviceInterface assignment runs SetDeviceInterface, which
                        // calls UpdateGatewayConnections again for the new interface.
                        Handle.Communication.DeviceInterface = (int)DeviceIdentifier.DeviceInterface;
                    }
                    else if (Handle.Communication.PCInterface == "OverTD" && errorMsg == string.Empty)
                    {
                        Handle.Communication.DeviceInterface = (int)DeviceIdentifier.FrontInterface;
                    }
                    else if (Handle.Communication.PCInterface == "OverTD400" && errorMsg == string.Empty)
                    {
                        Handle.Communication.DeviceInterface = (int)DeviceIdentifier.FrontInterface;
                    }
                    else if (Handle.Communication.PCInterface == "OverGateway")
                    {
                        // Clearing the "OverGateway" text makes GetCommunicationType fall to its
                        // default, serial RS485.
                        Handle.Communication.PCInterface = "";
                    }

                    if (errorMsg.IsNotNullOrEmpty())
                    {
                        FeedbackHandler.Show(errorMsg, "", PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK);
                        // Trace receives the message, an action that marks the item, an action
                        // that opens its Properties page, and the Error message type.
                        FeedbackHandler.Trace(() => errorMsg,
                            () =>
                            {
                                CommandProcessor.Instance.Do(new CommandMarkItems(new[] {Handle}));
                            },
                            () =>
                            {
                                CommandProcessor.Instance.Do(new CommandSetCurrentItem(new NavigationContext { Handle = Handle, Topic = "Properties" }, NavigationCommand.Default));
                            },
                            () => TraceMessageType.Error);
                    }
                }
            }
        }

        /// <summary>
        /// Records a known identifier for itemId as it is, without checking whether another item
        /// already holds the same number.
        /// </summary>
        public void SetExtModbusAddress(string itemId, int extIdentifier)
        {
            // MapExternalIdentifier calls this when a body loads. For example, an item stored with
            // 5 adds an entry with value 5, so a later SetExtModbusAddress(itemId) for a new item
            // skips 5.
            if (!ExtModbusAddressMap.Keys.Contains(itemId))
            {
                ExtModbusAddressMap.Add(itemId, extIdentifier);
            }
            else if (ExtModbusAddressMap[itemId] != extIdentifier)
            {
                ExtModbusAddressMap[itemId] = extIdentifier;
            }
        }

        /// <summary>
        /// Hands out the external bus identifier for itemId from the range 1..247, keeping map
        /// values distinct where possible. Empty map: the item gets 1. New item: the lowest free
        /// number, e.g. values {1,2,4} give 3. When all 247 are taken FirstOrDefault yields 0 and
        /// that 0 is stored.
        /// </summary>
        public int SetExtModbusAddress(string itemId)
        {
            // Starts at 1, so the empty-map case returns 1 without searching.
            var extIdentifierValue = 1;
            if (ExtModbusAddressMap.Count == 0)
            {
                ExtModbusAddressMap.Add(itemId, 1);
            }
            else if (!ExtModbusAddressMap.Keys.Contains(itemId))
            {
                // Every value in the map counts as used, including numbers that other items have
                // reserved through MapExternalIdentifier.
                var availableIdentifiers = Enumerable.Range(1, 247).Except(ExtModbusAddressMap.Values.ToList());
                // The sort works on a throwaway list and leaves availableIdentifiers as it was;
                // the lowest free value still comes first because Except keeps the ascending order
                // of Enumerable.Range.
                availableIdentifiers.ToList().Sort();
                extIdentifierValue = availableIdentifiers.FirstOrDefault();
                ExtModbusAddressMap.Add(itemId, extIdentifierValue);
            }
            else if (ExtModbusAddressMap[itemId] == 0 || ExtModbusAddressMap.Count(x => x.Value == ExtModbusAddressMap[itemId]) > 1)
            {
                // The item's own current value is among the excluded values, so a shared value is
                // never given back to it.
                var availableIdentifiers = Enumerable.Range(1, 247).Except(ExtModbusAddressMap.Values.ToList());
                availableIdentifiers.ToList().Sort();
                extIdentifierValue = availableIdentifiers.FirstOrDefault();
                ExtModbusAddressMap[itemId] = extIdentifierValue;
            }
            else
            {
                // A unique value other than zero is kept, so repeated calls for the same item
                // return the same number.
                extIdentifierValue = ExtModbusAddressMap[itemId];
            }
            return extIdentifierValue;
        }

        /// <summary>
        /// Puts a loaded item's stored ExternalIdentifier into the root UDC's map so later
        /// allocations skip it. Folders and the UDC itself take no identifier.
        /// </summary>
        protected void MapExternalIdentifier(IProjectItemHandle handle)
        {
            if (handle.TypeId != TypeId.Folder && handle.TypeId != TypeId.UDC)
            {
                IProjectItemHandle rootUdc;
                // Even a stored 0 is registered. The allocator later treats 0 as needing a new
                // number when that item asks again.
                if ((rootUdc = GetRootUDCHandle(handle)).IsNotNull())
                {
                    rootUdc.Communication.SetExtModbusAddress(handle.NameAndObjId, handle.Communication.ExternalIdentifier);
                }
            }
        }

        /// <summary>
        /// Follows gateway parents upward until it meets a UDC and returns it, or null when the
        /// chain ends without one. The item itself is returned when it is a UDC.
        /// </summary>
        protected IProjectItemHandle GetRootUDCHandle(IProjectItemHandle handle)
        {
            if (handle.TypeId == TypeId.UDC)
            {
                return handle;
            }
            // The recursion goes one level for each gateway parent and stops at the first UDC or
            // at an item with no gateway parent.
            return handle.GetGatewayParent().IsNotNull() ? GetRootUDCHandle(handle.GetGatewayParent()) : null;
        }

        /// <summary>
        /// Goes down the gateway tree under handle. Each child is moved under its gateway parent,
        /// gets its external identifier from the root UDC when there is one, has
        /// IsCloudCockpitEnabled set to 1 and is marked not adjusted so it gets saved.
        /// </summary>
        protected void SetExtModbusAddressForChildHandles(IProjectItemHandle handle)
        {
            // The children are copied to an array before the loop, so it runs over a fixed set
            // while Parent is reassigned inside it.
            foreach (var childHandle in handle.GetGatewayChildren().ToArray())
            {
                if (childHandle.ParentId != childHandle.GatewayParentId)
                {
                    // A child is moved only when its tree parent and gateway parent differ; for
                    // example, a slave still in a folder is placed under its gateway.
                    childHandle.Parent = childHandle.GatewayParent;
                }

                var rootUdc = GetRootUDCHandle(childHandle);
                if (rootUdc.IsNotNull())
                {
                    // The root is looked up for each child. In a chain under one UDC, every child
                    // draws its number from that same map.
                    childHandle.Communication.ExternalIdentifier = rootUdc.Communication.SetExtModbusAddress(childHandle.NameAndObjId);
                }
                // ToArray never returns null, so this recursion runs for every child; a child with
                // no gateway children simply leaves the loop at once.
                if ((childHandle.GetGatewayChildren().ToArray()).IsNotNull())
                {
                    SetExtModbusAddressForChildHandles(childHandle);
                }

                IProperty isCloudCockpitEnabled = childHandle.GetRawBody().ParameterSetProperties.Get<IProperty>("IsCloudCockpitEnabled");
                if (isCloudCockpitEnabled != null)
                {
                    isCloudCockpitEnabled.SetValueRaw(1);
                }
                // Each child is marked not adjusted after its own subtree is done, so it is saved
                // along with the slave.
                childHandle.IsAdjusted = false;
            }
        }

        /// <summary>
        /// The device is made a gateway before the slave is added.
        /// </summary>
        void IGatewayDevice.AddSlave(IProjectItemHandle slaveHandle, bool isForce)
        {
            ConfigureAsGateway(isForce);
            AddSlave(slaveHandle, isForce);
        }

        /// <summary>
        /// The explicit interface members only forward to the protected virtual methods, so
        /// subclasses change the behaviour by overriding those.
        /// </summary>
        bool IGatewayDevice.CanBeConfiguredAsGateway(out Func<string> errorMsgGenerator)
        {
            return CanBeConfiguredAsGateway(out errorMsgGenerator);
        }

        bool IGatewayDevice.CanBeConfiguredAsSlave(out Func<string> errorMsgGenerator, TypeId gatewayType)
        {
            return CanBeConfiguredAsSlave(out errorMsgGenerator, gatewayType);
        }

        bool IGatewayDevice.IsConfiguredAsGateway()
        {
            return IsConfiguredAsGateway();
        }

        bool IGatewayDevice.IsValidGatewayFor(TypeId typeId)
        {
            return IsValidGatewayFor(typeId);
        }

        /// <summary>
        /// Only IGatewayDevice is served, by this object itself; any other service type returns
        /// null.
        /// </summary>
        object IServiceProvider.GetService(Type serviceType)
        {
            if (serviceType == typeof(IGatewayDevice))
            {
                return this;
            }
            return null;
        }

        /// <summary>
        /// The list can be replaced as a whole through this setter. AdjustCommunicationParameter
        /// always appends to whichever list is current.
        /// </summary>
        List<string> ISuspendCommunicationParameterChanges.SuspendCommunicationParameterDependenciesList
        {
            get
            {
                return m_SuspendCommunicationParameterDependenciesList;
            }

            set
            {
                m_SuspendCommunicationParameterDependenciesList = value;
            }
        }

        /// <summary>
        /// While SuspendDependenciesCount is above zero, names are only collected; otherwise the
        /// body's dependency rules run for "Communication." plus the name. The list may hold one
        /// name several times.
        /// </summary>
        void ISuspendCommunicationParameterChanges.AdjustCommunicationParameter(ProjectItem body, string propertyName)
        {
            // Handle is read here without a check. SetParameter calls this only after confirming
            // that Handle is set and its body is loaded.
            if (Handle.SuspendDependenciesCount > 0)
            {
                ((ISuspendCommunicationParameterChanges)this).SuspendCommunicationParameterDependenciesList.Add(propertyName);
            }
            else
            {
                // For example, a DeviceInterface change runs the body's dependency rules for
                // "Communication.DeviceInterface".
                body.GetParameterDependencies().OnSetHandleValue(Handle, "Communication." + propertyName);
            }
        }

        /// <summary>
        /// Maps the PCInterface text to a connection kind; texts not listed, including empty, count
        /// as serial RS485.
        /// </summary>
        internal virtual ComInterfaceEnum GetCommunicationType()
        {
            // The switch compares exact text, so any difference in case or spacing falls to the
            // default, serial RS485.
            switch (PCInterface)
            {
                case "---":
                {
                    return ComInterfaceEnum.Undefined;
                }
                case "Ethernet":
                case "OverPowerCenter1000":
                {
                    return ComInterfaceEnum.Ethernet;
                }
                case "OverGateway COM1":
                case "OverGateway COM2":
                case "OverGateway":
                case "OverTD":
                case "OverTD400":
                {
                    return ComInterfaceEnum.SerialRS485;
                }
                case "OverBDS":
                {
                    // "OverBDS" takes its kind from the gateway parent, going up as many levels as
                    // needed; with no parent it is undefined.
                    var parent = Handle.GetGatewayParent();
                    // For example, an "OverBDS" item whose gateway parent uses "Ethernet" reports
                    // Ethernet.
                    if (parent == null)
                    {
                        return ComInterfaceEnum.Undefined;
                    }
                    return parent.Communication.GetCommunicationType();
                }
                case "OverStep7":
                {
                    // Through Step7 a PROFINET device is reached over Ethernet.
                    if (DeviceInterface == (int)DeviceIdentifier.PROFINET)
                    {
                        return ComInterfaceEnum.Ethernet;
                    }
                    return ComInterfaceEnum.Step7;
                }
                case "S7Dos":
                {
                    return ComInterfaceEnum.S7Dos;
                }
                case "CX01IR":
                {
                    return ComInterfaceEnum.Cx01IrUsb;
                }
                // Each of these texts maps to its own interface kind, with no lookup to a parent.
                case "RFCOMM Protocol TDI":
                {
                    return ComInterfaceEnum.RFCOMMProtocolTDI;
                }
                default:
                {
                    return ComInterfaceEnum.SerialRS485;
                }
            }
        }
    }
}
