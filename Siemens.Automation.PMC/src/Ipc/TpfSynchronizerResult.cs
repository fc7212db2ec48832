/*
 * Collects the outcomes of a synchronization: new devices to add, project items to remove,
 * device-to-item pairs to connect, items to disconnect, and a cancel flag. The lists only grow
 * through the Add methods and are exposed as IEnumerable. Nothing removes duplicates, so adding
 * the same device twice lists it twice.
 */
using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.PMC.Business;

namespace Siemens.Automation.PMC.Ipc
{
    public class TpfSynchronizerResult
    {
        private readonly List<TpfDevice> m_DevicesToAdd = new List<TpfDevice>();
        private readonly List<IProjectItemHandle> m_DevicesToRemove = new List<IProjectItemHandle>();
        /// <summary>
        /// Each pair keeps a device together with the project item handle it is matched with.
        /// </summary>
        private readonly List<KeyValuePair<TpfDevice, IProjectItemHandle>> m_DevicesToConnect = new List<KeyValuePair<TpfDevice, IProjectItemHandle>>();
        private readonly List<IProjectItemHandle> m_DevicesToDisconnect = new List<IProjectItemHandle>();

        public IEnumerable<TpfDevice> DevicesToAdd
        {
            get
            {
                return m_DevicesToAdd;
            }
        }

        public IEnumerable<IProjectItemHandle> DevicesToRemove
        {
            get
            {
                return m_DevicesToRemove;
            }
        }

        public IEnumerable<KeyValuePair<TpfDevice, IProjectItemHandle>> DevicesToConnect
        {
            get
            {
                return m_DevicesToConnect;
            }
        }

        public IEnumerable<IProjectItemHandle> DevicesToDisconnect
        {
            get
            {
                return m_DevicesToDisconnect;
            }
        }

        public bool IsCancel { get; set; }

        /// <summary>
        /// Yields the devices to add first, then the device keys of the connect pairs. It is lazy,
        /// so it reflects the lists as they stand when enumerated; for example, two adds and one
        /// connect give three devices, with the adds first.
        /// </summary>
        public IEnumerable<TpfDevice> TpfDevices
        {
            get
            {
                foreach (var device in DevicesToAdd)
                {
                    yield return device;
                }

                foreach (var kvp in DevicesToConnect.Select(x => x.Key))
                {
                    yield return kvp;
                }
            }
        }

        public void AddDevicesToAdd(IEnumerable<TpfDevice> devices)
        {
            m_DevicesToAdd.AddRange(devices);
        }

        public void AddDevicesToRemove(IEnumerable<IProjectItemHandle> devices)
        {
            m_DevicesToRemove.AddRange(devices);
        }

        public void AddDevicesToConnect(IEnumerable<KeyValuePair<TpfDevice, IProjectItemHandle>> devices)
        {
            m_DevicesToConnect.AddRange(devices);
        }

        public void AddDevicesToDisconnect(IEnumerable<IProjectItemHandle> devices)
        {
            m_DevicesToDisconnect.AddRange(devices);
        }
    }
}
