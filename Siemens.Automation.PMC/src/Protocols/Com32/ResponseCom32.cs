/*
 * Carries a Modbus-style response across the named pipe as a data contract. Each constructor
 * stores one payload kind and chains to the base constructor, which copies the call state and raw
 * response bytes. ToModbusResponseWithData rebuilds a ProfibusResponse on the receiving side.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Protocols.Profibus;

namespace Siemens.Automation.PMC.Protocols.Com32
{
    [DataContract]
    [KnownType(typeof (IList<byte[]>))]
    [KnownType(typeof (ushort[]))]
    [KnownType(typeof(byte[]))]
    public class ResponseCom32
    {
        [DataMember]
        private readonly IList<byte[]> m_ResponseDataList;
        [DataMember]
        private readonly short[] m_ReadWaveFormResponse;
        [DataMember]
        private readonly ushort[] m_Step7Response;
        [DataMember]
        private readonly CallStateEnum m_CallState;
        [DataMember]
        private readonly byte[] m_ResponseData;

        public ResponseCom32(IModbusResponseWithData<IList<byte[]>> responseDataList) : this((IModbusResponse)responseDataList)
        {
            m_ResponseDataList = responseDataList.Result;
        }

        /// <summary>
        /// The sequence is copied into a list so that it serializes through the same IList field as
        /// the list constructor.
        /// </summary>
        public ResponseCom32(IModbusResponseWithData<IEnumerable<byte[]>> responseDataList) : this((IModbusResponse)responseDataList)
        {
            m_ResponseDataList = responseDataList.Result.ToList();
        }

        public ResponseCom32(IModbusResponseWithData<ushort[]> modbusResponseWithData) : this((IModbusResponse)modbusResponseWithData)
        {
            m_Step7Response = modbusResponseWithData.Result;
        }

        public ResponseCom32(IModbusResponseWithData<short[]> readWaveForm) : this((IModbusResponse)readWaveForm)
        {
            m_ReadWaveFormResponse = readWaveForm.Result;
        }

        /// <summary>
        /// Every other constructor chains here first, so call state and raw bytes are always
        /// copied, even when no payload is set.
        /// </summary>
        public ResponseCom32(IModbusResponse modbusResponse)
        {
            m_CallState = modbusResponse.CallState;
            m_ResponseData = modbusResponse.ResponseData;
        }

        /// <summary>
        /// The payload is picked in a fixed order: byte-array list, then wave form, then register
        /// array. The `as T` cast yields a null result rather than throwing when T does not match.
        /// For example, a response built from ushort[] and read as ushort[] returns the array, but
        /// read as IList&lt;byte[]&gt; it returns null.
        /// </summary>
        public IModbusResponseWithData<T> ToModbusResponseWithData<T>() where T : class
        {
            if (m_ResponseDataList != null)
            {
                return new ProfibusResponse<T>(m_ResponseDataList as T, m_ResponseData, m_CallState);
            }
            if (m_ReadWaveFormResponse != null)
            {
                return new ProfibusResponse<T>(m_ReadWaveFormResponse as T, m_ResponseData, m_CallState);
            }
            return new ProfibusResponse<T>(m_Step7Response as T, m_ResponseData, m_CallState);
        }
    }
}
