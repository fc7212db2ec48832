/*
 * Holds a parsed reply: call state, Modbus exception code, the raw response bytes and a typed
 * Result value. It can also wrap an existing IModbusResponse, copying its state, exception code
 * and data and adding a result. ResponsePduLength can be overridden with a set value, otherwise it
 * follows the length of the raw data.
 */
using System.Text;
using Siemens.Automation.PMC.Protocols.Modbus.Util;

namespace Siemens.Automation.PMC.Protocols.Modbus.Functions
{
    /// <summary>
    /// A modbus response.
    /// </summary>
    public class ModbusResponseWithData<T> : IModbusResponseWithData<T>, IModbusResponse
    {
        #region Fields

        private readonly CallStateEnum callState;
        private readonly ModbusExceptionEnum exceptionCode;

        protected byte[] responsePdu;

        private readonly T result;

        /// <summary>
        /// Zero means no length has been set, so the getter falls back to the raw data length.
        /// </summary>
        private int m_RealPduLength;

        #endregion

        /// <summary>
        /// Constructor 
        /// </summary>
        /// <param name="callState">Call state.</param>
        /// <param name="exceptionCode">Error code.</param>
        /// <param name="responsePdu">The response bytes without the header.</param>
        public ModbusResponseWithData(CallStateEnum callState, ModbusExceptionEnum exceptionCode, byte[] ResponseData, T result)
        {
            this.callState = callState;
            this.exceptionCode = exceptionCode;
            this.responsePdu = ResponseData;
            this.result = result;
        }
        /// <summary>
        /// Constructor 
        /// </summary>
        /// <param name="response">The response.</param>
        public ModbusResponseWithData(IModbusResponse response, T result) : this(response.CallState, response.ExceptionCode, response.ResponseData, result) {}

        /// <summary>
        /// The result is default(T), for example null for byte[] or 0 for ushort.
        /// </summary>
        public ModbusResponseWithData(IModbusResponse response) : this(response, default(T)) {}

        public T Result { get { return result; } }

        public int ResponsePduLength
        {
            get
            {
                // After ResponsePduLength = 7 the getter returns 7; left at 0 it returns
                // ResponseData.Length, or 0 when ResponseData is null.
                return m_RealPduLength != 0 ? m_RealPduLength : ResponseData == null ? 0 : ResponseData.Length;
            }
            set
            {
                m_RealPduLength = value;
            }
        }

        /// <summary>
        /// Call state (valid layers, waiting for packages, incorrect data).
        /// </summary>

        public CallStateEnum CallState { get { return callState; } }

        /// <summary>
        /// Modbus exception code (device failures, etc.).
        /// </summary>

        public ModbusExceptionEnum ExceptionCode { get { return exceptionCode; } }

        public byte[] ResponseData { get { return responsePdu; } }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder("ModbusResponseWithData: CallState: ");
            sb.Append(System.Enum.GetName(typeof(CallStateEnum), callState));

            // The exception name is written only in the ModbusException state; other states show
            // just the call state and the bytes.
            if (callState == CallStateEnum.ModbusException)
            {
                sb.Append(" ModbusExceptionCode: ");
                sb.Append(System.Enum.GetName(typeof(ModbusExceptionEnum), exceptionCode));
            }

            sb.Append(" Response PDU: ");
            sb.Append(Helper.ToHexaDecimal(responsePdu, 0, responsePdu.Length, ' '));

            return sb.ToString();
        }
    }
}
