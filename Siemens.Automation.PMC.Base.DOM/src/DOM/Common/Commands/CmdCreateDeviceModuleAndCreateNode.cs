/*
 * Creates a device module beneath a device as one undoable command. It adds the module to the
 * project and creates a tree node for it under the device's node. Where the owning device has a
 * configuration, it also assigns the module to that device. The constructor builds the module by
 * cloning the library module whose driver GUID matches the supplied configuration, then swapping
 * in that configuration. Execute runs the sub-commands in order and registers each for rollback,
 * UnExecute reverses them in the opposite order, and the assignment sub-command is decided once,
 * on the first Execute, then reused on every redo.
 */
using System;
using Siemens.Automation.PMC.Base.DOM;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.Framework.Tree;
using Siemens.Automation.PMC.Base.DOM.Common;


namespace Siemens.Automation.PMC.Base.DOM.Common.Commands
{
    public class CmdCreateDeviceModuleAndCreateNode : CmdTreeModel
    {
        #region private member variables
        private static ResourceText typeName = new ResourceText("CmdCreateDeviceModuleTypeName");
        protected Device parentDevice = null;
        protected DeviceModule deviceModuleToBeCreated = null;
        protected BaseNode destinationParentNode = null;
        protected CmdAddElementToProjectBase cmdAddElement;
        protected CmdCreateNode cmdCreateNode;
        protected CmdAssignDeviceModuleToDevice cmdAssignDM = null;
        private ProjectBase projectBase = null;
        private bool isFirstExecutionCompleted = false;
        #endregion

        public CmdCreateDeviceModuleAndCreateNode(ProjectBase projectBase, Device device, Interfaces.IDeviceModuleConfig dmConfig, TreeModel treeModel, object navigationObject)
            : base(treeModel, true, navigationObject)
        {
            if (projectBase == null)
            {
                throw new ArgumentNullException("projectBase");
            }
            if (device == null)
            {
                throw new ArgumentNullException("device");
            }
            if (dmConfig == null)
            {
                throw new ArgumentNullException("dmConfig");
            }

            this.projectBase = projectBase;

            this.parentDevice = device;

            // The device must already have a node in the tree; that node becomes the parent of the
            // new module's node.
            this.destinationParentNode = treeModel.GetNodeWithDataID(parentDevice.ID);
            if (this.destinationParentNode == null)
            {
                throw new ArgumentNullException("destinationParentNode");
            }

            DeviceModule dm = GetDeviceModuleByDriverInfoGuid(dmConfig.DriverInfo.DriverInfoGuid);
            if (dm != null)
            {
                // The library entry is cloned so that the configuration swap below is made on a
                // copy rather than on the library's own object.
                dm = dm.PMCClone() as DeviceModule;
            }

            if (dm == null)
            {
                throw new ArgumentOutOfRangeException("driverInfo.DriverGuid");
            }

            // The supplied configuration must have exactly the same runtime type as the library
            // module's; for example, an instance of a subclass is rejected.
            if (dm.DeviceModuleConfig.GetType() != dmConfig.GetType())
            {
                throw new ArgumentOutOfRangeException("deviceModuleConfigType");
            }

            dm.DeviceModuleConfig = dmConfig;
            // The configuration takes the module's name, overwriting whatever name it arrived
            // with.
            dm.DeviceModuleConfig.Name = dm.Name;

            deviceModuleToBeCreated = dm;

            cmdAddElement = new CmdAddElementToProjectBase(this.projectBase, dm, navigationObject);
            cmdCreateNode = new CmdCreateNode(treeModel, destinationParentNode, dm, true, navigationObject);
        }

        private DeviceModule GetDeviceModuleByDriverInfoGuid(Guid guid)
        {
            // Linear search of the standard library: the first module with a matching driver GUID
            // wins, and null means there was no match.
            foreach (DeviceModule deviceModule in ProjectFactory.Instance(null).StandardObjectLibrary.DeviceModuleList.Values)
            {
                if (deviceModule.DriverInfo.DriverInfoGuid == guid)
                {
                    return deviceModule;
                }
            }

            return null;
        }

        #region overrides
        protected override void Execute()
        {
            cmdAddElement.ExecuteCommand();
            this.AddNewExecutedCommandForRollback(cmdAddElement);
            cmdCreateNode.ExecuteCommand();
            this.AddNewExecutedCommandForRollback(cmdCreateNode);


            // The device lookup and the creation of the assign command happen only once, so a redo
            // after UnExecute replays the same assign command instead of building a new one.
            if (!this.isFirstExecutionCompleted)
            {  
                BaseNode deviceNode = this.destinationParentNode.GetFirstAncestorOfType(typeof(Device));
                if (deviceNode != null)
                {
                    Device device = deviceNode.Data as Device;
                    if (device != null)
                    {
                        // Without a device configuration, no assign command is created, and the
                        // module is only added to the project and the tree.
                        if (device.DeviceConfig != null)
                        {
                            this.cmdAssignDM = new CmdAssignDeviceModuleToDevice(device, this.deviceModuleToBeCreated, this.NavigationObject);

                        }
                    }
                }
                this.isFirstExecutionCompleted = true;
            }

            if (this.cmdAssignDM != null)
            {
                this.cmdAssignDM.ExecuteCommand();
                this.AddNewExecutedCommandForRollback(this.cmdAssignDM);
            }
        }

        protected override void UnExecute()
        {
            // Undo runs in the reverse order of Execute: unassign, remove the node, then remove
            // the element from the project.
            if (this.cmdAssignDM != null)
            {
                this.cmdAssignDM.UnExecuteCommand();
                this.AddNewUnExecutedCommandForRollback(this.cmdAssignDM);
            }

            this.cmdCreateNode.UnExecuteCommand();
            this.AddNewUnExecutedCommandForRollback(cmdCreateNode);
            this.cmdAddElement.UnExecuteCommand();
            this.AddNewUnExecutedCommandForRollback(cmdAddElement);
        }

        public override ResourceText TypeName
        {
            get { return CmdCreateDeviceModuleAndCreateNode.typeName; }
        }
        public override string ToString()
        {
            return "'Create device module" + deviceModuleToBeCreated.ToString() + " in ProjectBase'";
        }
        #endregion
    }
}
