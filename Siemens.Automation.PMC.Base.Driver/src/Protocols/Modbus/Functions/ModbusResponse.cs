using System.Text;
using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.Util;

namespace Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.Functions
{
    /// <summary>
    /// A modbus response.
    /// </summary>
    public class ModbusResponse : IModbusResponse
    {
        private readonly CallStateEnum callState;
        private readonly ModbusExceptionEnum exceptionCode;
        protected byte[] responsePdu;

        public ModbusResponse(CallStateEnum callState, ModbusExceptionEnum exceptionCode, byte[] responsePdu)
        {
            this.callState = callState;
            this.exceptionCode = exceptionCode;
            this.responsePdu = responsePdu;
        }

        public ModbusResponse(CallStateEnum callState)
            : this(callState, null)
        {
        }

        public ModbusResponse(CallStateEnum callState, byte[] responsePdu)
            : this(callState, ModbusExceptionEnum.NotAvailable, responsePdu)
        {
        }

        /// <param name="exceptionFunction">The function code of the exception reply (request function code | 0x80).</param>
        public ModbusResponse(byte exceptionFunction, ModbusExceptionEnum exceptionCode)
            : this(CallStateEnum.ModbusException, exceptionCode, new byte[] { exceptionFunction, (byte)exceptionCode })
        {
        }

        public CallStateEnum CallState { get { return callState; } }

        public ModbusExceptionEnum ExceptionCode { get { return exceptionCode; } }

        public byte[] ResponsePdu { get { return responsePdu; } }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder("ModbusResponse: CallState: ");
            sb.Append(callState);
            if (callState == CallStateEnum.ModbusException)
            {
                sb.Append(" ModbusExceptionCode: ");
                sb.Append(exceptionCode);
            }
            sb.Append(" Response PDU: ");
            if (responsePdu != null)
                sb.Append(Helper.ToHexaDecimal(responsePdu, 0, responsePdu.Length, ' '));
            return sb.ToString();
        }
    }
}
