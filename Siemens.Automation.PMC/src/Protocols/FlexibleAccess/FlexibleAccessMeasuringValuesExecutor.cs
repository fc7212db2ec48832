/*
 * Reads measuring values for a set of channels from a master in steps, one channel group per step.
 * The constructor splits the channels into groups. Each Step call reads the next group with one
 * ReadDataSet call, slices the reply into a word array per channel and stores those pairs for
 * GetReturnValues. The caller repeats Step while it returns true, then checks Result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices.BDS.FlexibleAccess;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Protocols.Profibus;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Protocols.FlexibleAccess
{
    public class FlexibleAccessMeasuringValuesExecutor : ICommandExecutorWithReturnValues, ICommandExecutor
    {
        readonly FlexibleAccessMaster m_FlexibleAccessMaster;
        readonly IList<IList<IAddress>> m_ReadList;
        /// <summary>
        /// Index of the next group to read; it only moves forward.
        /// </summary>
        int m_CurrentListIndex;
        /// <summary>
        /// Stays Finished unless a read of the last group fails.
        /// </summary>
        private CallStateEnum m_Result;

        int ICommandExecutor.NumberOfSteps => m_ReadList.Count;
        CallStateEnum? ICommandExecutor.Result => m_Result;

        /// <summary>
        /// Holds only the values of the most recently read group, and the same list instance is
        /// handed to every caller.
        /// </summary>
        private List<Tuple<IAddress, ushort[]>> m_LastReadValues = new List<Tuple<IAddress, ushort[]>>();

        public FlexibleAccessMeasuringValuesExecutor(FlexibleAccessMaster flexibleAccessMaster, IEnumerable<IAddress> channelsToRead)
        {
            m_FlexibleAccessMaster = flexibleAccessMaster;
            m_ReadList = new List<IList<IAddress>>();
            m_Result = CallStateEnum.Finished;


            if (flexibleAccessMaster is BDSFlexibleAccessMaster)
            {
                // For this master type each channel is read on its own.
                channelsToRead.ForEach(x => m_ReadList.Add(new List<IAddress>{ x }));
            }
            else
            {
                IList<IAddress> readList = new List<IAddress>();
                int numberOfChannels = 0;
                int numberOfData = 0;
                foreach (var channel in channelsToRead)
                {
                    int numberOfBytes = channel.Count * 2;
                    // Each channel adds 4 toward one 240 limit and Count*2 bytes toward another.
                    // For example, with Count 2 both grow by 4, so 60 channels fill a group and
                    // the 61st opens a new one.
                    if (numberOfChannels + 4 > 240 ||
                        numberOfData + numberOfBytes > 240)
                    {
                        m_ReadList.Add(readList);
                        readList = new List<IAddress>();
                        numberOfChannels = 0;
                        numberOfData = 0;
                    }
                    readList.Add(channel);
                    numberOfChannels += 4;
                    numberOfData += numberOfBytes;
                }
                // The group still open after the loop is added here.
                m_ReadList.Add(readList);
            }
        }

        List<Tuple<IAddress, ushort[]>> ICommandExecutorWithReturnValues.GetReturnValues()
        {
            return m_LastReadValues;
        }

        bool ICommandExecutor.Step()
        {
            if (m_CurrentListIndex >= m_ReadList.Count)
                return false;

            var resultState = CallStateEnum.NetworkBroken;
            var stringData = string.Empty;
            // A failed read moves on to the next group instead of retrying, so the failed group's
            // values are skipped. A failure on the last group records its state and ends the
            // stepping.
            while (resultState != CallStateEnum.Finished)
            {
                stringData = m_FlexibleAccessMaster.ReadDataSet(m_ReadList[m_CurrentListIndex], out resultState);
                if (resultState == CallStateEnum.Finished)
                    break;
                if (m_CurrentListIndex >= m_ReadList.Count - 1)
                {
                    m_Result = resultState;
                    return false;
                }
                m_CurrentListIndex++;
            }

            m_LastReadValues.Clear();
            // Each channel's slice starts where the previous one ended, with the offset advancing
            // by the channel's Count in group order.
            ushort beginningOfBytes = 0;
            foreach (var element in m_ReadList[m_CurrentListIndex])
            {
                m_LastReadValues.Add(new Tuple<IAddress, ushort[]>(element, DataParser.ToUShortArray(stringData, beginningOfBytes, element.Count)));
                beginningOfBytes += element.Count;
            }
            m_CurrentListIndex++;

            // True while groups remain, which tells the caller to step again.
            return m_CurrentListIndex < m_ReadList.Count;
        }
    }
}
