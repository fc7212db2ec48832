/*
 * Splits a list of addresses into groups and reads one group per Step through a
 * FlexibleAccessMaster, exposing the values of the last successfully read group as
 * address/word-array pairs. All grouping happens once in the constructor, so NumberOfSteps is
 * fixed at the group count. Each Step reads group m_CurrentListIndex and advances the index on
 * success, or on failure when the SkipAndLogReadWriteErrors toggle is on. Callers must take
 * GetReturnValues after each Step, because the next successful read clears and refills that same
 * list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.PMC.Business.Devices.BDS.FlexibleAccess;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Protocols.FlexibleAccess {

    public class FlexibleAccessReadExecutorCom32 : ICommandExecutorWithReturnValues {
        FlexibleAccessMaster m_FelxibleAccessMaster;
        IList<IList<IAddress>> m_ReadList;
        int m_CurrentListIndex;
        Protocols.Modbus.CallStateEnum m_Result;

        int ICommandExecutor.NumberOfSteps => m_ReadList.Count;
        CallStateEnum? ICommandExecutor.Result => m_Result;

        List<System.Tuple<IAddress, UInt16[]>> m_LastReadValues = new List<System.Tuple<IAddress, UInt16[]>>();

        public FlexibleAccessReadExecutorCom32(FlexibleAccessMaster flexibleAccessMaster, IEnumerable<IAddress> propertiesToRead) {
            m_FelxibleAccessMaster = flexibleAccessMaster;
            m_ReadList = new List<IList<IAddress>>();
            IList<IAddress> list = new List<IAddress>();

            int totalclockcylces = 0;
            int totalrecordSize = 0;
            foreach (IAddress deviceProperty in propertiesToRead) {
                const int clockcylcesPerRegisterSet = 4;
                const int maxClockSyclesPerRecord = 240;
                int clockcylces = clockcylcesPerRegisterSet;

                const int maxRecordSize = maxClockSyclesPerRecord;
                int recordSize = deviceProperty.Count * 2;//the number of bytes for read of this deviceProperty

                var noPreSelectorAddress = (deviceProperty.PreSelectorAddress == 0x0
                    || deviceProperty.PreSelectorAddress == 0xffff);
                // A group closes when adding this address would pass 240 cycles (4 per address, so
                // at most 60 addresses) or 240 bytes (2 per register). It also closes when the
                // address carries a preselector other than 0 or 0xffff, which always begins its
                // own group. Example: counts 50, 50, 30 give 100 + 100 + 60 = 260 bytes, so the
                // third address starts a new group.
                bool startNewRecord = (totalclockcylces + clockcylces > maxClockSyclesPerRecord
                                       || totalrecordSize + recordSize > maxRecordSize
                                       || !noPreSelectorAddress);
                if (startNewRecord) {
                    m_ReadList.Add(list);
                    list = new List<IAddress>();
                    totalclockcylces = 0;
                    totalrecordSize = 0;
                }

                list.Add(deviceProperty);

                // With a BDSFlexibleAccessMaster the 1000 added here exceeds the 240-cycle limit,
                // so every following address starts a new group and each group holds one address.
                totalclockcylces += (flexibleAccessMaster is BDSFlexibleAccessMaster)?1000// means that the BDS module should not support read data from BDS
                    : clockcylces;

                totalrecordSize += recordSize;
            }
            m_ReadList.Add(list);

            m_Result = CallStateEnum.Finished;
            
        }

        List<System.Tuple<IAddress, UInt16[]>> ICommandExecutorWithReturnValues.GetReturnValues() {
            return m_LastReadValues;
        }

        bool ICommandExecutor.Step() {

            if (m_CurrentListIndex >= m_ReadList.Count) {
                return false;
            }
            CallStateEnum callState;
            string readDataset = m_FelxibleAccessMaster.ReadDataSet(m_ReadList[m_CurrentListIndex], out callState);

            // On failure m_LastReadValues keeps the previous group's values; without the toggle
            // the index stays, so the next Step retries the same group.
            if (callState != CallStateEnum.Finished) {
                m_Result = callState;
                if (FeatureToggle.SkipAndLogReadWriteErrors.IsActive) {
                    m_CurrentListIndex++;
                }
                return false;
            }
            m_LastReadValues.Clear();

            // Values lie back to back in the returned data: each address takes Count words
            // starting where the previous address ended.
            UInt16 offset = 0;
            foreach (IAddress deviceProperty in m_ReadList[m_CurrentListIndex]) {

                m_LastReadValues.Add(System.Tuple.Create(
                            deviceProperty,
                            Profibus.DataParser.ToUShortArray(readDataset, offset, deviceProperty.Count)));

                offset += deviceProperty.Count;
            }
            
            m_CurrentListIndex++;

            return (m_CurrentListIndex < m_ReadList.Count);
            

        }

        
    }
}
