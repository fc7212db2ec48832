namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench
{
    partial class MsgCategoryGridEXView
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MsgCategoryGridEXView));
            Janus.Windows.GridEX.GridEXLayout GridEX_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            Janus.Windows.GridEX.GridEXLayout gridEXLayout1 = new Janus.Windows.GridEX.GridEXLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridEX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopRebar1)).BeginInit();
            this.TopRebar1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmHeader)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiCommandManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiToolBar)).BeginInit();
            this.SuspendLayout();
            // 
            // GridEX
            // 
            this.GridEX.AllowChildTableGroups = true;
            this.GridEX.AllowRemoveColumns = Janus.Windows.GridEX.InheritableBoolean.True;
            this.GridEX.BorderStyle = Janus.Windows.GridEX.BorderStyle.SunkenLight3D;
            resources.ApplyResources(this.GridEX, "GridEX");
            resources.ApplyResources(GridEX_DesignTimeLayout, "GridEX_DesignTimeLayout");
            this.GridEX.DesignTimeLayout = GridEX_DesignTimeLayout;
            this.GridEX.GroupByBoxVisible = false;
            this.GridEX.KeepRowSettings = true;
            gridEXLayout1.Key = "Elements";
            resources.ApplyResources(gridEXLayout1, "GridEX_Layout_0");
            gridEXLayout1.Tag = "";
            this.GridEX.Layouts.AddRange(new Janus.Windows.GridEX.GridEXLayout[] {
            gridEXLayout1});
            this.GridEX.EditingCell += new Janus.Windows.GridEX.EditingCellEventHandler(this.GridEX_EditingCell);
            this.GridEX.FormattingRow += new Janus.Windows.GridEX.RowLoadEventHandler(this.GridEX_FormattingRow);
            // 
            // TopRebar1
            // 
            resources.ApplyResources(this.TopRebar1, "TopRebar1");
            // 
            // uiCommandManager
            // 
            this.uiCommandManager.EditContextMenu.SetUseJanusEditMenu(this.GridEX, true);
            // 
            // uiToolBar
            // 
            resources.ApplyResources(this.uiToolBar, "uiToolBar");
            // 
            // FilterEditor1
            // 
            this.FilterEditor1.AllowFilterByFieldValue = true;
            this.FilterEditor1.MinSize = new System.Drawing.Size(16, 43);
            resources.ApplyResources(this.FilterEditor1, "FilterEditor1");
            // 
            // imgToolbar
            // 
            this.imgToolbar.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgToolbar.ImageStream")));
            this.imgToolbar.Images.SetKeyName(0, "Grid_FieldGroup.bmp");
            this.imgToolbar.Images.SetKeyName(1, "Grid_BoxGroup.bmp");
            this.imgToolbar.Images.SetKeyName(2, "Grid_FieldChooser.bmp");
            this.imgToolbar.Images.SetKeyName(3, "Grid_AlignLeft.bmp");
            this.imgToolbar.Images.SetKeyName(4, "Grid_AlignMiddle.bmp");
            this.imgToolbar.Images.SetKeyName(5, "Grid_AlignRight.bmp");
            this.imgToolbar.Images.SetKeyName(6, "Properties_AlphabeticalAscending.bmp");
            this.imgToolbar.Images.SetKeyName(7, "Properties_AlphabeticalDescending.bmp");
            this.imgToolbar.Images.SetKeyName(8, "Filter.bmp");
            this.imgToolbar.Images.SetKeyName(9, "Excel_Export.bmp");
            this.imgToolbar.Images.SetKeyName(10, "Licenses.bmp");
            // 
            // MsgCategoryGridEXView
            // 
            this.Name = "MsgCategoryGridEXView";
            ((System.ComponentModel.ISupportInitialize)(this.GridEX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopRebar1)).EndInit();
            this.TopRebar1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cmHeader)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiCommandManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiToolBar)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
