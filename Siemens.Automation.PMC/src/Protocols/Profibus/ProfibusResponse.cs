/*
 * Holds a typed result, a call state, an exception code and the raw response bytes, shaped to the
 * Modbus response interface so Profibus calls can be handled the same way. Each constructor fixes
 * the call state, and no field changes afterwards.
 */
using System;
using Siemens.Automation.PMC.Protocols.Modbus;

namespace Siemens.Automation.PMC.Protocols.Profibus {

    public class ProfibusResponse<T> : IModbusResponseWithData<T> {
        readonly T m_Result;
        readonly CallStateEnum m_CallState;
        readonly ModbusExceptionEnum m_ExceptionCode;
        readonly Byte[] m_ResponseData;
        /// <summary>
        /// Only the constructors that take a byte array set the response data this length is read
        /// from.
        /// </summary>
        public int ResponsePduLength => m_ResponseData.Length;

        public T Result => m_Result;

        CallStateEnum IModbusResponse.CallState => m_CallState;

        ModbusExceptionEnum IModbusResponse.ExceptionCode => m_ExceptionCode;

        byte[] IModbusResponse.ResponseData => m_ResponseData;

        /// <summary>
        /// The parameterless form stands for a broken network, with no result or data.
        /// </summary>
        public ProfibusResponse() {
            m_CallState = CallStateEnum.NetworkBroken;
        }

        public ProfibusResponse(T result) {
            m_Result = result;
            m_CallState = CallStateEnum.Finished;
            m_ExceptionCode = ModbusExceptionEnum.NotAvailable;
        }
        public ProfibusResponse(T result, Byte[] response) {
            m_Result = result;
            m_CallState = CallStateEnum.Finished;
            m_ExceptionCode = ModbusExceptionEnum.NotAvailable;
            m_ResponseData = response;
        }

        /// <summary>
        /// Used for failures: the result stays at default(T) and no response data is set.
        /// </summary>
        public ProfibusResponse(CallStateEnum callState, ModbusExceptionEnum code = ModbusExceptionEnum.NotAvailable) {
            m_CallState = callState;
            m_ExceptionCode = code;
        }

        public ProfibusResponse(T result, byte[] response, CallStateEnum callState) {
            m_Result = result;
            m_CallState = callState;
            m_ExceptionCode = ModbusExceptionEnum.NotAvailable;
            m_ResponseData = response;
        }
    }
}
