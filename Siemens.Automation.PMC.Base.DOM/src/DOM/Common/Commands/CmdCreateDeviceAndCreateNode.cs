#region Using Directives

using System;
using Siemens.Automation.PMC.Base.DOM.Framework.Tree;
using Siemens.Automation.PMC.Base.DOM.CostCenters;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.Interfaces;
using Siemens.Automation.PMC.Base.Datatypes.Drivers;
using Siemens.Automation.PMC.Base.DOM.Common.Commands;

#endregion // Using Directives

namespace Siemens.Automation.PMC.Base.DOM.Common.Commands
{
    /// <summary>
    /// This class gets a config element and creates a "empty" device with the deviceconfig element. This elementconfig has to be of 
    /// the same type as the device config 
    /// </summary>
    public class CmdCreateDeviceAndCreateNode : CmdTreeModel
    {
        /// <summary>
        /// Set once in the constructor to a clone of the library template; ToString reads it.
        /// </summary>
        protected Device deviceToBeCreated;
     

        /// <summary>
        /// The protected variable "destinationParentNode".
        /// </summary>
        protected BaseNode destinationParentNode;
 

        /// <summary>
        /// The protected variable "CmdAddElement".
        /// </summary>
        protected CmdAddElementToProjectBase cmdAddElement;

        /// <summary>
        /// The protected variable "CmdCreateNode".
        /// </summary>
        protected CmdCreateNode cmdCreateNode;

        /// <summary>
        /// The protected variable "ProjectBase".
        /// </summary>
        private ProjectBase projectBase;                   

        /// <summary>
        /// Initializes a new instance of the "CmdCreateDeviceAndCreateNode" class.
        /// </summary>
        /// <param name="projectBase">The project base
        /// </param>
        /// <param name="deviceConfig">The device config.
        /// </param>
        /// <param name="driverInfo">The driver info.
        /// </param>
        /// <param name="treeModel">The tree model.
        /// </param>
        /// <param name="destinationParentNode">The destination parent node.
        /// </param>
        /// <param name="navigationObject">The navigation element.
        /// </param>
        public CmdCreateDeviceAndCreateNode(ProjectBase projectBase, IDeviceConfig deviceConfig, DriverInfo driverInfo, TreeModel  treeModel, BaseNode destinationParentNode, object navigationObject)
            : base(treeModel, true, navigationObject)
        {
            // All inputs are checked before a library lookup or a clone is made.
            if (projectBase == null)
                throw new ArgumentNullException("projectBase");

            if (deviceConfig == null)
                throw new ArgumentNullException("deviceConfig");

            // The cast to object tests for a real null reference, even if DriverInfo defines its
            // own == operator.
            if ((object)driverInfo == null)
                throw new ArgumentNullException("driverInfo");

            if (destinationParentNode == null)
                throw new ArgumentNullException("destinationParentNode");

          

            // The tree model is not checked here; it is passed on to the base constructor as
            // given.
            this.projectBase = projectBase;
            // create a device
            // get device type from the guid out the deviceConfig
            Device device = GetDeviceByDriverInfoGuid(driverInfo.DriverInfoGuid);
            if (device != null)
            {
                // The template from the standard library is cloned, so setting its config and name
                // below changes only the copy and never the shared library device.
                device = device.PMCClone() as Device;
            }
            // Thrown when no library device has this driver GUID, or when the clone does not yield
            // a Device.
            if (device == null)            
                throw new ArgumentOutOfRangeException("driverInfo.DriverGuid");
            
            // check if the deviceconfig types are the same
            if (device.DeviceConfig.GetType() != deviceConfig.GetType())
                throw new ArgumentOutOfRangeException("deviceConfigType");

            // The given config object itself is placed in the device, not a copy.
            device.DeviceConfig = deviceConfig;

            // The config takes the device's name, so the config name always matches the device
            // name it came from.
            device.DeviceConfig.Name = device.Name;

            this.deviceToBeCreated = device;

            // add the device into the projectBAse
            cmdAddElement = new CmdAddElementToProjectBase(projectBase, device, navigationObject);

            // create Node to be created in the tree
            cmdCreateNode = new CmdCreateNode(treeModel, destinationParentNode, device, true, navigationObject);

        }


        /// <summary>
        /// This method returns the device from the device config list with the right guid
        /// </summary>
        /// <param name="guid">The guid</param>
        /// <returns>the device</returns>
        private Device GetDeviceByDriverInfoGuid(Guid guid)
        {
            // Returns the first library device whose driver GUID matches, in dictionary order;
            // null when none matches.
            foreach( Device device in ProjectFactory.Instance().StandardObjectLibrary.DeviceList.Values)
            {
                if( device.DriverInfo.DriverInfoGuid == guid)                
                    return device;                
            }
            return null;
        }


        /// <summary>
            /// This method will add this command instance to the rollback stack when it is done.
            /// It only calls the CreateDevice commmand.
            /// </summary>
            protected override void Execute()
            {                
                // The device enters the project base before its node is created, so the node's
                // data already belongs to the project.
                cmdAddElement.ExecuteCommand();
                AddNewExecutedCommandForRollback(cmdAddElement);

                // createNode command
                cmdCreateNode.ExecuteCommand();
                AddNewExecutedCommandForRollback(cmdCreateNode);
            }

            /// <summary>
            /// This method will add this command instance to the rollback stack when it is done.
            /// Every derived class should implement own unexecute and add their own commands and 
            /// call the base method to do the updating of the elements when all derived classes 
            /// have added their.
            /// </summary>
            protected override void UnExecute()
            {     

                // Reverse order of Execute: the node is removed before the device leaves the
                // project base.
                cmdCreateNode.UnExecuteCommand();
                AddNewUnExecutedCommandForRollback(cmdCreateNode);

                cmdAddElement.UnExecuteCommand();
                AddNewUnExecutedCommandForRollback(cmdAddElement);
            }

        #region Overriden properties
        /// <summary>
        /// Gets the type name of the new instance
        /// </summary>
        public override ResourceText TypeName
        {
            get { return typeName; }
        }
        #endregion // OverriddenProperties



        /// <summary>
        /// This method returns the name for the link and the node that will be created by this instance.
        /// </summary>
        /// <returns>A string with the name of the new element.</returns>
        public override string ToString()
        {
            // Used as the command's display text; reads the device that the constructor always
            // sets.
            return "\'Create device " + deviceToBeCreated.ToString() + " into ProjectBase\'";
        }

        #region private class attributes

        private static ResourceText typeName = new ResourceText("CmdCreateDeviceTypeName");

        #endregion // Private class attributes

    }
}
