using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Siemens.Automation.PMC.Business.Devices
{
    /// <summary>
    /// Maps type ids to creator delegates; queued creations run as tasks once the factory is
    /// enabled.
    /// </summary>
    public class DeviceFactory
    {
        private readonly Dictionary<TypeId, Func<Device>> m_CreatorFunctions = new Dictionary<TypeId, Func<Device>>();
        private readonly BlockingCollection<Tuple<TypeId, Task<Device>>> m_CreatorQueue = new BlockingCollection<Tuple<TypeId, Task<Device>>>();

        private bool m_Enabled;

        /// <summary>
        ///     This property triggers the creation of all registered devices.
        ///     The creation will be done by different background tasks, so that the creation
        ///     is split over multiple threads.
        /// </summary>
        public bool Enabled
        {
            get { return m_Enabled; }
            set
            {
                // Enabling starts every queued task that has not been started yet; tasks already
                // started are skipped.
                m_Enabled = value;
                if (m_Enabled)
                {
                    foreach (var tuple in m_CreatorQueue)
                    {
                        if (tuple.Item2.Status == TaskStatus.Created)
                        {
                            tuple.Item2.Start();
                        }
                    }
                }
            }
        }

        internal void Add(TypeId typeId, Func<Device> creatorFunction)
        {
            // Dictionary.Add throws on a duplicate type id, so each type can be registered only
            // once.
            m_CreatorFunctions.Add(typeId, creatorFunction);
        }

        internal T GetNewItem<T>() where T : Device
        {
            TypeId typeId = TypeId.FromType(typeof(T));                
            // Throws KeyNotFoundException for an unregistered type; returns null if the creator
            // yields a device of another type.
            return m_CreatorFunctions[typeId]() as T;
        }
        private Task<Device> AddNewItem(TypeId typeId)
        {
            // The task is created cold, so it runs only when started here or by the Enabled
            // setter.
            var task = new Task<Device>(() => m_CreatorFunctions[typeId]());

            // Start immediately when already enabled, because the Enabled setter only starts tasks
            // that are in the queue at the time it is set.
            if (m_Enabled)
            {
                task.Start();
            }

            m_CreatorQueue.Add(Tuple.Create(typeId, task));
            return task;
        }
    }
}
