/*
 * Clones a device, gives the clone a new device configuration of the same type and that
 * configuration's name, and then adds the clone to a project and as a new node under a given tree
 * parent, all as one undoable command. The clone and both sub-commands are built once in the
 * constructor. Execute runs the project add before the node creation, and UnExecute undoes them in
 * reverse order. When rollback is set, each sub-command is registered for rollback right after it
 * has run or been undone.
 */
namespace Siemens.Automation.PMC.Base.DOM.Common.Commands
{
	using System;
	using Siemens.Automation.PMC.Base.DOM.Framework.Tree;
	using Siemens.Automation.PMC.Base.DOM.Common.Entities;
	using Siemens.Automation.PMC.Base.Interfaces;
	using Siemens.Automation.PMC.Base.DOM.Framework;

	using log4net;
	/// <summary>
	/// Summary description for CmdCloneDeviceAndUpdateConfig.
	/// </summary>
	public class CmdCloneDeviceAndUpdateConfig : CmdTreeModel
	{
		protected Device deviceToBeCreated = null;
		protected BaseNode destinationParentNode = null;

		protected CmdAddElementToProjectBase cmdAddElement = null;
		protected CmdCreateNode cmdCreateNode = null;

		private ProjectBase projectBase = null;
		private bool rollback = false;

		public CmdCloneDeviceAndUpdateConfig(ProjectBase projectBase,
			Device deviceToClone,
			IDeviceConfig newDeviceConfig,
			bool rollback,
			TreeModel treeModel,
			BaseNode destinationParentNode,
			object navigationObject) : base(treeModel, true, navigationObject) 
		{
			if (projectBase == null)
			{
				throw new ArgumentNullException("projectBase");
			}
			if (deviceToClone == null)
			{
				throw new ArgumentNullException("deviceToClone");
			}
			if (newDeviceConfig == null)
			{
				throw new ArgumentNullException("newDeviceConfig");
			}
			if (destinationParentNode == null)
			{
				throw new ArgumentNullException("destinationParentNode");
			}

			this.projectBase = projectBase;
			this.rollback = rollback;

			// Cloning happens here and not in Execute, so every Execute after an undo re-adds this
			// same clone instance rather than a fresh copy.
			Device cloneOfDevice = deviceToClone.PMCClone() as Device;
			if (cloneOfDevice == null)
			{
				throw new System.ApplicationException("Device could not be cloned! " + deviceToClone.ToString());
			}

			// The runtime types must be identical, so a config whose type merely derives from the
			// clone's current config type is rejected as well.
			if (cloneOfDevice.DeviceConfig.GetType() != newDeviceConfig.GetType())
			{
				throw new ArgumentOutOfRangeException("deviceConfigType");
			}

			cloneOfDevice.DeviceConfig = newDeviceConfig;
			cloneOfDevice.Name = newDeviceConfig.Name;
			this.deviceToBeCreated = cloneOfDevice;

			this.cmdAddElement = new CmdAddElementToProjectBase(projectBase, cloneOfDevice, navigationObject);		
			this.cmdCreateNode = new CmdCreateNode(treeModel, destinationParentNode, cloneOfDevice, true, navigationObject);
		}

		protected override void Execute()
		{
			// If the project add throws, the node command never runs and nothing has been
			// registered for rollback.
			this.cmdAddElement.ExecuteCommand();
			if (rollback)
			{
				this.AddNewExecutedCommandForRollback(cmdAddElement);
			}

			this.cmdCreateNode.ExecuteCommand();
			if (rollback)
			{
				this.AddNewExecutedCommandForRollback(cmdCreateNode);
			}
		}

		protected override void UnExecute()
		{
			this.cmdCreateNode.UnExecuteCommand();
			if (rollback)
			{
				this.AddNewUnExecutedCommandForRollback(cmdCreateNode);
			}

			this.cmdAddElement.UnExecuteCommand();
			if (rollback)
			{
				this.AddNewUnExecutedCommandForRollback(cmdAddElement);
			}
		}

		private static ResourceText typeName = new ResourceText("CmdCloneDeviceAndUpdateConfig");
		public override ResourceText TypeName	
		{
			get
			{
				return typeName;
			}
		}

		public override string ToString()
		{
			return "'Create device " + deviceToBeCreated.ToString() + " into ProjectBase'";
		}

	}
}
