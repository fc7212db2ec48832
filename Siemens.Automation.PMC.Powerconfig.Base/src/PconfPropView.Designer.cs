namespace Siemens.Automation.PMC.Powerconfig.Base
{
    using Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews;
    using Janus.Windows.UI;
    using Janus.Windows.UI.CommandBars;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Resources;
    using System.Windows.Forms;
    public class PconfPropView : BaseViewControl
    {
    	private IContainer components;
    	private PropertyGrid propertyGrid;
        private UICommandManager uiCommandManager;
        private UICommand cmdCategory;
        private UICommand cmdSort;
        private UIRebar LeftRebar1;
        private UICommandManager mainCommandManager;
        private UIRebar BottomRebar1;
        private UICommandBar uiCommandBar1;
        private UIRebar RightRebar1;
        private UIRebar TopRebar1;
        private UICommand cmdEdit1;
        private UICommand cmdEdit;
        private UICommandBar uiCommandBar2;
        private UICommand cmdCategory1;
        private UICommand cmdSort1;
        private UIRebar TopRebar2;
        private UIRebar uiRebar1;
        private UIRebar uiRebar2;
    	internal ImageList tempImageList;
    	private bool showThemes = false;
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            ComponentResourceManager resourceManager = new ComponentResourceManager(typeof(PconfPropView));
            this.propertyGrid = new PropertyGrid();
            this.uiCommandManager = new UICommandManager(this.components);
            this.BottomRebar1 = new UIRebar();
            this.uiCommandBar2 = new UICommandBar();
            this.cmdCategory1 = new UICommand("cmdCategory");
            this.cmdSort1 = new UICommand("cmdSort");
            this.cmdCategory = new UICommand("cmdCategory");
            this.cmdSort = new UICommand("cmdSort");
            this.tempImageList = new ImageList(this.components);
            this.LeftRebar1 = new UIRebar();
            this.RightRebar1 = new UIRebar();
            this.TopRebar2 = new UIRebar();
            this.mainCommandManager = new UICommandManager(this.components);
            this.uiCommandBar1 = new UICommandBar();
            this.cmdEdit1 = new UICommand("cmdEdit");
            this.cmdEdit = new UICommand("cmdEdit");
            this.uiRebar1 = new UIRebar();
            this.uiRebar2 = new UIRebar();
            this.TopRebar1 = new UIRebar();
            ((ISupportInitialize)this.uiCommandManager).BeginInit();
            ((ISupportInitialize)this.BottomRebar1).BeginInit();
            ((ISupportInitialize)this.uiCommandBar2).BeginInit();
            ((ISupportInitialize)this.LeftRebar1).BeginInit();
            ((ISupportInitialize)this.RightRebar1).BeginInit();
            ((ISupportInitialize)this.TopRebar2).BeginInit();
            this.TopRebar2.SuspendLayout();
            ((ISupportInitialize)this.mainCommandManager).BeginInit();
            ((ISupportInitialize)this.uiCommandBar1).BeginInit();
            ((ISupportInitialize)this.uiRebar1).BeginInit();
            ((ISupportInitialize)this.uiRebar2).BeginInit();
            ((ISupportInitialize)this.TopRebar1).BeginInit();
            this.TopRebar1.SuspendLayout();
            this.SuspendLayout();
            this.propertyGrid.BackColor = Color.White;
            this.propertyGrid.CategoryForeColor = Color.FromArgb(0, 0, 122);
            this.propertyGrid.CommandsDisabledLinkColor = SystemColors.ControlDark;
            this.propertyGrid.CommandsForeColor = Color.FromArgb(0, 0, 122);
            resourceManager.ApplyResources(this.propertyGrid, "propertyGrid");
            this.propertyGrid.HelpBackColor = Color.FromArgb(219, 226, 233);
            this.propertyGrid.HelpForeColor = Color.FromArgb(0, 0, 122);
            this.propertyGrid.LineColor = Color.FromArgb(219, 226, 233);
            this.propertyGrid.Name = "propertyGrid";
            this.propertyGrid.PropertySort = PropertySort.NoSort;
            this.propertyGrid.ToolbarVisible = false;
            this.propertyGrid.ViewBackColor = Color.White;
            this.propertyGrid.ViewForeColor = Color.FromArgb(0, 0, 122);
            this.uiCommandManager.AllowCustomize = InheritableBoolean.False;
            this.uiCommandManager.BottomRebar = this.BottomRebar1;
            UICommandBarCollection commandBars = this.uiCommandManager.CommandBars;
            UICommandBar[] uiCommandBars = new UICommandBar[1];
            uiCommandBars[0] = this.uiCommandBar2;
            commandBars.AddRange(uiCommandBars);
            UICommandCollection commands = this.uiCommandManager.Commands;
            UICommand[] uiCommands = new UICommand[2];
            uiCommands[0] = this.cmdCategory;
            uiCommands[1] = this.cmdSort;
            commands.AddRange(uiCommands);
            this.uiCommandManager.ContainerControl = this;
            this.uiCommandManager.Id = new Guid("0aa05d9f-86d6-433e-b6dc-9aef030e3b25");
            this.uiCommandManager.ImageList = this.tempImageList;
            this.uiCommandManager.LeftRebar = this.LeftRebar1;
            this.uiCommandManager.RightRebar = this.RightRebar1;
            this.uiCommandManager.ShowAddRemoveButton = InheritableBoolean.False;
            this.uiCommandManager.ShowCustomizeButton = InheritableBoolean.False;
            resourceManager.ApplyResources(this.uiCommandManager, "uiCommandManager");
            this.uiCommandManager.TopRebar = this.TopRebar2;
            this.uiCommandManager.CommandClick += new CommandEventHandler(this.uiCommandManager_CommandClick);
            this.BottomRebar1.CommandManager = this.uiCommandManager;
            resourceManager.ApplyResources(this.BottomRebar1, "BottomRebar1");
            this.BottomRebar1.Name = "BottomRebar1";
            this.uiCommandBar2.AllowClose = Janus.Windows.UI.InheritableBoolean.False;
            this.uiCommandBar2.AllowCustomize = Janus.Windows.UI.InheritableBoolean.False;
            this.uiCommandBar2.CommandManager = this.uiCommandManager;
            UICommandCollection uiCommandCollection = this.uiCommandBar2.Commands;
            UICommand[] uiCommands1 = new UICommand[2];
            uiCommands1[0] = this.cmdCategory1;
            uiCommands1[1] = this.cmdSort1;
            uiCommandCollection.AddRange(uiCommands1);
            this.uiCommandBar2.FullRow = true;
            this.uiCommandBar2.Key = "CommandBar1";
            resourceManager.ApplyResources(this.uiCommandBar2, "uiCommandBar2");
            this.uiCommandBar2.LockCommandBar = Janus.Windows.UI.InheritableBoolean.True;
            this.uiCommandBar2.Name = "uiCommandBar2";
            this.uiCommandBar2.ShowAddRemoveButton = Janus.Windows.UI.InheritableBoolean.False;
            this.uiCommandBar2.ShowCustomizeButton = Janus.Windows.UI.InheritableBoolean.False;
            this.cmdCategory1.Key = "cmdCategory";
            this.cmdCategory1.Name = "cmdCategory1";
            resourceManager.ApplyResources(this.cmdCategory1, "cmdCategory1");
            this.cmdSort1.Key = "cmdSort";
            this.cmdSort1.Name = "cmdSort1";
            resourceManager.ApplyResources(this.cmdSort1, "cmdSort1");
            this.cmdCategory.CommandStyle = CommandStyle.Image;
            this.cmdCategory.CommandType = CommandType.ToggleButton;
            resourceManager.ApplyResources(this.cmdCategory, "cmdCategory");
            this.cmdCategory.Key = "cmdCategory";
            this.cmdCategory.Name = "cmdCategory";
            this.cmdSort.CommandStyle = CommandStyle.Image;
            this.cmdSort.CommandType = CommandType.ToggleButton;
            resourceManager.ApplyResources(this.cmdSort, "cmdSort");
            this.cmdSort.Key = "cmdSort";
            this.cmdSort.Name = "cmdSort";
            this.tempImageList.ImageStream = (ImageListStreamer)resourceManager.GetObject("tempImageList.ImageStream");
            this.tempImageList.TransparentColor = Color.Magenta;
            this.tempImageList.Images.SetKeyName(0, "");
            this.tempImageList.Images.SetKeyName(1, "Copy.bmp");
            this.tempImageList.Images.SetKeyName(2, "Cut.bmp");
            this.tempImageList.Images.SetKeyName(3, "Delete.bmp");
            this.tempImageList.Images.SetKeyName(4, "Paste.bmp");
            this.tempImageList.Images.SetKeyName(5, "Help_Contents.bmp");
            this.tempImageList.Images.SetKeyName(6, "Properties_AlphabeticalAscending.bmp");
            this.tempImageList.Images.SetKeyName(7, "Properties_Categorized.bmp");
            this.LeftRebar1.CommandManager = this.uiCommandManager;
            resourceManager.ApplyResources(this.LeftRebar1, "LeftRebar1");
            this.LeftRebar1.Name = "LeftRebar1";
            this.RightRebar1.CommandManager = this.uiCommandManager;
            resourceManager.ApplyResources(this.RightRebar1, "RightRebar1");
            this.RightRebar1.Name = "RightRebar1";
            UICommandBarCollection uiCommandBarCollection = this.TopRebar2.CommandBars;
            UICommandBar[] commandBar = new UICommandBar[1];
            commandBar[0] = this.uiCommandBar2;
            uiCommandBarCollection.AddRange(commandBar);
            this.TopRebar2.CommandManager = this.uiCommandManager;
            this.TopRebar2.Controls.Add(this.uiCommandBar2);
            resourceManager.ApplyResources(this.TopRebar2, "TopRebar2");
            this.TopRebar2.Name = "TopRebar2";
            this.mainCommandManager.BottomRebar = this.BottomRebar1;
            UICommandBarCollection commandBars1 = this.mainCommandManager.CommandBars;
            UICommandBar[] uiCommandBarArray = new UICommandBar[1];
            uiCommandBarArray[0] = this.uiCommandBar1;
            commandBars1.AddRange(uiCommandBarArray);
            UICommandCollection uiCommandCollection1 = this.mainCommandManager.Commands;
            UICommand[] uiCommands2 = new UICommand[1];
            uiCommands2[0] = this.cmdEdit;
            uiCommandCollection1.AddRange(uiCommands2);
            this.mainCommandManager.ContainerControl = this;
            this.mainCommandManager.Id = new Guid("05b00362-f60b-455a-8b21-1eba728273e9");
            this.mainCommandManager.ImageList = this.tempImageList;
            this.mainCommandManager.LeftRebar = this.uiRebar1;
            this.mainCommandManager.RightRebar = this.uiRebar2;
            this.mainCommandManager.TopRebar = this.TopRebar1;
            this.uiCommandBar1.CommandBarType = CommandBarType.Menu;
            this.uiCommandBar1.CommandManager = this.mainCommandManager;
            UICommandCollection uiCommandCollection2 = this.uiCommandBar1.Commands;
            UICommand[] uiCommands3 = new UICommand[1];
            uiCommands3[0] = this.cmdEdit1;
            uiCommandCollection2.AddRange(uiCommands3);
            resourceManager.ApplyResources(this.uiCommandBar1, "uiCommandBar1");
            this.uiCommandBar1.Key = "MainMenu";
            this.uiCommandBar1.Name = "uiCommandBar1";
            this.cmdEdit1.Key = "cmdEdit";
            this.cmdEdit1.Name = "cmdEdit1";
            this.cmdEdit.Key = "cmdEdit";
            resourceManager.ApplyResources(this.cmdEdit, "cmdEdit");
            this.cmdEdit.MergeType = CommandMergeType.MergeItems;
            this.cmdEdit.Name = "cmdEdit";
            this.uiRebar1.CommandManager = this.mainCommandManager;
            resourceManager.ApplyResources(this.uiRebar1, "uiRebar1");
            this.uiRebar1.Name = "uiRebar1";
            this.uiRebar2.CommandManager = this.mainCommandManager;
            resourceManager.ApplyResources(this.uiRebar2, "uiRebar2");
            this.uiRebar2.Name = "uiRebar2";
            UICommandBarCollection uiCommandBarCollection1 = this.TopRebar1.CommandBars;
            UICommandBar[] uiCommandBarArray1 = new UICommandBar[1];
            uiCommandBarArray1[0] = this.uiCommandBar1;
            uiCommandBarCollection1.AddRange(uiCommandBarArray1);
            this.TopRebar1.CommandManager = this.mainCommandManager;
            this.TopRebar1.Controls.Add(this.uiCommandBar1);
            resourceManager.ApplyResources(this.TopRebar1, "TopRebar1");
            this.TopRebar1.Name = "TopRebar1";
            resourceManager.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Window;
            this.Controls.Add(this.propertyGrid);
            this.Controls.Add(this.TopRebar2);
            this.Controls.Add(this.TopRebar1);
            this.Name = "PconfPropView";
            ((ISupportInitialize)this.uiCommandManager).EndInit();
            ((ISupportInitialize)this.BottomRebar1).EndInit();
            ((ISupportInitialize)this.uiCommandBar2).EndInit();
            ((ISupportInitialize)this.LeftRebar1).EndInit();
            ((ISupportInitialize)this.RightRebar1).EndInit();
            ((ISupportInitialize)this.TopRebar2).EndInit();
            this.TopRebar2.ResumeLayout(false);
            ((ISupportInitialize)this.mainCommandManager).EndInit();
            ((ISupportInitialize)this.uiCommandBar1).EndInit();
            ((ISupportInitialize)this.uiRebar1).EndInit();
            ((ISupportInitialize)this.uiRebar2).EndInit();
            ((ISupportInitialize)this.TopRebar1).EndInit();
            this.TopRebar1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        public PropertyGrid PropertyGrid
        {
            get
            {
                return this.propertyGrid;
            }
        }
        public bool EnableOwnStyles
        {
            get
            {
                return this.showThemes;
            }
            set
            {
                this.showThemes = value;
                if (value)
                {
        			uiCommandBar1.UseThemes = Janus.Windows.UI.InheritableBoolean.Default;
        			uiCommandBar2.UseThemes = Janus.Windows.UI.InheritableBoolean.Default;
        			propertyGrid.BackColor =  Color.White;
        			propertyGrid.CategoryForeColor = Color.FromArgb(0, 0, 122);
        			propertyGrid.CommandsDisabledLinkColor = SystemColors.ControlDark;
        			propertyGrid.CommandsForeColor = Color.FromArgb(0, 0, 122);
        			propertyGrid.HelpBackColor = Color.FromArgb(219, 226, 233);
        			propertyGrid.HelpForeColor = Color.FromArgb(0, 0, 122);
        			propertyGrid.LineColor = Color.FromArgb(219, 226, 233);
        			propertyGrid.ViewBackColor = Color.White;
        			propertyGrid.ViewForeColor = Color.FromArgb(0, 0, 122);
                }
                else
                {
        			uiCommandBar1.UseThemes = Janus.Windows.UI.InheritableBoolean.False;
        			uiCommandBar2.UseThemes = Janus.Windows.UI.InheritableBoolean.False;
        			propertyGrid.BackColor = SystemColors.Window;
        			propertyGrid.CategoryForeColor = SystemColors.ControlText;
        			propertyGrid.CommandsDisabledLinkColor = Color.FromArgb(150, 151, 155);
        			propertyGrid.CommandsForeColor = SystemColors.ControlText;
        			propertyGrid.HelpBackColor = SystemColors.Control;
        			propertyGrid.HelpForeColor = SystemColors.ControlText;
        			propertyGrid.LineColor = SystemColors.InactiveBorder;
        			propertyGrid.ViewBackColor = SystemColors.Window;
        			propertyGrid.ViewForeColor = SystemColors.WindowText;
                }
            }
        }
        public object[] Properties
        {
          get
          {
            return this.propertyGrid.SelectedObjects;
          }
          set
          {
            this.propertyGrid.SelectedObjects = value;
          }
        }
    	public PconfPropView()
        {
            this.InitializeComponent();

            this.uiCommandManager_CommandClick(null, null);
        }
        public override UICommandManager ControlCommandManager
        {
            get
            {
                return this.mainCommandManager;
            }
        }
        private void uiCommandManager_CommandClick(object sender, CommandEventArgs e)
        {
            if (e == null)
            {
                this.cmdSort.Checked = Janus.Windows.UI.InheritableBoolean.False;
                this.cmdCategory.Checked = Janus.Windows.UI.InheritableBoolean.True;
                this.propertyGrid.PropertySort = PropertySort.Categorized;
            }
            else
            {
                if (e.Command.Key == "cmdSort")
                {
                    this.cmdCategory.Checked = Janus.Windows.UI.InheritableBoolean.False;
                    this.cmdSort.Checked = Janus.Windows.UI.InheritableBoolean.True;
                    this.propertyGrid.PropertySort = PropertySort.Alphabetical;
                }
                else
                {
                    this.cmdSort.Checked = Janus.Windows.UI.InheritableBoolean.False;
                    this.cmdCategory.Checked = Janus.Windows.UI.InheritableBoolean.True;
                    this.propertyGrid.PropertySort = PropertySort.Categorized;
                }
            }
        }
    }
}
