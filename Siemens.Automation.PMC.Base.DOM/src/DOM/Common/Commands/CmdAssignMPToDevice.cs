using System.Collections.Generic;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.MeasuringPoints;
using Siemens.Automation.PMC.Base.Datatypes.Drivers;
using Siemens.Automation.PMC.Base.Datatypes.Exceptions;

namespace Siemens.Automation.PMC.Base.DOM.Common.Commands
{
	/// <summary>
	/// Helper class for adding a MeasuringPoint to a Device in the Undo/Redo mechanism.
	/// </summary>
	public class CmdAssignMPToDevice : CommandBase
	{
		#region private Member

		private MeasuringPoint mpToBeAssigned;
		private int idFromProvider;
		private string mpConfiguration;
		private Device device;
		private string deviceConfiguration;
		private DriverInfo ownerInfo;

		private List<Message> deviceDependentMessages = new List<Message>();

		/// <summary>
		/// Type name of the currently implemented command. Will be set in the class that implements the command.
		/// </summary>
		private static ResourceText typeName = new ResourceText("CmdAssignMPToDeviceTypeName");

		#endregion private Member

		#region constructor / destructor

		/// <summary>
		/// Creating a new assign command.
		/// </summary>
		/// <param name="device"></param>
		/// <param name="mpToBeAssigned"></param>
		/// <param name="navigationObject"></param>
		public CmdAssignMPToDevice(Device device, MeasuringPoint mpToBeAssigned, object navigationObject)
			: base(navigationObject)
		{
			if (device == null)
			{
				throw new System.ArgumentNullException("device");
			}

			if (device.DeviceConfig == null)
			{
				throw new System.ArgumentNullException("device.DeviceConfig");
			}

			if (mpToBeAssigned == null)
			{
				throw new System.ArgumentNullException("mpToBeAssigned");
			}

			// All measuring point state is captured at construction, not at Execute, so undo
			// restores the state from before the command was created.
			this.mpToBeAssigned = mpToBeAssigned;
			//Save the old information from the measuring point, because it will loose it during the unassign process
			this.idFromProvider = mpToBeAssigned.IDFromProvider;
			this.mpConfiguration = mpToBeAssigned.Configuration;
			this.ownerInfo = mpToBeAssigned.OwnerInfo;
			// The messages are copied into a separate list, so later changes to the point's own
			// list do not change what undo puts back.
			this.deviceDependentMessages.AddRange(mpToBeAssigned.DeviceDependentMessages);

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

		/// <summary>
		/// Throws before any change is made, so a rejected assignment leaves both the device and
		/// the point unchanged.
		/// </summary>
		protected override void Execute()
		{
			//check whether another measuring point with the same provider id is assigned to the device and throw exception if yes
			if(this.mpToBeAssigned.IDFromProvider != MeasuringPoint.INVALIDIDFROMPROVIDER)
			{
				MeasuringPoint oldMP = null;
				oldMP = device.GetAssignedMeasuringPointWithIDFromProvider(this.mpToBeAssigned.IDFromProvider);
				if(oldMP != null)
				{
					throw new MeasuringPointAlreadyAssignedException();
				}
			}		
			
			this.device.AssignMeasuringPoint(mpToBeAssigned);
		
			// The messages are only re-added when assignment changed the owner; if the owner is
			// still the same, the existing messages are kept.
			if (this.mpToBeAssigned.OwnerInfo.Equals(this.ownerInfo) == false)
			{
				//Re-insert the device dependent messages to the mp, because the messages willbe lost during the unassign process
				this.mpToBeAssigned.AddDeviceDependentMessages();
			}
		}

		/// <summary>
		/// Undoing the command.
		/// </summary>
		protected override void UnExecute()
		{
			// This mirrors the check in Execute, and it must run before OwnerInfo is reset further
			// below; after that reset the comparison would always be equal, and the added messages
			// would never be removed.
			if (this.mpToBeAssigned.OwnerInfo.Equals(this.ownerInfo) == false) 
			{
				//Remove the device dependent messages that were added on assignment
				this.mpToBeAssigned.RemoveDeviceDependentMessages();
			}

			// The saved list instance itself is assigned, not a copy, so a second undo hands over
			// the same list object again.
			this.mpToBeAssigned.DeviceDependentMessages = deviceDependentMessages;
			
			// IDFromProvider, Configuration and OwnerInfo are restored after unassigning, so that
			// the unassign step cannot overwrite the restored values.
			this.device.UnassignMeasuringPoint(mpToBeAssigned);
			
			this.mpToBeAssigned.IDFromProvider = idFromProvider;

			this.mpToBeAssigned.Configuration = this.mpConfiguration;
			this.mpToBeAssigned.OwnerInfo = this.ownerInfo;
			this.device.Configuration = this.deviceConfiguration;
		}

		/// <summary>
		/// Display information: What does the command do? (e.g. for the MDE info line)
		/// </summary>
		public override string ToString()
		{
			return "'Assign measuringpoint " + this.mpToBeAssigned.ToString() + " to device " + this.device.ToString();
		}

		#endregion CommandBase Members



	}
}
