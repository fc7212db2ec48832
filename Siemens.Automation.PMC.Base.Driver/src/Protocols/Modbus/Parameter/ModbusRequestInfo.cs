using System;
using System.Text;
using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.Functions;
using Siemens.Automation.PMC.Base.InterfacesPure;

namespace Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.Parameter
{
    /// <summary>
    /// One Modbus request for a register block: function code, address, count and its state.
    /// </summary>
    public class ModbusRequestInfo : IRequestInfo
    {
        private readonly ModbusFunctionCodeEnum functionCode;
        private readonly ushort baseAddress;
        private readonly ushort numberOfRegister;
        private readonly RequestTypeEnum requestType;
        private readonly IRequestable requestSource;
        private RequestStateEnum requestState = RequestStateEnum.NotStarted;

        public ModbusRequestInfo(ModbusFunctionCodeEnum functionCode, ushort baseAddress, ushort numberOfRegister, RequestTypeEnum requestType, IRequestable requestSource)
        {
            this.functionCode = functionCode;
            this.baseAddress = baseAddress;
            this.numberOfRegister = numberOfRegister;
            this.requestType = requestType;
            this.requestSource = requestSource;
        }

        public ModbusFunctionCodeEnum FunctionCode
        {
            get { return functionCode; }
        }

        public ushort BaseAddress
        {
            get { return baseAddress; }
        }

        public ushort NumberOfRegister
        {
            get { return numberOfRegister; }
        }

        public RequestStateEnum RequestState
        {
            get { return requestState; }
            set { requestState = value; }
        }

        public RequestTypeEnum RequestType
        {
            get { return requestType; }
        }

        public IRequestable RequestSource
        {
            get { return requestSource; }
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder("ModbusRequestInfo: Function code: ");
            sb.Append(functionCode);
            sb.Append(" address: ");
            sb.Append(baseAddress);
            sb.Append(" number of registers: ");
            sb.Append(numberOfRegister);
            sb.Append(" request state: ");
            sb.Append(Enum.GetName(typeof(RequestStateEnum), requestState));
            return sb.ToString();
        }
    }
}
