using System;
using System.Collections.Generic;
using System.Linq;

namespace Siemens.Automation.PMC.Controls.Cockpits
{
    public class CdcOverviewDevices : IEnumerable<CdcOverviewDevice>
    {
        private List<CdcOverviewDevice> m_Data = new List<CdcOverviewDevice>();

        public void SetNewEndDevices(List<CdcOverviewDevice> newDevices)
        {
            // Except is lazy and uses default equality, so only instances not passed in again are
            // disposed, evaluated before the list is replaced.
            var removedDevices = m_Data.Except(newDevices);
            foreach (var device in removedDevices)
                device.Dispose();
            // The caller's list is kept by reference, so later changes by either side are shared.
            m_Data = newDevices;
        }

        /// <summary>
        /// Updates device in this instance if found. If not found, a new device with those parameters is added.
        /// </summary>
        /// <param name="orderNumberComCan">order number of the device</param>
        /// <param name="serialNumberComCan">serial number of the device</param>
        /// <param name="modbusAddress">modbus address of the device</param>
        /// <param name="isActive">active status</param>
        /// <param name="isConfirmed">confirmed status</param>
        /// <returns>returns device which was updated or created</returns>
        public CdcOverviewDevice UpdateMapData(string orderNumberComCan, string serialNumberComCan, UInt16 modbusAddress, bool isActive, bool isConfirmed)
        {
            // Devices are identified by order number plus serial number.
            var adapter = m_Data.FirstOrDefault(x => x.OrderNumberComCan == orderNumberComCan && x.SerialNumberComCan == serialNumberComCan);
            if (adapter == null)
            {
                adapter = new CdcOverviewDevice(orderNumberComCan, serialNumberComCan);
                m_Data.Add(adapter);
            }
            adapter.ModbusAddress = modbusAddress;

            // Active and confirmed means running, active but unconfirmed means new, inactive and
            // confirmed means not present, inactive and unconfirmed means removing.
            if (isActive)
                adapter.State = isConfirmed ? BreakerState.Normal : BreakerState.New;
            else
                adapter.State = isConfirmed ? BreakerState.Disconnected : BreakerState.Dead;

            return adapter;
        }

        public IEnumerator<CdcOverviewDevice> GetEnumerator()
        {
            return m_Data.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// The removed device is not disposed, and the returned list is the live internal one.
        /// </summary>
        public List<CdcOverviewDevice> Remove(CdcOverviewDevice device)
        {
            m_Data.Remove(device);
            return m_Data;
        }
    }
}
