/*
 * Keeps the bound list of breaker rows for the overview grid and reacts to row changes. Fill
 * replaces the rows, subscribing new ones and unsubscribing and disposing those no longer present,
 * then optionally sorts them by the given property descriptors. A changed DeviceId refreshes the
 * device mappings and rebinds the list. A changed Modbus address on a mapped row is written to the
 * matching project device.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Controls.Cockpits.SIRIUSBreakerDisplay
{
    public class BdsOverviewData : System.IDisposable
    {
        private readonly Siemens.Automation.PMC.Business.Project m_Project;
        private readonly DeviceMappings m_DeviceMappings;
        private BindingList<BdsOverviewBreaker> m_BreakerOverview = new BindingList<BdsOverviewBreaker>();

        public BindingList<BdsOverviewBreaker> BreakerOverview
        {
            get { return m_BreakerOverview; }
        }

        public BdsOverviewData(Project project, DeviceMappings deviceMappings)
        {
            m_Project = project;
            m_DeviceMappings = deviceMappings;
        }

        public void Dispose()
        {
            Clear();
        }

        public void Clear()
        {
            // Each row is unsubscribed and disposed before the list empties, so no row keeps this
            // object's handler.
            foreach (var breaker in m_BreakerOverview)
            {
                breaker.PropertyChanged -= OnPropertyChanged;
                breaker.Dispose();
            }
            m_BreakerOverview.Clear();
        }

        public BdsOverviewData Fill(IEnumerable<BdsOverviewBreaker> newBreakers,
            FixedSizedConcurrentQueue<PropertyDescriptor> orderingQueue = null)
        {
            var oldBreakers = m_BreakerOverview.ToList();
            var newBreakerList = newBreakers.ToList();
            m_BreakerOverview.Clear();
            foreach (var newBreaker in newBreakerList)
            {
                // A row counts as already present when it is the same instance or has the same
                // order and serial number; only rows with no such match get the handler.
                var existingEntry = oldBreakers.FirstOrDefault(
                        x => x == newBreaker ||
                             (x.OrderNumberComCan == newBreaker.OrderNumberComCan &&
                              x.SerialNumberComCan == newBreaker.SerialNumberComCan));
                if (existingEntry == null)
                {
                    newBreaker.PropertyChanged += OnPropertyChanged;
                }
                // Removing each match leaves only vanished rows in oldBreakers; with no match,
                // Remove does nothing.
                oldBreakers.Remove(existingEntry);
            }

            // Remove old entries
            foreach (var entry in oldBreakers)
            {
                entry.PropertyChanged -= OnPropertyChanged;
                entry.Dispose();
            }

            // Add new entries
            m_BreakerOverview.AddRange(newBreakerList);

            if (orderingQueue != null)
            {
                ReorderBreakers(orderingQueue);
            }
            return this;
        }

        public void ReorderBreakers(FixedSizedConcurrentQueue<PropertyDescriptor> orderingQueue)
        {
            var data = m_BreakerOverview.ToList();
            // The queue is read in reverse, so its last enumerated descriptor becomes the primary
            // key and the rest act as tie-breakers; the queue must hold at least one descriptor,
            // because First throws on an empty sequence.
            var orderingDescriptors= orderingQueue.Reverse().ToList();
            var firstOrderingProperty = orderingDescriptors.First();
            // Except also drops repeats among the remaining descriptors, so each property sorts at
            // most once.
            orderingDescriptors = orderingDescriptors.Except(new[] {firstOrderingProperty}).ToList();
            var orderedData = data.OrderBy(x => firstOrderingProperty.GetValue(x));
            foreach (var descriptor in orderingDescriptors)
            {
                orderedData = orderedData.ThenBy(x => descriptor.GetValue(x));
            }
            m_BreakerOverview.Clear();
            m_BreakerOverview.AddRange(orderedData);
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var breaker = (BdsOverviewBreaker)sender;
            if (e.PropertyName == nameof(BdsOverviewBreaker.DeviceId))
            {
                m_DeviceMappings.Refresh();
                m_BreakerOverview.ResetBindings();
            }
            else if (e.PropertyName == nameof(BdsOverviewBreaker.ModbusAddress) &&
                breaker.DeviceId != System.Guid.Empty)
            {
                // The device is looked up by the row's DeviceId, and the address is written only
                // when that item has a Device body.
                var device = m_Project.Index.Items.Get(ObjectId.FromGuid(breaker.DeviceId))
                    .GetBody<Business.Devices.Device>();
                if (device != null)
                {
                    device.Handle.Communication.ModbusAddress = breaker.ModbusAddress;
                }
            }
        }
    }
}
