/*
 * Reads device properties one Profibus data set per Step and stores the decoded words back into
 * each property's TransportValue. The constructor collects the distinct non-zero data set numbers.
 * m_CurrentDatasetNr walks them and becomes -1 once all are read, which Step reports by returning
 * false. A failed read keeps the index, so the next Step retries that data set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Protocols.Modbus;

namespace Siemens.Automation.PMC.Protocols.Profibus {
    public class ProfibusReadExecutor : ICommandExecutor {
        private readonly List<ushort> m_DataSetsToRead;
        private readonly ProfibusMaster m_ProfibusMaster;
        private int m_CurrentDatasetNr;
        private CallStateEnum m_Result;
        private readonly IList<IAddress> m_AddressToRead;
        
        int ICommandExecutor.NumberOfSteps => m_DataSetsToRead.Count;
        
        CallStateEnum? ICommandExecutor.Result => m_Result;
        
        public ProfibusReadExecutor(ProfibusMaster profibusMaster, IEnumerable<IAddress> devicePropertiesToRead) {
            m_ProfibusMaster = profibusMaster;
            m_AddressToRead = devicePropertiesToRead.ToList();
            m_DataSetsToRead = GetDataSetsToRead();
            m_CurrentDatasetNr = m_DataSetsToRead.Count > 0 ? 0 : -1;
            m_Result = CallStateEnum.Finished;
        }
        bool ICommandExecutor.Step() {
            // Every address sharing the current data set number is read in one call.
            var devicePropertiesToRead = m_AddressToRead.Where(deviceProperty => deviceProperty.DataSet == m_DataSetsToRead[m_CurrentDatasetNr]).ToList();
            var readDataset = m_ProfibusMaster.ReadDataSets(devicePropertiesToRead, out m_Result);

            if (m_Result != CallStateEnum.Finished) {
                return false;
            }

            // The foreach casts each address to IDeviceProperty; each value is sliced from the
            // data set at the property's Offset for RegisterCount words.
            foreach (IDeviceProperty deviceProperty in devicePropertiesToRead) {
                deviceProperty.TransportValue = DataParser.ToUShortArray(readDataset, deviceProperty.Offset, deviceProperty.RegisterCount);
            }

            m_CurrentDatasetNr++;
            if (m_CurrentDatasetNr == m_DataSetsToRead.Count) {
                m_CurrentDatasetNr = -1;
            }

            return m_CurrentDatasetNr != -1;
        }

        /// <summary>
        /// Keeps first-seen order and drops 0 and repeats; example: data sets 3, 0, 5, 3 give 3, 5.
        /// Addresses with data set 0 are never read.
        /// </summary>
        List<ushort> GetDataSetsToRead() {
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
