/*
 * Deletes a user management tree node together with the entity it holds, as one undoable command
 * made of two sub-commands built in the constructor. Execute deletes the node first and then
 * removes the entity from the configuration. UnExecute restores the entity before putting the node
 * back. Each finished step is pushed for rollback, so if the second step throws, CommandBase
 * undoes the first.
 */
using System;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Framework.Tree;
using log4net;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.Common.Entities.UserManagement;

namespace Siemens.Automation.PMC.Base.DOM.Common.Commands.UserManagement
{
    public class CmdDeleteUserManagementEntityNode : CommandBase
    {
        #region private members

        //to make this command undoable
        private CmdDeleteNode cmdDeleteNode;
        private CmdRemoveUserManagementEntity cmdRemoveEntity;

        private static ResourceText typeName = new ResourceText("CmdDeleteUserManagementEntityNode");

        #endregion private members

        #region Constructors

        /// <summary>
        /// 
        /// </summary>
        /// <param name="userManagementConfiguration">user management configuration object</param>
        /// <param name="userManagementTree">"userManagementTree</param>
        /// <param name="nodeToBeDeleted">node that will be deleted</param>
        /// <param name="navigationObject">navigation object after deleting</param>
        public CmdDeleteUserManagementEntityNode(UserManagementConfiguration userManagementConfiguration, UserManagementTree userManagementTree, BaseNode nodeToBeDeleted, object navigationObject)
            : base(navigationObject)
        {
            if (userManagementConfiguration == null)
            {
                throw new ArgumentNullException("userManagementConfiguration");
            }
            if (nodeToBeDeleted == null)
            {
                throw new ArgumentNullException("nodeToBeDeleted");
            }
            // Data is checked because it is the entity handed to the removal sub-command created
            // below.
            if (nodeToBeDeleted.Data == null)
            {
                throw new ArgumentNullException("nodeToBeDeleted.Data");
            }
            // The node's parent is captured at construction, so undo reinserts the node under the
            // parent it had when this command was built.
            cmdDeleteNode = new CmdDeleteNode(userManagementTree, nodeToBeDeleted, nodeToBeDeleted.Parent, true, navigationObject);
            cmdRemoveEntity = CmdRemoveUserManagementEntity.Create(userManagementConfiguration, nodeToBeDeleted.Data, navigationObject);
        }

        #endregion Constructors

        /// <summary>
        /// OBJECT METHOD: Set Object Name
        /// </summary>
        public override ResourceText TypeName
        {
            get { return typeName; }
        }

        protected override void Execute()
        {
            cmdDeleteNode.ExecuteCommand();
            this.AddNewExecutedCommandForRollback(cmdDeleteNode);

            cmdRemoveEntity.ExecuteCommand();
            this.AddNewExecutedCommandForRollback(cmdRemoveEntity);
        }

        protected override void UnExecute()
        {
            // Restoring the entity first means the node is reinserted only once the entity it
            // carries is back in the configuration.
            cmdRemoveEntity.UnExecuteCommand();
            this.AddNewUnExecutedCommandForRollback(cmdRemoveEntity);

            cmdDeleteNode.UnExecuteCommand();
            this.AddNewUnExecutedCommandForRollback(cmdDeleteNode);
        }

        public override string ToString()
        {
            // The text is built from the sub-commands. CommandBase writes it into its debug and
            // error log messages.
            return "'remove UserManegementEntity " + cmdRemoveEntity.EntityToBeRemoved.ToString() + " and delete the node " + cmdDeleteNode.NodeToBeDeleted.ToString() + "'";
        }
    }
}
