/*
 * Wraps assigning a device module to a device as an undoable command. The constructor snapshots
 * the Configuration strings of both the device and the module. Execute refuses a module whose ID
 * is already assigned and otherwise assigns it. UnExecute unassigns the module and writes both
 * snapshots back.
 */
using System;
using Siemens.Automation.PMC.Base.DOMPure.Common.Entities;
using Siemens.Automation.PMC.Base.DOMPure.Framework;
using Siemens.Automation.PMC.Base.Datatypes.Exceptions;

namespace Siemens.Automation.PMC.Base.DOMPure.Common.Commands
{
    public class CmdAssignDeviceModuleToDevice : CommandBase
    {
        private static ResourceText typeName = new ResourceText("CmdAssignDeviceModuleToDevice");

        private DeviceModule dmToBeAssigned;
        private Device device;
        private string dmConfiguration = null;
        private string deviceConfiguration = null;

        public CmdAssignDeviceModuleToDevice(Device device,
                                             DeviceModule dmToBeAssigned,
                                             object navigationObject)
            : base(navigationObject)
        {
            if (device == null) throw new ArgumentNullException("device");
            // The device must also carry a DeviceConfig, and a device without one is rejected
            // before any state is captured.
            if (device.DeviceConfig == null) throw new ArgumentNullException("device.DeviceConfig");
            if (dmToBeAssigned == null) throw new ArgumentNullException("dmToBeAssigned");

            this.dmToBeAssigned = dmToBeAssigned;
            // Both configurations are captured when the command is built, not when Execute runs.
            // Undo therefore restores the values as they were at construction and overwrites any
            // change made to either in between.
            this.dmConfiguration = dmToBeAssigned.Configuration;
            this.device = device;
            this.deviceConfiguration = device.Configuration;
        }

        protected override void Execute()
        {            
            DeviceModule dm = null;

            // The duplicate check is by ID. If the device already holds any module with the same
            // ID as dmToBeAssigned, the command throws and the device is left unchanged.
            dm = device.GetAssignedDeviceModuleWithID(dmToBeAssigned.ID);
            if (dm != null)
            {
                 throw new DeviceModuleAlreadyAssignedException();
            }

            device.AssignDeviceModule(this.dmToBeAssigned);                               
        }

        protected override void UnExecute()
        {
            device.UnassignDeviceModule(this.dmToBeAssigned);
            device.Configuration = this.deviceConfiguration;
            this.dmToBeAssigned.Configuration = this.dmConfiguration;
        }

        public override ResourceText TypeName
        {
            get { return typeName; }
        }

        /// <summary>
        /// Returns string representation for debugging and logging
        /// </summary>
        /// <returns>String representation of command</returns>
        public override string ToString()
        {
            return "Assign device module" + dmToBeAssigned.ToString() + " to device " + device.ToString();
        }
    }
}
