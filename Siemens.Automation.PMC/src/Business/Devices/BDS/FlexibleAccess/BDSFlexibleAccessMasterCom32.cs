/*
 * Makes the flexible-access master send writes through the Com32 executor and send a dataset write
 * as one Profibus write request. WriteDataset checks the stop flag, opens the dispatcher
 * connection if it is not already open, sends the request with the next transaction id and turns
 * the result into a response.
 */
using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.FlexibleAccess;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Protocols.Profibus;

namespace Siemens.Automation.PMC.Business.Devices.BDS.FlexibleAccess {
    internal class BDSFlexibleAccessMasterCom32 : BDSFlexibleAccessMaster {
        public BDSFlexibleAccessMasterCom32(string commReference, string commServerProgId, int timeout) : base(
            commReference, commServerProgId, timeout) {
        }

        public BDSFlexibleAccessMasterCom32(Guid deviceGuid, ProfibusConnectionType connectionType, int profibusAddress,
            ushort timeout) : base(deviceGuid, connectionType, profibusAddress, timeout) {
        }

        protected override ICommandExecutor CreateWriterCom32(IEnumerable<IAddress> data) {
            return new FlexibleAccessWriteExecutorCom32(this, data);
        }

        public override IModbusResponse WriteDataset(IList<AddressCommandPair> addressCommandPairs,
            bool checkAfterWrite) {
            // The stop flag is checked before any connection attempt, so a stopped master returns
            // StoppedByUser without opening anything.
            if (m_StopCommunication) {
                return new ProfibusResponse<ushort[]>(CallStateEnum.StoppedByUser, ModbusExceptionEnum.None);
            }

            if (!m_RequestDispatcher.Connected) {
                m_CommunicationRefference = m_RequestDispatcher.Open();
                // An empty reference from Open is treated as a failed connection: a default
                // response is returned and no request is sent.
                if (string.IsNullOrEmpty(m_CommunicationRefference)) {
                    return new ProfibusResponse<ushort[]>();
                }
            }

            var profibusRequest = new ProfibusWriteRequest(m_CommunicationRefference, m_TransactionIdCounter.GetNextId(),
                "1", DATASET_TO_WRITE,
                GetWriteRequestForWrite(addressCommandPairs));
            // BeginRequest followed at once by EndRequest makes the write synchronous, so Success
            // is read only after the request completes.
            m_RequestDispatcher.BeginRequest(profibusRequest);
            m_RequestDispatcher.EndRequest(profibusRequest);

            if (!profibusRequest.Success) {
                EvaluateError(profibusRequest);
                return new ProfibusResponse<ushort[]>();
            }

            return new ProfibusResponse<ushort[]>(CallStateEnum.Finished, ModbusExceptionEnum.None);
        }
    }
}
