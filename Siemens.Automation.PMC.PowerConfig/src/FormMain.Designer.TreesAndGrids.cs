namespace Siemens.Automation.PMC.PowerConfig
{
    using System;

    partial class FormMain
    {
        private void InitializeComponentPart6()
        {
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject5 = new DevExpress.Utils.SerializableAppearanceObject();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            this.dockPanelProject.CustomHeaderButtons.AddRange(new DevExpress.XtraBars.Docking2010.IButton[] {
            new DevExpress.XtraBars.Docking.CustomHeaderButton(((string)(resources.GetObject("dockPanelProject.CustomHeaderButtons"))), ((System.Drawing.Image)(resources.GetObject("dockPanelProject.CustomHeaderButtons1"))), ((int)(resources.GetObject("dockPanelProject.CustomHeaderButtons2"))), ((DevExpress.XtraBars.Docking2010.HorizontalImageLocation)(resources.GetObject("dockPanelProject.CustomHeaderButtons3"))), ((DevExpress.XtraBars.Docking2010.ButtonStyle)(resources.GetObject("dockPanelProject.CustomHeaderButtons4"))), ((string)(resources.GetObject("dockPanelProject.CustomHeaderButtons5"))), ((bool)(resources.GetObject("dockPanelProject.CustomHeaderButtons6"))), ((int)(resources.GetObject("dockPanelProject.CustomHeaderButtons7"))), ((bool)(resources.GetObject("dockPanelProject.CustomHeaderButtons8"))), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("dockPanelProject.CustomHeaderButtons9"))), ((bool)(resources.GetObject("dockPanelProject.CustomHeaderButtons10"))), ((bool)(resources.GetObject("dockPanelProject.CustomHeaderButtons11"))), ((bool)(resources.GetObject("dockPanelProject.CustomHeaderButtons12"))), ((DevExpress.Utils.AppearanceObject)(serializableAppearanceObject1)), this.imageCollectionExpand, resources.GetObject("dockPanelProject.CustomHeaderButtons13"), ((int)(resources.GetObject("dockPanelProject.CustomHeaderButtons14")))),
            new DevExpress.XtraBars.Docking.CustomHeaderButton(((string)(resources.GetObject("dockPanelProject.CustomHeaderButtons15"))), ((System.Drawing.Image)(resources.GetObject("dockPanelProject.CustomHeaderButtons16"))), ((int)(resources.GetObject("dockPanelProject.CustomHeaderButtons17"))), ((DevExpress.XtraBars.Docking2010.HorizontalImageLocation)(resources.GetObject("dockPanelProject.CustomHeaderButtons18"))), ((DevExpress.XtraBars.Docking2010.ButtonStyle)(resources.GetObject("dockPanelProject.CustomHeaderButtons19"))), ((string)(resources.GetObject("dockPanelProject.CustomHeaderButtons20"))), ((bool)(resources.GetObject("dockPanelProject.CustomHeaderButtons21"))), ((int)(resources.GetObject("dockPanelProject.CustomHeaderButtons22"))), ((bool)(resources.GetObject("dockPanelProject.CustomHeaderButtons23"))), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("dockPanelProject.CustomHeaderButtons24"))), ((bool)(resources.GetObject("dockPanelProject.CustomHeaderButtons25"))), ((bool)(resources.GetObject("dockPanelProject.CustomHeaderButtons26"))), ((bool)(resources.GetObject("dockPanelProject.CustomHeaderButtons27"))), ((DevExpress.Utils.AppearanceObject)(serializableAppearanceObject2)), this.imageCollectionCollapse, resources.GetObject("dockPanelProject.CustomHeaderButtons28"), ((int)(resources.GetObject("dockPanelProject.CustomHeaderButtons29")))),
            });
            this.dockPanelProject.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.dockPanelProject.ID = new System.Guid("d8e7fd3a-22e2-4173-9452-8d18674806e2");
            this.dockPanelProject.Image = ((System.Drawing.Image)(resources.GetObject("dockPanelProject.Image")));
            this.dockPanelProject.Name = "dockPanelProject";
            this.dockPanelProject.OriginalSize = new System.Drawing.Size(150, 284);
            this.helpProvider.SetShowHelp(this.dockPanelProject, ((bool)(resources.GetObject("dockPanelProject.ShowHelp"))));
            this.dockPanelProject.CustomButtonClick += new DevExpress.XtraBars.Docking2010.ButtonEventHandler(this.dockPanelProject_CustomButtonClick);
            this.dockPanelProject.CustomButtonUnchecked += new DevExpress.XtraBars.Docking2010.ButtonEventHandler(this.dockPanelGatewayTopology_CustomButtonCheckedUnchecked);
            this.dockPanelProject.CustomButtonChecked += new DevExpress.XtraBars.Docking2010.ButtonEventHandler(this.dockPanelGatewayTopology_CustomButtonCheckedUnchecked);
            // 
                // dockPanelProject_Container
                // 
                resources.ApplyResources(this.dockPanelProject_Container, "dockPanelProject_Container");
                this.defaultToolTipController.SetAllowHtmlText(this.dockPanelProject_Container, ((DevExpress.Utils.DefaultBoolean)(resources.GetObject("dockPanelProject_Container.AllowHtmlText"))));
                this.dockPanelProject_Container.Controls.Add(this.treeListProject);
                this.dockPanelProject_Container.Name = "dockPanelProject_Container";
                this.helpProvider.SetShowHelp(this.dockPanelProject_Container, ((bool)(resources.GetObject("dockPanelProject_Container.ShowHelp"))));
                // 
                // treeListProject
                // 
                resources.ApplyResources(this.treeListProject, "treeListProject");
                this.treeListProject.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
                this.treeListProject.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.colNameProject});
                this.treeListProject.DataSource = this.bindingSourceProjectItemHandle;
                this.helpProvider.SetHelpKeyword(this.treeListProject, resources.GetString("treeListProject.HelpKeyword"));
                this.helpProvider.SetHelpNavigator(this.treeListProject, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("treeListProject.HelpNavigator"))));
                this.treeListProject.KeyFieldName = "ObjectId";
                this.treeListProject.LookAndFeel.SkinName = "Siemens";
                this.treeListProject.Name = "treeListProject";
                this.treeListProject.OptionsBehavior.CanCloneNodesOnDrop = true;
                this.treeListProject.OptionsBehavior.DragNodes = true;
                this.treeListProject.OptionsBehavior.Editable = false;
                this.treeListProject.OptionsBehavior.EnableFiltering = true;
                this.treeListProject.OptionsBehavior.ImmediateEditor = false;
                this.treeListProject.OptionsBehavior.ShowEditorOnMouseUp = true;
                this.treeListProject.OptionsFilter.FilterMode = DevExpress.XtraTreeList.FilterMode.Smart;
                this.treeListProject.OptionsMenu.EnableFooterMenu = false;
                this.treeListProject.OptionsNavigation.MoveOnEdit = false;
                this.treeListProject.OptionsSelection.EnableAppearanceFocusedCell = false;
                this.treeListProject.OptionsSelection.MultiSelect = true;
                this.treeListProject.OptionsView.ShowColumns = false;
                this.treeListProject.OptionsView.ShowFilterPanelMode = DevExpress.XtraTreeList.ShowFilterPanelMode.Never;
                this.treeListProject.OptionsView.ShowHorzLines = false;
                this.treeListProject.OptionsView.ShowIndicator = false;
                this.treeListProject.OptionsView.ShowVertLines = false;
                this.treeListProject.ParentFieldName = "ParentId";
                this.helpProvider.SetShowHelp(this.treeListProject, ((bool)(resources.GetObject("treeListProject.ShowHelp"))));
                this.treeListProject.GetSelectImage += new DevExpress.XtraTreeList.GetSelectImageEventHandler(this.treeList2_GetSelectImage);
                this.treeListProject.NodeCellStyle += new DevExpress.XtraTreeList.GetCustomNodeCellStyleEventHandler(this.treeListProject_NodeCellStyle);
                this.treeListProject.CompareNodeValues += new DevExpress.XtraTreeList.CompareNodeValuesEventHandler(this.treeList_CompareNodeValues);
                this.treeListProject.ValidatingEditor += new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(this.treeListProject_ValidatingEditor);
                this.treeListProject.SelectionChanged += new EventHandler(this.treeList_SelectionChanged);
                this.treeListProject.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.treeListProject_FocusedNodeChanged);
                this.treeListProject.CalcNodeDragImageIndex += new DevExpress.XtraTreeList.CalcNodeDragImageIndexEventHandler(this.treeListProject_CalcNodeDragImageIndex);
                this.treeListProject.HiddenEditor += new EventHandler(this.treeList_HiddenEditor);
                this.treeListProject.CustomDrawNodeImages += new DevExpress.XtraTreeList.CustomDrawNodeImagesEventHandler(this.treeList_CustomDrawNodeImages);
                this.treeListProject.DragDrop += new System.Windows.Forms.DragEventHandler(this.treeListProject_DragDrop);
                this.treeListProject.DragEnter += new System.Windows.Forms.DragEventHandler(this.treeListProject_DragEnter);
                this.treeListProject.DragOver += new System.Windows.Forms.DragEventHandler(this.treeListProject_DragOver);
                this.treeListProject.DragLeave += new EventHandler(this.treeListProject_DragLeave);
                this.treeListProject.Paint += new System.Windows.Forms.PaintEventHandler(this.treeListProject_Paint);
                this.treeListProject.Enter += new EventHandler(this.treeListProject_Enter);
                this.treeListProject.Leave += new EventHandler(this.treeListProject_Leave);
                this.treeListProject.MouseUp += new System.Windows.Forms.MouseEventHandler(this.treeListProject_MouseUp);
                // 
                // colNameProject
                // 
                resources.ApplyResources(this.colNameProject, "colNameProject");
                this.colNameProject.FieldName = "Name";
                this.colNameProject.Name = "colNameProject";
                this.colNameProject.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
                // 
                // imageCollectionExpand
                // 
                resources.ApplyResources(this.imageCollectionExpand, "imageCollectionExpand");
                this.imageCollectionExpand.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollectionExpand.ImageStream")));
                this.imageCollectionExpand.Images.SetKeyName(0, "Expand1.png");
                this.imageCollectionExpand.Images.SetKeyName(1, "Expand2.png");
                this.imageCollectionExpand.Images.SetKeyName(2, "Expand2.png");
                this.imageCollectionExpand.Images.SetKeyName(3, "Expand2.png");
                this.imageCollectionExpand.Images.SetKeyName(4, "Expand2.png");
                // 
                // imageCollectionCollapse
                // 
                resources.ApplyResources(this.imageCollectionCollapse, "imageCollectionCollapse");
                this.imageCollectionCollapse.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollectionCollapse.ImageStream")));
                this.imageCollectionCollapse.Images.SetKeyName(0, "Collapse1.png");
                this.imageCollectionCollapse.Images.SetKeyName(1, "Collapse2.png");
                this.imageCollectionCollapse.Images.SetKeyName(2, "Collapse2.png");
                this.imageCollectionCollapse.Images.SetKeyName(3, "Collapse2.png");
                this.imageCollectionCollapse.Images.SetKeyName(4, "Collapse2.png");
                // 
                // dockPanelGatewayTopology
                // 
                resources.ApplyResources(this.dockPanelGatewayTopology, "dockPanelGatewayTopology");
                this.dockPanelGatewayTopology.Controls.Add(this.dockPanelGatewayTopology_Container);
                this.dockPanelGatewayTopology.CustomHeaderButtons.AddRange(new DevExpress.XtraBars.Docking2010.IButton[] {
            new DevExpress.XtraBars.Docking.CustomHeaderButton(((string)(resources.GetObject("dockPanelGatewayTopology.CustomHeaderButtons"))), ((System.Drawing.Image)(resources.GetObject("dockPanelGatewayTopology.CustomHeaderButtons1"))), ((int)(resources.GetObject("dockPanelGatewayTopology.CustomHeaderButtons2"))), ((DevExpress.XtraBars.Docking2010.HorizontalImageLocation)(resources.GetObject("dockPanelGatewayTopology.CustomHeaderButtons3"))), ((DevExpress.XtraBars.Docking2010.ButtonStyle)(resources.GetObject("dockPanelGatewayTopology.CustomHeaderButtons4"))), ((string)(resources.GetObject("dockPanelGatewayTopology.CustomHeaderButtons5"))), ((bool)(resources.GetObject("dockPanelGatewayTopology.CustomHeaderButtons6"))), ((int)(resources.GetObject("dockPanelGatewayTopology.CustomHeaderButtons7"))), ((bool)(resources.GetObject("dockPanelGatewayTopology.CustomHeaderButtons8"))), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("dockPanelGatewayTopology.CustomHeaderButtons9"))), ((bool)(resources.GetObject("dockPanelGatewayTopology.CustomHeaderButtons10"))), ((bool)(resources.GetObject("dockPanelGatewayTopology.CustomHeaderButtons11"))), ((bool)(resources.GetObject("dockPanelGatewayTopology.CustomHeaderButtons12"))), ((DevExpress.Utils.AppearanceObject)(serializableAppearanceObject3)), this.imageCollectionGWStatus, resources.GetObject("dockPanelGatewayTopology.CustomHeaderButtons13"), ((int)(resources.GetObject("dockPanelGatewayTopology.CustomHeaderButtons14")))),
            new DevExpress.XtraBars.Docking.CustomHeaderButton(((string)(resources.GetObject("dockPanelGatewayTopology.CustomHeaderButtons15"))), ((System.Drawing.Image)(resources.GetObject("dockPanelGatewayTopology.CustomHeaderButtons16"))), ((int)(resources.GetObject("dockPanelGatewayTopology.CustomHeaderButtons17"))), ((DevExpress.XtraBars.Docking2010.HorizontalImageLocation)(resources.GetObject("dockPanelGatewayTopology.CustomHeaderButtons18"))), ((DevExpress.XtraBars.Docking2010.ButtonStyle)(resources.GetObject("dockPanelGatewayTopology.CustomHeaderButtons19"))), ((string)(resources.GetObject("dockPanelGatewayTopology.CustomHeaderButtons20"))), ((bool)(resources.GetObject("dockPanelGatewayTopology.CustomHeaderButtons21"))), ((int)(resources.GetObject("dockPanelGatewayTopology.CustomHeaderButtons22"))), ((bool)(resources.GetObject("dockPanelGatewayTopology.CustomHeaderButtons23"))), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("dockPanelGatewayTopology.CustomHeaderButtons24"))), ((bool)(resources.GetObject("dockPanelGatewayTopology.CustomHeaderButtons25"))), ((bool)(resources.GetObject("dockPanelGatewayTopology.CustomHeaderButtons26"))), ((bool)(resources.GetObject("dockPanelGatewayTopology.CustomHeaderButtons27"))), ((DevExpress.Utils.AppearanceObject)(serializableAppearanceObject4)), this.imageCollectionExpand, resources.GetObject("dockPanelGatewayTopology.CustomHeaderButtons28"), ((int)(resources.GetObject("dockPanelGatewayTopology.CustomHeaderButtons29")))),
            new DevExpress.XtraBars.Docking.CustomHeaderButton(((string)(resources.GetObject("dockPanelGatewayTopology.CustomHeaderButtons30"))), ((System.Drawing.Image)(resources.GetObject("dockPanelGatewayTopology.CustomHeaderButtons31"))), ((int)(resources.GetObject("dockPanelGatewayTopology.CustomHeaderButtons32"))), ((DevExpress.XtraBars.Docking2010.HorizontalImageLocation)(resources.GetObject("dockPanelGatewayTopology.CustomHeaderButtons33"))), ((DevExpress.XtraBars.Docking2010.ButtonStyle)(resources.GetObject("dockPanelGatewayTopology.CustomHeaderButtons34"))), ((string)(resources.GetObject("dockPanelGatewayTopology.CustomHeaderButtons35"))), ((bool)(resources.GetObject("dockPanelGatewayTopology.CustomHeaderButtons36"))), ((int)(resources.GetObject("dockPanelGatewayTopology.CustomHeaderButtons37"))), ((bool)(resources.GetObject("dockPanelGatewayTopology.CustomHeaderButtons38"))), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("dockPanelGatewayTopology.CustomHeaderButtons39"))), ((bool)(resources.GetObject("dockPanelGatewayTopology.CustomHeaderButtons40"))), ((bool)(resources.GetObject("dockPanelGatewayTopology.CustomHeaderButtons41"))), ((bool)(resources.GetObject("dockPanelGatewayTopology.CustomHeaderButtons42"))), ((DevExpress.Utils.AppearanceObject)(serializableAppearanceObject5)), this.imageCollectionCollapse, resources.GetObject("dockPanelGatewayTopology.CustomHeaderButtons43"), ((int)(resources.GetObject("dockPanelGatewayTopology.CustomHeaderButtons44")))),
            });
            this.dockPanelGatewayTopology.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.dockPanelGatewayTopology.ID = new System.Guid("4e51489e-ee1e-4741-bba1-96d64d580325");
            this.dockPanelGatewayTopology.Image = ((System.Drawing.Image)(resources.GetObject("dockPanelGatewayTopology.Image")));
            this.dockPanelGatewayTopology.Name = "dockPanelGatewayTopology";
            this.dockPanelGatewayTopology.OriginalSize = new System.Drawing.Size(150, 284);
            this.helpProvider.SetShowHelp(this.dockPanelGatewayTopology, ((bool)(resources.GetObject("dockPanelGatewayTopology.ShowHelp"))));
            this.dockPanelGatewayTopology.CustomButtonClick += new DevExpress.XtraBars.Docking2010.ButtonEventHandler(this.dockPanelGatewayTopology_CustomButtonClick);
            this.dockPanelGatewayTopology.CustomButtonUnchecked += new DevExpress.XtraBars.Docking2010.ButtonEventHandler(this.dockPanelGatewayTopology_CustomButtonCheckedUnchecked);
            this.dockPanelGatewayTopology.CustomButtonChecked += new DevExpress.XtraBars.Docking2010.ButtonEventHandler(this.dockPanelGatewayTopology_CustomButtonCheckedUnchecked);
            // 
                // dockPanelGatewayTopology_Container
                // 
                resources.ApplyResources(this.dockPanelGatewayTopology_Container, "dockPanelGatewayTopology_Container");
                this.defaultToolTipController.SetAllowHtmlText(this.dockPanelGatewayTopology_Container, ((DevExpress.Utils.DefaultBoolean)(resources.GetObject("dockPanelGatewayTopology_Container.AllowHtmlText"))));
                this.dockPanelGatewayTopology_Container.Controls.Add(this.treeListGatewayHierarchy);
                this.dockPanelGatewayTopology_Container.Name = "dockPanelGatewayTopology_Container";
                this.helpProvider.SetShowHelp(this.dockPanelGatewayTopology_Container, ((bool)(resources.GetObject("dockPanelGatewayTopology_Container.ShowHelp"))));
                // 
                // treeListGatewayHierarchy
                // 
                resources.ApplyResources(this.treeListGatewayHierarchy, "treeListGatewayHierarchy");
                this.treeListGatewayHierarchy.AllowDrop = true;
                this.treeListGatewayHierarchy.Appearance.FocusedCell.BackColor = ((System.Drawing.Color)(resources.GetObject("treeListGatewayHierarchy.Appearance.FocusedCell.BackColor")));
                this.treeListGatewayHierarchy.Appearance.FocusedCell.Options.UseBackColor = true;
                this.treeListGatewayHierarchy.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
                this.treeListGatewayHierarchy.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.colNameGatewayHierarchy});
                this.treeListGatewayHierarchy.DataSource = this.bindingSourceProjectItemHandleGatewayHierarchy;
                this.helpProvider.SetHelpKeyword(this.treeListGatewayHierarchy, resources.GetString("treeListGatewayHierarchy.HelpKeyword"));
                this.helpProvider.SetHelpNavigator(this.treeListGatewayHierarchy, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("treeListGatewayHierarchy.HelpNavigator"))));
                this.treeListGatewayHierarchy.KeyFieldName = "ObjectId";
                this.treeListGatewayHierarchy.LookAndFeel.SkinName = "Siemens";
                this.treeListGatewayHierarchy.Name = "treeListGatewayHierarchy";
                this.treeListGatewayHierarchy.OptionsBehavior.CanCloneNodesOnDrop = true;
                this.treeListGatewayHierarchy.OptionsBehavior.DragNodes = true;
                this.treeListGatewayHierarchy.OptionsBehavior.Editable = false;
                this.treeListGatewayHierarchy.OptionsBehavior.EnableFiltering = true;
                this.treeListGatewayHierarchy.OptionsBehavior.ImmediateEditor = false;
                this.treeListGatewayHierarchy.OptionsBehavior.ShowEditorOnMouseUp = true;
                this.treeListGatewayHierarchy.OptionsFilter.FilterMode = DevExpress.XtraTreeList.FilterMode.Extended;
                this.treeListGatewayHierarchy.OptionsMenu.EnableFooterMenu = false;
                this.treeListGatewayHierarchy.OptionsNavigation.MoveOnEdit = false;
                this.treeListGatewayHierarchy.OptionsSelection.EnableAppearanceFocusedCell = false;
                this.treeListGatewayHierarchy.OptionsSelection.MultiSelect = true;
                this.treeListGatewayHierarchy.OptionsView.ExpandButtonCentered = false;
                this.treeListGatewayHierarchy.OptionsView.ShowColumns = false;
                this.treeListGatewayHierarchy.OptionsView.ShowFilterPanelMode = DevExpress.XtraTreeList.ShowFilterPanelMode.Never;
                this.treeListGatewayHierarchy.OptionsView.ShowHorzLines = false;
                this.treeListGatewayHierarchy.OptionsView.ShowIndicator = false;
                this.treeListGatewayHierarchy.OptionsView.ShowPreview = true;
                this.treeListGatewayHierarchy.OptionsView.ShowVertLines = false;
                this.treeListGatewayHierarchy.ParentFieldName = "GatewayParentId";
                this.helpProvider.SetShowHelp(this.treeListGatewayHierarchy, ((bool)(resources.GetObject("treeListGatewayHierarchy.ShowHelp"))));
                this.treeListGatewayHierarchy.GetSelectImage += new DevExpress.XtraTreeList.GetSelectImageEventHandler(this.treeList2_GetSelectImage);
                this.treeListGatewayHierarchy.GetPreviewText += new DevExpress.XtraTreeList.GetPreviewTextEventHandler(this.treeListGatewayHierarchy_GetPreviewText);
                this.treeListGatewayHierarchy.NodeCellStyle += new DevExpress.XtraTreeList.GetCustomNodeCellStyleEventHandler(this.treeListGatewayHierarchy_NodeCellStyle);
                this.treeListGatewayHierarchy.CompareNodeValues += new DevExpress.XtraTreeList.CompareNodeValuesEventHandler(this.treeList_CompareNodeValues);
                this.treeListGatewayHierarchy.ValidatingEditor += new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(this.treeListGatewayHierarchy_ValidatingEditor);
                this.treeListGatewayHierarchy.SelectionChanged += new EventHandler(this.treeList_SelectionChanged);
                this.treeListGatewayHierarchy.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.treeListGatewayHierarchy_FocusedNodeChanged);
                this.treeListGatewayHierarchy.CalcNodeDragImageIndex += new DevExpress.XtraTreeList.CalcNodeDragImageIndexEventHandler(this.treeListGatewayHierarchy_CalcNodeDragImageIndex);
                this.treeListGatewayHierarchy.HiddenEditor += new EventHandler(this.treeList_HiddenEditor);
                this.treeListGatewayHierarchy.CustomDrawNodeImages += new DevExpress.XtraTreeList.CustomDrawNodeImagesEventHandler(this.treeList_CustomDrawNodeImages);
                this.treeListGatewayHierarchy.DragDrop += new System.Windows.Forms.DragEventHandler(this.treeListGatewayHierarchy_DragDrop);
                this.treeListGatewayHierarchy.DragEnter += new System.Windows.Forms.DragEventHandler(this.treeListGatewayHierarchy_DragEnter);
                this.treeListGatewayHierarchy.DragOver += new System.Windows.Forms.DragEventHandler(this.treeListGatewayHierarchy_DragOver);
                this.treeListGatewayHierarchy.DragLeave += new EventHandler(this.treeListGatewayHierarchy_DragLeave);
                this.treeListGatewayHierarchy.Paint += new System.Windows.Forms.PaintEventHandler(this.treeListGatewayHierarchy_Paint);
                this.treeListGatewayHierarchy.Enter += new EventHandler(this.treeListGatewayHierarchy_Enter);
                this.treeListGatewayHierarchy.Leave += new EventHandler(this.treeListGatewayHierarchy_Leave);
                this.treeListGatewayHierarchy.MouseUp += new System.Windows.Forms.MouseEventHandler(this.treeListGatewayHierarchy_MouseUp);
                // 
                // colNameGatewayHierarchy
                // 
                resources.ApplyResources(this.colNameGatewayHierarchy, "colNameGatewayHierarchy");
                this.colNameGatewayHierarchy.FieldName = "Name";
                this.colNameGatewayHierarchy.Name = "colNameGatewayHierarchy";
                this.colNameGatewayHierarchy.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
                // 
                // bindingSourceProjectItemHandleGatewayHierarchy
                // 
                this.bindingSourceProjectItemHandleGatewayHierarchy.Filter = "[TypeId] <> \'Project\' And [TypeId] <> \'Folder\'";
                // 
                // imageCollectionGWStatus
                // 
                resources.ApplyResources(this.imageCollectionGWStatus, "imageCollectionGWStatus");
                this.imageCollectionGWStatus.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollectionGWStatus.ImageStream")));
                this.imageCollectionGWStatus.Images.SetKeyName(0, "GWDetails1.png");
                this.imageCollectionGWStatus.Images.SetKeyName(1, "GWDetails2.png");
                this.imageCollectionGWStatus.Images.SetKeyName(2, "GWDetails2.png");
                this.imageCollectionGWStatus.Images.SetKeyName(3, "GWDetails2.png");
                this.imageCollectionGWStatus.Images.SetKeyName(4, "GWDetails2.png");
                // 
                // panelContainerDetails
                // 
                this.panelContainerDetails.ActiveChild = this.dockPanelSystemTrace;
                this.panelContainerDetails.Controls.Add(this.dockPanelSystemTrace);
                this.panelContainerDetails.Controls.Add(this.dockPanelChecks);
                this.panelContainerDetails.Controls.Add(this.dockPanelQuickSearch);
                this.panelContainerDetails.Dock = DevExpress.XtraBars.Docking.DockingStyle.Bottom;
                this.panelContainerDetails.FloatVertical = true;
                this.panelContainerDetails.ID = new System.Guid("cfc42249-87c6-4787-a882-31c0e733bda3");
                resources.ApplyResources(this.panelContainerDetails, "panelContainerDetails");
                this.panelContainerDetails.Name = "panelContainerDetails";
                this.panelContainerDetails.OriginalSize = new System.Drawing.Size(200, 200);
                this.helpProvider.SetShowHelp(this.panelContainerDetails, ((bool)(resources.GetObject("panelContainerDetails.ShowHelp"))));
                this.panelContainerDetails.Tabbed = true;
                // 
                // dockPanelSystemTrace
                // 
                resources.ApplyResources(this.dockPanelSystemTrace, "dockPanelSystemTrace");
                this.dockPanelSystemTrace.Controls.Add(this.controlContainer4);
                this.dockPanelSystemTrace.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
                this.dockPanelSystemTrace.FloatVertical = true;
                this.dockPanelSystemTrace.ID = new System.Guid("68ede33d-b8aa-4c4c-97b1-3bf655d9d06f");
                this.dockPanelSystemTrace.Image = ((System.Drawing.Image)(resources.GetObject("dockPanelSystemTrace.Image")));
                this.dockPanelSystemTrace.Name = "dockPanelSystemTrace";
                this.dockPanelSystemTrace.OriginalSize = new System.Drawing.Size(682, 110);
                this.helpProvider.SetShowHelp(this.dockPanelSystemTrace, ((bool)(resources.GetObject("dockPanelSystemTrace.ShowHelp"))));
                // 
                // controlContainer4
                // 
                this.defaultToolTipController.SetAllowHtmlText(this.controlContainer4, ((DevExpress.Utils.DefaultBoolean)(resources.GetObject("controlContainer4.AllowHtmlText"))));
                this.controlContainer4.Controls.Add(this.gridControlSystemTrace);
                this.controlContainer4.Controls.Add(this.standaloneBarDockControlSystemTrace);
                resources.ApplyResources(this.controlContainer4, "controlContainer4");
                this.controlContainer4.Name = "controlContainer4";
                this.helpProvider.SetShowHelp(this.controlContainer4, ((bool)(resources.GetObject("controlContainer4.ShowHelp"))));
                // 
                // gridControlSystemTrace
                // 
                this.gridControlSystemTrace.DataSource = this.bindingSourceTraceMessage;
                resources.ApplyResources(this.gridControlSystemTrace, "gridControlSystemTrace");
                this.gridControlSystemTrace.EmbeddedNavigator.Margin = ((System.Windows.Forms.Padding)(resources.GetObject("gridControlSystemTrace.EmbeddedNavigator.Margin")));
                this.helpProvider.SetHelpKeyword(this.gridControlSystemTrace, resources.GetString("gridControlSystemTrace.HelpKeyword"));
                this.helpProvider.SetHelpNavigator(this.gridControlSystemTrace, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("gridControlSystemTrace.HelpNavigator"))));
                this.gridControlSystemTrace.MainView = this.gridViewSystemTrace;
                this.gridControlSystemTrace.MenuManager = this.barManager;
                this.gridControlSystemTrace.Name = "gridControlSystemTrace";
                this.gridControlSystemTrace.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemTextEditSytemTraceTime,
            this.repositoryItemTextEditTraceMessage,
            this.repositoryItemImageComboBoxSystemTraceType});
                this.helpProvider.SetShowHelp(this.gridControlSystemTrace, ((bool)(resources.GetObject("gridControlSystemTrace.ShowHelp"))));
                this.gridControlSystemTrace.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewSystemTrace});
                // 
                // gridViewSystemTrace
                // 
                this.gridViewSystemTrace.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colSystemTraceType,
            this.colSystemTraceTime,
            this.colSystemTraceMessage});
                this.gridViewSystemTrace.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
                this.gridViewSystemTrace.GridControl = this.gridControlSystemTrace;
                this.gridViewSystemTrace.Name = "gridViewSystemTrace";
                this.gridViewSystemTrace.OptionsBehavior.AutoPopulateColumns = false;
                this.gridViewSystemTrace.OptionsBehavior.CopyToClipboardWithColumnHeaders = false;
                this.gridViewSystemTrace.OptionsBehavior.Editable = false;
                this.gridViewSystemTrace.OptionsBehavior.ReadOnly = true;
                this.gridViewSystemTrace.OptionsSelection.EnableAppearanceFocusedCell = false;
                this.gridViewSystemTrace.OptionsSelection.MultiSelect = true;
                this.gridViewSystemTrace.OptionsView.ShowGroupPanel = false;
                this.gridViewSystemTrace.OptionsView.ShowIndicator = false;
                this.gridViewSystemTrace.PopupMenuShowing += new DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler(this.gridViewSystemTrace_PopupMenuShowing);
                this.gridViewSystemTrace.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.gridViewSystemTrace_SelectionChanged);
                this.gridViewSystemTrace.DoubleClick += new EventHandler(this.gridViewSystemTrace_DoubleClick);
                this.gridViewSystemTrace.LostFocus += new EventHandler(this.gridViewSystemTrace_LostFocus);
                this.gridViewSystemTrace.GotFocus += new EventHandler(this.gridViewSystemTrace_GotFocus);
                // 
                // colSystemTraceType
                // 
                resources.ApplyResources(this.colSystemTraceType, "colSystemTraceType");
                this.colSystemTraceType.ColumnEdit = this.repositoryItemImageComboBoxSystemTraceType;
                this.colSystemTraceType.FieldName = "Type";
                this.colSystemTraceType.FieldNameSortGroup = "Type";
                this.colSystemTraceType.Name = "colSystemTraceType";
                // 
                // repositoryItemImageComboBoxSystemTraceType
                // 
                resources.ApplyResources(this.repositoryItemImageComboBoxSystemTraceType, "repositoryItemImageComboBoxSystemTraceType");
                this.repositoryItemImageComboBoxSystemTraceType.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemImageComboBoxSystemTraceType.Buttons"))))});
                this.repositoryItemImageComboBoxSystemTraceType.LargeImages = this.imageListTraceTypes;
                this.repositoryItemImageComboBoxSystemTraceType.Name = "repositoryItemImageComboBoxSystemTraceType";
                this.repositoryItemImageComboBoxSystemTraceType.SmallImages = this.imageListTraceTypes;
                // 
                // imageListTraceTypes
                // 
                this.imageListTraceTypes.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListTraceTypes.ImageStream")));
                this.imageListTraceTypes.TransparentColor = System.Drawing.Color.Transparent;
                this.imageListTraceTypes.Images.SetKeyName(0, "Information");
                this.imageListTraceTypes.Images.SetKeyName(1, "Warning");
                this.imageListTraceTypes.Images.SetKeyName(2, "Error");
                // 
                // colSystemTraceTime
                // 
                resources.ApplyResources(this.colSystemTraceTime, "colSystemTraceTime");
                this.colSystemTraceTime.ColumnEdit = this.repositoryItemTextEditSytemTraceTime;
                this.colSystemTraceTime.FieldName = "Time";
                this.colSystemTraceTime.Name = "colSystemTraceTime";
                this.colSystemTraceTime.OptionsColumn.ReadOnly = true;
                // 
                // repositoryItemTextEditSytemTraceTime
                // 
                resources.ApplyResources(this.repositoryItemTextEditSytemTraceTime, "repositoryItemTextEditSytemTraceTime");
                this.repositoryItemTextEditSytemTraceTime.Mask.IgnoreMaskBlank = ((bool)(resources.GetObject("repositoryItemTextEditSytemTraceTime.Mask.IgnoreMaskBlank")));
                this.repositoryItemTextEditSytemTraceTime.Mask.SaveLiteral = ((bool)(resources.GetObject("repositoryItemTextEditSytemTraceTime.Mask.SaveLiteral")));
                this.repositoryItemTextEditSytemTraceTime.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("repositoryItemTextEditSytemTraceTime.Mask.ShowPlaceHolders")));
                this.repositoryItemTextEditSytemTraceTime.Name = "repositoryItemTextEditSytemTraceTime";
                // 
                // colSystemTraceMessage
                // 
                resources.ApplyResources(this.colSystemTraceMessage, "colSystemTraceMessage");
                this.colSystemTraceMessage.ColumnEdit = this.repositoryItemTextEditTraceMessage;
                this.colSystemTraceMessage.FieldName = "Message";
                this.colSystemTraceMessage.Name = "colSystemTraceMessage";
                this.colSystemTraceMessage.OptionsColumn.ReadOnly = true;
                // 
                // repositoryItemTextEditTraceMessage
                // 
                resources.ApplyResources(this.repositoryItemTextEditTraceMessage, "repositoryItemTextEditTraceMessage");
                this.repositoryItemTextEditTraceMessage.Name = "repositoryItemTextEditTraceMessage";
                // 
                // dockPanelChecks
                // 
                resources.ApplyResources(this.dockPanelChecks, "dockPanelChecks");
                this.dockPanelChecks.Controls.Add(this.dockPanelSystemTraceContainer);
                this.dockPanelChecks.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
                this.dockPanelChecks.FloatVertical = true;
                this.helpProvider.SetHelpNavigator(this.dockPanelChecks, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("dockPanelChecks.HelpNavigator"))));
                this.dockPanelChecks.ID = new System.Guid("d17f2663-512b-4fb8-adef-fe4cdb7629e1");
                this.dockPanelChecks.Image = ((System.Drawing.Image)(resources.GetObject("dockPanelChecks.Image")));
                this.dockPanelChecks.Name = "dockPanelChecks";
                this.dockPanelChecks.OriginalSize = new System.Drawing.Size(682, 110);
                this.helpProvider.SetShowHelp(this.dockPanelChecks, ((bool)(resources.GetObject("dockPanelChecks.ShowHelp"))));
                // 
                // dockPanelSystemTraceContainer
                // 
                this.defaultToolTipController.SetAllowHtmlText(this.dockPanelSystemTraceContainer, ((DevExpress.Utils.DefaultBoolean)(resources.GetObject("dockPanelSystemTraceContainer.AllowHtmlText"))));
                this.dockPanelSystemTraceContainer.Controls.Add(this.gridControlChecks);
                resources.ApplyResources(this.dockPanelSystemTraceContainer, "dockPanelSystemTraceContainer");
                this.dockPanelSystemTraceContainer.Name = "dockPanelSystemTraceContainer";
                this.helpProvider.SetShowHelp(this.dockPanelSystemTraceContainer, ((bool)(resources.GetObject("dockPanelSystemTraceContainer.ShowHelp"))));
                // 
                // gridControlChecks
                // 
                resources.ApplyResources(this.gridControlChecks, "gridControlChecks");
                this.gridControlChecks.AllowDrop = true;
                this.gridControlChecks.EmbeddedNavigator.AccessibleName = resources.GetString("gridControlChecks.EmbeddedNavigator.AccessibleName");
                this.gridControlChecks.EmbeddedNavigator.AllowHtmlTextInToolTip = ((DevExpress.Utils.DefaultBoolean)(resources.GetObject("gridControlChecks.EmbeddedNavigator.AllowHtmlTextInToolTip")));
                this.gridControlChecks.EmbeddedNavigator.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("gridControlChecks.EmbeddedNavigator.Anchor")));
                this.gridControlChecks.EmbeddedNavigator.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("gridControlChecks.EmbeddedNavigator.BackgroundImageLayout")));
                this.gridControlChecks.EmbeddedNavigator.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("gridControlChecks.EmbeddedNavigator.ImeMode")));
                this.gridControlChecks.EmbeddedNavigator.Margin = ((System.Windows.Forms.Padding)(resources.GetObject("gridControlChecks.EmbeddedNavigator.Margin")));
                this.gridControlChecks.EmbeddedNavigator.TextLocation = ((DevExpress.XtraEditors.NavigatorButtonsTextLocation)(resources.GetObject("gridControlChecks.EmbeddedNavigator.TextLocation")));
                this.helpProvider.SetHelpKeyword(this.gridControlChecks, resources.GetString("gridControlChecks.HelpKeyword"));
                this.helpProvider.SetHelpNavigator(this.gridControlChecks, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("gridControlChecks.HelpNavigator"))));
                this.gridControlChecks.MainView = this.gridViewChecks;
                this.gridControlChecks.MenuManager = this.barManager;
                this.gridControlChecks.Name = "gridControlChecks";
                this.gridControlChecks.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemTextEditChecksTime});
                this.helpProvider.SetShowHelp(this.gridControlChecks, ((bool)(resources.GetObject("gridControlChecks.ShowHelp"))));
                this.gridControlChecks.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewChecks});
                // 
                // gridViewChecks
                // 
                this.gridViewChecks.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colChecksTime,
            this.colChecksMessage});
                this.gridViewChecks.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
                this.gridViewChecks.GridControl = this.gridControlChecks;
                this.gridViewChecks.Name = "gridViewChecks";
                this.gridViewChecks.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
                this.gridViewChecks.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
                this.gridViewChecks.OptionsBehavior.AutoPopulateColumns = false;
                this.gridViewChecks.OptionsBehavior.CopyToClipboardWithColumnHeaders = false;
                this.gridViewChecks.OptionsBehavior.Editable = false;
                this.gridViewChecks.OptionsBehavior.EditorShowMode = DevExpress.Utils.EditorShowMode.MouseDownFocused;
                this.gridViewChecks.OptionsBehavior.ReadOnly = true;
                this.gridViewChecks.OptionsSelection.EnableAppearanceFocusedCell = false;
                this.gridViewChecks.OptionsSelection.MultiSelect = true;
                this.gridViewChecks.OptionsView.ShowGroupPanel = false;
                this.gridViewChecks.OptionsView.ShowIndicator = false;
                this.gridViewChecks.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.gridViewChecks_SelectionChanged);
                this.gridViewChecks.MouseDown += new System.Windows.Forms.MouseEventHandler(this.gridViewChecks_MouseDown);
                this.gridViewChecks.MouseMove += new System.Windows.Forms.MouseEventHandler(this.gridViewChecks_MouseMove);
                this.gridViewChecks.DoubleClick += new EventHandler(this.gridViewChecks_DoubleClick);
                this.gridViewChecks.LostFocus += new EventHandler(this.gridViewChecks_LostFocus);
                this.gridViewChecks.GotFocus += new EventHandler(this.gridViewChecks_GotFocus);
                // 
                // colChecksTime
                // 
                resources.ApplyResources(this.colChecksTime, "colChecksTime");
                this.colChecksTime.ColumnEdit = this.repositoryItemTextEditChecksTime;
                this.colChecksTime.FieldName = "Time";
                this.colChecksTime.Name = "colChecksTime";
                this.colChecksTime.OptionsColumn.ReadOnly = true;
                // 
                // repositoryItemTextEditChecksTime
                // 
                resources.ApplyResources(this.repositoryItemTextEditChecksTime, "repositoryItemTextEditChecksTime");
                this.repositoryItemTextEditChecksTime.Mask.EditMask = resources.GetString("repositoryItemTextEditChecksTime.Mask.EditMask");
                this.repositoryItemTextEditChecksTime.Mask.IgnoreMaskBlank = ((bool)(resources.GetObject("repositoryItemTextEditChecksTime.Mask.IgnoreMaskBlank")));
                this.repositoryItemTextEditChecksTime.Mask.SaveLiteral = ((bool)(resources.GetObject("repositoryItemTextEditChecksTime.Mask.SaveLiteral")));
                this.repositoryItemTextEditChecksTime.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("repositoryItemTextEditChecksTime.Mask.ShowPlaceHolders")));
                this.repositoryItemTextEditChecksTime.Name = "repositoryItemTextEditChecksTime";
                // 
                // colChecksMessage
                // 
                resources.ApplyResources(this.colChecksMessage, "colChecksMessage");
                this.colChecksMessage.FieldName = "Message";
                this.colChecksMessage.Name = "colChecksMessage";
                this.colChecksMessage.OptionsColumn.ReadOnly = true;
                // 
                // dockPanelQuickSearch
                // 
                this.dockPanelQuickSearch.Controls.Add(this.controlContainerQuickSearch);
                this.dockPanelQuickSearch.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
                this.dockPanelQuickSearch.ID = new System.Guid("4348f95e-f107-4293-8ff0-a48750b6b1d0");
                this.dockPanelQuickSearch.Image = ((System.Drawing.Image)(resources.GetObject("dockPanelQuickSearch.Image")));
                resources.ApplyResources(this.dockPanelQuickSearch, "dockPanelQuickSearch");
                this.dockPanelQuickSearch.Name = "dockPanelQuickSearch";
                this.dockPanelQuickSearch.OriginalSize = new System.Drawing.Size(682, 110);
                this.helpProvider.SetShowHelp(this.dockPanelQuickSearch, ((bool)(resources.GetObject("dockPanelQuickSearch.ShowHelp"))));
                // 
                // controlContainerQuickSearch
                // 
                this.defaultToolTipController.SetAllowHtmlText(this.controlContainerQuickSearch, ((DevExpress.Utils.DefaultBoolean)(resources.GetObject("controlContainerQuickSearch.AllowHtmlText"))));
                this.controlContainerQuickSearch.Controls.Add(this.gridControlQuickSearchResults);
                resources.ApplyResources(this.controlContainerQuickSearch, "controlContainerQuickSearch");
                this.controlContainerQuickSearch.Name = "controlContainerQuickSearch";
                this.helpProvider.SetShowHelp(this.controlContainerQuickSearch, ((bool)(resources.GetObject("controlContainerQuickSearch.ShowHelp"))));
                // 
                // gridControlQuickSearchResults
                // 
                this.gridControlQuickSearchResults.AllowDrop = true;
                this.gridControlQuickSearchResults.DataSource = this.bindingSourceQuickSearchResults;
                resources.ApplyResources(this.gridControlQuickSearchResults, "gridControlQuickSearchResults");
                this.gridControlQuickSearchResults.EmbeddedNavigator.Buttons.Append.Visible = false;
                this.gridControlQuickSearchResults.EmbeddedNavigator.Buttons.Remove.Visible = false;
                this.gridControlQuickSearchResults.EmbeddedNavigator.Margin = ((System.Windows.Forms.Padding)(resources.GetObject("gridControlQuickSearchResults.EmbeddedNavigator.Margin")));
                this.helpProvider.SetHelpKeyword(this.gridControlQuickSearchResults, resources.GetString("gridControlQuickSearchResults.HelpKeyword"));
                this.helpProvider.SetHelpNavigator(this.gridControlQuickSearchResults, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("gridControlQuickSearchResults.HelpNavigator"))));
                this.gridControlQuickSearchResults.MainView = this.gridViewQuickSearchResults;
                this.gridControlQuickSearchResults.MenuManager = this.barManager;
                this.gridControlQuickSearchResults.Name = "gridControlQuickSearchResults";
                this.helpProvider.SetShowHelp(this.gridControlQuickSearchResults, ((bool)(resources.GetObject("gridControlQuickSearchResults.ShowHelp"))));
                this.gridControlQuickSearchResults.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewQuickSearchResults});
                // 
                // gridViewQuickSearchResults
                // 
                this.gridViewQuickSearchResults.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colName,
            this.colDeviceType,
            this.colPlantIdentifier,
            this.colLocationIdentifier,
            this.colOrderNumber,
            this.colSerialNumber,
            this.colIpAddress,
            this.colModbusAddress,
            this.colProfibusAddress,
            this.colFirmwareVersion});
                this.gridViewQuickSearchResults.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
                this.gridViewQuickSearchResults.GridControl = this.gridControlQuickSearchResults;
                this.gridViewQuickSearchResults.Name = "gridViewQuickSearchResults";
                this.gridViewQuickSearchResults.OptionsBehavior.AutoPopulateColumns = false;
                this.gridViewQuickSearchResults.OptionsBehavior.CopyToClipboardWithColumnHeaders = false;
                this.gridViewQuickSearchResults.OptionsBehavior.Editable = false;
                this.gridViewQuickSearchResults.OptionsSelection.EnableAppearanceFocusedCell = false;
                this.gridViewQuickSearchResults.OptionsSelection.MultiSelect = true;
                this.gridViewQuickSearchResults.OptionsView.ShowGroupPanel = false;
                this.gridViewQuickSearchResults.OptionsView.ShowIndicator = false;
                this.gridViewQuickSearchResults.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.gridViewQuickSearchResults_SelectionChanged);
                this.gridViewQuickSearchResults.MouseDown += new System.Windows.Forms.MouseEventHandler(this.gridViewQuickSearchResults_MouseDown);
                this.gridViewQuickSearchResults.MouseMove += new System.Windows.Forms.MouseEventHandler(this.gridViewQuickSearchResults_MouseMove);
                this.gridViewQuickSearchResults.DoubleClick += new EventHandler(this.gridViewQuickSearchResults_DoubleClick);
                // 
                // colName
                // 
                resources.ApplyResources(this.colName, "colName");
                this.colName.FieldName = "Name";
                this.colName.Name = "colName";
                // 
                // colDeviceType
                // 
                resources.ApplyResources(this.colDeviceType, "colDeviceType");
                this.colDeviceType.FieldName = "DeviceType";
                this.colDeviceType.Name = "colDeviceType";
                // 
                // colPlantIdentifier
                // 
                resources.ApplyResources(this.colPlantIdentifier, "colPlantIdentifier");
                this.colPlantIdentifier.FieldName = "PlantIdentifier";
                this.colPlantIdentifier.Name = "colPlantIdentifier";
                // 
                // colLocationIdentifier
                // 
                resources.ApplyResources(this.colLocationIdentifier, "colLocationIdentifier");
                this.colLocationIdentifier.FieldName = "LocationIdentifier";
                this.colLocationIdentifier.Name = "colLocationIdentifier";
                // 
                // colOrderNumber
                // 
                resources.ApplyResources(this.colOrderNumber, "colOrderNumber");
                this.colOrderNumber.FieldName = "OrderNumber";
                this.colOrderNumber.Name = "colOrderNumber";
                // 
                // colSerialNumber
                // 
                resources.ApplyResources(this.colSerialNumber, "colSerialNumber");
                this.colSerialNumber.FieldName = "SerialNumber";
                this.colSerialNumber.Name = "colSerialNumber";
                // 
                // colIpAddress
                // 
                resources.ApplyResources(this.colIpAddress, "colIpAddress");
                this.colIpAddress.FieldName = "IpAddress";
                this.colIpAddress.Name = "colIpAddress";
                // 
                // colModbusAddress
                // 
                resources.ApplyResources(this.colModbusAddress, "colModbusAddress");
                this.colModbusAddress.FieldName = "ModbusAddress";
                this.colModbusAddress.Name = "colModbusAddress";
                // 
                // colProfibusAddress
                // 
                resources.ApplyResources(this.colProfibusAddress, "colProfibusAddress");
                this.colProfibusAddress.FieldName = "ProfibusAddress";
                this.colProfibusAddress.Name = "colProfibusAddress";
                // 
                // colFirmwareVersion
                // 
                resources.ApplyResources(this.colFirmwareVersion, "colFirmwareVersion");
                this.colFirmwareVersion.FieldName = "FirmwareVersion";
                this.colFirmwareVersion.Name = "colFirmwareVersion";
                // 
                // dockPanel1_Container
                // 
                this.defaultToolTipController.SetAllowHtmlText(this.dockPanel1_Container, ((DevExpress.Utils.DefaultBoolean)(resources.GetObject("dockPanel1_Container.AllowHtmlText"))));
                resources.ApplyResources(this.dockPanel1_Container, "dockPanel1_Container");
                this.dockPanel1_Container.Name = "dockPanel1_Container";
                this.helpProvider.SetShowHelp(this.dockPanel1_Container, ((bool)(resources.GetObject("dockPanel1_Container.ShowHelp"))));
                // 
                // controlContainer2
                // 
                this.defaultToolTipController.SetAllowHtmlText(this.controlContainer2, ((DevExpress.Utils.DefaultBoolean)(resources.GetObject("controlContainer2.AllowHtmlText"))));
                resources.ApplyResources(this.controlContainer2, "controlContainer2");
                this.controlContainer2.Name = "controlContainer2";
                this.helpProvider.SetShowHelp(this.controlContainer2, ((bool)(resources.GetObject("controlContainer2.ShowHelp"))));
                // 
                // controlContainer1
                // 
                this.defaultToolTipController.SetAllowHtmlText(this.controlContainer1, ((DevExpress.Utils.DefaultBoolean)(resources.GetObject("controlContainer1.AllowHtmlText"))));
                resources.ApplyResources(this.controlContainer1, "controlContainer1");
                this.controlContainer1.Name = "controlContainer1";
                this.helpProvider.SetShowHelp(this.controlContainer1, ((bool)(resources.GetObject("controlContainer1.ShowHelp"))));
                // 
                // documentManager
                // 
                this.documentManager.ContainerControl = this;
                this.documentManager.MenuManager = this.barManager;
                this.documentManager.ShowToolTips = DevExpress.Utils.DefaultBoolean.True;
                this.documentManager.View = this.tabbedViewWorkspace;
                this.documentManager.ViewCollection.AddRange(new DevExpress.XtraBars.Docking2010.Views.BaseView[] {
            this.tabbedViewWorkspace});
                // 
                // tabbedViewWorkspace
                // 
                this.tabbedViewWorkspace.DocumentGroups.AddRange(new DevExpress.XtraBars.Docking2010.Views.Tabbed.DocumentGroup[] {
            this.documentGroup});
                this.tabbedViewWorkspace.DocumentProperties.AllowPin = true;
                this.tabbedViewWorkspace.Documents.AddRange(new DevExpress.XtraBars.Docking2010.Views.BaseDocument[] {
            this.documentWorkspace});
                this.tabbedViewWorkspace.LoadingIndicatorProperties.ImageToTextDistance = 5;
                this.tabbedViewWorkspace.DocumentUnpinned += new DevExpress.XtraBars.Docking2010.Views.DocumentEventHandler(this.tabbedViewWorkspace_DocumentUnpinned);
                this.tabbedViewWorkspace.DocumentAdded += new DevExpress.XtraBars.Docking2010.Views.DocumentEventHandler(this.tabbedViewWorkspace_DocumentAdded);
                this.tabbedViewWorkspace.DocumentActivated += new DevExpress.XtraBars.Docking2010.Views.DocumentEventHandler(this.tabbedViewWorkspace_DocumentActivated);
                this.tabbedViewWorkspace.DocumentClosing += new DevExpress.XtraBars.Docking2010.Views.DocumentCancelEventHandler(this.tabbedViewWorkspace_DocumentClosing);
                this.tabbedViewWorkspace.DocumentClosed += new DevExpress.XtraBars.Docking2010.Views.DocumentEventHandler(this.tabbedViewWorkspace_DocumentClosed);
                this.tabbedViewWorkspace.BeginFloating += new DevExpress.XtraBars.Docking2010.Views.DocumentCancelEventHandler(this.tabbedViewWorkspace_BeginFloating);
                this.tabbedViewWorkspace.EndFloating += new DevExpress.XtraBars.Docking2010.Views.DocumentEventHandler(this.tabbedViewWorkspace_EndFloating);
                this.tabbedViewWorkspace.EndDocking += new DevExpress.XtraBars.Docking2010.Views.DocumentEventHandler(this.tabbedViewWorkspace_EndDocking);
                // 
                // documentGroup
                // 
                this.documentGroup.Items.AddRange(new DevExpress.XtraBars.Docking2010.Views.Tabbed.Document[] {
            this.documentWorkspace});
                // 
                // documentWorkspace
                // 
                resources.ApplyResources(this.documentWorkspace, "documentWorkspace");
                this.documentWorkspace.ControlName = "workspaceControl";
                this.documentWorkspace.ControlTypeName = "Siemens.Automation.PMC.Controls.Cockpits.WorkspaceControl";
                this.documentWorkspace.FloatLocation = new System.Drawing.Point(0, 0);
                this.documentWorkspace.FloatSize = new System.Drawing.Size(400, 250);
                this.documentWorkspace.Image = ((System.Drawing.Image)(resources.GetObject("documentWorkspace.Image")));
                this.documentWorkspace.Properties.AllowClose = DevExpress.Utils.DefaultBoolean.False;
        }
    }
}
