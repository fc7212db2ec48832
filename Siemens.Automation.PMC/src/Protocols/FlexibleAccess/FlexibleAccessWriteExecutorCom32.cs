/*
 * Groups addresses that carry transport values into write batches and sends one batch per Step
 * through a FlexibleAccessMaster, recording the words sent so callers can read them back. Batching
 * happens once in the constructor. Step sends batch m_CurrentListIndex and advances only on
 * success, so a failed Step leaves the same batch for the next call. RepeatStep resends the most
 * recently completed batch without moving the index or changing the recorded values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Protocols.Profibus;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Protocols.FlexibleAccess {
    class FlexibleAccessWriteExecutorCom32 : ICommandExecutorWithReturnValues, IRepeatableCommandExecutor{
        FlexibleAccessMaster m_FlexibleAccessMaster;
        IList<IList<AddressCommandPair>> m_WriteList;
        int m_CurrentListIndex;
        Protocols.Modbus.CallStateEnum m_Result;

        /// <summary>
        /// Returns false when no batch has completed yet or when the resend fails; m_Result then
        /// holds the failing call state.
        /// </summary>
        public bool RepeatStep() {
            // check if there are previous sections
            if (m_CurrentListIndex <= 0) {
                return false;
            }
            var response = m_FlexibleAccessMaster.WriteDataset(m_WriteList[m_CurrentListIndex - 1]);
            m_Result = response.CallState;
            if (m_Result != CallStateEnum.Finished) {
                return false;
            }
            return true;
        }

        public List<System.Tuple<IAddress, UInt16[]>> GetReturnValues() {
            return m_LastWriteValues;
        }

        int ICommandExecutor.NumberOfSteps => m_WriteList.Count;
        CallStateEnum? ICommandExecutor.Result => m_Result;

        List<System.Tuple<IAddress, UInt16[]>> m_LastWriteValues = new List<System.Tuple<IAddress, UInt16[]>>();

        public FlexibleAccessWriteExecutorCom32(FlexibleAccessMaster flexibleAccessMaster, IEnumerable<IAddress> devicePropertiesToBeWritten) {
            m_FlexibleAccessMaster = flexibleAccessMaster;
            m_WriteList = new List<IList<AddressCommandPair>>();
            IList<AddressCommandPair> list = new List<AddressCommandPair>();

            int totalWriteLength = 0;
            // The typed foreach casts each element, so an address that is not an
            // IAddressWithTransportValue throws InvalidCastException here.
            foreach (IAddressWithTransportValue deviceProperty in devicePropertiesToBeWritten) {
                // Each address costs its register count plus 2, and a batch holds at most 120.
                // Example: counts 50, 50, 20 cost 52 + 52 = 104, and adding 22 would make 126, so
                // the third address opens a new batch.
                int writeLength = deviceProperty.Count + 2;

                const int maxWriteLength = 120;

                // A single property over 120 still goes into a group of its own; no empty group is
                // left ahead of it.
                if (list.Count > 0 && totalWriteLength + writeLength > maxWriteLength) {
                    m_WriteList.Add(list);
                    list = new List<AddressCommandPair>();
                    totalWriteLength = 0;
                }
                list.Add(new AddressCommandPair(deviceProperty, new ActionCommand(deviceProperty.TransportValue)));
                totalWriteLength += writeLength;
            }
            //the last write section
            m_WriteList.Add(list);

            m_Result = CallStateEnum.Finished;        
        }

        bool ICommandExecutor.Step() {

            if (m_CurrentListIndex >= m_WriteList.Count) {
                return false;
            }

            var response = m_FlexibleAccessMaster.WriteDataset(m_WriteList[m_CurrentListIndex]);
            m_Result = response.CallState;
            if (m_Result != CallStateEnum.Finished) {
                return false;
            }

            m_LastWriteValues.Clear();
            // The recorded words come from each command's ToUShorts and replace whatever the
            // previous successful batch recorded.
            foreach (Profibus.AddressCommandPair addressCommandPair in m_WriteList[m_CurrentListIndex]) {
                m_LastWriteValues.Add(System.Tuple.Create(
                    addressCommandPair.Address,
                    addressCommandPair.Command.ToUShorts()));
            }

            m_CurrentListIndex++;

            return (m_CurrentListIndex < m_WriteList.Count);
        }
    }
}
