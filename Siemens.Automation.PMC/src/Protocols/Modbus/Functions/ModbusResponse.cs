using System.Text;
using Siemens.Automation.PMC.Protocols.Modbus.Util;

namespace Siemens.Automation.PMC.Protocols.Modbus.Functions
{
    /// <summary>
    /// A modbus response.
    /// </summary>
    public class ModbusResponse : IModbusResponse
    {
        private readonly CallStateEnum callState;
        private readonly ModbusExceptionEnum exceptionCode;

        protected byte[] responsePdu;

        public int ResponsePduLength
        {
            // Responses built with null data, such as timeouts, report a length of zero.
            get { return ResponseData == null ? 0 : ResponseData.Length; }
        }

        /// <summary>
        /// Constructor 
        /// </summary>
        /// <param name="callState">Call state.</param>
        /// <param name="exceptionCode">Error code.</param>
        /// <param name="responsePdu">The response bytes without the header.</param>
        public ModbusResponse(CallStateEnum callState, ModbusExceptionEnum exceptionCode, byte[] ResponseData = null)
        {
            this.callState = callState;
            this.exceptionCode = exceptionCode;
            // Stored as given, not copied. Callers pass fresh arrays so the shared read buffer is
            // never exposed.
            this.responsePdu = ResponseData;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="callState">Call state.</param>
        /// <param name="responsePdu">The response bytes without the header.</param>
        public ModbusResponse(CallStateEnum callState, byte[] responsePdu = null)
            : this(callState, ModbusExceptionEnum.None, responsePdu)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="exceptionFunction">The function that generated the exception.</param>
        public ModbusResponse(byte exceptionFunction, ModbusExceptionEnum exceptionCode)
            : this(CallStateEnum.ModbusException, exceptionCode, new byte[] { exceptionFunction, (byte)exceptionCode })
        {

        }

        /// <summary>
        /// Call state (valid layers, waiting for packages, incorrect data).
        /// </summary>

        public CallStateEnum CallState { get { return callState; }}

        /// <summary>
        /// Modbus exception code (device failures, etc.).
        /// </summary>

        public ModbusExceptionEnum ExceptionCode { get { return exceptionCode; }}

        public byte[] ResponseData { get { return responsePdu; } }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder("ModbusResponse: CallState: ");
            sb.Append(System.Enum.GetName(typeof(CallStateEnum), callState));

            if (callState == CallStateEnum.ModbusException)
            {
                sb.Append(" ModbusExceptionCode: ");
                sb.Append(System.Enum.GetName(typeof(ModbusExceptionEnum), exceptionCode));
            }

            sb.Append(" Response PDU: ");
            // Data is null for timeouts and some corrupted replies, so it is skipped to keep
            // ToString from throwing.
            if (responsePdu != null)
                sb.Append(Helper.ToHexaDecimal(responsePdu, 0, responsePdu.Length, ' '));

            return sb.ToString();
        }
    }
}
