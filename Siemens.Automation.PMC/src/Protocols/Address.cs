/*
 * Describes a register location for data-contract serialization: register address, count, data
 * set, offset and Modbus address, plus preselector, source, HTTP and supported-function values.
 * The IAddress copy constructor fills every field. The other constructors set only the register
 * fields and leave the rest at their defaults.
 */
namespace Siemens.Automation.PMC.Protocols
{
    using System;
    using System.Runtime.Serialization;

    using Siemens.Automation.PMC.Business.Properties;

    [DataContract]
    public class Address : IAddress
    {
        [DataMember]
        public int ModbusAddress { get; set; }

        [DataMember]
        public ushort RegisterAddress { get; set; }

        [DataMember]
        public ushort Count { get; set; }

        [DataMember]
        public ushort DataSet { get; set; }

        [DataMember]
        public ushort Offset { get; set; }

        /// <summary>
        /// Two bytes per register, so a Count of 2 gives a ByteCount of 4.
        /// </summary>
        [IgnoreDataMember]
        public ushort ByteCount => (ushort)(Count * 2);

        [IgnoreDataMember]
        public ushort PreSelectorAddress => m_PreSelectorAddress;

        [IgnoreDataMember]
        public ushort PreSelectorId => m_PreSelectorId;

        [IgnoreDataMember]
        public int SourceId => m_SourceId;

        [IgnoreDataMember]
        public string HttpReadUrl => m_HttpReadUrl;

        [IgnoreDataMember]
        public string HttpWriteUrl => m_HttpWriteUrl;

        [IgnoreDataMember]
        public string HttpPropertyPath => m_HttpPropertyPath;

        [IgnoreDataMember]
        public ModbusFunctionCodesStruct SupportedModbusFunctions { get; private set; }

        /// <summary>
        /// Stays UInt16.MaxValue unless the IAddress copy constructor or a subclass overwrites it.
        /// </summary>
        [DataMember]
        protected ushort m_PreSelectorAddress = UInt16.MaxValue;

        [DataMember]
        protected ushort m_PreSelectorId = UInt16.MaxValue;

        [DataMember]
        protected int m_SourceId;

        /// <summary>
        /// The HTTP fields are not data members, so serialization drops them. Only the IAddress
        /// copy constructor sets them, and every other constructor leaves them null.
        /// </summary>
        private string m_HttpReadUrl;

        private string m_HttpWriteUrl;

        private string m_HttpPropertyPath;

        public Address(IAddress address)
        {
            RegisterAddress = address.RegisterAddress;
            Count = address.Count;
            DataSet = address.DataSet;
            Offset = address.Offset;
            ModbusAddress = address.ModbusAddress;
            m_PreSelectorAddress = address.PreSelectorAddress;
            m_PreSelectorId = address.PreSelectorId;
            m_SourceId = address.SourceId;
            m_HttpReadUrl = address.HttpReadUrl;
            m_HttpWriteUrl = address.HttpWriteUrl;
            m_HttpPropertyPath = address.HttpPropertyPath;
            SupportedModbusFunctions = address.SupportedModbusFunctions;
        }

        /// <summary>
        /// Takes the register fields and preselector id from the command. The preselector address
        /// stays UInt16.MaxValue, the source id stays 0 and the HTTP fields stay null.
        /// </summary>
        public Address(DeviceCommand address)
        {
            RegisterAddress = address.RegisterAddress;
            Count = address.RegisterCount;
            DataSet = address.DataSet;
            Offset = address.Offset;
            ModbusAddress = 0;
            m_PreSelectorId = address.PreSelectorId;
        }

        /// <summary>
        /// Defaults to two registers, which gives a ByteCount of 4.
        /// </summary>
        public Address(ushort address)
        {
            RegisterAddress = address;
            Count = 2;
            DataSet = 0;
            Offset = 0;
            ModbusAddress = 0;
        }

        public Address(ushort address, ushort count)
        {
            RegisterAddress = address;
            Count = count;
            DataSet = 0;
            Offset = 0;
            ModbusAddress = 0;
        }

        /// <summary>
        /// Count is 0, so ByteCount is also 0. Data set and offset carry the location instead.
        /// </summary>
        public Address(ushort address, ushort dataSet, ushort offset)
        {
            DataSet = dataSet;
            Offset = offset;
            RegisterAddress = address;
            Count = 0;
            ModbusAddress = 0;
        }

        /// <summary>
        /// The base class always throws. Only a subclass that overrides this can compare against
        /// register values.
        /// </summary>
        public virtual bool CompareTo(ushort[] toBeCompared)
        {
            throw new NotSupportedException();
        }
    }
}
