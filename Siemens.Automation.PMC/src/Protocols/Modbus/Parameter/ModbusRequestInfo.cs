/*
 * Represents one Modbus request: its function code, the address fields copied from an IAddress
 * when it is built, the request type, the object that asked for it, and a processing state that
 * can be changed. It also implements IAddress itself, so the same object can be handed to a
 * communication master as the address to read or write. The state starts as NotStarted and is then
 * set by whatever processes the request. A request made for a read or write carries no data of its
 * own; values are exchanged through RequestSource.
 */
using System;
using System.Text;

using Siemens.Automation.PMC.Protocols.Modbus.Functions;
using Siemens.Automation.PMC.Protocols.Parameter;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Protocols.Modbus.Parameter
{
    public class ModbusRequestInfo : IRequestInfo, IAddress
    {

        private readonly ModbusFunctionCodeEnum m_FunctionCode;

        public ModbusFunctionCodeEnum FunctionCode
        {
            get { return m_FunctionCode;}
        }

        /// <summary>
        /// Value copies taken once in the constructor, so later changes to the source address do
        /// not reach this request, and changes made through the setters below do not reach the
        /// source.
        /// </summary>
        private ushort m_BaseAddress;
        private ushort m_NumberOfRegisters;
        private ushort m_DataSet;
        private ushort m_Offset;
        private ushort m_PreSelectorAddress;
        private ushort m_PreSelectorId;
        private int m_ModbusAddress;

        public int SourceId
        {
            get
            {
                // Fixed at 0 whatever the function code or address.
                return 0;
            }
        }

        public string HttpReadUrl
        { get; set; }
        public string HttpWriteUrl
        { get; set; }
        public string HttpPropertyPath
        { get; set; }

        /// <summary>
        /// Gets the information about the supported Modbus function codes.
        /// </summary>
        public ModbusFunctionCodesStruct SupportedModbusFunctions
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the Modbus function code parameter for this request.
        /// </summary>
        public ushort ModbusFunctionCodeParameter
        {
            get;
            private set;
        }

        /// <summary>
        /// baseAddress must not be null, because every address field and the supported functions
        /// are read from it here.
        /// </summary>
        public ModbusRequestInfo(ModbusFunctionCodeEnum functionCode, IAddress baseAddress,
            RequestTypeEnum requestType, IRequestable requestSource)
        {
            m_FunctionCode = functionCode;

            m_BaseAddress = baseAddress.RegisterAddress;
            m_NumberOfRegisters = baseAddress.Count;
            m_DataSet = baseAddress.DataSet;
            m_Offset = baseAddress.Offset;
            m_PreSelectorAddress = baseAddress.PreSelectorAddress;
            m_PreSelectorId = baseAddress.PreSelectorId;
            m_ModbusAddress = baseAddress.ModbusAddress;
            requestState = RequestStateEnum.NotStarted;

            this.requestType = requestType;
            this.requestSource = requestSource;
            SupportedModbusFunctions = baseAddress.SupportedModbusFunctions;
        }

        private RequestStateEnum requestState;

        public RequestStateEnum RequestState
        {
            get { return requestState; }
            set { requestState = value; }
        }

        private readonly RequestTypeEnum requestType;

        public RequestTypeEnum RequestType
        {
            get { return requestType;}
        }

        private readonly IRequestable requestSource;

        public IRequestable RequestSource
        {
            get { return requestSource; }
        }

        /// <summary>
        /// Builds one line of text, e.g. "ModbusRequestInfo: Function code:
        /// ReadHoldingRegisters0x03 address: 100 number of registers: 2 request state: NotStarted".
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("ModbusRequestInfo: Function code: ");
            sb.Append(m_FunctionCode);
            sb.Append(" address: ");
            sb.Append(m_BaseAddress);
            sb.Append(" number of registers: ");
            sb.Append(m_NumberOfRegisters);
            sb.Append(" request state: ");
            sb.Append(Enum.GetName(typeof(RequestStateEnum), requestState));
            return sb.ToString();
        }

        public ushort RegisterAddress
        {
            get
            {
                return m_BaseAddress;
            }
            set
            {
                m_BaseAddress = value;
            }
        }

        public ushort Count
        {
            get
            {
                return m_NumberOfRegisters;
            }
            set
            {
                m_NumberOfRegisters = value;
            }
        }
        /// <summary>
        /// Implemented explicitly, so DataSet and Offset can be reached only through an IAddress
        /// reference.
        /// </summary>
        ushort IAddress.DataSet
        {
            get
            {
                return m_DataSet;
            }
            set
            {
                m_DataSet = value;
            }
        }

        ushort IAddress.Offset
        {
            get
            {
                return m_Offset;
            }
            set
            {
                m_Offset = value;
            }
        }

        /// <summary>
        /// Read-only and virtual, so a subclass can supply preselector values other than the ones
        /// copied from the base address.
        /// </summary>
        public virtual ushort PreSelectorAddress
        {
            get
            {
                return m_PreSelectorAddress;
            }
        }

        public virtual ushort PreSelectorId
        {
            get
            {
                return m_PreSelectorId;
            }
        }

        /// <summary>
        /// Each 16-bit register takes two bytes, so 10 registers give 20. The product is cast to
        /// ushort, so a count above 32767 wraps around; for example, 32768 gives 0.
        /// </summary>
        public ushort ByteCount
        {
            get { return (ushort) (m_NumberOfRegisters*2); }
        }

        int IAddress.ModbusAddress
        {
            get { return m_ModbusAddress; }
        }

        /// <summary>
        /// A request cannot be compared with register data; every call throws
        /// NotSupportedException.
        /// </summary>
        bool IAddress.CompareTo(ushort[] toBeCompared)
        {
            throw new NotSupportedException();
        }
    }
}
