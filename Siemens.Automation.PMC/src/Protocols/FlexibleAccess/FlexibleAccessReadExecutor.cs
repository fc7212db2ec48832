/*
 * Reads a set of device properties through a FlexibleAccessMaster, one block of addresses per Step
 * call. The constructor groups the addresses into blocks in m_ReadList. Step reads the current
 * block as one data set, slices the reply into register runs in block order, stores each run as a
 * property's TransportValue and calls AdjustProperty on its device. It then moves on to the next
 * block, found by list reference. When the last block is done, requested addresses that no block
 * holds are grouped into new blocks, so NumberOfSteps, which reads the live count, can grow.
 * Result keeps the last failure state and is never set back to Finished.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Protocols.Profibus;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Protocols.FlexibleAccess
{
    public class FlexibleAccessReadExecutor : ICommandExecutor
    {
        #region members, constructor

        private readonly FlexibleAccessMaster m_FlexibleAccessMaster;
        private readonly IList<IList<IAddress>> m_ReadList;
        private readonly IEnumerable<IAddress> m_Addresses;
        /// <summary>
        /// Null before the first Step; after that, the block to read next, or null when none is
        /// left.
        /// </summary>
        private IList<IAddress> m_CurrentList;
        private CallStateEnum m_Result;
        #endregion

        public FlexibleAccessReadExecutor(FlexibleAccessMaster flexibleAccessMaster, IEnumerable<IAddress> propertiesToRead)
        {
            m_FlexibleAccessMaster = flexibleAccessMaster;
            m_ReadList = new List<IList<IAddress>>();
            FillReadList(flexibleAccessMaster, propertiesToRead);

            m_Result = CallStateEnum.Finished;

            m_Addresses = propertiesToRead;
        }

        #region ICommandExecutor
        int ICommandExecutor.NumberOfSteps
        {
            get { return m_ReadList.Count; }
        }

        bool ICommandExecutor.Step()
        {
            if (m_CurrentList == null)
            {
                m_CurrentList = m_ReadList.FirstOrDefault();
            }

            CallStateEnum dummy;
            var data = m_FlexibleAccessMaster.ReadDataSet(m_CurrentList, out dummy);
            // With SkipAndLogReadWriteErrors active, a failed block is not parsed, because the
            // loop below breaks at once, and Step still advances to the next block with m_Result
            // left at the failure state.
            if (dummy != CallStateEnum.Finished)
            {
                m_Result = dummy;
                if (!FeatureToggle.SkipAndLogReadWriteErrors.IsActive)
                {
                    return false;
                }
            }

            // An empty reply counts as NetworkBroken; with the toggle on the block is not parsed
            // and the step goes on with the next block.
            if (string.IsNullOrEmpty(data))
            {
                m_Result = CallStateEnum.NetworkBroken;
                if (!FeatureToggle.SkipAndLogReadWriteErrors.IsActive)
                {
                    return false;
                }
            }

            // Offset of the current property inside the reply, in registers: properties with
            // RegisterCount 2, 4 and 1 are taken from registers 0, 2 and 6.
            ushort runner = 0;
            foreach (IDeviceProperty deviceProperty in m_CurrentList)
            {
                if (dummy != CallStateEnum.Finished || string.IsNullOrEmpty(data))
                {
                    break;
                }
                deviceProperty.TransportValue = DataParser.ToUShortArray(data, runner, deviceProperty.RegisterCount);
                deviceProperty.Device.AdjustProperty(deviceProperty);
                runner += deviceProperty.RegisterCount;
            }

            var listTemp = m_CurrentList;
            m_CurrentList = m_ReadList.SkipWhile(x => !x.Equals(m_CurrentList)).Skip(1).FirstOrDefault();
            if (m_CurrentList == null)
            {
                // Addresses of the original request that no block holds are grouped into new
                // blocks appended to m_ReadList, and reading resumes with the first block after
                // the one just read.
                var remainingProperties = m_Addresses.Where(x => m_ReadList.All(y => !y.Contains(x)));
                if (remainingProperties.Count() != 0)
                {
                    FillReadList(m_FlexibleAccessMaster, remainingProperties);
                    m_CurrentList = m_ReadList.SkipWhile(x => !x.Equals(listTemp)).Skip(1).FirstOrDefault();
                }
            }
            return (m_CurrentList != null) ? true : false;
        }

        System.Nullable<CallStateEnum> ICommandExecutor.Result
        {
            get { return m_Result; }
        }
        #endregion

        #region private methods

        /// <summary>
        /// A block closes before an address that would take it over 240 MTUs (4 per address) or 240
        /// bytes (Count words times 2), and before any address whose PreSelectorAddress is neither
        /// 0 nor ushort.MaxValue. Example: with Count 50 each address costs 100 bytes, so two fit
        /// and the third opens a new block.
        /// </summary>
        private void FillReadList(FlexibleAccessMaster flexibleAccessMaster, IEnumerable<IAddress> propertiesToRead)
        {
            IList<IAddress> tempList = new List<IAddress>();
            int mtusReadBlock = 0;
            int registerReadBlock = 0;
            foreach (IAddress deviceProperty in propertiesToRead)
            {
                var numberOfMtus = 4;
                var numberOfReadRegisters = deviceProperty.Count * 2; // the factor two is needed to convert number of words to number of bytes

                if (((mtusReadBlock + numberOfMtus) > 240) || ((registerReadBlock + numberOfReadRegisters) > 240) ||
                    (deviceProperty.PreSelectorAddress != 0 && deviceProperty.PreSelectorAddress != ushort.MaxValue))
                {
                    m_ReadList.Add(tempList);
                    tempList = new List<IAddress>();
                    mtusReadBlock = 0;
                    registerReadBlock = 0;
                }
                tempList.Add(deviceProperty);
                // For a BDS master each address adds 1000, which alone exceeds 240, so every
                // following address opens a new block and each block holds one address.
                mtusReadBlock += (flexibleAccessMaster is Business.Devices.BDS.FlexibleAccess.BDSFlexibleAccessMaster) ? 1000 : numberOfMtus;
                registerReadBlock += numberOfReadRegisters;
            }
            m_ReadList.Add(tempList);
        }

        #endregion
    }
}
