/*
 * Creates a copy of an existing device that carries a different device configuration, adds the
 * copy to the project and puts a tree node for it under a given parent, all as one undoable
 * command. The constructor does the cloning and the config swap up front and prepares two
 * subcommands. Execute adds the element to the project before creating its node, and UnExecute
 * reverses that order. The rollback flag decides whether the subcommands are also recorded for
 * rollback.
 */
using System;
using Siemens.Automation.PMC.Base.DOMPure.Framework;
using Siemens.Automation.PMC.Base.DOMPure.Common.Entities;
using Siemens.Automation.PMC.Base.DOMPure.Framework.Tree;
using Siemens.Automation.PMC.Base.InterfacesPure;

namespace Siemens.Automation.PMC.Base.DOMPure.Common.Commands
{
    public class CmdCloneDeviceAndUpdateConfig : CmdTreeModel
    {
        private static ResourceText typeName = new ResourceText("CmdCloneDeviceAndUpdateConfig");

        protected Device deviceToBeCreated = null;
        protected BaseNode destinationParentNode;
        protected CmdAddElementToProjectBase cmdAddElement;
        protected CmdCreateNode cmdCreateNode;
        private ProjectBase projectBase;
        private bool rollback;

        public CmdCloneDeviceAndUpdateConfig(ProjectBase projectBase,
                                                                            Device deviceToClone,                                                                            
                                                                            IDeviceConfig newDeviceConfig,
                                                                            bool rollback,
                                                                            TreeModel treeModel,
                                                                            BaseNode destinationParentNode,
                                                                            object navigationObject)
            : base(treeModel, true, navigationObject)
        {
            if (projectBase == null) throw new ArgumentNullException("projectBase");
            if (deviceToClone == null) throw new ArgumentNullException("deviceToClone");
            if (newDeviceConfig == null) throw new ArgumentNullException("newDeviceConfig");
            if (destinationParentNode == null) throw new ArgumentNullException("destinationParentNode");

            this.projectBase = projectBase;
            this.rollback = rollback;

            // The clone is made once, at construction, so the same device object is added and
            // removed on every execute and undo cycle. A clone that is not a Device aborts
            // construction.
            Device deviceToBeCreated = deviceToClone.PMCClone () as Device;
            if (deviceToBeCreated == null) throw new ApplicationException("Device could not be cloned! " + deviceToClone.ToString());
            // The new config must have exactly the same runtime type as the clone's current one.
            // Replacing a config with another instance of the same class works, while a config of
            // a derived or sibling class throws ArgumentOutOfRangeException.
            if (deviceToBeCreated.DeviceConfig.GetType() != newDeviceConfig.GetType()) throw new ArgumentOutOfRangeException("deviceConfigType");
            deviceToBeCreated.DeviceConfig = newDeviceConfig;
            // The copy is renamed after the new config, so it keeps the source device's name only
            // if the config has that same name.
            deviceToBeCreated.Name = newDeviceConfig.Name;
            this.deviceToBeCreated = deviceToBeCreated;

            this.cmdAddElement = new CmdAddElementToProjectBase(projectBase,
                                                                deviceToBeCreated,
                                                                navigationObject);

            this.cmdCreateNode = new CmdCreateNode(treeModel,
                                                   destinationParentNode,
                                                   deviceToBeCreated,
                                                   true,
                                                   navigationObject);
        }

        protected override void Execute()
        {
            cmdAddElement.ExecuteCommand();
            // Each subcommand is recorded only after it has run. If creating the node throws, only
            // the add step has been recorded when rollback is on.
            if (rollback) AddNewExecutedCommandForRollback(this.cmdAddElement);

            cmdCreateNode.ExecuteCommand();
            if (rollback) AddNewExecutedCommandForRollback(this.cmdCreateNode);
        }

        protected override void UnExecute()
        {
            // Undo mirrors Execute in reverse: the node is removed before the element leaves the
            // project.
            this.cmdCreateNode.UnExecuteCommand();
            if (rollback) AddNewUnExecutedCommandForRollback(this.cmdCreateNode);

            this.cmdAddElement.UnExecuteCommand();
            if (rollback) AddNewUnExecutedCommandForRollback(this.cmdAddElement);
        }


        public override ResourceText TypeName
        {
            get { return typeName; }
        }

        /// <summary>
        /// Returns string representation for debugging and logging
        /// </summary>
        /// <returns>String representation of command</returns>
        public override string ToString()
        {
            return "\'Create device " + deviceToBeCreated.ToString() + " into ProjectBase'";
        }
    }
}
