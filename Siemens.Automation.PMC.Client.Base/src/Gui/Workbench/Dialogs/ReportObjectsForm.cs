/*
 * Shows a dialog with one or two project trees, picked by TaskMode, and passes each entry the user
 * activates to a report task. The caller sets TaskMode, ParentFormular and the optional tree
 * models before showing the dialog. The Load handler then builds a TreePresenter for each tree and
 * puts its TreePadView into the docked panel. It also sets which toolbar buttons are visible.
 * Double-click, Space or Enter on a tree turns the selected node into a BaseNode and calls the
 * task's AddMPEntry. On closing, the dialog moves the task, clears its isChildVisible flag and
 * unhooks the tree handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel.Design;

using Janus.Windows.ExplorerBar;

using Siemens.Automation.PMC.Client.Base.Gui;

using Siemens.Automation.PMC.Base;
using Siemens.Automation.PMC.Base.Util;
using Siemens.Automation.PMC.Client.Base.Gui.Presenter;
using Siemens.Automation.PMC.Base.DOM.Framework.Tree;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;


namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench.Dialogs
{
	/// <summary>
	/// Tool dialog shown beside a report task; each tree entry the user activates by double-click,
	/// Space or Enter is handed to that task through AddMPEntry.
	/// </summary>
	public class ReportObjectsForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Owns the panel manager, the image list and the command manager, which are all created
		/// with it in InitializeComponent, so disposing it releases all three.
		/// </summary>
		private System.ComponentModel.IContainer components;
        internal Janus.Windows.EditControls.UIGroupBox grbBackground;
		private System.Windows.Forms.Label lblProjectTrees;
        private Janus.Windows.UI.Dock.UIPanelManager uiPanelManager;
        private Janus.Windows.UI.Dock.UIPanel uiPanel0;
        private Janus.Windows.UI.Dock.UIPanelInnerContainer uiPanelTreeContainer;
        private Janus.Windows.UI.CommandBars.UIRebar TopRebar1;
        private Janus.Windows.UI.CommandBars.UICommandBar ToolBar;
        private Janus.Windows.UI.CommandBars.UICommandManager CommandManager;
        private Janus.Windows.UI.CommandBars.UIRebar BottomRebar1;
        /// <summary>
        /// These three commands belong to the command manager, and the Load and click handlers
        /// change their Visible and Checked state. The matching cmdShow...1 entries on the toolbar
        /// use the same Key strings, which the click handler switches on.
        /// </summary>
        private Janus.Windows.UI.CommandBars.UICommand cmdShowProject;
        private Janus.Windows.UI.CommandBars.UICommand cmdShowHW;
        private Janus.Windows.UI.CommandBars.UIRebar LeftRebar1;
        private Janus.Windows.UI.CommandBars.UIRebar RightRebar1;
        private Janus.Windows.UI.CommandBars.UICommand cmdShowProject1;
        private Janus.Windows.UI.CommandBars.UICommand cmdShowHW1;
        private Janus.Windows.UI.CommandBars.UICommand cmdShowCC;
        private Janus.Windows.UI.CommandBars.UICommand cmdShowCC1;
        internal System.Windows.Forms.ImageList smallImageList;
        /// <summary>
        /// Built in the Load handler and set back to null by UnregisterAll. TreeView_DoubleClick
        /// also uses it to resolve nodes when the second tree is clicked.
        /// </summary>
        private Presenter.TreePresenter presenter1;
        private TreePresenter presenter2;
        private TreeModel tModel1;
        private TreeModel tModel2;
        /// <summary>
        /// Defaults to Project, so a caller that never sets TaskMode gets a single tree and only
        /// the project button.
        /// </summary>
        private TaskModeEnum taskMode = TaskModeEnum.Project;
        /// <summary>
        /// Set through ParentFormular. It receives the activated entries, and FormClosing moves it
        /// and changes its flags.
        /// </summary>
        private BaseTask task;

		/// <summary>
		/// Builds only the designer controls. No tree exists until the Load handler runs, so
		/// presenter1 and presenter2 stay null until then.
		/// </summary>
		internal ReportObjectsForm()
		{
			InitializeComponent();
		}


		/// <summary>
		/// Disposes the components container and then the base form. The presenters are not
		/// released here; UnregisterAll only unhooks their handlers.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Most settings come from the form's resource file. The wiring that matters at runtime is
		/// CommandClick, KeyPress, FormClosing and Load, together with KeyPreview, which lets the
		/// form see Escape before a tree does.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportObjectsForm));
            this.grbBackground = new Janus.Windows.EditControls.UIGroupBox();
            this.lblProjectTrees = new System.Windows.Forms.Label();
            this.uiPanelManager = new Janus.Windows.UI.Dock.UIPanelManager(this.components);
            this.smallImageList = new System.Windows.Forms.ImageList(this.components);
            this.uiPanel0 = new Janus.Windows.UI.Dock.UIPanel();
            this.uiPanelTreeContainer = new Janus.Windows.UI.Dock.UIPanelInnerContainer();
            this.TopRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.ToolBar = new Janus.Windows.UI.CommandBars.UICommandBar();
            this.CommandManager = new Janus.Windows.UI.CommandBars.UICommandManager(this.components);
            this.BottomRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.cmdShowProject = new Janus.Windows.UI.CommandBars.UICommand("cmdShowProject");
            this.cmdShowHW = new Janus.Windows.UI.CommandBars.UICommand("cmdShowHW");
            this.cmdShowCC = new Janus.Windows.UI.CommandBars.UICommand("cmdShowCC");
            this.LeftRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.RightRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.cmdShowProject1 = new Janus.Windows.UI.CommandBars.UICommand("cmdShowProject");
            this.cmdShowHW1 = new Janus.Windows.UI.CommandBars.UICommand("cmdShowHW");
            this.cmdShowCC1 = new Janus.Windows.UI.CommandBars.UICommand("cmdShowCC");
            ((System.ComponentModel.ISupportInitialize)(this.grbBackground)).BeginInit();
            this.grbBackground.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiPanelManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiPanel0)).BeginInit();
            this.uiPanel0.SuspendLayout();
            this.uiPanelTreeContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TopRebar1)).BeginInit();
            this.TopRebar1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ToolBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CommandManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BottomRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightRebar1)).BeginInit();
            this.SuspendLayout();
            // 
            // grbBackground
            // 
            this.grbBackground.BackgroundStyle = Janus.Windows.EditControls.BackgroundStyle.PanelInformation;
            this.grbBackground.Controls.Add(this.lblProjectTrees);
            resources.ApplyResources(this.grbBackground, "grbBackground");
            this.grbBackground.FrameStyle = Janus.Windows.EditControls.FrameStyle.None;
            this.grbBackground.Name = "grbBackground";
            this.grbBackground.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2003;
            // 
            // lblProjectTrees
            // 
            this.lblProjectTrees.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lblProjectTrees, "lblProjectTrees");
            this.lblProjectTrees.Name = "lblProjectTrees";
            // 
            // uiPanelManager
            // 
            this.uiPanelManager.ContainerControl = this;
            this.uiPanelManager.DefaultPanelSettings.AutoHideButtonVisible = ((bool)(resources.GetObject("uiPanelManager.DefaultPanelSettings.AutoHideButtonVisible")));
            this.uiPanelManager.DefaultPanelSettings.BorderCaption = ((bool)(resources.GetObject("uiPanelManager.DefaultPanelSettings.BorderCaption")));
            this.uiPanelManager.DefaultPanelSettings.BorderPanel = false;
            this.uiPanelManager.DefaultPanelSettings.CaptionDoubleClickAction = Janus.Windows.UI.Dock.CaptionDoubleClickAction.Hide;
            this.uiPanelManager.DefaultPanelSettings.CaptionVisible = ((bool)(resources.GetObject("uiPanelManager.DefaultPanelSettings.CaptionVisible")));
            this.uiPanelManager.DefaultPanelSettings.CloseButtonVisible = ((bool)(resources.GetObject("uiPanelManager.DefaultPanelSettings.CloseButtonVisible")));
            this.uiPanelManager.ImageList = this.smallImageList;
            this.uiPanel0.Id = new System.Guid("dd23d5f4-ce23-40cf-9c6e-7490ed3fe9f2");
            this.uiPanelManager.Panels.Add(this.uiPanel0);
            this.uiPanelManager.BeginPanelInfo();
            this.uiPanelManager.AddDockPanelInfo(new System.Guid("dd23d5f4-ce23-40cf-9c6e-7490ed3fe9f2"), Janus.Windows.UI.Dock.PanelDockStyle.Right, new System.Drawing.Size(270, 481), true);
            this.uiPanelManager.AddFloatingPanelInfo(new System.Guid("8b9dcbea-f9e2-4ab8-b849-d279abc75531"), new System.Drawing.Point(154, 203), new System.Drawing.Size(200, 200), false);
            this.uiPanelManager.AddFloatingPanelInfo(new System.Guid("dd23d5f4-ce23-40cf-9c6e-7490ed3fe9f2"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
            this.uiPanelManager.EndPanelInfo();
            // 
            // smallImageList
            // 
            resources.ApplyResources(this.smallImageList, "smallImageList");
            this.smallImageList.Images.SetKeyName(0, "");
            this.smallImageList.Images.SetKeyName(1, "Cut.bmp");
            this.smallImageList.Images.SetKeyName(2, "Copy.bmp");
            this.smallImageList.Images.SetKeyName(3, "Paste.bmp");
            this.smallImageList.Images.SetKeyName(4, "Delete.bmp");
            this.smallImageList.Images.SetKeyName(5, "Project_View.bmp");
            this.smallImageList.Images.SetKeyName(6, "Hardware_View.bmp");
            this.smallImageList.Images.SetKeyName(7, "Cost_Centers_View.bmp");
            
            // 
            // uiPanel0
            // 
            this.uiPanel0.InnerContainer = this.uiPanelTreeContainer;
            resources.ApplyResources(this.uiPanel0, "uiPanel0");
            this.uiPanel0.Name = "uiPanel0";
            // 
            // uiPanelTreeContainer
            // 
            this.uiPanelTreeContainer.Controls.Add(this.TopRebar1);
            resources.ApplyResources(this.uiPanelTreeContainer, "uiPanelTreeContainer");
            this.uiPanelTreeContainer.Name = "uiPanelTreeContainer";
            // 
            // TopRebar1
            // 
            this.TopRebar1.CommandBars.AddRange(new Janus.Windows.UI.CommandBars.UICommandBar[] {
            this.ToolBar});
            this.TopRebar1.CommandManager = this.CommandManager;
            this.TopRebar1.Controls.Add(this.ToolBar);
            resources.ApplyResources(this.TopRebar1, "TopRebar1");
            this.TopRebar1.Name = "TopRebar1";
            // 
            // ToolBar
            // 
            this.ToolBar.AllowClose = Janus.Windows.UI.InheritableBoolean.False;
            this.ToolBar.AllowCustomize = Janus.Windows.UI.InheritableBoolean.False;
            this.ToolBar.CommandManager = this.CommandManager;
            this.ToolBar.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.cmdShowProject1,
            this.cmdShowHW1,
            this.cmdShowCC1});
            this.ToolBar.CommandsStyle = Janus.Windows.UI.CommandBars.CommandStyle.Image;
            this.ToolBar.FullRow = true;
            this.ToolBar.Key = "ToolBar";
            resources.ApplyResources(this.ToolBar, "ToolBar");
            this.ToolBar.LockCommandBar = Janus.Windows.UI.InheritableBoolean.True;
            this.ToolBar.Name = "ToolBar";
            this.ToolBar.ShowAddRemoveButton = Janus.Windows.UI.InheritableBoolean.False;
            this.ToolBar.ShowCustomizeButton = Janus.Windows.UI.InheritableBoolean.False;
            // 
            // CommandManager
            // 
            this.CommandManager.AllowClose = Janus.Windows.UI.InheritableBoolean.False;
            this.CommandManager.AllowCustomize = Janus.Windows.UI.InheritableBoolean.False;
            resources.ApplyResources(this.CommandManager, "CommandManager");
            // 
            // CommandManager.Commands
            // 
            this.CommandManager.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.cmdShowProject,
            this.cmdShowHW,
            this.cmdShowCC});

            this.CommandManager.BottomRebar = this.BottomRebar1;
            this.CommandManager.CommandBars.AddRange(new Janus.Windows.UI.CommandBars.UICommandBar[] {
            this.ToolBar});
            this.CommandManager.ContainerControl = this.uiPanelTreeContainer;
            this.CommandManager.Id = new System.Guid("5a669768-17db-46ef-83c4-1765a49f19c8");
            this.CommandManager.ImageList = this.smallImageList;
            this.CommandManager.LeftRebar = this.LeftRebar1;
            this.CommandManager.RightRebar = this.RightRebar1;
            this.CommandManager.ShowAddRemoveButton = Janus.Windows.UI.InheritableBoolean.False;
            this.CommandManager.ShowCustomizeButton = Janus.Windows.UI.InheritableBoolean.False;
            this.CommandManager.TopRebar = this.TopRebar1;
            this.CommandManager.CommandClick += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.CommandManager_CommandClick);
            // 
            // BottomRebar1
            // 
            this.BottomRebar1.CommandManager = this.CommandManager;
            resources.ApplyResources(this.BottomRebar1, "BottomRebar1");
            this.BottomRebar1.Name = "BottomRebar1";
            // 
            // cmdShowProject
            // 
            this.cmdShowProject.Checked = Janus.Windows.UI.InheritableBoolean.False;
            this.cmdShowProject.CommandStyle = Janus.Windows.UI.CommandBars.CommandStyle.Image;
            this.cmdShowProject.CommandType = Janus.Windows.UI.CommandBars.CommandType.CheckButton;
            resources.ApplyResources(this.cmdShowProject, "cmdShowProject");
            this.cmdShowProject.Key = "cmdShowProject";
            this.cmdShowProject.Name = "cmdShowProject";
            // 
            // cmdShowHW
            // 
            this.cmdShowHW.Checked = Janus.Windows.UI.InheritableBoolean.False;
            this.cmdShowHW.CommandStyle = Janus.Windows.UI.CommandBars.CommandStyle.Image;
            this.cmdShowHW.CommandType = Janus.Windows.UI.CommandBars.CommandType.CheckButton;
            resources.ApplyResources(this.cmdShowHW, "cmdShowHW");
            this.cmdShowHW.Key = "cmdShowHW";
            this.cmdShowHW.Name = "cmdShowHW";
            // 
            // cmdShowCC
            // 
            this.cmdShowCC.Checked = Janus.Windows.UI.InheritableBoolean.False;
            this.cmdShowCC.CommandStyle = Janus.Windows.UI.CommandBars.CommandStyle.Image;
            this.cmdShowCC.CommandType = Janus.Windows.UI.CommandBars.CommandType.CheckButton;
            resources.ApplyResources(this.cmdShowCC, "cmdShowCC");
            this.cmdShowCC.Key = "cmdShowCC";
            this.cmdShowCC.Name = "cmdShowCC";
            // 
            // LeftRebar1
            // 
            this.LeftRebar1.CommandManager = this.CommandManager;
            resources.ApplyResources(this.LeftRebar1, "LeftRebar1");
            this.LeftRebar1.Name = "LeftRebar1";
            // 
            // RightRebar1
            // 
            this.RightRebar1.CommandManager = this.CommandManager;
            resources.ApplyResources(this.RightRebar1, "RightRebar1");
            this.RightRebar1.Name = "RightRebar1";
            // 
            // cmdShowProject1
            // 
            this.cmdShowProject1.Key = "cmdShowProject";
            this.cmdShowProject1.Name = "cmdShowProject1";
            // 
            // cmdShowHW1
            // 
            this.cmdShowHW1.Key = "cmdShowHW";
            this.cmdShowHW1.Name = "cmdShowHW1";
            // 
            // cmdShowCC1
            // 
            this.cmdShowCC1.Key = "cmdShowCC";
            this.cmdShowCC1.Name = "cmdShowCC1";
            // 
            // ReportObjectsForm
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.grbBackground);
            this.Controls.Add(this.uiPanel0);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ReportObjectsForm";
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ReportObjectsForm_KeyPress);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ReportObjectsForm_FormClosing);
            this.Load += new System.EventHandler(this.PageSetup_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grbBackground)).EndInit();
            this.grbBackground.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uiPanelManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiPanel0)).EndInit();
            this.uiPanel0.ResumeLayout(false);
            this.uiPanelTreeContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.TopRebar1)).EndInit();
            this.TopRebar1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ToolBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CommandManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BottomRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightRebar1)).EndInit();
            this.ResumeLayout(false);

		}




        /// <summary>
        /// Decides which trees are built and which toolbar buttons are shown. Only ProjectAndHW
        /// creates a second tree and lets the user switch between the two.
        /// </summary>
        public enum TaskModeEnum
        { 
            Project,
            /// <summary>
            /// Builds only the first tree and shows only the cost-center button, checked, so the
            /// user cannot switch views.
            /// </summary>
            Costcenter,
            ProjectAndHW,
        };

        /// <summary>
        /// Read in the Load handler, so it must be set before the form is shown. Changing it later
        /// does not rebuild the trees.
        /// </summary>
        public TaskModeEnum TaskMode
        {
            get { return taskMode; }
            set { taskMode = value; }
        }

        /// <summary>
        /// While this is unset, activating a tree entry does nothing, and closing the form leaves
        /// no task to update.
        /// </summary>
        public BaseTask ParentFormular
        {
            set { task = value; }
        }

        /// <summary>
        /// Optional. If it is still null at Load, the active project's EDTTree is used.
        /// </summary>
        public TreeModel TreeModelType1
        {
            set { tModel1 = value; }
        }

        /// <summary>
        /// Read only in ProjectAndHW mode. If it is left null, both trees fall back to the same
        /// EDTTree, so the two views show the same model.
        /// </summary>
        public TreeModel TreeModelType2
        {
            set { tModel2 = value; }
        }

        /// <summary>
        /// base.OnLoad raises Load first, so the trees built in PageSetup_Load are already part of
        /// the form when the style manager receives it.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The visual style is applied only when a workbench view exists.
            if (WorkbenchSingleton.Instance.WorkbenchView != null)
            {
                WorkbenchSingleton.Instance.WorkbenchView.visualStyleManager.AddControl(this, true);
            }
        }

        private void PageSetup_Load(object sender, EventArgs e)
        {
            // May be null when no project is open. Both fallbacks and all tree building are
            // guarded on it.
            ProjectContainer projectContainer = WorkbenchSingleton.Instance.ActiveProjectContainer;
            // Caller-supplied models take priority; only a null model falls back to the project's
            // EDTTree.
            if (tModel1 == null && projectContainer != null)
            {
                tModel1 = projectContainer.Project.EDTTree;
            }
            if (tModel2 == null && projectContainer != null)
            {
                tModel2 = projectContainer.Project.EDTTree;
            }
            // Without an active project no tree is built and the tree panel stays empty. The
            // toolbar is still configured below.
            if (projectContainer != null)
            {
                // All reactions are cleared for both flag values. Then only Copy, DragCopy and
                // None are set again, and only for the false value.
                presenter1 = new TreePresenter(projectContainer, tModel1);
                presenter1.ClearAllTreeNodeReactions(false);
                presenter1.ClearAllTreeNodeReactions(true);
                presenter1.SetTreeNodeReactions(TreePresenter.TreeNodeReactions.Copy, false);
                presenter1.SetTreeNodeReactions(TreePresenter.TreeNodeReactions.DragCopy, false);
                presenter1.SetTreeNodeReactions(TreePresenter.TreeNodeReactions.None, false);

                // Drops are refused so the dialog can only pick objects, never receive them.
                presenter1.TreePadView.TreeView.AllowDrop = false;
                // These subscriptions must match the removals in UnregisterAll, or a closed form
                // would still receive key and click events from the tree.
                presenter1.TreePadView.TreeView.KeyPress += new KeyPressEventHandler(TreeView_KeyPress);
                presenter1.TreePadView.TreeView.DoubleClick += new EventHandler(TreeView_DoubleClick);
                // The tree view goes into the same inner container as the toolbar rebar, below the
                // view buttons.
                uiPanelTreeContainer.Controls.Add(presenter1.TreePadView);


                // The second tree is created only in this mode. The toolbar handler switches
                // trees only when both presenters exist.
                if (taskMode == TaskModeEnum.ProjectAndHW)
                {
                    presenter2 = new TreePresenter(projectContainer, tModel2);
                    presenter2.ClearAllTreeNodeReactions(false);
                    presenter2.ClearAllTreeNodeReactions(true);
                    presenter2.SetTreeNodeReactions(TreePresenter.TreeNodeReactions.Copy, false);
                    presenter2.SetTreeNodeReactions(TreePresenter.TreeNodeReactions.DragCopy, false);
                    presenter2.SetTreeNodeReactions(TreePresenter.TreeNodeReactions.None, false);

                    presenter2.TreePadView.TreeView.AllowDrop = false;
                    presenter2.TreePadView.TreeView.KeyPress += new KeyPressEventHandler(TreeView_KeyPress);
                    presenter2.TreePadView.TreeView.DoubleClick += new EventHandler(TreeView_DoubleClick);
                    uiPanelTreeContainer.Controls.Add(presenter2.TreePadView);
                    // Starts hidden so the visible tree matches cmdShowProject, which is checked
                    // below.
                    presenter2.TreePadView.Visible = false;
                }


            }
            // Runs even when no presenter was built. For example, Costcenter mode with no open
            // project still shows a checked cost-center button over an empty panel.
            switch (TaskMode)
            { 
                case TaskModeEnum.Project:
                    {
                        cmdShowProject.Visible = Janus.Windows.UI.InheritableBoolean.True;
                        cmdShowProject.Checked = Janus.Windows.UI.InheritableBoolean.True;
                        cmdShowCC.Visible = Janus.Windows.UI.InheritableBoolean.False;
                        cmdShowHW.Visible = Janus.Windows.UI.InheritableBoolean.False;
                        break;
                    }                
                case TaskModeEnum.Costcenter:
                    {
                        cmdShowProject.Visible = Janus.Windows.UI.InheritableBoolean.False;
                        cmdShowCC.Visible = Janus.Windows.UI.InheritableBoolean.True;
                        cmdShowCC.Checked = Janus.Windows.UI.InheritableBoolean.True;
                        cmdShowHW.Visible = Janus.Windows.UI.InheritableBoolean.False;
                        break;
                    }            
                case TaskModeEnum.ProjectAndHW:
                    {
                        cmdShowProject.Visible = Janus.Windows.UI.InheritableBoolean.True;
                        cmdShowProject.Checked = Janus.Windows.UI.InheritableBoolean.True;
                        cmdShowCC.Visible = Janus.Windows.UI.InheritableBoolean.False;
                        cmdShowHW.Visible = Janus.Windows.UI.InheritableBoolean.True;
                        break;
                    }                
            }
            
     
        }

        /// <summary>
        /// Shared by both trees and by the Space/Enter key path. It acts on the tree's current
        /// selection, and nothing is added when no node resolves or no task is set.
        /// </summary>
        void TreeView_DoubleClick(object sender, EventArgs e)
        {
            TreeView tv = sender as TreeView;
            // Uses presenter1 to turn the selected TreeNode into a BaseNode, whichever tree raised
            // the event.
            BaseNode bn = presenter1.GetBaseNodeOfTreeNode(tv.SelectedNode);
            if (bn != null && task != null)
            {
                task.AddMPEntry(bn);                
            }


        }

        void TreeView_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Keys.Space and Keys.Enter cast to the characters 32 and 13, which are the KeyChar
            // values that a space and a carriage return produce.
            if (e.KeyChar == (char)Keys.Space || e.KeyChar == (char)Keys.Enter)
            {
                // Reuses the double-click path so keyboard and mouse add entries the same way.
                TreeView_DoubleClick(sender, new EventArgs());
                // Marked handled so the tree does not also process the key itself.
                e.Handled = true;
            }
        }
        
        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void ReportObjectsForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (task != null)
            {
                // Sets CenterParent and then shifts the task horizontally from its current Left.
                task.StartPosition = FormStartPosition.CenterParent;
                // Moves the task right by half this dialog's width. For example, a 540-pixel-wide
                // dialog shifts it 270 pixels.
                task.Left += this.Width / 2;                
            }
            if (task != null)
            {
                // Tells the task that this child dialog is no longer shown.
                task.isChildVisible = false;
            }
            // Detaches the tree handlers so the presenters' trees no longer call back into this
            // closed form.
            UnregisterAll();
        }

        /// <summary>
        /// Removing with new delegate instances works because delegates compare equal by target and
        /// method.
        /// </summary>
        public virtual void UnregisterAll()
        {
            // Each tree is unhooked only if its presenter, pad view and tree view all exist. A
            // missing second presenter in single-tree modes is skipped.
            if (presenter1 != null && presenter1.TreePadView != null && presenter1.TreePadView.TreeView != null)
            {
                presenter1.TreePadView.TreeView.KeyPress -= new KeyPressEventHandler(TreeView_KeyPress);
                presenter1.TreePadView.TreeView.DoubleClick -= new EventHandler(TreeView_DoubleClick);
            }
            // After this, CommandManager_CommandClick returns early because both presenters are
            // null.
            presenter1 = null;

            if (presenter2 != null && presenter2.TreePadView != null && presenter2.TreePadView.TreeView != null)
            {
                presenter2.TreePadView.TreeView.KeyPress -= new KeyPressEventHandler(TreeView_KeyPress);
                presenter2.TreePadView.TreeView.DoubleClick -= new EventHandler(TreeView_DoubleClick);
            }
            presenter2 = null;

        }

        private void CommandManager_CommandClick(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            // Only this mode has two presenters to switch between. The other modes only keep their
            // single button checked.
            if (TaskMode == TaskModeEnum.ProjectAndHW)
            {
                if (presenter1 == null || presenter2 == null)
                {
                    return;
                }
                // The two buttons act as a radio pair: showing one tree hides the other and
                // unchecks the other button.
                switch (e.Command.Key)
                { 
                    case "cmdShowProject":
                        {
                            // Clicking the project button shows tree one, hides tree two and
                            // unchecks the hardware button. The clicked button keeps whatever
                            // check state the command bar gave it.
                            presenter1.TreePadView.Visible = true;
                            presenter2.TreePadView.Visible = false;
                            cmdShowHW.Checked = Janus.Windows.UI.InheritableBoolean.False;
                            break;
                        }
                    case "cmdShowHW":
                        {
                            // The same switch in reverse: the hardware tree is shown, the project
                            // tree is hidden and the project button is unchecked.
                            presenter1.TreePadView.Visible = false;
                            presenter2.TreePadView.Visible = true;
                            cmdShowProject.Checked = Janus.Windows.UI.InheritableBoolean.False;
                            break;
                        }
                }
            }
            else
            {
                // Outside ProjectAndHW only one view button is visible. Re-checking it means a
                // click can never leave it unchecked.
                if (e.Command.Checked == Janus.Windows.UI.InheritableBoolean.False)
                {
                    e.Command.Checked = Janus.Windows.UI.InheritableBoolean.True;
                }
            }
        }

        /// <summary>
        /// Escape closes the dialog through Close, which raises FormClosing, so the task is updated
        /// and the handlers are removed just as they are for any other close.
        /// </summary>
        private void ReportObjectsForm_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Works while a tree has focus because KeyPreview lets the form see keys first.
            if (e.KeyChar == (char)Keys.Escape)
            {
                Close();
            }
        }



	}
}
