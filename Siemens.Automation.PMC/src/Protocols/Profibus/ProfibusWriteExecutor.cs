/*
 * Writes the transport values of addresses one Profibus data set per Step. Distinct non-zero data
 * set numbers are gathered in first-seen order. m_CurrentDatasetNr walks them and becomes -1 after
 * the last. It stays put when a write fails, so the next Step resends that data set.
 */
using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.PMC.Protocols.Modbus;

namespace Siemens.Automation.PMC.Protocols.Profibus {

    public class ProfibusWriteExecutor : ICommandExecutor {
        private readonly IList<IAddress> m_AddressToWrite;
        private readonly List<ushort> m_DataSetsToBeWritten;
        private readonly ProfibusMaster m_ProfibusMaster;
        private CallStateEnum m_Result;
        private int m_CurrentDatasetNr;
        
        int ICommandExecutor.NumberOfSteps => m_DataSetsToBeWritten.Count;

        CallStateEnum? ICommandExecutor.Result => m_Result;

        public ProfibusWriteExecutor(ProfibusMaster profibusMaster, IEnumerable<IAddress> devicePropertiesToBeWritten) {
            m_ProfibusMaster = profibusMaster;
            m_AddressToWrite = devicePropertiesToBeWritten.ToList();
            m_DataSetsToBeWritten = GetDataSetsToWrite();
            m_CurrentDatasetNr = m_DataSetsToBeWritten.Count > 0 ? 0 : -1;
            m_Result = CallStateEnum.Finished;
        }

        bool ICommandExecutor.Step() {
            // Each address of the current data set becomes an address/command pair built from its
            // TransportValue; the cast throws InvalidCastException for an address without one.
            var addressCommandPairs = m_AddressToWrite
                .Where(deviceProperty => deviceProperty.DataSet == m_DataSetsToBeWritten[m_CurrentDatasetNr])
                .Select(deviceProperty => new AddressCommandPair(deviceProperty, new ActionCommand(((IAddressWithTransportValue)deviceProperty).TransportValue))).ToList();

            // All pairs of the data set go out in a single WriteDataSet call.
            m_Result = m_ProfibusMaster.WriteDataSet(addressCommandPairs).CallState;

            if (m_Result != CallStateEnum.Finished) {
                return false;
            }
            m_CurrentDatasetNr++;
            if (m_CurrentDatasetNr == m_DataSetsToBeWritten.Count) {
                m_CurrentDatasetNr = -1;
            }

            return m_CurrentDatasetNr != -1;
        }
        
        /// <summary>
        /// Example: data sets 4, 4, 0, 9 give 4, 9; data set 0 is never written.
        /// </summary>
        List<ushort> GetDataSetsToWrite() {
            var dataSetsToBeWritten =
                m_AddressToWrite
                    .Where(address => address.DataSet != 0)
                    .Select(address => address.DataSet);

            var records = new List<ushort>();
            foreach (var dataSet in dataSetsToBeWritten) {
                if (records.Count(x => x == dataSet) == 0) {
                    records.Add(dataSet);
                }
            }
            return records;
        }
    }
}
