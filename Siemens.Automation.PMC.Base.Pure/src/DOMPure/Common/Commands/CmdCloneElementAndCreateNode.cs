/*
 * Clones a configurable element and inserts the copy into both the project base and a tree model
 * as one undoable command. The static Create factory picks a plain, measuring-device or
 * device-module variant from the element type and tree type. The clone and its two sub-commands
 * are built once in the constructor. Execute runs the sub-commands in order and registers each for
 * rollback, and UnExecute reverses them. The device-module variant also assigns the copied module
 * to the nearest device that has a device configuration.
 */
using System;
using Siemens.Automation.PMC.Base.DOMPure.Framework;
using Siemens.Automation.PMC.Base.DOMPure.Framework.Tree;

using Siemens.Automation.PMC.Base.DOMPure.Common.Entities;
using Siemens.Automation.PMC.Base.Util;


namespace Siemens.Automation.PMC.Base.DOMPure.Common.Commands
{
    /// <summary>
    /// Command which 
    /// -Clones the ConfigurableElement and its child nodes 
    /// -Creates and adds the resulting node in the TreeModel
    /// -Adds the clone to the ProjectBase (SystemStructureModel)
    /// </summary>
    public class CmdCloneElementAndCreateNode : CmdTreeModel
    {
        #region subEntities
        /// <summary>
        /// Specialized version of <see cref="CmdCloneElementAndCreateNode" /> for measuring devices.
        /// Do not use directly, use <see cref="CmdCloneElementAndCreateNode.Create" /> .
        /// </summary>
        protected class CmdCloneMeasuringDeviceAndCreateNode : CmdCloneElementAndCreateNode
        {
            /// <summary>
            /// Holds the typed result of the cast checked in the constructor.
            /// </summary>
            private MeasuringDevice mdToBeCloned;

            /// <summary>
            /// The base constructor has already cloned the element and built the sub-commands
            /// before the type check here runs. Create only chooses this class for a
            /// MeasuringDevice in a HardwareTree, so the check passes on that path.
            /// </summary>
            public CmdCloneMeasuringDeviceAndCreateNode(ProjectBase projectBase, TreeModel treeModel, BaseNode destinationParentNode, ConfigurableElement elementToBeCloned, bool isMasterCommand, object navigationObject)
                : base(projectBase, treeModel, destinationParentNode, elementToBeCloned, isMasterCommand, navigationObject)
            {
                this.mdToBeCloned = elementToBeCloned as MeasuringDevice;
                if (mdToBeCloned == null)
                    throw new System.ArgumentOutOfRangeException("ClonedNode doesn't contain a MeasuringDevice");
            }

            /// <summary>
            /// Only the label differs from the base class; execution and undo are inherited
            /// unchanged.
            /// </summary>
            public override string ToString()
            {
                return "'clone MeasuringDevice " + elementToBeCloned.ToString() + " and create a node under " + destinationParentNode.ToString() + "'";
            }
        }

        /// <summary>
        /// Specialized version of <see cref="CmdCloneElementAndCreateNode" /> for device modules.
        /// This assigns the module onto the free slot of a freely addable device (e.g. NCU).
        /// Do not use directly, use <see cref="CmdCloneElementAndCreateNode.Create" /> .
        /// </summary>
        protected class CmdCloneDeviceModuleAndCreateNode : CmdCloneElementAndCreateNode
        {
            /// <summary>
            /// Built on the first Execute and kept afterwards, so each redo replays the same
            /// assignment.
            /// </summary>
            CmdAssignDeviceModuleToDevice cmdAssignDM;
            private DeviceModule dmToBeCloned;

            /// <summary>
            /// As in the measuring-device variant, the base constructor runs before the
            /// DeviceModule check, so the clone already exists if this throws.
            /// </summary>
            public CmdCloneDeviceModuleAndCreateNode(ProjectBase projectBase, TreeModel treeModel, BaseNode destinationParentNode, ConfigurableElement elementToBeCloned, bool isMasterCommand, object navigationObject)
                : base(projectBase, treeModel, destinationParentNode, elementToBeCloned, isMasterCommand, navigationObject)
            {
                this.dmToBeCloned = elementToBeCloned as DeviceModule;
                if (dmToBeCloned == null)
                    throw new System.ArgumentOutOfRangeException("ClonedNode doesn't contain a DeviceModule");
            }

            /// <summary>
            /// The base Execute adds the clone to the project base and creates its tree node first,
            /// so the module exists before it is assigned to a device.
            /// </summary>
            protected override void Execute()
            {
                base.Execute();

                // The device lookup runs only once; later executions skip it and reuse whatever
                // was decided the first time, including a null assignment command.
                if (!isFirstExecutionCompleted)
                {
                    // The search starts at the destination parent node and returns the first node
                    // GetFirstAncestorOfType finds for Device.
                    BaseNode parentDeviceNode = destinationParentNode.GetFirstAncestorOfType(typeof(Device));
                    if (parentDeviceNode != null)
                    {
                        Device d = parentDeviceNode.Data as Device;
                        // If there is no such node, its data is not a Device, or the device has no
                        // DeviceConfig, cmdAssignDM stays null and the module is only added, never
                        // assigned.
                        if (d != null && d.DeviceConfig != null)
                            cmdAssignDM = new CmdAssignDeviceModuleToDevice(d, this.clonedNode.Data as DeviceModule, NavigationObject);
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
            /// Undo runs in the reverse order of Execute: the assignment is removed before the base
            /// class deletes the tree node and removes the element.
            /// </summary>
            protected override void UnExecute()
            {
                if (cmdAssignDM != null)
                {
                    cmdAssignDM.UnExecuteCommand();
                    AddNewUnExecutedCommandForRollback(cmdAssignDM);
                }
                base.UnExecute();
            }

            public override string ToString()
            {
                return "'clone DeviceModule " + elementToBeCloned.ToString() + " and create a node under " + destinationParentNode.ToString() + "'";
            }
        }
        #endregion subentities
        #region fieldElements
        /// <summary>
        /// Tree node under which the copy's node is created; the constructor rejects null.
        /// </summary>
        protected BaseNode destinationParentNode;
        /// <summary>
        /// A node wrapping the clone; the device-module variant reads the module to assign from its
        /// Data.
        /// </summary>
        protected BaseNode clonedNode;
        /// <summary>
        /// The source element; only its clone is added anywhere, and this reference is used for
        /// ToString and the public property.
        /// </summary>
        protected ConfigurableElement elementToBeCloned;

        #endregion fieldElements;

        #region subCommands
        /// <summary>
        /// Adds the clone to the project base; always executed before cmdCreateNode and undone
        /// after it.
        /// </summary>
        protected CmdAddElementToProjectBase cmdAddElement;
        protected CmdCreateNode cmdCreateNode;
        #endregion subCommands

        #region publicFields

        /// <summary>
        /// Exposes the node-creation sub-command to callers.
        /// </summary>
        public CmdCreateNode CmdCreateNode
        {
            get { return cmdCreateNode; }
        }
        public ConfigurableElement ElementToBeCloned
        {
            get { return elementToBeCloned; }
        }
        #endregion publicFields

        #region privateFields
        // reference to the configuration manager
        private ProjectBase projectBase;
        #endregion privateFields
        /// <summary>
        /// Factory that creates the appropriate specialized version of the command.
        /// </summary>
        /// <returns>The specialized command.</returns>
        public static CmdCloneElementAndCreateNode Create(ProjectBase projectBase, TreeModel treeModel, BaseNode destinationParentNode, ConfigurableElement elementToBeCloned, bool isMasterCommand, object navigationObject)
        {
            // Null is rejected here before the type tests. Both specialised variants need the tree
            // to be a HardwareTree; for example, a DeviceModule cloned into any other tree gets
            // the plain command and no device assignment.
            if (elementToBeCloned == null)
                throw new System.ArgumentNullException("elementToBeCloned");

            if (elementToBeCloned is MeasuringDevice && treeModel is HardwareTree)
                return new CmdCloneMeasuringDeviceAndCreateNode(projectBase, treeModel, destinationParentNode, elementToBeCloned, isMasterCommand, navigationObject);
            else if (elementToBeCloned is DeviceModule && treeModel is HardwareTree)
                return new CmdCloneDeviceModuleAndCreateNode(projectBase, treeModel, destinationParentNode, elementToBeCloned, isMasterCommand, navigationObject);
            else
                return new CmdCloneElementAndCreateNode(projectBase, treeModel, destinationParentNode, elementToBeCloned, isMasterCommand, navigationObject);
        }

        /// <summary>
        /// Read and set only by the device-module variant, so its device lookup happens once per
        /// command instance.
        /// </summary>
        private bool isFirstExecutionCompleted = false;

        /// <summary>
        /// Constructor
        /// </summary>
        protected CmdCloneElementAndCreateNode(ProjectBase projectBase, TreeModel treeModel, BaseNode destinationParentNode, ConfigurableElement elementToBeCloned, bool isMasterCommand, object navigationObject)
            : base(treeModel, isMasterCommand, navigationObject)
        {
            if (destinationParentNode == null)
                throw new System.ArgumentNullException("destinationParentNode");
            if (elementToBeCloned == null)
                throw new System.ArgumentNullException("elementToBeCloned");
            if (projectBase == null)
                throw new System.ArgumentNullException("projectBase");

            this.destinationParentNode = destinationParentNode;
            this.elementToBeCloned = elementToBeCloned;
            this.projectBase = projectBase;
            // The copy is made once, at construction. Every Execute and redo reuses this same
            // clone object, so cloning the element again needs a new command instance.
            ConfigurableElement clon = elementToBeCloned.PMCClone();
            clonedNode = new BaseNode(clon);
            cmdAddElement = new CmdAddElementToProjectBase(projectBase, clon, navigationObject);
            cmdCreateNode = new CmdCreateNode(treeModel, destinationParentNode, clon, isMasterCommand, navigationObject);
        }

        #region overridedMethods

        public override ResourceText TypeName
        {
            get { return typeName; }
        }

        /// <summary>
        /// The element is added to the project base before its tree node is created, and each
        /// sub-command is registered for rollback right after it runs.
        /// </summary>
        protected override void Execute()
        {
            cmdAddElement.ExecuteCommand();
            AddNewExecutedCommandForRollback(cmdAddElement);
            cmdCreateNode.ExecuteCommand();
            AddNewExecutedCommandForRollback(cmdCreateNode);
        }

        /// <summary>
        /// Reverse of Execute: the tree node is removed before the element is taken out of the
        /// project base.
        /// </summary>
        protected override void UnExecute()
        {
            cmdCreateNode.UnExecuteCommand();
            AddNewUnExecutedCommandForRollback(cmdCreateNode);
            cmdAddElement.UnExecuteCommand();
            AddNewUnExecutedCommandForRollback(cmdAddElement);
        }

        /// <summary>
        /// Returns a string representing the command
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Used as the readable description of the command.
            return "'Clone element " + elementToBeCloned.ToString()
                + " and create a node under " + destinationParentNode.ToString() + "'";
        }

        #endregion overrridedMethods

        /// <summary>
        /// One resource text shared by every instance and returned by TypeName.
        /// </summary>
        private static ResourceText typeName = new ResourceText("CmdCloneElementAndCreateNodeTypeName");

    }
}
