/*
 * Pairs the outcome of a Modbus call (call state, exception code and raw response PDU) with a
 * decoded value of type T. All of these are fixed at construction and exposed read-only.
 */
namespace Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.Functions
{
    public class ModbusResponseWithData<T> : IModbusResponseWithData<T>
    {
        private CallStateEnum callState;
        private ModbusExceptionEnum exceptionCode;
        private T result;
        /// <summary>
        /// Protected so subclasses can read or replace the PDU.
        /// </summary>
        protected byte[] responsePdu = null;

        public ModbusResponseWithData(CallStateEnum callState, ModbusExceptionEnum exceptionCode, byte[] responsePdu, T result)
        {
            this.callState = callState;
            this.exceptionCode = exceptionCode;
            this.responsePdu = responsePdu;
            this.result = result;
        }

        /// <summary>
        /// Copies the state, the exception code and the PDU array reference from an existing
        /// response, so a decoded result can be attached without reparsing; response must not be
        /// null.
        /// </summary>
        public ModbusResponseWithData( IModbusResponse response, T result )
            : this( response.CallState,response.ExceptionCode, response.ResponsePdu, result )
        { }

        public T Result { get { return result; } }
        #region IModbusResponse Member

        public CallStateEnum CallState
        {
            get { return callState; }
        }

        public ModbusExceptionEnum ExceptionCode
        {
            get { return exceptionCode; }
        }

        public byte[] ResponsePdu
        {
            get { return responsePdu; }
        }
        #endregion
    }
}
