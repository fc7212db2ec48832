/*
 * Reads a list of device properties, one per Step call, through DeviceAction.ReceiveFromDevice.
 * Each successful read stores the raw words on the property and lets the device adjust it. It then
 * moves m_CurrentProperty to the next distinct entry, and Step returns true while entries remain.
 * Every entry is cast to IDeviceProperty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using log4net;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Protocols.Modbus
{
    public class ModbusReadExecutor : ICommandExecutor
    {
        public static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private readonly IEnumerable<IAddress> m_DevicePropertiesToBeRead;
        private readonly DeviceAction m_DeviceAction;
        /// <summary>
        /// Property for the next Step. It is null before the first Step and after the last one, so
        /// a Step after the end starts again from the first entry.
        /// </summary>
        private IDeviceProperty m_CurrentProperty;
     
        public ModbusReadExecutor (IEnumerable<IAddress> devicePropertiesToBeRead, DeviceAction deviceAction)
        {
            this.m_DevicePropertiesToBeRead = devicePropertiesToBeRead;
            this.m_DeviceAction = deviceAction;
        }

        /// <summary>
        /// Counts every entry, duplicates included, while Step skips repeated entries through
        /// Distinct.
        /// </summary>
        int ICommandExecutor.NumberOfSteps
        { 
            get 
            { 
                return m_DevicePropertiesToBeRead.Count(); 
            } 
        }

        CallStateEnum? ICommandExecutor.Result
        {
            get { return null; }
        }

        bool ICommandExecutor.Step()
        {

            if (m_CurrentProperty == null)
            {
                // Find the first property for which to send a request.
                m_CurrentProperty = (IDeviceProperty)m_DevicePropertiesToBeRead.FirstOrDefault();

                if (m_CurrentProperty == null)
                {
                    logger.Error("ICommandExecutor.Step: No next property found.");
                    return false;
                }
            }

            logger.Info("ICommandExecutor.Step: " + m_CurrentProperty.Name);

            ushort[] transportValue;
            if (m_DeviceAction.ReceiveFromDevice(m_CurrentProperty, out transportValue) == false)
            {
                // Skips internal properties, or every failed property when the toggle is active.
                // It returns true only if the failed property was internal and another remains. A
                // skipped non-internal property therefore still returns false, although the
                // position has moved on.
                if (FeatureToggle.SkipAndLogReadWriteErrors.IsActive || m_CurrentProperty.Internal)
                {
                    var isInternal = m_CurrentProperty.Internal;

                    // Once if ever read response takes too long, we skip to the next property.
                    m_CurrentProperty = (IDeviceProperty)m_DevicePropertiesToBeRead.Distinct().SkipWhile(x => x != m_CurrentProperty).Skip(1).FirstOrDefault();
                    return isInternal && m_CurrentProperty != null;
                }
                else
                {
                    logger.Info("ICommandExecutor.Step failed to read: " + m_CurrentProperty.Name);
                    // Without a skip the position stays on the failed property, so the next Step
                    // reads it again.
                    return false;
                }
            }

            // Null data also leaves the position unchanged.
            if (transportValue == null)
            {
                logger.Info("ICommandExecutor.Step Null value received for property: " + m_CurrentProperty.Name);
                logger.Error("ICommandExecutor.Step: Null value received for property: " + m_CurrentProperty.Name);
                return false;
            }

            m_CurrentProperty.TransportValue = transportValue;

            // Correct the data structure for unused fields or special cases...
            m_DeviceAction.Device.AdjustProperty(m_CurrentProperty);

            // Find the next property for which to send a request.
            m_CurrentProperty = (IDeviceProperty)m_DevicePropertiesToBeRead.Distinct().SkipWhile(x => x != m_CurrentProperty).Skip(1).FirstOrDefault();

            // Distinct with SkipWhile finds the first occurrence of the current property and takes
            // the entry after it, which is null when it was the last.
            return m_CurrentProperty != null;
        }
    }

}
