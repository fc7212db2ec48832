using Janus.Windows.UI.Dock;

namespace Siemens.Automation.PMC.Powerconfig.Base
{
    partial class PconfNaviView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PconfNaviView));
            this.tempImageList = new System.Windows.Forms.ImageList(this.components);
            this.mainCommandManager = new Janus.Windows.UI.CommandBars.UICommandManager(this.components);
            this.BottomRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.uiCommandBar1 = new Janus.Windows.UI.CommandBars.UICommandBar();
            this.cmdEdit1 = new Janus.Windows.UI.CommandBars.UICommand("cmdEdit");
            this.cmdEdit = new Janus.Windows.UI.CommandBars.UICommand("cmdEdit");
            this.cmdCopy1 = new Janus.Windows.UI.CommandBars.UICommand(MenuCmdCopy);
            this.cmdCut1 = new Janus.Windows.UI.CommandBars.UICommand(MenuCmdCut);
            this.cmdPaste1 = new Janus.Windows.UI.CommandBars.UICommand(MenuCmdPaste);
            this.cmdDelete1 = new Janus.Windows.UI.CommandBars.UICommand(MenuCmdDelete);
            this.cmdCopy = new Janus.Windows.UI.CommandBars.UICommand(MenuCmdCopy);
            this.cmdCut = new Janus.Windows.UI.CommandBars.UICommand(MenuCmdCut);
            this.cmdPaste = new Janus.Windows.UI.CommandBars.UICommand(MenuCmdPaste);
            this.cmdDelete = new Janus.Windows.UI.CommandBars.UICommand(MenuCmdDelete);
            this.ContextMenuCustView = new Janus.Windows.UI.CommandBars.UIContextMenu();
            this.Separator3 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.cmdCut3 = new Janus.Windows.UI.CommandBars.UICommand(MenuCmdCut);
            this.cmdCopy3 = new Janus.Windows.UI.CommandBars.UICommand(MenuCmdCopy);
            this.cmdPaste3 = new Janus.Windows.UI.CommandBars.UICommand(MenuCmdPaste);
            this.Separator4 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.cmdDelete3 = new Janus.Windows.UI.CommandBars.UICommand(MenuCmdDelete);
            this.LeftRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.RightRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.TopRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.cmdCut2 = new Janus.Windows.UI.CommandBars.UICommand(MenuCmdCut);
            this.cmdCopy2 = new Janus.Windows.UI.CommandBars.UICommand(MenuCmdCopy);
            this.cmdPaste2 = new Janus.Windows.UI.CommandBars.UICommand(MenuCmdPaste);
            this.Separator1 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.cmdDelete2 = new Janus.Windows.UI.CommandBars.UICommand(MenuCmdDelete);
            this.commandManager = new Janus.Windows.UI.CommandBars.UICommandManager(this.components);
            this.BottomRebar2 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.LeftRebar2 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.RightRebar2 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.TopRebar2 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.uiPager = new Janus.Windows.UI.Dock.UIPager();
            ((System.ComponentModel.ISupportInitialize)(this.mainCommandManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BottomRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiCommandBar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ContextMenuCustView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopRebar1)).BeginInit();
            this.TopRebar1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.commandManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BottomRebar2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftRebar2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightRebar2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopRebar2)).BeginInit();
            this.SuspendLayout();
            // 
            // tempImageList
            // 
            this.tempImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("tempImageList.ImageStream")));
            this.tempImageList.TransparentColor = System.Drawing.Color.Magenta;
            this.tempImageList.Images.SetKeyName(0, "");
            this.tempImageList.Images.SetKeyName(1, "Cut.bmp");
            this.tempImageList.Images.SetKeyName(2, "Copy.bmp");
            this.tempImageList.Images.SetKeyName(3, "Paste.bmp");
            this.tempImageList.Images.SetKeyName(4, "Delete.bmp");
            this.tempImageList.Images.SetKeyName(5, "Project_View.bmp");
            this.tempImageList.Images.SetKeyName(6, "Hardware_View.bmp");
            this.tempImageList.Images.SetKeyName(7, "Cost_Centers_View.bmp");
            this.tempImageList.Images.SetKeyName(8, "Help_Contents.bmp");
            this.tempImageList.Images.SetKeyName(9, "");
            this.tempImageList.Images.SetKeyName(10, "Library_Custom.bmp");
            this.tempImageList.Images.SetKeyName(11, "Tariffs.bmp");
            this.tempImageList.Images.SetKeyName(12, "Folder.bmp");
            // 
            // mainCommandManager
            // 
            this.mainCommandManager.BottomRebar = this.BottomRebar1;
            this.mainCommandManager.CommandBars.AddRange(new Janus.Windows.UI.CommandBars.UICommandBar[] {
            this.uiCommandBar1});
            this.mainCommandManager.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.cmdEdit,
            this.cmdCopy,
            this.cmdCut,
            this.cmdPaste,
            this.cmdDelete});
            this.mainCommandManager.ContainerControl = this;
            this.mainCommandManager.ContextMenus.AddRange(new Janus.Windows.UI.CommandBars.UIContextMenu[] {
            this.ContextMenuCustView});
            this.mainCommandManager.Id = new System.Guid("959cee9e-f28d-4dc5-85ee-f356432e570b");
            this.mainCommandManager.ImageList = this.tempImageList;
            this.mainCommandManager.LeftRebar = this.LeftRebar1;
            this.mainCommandManager.RightRebar = this.RightRebar1;
            this.mainCommandManager.TopRebar = this.TopRebar1;
            this.mainCommandManager.CommandClick += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.mainCommandManager_CommandClick);
            // 
            // BottomRebar1
            // 
            this.BottomRebar1.CommandManager = this.mainCommandManager;
            resources.ApplyResources(this.BottomRebar1, "BottomRebar1");
            this.BottomRebar1.Name = "BottomRebar1";
            // 
            // uiCommandBar1
            // 
            this.uiCommandBar1.CommandBarType = Janus.Windows.UI.CommandBars.CommandBarType.Menu;
            this.uiCommandBar1.CommandManager = this.mainCommandManager;
            this.uiCommandBar1.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.cmdEdit1});
            resources.ApplyResources(this.uiCommandBar1, "uiCommandBar1");
            this.uiCommandBar1.Key = "MainMenu";
            this.uiCommandBar1.Name = "uiCommandBar1";
            // 
            // cmdEdit1
            // 
            this.cmdEdit1.Key = "cmdEdit";
            this.cmdEdit1.Name = "cmdEdit1";
            // 
            // cmdEdit
            // 
            this.cmdEdit.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.cmdCopy1,
            this.cmdCut1,
            this.cmdPaste1,
            this.cmdDelete1});
            this.cmdEdit.Key = "cmdEdit";
            resources.ApplyResources(this.cmdEdit, "cmdEdit");
            this.cmdEdit.MergeType = Janus.Windows.UI.CommandBars.CommandMergeType.MergeItems;
            this.cmdEdit.Name = "cmdEdit";
            // 
            // cmdCopy1
            // 
            this.cmdCopy1.Key = MenuCmdCopy;
            this.cmdCopy1.Name = "cmdCopy1";
            // 
            // cmdCut1
            // 
            this.cmdCut1.Key = MenuCmdCut;
            this.cmdCut1.Name = "cmdCut1";
            // 
            // cmdPaste1
            // 
            this.cmdPaste1.Key = MenuCmdPaste;
            this.cmdPaste1.Name = "cmdPaste1";
            // 
            // cmdDelete1
            // 
            this.cmdDelete1.Key = MenuCmdDelete;
            this.cmdDelete1.Name = "cmdDelete1";
            // 
            // cmdCopy
            // 
            resources.ApplyResources(this.cmdCopy, MenuCmdCopy);
            this.cmdCopy.Key = MenuCmdCopy;
            this.cmdCopy.Name = MenuCmdCopy;
            // 
            // cmdCut
            // 
            resources.ApplyResources(this.cmdCut, MenuCmdCut);
            this.cmdCut.Key = MenuCmdCut;
            this.cmdCut.Name = MenuCmdCut;
            // 
            // cmdPaste
            // 
            resources.ApplyResources(this.cmdPaste, MenuCmdPaste);
            this.cmdPaste.Key = MenuCmdPaste;
            this.cmdPaste.Name = MenuCmdPaste;
            // 
            // cmdDelete
            // 
            resources.ApplyResources(this.cmdDelete, MenuCmdDelete);
            this.cmdDelete.Key = MenuCmdDelete;
            this.cmdDelete.Name = MenuCmdDelete;
            // 
            // ContextMenuCustView
            // 
            this.ContextMenuCustView.CommandManager = this.mainCommandManager;
            this.ContextMenuCustView.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.Separator3,
            this.cmdCut3,
            this.cmdCopy3,
            this.cmdPaste3,
            this.Separator4,
            this.cmdDelete3});
            this.ContextMenuCustView.Key = "cmCustView";
            // 
            // Separator3
            // 
            this.Separator3.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            this.Separator3.Key = "Separator";
            this.Separator3.Name = "Separator3";
            // 
            // cmdCut3
            // 
            this.cmdCut3.Key = MenuCmdCut;
            this.cmdCut3.Name = "cmdCut3";
            // 
            // cmdCopy3
            // 
            this.cmdCopy3.Key = MenuCmdCopy;
            this.cmdCopy3.Name = "cmdCopy3";
            // 
            // cmdPaste3
            // 
            this.cmdPaste3.Key = MenuCmdPaste;
            this.cmdPaste3.Name = "cmdPaste3";
            // 
            // Separator4
            // 
            this.Separator4.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            this.Separator4.Key = "Separator";
            this.Separator4.Name = "Separator4";
            // 
            // cmdDelete3
            // 
            this.cmdDelete3.Key = MenuCmdDelete;
            this.cmdDelete3.Name = "cmdDelete3";
            // 
            // LeftRebar1
            // 
            this.LeftRebar1.CommandManager = this.mainCommandManager;
            resources.ApplyResources(this.LeftRebar1, "LeftRebar1");
            this.LeftRebar1.Name = "LeftRebar1";
            // 
            // RightRebar1
            // 
            this.RightRebar1.CommandManager = this.mainCommandManager;
            resources.ApplyResources(this.RightRebar1, "RightRebar1");
            this.RightRebar1.Name = "RightRebar1";
            // 
            // TopRebar1
            // 
            this.TopRebar1.CommandBars.AddRange(new Janus.Windows.UI.CommandBars.UICommandBar[] {
            this.uiCommandBar1});
            this.TopRebar1.CommandManager = this.mainCommandManager;
            this.TopRebar1.Controls.Add(this.uiCommandBar1);
            resources.ApplyResources(this.TopRebar1, "TopRebar1");
            this.TopRebar1.Name = "TopRebar1";
            // 
            // cmdCut2
            // 
            this.cmdCut2.Key = MenuCmdCut;
            this.cmdCut2.Name = "cmdCut2";
            // 
            // cmdCopy2
            // 
            this.cmdCopy2.Key = MenuCmdCopy;
            this.cmdCopy2.Name = "cmdCopy2";
            // 
            // cmdPaste2
            // 
            this.cmdPaste2.Key = MenuCmdPaste;
            this.cmdPaste2.Name = "cmdPaste2";
            // 
            // Separator1
            // 
            this.Separator1.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            this.Separator1.Key = "Separator";
            this.Separator1.Name = "Separator1";
            // 
            // cmdDelete2
            // 
            this.cmdDelete2.Key = MenuCmdDelete;
            this.cmdDelete2.Name = "cmdDelete2";
            // 
            // commandManager
            // 
            this.commandManager.AllowCustomize = Janus.Windows.UI.InheritableBoolean.False;
            this.commandManager.BottomRebar = this.BottomRebar2;
            this.commandManager.ContainerControl = this;
            this.commandManager.Id = new System.Guid("ca73955c-6cbe-4220-950e-bd82cd57da36");
            this.commandManager.ImageList = this.tempImageList;
            this.commandManager.LeftRebar = this.LeftRebar2;
            this.commandManager.RightRebar = this.RightRebar2;
            this.commandManager.ShowAddRemoveButton = Janus.Windows.UI.InheritableBoolean.False;
            this.commandManager.ShowCustomizeButton = Janus.Windows.UI.InheritableBoolean.False;
            resources.ApplyResources(this.commandManager, "commandManager");
            this.commandManager.TopRebar = this.TopRebar2;
            this.commandManager.CommandClick += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandManager_CommandClick);
            // 
            // BottomRebar2
            // 
            this.BottomRebar2.CommandManager = this.commandManager;
            resources.ApplyResources(this.BottomRebar2, "BottomRebar2");
            this.BottomRebar2.Name = "BottomRebar2";
            // 
            // LeftRebar2
            // 
            this.LeftRebar2.CommandManager = this.commandManager;
            resources.ApplyResources(this.LeftRebar2, "LeftRebar2");
            this.LeftRebar2.Name = "LeftRebar2";
            // 
            // RightRebar2
            // 
            this.RightRebar2.CommandManager = this.commandManager;
            resources.ApplyResources(this.RightRebar2, "RightRebar2");
            this.RightRebar2.Name = "RightRebar2";
            // 
            // TopRebar2
            // 
            this.TopRebar2.CommandManager = this.commandManager;
            resources.ApplyResources(this.TopRebar2, "TopRebar2");
            this.TopRebar2.Name = "TopRebar2";
            // 
            // uiPager
            // 
            resources.ApplyResources(this.uiPager, "uiPager");
            this.uiPager.Name = "uiPager";
            // 
            // PconfNaviView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.TopRebar2);
            this.Controls.Add(this.uiPager);
            this.Controls.Add(this.TopRebar1);
            this.Name = "PconfNaviView";
            ((System.ComponentModel.ISupportInitialize)(this.mainCommandManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BottomRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiCommandBar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ContextMenuCustView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopRebar1)).EndInit();
            this.TopRebar1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.commandManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BottomRebar2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftRebar2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightRebar2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopRebar2)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        internal System.Windows.Forms.ImageList tempImageList;

        #region members

        /// <summary>
        /// contains all commands (used for holding all event handlers)
        /// </summary>
        protected Janus.Windows.UI.CommandBars.UICommandManager mainCommandManager;
        private Janus.Windows.UI.CommandBars.UIRebar BottomRebar1;
        private Janus.Windows.UI.CommandBars.UIRebar LeftRebar1;
        private Janus.Windows.UI.CommandBars.UIRebar RightRebar1;
        private Janus.Windows.UI.CommandBars.UIRebar TopRebar1;
        
        #endregion

        #region Uicommand

        
        private Janus.Windows.UI.CommandBars.UICommand cmdEdit;
        private Janus.Windows.UI.CommandBars.UICommand cmdCopy;
        private Janus.Windows.UI.CommandBars.UICommand cmdCut;
        private Janus.Windows.UI.CommandBars.UICommand cmdPaste;
        private Janus.Windows.UI.CommandBars.UICommandBar uiCommandBar1;
        private Janus.Windows.UI.CommandBars.UICommand cmdDelete;
        private Janus.Windows.UI.CommandBars.UICommand cmdEdit1;
            
        private Janus.Windows.UI.CommandBars.UICommand cmdCopy1;
        private Janus.Windows.UI.CommandBars.UICommand cmdCut1;
        private Janus.Windows.UI.CommandBars.UICommand cmdPaste1;
        private Janus.Windows.UI.CommandBars.UICommand cmdDelete1;

        #endregion

        private Janus.Windows.UI.CommandBars.UIRebar LeftRebar2;
        private Janus.Windows.UI.CommandBars.UICommandManager commandManager;
        private Janus.Windows.UI.CommandBars.UIRebar BottomRebar2;
        private Janus.Windows.UI.CommandBars.UIRebar RightRebar2;
        private Janus.Windows.UI.CommandBars.UIRebar TopRebar2;
        private Janus.Windows.UI.Dock.UIPager uiPager;
        private Janus.Windows.UI.CommandBars.UICommand cmdCut2;

        #region Context menu custom view

        private Janus.Windows.UI.CommandBars.UICommand cmdCopy2;
        private Janus.Windows.UI.CommandBars.UICommand cmdPaste2;
        private Janus.Windows.UI.CommandBars.UICommand Separator1;
        private Janus.Windows.UI.CommandBars.UICommand cmdDelete2;
        private Janus.Windows.UI.CommandBars.UIContextMenu ContextMenuCustView;
        private Janus.Windows.UI.CommandBars.UICommand Separator3;
        private Janus.Windows.UI.CommandBars.UICommand cmdCut3;
        private Janus.Windows.UI.CommandBars.UICommand cmdCopy3;
        private Janus.Windows.UI.CommandBars.UICommand cmdPaste3;
        private Janus.Windows.UI.CommandBars.UICommand Separator4;
        private Janus.Windows.UI.CommandBars.UICommand cmdDelete3;

        #endregion
    }
}
