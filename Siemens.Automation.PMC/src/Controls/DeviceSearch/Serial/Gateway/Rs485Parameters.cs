/*
 * Holds a gateway's RS485 module settings: baud rate, frame format, protocol and Modbus address.
 * Rs485Parameters is an immutable value with one shared Empty instance. Rs485ParametersTwoSources
 * wraps two such sets, one from the handle and one from properties, and a switch decides which set
 * its getters report. Its IsProtocol ignores that switch and matches either set.
 */
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;

namespace Siemens.Automation.PMC.Controls.DeviceSearch.Serial.Gateway
{
    /// <summary>
    /// The public constructor always sets IsEmpty to false. Only the private constructor, used for
    /// Empty, produces an empty set.
    /// </summary>
    class Rs485Parameters:IRs485Parameters
    {
        public bool IsEmpty { get; private set; }

        public int ModbusAddress { get; private set; }
        public BaudRate BaudRate { get; private set; }
        public Format Format { get; private set; }
        public SerialProtocolType Protocol { get; private set; }

        private Rs485Parameters()
        {
            // An empty set still reports protocol GatewaySerial and address 0, so
            // IsProtocol(GatewaySerial) is true for it. Test IsEmpty to tell it apart from real
            // settings.
            IsEmpty = true;
            ModbusAddress = 0;
            BaudRate = BaudRate.Empty;
            Format = Format.Empty;
            Protocol = SerialProtocolType.GatewaySerial;
        }

        public Rs485Parameters(BaudRate baudRate, Format format, SerialProtocolType protocol, int modbusAddress)
        {
            IsEmpty = false;
            BaudRate = baudRate;
            Format = format;
            Protocol = protocol;
            ModbusAddress = modbusAddress;
        }


        /// <summary>
        /// A single shared instance created once. Every caller that uses Empty gets this same
        /// object.
        /// </summary>
        internal static Rs485Parameters Empty=new Rs485Parameters();

        public bool IsProtocol(SerialProtocolType protocolType)
        {
            return Protocol == protocolType;
        }
    }

    class Rs485ParametersTwoSources : IRs485Parameters
    {
        /// <summary>
        /// The constructor does not check for null. A null set throws NullReferenceException in the
        /// first getter that reaches it.
        /// </summary>
        private readonly Rs485Parameters m_ParametersInHandle;
        private readonly Rs485Parameters m_ParametersInProperties;
        /// <summary>
        /// Starts as true. Setting it to false makes every getter below read the properties set
        /// instead.
        /// </summary>
        public bool UseParametersFromHandle { get; set; }
        public Rs485ParametersTwoSources(Rs485Parameters parametersInHandle, Rs485Parameters parametersInProperties)
        {
            UseParametersFromHandle = true;
            m_ParametersInHandle = parametersInHandle;
            m_ParametersInProperties = parametersInProperties;
        }
        public bool IsEmpty
        {
            get
            {
                if (UseParametersFromHandle)
                {
                    return m_ParametersInHandle.IsEmpty;
                }
                return m_ParametersInProperties.IsEmpty;
            }
        }
        public int ModbusAddress
        {
            get
            {
                if (UseParametersFromHandle)
                {
                    return m_ParametersInHandle.ModbusAddress;
                }
                return m_ParametersInProperties.ModbusAddress;
            }
        }
        public BaudRate BaudRate
        {
            get
            {
                if (UseParametersFromHandle)
                {
                    return m_ParametersInHandle.BaudRate;
                }
                return m_ParametersInProperties.BaudRate;
            }
        }
        public Format Format
        {
            get
            {
                if (UseParametersFromHandle)
                {
                    return m_ParametersInHandle.Format;
                }
                return m_ParametersInProperties.Format;
            }
        }
        public SerialProtocolType Protocol
        {
            get
            {
                if (UseParametersFromHandle)
                {
                    return m_ParametersInHandle.Protocol;
                }
                return m_ParametersInProperties.Protocol;
            }
        }

        /// <summary>
        /// Matches against both sets whatever the switch says. Example: handle set GatewaySerial,
        /// properties set ModbusAscii, switch true. Protocol returns GatewaySerial, yet
        /// IsProtocol(ModbusAscii) is true.
        /// </summary>
        public bool IsProtocol(SerialProtocolType protocolType)
        {
            return m_ParametersInHandle.Protocol == protocolType || m_ParametersInProperties.Protocol == protocolType;
        }
    }

    interface IRs485Parameters
    {
        /// <summary>
        /// True when no real settings are known. This is the case for Rs485Parameters.Empty.
        /// </summary>
        bool IsEmpty { get; }
        int  ModbusAddress { get; }
        /// <summary>
        /// [bit/s]
        /// </summary>
        BaudRate BaudRate { get; }
        Format Format { get; }
        SerialProtocolType Protocol { get; }
        bool IsProtocol(SerialProtocolType protocolType);
    }
}
