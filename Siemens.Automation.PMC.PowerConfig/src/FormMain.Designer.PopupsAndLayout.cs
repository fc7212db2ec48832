/*
 * Finishes building the main form by applying localized resources, filling popup menus, wiring
 * event handlers and attaching the top-level controls, then ends each component's initialization
 * and resumes layout.
 */
namespace Siemens.Automation.PMC.PowerConfig
{
    public partial class FormMain : DevExpress.XtraEditors.XtraForm, Siemens.Automation.PMC.Business.IApplication, Siemens.Automation.PMC.Business.IApplicationCulture, Siemens.Automation.PMC.Ipc.IApplicationTpf, Siemens.Automation.PMC.Controls.Navigation.INavigationContext
    {
        /// <summary>
        /// The fifteen reset-output buttons all share one click handler, and only their Tag strings
        /// tell them apart.
        /// </summary>
        private void InitializeComponentPart7()
        {
            global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(global::Siemens.Automation.PMC.PowerConfig.FormMain));
            ((DevExpress.XtraBars.Docking2010.Views.IBaseDocumentDefaultProperties)this.documentWorkspace.Properties).AllowDock = global::DevExpress.Utils.DefaultBoolean.False;
            ((DevExpress.XtraBars.Docking2010.Views.IBaseDocumentDefaultProperties)this.documentWorkspace.Properties).AllowFloat = global::DevExpress.Utils.DefaultBoolean.False;
            this.documentWorkspace.Properties.AllowFloatOnDoubleClick = global::DevExpress.Utils.DefaultBoolean.False;
            this.documentWorkspace.Properties.AllowPin = global::DevExpress.Utils.DefaultBoolean.False;
            this.documentWorkspace.Properties.ShowPinButton = global::DevExpress.Utils.DefaultBoolean.False;
            resources.ApplyResources(this.workspaceControl, "workspaceControl");
            this.defaultToolTipController.SetAllowHtmlText(this.workspaceControl, (global::DevExpress.Utils.DefaultBoolean)resources.GetObject("workspaceControl.AllowHtmlText"));
            this.workspaceControl.BackColor = global::System.Drawing.Color.White;
            this.workspaceControl.DockManager = this.dockManager;
            this.workspaceControl.ForeColor = global::System.Drawing.Color.Black;
            this.helpProvider.SetHelpKeyword(this.workspaceControl, resources.GetString("workspaceControl.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.workspaceControl, (global::System.Windows.Forms.HelpNavigator)resources.GetObject("workspaceControl.HelpNavigator"));
            this.workspaceControl.Name = "workspaceControl";
            this.workspaceControl.ProjectHandler = null;
            this.helpProvider.SetShowHelp(this.workspaceControl, (bool)resources.GetObject("workspaceControl.ShowHelp"));
            this.workspaceControl.Enter += new global::System.EventHandler(this.workspaceControl_Enter);
            this.popupMenuLibrary.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemCopy)});
            this.popupMenuLibrary.Manager = this.barManager;
            this.popupMenuLibrary.Name = "popupMenuLibrary";
            resources.ApplyResources(this.helpProvider, "helpProvider");
            this.alertControl.AllowHotTrack = false;
            this.popupMenuProject.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemOpenDevice),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemCut),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemCopy),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemPaste),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemDelete),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemRename),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemDevice),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemDeviceToken),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemImportDevice, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemExportDevice),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemAdd, true)});
            this.popupMenuProject.Manager = this.barManager;
            this.popupMenuProject.Name = "popupMenuProject";
            this.imageListEditStatus.ImageStream = ((global::System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListEditStatus.ImageStream")));
            this.imageListEditStatus.TransparentColor = global::System.Drawing.Color.Transparent;
            this.imageListEditStatus.Images.SetKeyName(0, "modified8x8.png");
            this.imageListEditStatus.Images.SetKeyName(1, "synchron8x8.png");
            resources.ApplyResources(this.document1, "document1");
            ((DevExpress.XtraBars.Docking2010.Views.BaseDocument)(this.document1)).Properties.AllowClose = global::DevExpress.Utils.DefaultBoolean.True;
            ((DevExpress.XtraBars.Docking2010.Views.BaseDocument)(this.document1)).Properties.AllowFloat = global::DevExpress.Utils.DefaultBoolean.True;
            resources.ApplyResources(this.document2, "document2");
            ((DevExpress.XtraBars.Docking2010.Views.BaseDocument)(this.document2)).Properties.AllowClose = global::DevExpress.Utils.DefaultBoolean.True;
            ((DevExpress.XtraBars.Docking2010.Views.BaseDocument)(this.document2)).Properties.AllowFloat = global::DevExpress.Utils.DefaultBoolean.True;
            resources.ApplyResources(this.document3, "document3");
            ((DevExpress.XtraBars.Docking2010.Views.BaseDocument)(this.document3)).Properties.AllowClose = global::DevExpress.Utils.DefaultBoolean.True;
            ((DevExpress.XtraBars.Docking2010.Views.BaseDocument)(this.document3)).Properties.AllowFloat = global::DevExpress.Utils.DefaultBoolean.True;
            // 
            // popupMenuSystemTrace
            // 
            this.popupMenuSystemTrace.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemClearSystemTrace)});
            this.popupMenuSystemTrace.Manager = this.barManager;
            this.popupMenuSystemTrace.Name = "popupMenuSystemTrace";
            this.imageCollectionWorkspace.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollectionWorkspace.ImageStream")));
            this.imageCollectionWorkspace.Images.SetKeyName(0, "Workspace.png");
            this.imageCollectionWorkspace.Images.SetKeyName(1, "WorkspaceOnline.png");
            resources.ApplyResources(this.barCheckItem2, "barCheckItem2");
            this.barCheckItem2.CategoryGuid = new global::System.Guid("3385afc0-89b2-4cf7-8483-6ba05e1d20e7");
            this.barCheckItem2.Glyph = ((global::System.Drawing.Image)(resources.GetObject("barCheckItem2.Glyph")));
            this.barCheckItem2.Id = 139;
            this.barCheckItem2.Name = "barCheckItem2";
            this.barCheckItem2.Tag = "SetUserInputmodetoParameterSetSwitching";
            resources.ApplyResources(this.barSubItem8, "barSubItem8");
            this.barSubItem8.CategoryGuid = new global::System.Guid("e5cac8c3-6a63-4a1e-b926-438daa6bbdb7");
            this.barSubItem8.Id = 167;
            this.barSubItem8.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemActivateEFBTest),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemDeactivateEFBTest),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemRemoteOutput)});
            this.barSubItem8.Name = "barSubItem8";
            this.barSubItem8.Tag = "EFBCommands";
            resources.ApplyResources(this.barCheckItem4, "barCheckItem4");
            this.barCheckItem4.Glyph = ((global::System.Drawing.Image)(resources.GetObject("barCheckItem4.Glyph")));
            this.barCheckItem4.Id = 267;
            this.barCheckItem4.Name = "barCheckItem4";
            this.barCheckItem4.Tag = "CockpitITICCurve";
            resources.ApplyResources(this.barSubItemResetOutput, "barSubItemResetOutput");
            this.barSubItemResetOutput.Id = 406;
            this.barSubItemResetOutput.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemResetIOM230_1),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemResetIOM230_2),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemResetIOM230_3),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemResetIOM230_4),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemResetIOM230_5)});
            this.barSubItemResetOutput.Name = "barSubItemResetOutput";
            this.barSubItemResetOutput.Tag = "ResetOutput";
            resources.ApplyResources(this.barSubItemResetIOM230_1, "barSubItemResetIOM230_1");
            this.barSubItemResetIOM230_1.Id = 407;
            this.barSubItemResetIOM230_1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemResetIOM_1_Output0),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemResetIOM_1_Output1),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemResetIOM_1_Output2)});
            this.barSubItemResetIOM230_1.Name = "barSubItemResetIOM230_1";
            this.barSubItemResetIOM230_1.Tag = "ResetOutputIoModule0";
            resources.ApplyResources(this.barSubItemResetIOM230_2, "barSubItemResetIOM230_2");
            this.barSubItemResetIOM230_2.Id = 408;
            this.barSubItemResetIOM230_2.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemResetIOM_2_Output0),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemResetIOM_2_Output1),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemResetIOM_2_Output2)});
            this.barSubItemResetIOM230_2.Name = "barSubItemResetIOM230_2";
            this.barSubItemResetIOM230_2.Tag = "ResetOutputIoModule1";
            resources.ApplyResources(this.barSubItemResetIOM230_3, "barSubItemResetIOM230_3");
            this.barSubItemResetIOM230_3.Id = 409;
            this.barSubItemResetIOM230_3.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemResetIOM_3_Output0),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemResetIOM_3_Output1),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemResetIOM_3_Output2)});
            this.barSubItemResetIOM230_3.Name = "barSubItemResetIOM230_3";
            this.barSubItemResetIOM230_3.Tag = "ResetOutputIoModule2";
            resources.ApplyResources(this.barSubItemResetIOM230_4, "barSubItemResetIOM230_4");
            this.barSubItemResetIOM230_4.Id = 410;
            this.barSubItemResetIOM230_4.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemResetIOM_4_Output0),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemResetIOM_4_Output1),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemResetIOM_4_Output2)});
            this.barSubItemResetIOM230_4.Name = "barSubItemResetIOM230_4";
            this.barSubItemResetIOM230_4.Tag = "ResetOutputIoModule3";
            resources.ApplyResources(this.barSubItemResetIOM230_5, "barSubItemResetIOM230_5");
            this.barSubItemResetIOM230_5.Id = 411;
            this.barSubItemResetIOM230_5.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemResetIOM_5_Output0),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemResetIOM_5_Output1),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemResetIOM_5_Output2)});
            this.barSubItemResetIOM230_5.Name = "barSubItemResetIOM230_5";
            this.barSubItemResetIOM230_5.Tag = "ResetOutputIoModule4";
            resources.ApplyResources(this.barButtonItemResetIOM_1_Output0, "barButtonItemResetIOM_1_Output0");
            this.barButtonItemResetIOM_1_Output0.Id = 412;
            this.barButtonItemResetIOM_1_Output0.Name = "barButtonItemResetIOM_1_Output0";
            this.barButtonItemResetIOM_1_Output0.Tag = "ResetOutputIoModule0Output0";
            this.barButtonItemResetIOM_1_Output0.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            resources.ApplyResources(this.barButtonItemResetIOM_1_Output1, "barButtonItemResetIOM_1_Output1");
            this.barButtonItemResetIOM_1_Output1.Id = 413;
            this.barButtonItemResetIOM_1_Output1.Name = "barButtonItemResetIOM_1_Output1";
            this.barButtonItemResetIOM_1_Output1.Tag = "ResetOutputIoModule0Output1";
            this.barButtonItemResetIOM_1_Output1.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            resources.ApplyResources(this.barButtonItemResetIOM_1_Output2, "barButtonItemResetIOM_1_Output2");
            this.barButtonItemResetIOM_1_Output2.Id = 414;
            this.barButtonItemResetIOM_1_Output2.Name = "barButtonItemResetIOM_1_Output2";
            this.barButtonItemResetIOM_1_Output2.Tag = "ResetOutputIoModule0Output2";
            this.barButtonItemResetIOM_1_Output2.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            resources.ApplyResources(this.barButtonItemResetIOM_2_Output0, "barButtonItemResetIOM_2_Output0");
            this.barButtonItemResetIOM_2_Output0.Id = 415;
            this.barButtonItemResetIOM_2_Output0.Name = "barButtonItemResetIOM_2_Output0";
            this.barButtonItemResetIOM_2_Output0.Tag = "ResetOutputIoModule1Output0";
            this.barButtonItemResetIOM_2_Output0.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            resources.ApplyResources(this.barButtonItemResetIOM_2_Output1, "barButtonItemResetIOM_2_Output1");
            this.barButtonItemResetIOM_2_Output1.Id = 416;
            this.barButtonItemResetIOM_2_Output1.Name = "barButtonItemResetIOM_2_Output1";
            this.barButtonItemResetIOM_2_Output1.Tag = "ResetOutputIoModule1Output1";
            this.barButtonItemResetIOM_2_Output1.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            resources.ApplyResources(this.barButtonItemResetIOM_2_Output2, "barButtonItemResetIOM_2_Output2");
            this.barButtonItemResetIOM_2_Output2.Id = 417;
            this.barButtonItemResetIOM_2_Output2.Name = "barButtonItemResetIOM_2_Output2";
            this.barButtonItemResetIOM_2_Output2.Tag = "ResetOutputIoModule1Output2";
            this.barButtonItemResetIOM_2_Output2.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            resources.ApplyResources(this.barButtonItemResetIOM_3_Output0, "barButtonItemResetIOM_3_Output0");
            this.barButtonItemResetIOM_3_Output0.Id = 418;
            this.barButtonItemResetIOM_3_Output0.Name = "barButtonItemResetIOM_3_Output0";
            this.barButtonItemResetIOM_3_Output0.Tag = "ResetOutputIoModule2Output0";
            this.barButtonItemResetIOM_3_Output0.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            resources.ApplyResources(this.barButtonItemResetIOM_3_Output1, "barButtonItemResetIOM_3_Output1");
            this.barButtonItemResetIOM_3_Output1.Id = 419;
            this.barButtonItemResetIOM_3_Output1.Name = "barButtonItemResetIOM_3_Output1";
            this.barButtonItemResetIOM_3_Output1.Tag = "ResetOutputIoModule2Output1";
            this.barButtonItemResetIOM_3_Output1.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            resources.ApplyResources(this.barButtonItemResetIOM_3_Output2, "barButtonItemResetIOM_3_Output2");
            this.barButtonItemResetIOM_3_Output2.Id = 420;
            this.barButtonItemResetIOM_3_Output2.Name = "barButtonItemResetIOM_3_Output2";
            this.barButtonItemResetIOM_3_Output2.Tag = "ResetOutputIoModule2Output2";
            this.barButtonItemResetIOM_3_Output2.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            resources.ApplyResources(this.barButtonItemResetIOM_4_Output0, "barButtonItemResetIOM_4_Output0");
            this.barButtonItemResetIOM_4_Output0.Id = 421;
            this.barButtonItemResetIOM_4_Output0.Name = "barButtonItemResetIOM_4_Output0";
            this.barButtonItemResetIOM_4_Output0.Tag = "ResetOutputIoModule3Output0";
            this.barButtonItemResetIOM_4_Output0.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            resources.ApplyResources(this.barButtonItemResetIOM_4_Output1, "barButtonItemResetIOM_4_Output1");
            this.barButtonItemResetIOM_4_Output1.Id = 422;
            this.barButtonItemResetIOM_4_Output1.Name = "barButtonItemResetIOM_4_Output1";
            this.barButtonItemResetIOM_4_Output1.Tag = "ResetOutputIoModule3Output1";
            this.barButtonItemResetIOM_4_Output1.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            resources.ApplyResources(this.barButtonItemResetIOM_4_Output2, "barButtonItemResetIOM_4_Output2");
            this.barButtonItemResetIOM_4_Output2.Id = 423;
            this.barButtonItemResetIOM_4_Output2.Name = "barButtonItemResetIOM_4_Output2";
            this.barButtonItemResetIOM_4_Output2.Tag = "ResetOutputIoModule3Output2";
            this.barButtonItemResetIOM_4_Output2.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            resources.ApplyResources(this.barButtonItemResetIOM_5_Output0, "barButtonItemResetIOM_5_Output0");
            this.barButtonItemResetIOM_5_Output0.Id = 424;
            this.barButtonItemResetIOM_5_Output0.Name = "barButtonItemResetIOM_5_Output0";
            this.barButtonItemResetIOM_5_Output0.Tag = "ResetOutputIoModule4Output0";
            this.barButtonItemResetIOM_5_Output0.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            resources.ApplyResources(this.barButtonItemResetIOM_5_Output1, "barButtonItemResetIOM_5_Output1");
            this.barButtonItemResetIOM_5_Output1.Id = 425;
            this.barButtonItemResetIOM_5_Output1.Name = "barButtonItemResetIOM_5_Output1";
            this.barButtonItemResetIOM_5_Output1.Tag = "ResetOutputIoModule4Output1";
            this.barButtonItemResetIOM_5_Output1.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            resources.ApplyResources(this.barButtonItemResetIOM_5_Output2, "barButtonItemResetIOM_5_Output2");
            this.barButtonItemResetIOM_5_Output2.Id = 426;
            this.barButtonItemResetIOM_5_Output2.Name = "barButtonItemResetIOM_5_Output2";
            this.barButtonItemResetIOM_5_Output2.Tag = "ResetOutputIoModule4Output2";
            this.barButtonItemResetIOM_5_Output2.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            resources.ApplyResources(this, "$this");
            this.defaultToolTipController.SetAllowHtmlText(this, (global::DevExpress.Utils.DefaultBoolean)resources.GetObject("$this.AllowHtmlText"));
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.popupControlContainerProject);
            this.Controls.Add(this.workspaceControl);
            this.Controls.Add(this.panelContainerDetails);
            this.Controls.Add(this.panelContainer1);
            this.Controls.Add(this.dockPanelLibrary);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            ((DevExpress.LookAndFeel.UserLookAndFeel)(this.LookAndFeel)).SkinName = "Visual Studio 2013 Light";
            this.Name = "FormMain";
            this.helpProvider.SetShowHelp(this, (bool)resources.GetObject("$this.ShowHelp"));
            this.FormClosing += new global::System.Windows.Forms.FormClosingEventHandler(this.FormMain_FormClosing);
            this.Load += new global::System.EventHandler(this.FormMain_Load);
            this.Shown += new global::System.EventHandler(this.FormMain_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.dockManager)).EndInit();
            this.dockPanelMassOperations.ResumeLayout(false);
            this.controlContainer5.ResumeLayout(false);
            this.dockPanelSearchDevices.ResumeLayout(false);
            this.controlContainer3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupControlContainerProject)).EndInit();
            this.popupControlContainerProject.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMRUEditQuickSearch)).EndInit();
            this.dockPanelLibrary.ResumeLayout(false);
            this.dockPanelLibrary_Container.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.treeListLibrary)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCustomIconTextEditOff)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollectionLibrary)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceLibraryItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCustomIconTextEditOn)).EndInit();
            this.panelContainer1.ResumeLayout(false);
            this.dockPanelProject.ResumeLayout(false);
            this.dockPanelProject_Container.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.treeListProject)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceProjectItemHandle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollectionExpand)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollectionCollapse)).EndInit();
            this.dockPanelGatewayTopology.ResumeLayout(false);
            this.dockPanelGatewayTopology_Container.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.treeListGatewayHierarchy)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceProjectItemHandleGatewayHierarchy)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollectionGWStatus)).EndInit();
            this.panelContainerDetails.ResumeLayout(false);
            this.dockPanelSystemTrace.ResumeLayout(false);
            this.controlContainer4.ResumeLayout(false);
            this.controlContainer4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlSystemTrace)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceTraceMessage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewSystemTrace)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBoxSystemTraceType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEditSytemTraceTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEditTraceMessage)).EndInit();
            this.dockPanelChecks.ResumeLayout(false);
            this.dockPanelSystemTraceContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlChecks)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewChecks)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEditChecksTime)).EndInit();
            this.dockPanelQuickSearch.ResumeLayout(false);
            this.controlContainerQuickSearch.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlQuickSearchResults)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceQuickSearchResults)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewQuickSearchResults)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceDevice)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.documentManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabbedViewWorkspace)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.documentGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.documentWorkspace)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuLibrary)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuProject)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.document1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.document2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.document3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuSystemTrace)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollectionWorkspace)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
