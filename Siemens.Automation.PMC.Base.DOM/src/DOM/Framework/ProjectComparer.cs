/*
 * Works out how a project changed between two versions by sorting its elements into added, deleted
 * and modified sets, each keyed by element ID and held in public dictionary fields. Compare fills
 * most sets with the generic helpers. An element is added when its ID is only in the new
 * collection, deleted when it is only in the old one, and modified when both hold it with a
 * different Version. PLCs get extra handling once those sets exist: a PLC kept in both projects
 * either marks its assigned devices as modified or, when its DemoMode changed, is treated as
 * removed and re-added together with its devices. Callers read the results from the fields after
 * Compare returns.
 */
using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.MeasuringPoints;

namespace Siemens.Automation.PMC.Base.DOM.Framework
{
    /// <summary>
    /// An instance holds the outcome of its last Compare call. The public fields are assigned new
    /// dictionary objects during Compare, so a reference taken before a call points at a dictionary
    /// that Compare has already cleared.
    /// </summary>
    public class ProjectComparer
    {
        /// <summary>
        /// Requires newProject to be non-null when oldProject is given, otherwise it throws
        /// ArgumentNullException. The generic added, deleted and modified sets are built first
        /// because the later PLC pass reads and amends them.
        /// </summary>
        public void Compare(ProjectBase oldProject, ProjectBase newProject)
        {
            // With no earlier project, everything in the new one counts as added. The result
            // dictionaries then hold copies of the new project's own collections, and the
            // deleted and modified sets are emptied.
            if (oldProject == null)
            {
                DeletedMeasuringDevices.Clear();
                DeletedSwitchingDevices.Clear();
                DeletedPlcs.Clear();
                DeletedDeviceModules.Clear();
                ModifiedMeasuringDevices.Clear();
                ModifiedSwitchingDevices.Clear();
                ModifiedPlcs.Clear();
                ModifiedDeviceModules.Clear();
                DeletedMPs.Clear();
                ModifiedMPs.Clear();
                DeletedVMPs.Clear();
                ModifiedVMPs.Clear();
                DeletedMMPs.Clear();
                ModifiedMMPs.Clear();
                DeletedFMPs.Clear();
                ModifiedFMPs.Clear();
                ModifiedMessages.Clear();
                ModifiedSystemMessages.Clear();
                DeletedMessages.Clear();
                DeletedSystemMessages.Clear();

                // Clearing before reassigning empties the dictionary a caller may still hold from
                // an earlier call. The replacement is a copy of the project's dictionary, so later
                // edits to the project's collections do not show up in it.
                AddedMeasuringDevices.Clear();
                this.AddedMeasuringDevices = new Dictionary<int, MeasuringDevice>(newProject.MeasuringDeviceList);
                AddedSwitchingDevices.Clear();
                this.AddedSwitchingDevices = new Dictionary<int, SwitchingDevice>(newProject.SwitchingDeviceList);
                AddedPlcs.Clear();
                this.AddedPlcs = new Dictionary<int, PLC>(newProject.PLCList);
                AddedDeviceModules.Clear();
                this.AddedDeviceModules = new Dictionary<int, DeviceModule>(newProject.DeviceModuleList);

                AddedMPs.Clear();
                this.AddedMPs = new Dictionary<int, MeasuringPoint>(newProject.MeasuringPointList);
                AddedVMPs.Clear();
                this.AddedVMPs = new Dictionary<int, VirtualMeasuringPoint>(newProject.VirtualMeasuringPointList);
                AddedMMPs.Clear();
                this.AddedMMPs = new Dictionary<int, ManualMeasuringPoint>(newProject.ManualMeasuringPointList);
                AddedFMPs.Clear();
                this.AddedFMPs = new Dictionary<int, FormulaMeasuringPoint>(newProject.FormulaMeasuringPointList);

                AddedSystemMessages.Clear();
                // In this branch, system messages come from the provider's configured messages,
                // not from the project's Messages dictionary used in the comparison path below.
                this.AddedSystemMessages = new Dictionary<int, IMessageConfig>(newProject.SystemMessageProvider.ConfiguredMessages);
                return;
            }
            // Reached only with an old project present, so a missing new project is treated as an
            // argument error.
            if (newProject == null)
                throw new ArgumentNullException("ProjectComparer.newProject");

            // Example: old device IDs {1, 2} and new IDs {2, 3} give added {3}, deleted {1}, and
            // modified {2} only if device 2's Version differs.
            AddedMeasuringDevices.Clear();
            this.AddedMeasuringDevices = this.GetAddedElements(oldProject.MeasuringDeviceList, newProject.MeasuringDeviceList);
            AddedSwitchingDevices.Clear();
            this.AddedSwitchingDevices = this.GetAddedElements(oldProject.SwitchingDeviceList, newProject.SwitchingDeviceList);
            AddedPlcs.Clear();
            this.AddedPlcs = this.GetAddedElements(oldProject.PLCList, newProject.PLCList);
            AddedDeviceModules.Clear();
            this.AddedDeviceModules = this.GetAddedElements(oldProject.DeviceModuleList, newProject.DeviceModuleList);

            DeletedMeasuringDevices.Clear();
            this.DeletedMeasuringDevices = this.GetDeletedElements(oldProject.MeasuringDeviceList, newProject.MeasuringDeviceList);
            DeletedSwitchingDevices.Clear();
            this.DeletedSwitchingDevices = this.GetDeletedElements(oldProject.SwitchingDeviceList, newProject.SwitchingDeviceList);
            DeletedPlcs.Clear();
            this.DeletedPlcs=this.GetDeletedElements(oldProject.PLCList, newProject.PLCList);
            DeletedDeviceModules.Clear();
            this.DeletedDeviceModules = this.GetDeletedElements(oldProject.DeviceModuleList, newProject.DeviceModuleList);

            // PLCs are left out here; their modified set is decided by the DemoMode pass below
            // instead of by Version.
            ModifiedMeasuringDevices.Clear();
            this.ModifiedMeasuringDevices=this.GetModifiedElements(oldProject.MeasuringDeviceList,newProject.MeasuringDeviceList);
            ModifiedSwitchingDevices.Clear();
            this.ModifiedSwitchingDevices = this.GetModifiedElements(oldProject.SwitchingDeviceList, newProject.SwitchingDeviceList);
            ModifiedDeviceModules.Clear();
            this.ModifiedDeviceModules = this.GetModifiedElements(oldProject.DeviceModuleList, newProject.DeviceModuleList);

            // This pass must run after the device sets above, since it reads and changes them. It
            // looks only at PLCs present in both projects, so the indexer into the old PLC list
            // always finds the ID.
            ModifiedPlcs.Clear();
            foreach (PLC newPlc in newProject.PLCList.Values)
            {
                if (!AddedPlcs.ContainsKey(newPlc.ID) && !DeletedPlcs.ContainsKey(newPlc.ID))
                {
                    // With the same DemoMode, the PLC counts as modified whatever its Version.
                    // Each assigned device not yet listed as added or modified goes into the
                    // modified set, so a device reached from two PLCs is entered once.
                    if (newPlc.DemoMode == oldProject.PLCList[newPlc.ID].DemoMode)
                    {
                        ModifiedPlcs.Add(newPlc.ID, newPlc);
                        foreach (MeasuringDevice measuringDevice in newPlc.AssignedMeasuringDevices.Values)
                        {
                            if (!AddedMeasuringDevices.ContainsKey(measuringDevice.ID) && !ModifiedMeasuringDevices.ContainsKey(measuringDevice.ID))
                            {
                                ModifiedMeasuringDevices.Add(measuringDevice.ID, measuringDevice);
                            }
                        }
                        foreach (SwitchingDevice switchingDevice in newPlc.AssignedSwitchingDevices.Values)
                        {
                            if (!AddedSwitchingDevices.ContainsKey(switchingDevice.ID) && !ModifiedSwitchingDevices.ContainsKey(switchingDevice.ID))
                            {
                                ModifiedSwitchingDevices.Add(switchingDevice.ID, switchingDevice);
                            }
                        }
                    }
                    else
                    {
                        // With a changed DemoMode, the PLC is recorded as both deleted and added,
                        // so it ends up in both sets. Its assigned devices get the same treatment
                        // and are dropped from the modified set, so they are not reported as
                        // modified as well.
                        DeletedPlcs.Add(newPlc.ID, newPlc);
                        AddedPlcs.Add(newPlc.ID, newPlc);
                        // Each check avoids a duplicate key, because Add on an existing ID would
                        // throw; a device may already be in a set from the generic pass or from
                        // another PLC. Whichever PLC comes first, a device shared with a PLC whose
                        // DemoMode changed ends in added and deleted, not modified. The removal
                        // here undoes an earlier modified entry, and the added check in the other
                        // branch skips it later.
                        foreach (MeasuringDevice item in newPlc.AssignedMeasuringDevices.Values)
                        {
                            if (!DeletedMeasuringDevices.ContainsKey(item.ID))
                            {
                                DeletedMeasuringDevices.Add(item.ID, item);
                            }
                            if (ModifiedMeasuringDevices.ContainsKey(item.ID))
                            {
                                ModifiedMeasuringDevices.Remove(item.ID);
                            }
                            if (!AddedMeasuringDevices.ContainsKey(item.ID))
                            {
                                AddedMeasuringDevices.Add(item.ID, item);
                            }
                        }
                        foreach (SwitchingDevice item in newPlc.AssignedSwitchingDevices.Values)
                        {
                            if (!DeletedSwitchingDevices.ContainsKey(item.ID))
                            {
                                DeletedSwitchingDevices.Add(item.ID, item);
                            }
                            if (ModifiedSwitchingDevices.ContainsKey(item.ID))
                            {
                                ModifiedSwitchingDevices.Remove(item.ID);
                            }
                            if (!AddedSwitchingDevices.ContainsKey(item.ID))
                            {
                                AddedSwitchingDevices.Add(item.ID, item);
                            }
                        }
                    }
                }
            }

            // Each measuring point kind is compared separately by the generic helpers with no
            // links to PLCs or devices, so a point's set depends only on its own ID and Version.
            AddedMPs.Clear();
            this.AddedMPs = this.GetAddedElements(oldProject.MeasuringPointList, newProject.MeasuringPointList);
            DeletedMPs.Clear();
            this.DeletedMPs = this.GetDeletedElements(oldProject.MeasuringPointList, newProject.MeasuringPointList);
            ModifiedMPs.Clear();
            this.ModifiedMPs = this.GetModifiedElements(oldProject.MeasuringPointList, newProject.MeasuringPointList);

            AddedVMPs.Clear();
            this.AddedVMPs = this.GetAddedElements(oldProject.VirtualMeasuringPointList, newProject.VirtualMeasuringPointList);
            DeletedVMPs.Clear();
            this.DeletedVMPs = this.GetDeletedElements(oldProject.VirtualMeasuringPointList, newProject.VirtualMeasuringPointList);
            ModifiedVMPs.Clear();
            this.ModifiedVMPs = this.GetModifiedElements(oldProject.VirtualMeasuringPointList, newProject.VirtualMeasuringPointList);

            AddedMMPs.Clear();
            this.AddedMMPs = this.GetAddedElements(oldProject.ManualMeasuringPointList, newProject.ManualMeasuringPointList);
            DeletedMMPs.Clear();
            this.DeletedMMPs = this.GetDeletedElements(oldProject.ManualMeasuringPointList, newProject.ManualMeasuringPointList);
            ModifiedMMPs.Clear();
            this.ModifiedMMPs = this.GetModifiedElements(oldProject.ManualMeasuringPointList, newProject.ManualMeasuringPointList);

            AddedFMPs.Clear();
            this.AddedFMPs = this.GetAddedElements(oldProject.FormulaMeasuringPointList, newProject.FormulaMeasuringPointList);
            DeletedFMPs.Clear();
            this.DeletedFMPs = this.GetDeletedElements(oldProject.FormulaMeasuringPointList, newProject.FormulaMeasuringPointList);
            ModifiedFMPs.Clear();
            this.ModifiedFMPs = this.GetModifiedElements(oldProject.FormulaMeasuringPointList, newProject.FormulaMeasuringPointList);

            // All project messages arrive as a collection and are converted to ID-keyed
            // dictionaries before comparison. The system message sets below compare the Messages
            // dictionaries directly.
            ModifiedMessages.Clear();
            this.ModifiedMessages = this.GetModifiedElements(Coll2Dict<Message>(oldProject.GetAllMessages), Coll2Dict<Message>(newProject.GetAllMessages));
            ModifiedSystemMessages.Clear();
            this.ModifiedSystemMessages = this.GetModifiedElements(oldProject.Messages, newProject.Messages);
            DeletedMessages.Clear();
            this.DeletedMessages = this.GetDeletedElements(Coll2Dict<Message>(oldProject.GetAllMessages), Coll2Dict<Message>(newProject.GetAllMessages));
            DeletedSystemMessages.Clear();
            this.DeletedSystemMessages = this.GetDeletedElements(oldProject.Messages, newProject.Messages);
        }
        /// <summary>
        /// Returns the new elements whose ID is not a key of the old collection. Keys come from
        /// each element's ID property, not from the source dictionary key, so two values with the
        /// same ID make Add throw. The result is a fresh dictionary, and neither input is changed.
        /// </summary>
        protected IDictionary<int, T> GetAddedElements<T>(IDictionary<int, T> oldElements, IDictionary<int, T> newElements) where T : ConfigurableElement
        {
            IDictionary<int, T> tmpElements = new Dictionary<int, T>();
            foreach (T newElement in newElements.Values)
            {
                if (!oldElements.ContainsKey(newElement.ID))
                    tmpElements.Add(newElement.ID, newElement);
            }
            return tmpElements;
        }

        /// <summary>
        /// Mirrors GetAddedElements: it collects old elements whose ID is not a key of the new
        /// collection. The result holds the old instances, since no new instance exists for them.
        /// </summary>
        protected IDictionary<int, T> GetDeletedElements<T>(IDictionary<int, T> oldElements, IDictionary<int, T> newElements)
            where T : ConfigurableElement
        {
            IDictionary<int, T> tmpElements = new Dictionary<int, T>();
            foreach (T oldElement in oldElements.Values)
            {
                if (!newElements.ContainsKey(oldElement.ID))
                    tmpElements.Add(oldElement.ID, oldElement);
            }
            return tmpElements;
        }

        /// <summary>
        /// Keys each item by its ID. A repeated ID makes Dictionary.Add throw ArgumentException, so
        /// the collection must hold distinct IDs. An empty collection gives an empty dictionary.
        /// </summary>
        private static IDictionary<int, T> Coll2Dict<T>(ICollection<T> coll) where T : ConfigurableElement
        {
            IDictionary<int, T> dct = new Dictionary<int, T>();
            foreach (T item in coll)
            {
                dct.Add(item.ID, item);
            }
            return dct;
        }

        /// <summary>
        /// Only IDs present in both inputs are considered, and a change is detected solely by
        /// unequal Version values; differences with an equal Version go unreported. Entries are the
        /// new instances. For example, ID 5 in both with differing Versions yields 5 mapped to the
        /// new element.
        /// </summary>
        protected IDictionary<int, T> GetModifiedElements<T>(IDictionary<int, T> oldElements, IDictionary<int, T> newElements)
            where T : ConfigurableElement
        {
            IDictionary<int, T> tmpElements = new Dictionary<int, T>();
            foreach (T oldElement in oldElements.Values)
            {
                if (newElements.ContainsKey(oldElement.ID))
                {
                    T newElement;
                    newElement = newElements[oldElement.ID];

                    if (oldElement.Version != newElement.Version)
                        tmpElements.Add(newElement.ID, newElement);
                }
            }
            return tmpElements;
        }

        /// <summary>
        /// Set by Compare. A PLC whose DemoMode changed appears in both AddedPlcs and DeletedPlcs.
        /// ModifiedPlcs holds every PLC kept in both projects with an unchanged DemoMode.
        /// </summary>
        public IDictionary<int, PLC> AddedPlcs = new Dictionary<int, PLC>();
        public IDictionary<int, PLC> DeletedPlcs = new Dictionary<int, PLC>();
        public IDictionary<int, PLC> ModifiedPlcs = new Dictionary<int, PLC>();

        /// <summary>
        /// Device sets start from the generic comparison and are then adjusted by the PLC pass. As
        /// a result, devices on a kept PLC are listed as modified even when their Version is
        /// unchanged.
        /// </summary>
        public IDictionary<int, MeasuringDevice> AddedMeasuringDevices = new Dictionary<int, MeasuringDevice>();
        public IDictionary<int, MeasuringDevice> DeletedMeasuringDevices = new Dictionary<int, MeasuringDevice>();
        public IDictionary<int, MeasuringDevice> ModifiedMeasuringDevices = new Dictionary<int, MeasuringDevice>();

        public IDictionary<int, SwitchingDevice> AddedSwitchingDevices = new Dictionary<int, SwitchingDevice>();
        public IDictionary<int, SwitchingDevice> DeletedSwitchingDevices = new Dictionary<int, SwitchingDevice>();
        public IDictionary<int, SwitchingDevice> ModifiedSwitchingDevices = new Dictionary<int, SwitchingDevice>();

        public IDictionary<int, DeviceModule> AddedDeviceModules = new Dictionary<int, DeviceModule>();
        public IDictionary<int, DeviceModule> DeletedDeviceModules = new Dictionary<int, DeviceModule>();
        public IDictionary<int, DeviceModule> ModifiedDeviceModules = new Dictionary<int, DeviceModule>();

        /// <summary>
        /// Measuring point sets, one trio per point kind, all keyed by element ID and filled only
        /// by the generic helpers.
        /// </summary>
        public IDictionary<int, MeasuringPoint> AddedMPs = new Dictionary<int, MeasuringPoint>();
        public IDictionary<int, MeasuringPoint> DeletedMPs = new Dictionary<int, MeasuringPoint>();
        public IDictionary<int, MeasuringPoint> ModifiedMPs = new Dictionary<int, MeasuringPoint>();

        public IDictionary<int, VirtualMeasuringPoint> AddedVMPs = new Dictionary<int, VirtualMeasuringPoint>();
        public IDictionary<int, VirtualMeasuringPoint> DeletedVMPs = new Dictionary<int, VirtualMeasuringPoint>();
        public IDictionary<int, VirtualMeasuringPoint> ModifiedVMPs = new Dictionary<int, VirtualMeasuringPoint>();

        public IDictionary<int, ManualMeasuringPoint> AddedMMPs = new Dictionary<int, ManualMeasuringPoint>();
        public IDictionary<int, ManualMeasuringPoint> DeletedMMPs = new Dictionary<int, ManualMeasuringPoint>();
        public IDictionary<int, ManualMeasuringPoint> ModifiedMMPs = new Dictionary<int, ManualMeasuringPoint>();

        public IDictionary<int, FormulaMeasuringPoint> AddedFMPs = new Dictionary<int, FormulaMeasuringPoint>();
        public IDictionary<int, FormulaMeasuringPoint> DeletedFMPs = new Dictionary<int, FormulaMeasuringPoint>();
        public IDictionary<int, FormulaMeasuringPoint> ModifiedFMPs = new Dictionary<int, FormulaMeasuringPoint>();

        /// <summary>
        /// The system sets compare the projects' Messages dictionaries, and the other two compare
        /// all project messages. AddedSystemMessages is assigned only when Compare runs without an
        /// old project, and it holds IMessageConfig entries rather than Message.
        /// </summary>
        public IDictionary<int, Message> DeletedSystemMessages = new Dictionary<int, Message>();
        public IDictionary<int, IMessageConfig> AddedSystemMessages = new Dictionary<int, IMessageConfig>();
        public IDictionary<int, Message> ModifiedSystemMessages = new Dictionary<int, Message>();
        public IDictionary<int, Message> DeletedMessages = new Dictionary<int, Message>();
        public IDictionary<int, Message> ModifiedMessages = new Dictionary<int, Message>();
    }
}
