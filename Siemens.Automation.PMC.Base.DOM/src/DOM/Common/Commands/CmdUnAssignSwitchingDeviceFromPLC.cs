/*
 * Undoable command that removes a switching device's assignment from a PLC. The constructor
 * rejects null arguments and saves the Configuration strings of both the PLC and the device.
 * Execute unassigns the device. UnExecute assigns it again and then writes both saved strings
 * back, so undo restores the configurations that existed when the command was built, not when
 * Execute ran.
 */
using System;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Framework;

namespace Siemens.Automation.PMC.Base.DOM.Common.Commands
{
    /// <summary>
    /// Command to remove the switching device assignment from PLC
    /// </summary>
    public class CmdUnAssignSwitchingDeviceFromPLC : CommandBase
    {
        private static ResourceText typeName = new ResourceText("CmdUnAssignSwitchingDeviceFromPLCTypeName");

        private SwitchingDevice sdToBeUnAssigned;
        private string sdConfiguration;

        private PLC plc;
        private string plcConfiguration;

        /// <summary>
        /// Constructor
        /// </summary>
        public CmdUnAssignSwitchingDeviceFromPLC(PLC plc, SwitchingDevice sdToBeUnAssigned, object navigationObject)
            : base(navigationObject)
        {
            if (plc == null)
            {
                throw new ArgumentNullException("plc");
            }

            if (sdToBeUnAssigned == null)
            {
                throw new ArgumentNullException("sdToBeUnAssigned");
            }

            this.sdToBeUnAssigned = sdToBeUnAssigned;
            // Both Configuration values are read at construction. Later edits made between
            // building the command and running it are therefore not part of what undo restores.
            sdConfiguration = sdToBeUnAssigned.Configuration;
            this.plc = plc;
            plcConfiguration = plc.Configuration;
        }

        public override ResourceText TypeName
        {
            get { return CmdUnAssignSwitchingDeviceFromPLC.typeName; }
        }

        #region Overrides of CommandBase

        /// <summary>
        /// see base
        /// </summary>
        protected override void Execute()
        {
            plc.UnassignSwitchingDevice(sdToBeUnAssigned);
        }

        /// <summary>
        /// see base
        /// </summary>
        protected override void UnExecute()
        {
            // The device is reassigned before the saved strings are written. Any Configuration
            // change made by AssignSwitchingDevice itself is then overwritten by the saved values.
            plc.AssignSwitchingDevice(sdToBeUnAssigned);
            plc.Configuration = plcConfiguration;
            sdToBeUnAssigned.Configuration = sdConfiguration;
        }
        #endregion

        public override string ToString()
        {
            return "'Unassign switching device " + sdToBeUnAssigned.ToString() + " from device " + plc.ToString();
        }
    }
}
