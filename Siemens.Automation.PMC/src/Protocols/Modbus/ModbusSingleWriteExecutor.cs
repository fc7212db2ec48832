/*
 * Variant of the write executor that never merges properties. Each property becomes its own
 * record, so every step writes one property, plus any extra records added by
 * HandleSpecialProperties.
 */
using System.Collections.Generic;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Parameter;

namespace Siemens.Automation.PMC.Protocols.Modbus
{
    public class ModbusSingleWriteExecutor : ModbusWriteExecutor
    {
        public ModbusSingleWriteExecutor(DeviceAction deviceAction, IEnumerable<IAddress> data)
            : base(deviceAction, data, RequestTypeEnum.Write)
        {
        }

        /// <summary>
        /// Runs from the base constructor, after m_DevicePropertiesToBeWritten is filled.
        /// </summary>
        protected override void CreateToSendList()
        {
            m_ToSendList = new List<WriteRecord>();

            foreach (IDeviceProperty property in m_DevicePropertiesToBeWritten)
            {
                var record = new WriteRecord(property, property.TransportValue, false);
                m_ToSendList.Add(record);

                HandleSpecialProperties(property);
            }
        }
    }
}
