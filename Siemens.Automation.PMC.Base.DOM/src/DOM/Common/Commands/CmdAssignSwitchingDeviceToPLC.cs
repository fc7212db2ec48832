/*
 * Assigns a switching device to a PLC as an undoable command. Execute looks for an already
 * assigned device with the same ID. If there is one and force is set, it runs a nested unassign
 * command, records it for rollback and then assigns; without force it throws. UnExecute first
 * reverses that nested command, then unassigns the device and restores both Configuration strings.
 */
using System;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.Datatypes.Exceptions;
using Siemens.Automation.PMC.Base.DOM.Framework;

namespace Siemens.Automation.PMC.Base.DOM.Common.Commands
{
	public class CmdAssignSwitchingDeviceToPLC : Siemens.Automation.PMC.Base.DOM.Framework.CommandBase
	{
		private static ResourceText typeName = new ResourceText("CmdAssignSwitchingDeviceToPLCTypeName");
		private SwitchingDevice sdToBeAssigned;
		private PLC plc;
		/// <summary>
		/// Snapshot taken in the constructor, not in Execute, so UnExecute restores the values as
		/// they were when the command was built.
		/// </summary>
		private String sdConfiguration;
		private String deviceConfiguration;
		private bool force;

		/// <summary>
		/// Set only when Execute replaced an existing assignment under force; UnExecute checks it
		/// for null to know whether there is a nested step to reverse.
		/// </summary>
		private CmdUnAssignSwitchingDeviceFromPLC cmdUnAssignSD;

		public CmdAssignSwitchingDeviceToPLC(PLC plc, SwitchingDevice sdToBeAssigned, bool force, Object navigationObject)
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
			if (sdToBeAssigned == null)
			{
				throw new ArgumentNullException("sdToBeAssigned");
			}
			this.sdToBeAssigned = sdToBeAssigned;
			this.sdConfiguration = sdToBeAssigned.Configuration;

			this.plc = plc;
			this.deviceConfiguration = plc.Configuration;

			this.force = force;
			
		}

		protected override void Execute()
		{
			SwitchingDevice assignedSD = null;

			// The match is by ID, so another instance carrying the same ID counts as already
			// assigned.
			assignedSD = plc.GetAssignedSwitchingDeviceWithID(this.sdToBeAssigned.ID);

			if (assignedSD != null)
			{
				if (force)
				{
					this.cmdUnAssignSD = new CmdUnAssignSwitchingDeviceFromPLC(plc, assignedSD, this.NavigationObject);
					this.cmdUnAssignSD.ExecuteCommand();
					// The nested command has already run, so it is recorded as executed to take
					// part in this command's rollback.
					this.AddNewExecutedCommandForRollback(this.cmdUnAssignSD);

					plc.AssignSwitchingDevice(sdToBeAssigned);
				}
				else
				{
					throw new SwitchingDeviceAlreadyAssignedException();
				}
			}
			else
			{
				plc.AssignSwitchingDevice(sdToBeAssigned);
			}
		}

		protected override void UnExecute()
		{
			if (cmdUnAssignSD != null)
			{
				// The nested unassign is reversed before this command's own device is unassigned
				// below.
				this.cmdUnAssignSD.UnExecuteCommand();
				this.AddNewUnExecutedCommandForRollback(cmdUnAssignSD);
			}
			
			this.plc.UnassignSwitchingDevice(this.sdToBeAssigned);

			// reset configuration
			this.plc.Configuration = this.deviceConfiguration;
			this.sdToBeAssigned.Configuration = this.sdConfiguration;
		}

		public override ResourceText TypeName
		{
			get { return typeName; }
		}

		public override string ToString()
		{
			return "'Assign switching device " + this.sdToBeAssigned.ToString() + " to plc " + plc.ToString();
		}

	}
}
