/*
 * Runs an administration panel with two navigation buttons, one for user management and one for
 * archive management. Each button is backed by a tree presenter from the project's presenter
 * factory. The constructor fills the button dictionaries, pushes their state to the view, selects
 * the first button and registers handlers last. SetView attaches a tree model from the server
 * connector when an online server is connected, and otherwise shows an info label in place of the
 * tree. CheckMenuCommands enables menu commands for the selected button, and view_CommandClick
 * dispatches them; the commands that change archives reload the archive configuration afterwards.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews;
using Siemens.Automation.PMC.Base.DOM.Framework.Tree;
using Siemens.Automation.PMC.Client.Base.Gui.Workbench.Dialogs;
using Janus.Windows.UI.CommandBars;

using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Base.Datatypes.Enums.UserManagement;

namespace Siemens.Automation.PMC.Client.Base.Gui.Presenter 
{
   /// <summary>
   /// Panel presenter that maps the two button keys to tree presenters and owns the menu commands
   /// of the admin view.
   /// </summary>
   internal class AdminPanelPresenter:BasePanelPresenter
   {
      #region Constants

      /// <summary>
      /// Button keys serve as keys of presenterDict, visibleButtonDict and enabledButtonDict, as
      /// command keys in view_CommandClick and as the names passed to SetView and SetMenu.
      /// </summary>
      public const string ButtonUsers = "cmdUsers";
      public const string ButtonArchives = "cmdArchives";
      
      /// <summary>
      /// Menu command keys, passed to ViewEnableUICommands and matched against the key of the
      /// clicked command.
      /// </summary>
      public const string MenuCmdNewUser = "cmdNewUser";
      public const string MenuCmdSaveUserManagement = "cmdSaveUserManagement";
      public const string MenuCmdSaveArchiveManagement = "cmdSaveArchiveManagement";
      public const string MenuCmdEmptyArchiveDatabase = "cmdEmptyArchiveDatabase";
      public const string MenuCmdImportArchive = "cmdImportArchive";
		
      #endregion

      #region Fields

      /// <summary>
      /// Also stored in base.view, so the base class works on the same control.
      /// </summary>
      protected AdminView adminView;
      /// <summary>
      /// Placeholder that fills the panel in place of a tree when no tree view can be shown.
      /// </summary>
      protected System.Windows.Forms.Label label;
      /// <summary>
      /// True while the label is added to the view; SetView uses it to remove the label once before
      /// choosing a new view.
      /// </summary>
      protected bool textBoxEnabled;

      #endregion

      #region Events

      /// <summary>
      /// Raised from treeView_AfterSelect, depending on which button is selected.
      /// </summary>
      public event TreeViewEventHandler SelectionChangedUserManagement;
      public event TreeViewEventHandler SelectionChangedArchiveManagement;

      #endregion

      #region Construction

      public AdminPanelPresenter(ProjectContainer activeProjectContainer) : base(activeProjectContainer)
      {
         this.label = new Label();
         this.label.Dock = DockStyle.Fill;
         this.label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
         this.adminView = new AdminView();
         base.view = adminView;
         this.adminView.Dock = DockStyle.Fill;

         #region NavigationBar
         // The "as" cast gives null if the factory returns another type; SetView treats a null
         // presenter as having no tree.
         this.presenterDict.Add(ButtonUsers, activeProjectContainer.PresenterFactory.getPresenter(PresenterFactory.PresenterType.UserManagement) as TreePresenter);
         this.presenterDict.Add(ButtonArchives, activeProjectContainer.PresenterFactory.getPresenter(PresenterFactory.PresenterType.Archive) as TreePresenter);

         this.visibleButtonDict.Add(ButtonUsers, true);
         this.visibleButtonDict.Add(ButtonArchives, true);

         this.enabledButtonDict.Add(ButtonUsers, true);
         this.enabledButtonDict.Add(ButtonArchives, true);
         #endregion

         // Copies visibility and enabled state from the dictionaries into the view before the
         // first button is selected.
         foreach (string key in visibleButtonDict.Keys)
            adminView.ShowButton(key, visibleButtonDict[key]);

         foreach (string key in enabledButtonDict.Keys)
            adminView.EnableButton(key, enabledButtonDict[key]);

         // Select first button and set TreeView
         this.SelectFirstButton();

         // Has no effect unless the panel has focus, because CheckMenuCommands returns early in
         // that case.
         this.CheckMenuCommands();

         // Has to be on the end!!
         this.RegisterAll();
      }

      #endregion

      #region Properties

      public AdminView AdminView
      {
         get { return this.adminView; }   
      }

      #endregion

      #region Methods

      /// <summary>
      /// The handler is always removed first and re-added only when register is true. Repeated
      /// calls with true therefore leave one subscription, and false leaves none.
      /// </summary>
      public override void RegisterAll(bool register)
      {
         base.RegisterAll(register);

         if (this.adminView != null)
         {
            this.adminView.CommandManager_CommandClickEvent -= new AdminView.CommandManager_CommandClickEventHandler(this.view_CommandClick);
            if (register)
            {
               this.adminView.CommandManager_CommandClickEvent += new AdminView.CommandManager_CommandClickEventHandler(this.view_CommandClick);
            }
         }		
      }

      public override void CheckMenuCommands()
      {
         if (!HasPanelFocus())
         {
            return;
         }         

         // When online values are displayed, all five admin commands are disabled whatever button
         // is selected.
         if (mainForm.DisplayOnlineValues)
         {
            this.ViewEnableUICommands(MenuCmdNewUser, false);
            this.ViewEnableUICommands(MenuCmdSaveUserManagement, false);
            this.ViewEnableUICommands(MenuCmdSaveArchiveManagement, false);
            this.ViewEnableUICommands(MenuCmdEmptyArchiveDatabase, false);
            this.ViewEnableUICommands(MenuCmdImportArchive, false);

            
            base.CheckMenuCommands();
            return;
         }

         // If the selected button matches neither key, no admin command is changed here and only
         // the base check runs.
         switch (this.currentSelectedButton)
         {
                  
            case ButtonUsers:
               // Creating users needs the CHANGE_USER right, while saving user management is
               // always enabled on this button.
               if(activeProjectContainer.ServerConnectorMng.LoginUserHasTheRight(UserRightEnum.CHANGE_USER))
               {
                  this.ViewEnableUICommands(MenuCmdNewUser, true);
               }
               else
               {
                  this.ViewEnableUICommands(MenuCmdNewUser, false);
               }
               this.ViewEnableUICommands(MenuCmdSaveUserManagement, true);
               break;
               
            case ButtonArchives:
               this.ViewEnableUICommands(MenuCmdSaveArchiveManagement, true);
               // Emptying the archive database is tied to the same CHANGE_USER right; saving and
               // importing are always enabled on this button.
               if(activeProjectContainer.ServerConnectorMng.LoginUserHasTheRight(UserRightEnum.CHANGE_USER))
               {
                  this.ViewEnableUICommands(MenuCmdEmptyArchiveDatabase, true);
               }
               else
               {
                  this.ViewEnableUICommands(MenuCmdEmptyArchiveDatabase, false);
               }
               this.ViewEnableUICommands(MenuCmdImportArchive, true);
               break;
         }

         base.CheckMenuCommands();
      }

      protected override void ViewEnableUICommands(System.String key, bool enable)
      {
         this.adminView.EnableUICommands(key, enable);
      }

      protected override void ViewSelectButton(string key)
      {
         this.adminView.SelectButton(key);
         base.ViewSelectButton(key);
      }

      protected override void ViewRemoveView(Control control)
      {
         this.adminView.RemoveView(control);
      }

      protected override void ViewAddView(Control control)
      {
         this.adminView.AddView(control);
      }

      /// <summary>
      /// Example: online, name is ButtonArchives and ArchiveConfigManager is null. The presenter's
      /// TreeModel is cleared, the presenter becomes null and base.SetView(null) runs. If no tree
      /// pad view results, the label then shows the archive connect info.
      /// </summary>
      protected override void SetView(string name)
      {
         TreePresenter presenter = null;

         // Without an online server connection the presenter stays null, so base.SetView(null) is
         // called and the label path follows.
         if (this.activeProjectContainer.ServerConnectorMng.IsOnlineServerConnected)
         {
            if (name == ButtonUsers)
            {              
               presenter = this.presenterDict[ButtonUsers];
               if (presenter != null)
               {
                  // A null user-management model drops the presenter so that the connect info
                  // label is shown instead.
                  presenter.TreeModel = this.activeProjectContainer.ServerConnectorMng.UserManagementTreeModel;
                  if (presenter.TreeModel == null)
                  {
                     presenter = null;
                  }   
               }
            }
            else if (name == AdminPanelPresenter.ButtonArchives)
            {               
               presenter = this.presenterDict[ButtonArchives];
               if (presenter != null)
               {   
                  if(activeProjectContainer.ServerConnectorMng.ArchiveConfigManager != null)
                  {
                     // Each time the archive button is shown, a new ArchiveManagementTree wraps
                     // the current config manager.
                     presenter.TreeModel = new ArchiveManagementTree(activeProjectContainer.ServerConnectorMng.ArchiveConfigManager);
                  }
                  else
                  {
                     presenter.TreeModel = null;
                     presenter = null;
                  }
               }
            }
            else 
            {
               MessageBox.Show("The function or method is not implemented yet!");                 
            }
         }

         // The label is removed before base.SetView so it is not left next to a newly added tree.
         if (this.textBoxEnabled)
         {
            this.ViewRemoveView(this.label);
            this.textBoxEnabled = false;
         }

         if (presenter != null && presenter.TreeModel != null)
         {            
            base.SetView(name);
         }
         else
         {
            base.SetView(null);
         }
         
         // Relies on base.SetView having set currentTreePadView; null means no tree is shown and
         // the label takes its place.
         if (currentTreePadView == null && this.label != null)
         {
            if(name == ButtonUsers)
            {
               this.label.Text = Resources.msgUserManagement_ConnectInfo;
            }
            else if(name == ButtonArchives)
            {
               this.label.Text = Resources.msgArchiveManagement_ConnectInfo;
            }
            else
            {
               this.label.Text = "";
            }
            this.ViewAddView(this.label);
            this.textBoxEnabled = true;
         }
      }

      /// <summary>
      /// Switches the view's tab to match the button; other names leave the tab unchanged.
      /// </summary>
      protected override void SetMenu(string name)
      {
         switch (name)
         {
            case ButtonUsers:
               this.adminView.CurrentTabView = eAdminViewCurrentTab.User;
               break;

            case ButtonArchives:
               this.adminView.CurrentTabView = eAdminViewCurrentTab.Archive;
               break;
         }
      }

      /// <summary>
      /// Returns without calling the base handler when there is no project or IsCommandClickValid
      /// rejects the click.
      /// </summary>
      protected override void view_CommandClick(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
      {
         DialogResult result = DialogResult.No;
         if (this.activeProjectContainer.Project == null)
         {
            return;
         }
         
         if (!this.IsCommandClickValid(e))
         {
            return;
         }        

         switch (e.Command.Key)
         {
            case ButtonUsers:
            case ButtonArchives:
               // Navigation buttons that arrive as commands are routed to SelectButton.
               this.SelectButton(e.Command.Key, false);
               break;

            case AdminPanelPresenter.MenuCmdNewUser:
               using (new BasePanelPresenter.ShowWaitCursor())
               {
                  // The users entry of presenterDict is used here as a UserManagementPresenter.
                  UserManagementPresenter presenter = presenterDict[ButtonUsers] as UserManagementPresenter;
                  presenter.ExecuteConextMenuNewUser();
               }
               break;

            case AdminPanelPresenter.MenuCmdSaveUserManagement:
               using (new BasePanelPresenter.ShowWaitCursor())
               {
                  this.activeProjectContainer.ServerConnectorMng.SaveUserManagement();
               }
               break;

            case AdminPanelPresenter.MenuCmdSaveArchiveManagement:
               using (new BasePanelPresenter.ShowWaitCursor())
               {
                  // After saving, the config manager is cleared and loaded again so the archive
                  // tree reflects the server state, and focus goes back to the view.
                  this.activeProjectContainer.ServerConnectorMng.SaveArchiveManagement();
                  // wiederaufbau was funktioniert!
                  this.activeProjectContainer.ServerConnectorMng.ArchiveConfigManager = null;
                  this.activeProjectContainer.ServerConnectorMng.LoadArchiveManagement();

                  this.view.Focus();
               }
               break;

            case AdminPanelPresenter.MenuCmdEmptyArchiveDatabase:              
               // Emptying is refused while the loaded archive configuration has unsaved changes;
               // the user is told to save first.
               if (this.activeProjectContainer.ServerConnectorMng.ArchiveConfigManager != null
                  && this.activeProjectContainer.ServerConnectorMng.ArchiveConfigManager.Dirty)
               {
                  MessageBox.Show(Resources.msgArchiveManagement_SaveChangesBefore, Resources.msgArchiveManagement_Caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                  break;
               }
               // Button2 is the default, so pressing Enter answers No and leaves the database
               // untouched.
               result = MessageBox.Show(Resources.msgArchiveManagement_EmptyArchiveDBQuestion, Resources.msgArchiveManagement_Caption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
               if (result == DialogResult.Yes)
               {
                  using (new BasePanelPresenter.ShowWaitCursor())
                  {
                     // After emptying, the configuration is reloaded in the same way as after a
                     // save.
                     this.activeProjectContainer.ServerConnectorMng.EmptyArchiveDatabase();
                     // wiederaufbau was funktioniert!
                     this.activeProjectContainer.ServerConnectorMng.ArchiveConfigManager = null;
                     this.activeProjectContainer.ServerConnectorMng.LoadArchiveManagement();

                     this.view.Focus();
                  }
               }
               break;

            case AdminPanelPresenter.MenuCmdImportArchive:
               // Without a loaded archive configuration there are no unsaved changes and no
               // archive path. CheckMenuCommands only enables it on the archives button.
               if (this.activeProjectContainer.ServerConnectorMng.ArchiveConfigManager != null
                  && this.activeProjectContainer.ServerConnectorMng.ArchiveConfigManager.Dirty)
               {
                  MessageBox.Show(Resources.msgArchiveManagement_SaveChangesBeforeImportArchive, Resources.msgArchiveManagement_Caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);  
               }
               else
               {
                  string path = "";
                  // The archive path is only read while a tree presenter is active and an archive
                  // configuration is loaded. Otherwise the dialog opens with an empty path.
                  if (this.currentTreePresenter != null
                     && this.activeProjectContainer.ServerConnectorMng.ArchiveConfigManager != null)
                  {
                     path = this.activeProjectContainer.ServerConnectorMng.ArchiveConfigManager.ArchiveConfig.ArchivePath;
                  }
                  // The dialog starts with the archive path of the loaded configuration, or an
                  // empty path.
                  frmImportArchive importArchive = new frmImportArchive(path);
                  importArchive.ShowDialog(this.mainForm);
                  importArchive.Dispose();

                  // Only an OK result imports from PathToArchive, then reloads the archive
                  // configuration and refocuses the view.
                  if (importArchive.DialogResult == DialogResult.OK)
                  {
                     using (new BasePanelPresenter.ShowWaitCursor())
                     {
                        this.activeProjectContainer.ServerConnectorMng.ImportArchive(importArchive.PathToArchive);
                        this.activeProjectContainer.ServerConnectorMng.ArchiveConfigManager = null;
                        this.activeProjectContainer.ServerConnectorMng.LoadArchiveManagement();

                        this.view.Focus();
                     }
                  }
               }
               // Command states are rechecked after the import attempt, whatever its outcome.
               this.CheckMenuCommands();
               break;

            // Tree editing commands are not handled here; they pass on to base.view_CommandClick
            // below.
            case AdminPanelPresenter.MenuCmdCopy:
            case AdminPanelPresenter.MenuCmdCut:
            case AdminPanelPresenter.MenuCmdPaste:
            case AdminPanelPresenter.MenuCmdDelete:
            case AdminPanelPresenter.MenuCmdUp:
            case AdminPanelPresenter.MenuCmdDown:
            case AdminPanelPresenter.MenuCmdExpandAll:
            case AdminPanelPresenter.MenuCmdCollapsAll:
               break;

            default:
               MessageBox.Show("The function or method is not implemented yet!"); 
               break;
         }

         // Runs after every dispatched case, including those that stopped after a warning message.
         base.view_CommandClick(sender, e);
      }             

      /// <summary>
      /// On a connection change, the Users navigation panel reselects the selected button, while
      /// any other panel only rebuilds the view for the current button.
      /// </summary>
      protected override void ProjectContainer_ServerConnectionChanged(object sender, EventArgs e)
      {
         if (this.currentNavigationPanel == NavigationPanels.Users)
         {
            this.SelectButton(this.SelectedButton());
         }
         else
         {
            this.SetView(this.currentSelectedButton);
         }
      }

      /// <summary>
      /// The base handling runs first, then the event for the selected button is raised with this
      /// presenter as sender.
      /// </summary>
      protected override void treeView_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
      {
         base.treeView_AfterSelect(sender, e);

         if (this.SelectedButton() == ButtonUsers)
         {
            if (this.SelectionChangedUserManagement != null)
            {
               this.SelectionChangedUserManagement(this, e);
            }
         }
         else if (this.SelectedButton() == ButtonArchives)
         {            
            if (this.SelectionChangedArchiveManagement != null)
            {
               this.SelectionChangedArchiveManagement(this, e);
            }
         }
      }        
      #endregion
   }
}
