using System.Collections.Generic;

namespace Siemens.Automation.PMC.Protocols.Profibus
{
    /// <summary>
    /// The com32 client
    /// Reads all header data seperately and - if existing - all parameter datasets
    /// Every time Step() is called, one dataset is read
    /// </summary>
    public class ProfibusReadExecutorCom32 : ICommandExecutorWithReturnValues
    {
        private readonly List<System.UInt16> m_DataSetsToRead; // all DataSets, that have to be read, given e.g. as dpm1[0]
        private readonly ProfibusMaster m_ProfibusMaster;
        private int m_CurrentDatasetNr; // counter pointing to the DataSet, that has to be read in the next Step()
        private Modbus.CallStateEnum m_CallState; // the CallState of the execution
        private List<System.Tuple<IAddress, System.UInt16[]>> m_LastReadValues = new List<System.Tuple<IAddress, System.UInt16[]>>(); // list to collect and give out values returned by the Step

        /// <summary>
        /// List of addresses to read
        /// </summary>
        private readonly IList<IAddress> m_AddressToRead;

        public ProfibusReadExecutorCom32(ProfibusMaster profibusMaster, IEnumerable<IAddress> devicePropertiesToRead)
        {
            m_ProfibusMaster = profibusMaster;
            m_AddressToRead = System.Linq.Enumerable.ToList(devicePropertiesToRead);

            m_DataSetsToRead = GetDataSetsToRead();
            // With no datasets the index is -1, so Step() must not be called; NumberOfSteps is
            // then 0.
            m_CurrentDatasetNr = ((m_DataSetsToRead.Count > 0) ? 0 : -1);
            // Starts as Finished so Result reports success before any step has run.
            m_CallState = Modbus.CallStateEnum.Finished;
        }

        int ICommandExecutor.NumberOfSteps
        {
            get
            {
                return m_DataSetsToRead.Count;
            }
        }

        System.Nullable<Modbus.CallStateEnum> ICommandExecutor.Result
        {
            get { return m_CallState; }
        }

        /// <summary>
        /// Read one dataset per call until nr of DataSets achieved
        /// </summary>
        /// <returns></returns>
        bool ICommandExecutor.Step()
        {
            // Only addresses of the current dataset go into this request; addresses with DataSet 0
            // never match, because 0 is never in the dataset list.
            List<IAddress> addressesToRead = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(m_AddressToRead, deviceProperty => deviceProperty.DataSet == m_DataSetsToRead[m_CurrentDatasetNr]));
            string rawData = m_ProfibusMaster.ReadDataSets(addressesToRead, out m_CallState);
            // On failure the index is not advanced, so the next Step() retries the same dataset
            // and the values from the last good step stay in place.
            if (m_CallState != Modbus.CallStateEnum.Finished)
            {
                return false;
            }

            // Values are cleared only after a successful read, so GetReturnValues holds just the
            // current dataset's addresses.
            m_LastReadValues.Clear();
            foreach (var deviceProperty in addressesToRead)
            {
                // Each address takes Count words starting at word Offset of the same raw reply,
                // e.g. Offset 2, Count 3 reads hex characters 8 to 19.
                m_LastReadValues.Add(System.Tuple.Create(deviceProperty, DataParser.ToUShortArray(rawData, deviceProperty.Offset, deviceProperty.Count)));
            }
            
            // Returns false and resets the index to -1 once the last dataset is done, otherwise
            // true; e.g. with 3 datasets the steps return true, true, false.
            return (++m_CurrentDatasetNr == m_DataSetsToRead.Count) ? !((m_CurrentDatasetNr = -1) == -1) : !(m_CurrentDatasetNr == -1);
        }
        
        /// <summary>
        /// Returns the live list, which the next successful Step() clears and refills.
        /// </summary>
        public List<System.Tuple<IAddress, System.UInt16[]>> GetReturnValues()
        {
            return m_LastReadValues;
        }

        private List<System.UInt16> GetDataSetsToRead()
        {
            // DataSet 0 is excluded, so addresses with dataset 0 are never read by this executor.
            IEnumerable<System.UInt16> dataSetsToRead = System.Linq.Enumerable.Select(System.Linq.Enumerable.Where(m_AddressToRead, address => address.DataSet != 0), address => address.DataSet);
            List<System.UInt16> foundDataSetsToRead = new List<System.UInt16>();
            foreach (System.UInt16 record in dataSetsToRead)
            {
                // Keeps the first occurrence of each dataset, so datasets are read in the order
                // they first appear among the addresses.
                if (System.Linq.Enumerable.Count(foundDataSetsToRead, x => x == record) == 0)
                {
                    foundDataSetsToRead.Add(record);
                }
            }

            return foundDataSetsToRead;
        }
    }
}
