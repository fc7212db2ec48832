using System.Collections.Generic;

namespace Siemens.Automation.PMC.Protocols.Profibus
{
    /// <summary>
    /// The com32 client
    /// Writes all header data seperately and - if existing - all parameter datasets
    /// Every time Step() is called, one dataset is written
    /// </summary>
    public class ProfibusWriteExecutorCom32 : ICommandExecutorWithReturnValues
    {
        private readonly IList<IAddress> m_AddressToWrite;
        private readonly List<System.UInt16> m_DataSetsToBeWritten; // all DataSets, that have to be written
        private readonly ProfibusMaster m_ProfibusMaster;
        private int m_CurrentDatasetNr; // counter pointing to the DataSet, that has to be written in the next Step()
        private Modbus.CallStateEnum m_Result; // the CallState of the execution
        private List<System.Tuple<IAddress, System.UInt16[]>> m_LastWriteValues = new List<System.Tuple<IAddress, System.UInt16[]>>(); // list to collect and give out values returned by the Step

        public ProfibusWriteExecutorCom32(ProfibusMaster profibusMaster, IEnumerable<IAddress> devicePropertiesToBeWritten)
        {
            m_ProfibusMaster = profibusMaster;
            m_AddressToWrite = System.Linq.Enumerable.ToList(devicePropertiesToBeWritten);

            m_DataSetsToBeWritten = GetDataSetsToWrite();
            // With no datasets the index is -1, so Step() must not be called; NumberOfSteps is
            // then 0.
            m_CurrentDatasetNr = ((m_DataSetsToBeWritten.Count > 0) ? 0 : -1);
            // Starts as Finished so Result reports success before any step has run.
            m_Result = Modbus.CallStateEnum.Finished;
        }

        int ICommandExecutor.NumberOfSteps
        {
            get
            {
                return m_DataSetsToBeWritten.Count;
            }
        }

        System.Nullable<Modbus.CallStateEnum> ICommandExecutor.Result
        {
            get { return m_Result; }
        }

        /// <summary>
        /// Write one dataset per call until nr of DataSets achieved
        /// </summary>
        /// <returns></returns>
        bool ICommandExecutor.Step()
        {
            // Each address of the current dataset must also be an IAddressWithTransportValue, or
            // the cast throws; its transport value becomes the write command.
            List<AddressCommandPair> addressToWriteWithCurrentDataSetAsListAndCommands = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Select(System.Linq.Enumerable.Where(m_AddressToWrite, deviceProperty => deviceProperty.DataSet == m_DataSetsToBeWritten[m_CurrentDatasetNr]), deviceProperty => new AddressCommandPair(deviceProperty, new ActionCommand(((IAddressWithTransportValue)deviceProperty).TransportValue))));
            var writeResult = m_ProfibusMaster.WriteDataSet(addressToWriteWithCurrentDataSetAsListAndCommands);
            m_Result = writeResult.CallState;
            // On failure the index is not advanced, so the next Step() retries the same dataset
            // and the previously collected values stay in place.
            if (m_Result != Modbus.CallStateEnum.Finished)
            {
                return false;
            }

            // The collected values are the words built from the commands that were sent, not
            // values read back from the device.
            m_LastWriteValues.Clear();
            foreach (var writeResultDetail in addressToWriteWithCurrentDataSetAsListAndCommands)
            {
                m_LastWriteValues.Add(System.Tuple.Create(writeResultDetail.Address, writeResultDetail.Command.ToUShorts()));
            }

            // Returns false and resets the index to -1 once the last dataset is written, otherwise
            // true; e.g. with 2 datasets the steps return true, then false.
            return (++m_CurrentDatasetNr == m_DataSetsToBeWritten.Count) ? !((m_CurrentDatasetNr = -1) == -1) : !(m_CurrentDatasetNr == -1);
        }
        
        public List<System.Tuple<IAddress, System.UInt16[]>> GetReturnValues()
        {
            return m_LastWriteValues;
        }

        private List<System.UInt16> GetDataSetsToWrite()
        {
            // DataSet 0 is excluded, so addresses with dataset 0 are never written by this
            // executor.
            IEnumerable<System.UInt16> dataSetsToBeWritten = System.Linq.Enumerable.Select(System.Linq.Enumerable.Where(m_AddressToWrite, address => address.DataSet != 0), address => address.DataSet);
            List<System.UInt16> foundDataSetsToBeWritten = new List<System.UInt16>();
            foreach (System.UInt16 record in dataSetsToBeWritten)
            {
                // Keeps the first occurrence of each dataset, so datasets are written in the order
                // they first appear among the addresses.
                if (System.Linq.Enumerable.Count(foundDataSetsToBeWritten, x => x == record) == 0)
                {
                    foundDataSetsToBeWritten.Add(record);
                }
            }
            return foundDataSetsToBeWritten;
        }
    }
}
