/*
 * Creates a device module from a standard library template matching the given configuration's
 * driver, then adds it to the project base and puts a node for it under the device's tree node.
 * Everything except the device assignment is prepared in the constructor. Execute adds the module,
 * creates its node, and on the first run decides whether to assign it to a device. Later runs
 * repeat that decision. UnExecute removes the assignment, the node and the module in that order.
 */
using System;
using Siemens.Automation.PMC.Base.DOMPure.Framework;
using Siemens.Automation.PMC.Base.DOMPure.Framework.Tree;

using Siemens.Automation.PMC.Base.DOMPure.Common.Entities;
using Siemens.Automation.PMC.Base.Util;

using Siemens.Automation.PMC.Base.InterfacesPure;

namespace Siemens.Automation.PMC.Base.DOMPure.Common.Commands
{
    /// <summary>
    /// Command which 
    /// -Creates and adds a new DeviceModule to the ProjectBase
    /// -Creates and adds the Node associated to the DeviceModule into the HardwareTree
    /// </summary>
    public class CmdCreateDeviceModuleAndCreateNode : CmdTreeModel
    {
        #region feElements

        protected DeviceModule deviceModuleToBeCreated;
        protected BaseNode destinationParentNode;
        /// <summary>
        /// Used to find the destination tree node by its ID.
        /// </summary>
        protected Device parentDevice = null;

        #endregion

        #region subCommands

        protected CmdAddElementToProjectBase cmdAddElement;
        protected CmdCreateNode cmdCreateNode;
        /// <summary>
        /// Created on the first Execute, or left null if no suitable device is found.
        /// </summary>
        protected CmdAssignDeviceModuleToDevice cmdAssignDM;

        #endregion subCommands

        #region privateFields

        // reference to the configuration manager
        private ProjectBase projectBase;
		#endregion privateFields
		/// <summary>
		/// Makes the device lookup in Execute run only once per instance.
		/// </summary>
		private bool isFirstExecutionCompleted = false;

        /// <summary>
        /// The command is always created as a master command; true is passed to both the base class
        /// and the node-creation sub-command.
        /// </summary>
        public CmdCreateDeviceModuleAndCreateNode(ProjectBase projectBase, Device device, IDeviceModuleConfig dmConfig, TreeModel treeModel, object navigationObject)
            : base(treeModel,true,navigationObject)
        {
            if(projectBase == null) throw new System.ArgumentNullException("projectBase");
            if (device == null) throw new System.ArgumentNullException("device");
            if (dmConfig == null) throw new System.ArgumentNullException("dmConfig");

            this.projectBase = projectBase;
            this.parentDevice = device;
            // If the tree has no node whose data ID matches the device's ID, construction fails
            // with an ArgumentNullException.
            this.destinationParentNode = treeModel.GetNodeWithDataID(parentDevice.ID);

            if (this.destinationParentNode == null) throw new System.ArgumentNullException("destinationParentNode");

            // The first library module whose driver GUID matches is copied, so the library
            // template itself is never changed.
            DeviceModule dm = GetDeviceModuleByDriverInfoGuid(dmConfig.DriverInfo.DriverInfoGuid);
            if (dm != null)
            {
                dm = dm.PMCClone() as DeviceModule;
            }
            if (dm == null) throw new System.ArgumentOutOfRangeException("driverInfo.DriverGuid");
            // The check uses exact runtime types, so a configuration of a derived or base class is
            // rejected even when it would be assignable.
            if (dm.DeviceModuleConfig.GetType() != dmConfig.GetType()) throw new System.ArgumentOutOfRangeException("deviceModuleConfigType");

            // The caller's configuration object replaces the template's and gets the copied
            // module's name, so the passed dmConfig is changed by construction.
            dm.DeviceModuleConfig = dmConfig;            
            dm.DeviceModuleConfig.Name = dm.Name;
            this.deviceModuleToBeCreated = dm;            
            cmdAddElement = new CmdAddElementToProjectBase(this.projectBase, dm, navigationObject);
            cmdCreateNode = new CmdCreateNode(treeModel, destinationParentNode, dm, true, navigationObject);
        }

        /// <summary>
        /// Does a linear search of the standard object library's device module list and returns the
        /// first match, or null if none matches.
        /// </summary>
        private DeviceModule GetDeviceModuleByDriverInfoGuid(Guid guid)
        {
            foreach (DeviceModule deviceModule in ProjectFactory.Instance(null).StandardObjectLibrary.DeviceModuleList.Values)
            {
                if (deviceModule.DriverInfo.DriverInfoGuid == guid)
                    return deviceModule;
            }
            return null;
        }

        protected override void Execute()
        {
            cmdAddElement.ExecuteCommand();
            AddNewExecutedCommandForRollback(cmdAddElement);
            cmdCreateNode.ExecuteCommand();
            AddNewExecutedCommandForRollback(cmdCreateNode);

            // Unlike the clone command, the search starts at the device's own tree node. The
            // assignment is created only when a Device with a non-null DeviceConfig is found.
            if (!isFirstExecutionCompleted)
            {
                BaseNode parentDeviceNode = destinationParentNode.GetFirstAncestorOfType(typeof(Device));
                if (parentDeviceNode != null)
                {
                    Device d = parentDeviceNode.Data as Device;
                    if (d != null && d.DeviceConfig != null)
                        cmdAssignDM = new CmdAssignDeviceModuleToDevice(d, this.deviceModuleToBeCreated, NavigationObject);
                }
                isFirstExecutionCompleted = true;
            }

            if (cmdAssignDM != null)
            {
                cmdAssignDM.ExecuteCommand();
                AddNewExecutedCommandForRollback(cmdAssignDM);
            }
        }

        /// <summary>
        /// Undo runs Execute's steps in reverse order, and the assignment is only undone if it was
        /// created.
        /// </summary>
        protected override void UnExecute()
        {
            if (cmdAssignDM != null)
            {
                cmdAssignDM.UnExecuteCommand();
                AddNewUnExecutedCommandForRollback(cmdAssignDM);
            }
            cmdCreateNode.UnExecuteCommand();
            AddNewUnExecutedCommandForRollback(cmdCreateNode);
            cmdAddElement.UnExecuteCommand();
            AddNewUnExecutedCommandForRollback(cmdAddElement);
        }

        public override ResourceText TypeName
        {
            get { return typeName; }
        }

        #region overridedMethods

        /// <summary>
        /// Returns a string representing the command
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return "'Create device module" + deviceModuleToBeCreated.ToString() + " in ProjectBase'";
        }

        #endregion overrridedMethods

        /// <summary>
        /// One resource text shared by every instance and returned by TypeName.
        /// </summary>
        private static ResourceText typeName = new ResourceText("CmdCreateDeviceModuleTypeName");
    }
}
