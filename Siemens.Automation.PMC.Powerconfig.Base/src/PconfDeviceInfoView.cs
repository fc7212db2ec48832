/*
 * Device information is shown in a read-only grid view built on PconfBaseGridEXView. The
 * constructor applies the designer layout, and SetSettings then sets which header controls and
 * toolbar commands are visible. Folder view changes, SaveSettings and LoadSettings are overridden
 * with empty bodies, so the view ignores them and keeps no layout between sessions.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Janus.Windows.GridEX;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using System.Drawing;
using Janus.Windows.UI.Dock;
using Siemens.Automation.PMC.Base;
using Siemens.Automation.PMC.Base.Interfaces;
using log4net;
using System.Reflection;
using System.Xml.Serialization;
using System.Resources;
using System.Windows;
using Siemens.Automation.PMC.Base.DOM.Common;
using Siemens.Automation.PMC.Base.Reporting;
using System.ServiceModel;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Base.Util;

namespace Siemens.Automation.PMC.Powerconfig.Base
{
    /// <summary>
    /// Read-only grid of device information; the designer layout disables editing.
    /// </summary>
    public class PconfDeviceInfoView : PconfBaseGridEXView
    {
        /// <summary>
        /// Named after the declaring type, which reflection finds when the type is initialized; no
        /// code in this class writes to it.
        /// </summary>
        public static readonly ILog logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        
        public PconfDeviceInfoView()           
        {
            // Sets the grid to read-only with multiple selection and one layout keyed "Elements",
            // and styles the toolbar, filter editor and close button from this type's resources.
            InitializeComponent();
        }

        /// <summary>
        /// Defining device info layout with view defined properties
        /// </summary>
        protected override void SetSettings()
        {
            // The title and close button are shown while the category label and combo box are
            // hidden, so this view offers no category choice.
            lblTitle.Visible = true;
            btnClose.Visible = true;
            cmbCategories.Visible = false;
            lblCategories.Visible = false;
            // Reached through the first command bar, so at least one bar must exist. Every command
            // of that bar's manager is hidden, leaving the toolbar empty.
            foreach (Janus.Windows.UI.CommandBars.UICommand command in this.uiCommandManager.CommandBars[0].CommandManager.Commands)
            {
                // An explicit False is used instead of the inheritable default, so the hidden
                // state does not depend on a parent setting.
                command.Visible = Janus.Windows.UI.InheritableBoolean.False;
            }
        }

        /// <summary>
        /// Overrides without calling the base, so a folder view change has no effect on this view.
        /// </summary>
        protected override void OnFolderViewChanged()
        {
            
        }

        /// <summary>
        /// Nothing is written, so grid layout changes are not kept between sessions.
        /// </summary>
        public override void SaveSettings(string layoutDir)
        {
            
        }

        /// <summary>
        /// Nothing is read, so the view always starts from the designer layout plus SetSettings.
        /// </summary>
        public override void LoadSettings(string layoutDir)
        {
          
        }
        #region Component Designer generated code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; base cleanup runs in both cases.
            if (disposing)
            {
                // InitializeComponent does not assign components, so without this check Dispose
                // would throw while it is still null.
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PconfDeviceInfoView));
            Janus.Windows.GridEX.GridEXLayout GridEX_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            Janus.Windows.GridEX.GridEXLayout GridEX_Layout_0 = new Janus.Windows.GridEX.GridEXLayout();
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
            this.GridEX.AllowColumnDrag = false;
            this.GridEX.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
            this.GridEX.AllowRemoveColumns = Janus.Windows.GridEX.InheritableBoolean.True;
            this.GridEX.BorderStyle = Janus.Windows.GridEX.BorderStyle.Sunken;            
            resources.ApplyResources(this.GridEX, "GridEX");
            this.GridEX.ColumnAutoResize = true;           
            resources.ApplyResources(GridEX_DesignTimeLayout, "GridEX_DesignTimeLayout");
            this.GridEX.DesignTimeLayout = GridEX_DesignTimeLayout;
            this.GridEX.ErrorImageIndex = -1;
            this.GridEX.GroupByBoxVisible = false;
            GridEX_Layout_0.Key = "Elements";
            resources.ApplyResources(GridEX_Layout_0, "GridEX_Layout_0");
            GridEX_Layout_0.Tag = "";
            this.GridEX.Layouts.AddRange(new Janus.Windows.GridEX.GridEXLayout[] {
            GridEX_Layout_0});
            this.GridEX.SelectedFormatStyle.BackColor = System.Drawing.Color.White;
            this.GridEX.SelectedFormatStyle.BackgroundGradientMode = Janus.Windows.GridEX.BackgroundGradientMode.BackwardDiagonal;
            this.GridEX.SelectionMode = Janus.Windows.GridEX.SelectionMode.MultipleSelection;
            // 
            // TopRebar1
            // 
            resources.ApplyResources(this.TopRebar1, "TopRebar1");
            this.uiCommandManager.EditContextMenu.SetUseJanusEditMenu(this.GridEX, true);
            this.uiCommandManager.ImageList = null;
           
            this.cmdGroupByBox.Checked = Janus.Windows.UI.InheritableBoolean.True;
            // 
            // uiToolBar
            // 
            resources.ApplyResources(this.uiToolBar, "uiToolBar");
            this.uiToolBar.ImageList = this.imgToolbar;
           
            this.cmdGroupByBox2.Checked = Janus.Windows.UI.InheritableBoolean.True;
            // 
            // FilterEditor1
            // 
            this.FilterEditor1.MinSize = new System.Drawing.Size(257, 43);
            resources.ApplyResources(this.FilterEditor1, "FilterEditor1");
          
            this.cmdFilter.Checked = Janus.Windows.UI.InheritableBoolean.False;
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
            this.imgToolbar.Images.SetKeyName(9, "");            
            // 
            // btnClose
            // 
            this.btnClose.FlatAppearance.BorderSize = 0;
           
            resources.ApplyResources(this.btnClose, "btnClose");
            // 
            // FilterCondisions
            // 
            this.FilterCondisions = null;
            // 
            // PconfDeviceInfoView
            // 
            this.Name = "PconfDeviceInfoView";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.GridEX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopRebar1)).EndInit();
            this.TopRebar1.ResumeLayout(false);
            this.TopRebar1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmHeader)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiCommandManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiToolBar)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
