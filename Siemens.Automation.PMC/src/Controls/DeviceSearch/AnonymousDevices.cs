/*
 * Keeps reusable devices per device type in a private in-memory project, outside the user's
 * project. Get returns an AnonymousProjectItem wrapping a pooled or newly created handle.
 * Disposing that wrapper hands the handle back through ReleaseDevice so a later Get for the same
 * type can reuse it. Pool access and device creation run under one static lock that all instances
 * share.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Commands;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Controls.DeviceSearch
{
    public class AnonymousProjectItem : IDisposable
    {
        public IProjectItemHandle Handle { get; private set; }
        public ThreadSafeAnonymousDevices AnonymousDevices { get; private set; }
        private bool m_IsDisposed;

        public AnonymousProjectItem(IProjectItemHandle handle, ThreadSafeAnonymousDevices anonymousDevices)
        {
            Handle = handle;
            AnonymousDevices = anonymousDevices;
        }

        /// <summary>
        /// Only the first call returns the handle to the pool. Afterwards Handle is
        /// ProjectItemHandle.Empty, so the wrapper no longer exposes the pooled device.
        /// </summary>
        public void Dispose()
        {
            if (!m_IsDisposed)
            {
                m_IsDisposed = true;
                AnonymousDevices.ReleaseDevice(Handle);
                Handle = ProjectItemHandle.Empty;
            }
        }
    }

    public class ThreadSafeAnonymousDevices  
    {
        public AnonymousProjectItem Get(TypeId typeId, string name = null)
        {
            lock (s_Lock)
            {
                // The first request for a type only registers an empty queue and creates a new
                // device. That queue is what lets ReleaseDevice pool the handle later.
                if (!m_DeviceHandles.TryGetValue(typeId, out var availableHandles))
                {
                    m_DeviceHandles.Add(typeId, new Queue<IProjectItemHandle>());
                    return new AnonymousProjectItem(CreateAnonymousDevice(typeId, name), this);
	            }
                if (availableHandles.Any())
                {
                    var pooledHandle = availableHandles.Dequeue();
                    // A reused handle keeps its earlier name unless a non-empty name is passed.
                    if (!name.IsNullOrEmpty())
                    {
                        pooledHandle.Name = name;
                    }
                    return new AnonymousProjectItem(pooledHandle, this);
                }
                return new AnonymousProjectItem(CreateAnonymousDevice(typeId, name), this);
            }
        }

        public void CloneGatewayFromProjectDevice(IProjectItemHandle otherDevice)
        {
            // Takes a device of the same type from the pool, named after the project device, and
            // copies the interface, host address, gateway and subnet mask onto it.
            var notUsedAnonymousHandle = Get(otherDevice.TypeId, otherDevice.Name);
            var newHandle = notUsedAnonymousHandle.Handle;
            newHandle.Communication.DeviceInterface = otherDevice.Communication.DeviceInterface;
            newHandle.Communication.Tcp.HostAddress = otherDevice.Communication.Tcp.HostAddress;
            newHandle.Communication.Tcp.Gateway = otherDevice.Communication.Tcp.Gateway;
            newHandle.Communication.Tcp.SubnetMask = otherDevice.Communication.Tcp.SubnetMask;
        }

        public void MoveAnonymousDevices(IEnumerable<IProjectItemHandle> sourceHandles, IProjectItemHandle targetHandle, InsertPosition insertPosition)
        {
            lock (s_Lock)
            {
                // The move runs as an undoable command on this pool's private project, not the
                // user's project, while holding the shared lock.
                CommandProcessor.Instance.Do(new Siemens.Automation.PMC.Business.Commands.CommandMoveProjectItem(new ObjectHandlerProject(m_Project), sourceHandles, insertPosition, targetHandle));
            }
        }

        public void ReleaseDevice(IProjectItemHandle unusedHandle)
        {
            lock (s_Lock)
            {
                // A handle whose type never went through Get has no queue and is not pooled.
                if (m_DeviceHandles.TryGetValue(unusedHandle.TypeId, out var availableHandles))
                {
                    availableHandles.Enqueue(unusedHandle);
                }
            }
        }

        /// <summary>
        /// Static, so default names count up across all pools. It is only incremented inside Get
        /// while s_Lock is held.
        /// </summary>
        private static long s_DeviceInstanceCounter;

        private readonly Dictionary<TypeId, Queue<IProjectItemHandle>> m_DeviceHandles = new Dictionary<TypeId, Queue<IProjectItemHandle>>();
        /// <summary>
        /// Each instance owns its own in-memory project, so anonymous devices stay out of the
        /// user's project index.
        /// </summary>
        private readonly Project m_Project = new Project(new StorageInMemory());

        private IProjectItemHandle CreateAnonymousDevice(TypeId typeId, string name = "")
        {
            var device = (Device)typeId.Create();
            device.Project = m_Project;
            var deviceHandle = m_Project.Index.AddItem(device, InsertPosition.AsChild, new ProjectItemHandle(m_Project.Index, null, ObjectId.Empty, "DUMMY", TypeId.Project), "");
            if (name.IsNullOrEmpty())
            {
                // With a null or empty name, the first nameless device becomes "Device0" and the
                // next one "Device1".
                name = "Device" + s_DeviceInstanceCounter++;
            }
            deviceHandle.Name = name;
            return deviceHandle;
        }

        /// <summary>
        /// Being static, this lock also serializes Get, ReleaseDevice and MoveAnonymousDevices
        /// across different pool instances.
        /// </summary>
        private static readonly object s_Lock = new object();        
    }
}
