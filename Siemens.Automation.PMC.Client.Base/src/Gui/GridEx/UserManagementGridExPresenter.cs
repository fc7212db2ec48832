/*
 * Shows users and user groups from a project tree as rows of one grid table and turns cell edits
 * into commands. The constructor creates the view, wires its edit-permission check and the project
 * container events, and hands the view to the base presenter. Populating walks a node and its
 * descendants depth first; each User or UserGroup node becomes a row with boolean columns for user
 * group membership or user rights, and the filled GridExTable becomes the view's table. A cell
 * update picks a user-management command when the edited property carries an EnumAttribute,
 * otherwise a generic update command, and executeCommand runs it and reports failures through
 * ExceptionService.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Reflection;
using System.Data;

using Siemens.Automation.PMC.Base.DOM;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.Framework.Tree;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Enums.UserManagement;

using Siemens.Automation.PMC.Client.Base.Gui;
using Siemens.Automation.PMC.Client.Base.Gui.Workbench;
using Siemens.Automation.PMC.Client.Base.Gui.GridEx;
using Siemens.Automation.PMC.Base.Datatypes.Exceptions;
using Siemens.Automation.PMC.Base.DOM.Common.Commands.UserManagement;
using Siemens.Automation.PMC.Base.DOM.Common.Entities.UserManagement;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews;
using Siemens.Automation.PMC.Base.Datatypes;

namespace Siemens.Automation.PMC.Client.Base.Gui.GridEx
{
    class UserManagementGridExPresenter : GridExPresenter
    {
        #region fields

        /// <summary>
        /// Created in the constructor and also assigned to the base GridExView, so both names refer
        /// to the same view instance.
        /// </summary>
        private UserManagementGridEXView userManagementGridExView = null;        
       public UserManagementGridEXView UserManagementGridView
        {
           get { return userManagementGridExView; }
       }
        public IDGenerator idGenerator = new IDGenerator();
        #endregion

        #region c'tor
        /// <summary>
        /// Constructor for UserManagementGridExPresenter
        /// </summary>
        /// <param name="activeProjectContainer">the projectContainer to which the view belongs</param>
        public UserManagementGridExPresenter(ProjectContainer activeProjectContainer) : base(activeProjectContainer, null)
        {
            // Stored here because the event subscriptions below and the edit and update handlers
            // all reach the project through this field.
            gridExProjectContainer = activeProjectContainer;

            userManagementGridExView = new UserManagementGridEXView();            
            // The handler's bool result answers whether the cell may be edited.
            userManagementGridExView.EditingCell += new UserManagementGridEXView.EditingCelldHandler(userManagementGridExView_EditingCell);
            // register to project container events
            gridExProjectContainer.ProjectCreated += new ProjectCreatedHandler(ProjectContainer_ProjectCreated);
            gridExProjectContainer.ProjectSaved += new ProjectSaveHandler(ProjectContainer_ProjectSaved);
            gridExProjectContainer.ProjectClosed += new ProjectCloseHandler(ProjectContainer_ProjectClosed);
            // Lets base-class code and PopulateTables, which set TableToShow on GridExView, work
            // on this view.
            this.GridExView = userManagementGridExView;
        }

        /// <summary>
        /// Editing is allowed by default and is denied only when a logged-in user exists and holds
        /// DisableUserManagement; with no logged-in user (null) cells stay editable.
        /// </summary>
        private bool userManagementGridExView_EditingCell(object sender, EventArgs e)
        {
           bool editable = true;
           User loggedInUser = this.gridExProjectContainer.ServerConnectorMng.OnlineServer.ServerConnector.Session.LoggedInUser;
           if (loggedInUser != null)
           {
              if (loggedInUser.HasTheRight(UserRightEnum.DisableUserManagement))
                 editable = false;
              else
                 editable = true;
           }
           return editable;
        }
        #endregion
        /// <summary>
        /// Builds one row, not yet added to the table, for a UserGroup node: identity columns, then
        /// every UserRightEnum name column set to false, then true for each right the group holds.
        /// For a group holding rights A and B, only the A and B columns end up true. A name without
        /// a matching column is logged and skipped, so the row is still returned.
        /// </summary>
        DataRow PopulateSingleUserGroupManagementRow(BaseNode gridExNode)
        {
            UserGroup userGroup = gridExNode.Data as UserGroup;

            DataRow dataRow = null;
               dataRow = GridExTable.NewRow();

               dataRow["Object"] = userGroup.DefaultName;
               dataRow["Guid"] = userGroup.ID;
               dataRow["ID"] = userGroup.ID;
               dataRow["Name"] = userGroup.Name;
               dataRow["Description"] = userGroup.Description;
               // Resetting every right first makes rights the group lacks show false rather than
               // an empty cell.
               foreach (string userRightName in Enum.GetNames(typeof(UserRightEnum)))
               {
                  try
                  {
                     dataRow[userRightName] = false;
                  }
                  catch (Exception ex)
                  {
                     logger.Error("UserManagementGridExView doesn't have a column <" + userRightName + ">", ex);
                  }
               }

               // Rights are keyed by int ID, but the column is chosen by the right's Name, not by
               // the key.
               foreach (int userRightID in userGroup.Rights.Keys)
               {
                  try
                  {
                     dataRow[userGroup.Rights[userRightID].Name] = true;
                  }
                  catch (Exception ex)
                  {
                     logger.Error("UserManagementGridExView doesn't have a column <" + userGroup.Rights[userRightID].Name + ">", ex);
                  }
               }
               // Stores the entity itself alongside the displayed values, for both users and
               // groups.
               dataRow["TheObject"] = userGroup;
            return dataRow;
        }
        /// <summary>
        /// Builds one row for a User node: identity columns including Password, then a false column
        /// per UserGroupEnum name, then true for each group the user belongs to.
        /// </summary>
        DataRow PopulateSingleUserManagementRow(BaseNode gridExNode)
        {

            User user = gridExNode.Data as User;

            IDictionary<int, UserGroup> userGroups = user.MemberOf;

            DataRow dataRow = null;
               dataRow = GridExTable.NewRow();

               dataRow["Object"] = user.DefaultName;
               dataRow["Guid"] = user.ID;
               dataRow["ID"] = user.ID;
               dataRow["Password"] = user.Password;
               dataRow["Name"] = user.Name;
               dataRow["RealName"] = user.RealName;
               dataRow["Description"] = user.Description;

               dataRow["TheObject"] = user;

                foreach (string userGroup in Enum.GetNames(typeof(UserGroupEnum)))
                {
                    try
                    {
                        dataRow[userGroup] = false;
                    }
                    catch (Exception ex)
                    {
                        logger.Error("UserManagementGridExView doesn't have a column <" + userGroup + ">", ex);
                    }
                }

               // Keys of MemberOf are checked again with IsMemberOf, and the switch maps only the
               // six listed UserGroupEnum IDs to fixed column names; a group with any other ID
               // marks nothing. A user in the Administrator and Operator groups gets those two
               // columns true and the other four false.
               foreach (int userGroupID in userGroups.Keys)
               {
                   if (user.IsMemberOf(userGroupID))
                   {
                       UserGroup ug = user.MemberOf[userGroupID];
                       switch (ug.ID)
                       {
                           case (int)UserGroupEnum.Administrator:
                               {
                                   dataRow["Administrator"] = true;
                                   break;
                               }
                           case (int)UserGroupEnum.Technologist:
                               {

                                   dataRow["Technologist"] = true;
                                   break;
                               }
                           case (int)UserGroupEnum.Operator:
                               {

                                   dataRow["Operator"] = true;
                                   break;
                               }
                           case (int)UserGroupEnum.Observer:
                               {

                                   dataRow["Observer"] = true;
                                   break;
                               }
                           case (int)UserGroupEnum.DataSupplier:
                               {

                                   dataRow["DataSupplier"] = true;
                                   break;
                               }
                           case (int)UserGroupEnum.Commissioner:
                               {

                                   dataRow["Commissioner"] = true;
                                   break;
                               }
                       }
                   }
               }
            return dataRow;
        }
        /// <summary>
        /// At most one row is built: User and UserGroup are handled separately, and a node holding
        /// anything else adds no row, though the caller still visits its children.
        /// </summary>
        void PopulateUserManagementRows(BaseNode gridExNode)
        {
            DataRow dataRow = null;
            if (gridExNode.Data is User)
            {
                dataRow = PopulateSingleUserManagementRow(gridExNode);
            }
            if (gridExNode.Data is UserGroup)
            {
                dataRow = PopulateSingleUserGroupManagementRow(gridExNode);
            }
            if (dataRow != null)
                GridExTable.Rows.Add(dataRow);
        }
        /// <summary>
        /// Appends the node's own row first, then rows for all its descendants, and returns the
        /// shared GridExTable that received them.
        /// </summary>
        DataTable PopulateUserManagementTables(BaseNode selectedNode)
        {
                PopulateUserManagementRows(selectedNode);
                addUserManagementRow(selectedNode.Children, selectedNode);

            return GridExTable;
        }
        /// <summary>
        /// Preorder recursion over parent.Children: each child's row is added before the rows of
        /// that child's own children, so grid order follows tree order.
        /// </summary>
        void addUserManagementRow(IList<BaseNode> children, BaseNode parent)
        {
            foreach (BaseNode child in parent.Children)
            {
                PopulateUserManagementRows(child);
                addUserManagementRow(child.Children, child);
            }
        }
        #region override Gui.GridExPresenter
        /// <summary>
        /// Fills the table from the tree's root, covering the whole user management tree.
        /// </summary>
        protected override DataTable PopulateTables()
        {
            GridExView.TableToShow = PopulateUserManagementTables(this.TreeModel.Root);
            return GridExTable;
        }

        /// <summary>
        /// Same as the parameterless overload but limited to the subtree under the given node.
        /// </summary>
        protected override DataTable PopulateTables(BaseNode node)
        {
            GridExView.TableToShow = PopulateUserManagementTables(node);
            return GridExTable;
        }

        /// <summary>
        /// The base class handles the selection first; the grid is then refreshed from the BaseNode
        /// stored in the selected tree node's Tag.
        /// </summary>
        public override void SelectionChanged(object sender, TreeViewEventArgs e)
        {
            base.SelectionChanged(sender, e);
            PopulateTablesUpdate(e.Node.Tag as BaseNode);
        }
        #endregion override Gui.GridExPresenter

        #region event handler
      protected override void ProjectContainer_ProjectClosed(object sender, EventArgs e)
      {
         // After a project closes, the view shows its empty table so no rows from the closed
         // project stay visible.
         userManagementGridExView.TableToShow = userManagementGridExView.GetEmptyTable;
      }

      /// <summary>
      /// Looks up the PropertySpec for the entity's type and propKey; if any attribute is an
      /// EnumAttribute (the last one found is kept), the user-management command factory is used.
      /// Returns false when no command is produced, otherwise the result of executeCommand.
      /// </summary>
      protected override bool gridExView_UpdateCell(object sender, object previousValue, object newValue, object guid, object entity, string propKey)
      {
         bool isUpdated = false;
         EnumAttribute enumAttribute = null;
         CommandBase updateCommand = null;
         Type type = entity.GetType();
         PropertySpec propertySpec = PropertyDictionary.getPropertySpec(type, propKey);
         if (propertySpec != null && propertySpec.Attributes != null)
         {
            foreach (Attribute attribute in propertySpec.Attributes)
            {
               if (attribute is EnumAttribute)
                  enumAttribute = (EnumAttribute)attribute;
            }
         }
         if (enumAttribute != null)
            updateCommand = CommandFactory.getCommandForUserManagement(this.gridExProjectContainer, (ConfigurableElement)entity,
                propKey, newValue, previousValue);
         else
         {
             // A cleared cell arrives as DBNull; both values are turned into empty strings before
             // the generic update command is built.
             if (newValue is DBNull) { newValue = ""; }
             if (previousValue is DBNull) { previousValue = ""; }
             updateCommand = CommandFactory.getUpdateCommand(gridExProjectContainer.Project, entity as ConfigurableElement, propKey, newValue, previousValue);
         }


         if (updateCommand != null)
            isUpdated = executeCommand(updateCommand, newValue);
         return isUpdated;
      }

      /// <summary>
      /// Membership and right-assignment commands run directly through their own ExecuteCommand;
      /// all other commands go through the project's CommandManager. Returns true unless a
      /// TargetInvocationException is caught; other exception types propagate to the caller.
      /// </summary>
      bool executeCommand(CommandBase updateCommand, object newValue)
      {
         bool isUpdated = true;
         if (updateCommand != null)
         {
            try
            {
                if (updateCommand is CmdAddUserToUserGroup
                || updateCommand is CmdAssignUserRightToUserGroup
                    || updateCommand is CmdUnAssignUserRightFromUserGroup
                    || updateCommand is CmdAddUserToUserGroup
                    || updateCommand is CmdRemoveUserFromUserGroup)
                   updateCommand.ExecuteCommand();
               else
                   (gridExProjectContainer.Project as ProjectBase).CommandManager.ExecuteCommand(updateCommand);
 
            }
            catch (TargetInvocationException ie)
            {
               isUpdated = false;
               // A name clash is logged through HandleException and shown with a message formatted
               // with the rejected new value.
               if (ie.InnerException is EntityNameException)
               {
                  string message = Siemens.Automation.PMC.Properties.Resources.expDuplicateObjectName;
                  string exceptionString = String.Format(message, newValue);
                  ExceptionService.HandleException(ie.InnerException);
                  ExceptionService.Show(exceptionString);
                  isUpdated = false;
               }
               else if (ie.InnerException is ArgumentException)
               {
                  // An ArgumentException is shown as a fixed invalid-property message, formatted
                  // without arguments, and is not passed to HandleException.
                  string message = Siemens.Automation.PMC.Properties.Resources.expPropertyIsNotValid;
                  string exceptionString = String.Format(message);

                  ExceptionService.Show(exceptionString);
                  isUpdated = false;
               }
               else
               {
                  // Any other failure shows the inner exception, falling back to the wrapper
                  // itself when there is none.
                  ExceptionService.Show(ie.InnerException ?? ie);
               }
            }
         }
         return isUpdated;
      }
        #endregion event handler
    }
}
