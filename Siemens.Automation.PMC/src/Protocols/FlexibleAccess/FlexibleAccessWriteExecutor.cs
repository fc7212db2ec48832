/*
 * Writes device properties through a FlexibleAccessMaster in blocks. The constructor packs the
 * properties, in input order, into blocks of at most 120 MTUs. Each Step writes one block with
 * WriteDataset and stops at the first block whose call state is not Finished.
 */
using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Protocols.Profibus;

namespace Siemens.Automation.PMC.Protocols.FlexibleAccess
{
    public class FlexibleAccessWriteExecutor : ICommandExecutor
    {
        #region members, constructor
        private FlexibleAccessMaster m_FlexibleAccessMaster;
        private IList<IList<AddressCommandPair>> m_WriteList;
        private int m_CurrentListIndex;
        private CallStateEnum m_Result;
        #endregion

        public FlexibleAccessWriteExecutor(FlexibleAccessMaster flexibleAccessMaster, IEnumerable<IAddress> devicePropertiesToBeWritten)
        {
            m_FlexibleAccessMaster = flexibleAccessMaster;
            m_WriteList = new List<IList<AddressCommandPair>>();

            IList<AddressCommandPair> tempList = new List<AddressCommandPair>();
            int mtuWriteBlock = 0;
            foreach (IAddressWithTransportValue deviceProperty in devicePropertiesToBeWritten)
            {
                // Example: a property with Count 10 costs 12, so ten fit in 120 and the eleventh
                // opens a new block.
                int numberOfWriteMtus = deviceProperty.Count + 2; //mtus + header

                // A single property over 120 still gets a block of its own.
                if (tempList.Count > 0 && (mtuWriteBlock + numberOfWriteMtus) > 120)
                {
                    m_WriteList.Add(tempList);
                    tempList = new List<AddressCommandPair>();
                    mtuWriteBlock = 0;
                }

                tempList.Add(new AddressCommandPair(deviceProperty, new ActionCommand(deviceProperty.TransportValue)));
                mtuWriteBlock += numberOfWriteMtus;
            }
            // The last block is always added, so an empty input still gives one empty block and
            // NumberOfSteps is at least 1.
            m_WriteList.Add(tempList);

            m_Result = CallStateEnum.Finished;
        }

        #region ICommandExecutor
        int ICommandExecutor.NumberOfSteps
        {
            get { return m_WriteList.Count; }
        }

        bool ICommandExecutor.Step()
        {
            if (m_CurrentListIndex >= m_WriteList.Count)
            {
                return false;
            }

            // The index moves on before the write, so a later Step does not send a failed block
            // again.
            var response = m_FlexibleAccessMaster.WriteDataset(m_WriteList[m_CurrentListIndex++]);
            m_Result = response.CallState;
            if (m_Result != CallStateEnum.Finished)
            {
                return false;
            }
            return (m_CurrentListIndex < m_WriteList.Count) ? true : false;
        }

        System.Nullable<CallStateEnum> ICommandExecutor.Result
        {
            get { return m_Result; }
        }
        #endregion
    }
}
