/*
 * Reads measuring values one Profibus data set per Step and returns them as address/word-array
 * pairs instead of writing them into the addresses. The data sets are walked the same way as in
 * the property read: distinct non-zero numbers in first-seen order, an index that turns -1 after
 * the last, and no advance on failure. The return list is cleared at the start of every Step, so
 * after a failed Step it is empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.PMC.Protocols.Modbus;

namespace Siemens.Automation.PMC.Protocols.Profibus {
    public class ProfibusReadMeasuringValueExecutor : ICommandExecutorWithReturnValues {
        private readonly List<ushort> m_DataSetsToRead;
        private readonly ProfibusMaster m_ProfibusMaster;
        private int m_CurrentDatasetNr;
        private CallStateEnum m_Result;
        private readonly IList<IAddress> m_AddressToRead;

         List<System.Tuple<IAddress,UInt16[]>> m_LastReadValues = new List<System.Tuple<IAddress, ushort[]>>();
        
        int ICommandExecutor.NumberOfSteps => m_DataSetsToRead.Count;
        
        CallStateEnum? ICommandExecutor.Result => m_Result;
        
        public ProfibusReadMeasuringValueExecutor(ProfibusMaster profibusMaster, IEnumerable<IAddress> channelsToRead) {
            m_ProfibusMaster = profibusMaster;
            m_AddressToRead = channelsToRead.ToList();
            m_DataSetsToRead = GetDataSetsToRead();
            m_CurrentDatasetNr = m_DataSetsToRead.Count > 0 ? 0 : -1;
            m_Result = CallStateEnum.Finished;
        }

        List<System.Tuple<IAddress, UInt16[]>> ICommandExecutorWithReturnValues.GetReturnValues() {
            return m_LastReadValues;
        }

        bool ICommandExecutor.Step() {
            m_LastReadValues.Clear();
            var devicePropertiesToRead = m_AddressToRead.Where(deviceProperty => deviceProperty.DataSet == m_DataSetsToRead[m_CurrentDatasetNr]).ToList();
            CallStateEnum callState;
            // Only the first address of the data set is passed, so the data set is read once and
            // every address in it is sliced from that one response by its Offset and Count.
            var readDataset = m_ProfibusMaster.ReadDataSet(devicePropertiesToRead.FirstOrDefault(), out callState);

            if (callState != CallStateEnum.Finished) {
                m_Result = callState;
                return false;
            }

            foreach (var address in devicePropertiesToRead) {
                m_LastReadValues.Add(System.Tuple.Create(address, DataParser.ToUShortArray(readDataset, address.Offset, address.Count)));
            }

            m_CurrentDatasetNr++;
            if (m_CurrentDatasetNr == m_DataSetsToRead.Count) {
                m_CurrentDatasetNr = -1;
            }

            return m_CurrentDatasetNr != -1;
        }

        /// <summary>
        /// Example: data sets 7, 7, 0, 2 yield 7, 2; addresses with data set 0 are skipped.
        /// </summary>
        private List<ushort> GetDataSetsToRead() {
            var dataSetsToRead = 
                m_AddressToRead
                    .Where(address => address.DataSet != 0)
                    .Select(address => address.DataSet);

            var records = new List<ushort>();
            foreach (var dataSet in dataSetsToRead) {
                if (records.Count(x => x == dataSet) == 0) {
                    records.Add(dataSet);
                }
            }
            return records;
        }
    }
}
