using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Controls.Cockpits
{
    /// <summary>
    /// An overview of all end devices (both running and not present) below a device cluster.
    /// Handles the mapping of current tag values into device properties.
    /// </summary>
    public class CdcOverviewData : IDisposable
    {
        private readonly Project m_Project;
        private readonly DeviceMappings m_DeviceMappings;
        private BindingList<CdcOverviewDevice> m_EndDevices = new BindingList<CdcOverviewDevice>();
        public BindingList<CdcOverviewDevice> EndDevices
        {
            get { return m_EndDevices;}
        }
        public CdcOverviewData(Device d)
        {
        }

        public CdcOverviewData(Project project, DeviceMappings deviceMappings)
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
            foreach (CdcOverviewDevice device in m_EndDevices)
            {
                device.PropertyChanged -= OnPropertyChanged;
                device.Dispose();
            }
            m_EndDevices.Clear();
        }

        /// <summary>
        /// Updates devices contained in this object to match a given list of devices.
        /// This method tries to reuse as many existing devices as possible, only fields are updated as needed.
        /// </summary>
        /// <param name="newBreakers">The new devices.</param>
        /// <param name="orderingQueue">The queue containing the ordering property descriptors. If null, the order currently set will be kept.</param>
        public CdcOverviewData Fill(IEnumerable<CdcOverviewDevice> newBreakers, FixedSizedConcurrentQueue<PropertyDescriptor> orderingQueue = null)
        {
            // Snapshot of the current devices; whatever is still in it after matching gets
            // unsubscribed and disposed.
            var newDevicesToProcess = m_EndDevices.ToList();
            var newDevices = newBreakers.ToList();
            m_EndDevices.Clear();
            foreach (CdcOverviewDevice newBreaker in newDevices)
            {
                // A device counts as kept when it is the same instance or has the same order and
                // serial number; matched old instances are dropped in favour of the new ones, so
                // the list holds only the new objects.
                var currentDevice = newDevicesToProcess.FirstOrDefault(x => ReferenceEquals(x, newBreaker) || (x.OrderNumberComCan == newBreaker.OrderNumberComCan && x.SerialNumberComCan == newBreaker.SerialNumberComCan));
                if (!ReferenceEquals(currentDevice, newBreaker))
                {
                    // Every new object that is not an already kept instance gets a handler here.
                    newBreaker.PropertyChanged += OnPropertyChanged;
                }
                // Only a kept instance is removed, which stops it being disposed below; a matched
                // old object replaced by a different new one stays and is disposed.
                if (ReferenceEquals(currentDevice, newBreaker))
                {
                    newDevicesToProcess.Remove(currentDevice);
                }
            }

            foreach (CdcOverviewDevice unusedDevice in newDevicesToProcess)
            {
                unusedDevice.PropertyChanged -= OnPropertyChanged;
                unusedDevice.Dispose();
            }

            // Added in the incoming order; that order stays unless a queue is given.
            m_EndDevices.AddRange(newDevices);

            if (orderingQueue != null)
            {
                ReorderBreakers(orderingQueue);
            }

            return this;
        }

        /// <summary>
        /// This method reorders all breakers using the provided queue as a source for property descriptors to order by.
        /// </summary>
        /// <param name="orderingQueue">The queue containing the ordering property descriptors.</param>
        public void ReorderBreakers(FixedSizedConcurrentQueue<PropertyDescriptor> orderingQueue)
        {
            var currentBreakers = m_EndDevices.ToList();
            // The queue is reversed so its last entry becomes the primary sort key. An empty queue
            // makes First throw.
            var orderingProperties = orderingQueue.Reverse().ToList();

            var firstOrderingProperty = orderingProperties.First();
            // Except also drops duplicates of every remaining descriptor and any later copy of the
            // first one.
            orderingProperties = orderingProperties.Except(new[] { firstOrderingProperty }).ToList();

            var orderedEnumerable = currentBreakers.OrderBy(x => firstOrderingProperty.GetValue(x));
            foreach (var descriptor in orderingProperties)
            {
                // The loop variable is captured per iteration, so each ThenBy uses its own
                // descriptor.
                orderedEnumerable = orderedEnumerable.ThenBy(x => descriptor.GetValue(x));
            }

            m_EndDevices.Clear();
            m_EndDevices.AddRange(orderedEnumerable);
        }

        private void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            var device = (CdcOverviewDevice) sender;
            // A changed device id alters which project device this entry maps to, so the mappings
            // are refreshed and the bound view reset.
            if (e.PropertyName == nameof(device.DeviceId))
            {
                m_DeviceMappings.Refresh();
                m_EndDevices.ResetBindings();
            }
            else if (e.PropertyName == nameof(device.ModbusAddress) && device.DeviceId != Guid.Empty)
            {
                var deviceModel = m_Project.Index.Items.Get(ObjectId.FromGuid(device.DeviceId)).GetBody<Device>();
                if (deviceModel != null)
                {
                    deviceModel.Handle.Communication.ModbusAddress = device.ModbusAddress;
                }
            }
        }
    }
}
