/*
 * Creates ModbusRequestInfo objects for one fixed base address. For each request type it looks up
 * the Modbus function code in a dictionary given at construction. Set RequestSource before calling
 * CreateRequestInfo, because each new request keeps the source that is current at that moment.
 */
using Siemens.Automation.PMC.Protocols.Parameter;
using System.Collections.Generic;
using Siemens.Automation.PMC.Protocols.Modbus.Functions;

namespace Siemens.Automation.PMC.Protocols.Modbus.Parameter
{
    public class ModbusRequestInfoProvider : IRequestInfoProvider
    {
        private readonly IDictionary<RequestTypeEnum, ModbusFunctionCodeEnum> m_FunctionCodes;
        private readonly IAddress m_BaseAddress;

        public ModbusRequestInfoProvider
            (IAddress baseAddress, IDictionary<RequestTypeEnum, ModbusFunctionCodeEnum> functionCodes)
        {
            m_BaseAddress = baseAddress;
            m_FunctionCodes = functionCodes;
        }

        private IRequestable m_RequestSource;

        public IRequestable RequestSource
        {
            get { return m_RequestSource; }
            set { m_RequestSource = value; }
        }

        /// <summary>
        /// Returns null when the dictionary has no function code for the request type, so callers
        /// must check the result.
        /// </summary>
        public IRequestInfo CreateRequestInfo(RequestTypeEnum requestType)
        {
            if (m_FunctionCodes.ContainsKey(requestType))
            {
                return new ModbusRequestInfo(m_FunctionCodes[requestType], m_BaseAddress, requestType, m_RequestSource);
                
            }
            return null;
        }
    }
}
