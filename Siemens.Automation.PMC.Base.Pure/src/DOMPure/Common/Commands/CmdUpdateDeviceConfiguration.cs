using System;
using System.Collections.Generic;
using log4net;
using Siemens.Automation.PMC.Base.DOMPure.Common.Entities;
using Siemens.Automation.PMC.Base.DOMPure.Framework;
using Siemens.Automation.PMC.Base.DOMPure.Framework.Tree;
using Siemens.Automation.PMC.Base.Datatypes.Events;

namespace Siemens.Automation.PMC.Base.DOMPure.Common.Commands
{
	/// <summary>
	/// Updates the configuration string of a device.
	/// </summary>
	public class CmdUpdateDeviceConfiguration : CmdTreeModel
	{
		/// <summary>
		/// Command to update the configuration string of the device.
		/// </summary>
		private CmdUpdateProperty cmdUpdateConfigurationString = null;

		/// <summary>
		/// List of commands to clone elements (MasterPorts) and create nodes for the clones.
		/// </summary>
		private List<CmdCloneElementAndCreateNode> cmdCloneDefaultMPs = new List<CmdCloneElementAndCreateNode>();

		/// <summary>
		/// The device whose configuration is updated.
		/// </summary>
		private Entities.Device device = null;

		/// <summary>
		/// projectBase, device, the event args, treeModel and destinationParentNode are required.
		/// navigationObject is passed to the base and to the update command unchecked.
		/// </summary>
		public CmdUpdateDeviceConfiguration(ProjectBase projectBase, Entities.Device device, DeviceConfigurationChangedEventArgs deviceConfigurationChangeEventArgs, TreeModel treeModel, BaseNode destinationParentNode, object navigationObject)
			: base(treeModel, true, navigationObject) 
		{
			if (projectBase == null)
				throw new ArgumentNullException("projectBase");
			if (device == null)
				throw new ArgumentNullException("device");
            if (deviceConfigurationChangeEventArgs == null)
				throw new ArgumentNullException("deviceConfigurationChangeEventArgs");
			if (treeModel == null)
				throw new ArgumentNullException("treeModel");
			if (destinationParentNode == null)
				throw new ArgumentNullException("destinationParentNode");

			this.device = device;

			// Only the Configuration flag creates the property update. When that flag is not set,
			// executing this command changes nothing.
			if ((deviceConfigurationChangeEventArgs.Flags & DeviceConfigurationChangedFlags.UpdateConfiguration) != 0)
			{//configuration string changed
				cmdUpdateConfigurationString = CmdUpdateProperty.Create(projectBase, device, deviceConfigurationChangeEventArgs.propertyName, deviceConfigurationChangeEventArgs.NewValue, deviceConfigurationChangeEventArgs.OldValue, navigationObject);
			}
		}

		/// <summary>
		/// Executes all commands and saves all commands for rollback access.
		/// </summary>
		protected override void Execute()
		{
			// Each sub-command is registered for rollback right after it runs, so a sub-command
			// that throws is not registered.
			if (cmdUpdateConfigurationString != null)
			{
				cmdUpdateConfigurationString.ExecuteCommand();
				AddNewExecutedCommandForRollback(cmdUpdateConfigurationString);
			}
			foreach (CommandBase myCmd in cmdCloneDefaultMPs)
			{
				myCmd.ExecuteCommand();
				AddNewExecutedCommandForRollback(myCmd);
			}
		}

		/// <summary>
		/// Un-executes all commands and saves all commands for rollback access.
		/// </summary>
		protected override void UnExecute()
		{
			// Undo runs in the reverse order of Execute: the clones first, then the configuration
			// string.
			foreach (CommandBase myCmd in cmdCloneDefaultMPs)
			{
				myCmd.UnExecuteCommand();
				AddNewUnExecutedCommandForRollback(myCmd);
			}
			if (cmdUpdateConfigurationString != null)
			{
				cmdUpdateConfigurationString.UnExecuteCommand();
				AddNewUnExecutedCommandForRollback(cmdUpdateConfigurationString);
			}
		}

		private static ResourceText typeName = new ResourceText("CmdUpdateDeviceConfiguration");
		public override ResourceText TypeName
		{
			get
			{
				return typeName;
			}
		}

		public override string ToString()
		{
			return "Update configuration of device " + device;
		}
	}
}
