/*
 * Wraps assigning a device module to a device as an undoable command. The constructor validates
 * its inputs and snapshots the Configuration strings of both the device and the module. Execute
 * refuses a module whose ID is already assigned on the device and otherwise assigns it. UnExecute
 * unassigns it and writes both snapshots back.
 */
using System;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.Datatypes.Exceptions;

namespace Siemens.Automation.PMC.Base.DOM.Common.Commands
{
    public class CmdAssignDeviceModuleToDevice : CommandBase
    {
        #region Fields

        private static ResourceText typeName = new ResourceText("CmdAssignDeviceModuleToDevice");

        private DeviceModule dmToBeAssigned;
        private Device device;
        private string dmConfiguration;
        private string deviceConfiguration;

        #endregion

        #region Constructors

        public CmdAssignDeviceModuleToDevice(Device device, DeviceModule dmToBeAssigned, object navigationObject)
            : base(navigationObject)
        {
            if (device == null)
            {
                throw new ArgumentNullException("device");
            }
            // A device without a DeviceConfig is rejected here, at construction, rather than when
            // the command runs.
            if (device.DeviceConfig == null)
            {
                throw new ArgumentNullException("device.DeviceConfig");
            }
            if (dmToBeAssigned == null)
            {
                throw new ArgumentNullException("dmToBeAssigned");
            }
            this.dmToBeAssigned = dmToBeAssigned;
            // The snapshots are taken now, not in Execute, so UnExecute restores the
            // configurations as they were when the command was built, even if they changed before
            // it ran.
            this.dmConfiguration = dmToBeAssigned.Configuration;
            this.device = device;
            this.deviceConfiguration = device.Configuration;
        }

        #endregion

        #region Overrides

        protected override void Execute()
        {
            DeviceModule existingDeviceModuleWithSameID = null;
            existingDeviceModuleWithSameID = device.GetAssignedDeviceModuleWithID(dmToBeAssigned.ID);
            // The lookup is by ID, not by reference, so a different module instance with the same
            // ID also blocks the assignment; the exception is thrown before anything on the device
            // changes.
            if (existingDeviceModuleWithSameID != null)
            {
                throw new DeviceModuleAlreadyAssignedException();
            }

            device.AssignDeviceModule(dmToBeAssigned);
        }

        protected override void UnExecute()
        {
            device.UnassignDeviceModule(dmToBeAssigned);
            device.Configuration = deviceConfiguration;
            dmToBeAssigned.Configuration = dmConfiguration;
        }

        public override ResourceText TypeName
        {
            get { return typeName; }
        }

        public override string ToString()
        {
            return "Assign device module" + dmToBeAssigned.ToString() + " to device " + device.ToString();
        }

        #endregion
    }
}
