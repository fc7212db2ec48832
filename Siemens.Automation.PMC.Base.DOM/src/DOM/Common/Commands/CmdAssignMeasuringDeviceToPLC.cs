/*
 * Assigns a measuring device to a PLC as an undoable command, and can replace a device already
 * assigned there under the same ID. The constructor rejects null arguments and takes snapshots of
 * both configuration strings. Execute either assigns the device directly or, with force, first
 * runs and records an unassign sub-command for the old device. UnExecute reverts that sub-command,
 * removes the new assignment and writes the snapshots back.
 */
using System;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.Datatypes.Exceptions;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DomRepository;

namespace Siemens.Automation.PMC.Base.DOM.Common.Commands
{
    public class CmdAssignMeasuringDeviceToPLC : CommandBase
    {
        #region ResoureceText
        private static ResourceText typeName = new ResourceText("CmdAssignMeasuringDeviceToPLCTypeName");
        #endregion

        #region properties
        private MeasuringDevice mdToBeAssigned;
        private PLC plc;
        /// <summary>
        /// These values are captured when the command is constructed, not when Execute runs, and
        /// UnExecute writes them back, so configuration changes made in between are overwritten on
        /// undo as well.
        /// </summary>
        private string mdConfiguration;
        private string deviceConfiguration;
        private bool force;
        /// <summary>
        /// Set only when Execute replaced an existing device under force; otherwise it stays null,
        /// which tells UnExecute there is no replaced device to restore.
        /// </summary>
        private CmdUnAssignMeasuringDeviceFromPLC cmdUnAssignMD;
        #endregion

        #region constructors
        public CmdAssignMeasuringDeviceToPLC(PLC plc, MeasuringDevice mdToBeAssigned, bool force, object navigationObject)
            : base(navigationObject)
        {

            if (plc == null)
            {
                throw new ArgumentNullException("plc");
            }
            if (plc.DeviceConfig == null)
            {
                throw new ArgumentNullException("plc.DeviceConfig");
            }
            if (mdToBeAssigned == null)
            {
                throw new ArgumentNullException("mdToBeAssigned");
            }
            this.mdToBeAssigned = mdToBeAssigned;
            this.mdConfiguration = mdToBeAssigned.Configuration;
            this.plc = plc;
            this.deviceConfiguration = plc.Configuration;
            this.force = force;
        }
        #endregion
        #region commandbase
        protected override void Execute()
        {
            MeasuringDevice oldAssignedMD = null;
            // The lookup is by the new device's ID, so a hit means that ID is already assigned to
            // this PLC; without force this raises MeasuringDeviceAlreadyAssignedException and
            // nothing is changed.
            oldAssignedMD = this.plc.GetAssignedMeasuringDeviceWithID(this.mdToBeAssigned.ID);
            if (oldAssignedMD != null)
            {
                if (this.force)
                {
                    cmdUnAssignMD = new CmdUnAssignMeasuringDeviceFromPLC(plc, oldAssignedMD, this.NavigationObject);
                    cmdUnAssignMD.ExecuteCommand();
                    // The unassign sub-command is registered with the base class's rollback list,
                    // so it is tracked together with this command.
                    AddNewExecutedCommandForRollback(cmdUnAssignMD);
                    this.plc.AssignMeasuringDevice(mdToBeAssigned);
                }
                else
                {
                    throw new MeasuringDeviceAlreadyAssignedException();
                }
            }
            else
            {
                this.plc.AssignMeasuringDevice(mdToBeAssigned);
            }
        }

        protected override void UnExecute()
        {
            // UnExecute first reverts the forced unassignment, then removes the new device and
            // restores the configurations captured at construction; when no replacement happened,
            // only the last three steps run.
            if (cmdUnAssignMD != null)
            {
                cmdUnAssignMD.UnExecuteCommand();
                AddNewUnExecutedCommandForRollback(cmdUnAssignMD);
            }
            this.plc.UnassignMeasuringDevice(mdToBeAssigned);
            this.plc.Configuration = this.deviceConfiguration;
            this.mdToBeAssigned.Configuration = this.mdConfiguration;
        }
        #endregion

        #region properties
        public override ResourceText TypeName
        {
            get { return CmdAssignMeasuringDeviceToPLC.typeName; }
        } 
        #endregion
        #region override members
        public override string ToString()
        {
            return "'Assign measuring device " + mdToBeAssigned.ToString() + " to plc " + plc.ToString();
        }
        #endregion
    }
}
