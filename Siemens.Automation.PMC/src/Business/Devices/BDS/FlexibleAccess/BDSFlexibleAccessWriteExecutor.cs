/*
 * Writes a list of device properties one per Step call through
 * BDSFlexibleAccessMaster.WriteMultipleRegisters, so each write also goes through the master's
 * acknowledge polling. Result holds the call state of the last write, starting as Finished so an
 * empty list reports success.
 */
using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.FlexibleAccess;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Protocols.Modbus.Functions;
using Siemens.Automation.PMC.Protocols.Profibus;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Business.Devices.BDS.FlexibleAccess
{
    internal class BDSFlexibleAccessWriteExecutor : ICommandExecutor
    {
        #region Private Members

        private BDSFlexibleAccessMaster m_FlexibleAccessMaster;
        private IList<AddressCommandPair> m_WriteList;
        private int m_CurrentListIndex;
        private CallStateEnum m_Result;

        #endregion

        #region Properties

        /// <summary>
        /// One step per property, so callers can size progress from it.
        /// </summary>
        int ICommandExecutor.NumberOfSteps
        {
            get { return m_WriteList.Count; }
        }

        CallStateEnum? ICommandExecutor.Result
        {
            get { return m_Result; }
        }

        #endregion

        #region Constructors

        public BDSFlexibleAccessWriteExecutor(FlexibleAccessMaster flexibleAccessMaster, IEnumerable<IAddress> devicePropertiesToBeWritten)
        {
            // Every element of the input is cast to IDeviceProperty, and its TransportValue
            // becomes the command.
            m_FlexibleAccessMaster = flexibleAccessMaster as BDSFlexibleAccessMaster;
            m_WriteList = new List<AddressCommandPair>();
            foreach (IDeviceProperty deviceProperty in devicePropertiesToBeWritten)
            {
                m_WriteList.Add(new AddressCommandPair(deviceProperty, new ActionCommand(deviceProperty.TransportValue)));
            }

            m_Result = CallStateEnum.Finished;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns true only when the write succeeded and more items remain; the index moves
        /// forward before the write, so a failed item is not retried by a later call.
        /// </summary>
        bool ICommandExecutor.Step()
        {
            if (m_CurrentListIndex >= m_WriteList.Count)
               return false;

            var address = m_WriteList[m_CurrentListIndex].Address;
            var command = m_WriteList[m_CurrentListIndex].Command;
            m_CurrentListIndex++;

            var response = m_FlexibleAccessMaster.WriteMultipleRegisters(address, command);
            m_Result = response.CallState;

            if(m_Result != CallStateEnum.Finished)
                return false;

            return m_CurrentListIndex < m_WriteList.Count;
        }

        #endregion
    }
}
