/*
 * Keeps one placeholder device per device type inside a private in-memory project, creating it on
 * first request and reusing it afterwards. Get builds and indexes a device when its type is
 * missing from the cache. CloneGatewayFromProjectDevice copies a project device's name and network
 * settings onto the placeholder of the same type. ReleaseDevice removes the device from both the
 * project index and the cache. The dictionary and project are shared, unlocked state.
 */
using System.Collections.Generic;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Commands;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Controls.DeviceSearch
{
    public class AnonymousDevices
    {
        #region Methods

        #region public

        /// <summary>
        /// On a cache miss, a new device is created, added to the project index and cached. A null
        /// or empty name leaves the current name; any other name renames the device, including one
        /// already cached.
        /// </summary>
        public IProjectItemHandle Get(TypeId typeId, string name = null)
        {
            IProjectItemHandle item;
            if (!m_DeviceHandles.TryGetValue(typeId, out item))
            {
                item = CreateAnonymousDevice(typeId);
                m_DeviceHandles.Add(typeId, item);
            }
            if (name.IsNotNullOrEmpty()) item.Name = name;
            return item;
        }

        public void CloneGatewayFromProjectDevice(IProjectItemHandle otherDevice)
        {
            // Passing the other device's name renames the placeholder before the interface and TCP
            // settings are copied across.
            IProjectItemHandle dummyDevice = Get(otherDevice.TypeId, otherDevice.Name);
            dummyDevice.Communication.DeviceInterface = otherDevice.Communication.DeviceInterface;
            dummyDevice.Communication.Tcp.HostAddress = otherDevice.Communication.Tcp.HostAddress;
            dummyDevice.Communication.Tcp.Gateway = otherDevice.Communication.Tcp.Gateway;
            dummyDevice.Communication.Tcp.SubnetMask = otherDevice.Communication.Tcp.SubnetMask;
        }
        public void MoveAnonymousDevices(IEnumerable<IProjectItemHandle> sourceHandles, IProjectItemHandle targetHandle, InsertPosition insertPosition)
        {
            // The move is run as a command through CommandProcessor on the private project, not as
            // a direct index edit.
            CommandProcessor.Instance.Do(new CommandMoveProjectItem(new ObjectHandlerProject(m_Project), sourceHandles, insertPosition, targetHandle));
        }

        /// <summary>
        /// The cache entry for this type is dropped, so a later Get for the same type creates
        /// a new device.
        /// </summary>
        public void ReleaseDevice(IProjectItemHandle handleToRemove)
        {
            // Both the index entry and the cache entry are removed; clearing only the cache would
            // leave the old device in the project index.
            m_Project.Index.RemoveItems(new IProjectItemHandle[] { handleToRemove });
            m_DeviceHandles.Remove(handleToRemove.TypeId);
        }

        #endregion

        #region private

        private IProjectItemHandle CreateAnonymousDevice(TypeId typeId)
        {
            Device device = (Device)typeId.Create();
            device.Project = m_Project;
            // The parent is a handle built here with an empty object id and the project type id,
            // not one looked up from the index.
            return m_Project.Index.AddItem(device, InsertPosition.AsChild, new ProjectItemHandle(m_Project.Index, null, ObjectId.Empty, "DUMMY", TypeId.Project), "");
        }

        #endregion

        #endregion

        #region Fields

        /// <summary>
        /// Holds at most one handle per TypeId. Get and ReleaseDevice keep it in step with the
        /// items in m_Project's index.
        /// </summary>
        private readonly Dictionary<TypeId, IProjectItemHandle> m_DeviceHandles = new Dictionary<TypeId, IProjectItemHandle>();

        /// <summary>
        /// An in-memory project owned by this instance, holding every placeholder device it
        /// creates.
        /// </summary>
        private readonly Project m_Project = new Project(new StorageInMemory());

        #endregion
    }
}
