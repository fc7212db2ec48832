/*
 * Provides a workbench panel that shows one library view at a time inside a pager. It also carries
 * two command sets: a locked toolbar whose image buttons pick a library tab, and an edit menu plus
 * two context menus for cut, copy, paste, delete and new-folder. Clicks from both command managers
 * go out through the single CommandManager_CommandClickEvent. Callers put a view in with AddView,
 * and a TreePadView added that way gets its context-menu requests routed here. Which menu then
 * pops up depends on CurrentTabView, so callers must keep that property in step with the selected
 * tab. ShowButton, EnableButton and SelectButton map toolbar key strings onto the matching toolbar
 * commands.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Janus.Windows.ExplorerBar;

namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews
{
	/// <summary>
	/// Panel view hosting the library views.
	/// </summary>
	public class LibView : BaseViewControl
	{
#region constants

        /// <summary>
        /// Toolbar keys. InitializeComponent uses each one as the command Key, the Name and the
        /// resource key, and ShowButton, EnableButton and SelectButton switch on them, so renaming
        /// one changes all of these and the resource lookup together.
        /// </summary>
        public const string ButtonLibraryStandard = "cmdLibView";
        public const string ButtonLibraryCustom = "cmdCustLibView";
        public const string ButtonLibraryPT = "cmdEDView";
        public const string ButtonLibraryHW = "cmdHWView";
        public const string ButtonLibraryCC = "cmdCCView";
        public const string ButtonLibraryTariffs = "cmdTariffs";
        /// <summary>
        /// No toolbar command is created for this key. ShowButton and EnableButton accept it and do
        /// nothing. SelectButton has no case for it, so it falls to the default message box there.
        /// </summary>
        public const string ButtonMediumsAndUnits = "cmdButtonMediumsAndUnitsView";
        /// <summary>
        /// Keys of commands registered with mainCommandManager. EnableUICommands looks commands up
        /// by these strings.
        /// </summary>
        public const string MenuCmdCopy = "cmdCopy";
        public const string MenuCmdCut = "cmdCut";
        public const string MenuCmdPaste = "cmdPaste";
        public const string MenuCmdDelete = "cmdDelete";
        /// <summary>
        /// The export and import commands are registered with mainCommandManager but set invisible,
        /// and they are added to no bar or context menu here.
        /// </summary>
        public const string MenuCmdCustomLibExport = "cmdCustomLibExport";
        public const string MenuCmdCustomLibImport = "cmdCustomLibImport";
        public const string MenuCmdNewFolder = "cmdFolderNew";

#endregion
        
#region Enum for current viewLib
        /// <summary>
        /// enum to select the current viewLib, according to the current tab selected
        /// </summary>
        public enum eLibViewCurrentTab
        {
            /// <summary>
            /// Only CustomLib is tested in this file: it selects ContextMenuCustView, and every
            /// other value gets ContextMenuLibView.
            /// </summary>
            Default             = 0,
            StandardLib         = 1,
            CustomLib           = 2,
            PTLib               = 3,
            HWLib               = 4,
            CCLib               = 5,
            MediumsAndUnitsLib  = 6,
            TariffsLib          = 7
        }
#endregion

        /// <summary>
        /// Owns the image list and both command managers, so they are released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;

        internal System.Windows.Forms.ImageList tempImageList;
        /// <summary>
        /// Holds the edit menu bar, the edit commands and both context menus. ControlCommandManager
        /// exposes it, and EnableUICommands searches only its Commands.
        /// </summary>
        protected Janus.Windows.UI.CommandBars.UICommandManager mainCommandManager;
        private Janus.Windows.UI.CommandBars.UIRebar BottomRebar1;
        private Janus.Windows.UI.CommandBars.UIRebar LeftRebar1;
        private Janus.Windows.UI.CommandBars.UIRebar RightRebar1;
        private Janus.Windows.UI.CommandBars.UIRebar TopRebar1;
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
        private Janus.Windows.UI.CommandBars.UIRebar LeftRebar2;
        /// <summary>
        /// Second manager, used only for the library-tab toolbar, with customizing and the
        /// add/remove button turned off.
        /// </summary>
        private Janus.Windows.UI.CommandBars.UICommandManager commandManager;
        private Janus.Windows.UI.CommandBars.UIRebar BottomRebar2;
        private Janus.Windows.UI.CommandBars.UIRebar RightRebar2;
        private Janus.Windows.UI.CommandBars.UIRebar TopRebar2;
        /// <summary>
        /// Shows exactly one child view; AddView replaces its ChildControl.
        /// </summary>
        private Janus.Windows.UI.Dock.UIPager uiPager;
        /// <summary>
        /// The unsuffixed commands are the ones registered with the managers, and the public
        /// methods change their Visible, Enabled and Checked. The suffixed fields such as
        /// cmdLibView1 are the entries placed on bars and menus, tied to them by the same Key.
        /// </summary>
        private Janus.Windows.UI.CommandBars.UICommand cmdLibView;
        private Janus.Windows.UI.CommandBars.UICommand cmdCustLibView;
        private Janus.Windows.UI.CommandBars.UICommandBar uiCommandBar2;
        private Janus.Windows.UI.CommandBars.UICommand cmdEDView;
        private Janus.Windows.UI.CommandBars.UICommand cmdHWView;
        private Janus.Windows.UI.CommandBars.UICommand cmdCCView;
        private Janus.Windows.UI.CommandBars.UICommand cmdLibView1;
        private Janus.Windows.UI.CommandBars.UICommand cmdCustLibView1;
        private Janus.Windows.UI.CommandBars.UICommand cmdEDView1;
        private Janus.Windows.UI.CommandBars.UICommand cmdHWView1;
        private Janus.Windows.UI.CommandBars.UICommand cmdCCView1;
        private Janus.Windows.UI.CommandBars.UIContextMenu ContextMenuLibView;
        private Janus.Windows.UI.CommandBars.UICommand cmdTariffs;
        private Janus.Windows.UI.CommandBars.UICommand cmdTariffs1;
        private Janus.Windows.UI.CommandBars.UICommand Separator2;
        private Janus.Windows.UI.CommandBars.UICommand cmdCustomLibExport;
        private Janus.Windows.UI.CommandBars.UICommand cmdCustomLibImport;
        private Janus.Windows.UI.CommandBars.UICommand cmdCut2;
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
        private Janus.Windows.UI.CommandBars.UICommand cmdFolderNew;
        private Janus.Windows.UI.CommandBars.UICommand cmdFolderNew1;

        /// <summary>
        /// Never initialized, so it starts as Default (0) and changes only through CurrentTabView.
        /// </summary>
        private eLibViewCurrentTab tabView;

        #region Win-Generation

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing) {
            // Managed components are released only when disposing is true; on a finalizer call
            // only the base cleanup runs.
            if (disposing) {
                if (components != null)
                {
                    components.Dispose();

                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer setup: it creates all commands, wraps the configuration in BeginInit/EndInit
        /// and Suspend/ResumeLayout, and hooks both managers' CommandClick. Both managers share
        /// tempImageList, and texts and images come from the resource file under the key strings.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            //Start of scope for resources, used primarly for localization...
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LibView));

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
            this.cmdCustomLibExport = new Janus.Windows.UI.CommandBars.UICommand(MenuCmdCustomLibExport);
            this.cmdCustomLibImport = new Janus.Windows.UI.CommandBars.UICommand(MenuCmdCustomLibImport);
            this.ContextMenuLibView = new Janus.Windows.UI.CommandBars.UIContextMenu();
            this.cmdCut2 = new Janus.Windows.UI.CommandBars.UICommand(MenuCmdCut);
            this.cmdCopy2 = new Janus.Windows.UI.CommandBars.UICommand(MenuCmdCopy);
            this.cmdPaste2 = new Janus.Windows.UI.CommandBars.UICommand(MenuCmdPaste);
            this.Separator1 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.cmdDelete2 = new Janus.Windows.UI.CommandBars.UICommand(MenuCmdDelete);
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
            this.commandManager = new Janus.Windows.UI.CommandBars.UICommandManager(this.components);
            this.BottomRebar2 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.uiCommandBar2 = new Janus.Windows.UI.CommandBars.UICommandBar();
            this.cmdLibView1 = new Janus.Windows.UI.CommandBars.UICommand(LibView.ButtonLibraryStandard);
            this.cmdCustLibView1 = new Janus.Windows.UI.CommandBars.UICommand(LibView.ButtonLibraryCustom);
            this.Separator2 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.cmdEDView1 = new Janus.Windows.UI.CommandBars.UICommand(LibView.ButtonLibraryPT);
            this.cmdHWView1 = new Janus.Windows.UI.CommandBars.UICommand(LibView.ButtonLibraryHW);
            this.cmdCCView1 = new Janus.Windows.UI.CommandBars.UICommand(LibView.ButtonLibraryCC);
            this.cmdTariffs1 = new Janus.Windows.UI.CommandBars.UICommand(LibView.ButtonLibraryTariffs);
            this.cmdLibView = new Janus.Windows.UI.CommandBars.UICommand(LibView.ButtonLibraryStandard);
            this.cmdCustLibView = new Janus.Windows.UI.CommandBars.UICommand(LibView.ButtonLibraryCustom);
            this.cmdEDView = new Janus.Windows.UI.CommandBars.UICommand(LibView.ButtonLibraryPT);
            this.cmdHWView = new Janus.Windows.UI.CommandBars.UICommand(LibView.ButtonLibraryHW);
            this.cmdCCView = new Janus.Windows.UI.CommandBars.UICommand(LibView.ButtonLibraryCC);
            this.cmdTariffs = new Janus.Windows.UI.CommandBars.UICommand(LibView.ButtonLibraryTariffs);
            this.LeftRebar2 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.RightRebar2 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.TopRebar2 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.uiPager = new Janus.Windows.UI.Dock.UIPager();
            this.cmdFolderNew = new Janus.Windows.UI.CommandBars.UICommand("cmdFolderNew");
            this.cmdFolderNew1 = new Janus.Windows.UI.CommandBars.UICommand("cmdFolderNew");
            ((System.ComponentModel.ISupportInitialize)(this.mainCommandManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BottomRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiCommandBar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ContextMenuLibView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ContextMenuCustView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopRebar1)).BeginInit();
            this.TopRebar1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.commandManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BottomRebar2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiCommandBar2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftRebar2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightRebar2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopRebar2)).BeginInit();
            this.TopRebar2.SuspendLayout();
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
            this.cmdDelete,
            this.cmdCustomLibExport,
            this.cmdCustomLibImport,
            this.cmdFolderNew});
            this.mainCommandManager.ContainerControl = this;
            this.mainCommandManager.ContextMenus.AddRange(new Janus.Windows.UI.CommandBars.UIContextMenu[] {
            this.ContextMenuLibView,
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
            this.cmdCopy1.Key = LibView.MenuCmdCopy;
            this.cmdCopy1.Name = "cmdCopy1";
            // 
            // cmdCut1
            // 
            this.cmdCut1.Key = LibView.MenuCmdCut;
            this.cmdCut1.Name = "cmdCut1";
            // 
            // cmdPaste1
            // 
            this.cmdPaste1.Key = LibView.MenuCmdPaste;
            this.cmdPaste1.Name = "cmdPaste1";
            // 
            // cmdDelete1
            // 
            this.cmdDelete1.Key = LibView.MenuCmdDelete;
            this.cmdDelete1.Name = "cmdDelete1";
            // 
            // cmdCopy
            // 
            resources.ApplyResources(this.cmdCopy, LibView.MenuCmdCopy);
            this.cmdCopy.Key = LibView.MenuCmdCopy;
            this.cmdCopy.Name = LibView.MenuCmdCopy;
            // 
            // cmdCut
            // 
            resources.ApplyResources(this.cmdCut, LibView.MenuCmdCut);
            this.cmdCut.Key = LibView.MenuCmdCut;
            this.cmdCut.Name = LibView.MenuCmdCut;
            // 
            // cmdPaste
            // 
            resources.ApplyResources(this.cmdPaste, LibView.MenuCmdPaste);
            this.cmdPaste.Key = LibView.MenuCmdPaste;
            this.cmdPaste.Name = LibView.MenuCmdPaste;
            // 
            // cmdDelete
            // 
            resources.ApplyResources(this.cmdDelete, LibView.MenuCmdDelete);
            this.cmdDelete.Key = LibView.MenuCmdDelete;
            this.cmdDelete.Name = LibView.MenuCmdDelete;
            // 
            // cmdCustomLibExport
            // 
            this.cmdCustomLibExport.Key = LibView.MenuCmdCustomLibExport;
            this.cmdCustomLibExport.Name = LibView.MenuCmdCustomLibExport;
            resources.ApplyResources(this.cmdCustomLibExport, LibView.MenuCmdCustomLibExport);
            this.cmdCustomLibExport.Visible = Janus.Windows.UI.InheritableBoolean.False;
            // 
            // cmdCustomLibImport
            // 
            this.cmdCustomLibImport.Key = LibView.MenuCmdCustomLibImport;
            this.cmdCustomLibImport.Name = LibView.MenuCmdCustomLibImport;
            resources.ApplyResources(this.cmdCustomLibImport, LibView.MenuCmdCustomLibImport);
            this.cmdCustomLibImport.Visible = Janus.Windows.UI.InheritableBoolean.False;
            // 
            // ContextMenuLibView
            // 
            this.ContextMenuLibView.CommandManager = this.mainCommandManager;
            this.ContextMenuLibView.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.cmdCut2,
            this.cmdCopy2,
            this.cmdPaste2,
            this.Separator1,
            this.cmdDelete2});
            this.ContextMenuLibView.Key = "cmLibView";
            // 
            // cmdCut2
            // 
            this.cmdCut2.Key = LibView.MenuCmdCut;
            this.cmdCut2.Name = "cmdCut2";
            // 
            // cmdCopy2
            // 
            this.cmdCopy2.Key = LibView.MenuCmdCopy;
            this.cmdCopy2.Name = "cmdCopy2";
            // 
            // cmdPaste2
            // 
            this.cmdPaste2.Key = LibView.MenuCmdPaste;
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
            this.cmdDelete2.Key = LibView.MenuCmdDelete;
            this.cmdDelete2.Name = "cmdDelete2";
            // 
            // ContextMenuCustView
            // 
            this.ContextMenuCustView.CommandManager = this.mainCommandManager;
            this.ContextMenuCustView.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.cmdFolderNew1,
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
            this.cmdCut3.Key = LibView.MenuCmdCut;
            this.cmdCut3.Name = "cmdCut3";
            // 
            // cmdCopy3
            // 
            this.cmdCopy3.Key = LibView.MenuCmdCopy;
            this.cmdCopy3.Name = "cmdCopy3";
            // 
            // cmdPaste3
            // 
            this.cmdPaste3.Key = LibView.MenuCmdPaste;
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
            this.cmdDelete3.Key = LibView.MenuCmdDelete;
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
            // commandManager
            // 
            this.commandManager.AllowCustomize = Janus.Windows.UI.InheritableBoolean.False;
            this.commandManager.BottomRebar = this.BottomRebar2;
            this.commandManager.CommandBars.AddRange(new Janus.Windows.UI.CommandBars.UICommandBar[] {
            this.uiCommandBar2});
            this.commandManager.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.cmdLibView,
            this.cmdCustLibView,
            this.cmdEDView,
            this.cmdHWView,
            this.cmdCCView,
            this.cmdTariffs});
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
            // uiCommandBar2
            // 
            this.uiCommandBar2.CommandManager = this.commandManager;
            this.uiCommandBar2.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.cmdLibView1,
            this.cmdCustLibView1,
            this.Separator2,
            this.cmdEDView1,
            this.cmdHWView1,
            this.cmdCCView1,
            this.cmdTariffs1});
            this.uiCommandBar2.FullRow = true;
            this.uiCommandBar2.Key = "ToolBar";
            resources.ApplyResources(this.uiCommandBar2, "uiCommandBar2");
            this.uiCommandBar2.LockCommandBar = Janus.Windows.UI.InheritableBoolean.True;
            this.uiCommandBar2.Name = "uiCommandBar2";
            this.uiCommandBar2.ShowAddRemoveButton = Janus.Windows.UI.InheritableBoolean.False;
            this.uiCommandBar2.ShowCustomizeButton = Janus.Windows.UI.InheritableBoolean.False;
            // 
            // cmdLibView1
            // 
            this.cmdLibView1.Key = LibView.ButtonLibraryStandard;
            this.cmdLibView1.Name = "cmdLibView1";
            // 
            // cmdCustLibView1
            // 
            this.cmdCustLibView1.Key = LibView.ButtonLibraryCustom;
            this.cmdCustLibView1.Name = "cmdCustLibView1";
            // 
            // Separator2
            // 
            this.Separator2.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            this.Separator2.Key = "Separator";
            this.Separator2.Name = "Separator2";
            // 
            // cmdEDView1
            // 
            this.cmdEDView1.Key = LibView.ButtonLibraryPT;
            this.cmdEDView1.Name = "cmdEDView1";
            // 
            // cmdHWView1
            // 
            this.cmdHWView1.Key = LibView.ButtonLibraryHW;
            this.cmdHWView1.Name = "cmdHWView1";
            // 
            // cmdCCView1
            // 
            this.cmdCCView1.Key = LibView.ButtonLibraryCC;
            this.cmdCCView1.Name = "cmdCCView1";
            // 
            // cmdTariffs1
            // 
            this.cmdTariffs1.Key = LibView.ButtonLibraryTariffs;
            this.cmdTariffs1.Name = "cmdTariffs1";
            // 
            // cmdLibView
            // 
            this.cmdLibView.CommandStyle = Janus.Windows.UI.CommandBars.CommandStyle.Image;
            resources.ApplyResources(this.cmdLibView, LibView.ButtonLibraryStandard);
            this.cmdLibView.Key = LibView.ButtonLibraryStandard;
            this.cmdLibView.Name = LibView.ButtonLibraryStandard;
            // 
            // cmdCustLibView
            // 
            this.cmdCustLibView.CommandStyle = Janus.Windows.UI.CommandBars.CommandStyle.Image;
            resources.ApplyResources(this.cmdCustLibView, LibView.ButtonLibraryCustom);
            this.cmdCustLibView.Key = LibView.ButtonLibraryCustom;
            this.cmdCustLibView.Name = LibView.ButtonLibraryCustom;
            // 
            // cmdEDView
            // 
            this.cmdEDView.CommandStyle = Janus.Windows.UI.CommandBars.CommandStyle.Image;
            resources.ApplyResources(this.cmdEDView, LibView.ButtonLibraryPT);
            this.cmdEDView.Key = LibView.ButtonLibraryPT;
            this.cmdEDView.Name = LibView.ButtonLibraryPT;
            // 
            // cmdHWView
            // 
            this.cmdHWView.CommandStyle = Janus.Windows.UI.CommandBars.CommandStyle.Image;
            resources.ApplyResources(this.cmdHWView, LibView.ButtonLibraryHW);
            this.cmdHWView.Key = LibView.ButtonLibraryHW;
            this.cmdHWView.Name = LibView.ButtonLibraryHW;
            // 
            // cmdCCView
            // 
            this.cmdCCView.CommandStyle = Janus.Windows.UI.CommandBars.CommandStyle.Image;
            resources.ApplyResources(this.cmdCCView, LibView.ButtonLibraryCC);
            this.cmdCCView.Key = LibView.ButtonLibraryCC;
            this.cmdCCView.Name = LibView.ButtonLibraryCC;
            // 
            // cmdTariffs
            // 
            this.cmdTariffs.CommandStyle = Janus.Windows.UI.CommandBars.CommandStyle.Image;
            resources.ApplyResources(this.cmdTariffs, LibView.ButtonLibraryTariffs);
            this.cmdTariffs.Key = LibView.ButtonLibraryTariffs;
            this.cmdTariffs.Name = LibView.ButtonLibraryTariffs;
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
            this.TopRebar2.CommandBars.AddRange(new Janus.Windows.UI.CommandBars.UICommandBar[] {
            this.uiCommandBar2});
            this.TopRebar2.CommandManager = this.commandManager;
            this.TopRebar2.Controls.Add(this.uiCommandBar2);
            resources.ApplyResources(this.TopRebar2, "TopRebar2");
            this.TopRebar2.Name = "TopRebar2";
            // 
            // uiPager
            // 
            resources.ApplyResources(this.uiPager, "uiPager");
            this.uiPager.Name = "uiPager";
            // 
            // cmdFolderNew
            // 
            this.cmdFolderNew.Key = LibView.MenuCmdNewFolder;
            this.cmdFolderNew.Name = LibView.MenuCmdNewFolder;
            resources.ApplyResources(this.cmdFolderNew, LibView.MenuCmdNewFolder);
            // 
            // cmdFolderNew1
            // 
            resources.ApplyResources(this.cmdFolderNew1, "cmdFolderNew1");
            this.cmdFolderNew1.Key = LibView.MenuCmdNewFolder;
            this.cmdFolderNew1.Name = "cmdFolderNew1";
            // 
            // LibView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.uiPager);
            this.Controls.Add(this.TopRebar2);
            this.Controls.Add(this.TopRebar1);
            this.Name = "LibView";
            ((System.ComponentModel.ISupportInitialize)(this.mainCommandManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BottomRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiCommandBar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ContextMenuLibView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ContextMenuCustView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopRebar1)).EndInit();
            this.TopRebar1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.commandManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BottomRebar2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiCommandBar2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftRebar2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightRebar2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopRebar2)).EndInit();
            this.TopRebar2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

#region Eventing
        /// <summary>
        /// Delegate definition for event handler method (CommandManager)
        /// </summary>
        public delegate void CommandManager_CommandClickEventHandler(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e);

        /// <summary>
        /// Event fired when a command is selected
        /// </summary>
        public event CommandManager_CommandClickEventHandler CommandManager_CommandClickEvent;


        /// <summary>
        /// Delegate definition for event handler method (ContextMenu)
        /// </summary>
        public delegate void ContextMenuPopupEventHandler(object sender, System.EventArgs e);
#endregion

        /// <summary>
        /// Standard construktor for LibView
        /// </summary>
        public LibView()
		{
			//
			// Required methods for Designer support
			//
			InitializeComponent();
            // Placed after InitializeComponent so that no value applied from resources during
            // setup overrides it.
            uiPager.ScrollButtonSize = 0;

        }

 #region IVisualStyleSupport Member

        /// <summary>
        /// Returns the edit/menu manager, not the toolbar manager, so anything using this property
        /// sees only the edit commands and context menus.
        /// </summary>
        public override Janus.Windows.UI.CommandBars.UICommandManager ControlCommandManager
        {
            get
            {
                return mainCommandManager;
            }
        }


        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad (e);
            // Registration with the workbench visual style manager is skipped when no
            // WorkbenchView exists yet, and the control then keeps its own styling.
            if (WorkbenchSingleton.Instance.WorkbenchView != null)
            {
                // Register the control and user the workbenches visual style
                WorkbenchSingleton.Instance.WorkbenchView.visualStyleManager.AddControl(this, true);
            }
        }
#endregion

#region Methods
        /// <summary>
        /// Show or hide button from view command bar
        /// </summary>
        /// <param name="key"></param>
        /// <param name="show"></param>
        public void ShowButton(string key, bool show)
        {
            // Starts as hidden, so show=false needs no branch. An unknown key shows a message box
            // instead of throwing, and ButtonMediumsAndUnits is silently ignored.
            Janus.Windows.UI.InheritableBoolean visibility = Janus.Windows.UI.InheritableBoolean.False;
            if (show)
                visibility = Janus.Windows.UI.InheritableBoolean.True;
            switch (key)
            {
                case ButtonLibraryStandard:
                    cmdLibView.Visible = visibility;
                    break;
                case ButtonLibraryCustom:
                    cmdCustLibView.Visible = visibility;
                    break;
                case ButtonLibraryPT:
                    cmdEDView.Visible = visibility;
                    break;
                case ButtonLibraryHW:
                    cmdHWView.Visible = visibility;
                    break;
                case ButtonLibraryCC:
                    cmdCCView.Visible = visibility;
                    break;
                case ButtonLibraryTariffs:
                    cmdTariffs.Visible = visibility;
                    break;
                case ButtonMediumsAndUnits:
                    break;
                default:
                    System.Windows.Forms.MessageBox.Show("The function or method is not implemented yet!");
                    break;
            }

        }

        /// <summary>
        /// Enable or disable button from view command bar
        /// </summary>
        /// <param name="key"></param>
        /// <param name="enable"></param>
        public void EnableButton(string key, bool enable)
        {
            // Same key mapping as ShowButton, applied to Enabled, with the same message box for
            // unknown keys and no-op for ButtonMediumsAndUnits.
            Janus.Windows.UI.InheritableBoolean enabled = Janus.Windows.UI.InheritableBoolean.False;
            if (enable)
                enabled = Janus.Windows.UI.InheritableBoolean.True;
            switch (key)
            {
                case ButtonLibraryStandard:
                    cmdLibView.Enabled = enabled;
                    break;
                case ButtonLibraryCustom:
                    cmdCustLibView.Enabled = enabled;
                    break;
                case ButtonLibraryPT:
                    cmdEDView.Enabled = enabled;
                    break;
                case ButtonLibraryHW:
                    cmdHWView.Enabled = enabled;
                    break;
                case ButtonLibraryCC:
                    cmdCCView.Enabled = enabled;
                    break;
                case ButtonLibraryTariffs:
                    cmdTariffs.Enabled = enabled;
                    break;
                case ButtonMediumsAndUnits:
                    break;
                default:
                    System.Windows.Forms.MessageBox.Show("The function or method is not implemented yet!");
                    break;
            }
        }

        /// <summary>
        /// Set current selected button in view command bar
        /// </summary>
        /// <param name="key"></param>
        public void SelectButton(string key)
        {
            // All six toolbar commands are cleared first, so at most one is checked afterwards.
            // For example, SelectButton("cmdHWView") leaves only cmdHWView checked. An unknown
            // key, including ButtonMediumsAndUnits, leaves all six unchecked and shows the message
            // box.
            cmdLibView.Checked = Janus.Windows.UI.InheritableBoolean.False;
            cmdCustLibView.Checked = Janus.Windows.UI.InheritableBoolean.False;
            cmdEDView.Checked = Janus.Windows.UI.InheritableBoolean.False;
            cmdHWView.Checked = Janus.Windows.UI.InheritableBoolean.False;
            cmdCCView.Checked = Janus.Windows.UI.InheritableBoolean.False;
            cmdTariffs.Checked = Janus.Windows.UI.InheritableBoolean.False;

            switch (key)
            {
                case ButtonLibraryStandard:
                    cmdLibView.Checked = Janus.Windows.UI.InheritableBoolean.True;
                    break;
                case ButtonLibraryCustom:
                    cmdCustLibView.Checked = Janus.Windows.UI.InheritableBoolean.True;
                    break;
                case ButtonLibraryPT:
                    cmdEDView.Checked = Janus.Windows.UI.InheritableBoolean.True;
                    break;
                case ButtonLibraryHW:
                    cmdHWView.Checked = Janus.Windows.UI.InheritableBoolean.True;
                    break;
                case ButtonLibraryCC:
                    cmdCCView.Checked = Janus.Windows.UI.InheritableBoolean.True;
                    break;
                case ButtonLibraryTariffs:
                    cmdTariffs.Checked = Janus.Windows.UI.InheritableBoolean.True;
                    break;
                default:
                    System.Windows.Forms.MessageBox.Show("The function or method is not implemented yet!");
                    break;
            }
        }

        /// <summary>
        /// Enable or disable UICommand
        /// </summary>
        /// <param name="key"></param>
        /// <param name="enable"></param>
        public void EnableUICommands(string key, bool enable)
        {
            // Only commands in mainCommandManager are found, so toolbar keys such as "cmdLibView"
            // and any unknown key are silently ignored here, unlike in EnableButton.
            if (mainCommandManager.Commands.Contains(key))
            {
                Janus.Windows.UI.CommandBars.UICommand tempCommand = mainCommandManager.Commands[key];
                if (tempCommand != null)
                {
                    if (enable)
                        tempCommand.Enabled = Janus.Windows.UI.InheritableBoolean.True;
                    else
                        tempCommand.Enabled = Janus.Windows.UI.InheritableBoolean.False;
                }
            }
        }

        /// <summary>
        /// Add control to the main ui layout panel
        /// </summary>
        /// <param name="control"></param>
        public void AddView(System.Windows.Forms.Control control)
        {
            // Setting ChildControl replaces whatever view the pager held before.
            uiPager.ChildControl = control;
            TreePadView tpCtrl = control as TreePadView;
            if (tpCtrl != null)
            {
                // Unsubscribing before subscribing keeps a single handler even when the same
                // TreePadView is added more than once. Controls that are not TreePadView get no
                // context-menu hook.
                tpCtrl.ContextMenuPopupEvent -= new Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews.ContextMenuPopupEventHandler(treePadView_ContextMenuPopupEvent);
                tpCtrl.ContextMenuPopupEvent += new Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews.ContextMenuPopupEventHandler(treePadView_ContextMenuPopupEvent);
            }
        }

        /// <summary>
        /// return or set the current tab selected by user
        /// </summary>
        public eLibViewCurrentTab CurrentTabView
        {
            get { return this.tabView; }
            set { this.tabView = value; }
        }

        /// <summary>
        /// Runs when a hosted TreePadView raises ContextMenuPopupEvent. The menu chosen depends on
        /// tabView at that moment, so CurrentTabView must already reflect the active tab.
        /// </summary>
        private void treePadView_ContextMenuPopupEvent(object sender, EventArgs e)
        {
            if (tabView == eLibViewCurrentTab.CustomLib)
            {
                this.ContextMenuCustView.Show();
            }
            else
            {
                this.ContextMenuLibView.Show();
            }
        }

        /// <summary>
        /// Remove control from the view and detach its context menu event.
        /// </summary>
        /// <param name="control"></param>
        public void RemoveView(System.Windows.Forms.Control control)
        {
            // Detaches the popup handler so a removed TreePadView no longer opens this panel's
            // context menus.
            this.Controls.Remove(control);
            TreePadView tpCtrl = control as TreePadView;
            if (tpCtrl != null)
                tpCtrl.ContextMenuPopupEvent -= new Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews.ContextMenuPopupEventHandler(treePadView_ContextMenuPopupEvent);
        }
#endregion

#region Eventhandler
        /// <summary>
        /// Eventhandler for commandManager to process commandClick event
        /// </summary>
        private void commandManager_CommandClick(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            // The original sender and arguments are passed on unchanged, so subscribers tell
            // commands apart by the command key in the event args. The null check covers the case
            // of no subscribers.
            if (CommandManager_CommandClickEvent != null)
                CommandManager_CommandClickEvent(sender, e);
        }

        /// <summary>
        /// Eventhandler for mainCommandManager to process commandClick event
        /// </summary>
        private void mainCommandManager_CommandClick(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            // Edit and context-menu clicks reach the same public event as toolbar clicks.
            if (CommandManager_CommandClickEvent != null)
                CommandManager_CommandClickEvent(sender, e);
        }
#endregion

  }
}
