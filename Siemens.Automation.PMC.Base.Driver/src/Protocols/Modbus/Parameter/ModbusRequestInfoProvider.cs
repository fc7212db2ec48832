using System.Collections.Generic;
using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.Functions;
using Siemens.Automation.PMC.Base.InterfacesPure;

namespace Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.Parameter
{
    /// <summary>
    /// Makes one request per call for a fixed register block, picking the function code by request type.
    /// </summary>
    public class ModbusRequestInfoProvider : IRequestInfoProvider
    {
        private readonly ushort baseAddress;
        private readonly ushort numberOfRegister;
        private readonly IDictionary<RequestTypeEnum, ModbusFunctionCodeEnum> functionCodes;

        public ModbusRequestInfoProvider(ushort baseAddress, ushort numberOfRegister, IDictionary<RequestTypeEnum, ModbusFunctionCodeEnum> functionCodes)
        {
            this.baseAddress = baseAddress;
            this.numberOfRegister = numberOfRegister;
            this.functionCodes = functionCodes;
        }

        public IRequestable RequestSource { get; set; }

        /// <summary>
        /// null for a request type the block has no function code for.
        /// </summary>
        public IRequestInfo CreateRequestInfo(RequestTypeEnum requestType)
        {
            ModbusFunctionCodeEnum functionCode;
            if (functionCodes.TryGetValue(requestType, out functionCode))
            {
                return new ModbusRequestInfo(functionCode, baseAddress, numberOfRegister, requestType, RequestSource);
            }
            return null;
        }
    }
}
