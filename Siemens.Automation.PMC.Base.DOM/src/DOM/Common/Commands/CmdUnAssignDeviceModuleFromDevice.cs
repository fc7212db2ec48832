using System;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;

namespace Siemens.Automation.PMC.Base.DOM.Common.Commands
{
	/// <summary>
	/// Helper class for unassigning a DeviceModule to a Device in the Undo/Redo mechanism.
	/// </summary>
	public class CmdUnAssignDeviceModuleFromDevice : CommandBase
	{
		#region private Member

		private DeviceModule dmToBeUnAssigned;
		private string dmConfiguration;
		private Device device;
		private string deviceConfiguration;

		
		/// <summary>
		/// Type name of the currently implemented command. Will be set in the class that implements the command.
		/// </summary>
		private static ResourceText typeName = new ResourceText("CmdUnAssignDeviceModuleFromDevice");

		#endregion private Member

		#region constructor / destructor

		/// <summary>
		/// Initializes a new instance of the <see cref="CmdUnAssignDeviceModuleFromDevice"/> class.
		/// </summary>
		/// <param name="device">The device.</param>
		/// <param name="dmToBeUnAssigned">The dm to be un assigned.</param>
		/// <param name="navigationObject">The navigation object.</param>
		public CmdUnAssignDeviceModuleFromDevice(Device device, DeviceModule dmToBeUnAssigned, object navigationObject)
			: base(navigationObject)
		{
			if (device == null)
			{
				throw new System.ArgumentNullException("device");
			}

			if (dmToBeUnAssigned == null)
			{
				throw new System.ArgumentNullException("dmToBeUnAssigned");
			}

			// The captured configurations are restored on undo; AssignDeviceModule on its own does
			// not bring back the previous values.
			this.dmToBeUnAssigned = dmToBeUnAssigned;
			//Save the old information from the device module, because it will loose it during the unassign process
			this.dmConfiguration = dmToBeUnAssigned.Configuration;

			this.device = device;
			this.deviceConfiguration = device.Configuration;
		}

		#endregion constructor / destructor
	
		#region Properties

		public override ResourceText TypeName
		{
			get { return typeName; }
		}
		#endregion Properties

		#region CommandBase Members

		protected override void Execute()
		{
			// The configuration is not saved again at this point, so undo always returns to the
			// state captured when the command was created.
			this.device.UnassignDeviceModule(dmToBeUnAssigned);
		}

		/// <summary>
		/// Undoing the command.
		/// </summary>
		protected override void UnExecute()
		{
			// The configurations are reset only after the module has been assigned again; in the
			// other order, the assignment would overwrite the restored values.
			this.device.AssignDeviceModule(dmToBeUnAssigned);

			//Set the configuration to the old values, the AssignDeviceModule-method will loose the original information
			this.device.Configuration = this.deviceConfiguration;
			this.dmToBeUnAssigned.Configuration = this.dmConfiguration;
		}

		/// <summary>
		/// Display information: What does the command do? (e.g. for the MDE info line)
		/// </summary>
		public override string ToString()
		{
			// The text starts with a single quote that is never closed; both assign and unassign
			// use this same format.
			return "'Unassign DeviceModule " + this.dmToBeUnAssigned.ToString() + " from device " + this.device.ToString();
		}

		#endregion CommandBase Members
	}


	/// <summary>
	/// Helper class for adding a MeasuringPointBaseLink to a MediumLink cost center in the Undo/Redo mechanism.
	/// </summary>
	public class CmdAddMPBaseLinkToMediumLink : CommandBase
	{
		#region private Member

		private Siemens.Automation.PMC.Base.DOM.CostCenters.MediumLink mediumLink;
        private Siemens.Automation.PMC.Base.DOM.CostCenters.MeasuringPointBaseLink mpBaseLink;
        private static ResourceText typeName = new ResourceText("CmdAddMPBaseLinkToMediumLinkTypeName");

		#endregion private Member

		#region constructor / destructor

		/// <summary>
		/// Creating a new add link command.
		/// </summary>
		/// <param name="mediumLink"></param>
		/// <param name="mpBaseLink"></param>
		/// <param name="navigationObject"></param>
		public CmdAddMPBaseLinkToMediumLink(Siemens.Automation.PMC.Base.DOM.CostCenters.MediumLink mediumLink, Siemens.Automation.PMC.Base.DOM.CostCenters.MeasuringPointBaseLink mpBaseLink,
			object navigationObject)
			: base(navigationObject)
		{
			if (mediumLink == null)
			{
				throw new System.ArgumentNullException("mediumLink");
			}

			if (mpBaseLink == null)
			{
				throw new System.ArgumentNullException("mpBaseLink");
			}
			this.mediumLink = mediumLink;
            this.mpBaseLink = mpBaseLink;
		}

		#endregion constructor / destructor
	
		#region CommandBase Members

		protected override void Execute()
		{
            // Only the link is added; no check for a duplicate link is made here, so such a check
            // depends on AddMeasuringPointLink.
            mediumLink.AddMeasuringPointLink(mpBaseLink);
		}

		protected override void UnExecute()
		{
            // Undo removes the same link instance that was added in Execute, not a link looked up
            // by value.
            mediumLink.RemoveMeasuringPointLink(mpBaseLink);
		}

		public override Siemens.Automation.PMC.Base.DOM.Framework.ResourceText TypeName
		{
			get { return typeName; }
		}

		/// <summary>
		/// Display information: What does the command do? (e.g. for the MDE info line)
		/// </summary>
		public override string ToString()
		{
			return "'Add mpBaseLink " + this.mpBaseLink.ToString() + " to MediumLink " + this.mediumLink.ToString();
		}

		#endregion CommandBase Members
	}
}
