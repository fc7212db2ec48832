/*
 * Builds serializable snapshots of devices for HMI use. HmiDevice takes the name, the
 * documentation, a caller-supplied wiring type and a map from each assigned measuring point key to
 * its slot, and answers slot queries from that map. HmiSwitchingDevice adds the switching device's
 * assembly technique, type, protection settings and active state. Fields are assigned only in the
 * constructors and are exposed through getters alone.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.DOM.Framework;

namespace Siemens.Automation.PMC.Base.DOM.Common.Entities
{
    [Serializable]
    public class HmiDevice : IHmiDevice
    {
        private string name = string.Empty;

        private string documentation = string.Empty;

        /// <summary>
        /// Keyed by the same int keys as device.AssignedMeasuringPoints; each value is the slot
        /// that key's measuring point occupies at construction time.
        /// </summary>
        private IDictionary<int, MeasuringPointSlotEnum> assignedMeasuringPointsSlots = new Dictionary<int, MeasuringPointSlotEnum>();

        private DeviceWiringTypeEnum wiringType;

        /// <summary>
        /// The device must not be null, because its members are read without a check. The wiring
        /// type comes from the caller, not from the device.
        /// </summary>
        public HmiDevice(Device device, DeviceWiringTypeEnum wiringType)
        {
            this.name = device.Name;
            this.documentation = device.Documentation;
            this.wiringType = wiringType;

            foreach (int key in device.AssignedMeasuringPoints.Keys)
            {
                assignedMeasuringPointsSlots.Add(key, device.AssignedMeasuringPoints[key].Slot);
            }
        }

        public string Name
        {
            get { return name; }
        }

        public string Documentation
        {
            get { return documentation; }
        }

        public DeviceWiringTypeEnum WiringType
        {
            get { return wiringType; }
        }

        /// <summary>
        /// Does a linear scan and returns the first key whose slot matches; if several keys share a
        /// slot, the one found first in the dictionary's enumeration wins. When nothing matches, it
        /// returns IDGenerator.Empty instead of throwing, so callers must compare the result with
        /// that value.
        /// </summary>
        public int GetMeasuringPointIDInSlot(MeasuringPointSlotEnum slot)
        {
            foreach (int id in assignedMeasuringPointsSlots.Keys)
            {
                if (slot == assignedMeasuringPointsSlots[id])
                    return id;
            }

            return IDGenerator.Empty;
        }
    }

    [Serializable]
    public class HmiSwitchingDevice : HmiDevice, IHmiSwitchingDevice
    {
        /// <summary>
        /// Hands the switching device's own WiringType to the base, so this constructor needs no
        /// separate wiring argument.
        /// </summary>
        public HmiSwitchingDevice(SwitchingDevice switchingDevice)
            : base(switchingDevice, switchingDevice.WiringType)
        {
            this.assemblyTechnique = switchingDevice.AssemblyTechnique;
            this.switchingDeviceType = switchingDevice.SwitchingDeviceType;
            this.overloadProtectionLValue = switchingDevice.OverloadProtectionLValue;
            this.nConductorProtectionValue = switchingDevice.NConductorProtectionValue;
            this.shorttimeDelayedShortcircuitProtectionValue = switchingDevice.ShorttimeDelayedShortcircuitProtectionValue;
            this.undelayedShortcircuitProtectionValue = switchingDevice.UndelayedShortcircuitProtectionValue;
            this.groundFaultProtectionValue = switchingDevice.GroundFaultProtectionValue;
            this.active = switchingDevice.Active;
        }

        /// <summary>
        /// The Undefined initializer is always overwritten by the constructor.
        /// </summary>
        private SwitchingDeviceAssemblyTechniqueEnum assemblyTechnique = SwitchingDeviceAssemblyTechniqueEnum.Undefined;

        public SwitchingDeviceAssemblyTechniqueEnum AssemblyTechnique
        {
            get { return assemblyTechnique; }
        }

        private SwitchingDeviceTypeEnum switchingDeviceType;

        public SwitchingDeviceTypeEnum SwitchingDeviceType
        {
            get { return switchingDeviceType; }
        }

        private SwitchingDevice.OverloadProtectionL overloadProtectionLValue;

        public SwitchingDevice.OverloadProtectionL OverloadProtectionLValue
        {
            get { return overloadProtectionLValue; }
        }

        private SwitchingDevice.NConductorProtection nConductorProtectionValue;

        public SwitchingDevice.NConductorProtection NConductorProtectionValue
        {
            get { return nConductorProtectionValue; }
        }

        private SwitchingDevice.ShorttimeDelayedShortcircuitProtection shorttimeDelayedShortcircuitProtectionValue;

        public SwitchingDevice.ShorttimeDelayedShortcircuitProtection ShorttimeDelayedShortcircuitProtectionValue
        {
            get { return shorttimeDelayedShortcircuitProtectionValue; }
        }

        private SwitchingDevice.UndelayedShortcircuitProtection undelayedShortcircuitProtectionValue;

        public SwitchingDevice.UndelayedShortcircuitProtection UndelayedShortcircuitProtectionValue
        {
            get { return undelayedShortcircuitProtectionValue; }
        }

        private SwitchingDevice.GroundFaultProtection groundFaultProtectionValue;

        public SwitchingDevice.GroundFaultProtection GroundFaultProtectionValue
        {
            get { return groundFaultProtectionValue; }
        }

        private bool active;

        public bool Active
        {
            get { return active; }
        }
    }
}
