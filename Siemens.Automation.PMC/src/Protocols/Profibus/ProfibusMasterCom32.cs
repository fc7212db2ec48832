/*
 * Writes one Profibus data set by building its full text payload and sending it in a single
 * request. WriteDataSet returns early when communication is stopped, opens the dispatcher if
 * needed, starts from either the device's current content or a zero-filled string, merges every
 * command into that string, then sends it, pauses and reports. Writer creation hands off to
 * ProfibusWriteExecutorCom32.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Siemens.Automation.PMC.Protocols.Modbus;

namespace Siemens.Automation.PMC.Protocols.Profibus
{
    public class ProfibusMasterCom32 : ProfibusMaster
    {
        public ProfibusMasterCom32(string commReference, string commServerProgId, int timeout)
            :base(commReference, commServerProgId, timeout)
        {
        
        }

        public ProfibusMasterCom32(System.Guid deviceGuid, ProfibusConnectionType connectionType,
                               int profibusAddress, ushort timeout)
            :base(deviceGuid, connectionType, profibusAddress, timeout)
        {
        
        }

        protected override ICommandExecutor CreateWriterCom32(IEnumerable<IAddress> data)
        {
            return new ProfibusWriteExecutorCom32(this, data);
        }

        public override IModbusResponse WriteDataSet(List<AddressCommandPair> addressCommandList)
        {
            if (m_StopCommunication)
            {
                return new ProfibusResponse<ushort[]>(CallStateEnum.StoppedByUser, 0);
            }

            if (!m_RequestDispatcher.Connected)
            {
                m_CommunicationRefference = m_RequestDispatcher.Open();
            }

            const int commulicationStabilizationDelay = 100;

            // Zero-filled starting content of DEFAULT_DATASET_LENGTH characters; it is kept only
            // for data set 93, since every other data set replaces it with the read result.
            string dataSetData = new string('0', (int) DEFAULT_DATASET_LENGTH);

            // Only the first pair's address chooses the data set, so all pairs are written into
            // that one; an empty list makes First throw.
            IAddress address = addressCommandList.First().Address;

            if (address.DataSet != 93)
            {
                CallStateEnum state;

                // Reading first keeps the parts that no command touches; if the read does not
                // finish, its state is returned and nothing is written.
                dataSetData = ReadDataSet(address, out state);
                
                if (state != CallStateEnum.Finished)
                {
                    return new ProfibusResponse<ushort[]>(state, 0);
                }
            }

            foreach (AddressCommandPair data in CheckAndMergeAddresses(addressCommandList))
            {
                dataSetData = GetWriteRequest(dataSetData, data);
            }

            ProfibusWriteRequest request = new ProfibusWriteRequest(m_CommunicationRefference,
                                                                    m_TransactionIdCounter.GetNextId(),
                                                                    "1",
                                                                    address.DataSet.ToString(),
                                                                    dataSetData);

            // Begin and End are called back to back on the same request before Success is checked.
            m_RequestDispatcher.BeginRequest(request);
            m_RequestDispatcher.EndRequest(request);

            // The 100 ms pause runs after every write, whether it succeeded or failed.
            Thread.Sleep(commulicationStabilizationDelay);

            if (request.Success)
            {
                return new ProfibusResponse<ushort[]>(null);
            }

            // A failed write still returns Finished with 0; the error details go only to
            // EvaluateError.
            EvaluateError(request);
            return new ProfibusResponse<ushort[]>(CallStateEnum.Finished, 0);
        }
    }
}
