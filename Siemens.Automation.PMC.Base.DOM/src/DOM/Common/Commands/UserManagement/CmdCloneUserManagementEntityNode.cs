/*
 * Clones the User held by a tree node and adds the copy to both the user management configuration
 * and the tree, as one command that can be undone. The constructor checks its inputs, makes the
 * clone and builds two subcommands around that same cloned object. Execute runs them in a fixed
 * order, adding the entity and then creating its node, and UnExecute undoes them in the reverse
 * order. Each subcommand is registered with the base class for rollback right after it runs.
 */
using System;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.Framework.Tree;
using Siemens.Automation.PMC.Base.DOM.Common.Entities.UserManagement;
namespace Siemens.Automation.PMC.Base.DOM.Common.Commands.UserManagement
{
    public class CmdCloneUserManagementEntityNode : CommandBase
    {
        #region private members

        CmdCreateNode cmdCreateNode;
        CmdAddUserManagementEntity cmdAddEntity;
        static private ResourceText typeName = new ResourceText("CmdCloneUserManagementEntityNode");

        #endregion

        #region constructor

        public CmdCloneUserManagementEntityNode(UserManagementConfiguration userManagementConfig,
                                UserManagementTree userManagementTree,
                                BaseNode destinationParentNode, BaseNode nodeToBeCloned, object navigationObject)
            : base(navigationObject)
        {
            if (userManagementConfig == null) { throw new ArgumentNullException("userManagementConfig"); }
            if (userManagementTree == null) { throw new ArgumentNullException("treeModel"); }
            if (destinationParentNode == null) { throw new ArgumentNullException("destinationParentNode"); }
            if (nodeToBeCloned == null) { throw new ArgumentNullException("nodeToBeCloned"); }
            if (nodeToBeCloned.Data == null) { throw new ArgumentNullException("nodeToBeCloned.Data"); }

            ConfigurableElement entityToBeAdded = null;

            // Only User data can be cloned. Any other entity type throws
            // ArgumentOutOfRangeException before any subcommand is built.
            if (nodeToBeCloned.Data is User)
            {
                // PMCClone gives a new instance. That one instance is passed to both subcommands,
                // so the configuration entry and the new tree node refer to the same object.
                entityToBeAdded = nodeToBeCloned.Data.PMCClone();
            }
            else
            {
                throw new ArgumentOutOfRangeException("nodeToBeCloned.Data");
            }

            cmdAddEntity = CmdAddUserManagementEntity.Create(userManagementConfig, entityToBeAdded, navigationObject);
            cmdCreateNode = new CmdCreateNode(userManagementTree, destinationParentNode, entityToBeAdded, true, navigationObject);
        }
        #endregion

        #region public properties
        public override ResourceText TypeName
        {
            get { return typeName; }
        }
        #endregion

        #region public methods

        /// <summary>
        /// The entity is added to the configuration before a node is created for it. Each
        /// subcommand is registered for rollback only after it has run, so the rollback list holds
        /// just the steps that were carried out.
        /// </summary>
        protected override void Execute()
        {
            cmdAddEntity.ExecuteCommand();
            AddNewExecutedCommandForRollback(cmdAddEntity);
            cmdCreateNode.ExecuteCommand();
            AddNewExecutedCommandForRollback(cmdCreateNode);
        }

        /// <summary>
        /// Works in the reverse order of Execute: the tree node goes first, and then the entity is
        /// removed from the configuration it was added to.
        /// </summary>
        protected override void UnExecute()
        {
            cmdCreateNode.UnExecuteCommand();
            AddNewUnExecutedCommandForRollback(cmdCreateNode);
            cmdAddEntity.UnExecuteCommand();
            AddNewUnExecutedCommandForRollback(cmdAddEntity);
        }

        public override string ToString()
        {
            return "'clone UserManagementEntity " + cmdAddEntity.EntityToBeAdded.ToString() + " and create a node under " + cmdCreateNode.DestinationParentNode.ToString() + "'";
        }
        #endregion


    }
}
