/*
 * Serves the PAC4200 custom-master calls over a Profibus flexible-access dataset channel instead
 * of Modbus. The event memory read and both daily work counter reads follow one path: they return
 * early if communication was stopped, open the dispatcher connection on demand and keep its
 * communication reference, send a write/read request built by GetWriteRequest, wait for it to
 * complete, then parse ResponseData or report the error. The waveform read and the
 * password-protected register calls throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Protocols.FlexibleAccess;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Profibus;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Business.Devices.BDS;

namespace Siemens.Automation.PMC.Business.Devices.PAC4200.Modbus
{
    /// <summary>
    /// Uses the request dispatcher, transaction id counter, stop flag and communication reference
    /// inherited from FlexibleAccessMaster, so every request shares one connection and one id
    /// sequence.
    /// </summary>
    public class PAC4200FlexibleAccessMaster : FlexibleAccessMaster, IPAC4200CustomMaster
    {
        /// <summary>
        /// Both dataset values are strings and go unchanged into every request this class builds.
        /// </summary>
        private const string DATASET_1 = "1";
        private const string DATASET_TO_WRITEREAD = "207";

        /// <summary>
        /// Event Memory Data Log identifier
        /// </summary>
        private const string EVENT_MEMORY_DATA_LOG_IDENTIFIER = "01";

        #region contructors

        /// <summary>
        /// Both constructors pass every argument to the base class and add no state.
        /// </summary>
        public PAC4200FlexibleAccessMaster(string commReference, string commServerProgId, int timeout)
            : base(commReference, commServerProgId, timeout)
        {
        }

        /// <summary>
        /// Takes a device Guid and a Profibus connection type and address instead of a
        /// communication reference string.
        /// </summary>
        public PAC4200FlexibleAccessMaster(Guid deviceGuid, ProfibusConnectionType connectionType, int profibusAddress, ushort timeout)
            : base(deviceGuid, connectionType, profibusAddress, timeout)
        {
        }

        #endregion

        #region IPAC4200CustomMaster Members

        IModbusResponseWithData<short[]> IPAC4200CustomMaster.ReadWaveForm(byte[] frame)
        {
            // The waveform request is a Modbus function of the device; there is no dataset for it.
            throw new NotSupportedException();
        }

        /// <summary>
        /// The payload joins the data log identifier "01", a fixed "00", the object id and the
        /// record count, and the reply is parsed as an OID string into a list of byte arrays.
        /// </summary>
        IModbusResponseWithData<IList<byte[]>> IPAC4200CustomMaster.ReadEventMemory(uint objectId, byte numberOfRecords)
        {
            // before we connect and generate Output events
            if (m_StopCommunication)
            {
                // Checked before any connection attempt, so a stopped master neither opens the
                // link nor sends a request, and the caller gets StoppedByUser.
                return new ProfibusResponse<IList<byte[]>>(CallStateEnum.StoppedByUser, default(ModbusExceptionEnum));
            }

            if (!m_RequestDispatcher.Connected)
            {
                // Open is called only when the dispatcher is not yet connected; the returned
                // reference is stored and reused by later calls while the link stays up.
                m_CommunicationRefference = m_RequestDispatcher.Open();

                if (string.IsNullOrEmpty(m_CommunicationRefference))
                {
                    // A null or empty reference means the open failed, so a default response is
                    // returned and nothing is sent.
                    return new ProfibusResponse<IList<byte[]>>();
                }
            }

            // GetNextId is called twice, so each request consumes two consecutive ids from the
            // shared counter.
            ProfibusFlexibleAccessRequest request = new ProfibusFlexibleAccessRequest(m_CommunicationRefference, 
                m_TransactionIdCounter.GetNextId(), 
                m_TransactionIdCounter.GetNextId(), 
                DATASET_1,
                DATASET_TO_WRITEREAD,
                GetWriteRequest(EVENT_MEMORY_DATA_LOG_IDENTIFIER, "00", objectId, numberOfRecords));

            m_RequestDispatcher.BeginRequest(request);

            // EndRequest follows BeginRequest directly, so Success and ResponseData are read only
            // after the request has finished.
            m_RequestDispatcher.EndRequest(request);

            if (!request.Success)
            {
                // Errors are passed to EvaluateError first, and the caller still gets an empty
                // default response.
                EvaluateError(request);
                return new ProfibusResponse<IList<byte[]>>();
            }

            return new ProfibusResponse<IList<byte[]>>(DataParser.ToByteListArrayFromOIDString(request.ResponseData));
        }

        /// <summary>
        /// This overload bounds the range with an end tariff id, and its reply is parsed as counter
        /// entries of fixed length.
        /// </summary>
        IModbusResponseWithData<IList<byte[]>> IPAC4200CustomMaster.DailyWorkCounters(ulong dataID, ulong tarifStartID, ulong tarifEndID)
        {
            // before we connect and generate Output events
            if (m_StopCommunication)
            {
                return new ProfibusResponse<IList<byte[]>>(CallStateEnum.StoppedByUser, default(ModbusExceptionEnum));
            }

            if (!m_RequestDispatcher.Connected)
            {
                m_CommunicationRefference = m_RequestDispatcher.Open();

                if (string.IsNullOrEmpty(m_CommunicationRefference))
                {
                    return new ProfibusResponse<IList<byte[]>>();
                }
            }

            ProfibusFlexibleAccessRequest request = new ProfibusFlexibleAccessRequest(m_CommunicationRefference,
                m_TransactionIdCounter.GetNextId(),
                m_TransactionIdCounter.GetNextId(),
                DATASET_1,
                DATASET_TO_WRITEREAD,
                GetWriteRequest(dataID, tarifStartID, tarifEndID));

            m_RequestDispatcher.BeginRequest(request);

            m_RequestDispatcher.EndRequest(request);

            if (!request.Success)
            {
                EvaluateError(request);
                return new ProfibusResponse<IList<byte[]>>();
            }

            // The response carries both the parsed entry list and the whole ResponseData converted
            // to one byte array.
            return new ProfibusResponse<IList<byte[]>>(DataParser.ToByteListArrayFromCounterStringWithFixLength(request.ResponseData),
                                                       DataParser.ToByteArray(request.ResponseData));
        }

        /// <summary>
        /// This overload gives an entry count instead of an end id, so the reply is parsed as
        /// counter entries of variable length.
        /// </summary>
        IModbusResponseWithData<IList<byte[]>> IPAC4200CustomMaster.DailyWorkCounters(ulong dataID, ulong tarifStartID, int numberOfEntries)
        {
            // before we connect and generate Output events
            if (m_StopCommunication)
            {
                return new ProfibusResponse<IList<byte[]>>(CallStateEnum.StoppedByUser, default(ModbusExceptionEnum));
            }

            if (!m_RequestDispatcher.Connected)
            {
                m_CommunicationRefference = m_RequestDispatcher.Open();

                if (string.IsNullOrEmpty(m_CommunicationRefference))
                {
                    return new ProfibusResponse<IList<byte[]>>();
                }
            }

            ProfibusFlexibleAccessRequest request = new ProfibusFlexibleAccessRequest(m_CommunicationRefference, 
                m_TransactionIdCounter.GetNextId(),
                m_TransactionIdCounter.GetNextId(),
                DATASET_1,
                DATASET_TO_WRITEREAD,
                GetWriteRequest(dataID, tarifStartID, numberOfEntries));

            m_RequestDispatcher.BeginRequest(request);

            m_RequestDispatcher.EndRequest(request);

            if (!request.Success)
            {
                EvaluateError(request);
                return new ProfibusResponse<IList<byte[]>>();
            }

            return new ProfibusResponse<IList<byte[]>>(DataParser.ToByteListArrayFromCounterStringWithVariableLength(request.ResponseData),
                                                       DataParser.ToByteArray(request.ResponseData));
        }

        /// <summary>
        /// Declared public rather than as an explicit interface member, yet it always throws and
        /// reads nothing.
        /// </summary>
        public IModbusResponseWithData<ushort[]> ReadHoldingRegistersPasswordRequest(IAddress startAddress, ushort password)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// None of the password-protected write variants, with or without a response, is available
        /// on this channel, and each one throws.
        /// </summary>
        IModbusResponse IPAC4200CustomMaster.WriteSingleRegisterWithPassword(ushort startAddress, ushort value, ushort password)
        {
            throw new NotSupportedException();
        }

        IModbusResponse IPAC4200CustomMaster.WriteSingleRegisterWithPasswordNoResponse(ushort startAddress, ushort value, ushort password)
        {
            throw new NotSupportedException();
        }

        IModbusResponse IPAC4200CustomMaster.WriteMultipleRegistersWithPassword(ushort startAddress, ushort[] values, ushort password)
        {
            throw new NotSupportedException();
        }

        IModbusResponse IPAC4200CustomMaster.WriteMultipleRegistersWithPasswordNoResponse(ushort startAddress, ushort[] values, ushort password)
        {
            throw new NotSupportedException();
        }
        #endregion
    }
}
