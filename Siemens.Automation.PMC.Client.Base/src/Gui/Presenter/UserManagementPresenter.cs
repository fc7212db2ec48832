/*
 * Presents the user management tree and runs its clone and delete commands against the server's
 * user management configuration. The constructor clears the inherited node reactions, clears Cut
 * again, and picks the first User node of the standard library tree as the template for new users.
 * ExecuteConextMenuNewUser clones that template into this tree's user folder through DoCommand.
 * CheckMenuAndTriggerEvent allows Copy only for users and user groups. DoCommand rejects
 * inter-process calls and logins without the admin-section right, then either only checks a
 * command or executes it.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Design;

using Siemens.Automation.PMC.Client.Base.Gui.Wrapper;
using Siemens.Automation.PMC.Client.Base.Gui.Workbench;
using Siemens.Automation.PMC.Client.Base.Gui.Common;
	
using Siemens.Automation.PMC.Base.DOM.Framework.Tree;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Enums.Tree;
using Siemens.Automation.PMC.Base.Datatypes.Enums.UserManagement;
using Siemens.Automation.PMC.Base.DOM.Common.Entities.UserManagement;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Client.Base.Gui.Presenter;

using Siemens.Automation.PMC.Base.DOM.Common.Commands.UserManagement;

using Siemens.Automation.PMC.Client.Base;
using Siemens.Automation.PMC.Client.Base.Gui;

using Siemens.Automation.PMC.Properties;

using Janus.Windows.UI.Dock;
using Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews;
namespace Siemens.Automation.PMC.Client.Base.Gui.Presenter
{
	public class UserManagementPresenter : TreePresenter
	{
        /// <summary>
        /// First User node found in the standard library tree; stays null when that tree holds no
        /// user.
        /// </summary>
        protected BaseNode newUserBaseNodeOfStdLib = null;

        public UserManagementPresenter(ProjectContainer activeProjectContainer, bool suspendTreePresenter)
            : base(activeProjectContainer, null, suspendTreePresenter)
        {
            treeViewControl.AllowDrop = true;

            treeViewControl.Name = "UserManagement";
            this.treePadView.Name += "(" + this.treeViewControl.Name + ")";

            // Clears all reactions for the true flag, then Cut for the false flag.
            this.ClearAllTreeNodeReactions(true);

            ClearTreeNodeReactions(TreePresenter.TreeNodeReactions.Cut, false);

            // init newUserBaseNodeOfStdLib
            foreach (BaseNode node in GetAllBaseNodes(activeProjectContainer.Factory.StandardObjectLibrary.UserManagementTree.Root))
            {
                // Stops at the first match, in the order GetAllBaseNodes yields the nodes.
                if (node.Data is User)
                {
                    newUserBaseNodeOfStdLib = node;
                    break;
                }
            }
        }

        public void ExecuteConextMenuNewUser()
        {
            // Guid.Empty is passed when there is no template or the template belongs to no
            // project.
            Guid guid = Guid.Empty;

            if (newUserBaseNodeOfStdLib != null && newUserBaseNodeOfStdLib.Data.Project != null)
            {
                guid = newUserBaseNodeOfStdLib.Data.Project.Guid;
            }
            
            // Clones from the standard library tree into this tree's UserFolderNode, not as a
            // check only, through the ten-argument DoCommand overload.
            DoCommand(newUserBaseNodeOfStdLib, ProjectTypeEnum.StandartLibraryProject, TreeTypeEnum.UserManagement, guid, this.treeProjectContainer.Factory.StandardObjectLibrary.UserManagementTree, false,
                (this.treeModel as UserManagementTree).UserFolderNode, this.TreeModel, TreeModelCommandEnum.Clone, false);
        }
        
        public override void CheckMenuAndTriggerEvent(bool externalContextMenu)
        {
            BaseNode node = this.GetBaseNodeOfTreeNode(this.SelectedNode);

            // only allow to copy the user or usergroup, copy of project node is prevented (not allowed)
            if (node != null)
            {
                if (node.Data is User || node.Data is UserGroup)
                {
                    this.SetTreeNodeReactions(TreeNodeReactions.Copy, false);
                }
                else
                {
                    this.ClearTreeNodeReactions(TreeNodeReactions.Copy, false);
                }
            }

            // Runs after the Copy reaction is adjusted, so the base sees the updated state.
            base.CheckMenuAndTriggerEvent(externalContextMenu);
        }

        protected override void ProjectContainer_ProjectClosed(object sender, EventArgs e)
        {
            // Drops the previous project's tree model before the base handler runs.
            this.TreeModel = null;
            base.ProjectContainer_ProjectClosed(sender, e);
        }

        protected override void ProjectContainer_ProjectCreated(object sender, EventArgs e)
		{
            this.TreeModel = null;
            base.ProjectContainer_ProjectCreated(sender, e);
        }

        #region ITreePresenter Members

        public override bool DoCommand(BaseNode baseNodeOfSource,
                ProjectTypeEnum projectTypeOfSource,
                TreeTypeEnum treeModelTypeOfSource,
                Guid projectGuidOfSource,
                TreeModel treeModelOfSource,
                bool isInterProcessCommunication,
                BaseNode baseNodeOfDestination,
                TreeModel treeModelOfDestination,
                TreeModelCommandEnum doCommand,
                bool checkOnly,
                CommandManagerImpl.CommandStateInBulkOperation state)
        {
            // Stays false for any command not handled below.
            bool ret = false;
            DialogResult dr;

            // Inter-process requests are refused before any rights check.
            if (isInterProcessCommunication)
            {
                // nothing can be don in ipc. (diff process)
                return false;
            }

            // Without the administrator admin-section right, nothing is checked or executed.
            if (!this.treeProjectContainer.ServerConnectorMng.LoginUserHasTheRight(UserRightEnum.ADMINISTRATOR_ADMIN_SECTION))
            {
                return false;
            }

            if (checkOnly)
            {
                switch (doCommand)
                {
                    case TreeModelCommandEnum.Clone:
                        // A clone is valid only when both nodes exist and the model allows adding
                        // the source under the destination.
                        if (baseNodeOfDestination == null || baseNodeOfSource == null)
                        {
                            return false;
                        }

                        // check if the source node is "allowed to add" to the destination node
                        // "allowed to add" means e.g. no duplicated user
                        if (treeModel.IsAllowedAdd(baseNodeOfDestination, baseNodeOfSource))
                        {
                            ret = true;
                        }
                        break;
                    case TreeModelCommandEnum.Move:
                        // do nothing for move operation
                        return false;
                    case TreeModelCommandEnum.Delete:

                        if (baseNodeOfSource == null)
                        {
                            return false;
                        }
                        ConfigurableElement removedObj;

                        // The check looks only at the return value. The referencing object
                        // reported in removedObj is examined only when the delete is executed.
                        if (treeModel.IsAllowedRemove(baseNodeOfSource, out removedObj))
                        {
                            ret = true;
                        }
                        break;
                }
            }
            else
            {
                // The wait cursor covers the whole execution and is reset when the using block
                // ends, also on exceptions.
                using (ShowWaitCursor autoReset = new ShowWaitCursor())
                {
                    switch (doCommand)
                    {
                        case TreeModelCommandEnum.Clone:
                            // Only User sources are cloned. Any data type other than User or
                            // UserGroup falls through with no action.
                            if (baseNodeOfSource.Data is User)
                            {
                                CmdCloneUserManagementEntityNode cmdAddNode
                                    = new CmdCloneUserManagementEntityNode(this.treeProjectContainer.ServerConnectorMng.UserManagementConfiguration, treeModel as UserManagementTree, baseNodeOfDestination, baseNodeOfSource, null);

                                // Tree view filling is suspended while the command runs;
                                // afterwards the destination node is expanded to show the result.
                                using (new SuspendFillTreeView(this))
                                {
                                    cmdAddNode.ExecuteCommand();
                                }
                                this.Expand(FindTreeNode(baseNodeOfDestination));
                            }
                            else if (baseNodeOfSource.Data is UserGroup)
                            {
                                MessageBox.Show("The function or method is not implemented yet!");
                                ret = false;
                            }
                            break;
                        case TreeModelCommandEnum.Move:
                            logger.Error("Move command failed");
                            MessageBox.Show("The function or method is not implemented yet!");
                            ret = false;
                            break;
                        case TreeModelCommandEnum.Delete:

                            bool hasChildren = baseNodeOfSource.Children.Count > 0;
                            string tempName = "";
                            // The confirmation text depends on whether the node has children.
                            dr = MessageBox.Show(hasChildren ? Properties.Resources.msgTreeModel_DeleteQuestion_Children : Properties.Resources.msgTreeModel_DeleteQuestion,
                                               Properties.Resources.msgTreeModel_DeleteQuestion_Caption,
                                               MessageBoxButtons.YesNo,
                                               MessageBoxIcon.Warning);
                            if (dr == DialogResult.Yes)
                            {
                                ConfigurableElement removedObj;

                                if (treeModel.IsAllowedRemove(baseNodeOfSource, out removedObj)) 
                                {
                                    // A non-null removedObj is the object whose references block
                                    // the delete, and the delete is then cancelled with a message.
                                    if (removedObj != null)
                                    {
                                        // Example: an empty Name with DefaultName Admins makes the
                                        // message use Admins.
                                        if (removedObj.Name == null || removedObj.Name.Length == 0)
                                        {
                                            tempName = removedObj.DefaultName;
                                        }
                                        else
                                        {
                                            tempName = removedObj.Name;
                                        }

                                        dr = MessageBox.Show(string.Format(Properties.Resources.msgNoDeleteItemHasReferences, tempName),
                                            Properties.Resources.msgTreeModel_DeleteQuestion_Caption,
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Warning);
                                        ret = false;
                                        // Each break inside these branches leaves the switch and
                                        // skips the delete block below.
                                        break;
                                    }
                                }
                                else
                                {
                                    ret = false;
                                    break;
                                }
                            }
                            else
                            {
                                ret = false;
                                break;
                            }

                            {
                                // delete SELECTED NODE (not dragged node) from TreeModel (Node is removed)
                                CmdDeleteUserManagementEntityNode cmdDeleteNode =
                                    new CmdDeleteUserManagementEntityNode(this.treeProjectContainer.ServerConnectorMng.UserManagementConfiguration, treeModel as UserManagementTree, baseNodeOfSource, null);

                                // Reached only after a Yes answer and an allowed remove that
                                // reported no referencing object. The selected node is deleted
                                // with tree filling suspended.
                                using (new SuspendFillTreeView(this))
                                {
                                    cmdDeleteNode.ExecuteCommand();
                                }
                            }
                            ret = true;
                            break;
                    }
                }
            }
            return ret;
        }
        #endregion
    }

}
