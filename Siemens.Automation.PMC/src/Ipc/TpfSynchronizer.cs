/*
 * Matches TPF device descriptions to project item handles by reference string and sorts them into
 * connected, new, disconnected and unknown groups. It then applies a caller-supplied result to the
 * project through an action interface. Parse must run before Synchronize, because Parse fills the
 * connected pairs, the connected modules and the working lists that Synchronize reads. Synchronize
 * also edits m_Devices as it removes and adds handles, so the final selection step sees the
 * project after those changes. Child MCCB items are created or updated only for BDS devices whose
 * modules match fixed ident numbers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Ipc
{
    /// <summary>
    /// Synchonizes to TPF devices with project handles.
    /// </summary>
    public class TpfSynchronizer
    {
        /// <summary>
        /// A list of pairs keeps the order in which Parse enumerated the devices, and it does not
        /// reject duplicate devices the way a dictionary would.
        /// </summary>
        private List<KeyValuePair<TpfDevice, IProjectItemHandle>> m_ConnectedDevices = new List<KeyValuePair<TpfDevice, IProjectItemHandle>>();
        /// <summary>
        /// Dictionary.Add throws ArgumentException if the same module is added twice.
        /// </summary>
        private Dictionary<TpfModule, IProjectItemHandle> m_ConnectedModules = new Dictionary<TpfModule, IProjectItemHandle>();
        private List<IProjectItemHandle> m_DisconnectedDevices = new List<IProjectItemHandle>();
        private List<TpfDevice> m_NewDevices = new List<TpfDevice>();
        private List<IProjectItemHandle> m_UnknownDevices = new List<IProjectItemHandle>();
        /// <summary>
        /// Starts as every handle given to Parse. Synchronize then drops removed handles and
        /// appends created ones, and searches this list to pick the selection.
        /// </summary>
        private List<IProjectItemHandle> m_Devices = new List<IProjectItemHandle>();
        /// <summary>
        /// Holds every device given to Parse, in order; the selection search scans it for
        /// IsSelected flags.
        /// </summary>
        private List<TpfDevice> m_TpfDevices = new List<TpfDevice>();

        public string ProjectName { get; set; }

        public IEnumerable<KeyValuePair<TpfDevice, IProjectItemHandle>> ConnectedDevices { get { return m_ConnectedDevices; } }
        public IEnumerable<IProjectItemHandle> DisconnectedDevices { get { return m_DisconnectedDevices; } }
        public IEnumerable<TpfDevice> NewDevices { get { return m_NewDevices; } }
        public IEnumerable<IProjectItemHandle> UnknownDevices { get { return m_UnknownDevices; } }
        
        public TpfSynchronizer()
        {
            Reset();
        }

        /// <summary>
        /// The Add methods return this so calls can be chained. Parse uses them to fill the groups,
        /// and a caller can also fill them directly without Parse.
        /// </summary>
        public TpfSynchronizer AddConnectedDevice(TpfDevice tpfDevice, IProjectItemHandle handle)
        {
            m_ConnectedDevices.Add(new KeyValuePair<TpfDevice, IProjectItemHandle>(tpfDevice, handle));

            return this;
        }

        public TpfSynchronizer AddConnectedModule(TpfModule tpfModule, IProjectItemHandle handle)
        {
            m_ConnectedModules.Add(tpfModule, handle);

            return this;
        }

        /// <summary>
        /// Parse passes all leftover handles in a single call as an array.
        /// </summary>
        public TpfSynchronizer AddDisconnectedDevice(params IProjectItemHandle[] handles)
        {
            m_DisconnectedDevices.AddRange(handles);

            return this;
        }

        public TpfSynchronizer AddNewDevice(TpfDevice tpfDevice)
        {
            m_NewDevices.Add(tpfDevice);

            return this;
        }

        public TpfSynchronizer AddUnknownDevice(IProjectItemHandle handle)
        {
            m_UnknownDevices.Add(handle);

            return this;
        }
        
        public void Parse(IEnumerable<TpfDevice> tpfDevices, IEnumerable<IProjectItemHandle> handles)
        {
            // Reset clears results from any earlier call, so repeated parses do not accumulate.
            Reset();

            var devicesDict = new Dictionary<string, IProjectItemHandle>();

            foreach (IProjectItemHandle handle in handles)
            {
                m_Devices.Add(handle);

                // A handle without a reference can never be matched, so it goes straight to the
                // unknown group.
                if(handle.Communication.TpfDeviceReference.IsNullOrEmpty())
                {
                    AddUnknownDevice(handle);
                }
                else
                {
                    // Dictionary.Add throws ArgumentException when two handles carry the same
                    // reference.
                    devicesDict.Add(handle.Communication.TpfDeviceReference, handle);
                }
            }

            foreach (var tpfDevice in tpfDevices)
            {
                m_TpfDevices.Add(tpfDevice);

                IProjectItemHandle handle;
                // Example: handles with references A, B and C and devices A and D give A
                // connected, D new, and B and C disconnected.
                if (devicesDict.TryGetValue(tpfDevice.DeviceReference, out handle))
                {
                    AddConnectedDevice(tpfDevice, handle);

                    // Removing the matched entry keeps this handle out of the disconnected group
                    // built from the leftovers.
                    devicesDict.Remove(tpfDevice.DeviceReference);

                    if (tpfDevice.IsBds)
                    {
                        // Module references are looked up in the same dictionary as device
                        // references. A handle whose reference equals a module of a matched BDS
                        // device is claimed as that module instead of being reported as
                        // disconnected. Every module is checked here, not only the MCCB ones.
                        tpfDevice.Modules.ForEach(tpfModule => 
                        {
                            IProjectItemHandle mccbHandle;
                            if (devicesDict.TryGetValue(tpfModule.ModuleReference, out mccbHandle))
                            {
                                AddConnectedModule(tpfModule, mccbHandle);
                                devicesDict.Remove(tpfModule.ModuleReference);
                            }
                        });
                    }
                }
                else
                {
                    AddNewDevice(tpfDevice);
                }
            }

            // Whatever is still left matched no device and no module of a matched BDS device.
            AddDisconnectedDevice(devicesDict.Values.ToArray());
        }

        /// <summary>
        /// The steps run in this order: name, removals, disconnections, additions, updates of
        /// connected devices, selection. The connected updates come from m_ConnectedDevices built
        /// by Parse, not from result.
        /// </summary>
        public void Synchronize(TpfSynchronizerResult result, ITpfSynchronizerAction action, Project project)
        {
            if (!string.IsNullOrEmpty(ProjectName))
            {
                action.SetProjectName(ProjectName);
            }

            foreach (var handle in result.DevicesToRemove)
            {
                action.Remove(handle);
                // Dropping the handle from m_Devices stops the selection step from choosing a
                // removed item.
                m_Devices.Remove(handle);
            }

            foreach (var handle in result.DevicesToDisconnect)
            {
                // A disconnected handle stays in the project and in m_Devices, but with an empty
                // reference it can no longer be matched when the selection is chosen.
                handle.Communication.TpfDeviceReference = "";
            }

            foreach(var tpfDevice in result.DevicesToAdd)
            {
                // New devices are parented under the first item in the project index, or under
                // null if the index is empty. The type id is derived from the device id.
                var handle = action.Add(Tpf.DeviceIdToTypeId(tpfDevice.DeviceId), tpfDevice.Label, project.Index.Items.FirstOrDefault());
                SetProperties(handle, tpfDevice);
                action.SetName(handle, tpfDevice.Label);

                if (tpfDevice.IsBds)
                {
                    foreach (var tpfModule in GetMccbModules(tpfDevice))
                    {
                        CreateMccbDevice(handle, action, tpfModule);
                    }
                }

                // The device handle is appended after any MCCB children that CreateMccbDevice
                // already added.
                m_Devices.Add(handle);
            }

            foreach(var kvp in m_ConnectedDevices)
            {
                var tpfDevice = kvp.Key;
                var handle = kvp.Value;

                SetProperties(handle, tpfDevice);
                action.SetName(handle, tpfDevice.Label);

                if (tpfDevice.IsBds)
                {
                    foreach (var tpfModule in GetMccbModules(tpfDevice))
                    {
                        IProjectItemHandle mccbHandle;

                        // Modules claimed during Parse are updated and renamed. MCCB modules that
                        // had no matching handle get a new child item.
                        if (m_ConnectedModules.TryGetValue(tpfModule, out mccbHandle))
                        {
                            SetPropertiesMccb(handle, mccbHandle, tpfModule);
                            action.SetName(mccbHandle, tpfModule.DisplayName);
                        }
                        else
                        {
                            CreateMccbDevice(handle, action, tpfModule);
                        }
                    }
                }
            }
            // The first selected device wins. Otherwise the first selected module, scanning
            // devices in order, wins. Otherwise the first remaining handle is selected. A match
            // depends on the handle's TpfDeviceReference equalling the device or module reference.
            if (m_TpfDevices != null && m_Devices != null)
            {
                var tpfDeviceToSelect =
                    m_TpfDevices.FirstOrDefault(x => x.IsSelected);
                IProjectItemHandle itemToSelect;

                if (tpfDeviceToSelect != null)
                {
                    itemToSelect =
                        m_Devices.FirstOrDefault(x => x.Communication.TpfDeviceReference == tpfDeviceToSelect.DeviceReference);
                }
                else
                {
                    TpfModule selectedmodule = null;
                    foreach (var device in m_TpfDevices)
                    {
                        selectedmodule = device.Modules.FirstOrDefault(tpfm => tpfm.IsSelected);
                        if (selectedmodule != null)
                        {
                            break;
                        }
                    }

                    itemToSelect = selectedmodule != null
                        ? m_Devices.FirstOrDefault(
                            x => x.Communication.TpfDeviceReference == selectedmodule.ModuleReference)
                        : m_Devices.FirstOrDefault();
                }

                if (itemToSelect != null)
                {
                    action.SetSelection(itemToSelect);
                }
            }
        }

        private void CreateMccbDevice(IProjectItemHandle handle, ITpfSynchronizerAction action, TpfModule module)
        {
            // The MCCB item is created as a child of the device handle.
            var mccbHandle = action.Add(TypeId.Sentron3VA, module.DisplayName, handle);
            m_Devices.Add(mccbHandle);

            // gateway must be child of device, not mccb
            mccbHandle.GatewayParentId = handle.ObjectId;

            // The project device handle is passed first and the MCCB handle second.
            SetPropertiesMccb(handle, mccbHandle, module);
        }

        /// <summary>
        /// The filter depends on the device subclass and, for Profibus, on DeviceId 32 or 16. The
        /// ident comparison is an exact, case-sensitive string match, so any other device kind or
        /// id yields an empty sequence and no MCCB children.
        /// </summary>
        private static IEnumerable<TpfModule> GetMccbModules(TpfDevice tpfDevice)
        {
            if(tpfDevice is TpfDeviceProfinet)
            {
                return tpfDevice.Modules.Where(x => x.IdentNumber == "0x13000000");
            }
            else if(tpfDevice is TpfDeviceProfibus)
            {
                if(tpfDevice.DeviceId == 32)
                {                 
                    return tpfDevice.Modules.Where(x => x.IdentNumber == "0x000A" ||
                                                        x.IdentNumber == "0x000B" ||
                                                        x.IdentNumber == "0x000C" ||
                                                        x.IdentNumber == "0x000D" ||
                                                        x.IdentNumber == "0x000E" ||
                                                        x.IdentNumber == "0x000F" ||
                                                        x.IdentNumber == "0x0010" ||
                                                        x.IdentNumber == "0x0011");
                }
                else if(tpfDevice.DeviceId == 16)
                {
                    return tpfDevice.Modules.Where(x => x.IdentNumber == "0x0002");
                }
            }

            return new TpfModule[0];
        }

        private static void SetProperties(IProjectItemHandle handle, TpfDevice tpfDevice)
        {
            TpfDeviceProperties.SetProperties(handle, tpfDevice);
        }

        private static void SetPropertiesMccb(IProjectItemHandle handle, IProjectItemHandle mccbHandle, TpfModule module)
        {
            // The arguments are forwarded with the two handles in swapped order: MCCB handle
            // first, device handle second.
            TpfDeviceProperties.SetPropertiesMccb(mccbHandle, handle, module);
        }

        /// <summary>
        /// Fresh collections replace the old ones instead of being cleared. Any enumerable a caller
        /// obtained earlier from the public properties therefore keeps its old contents.
        /// </summary>
        private void Reset()
        {
            m_ConnectedDevices = new List<KeyValuePair<TpfDevice, IProjectItemHandle>>();
            m_ConnectedModules = new Dictionary<TpfModule, IProjectItemHandle>();
            m_DisconnectedDevices = new List<IProjectItemHandle>();
            m_NewDevices = new List<TpfDevice>();
            m_UnknownDevices = new List<IProjectItemHandle>();
            m_Devices = new List<IProjectItemHandle>();
            m_TpfDevices = new List<TpfDevice>();
        }
    }
}
