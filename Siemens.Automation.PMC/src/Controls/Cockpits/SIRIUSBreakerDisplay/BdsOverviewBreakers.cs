/*
 * Holds the breaker rows found on the bus and updates them from map data, matching rows by COM/CAN
 * order and serial number. UpdateMapData adds a row when no match exists. SetNewBreakers swaps in
 * a new list and disposes the rows left out of it, comparing by reference.
 */
using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Controls.Cockpits.SIRIUSBreakerDisplay
{
    public class BdsOverviewBreakers : IEnumerable<BdsOverviewBreaker>
    {
        private List<BdsOverviewBreaker> m_Data = new List<BdsOverviewBreaker>();

        public void SetNewBreakers(List<BdsOverviewBreaker> newBreakers)
        {
            foreach (var item in m_Data.Except(newBreakers))
            {
                item.Dispose();
            }
            m_Data = newBreakers;
        }

        public BdsOverviewBreaker UpdateMapData(string orderNumberComCan, string serialNumberComCan,
            ushort modbusAddress, bool isActive, bool isConfirmed)
        {
            // Matching ignores the Modbus address, so a breaker whose address changed keeps its
            // row.
            var newBreaker = this.FirstOrDefault(x => x.OrderNumberComCan == orderNumberComCan &&
                                             x.SerialNumberComCan == serialNumberComCan);
            if (newBreaker == null)
            {
                newBreaker = new BdsOverviewBreaker(orderNumberComCan, serialNumberComCan);
                m_Data.Add(newBreaker);
            }
            // Each setter raises PropertyChanged, even when the value is unchanged.
            newBreaker.ModbusAddress = modbusAddress;

            // Active and confirmed gives Normal, active only gives New, confirmed only gives
            // Disconnected, and neither gives Dead.
            if (isActive)
            {
                newBreaker.State = isConfirmed ? BreakerState.Normal : BreakerState.New;
            }
            else
            {
                newBreaker.State = isConfirmed ? BreakerState.Disconnected : BreakerState.Dead;
            }

            return newBreaker;
        }

        public IEnumerator<BdsOverviewBreaker> GetEnumerator()
        {
            return m_Data.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
}
