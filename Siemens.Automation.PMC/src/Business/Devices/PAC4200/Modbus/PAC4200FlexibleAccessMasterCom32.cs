/*
 * Specializes the PAC4200 flexible-access master so that writes go through Com32 executors and a
 * single Profibus dataset write. WriteDataset checks the stop flag first, then opens the
 * dispatcher connection only when it is needed. The connection reference is kept in shared state,
 * and one write request is sent and turned into a response.
 */
#region Using Directives

using System;
using System.Collections.Generic;

using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Profibus;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Protocols.FlexibleAccess;

#endregion

namespace Siemens.Automation.PMC.Business.Devices.PAC4200.Modbus
{
    class PAC4200FlexibleAccessMasterCom32 : PAC4200FlexibleAccessMaster
    {
        #region Constructors

        public PAC4200FlexibleAccessMasterCom32(string commReference, string commServerProgId, int timeout)
            : base(commReference, commServerProgId, timeout)
        {
        }

        public PAC4200FlexibleAccessMasterCom32(Guid deviceGuid, ProfibusConnectionType connectionType, int profibusAddress, ushort timeout)
            : base(deviceGuid, connectionType,  profibusAddress, timeout)
            {
            }

        #endregion  Constructors

        #region Public Methods

        protected override ICommandExecutor CreateWriterCom32(IEnumerable<IAddress> data)
        {
            return new FlexibleAccessWriteExecutorCom32(this, data);
        }

        public override IModbusResponse WriteDataset(IList<AddressCommandPair> addressCommandPairs, bool checkAfterWrite)
        {
            // Stopping takes priority, so no connection is opened and the call reports
            // StoppedByUser.
            if (m_StopCommunication)
                return new ProfibusResponse<UInt16[]>(CallStateEnum.StoppedByUser, ModbusExceptionEnum.Ok);

            if (!m_RequestDispatcher.Connected)
            {
                // The reference from Open is stored in the field and reused by later calls while
                // the dispatcher stays connected. An empty reference ends the call with a default
                // response.
                m_CommunicationRefference = m_RequestDispatcher.Open();
                if (String.IsNullOrEmpty(m_CommunicationRefference))
                    return new ProfibusResponse<UInt16[]>();
            }

            ProfibusWriteRequest writeRequest = new ProfibusWriteRequest(m_CommunicationRefference, m_TransactionIdCounter.GetNextId(), "1", DATASET_TO_WRITE,
                GetWriteRequestForWrite(addressCommandPairs));
            // EndRequest is called right after BeginRequest, so Success is read only after both
            // calls return.
            m_RequestDispatcher.BeginRequest(writeRequest);
            m_RequestDispatcher.EndRequest(writeRequest);
            if (!writeRequest.Success)
            {
                // A failed request is handed to EvaluateError before the default response is
                // returned.
                EvaluateError(writeRequest);
                return new ProfibusResponse<UInt16[]>();
            }
            return new ProfibusResponse<UInt16[]>(CallStateEnum.Finished, ModbusExceptionEnum.Ok);
        }
        #endregion Public Methods
    }
}
