/*
 * Sets up the main form's help items, its status, tools, search and views toolbars, and the
 * library dock panel.
 */
#region Using directives

using DevExpress.Utils;

using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Controls.Navigation;
using Siemens.Automation.PMC.Ipc;

using System;
#endregion

namespace Siemens.Automation.PMC.PowerConfig {
    public partial class FormMain : DevExpress.XtraEditors.XtraForm, IApplication, IApplicationCulture, IApplicationTpf, INavigationContext {
        /// <summary>
        /// Localized text and images come from the FormMain resources, and several device items
        /// share one click handler and are told apart by their Tag string.
        /// </summary>
        private void InitializeComponentPart5() {
            SerializableAppearanceObject serializableAppearanceObject1 = new SerializableAppearanceObject();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            this.barButtonItemHelpContents.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.F1));
            this.barButtonItemHelpContents.Name = "barButtonItemHelpContents";
            this.barButtonItemHelpContents.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemHelpContents_ItemClick);
            resources.ApplyResources(this.barButtonItemHelpIndex, "barButtonItemHelpIndex");
            this.barButtonItemHelpIndex.CategoryGuid = new System.Guid("404886ae-306b-4617-8fe2-1e8c3d750013");
            this.barButtonItemHelpIndex.Id = 53;
            this.barButtonItemHelpIndex.Name = "barButtonItemHelpIndex";
            this.barButtonItemHelpIndex.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemHelpIndex_ItemClick);
            resources.ApplyResources(this.barButtonItemHelpSearch, "barButtonItemHelpSearch");
            this.barButtonItemHelpSearch.CategoryGuid = new System.Guid("404886ae-306b-4617-8fe2-1e8c3d750013");
            this.barButtonItemHelpSearch.Id = 54;
            this.barButtonItemHelpSearch.Name = "barButtonItemHelpSearch";
            this.barButtonItemHelpSearch.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemHelpSearch_ItemClick);
            resources.ApplyResources(this.barButtonItemHelpSupportService, "barButtonItemHelpSupportService");
            this.barButtonItemHelpSupportService.CategoryGuid = new System.Guid("404886ae-306b-4617-8fe2-1e8c3d750013");
            this.barButtonItemHelpSupportService.Id = 56;
            this.barButtonItemHelpSupportService.Name = "barButtonItemHelpSupportService";
            this.barButtonItemHelpSupportService.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemHelpSupportService_ItemClick);
            resources.ApplyResources(this.barButtonItemCheckForUpdates, "barButtonItemCheckForUpdates");
            this.barButtonItemCheckForUpdates.CategoryGuid = new System.Guid("404886ae-306b-4617-8fe2-1e8c3d750013");
            this.barButtonItemCheckForUpdates.Id = 107;
            this.barButtonItemCheckForUpdates.Name = "barButtonItemCheckForUpdates";
            this.barButtonItemCheckForUpdates.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemCheckForUpdates_ItemClick);
            resources.ApplyResources(this.barButtonItemCheckForInternalUpdates, "barButtonItemCheckForInternalUpdates");
            this.barButtonItemCheckForInternalUpdates.CategoryGuid = new System.Guid("404886ae-306b-4617-8fe2-1e8c3d750013");
            this.barButtonItemCheckForInternalUpdates.Id = 196;
            this.barButtonItemCheckForInternalUpdates.Name = "barButtonItemCheckForInternalUpdates";
            this.barButtonItemCheckForInternalUpdates.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.barButtonItemCheckForInternalUpdates.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemCheckForInternalUpdates_ItemClick);
            resources.ApplyResources(this.barButtonItemOSSTexts, "barButtonItemOSSTexts");
            this.barButtonItemOSSTexts.CategoryGuid = new System.Guid("404886ae-306b-4617-8fe2-1e8c3d750013");
            this.barButtonItemOSSTexts.Id = 195;
            this.barButtonItemOSSTexts.Name = "barButtonItemOSSTexts";
            this.barButtonItemOSSTexts.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemOSSTexts_ItemClick);
            resources.ApplyResources(this.barButtonItemHelpAbout, "barButtonItemHelpAbout");
            this.barButtonItemHelpAbout.CategoryGuid = new System.Guid("404886ae-306b-4617-8fe2-1e8c3d750013");
            this.barButtonItemHelpAbout.Id = 57;
            this.barButtonItemHelpAbout.Name = "barButtonItemHelpAbout";
            this.barButtonItemHelpAbout.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemHelpAbout_ItemClick);
            this.barStatus.BarName = "Status";
            this.barStatus.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Bottom;
            this.barStatus.DockCol = 0;
            this.barStatus.DockRow = 0;
            this.barStatus.DockStyle = DevExpress.XtraBars.BarDockStyle.Bottom;
            this.barStatus.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barStaticItemMain),
            new DevExpress.XtraBars.LinkPersistInfo(this.barStaticItemOnlineState),
            new DevExpress.XtraBars.LinkPersistInfo(this.barStaticItemNumberOfSelItems),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItemOfflineCheckWarning)});
            this.barStatus.OptionsBar.AllowQuickCustomization = false;
            this.barStatus.OptionsBar.DisableClose = true;
            this.barStatus.OptionsBar.DisableCustomization = true;
            this.barStatus.OptionsBar.DrawDragBorder = false;
            this.barStatus.OptionsBar.DrawSizeGrip = true;
            this.barStatus.OptionsBar.UseWholeRow = true;
            resources.ApplyResources(this.barStatus, "barStatus");
            this.barStaticItemMain.AutoSize = DevExpress.XtraBars.BarStaticItemSize.Spring;
            this.barStaticItemMain.CategoryGuid = new System.Guid("07c3f48c-fb0a-4813-8b69-b1f19b43e7f6");
            this.barStaticItemMain.Id = 109;
            this.barStaticItemMain.Name = "barStaticItemMain";
            this.barStaticItemMain.TextAlignment = System.Drawing.StringAlignment.Near;
            resources.ApplyResources(this.barStaticItemMain, "barStaticItemMain");
            this.barStaticItemOnlineState.AutoSize = DevExpress.XtraBars.BarStaticItemSize.None;
            this.barStaticItemOnlineState.CategoryGuid = new System.Guid("07c3f48c-fb0a-4813-8b69-b1f19b43e7f6");
            this.barStaticItemOnlineState.Id = 110;
            this.barStaticItemOnlineState.Name = "barStaticItemOnlineState";
            this.barStaticItemOnlineState.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barStaticItemOnlineState.TextAlignment = System.Drawing.StringAlignment.Near;
            resources.ApplyResources(this.barStaticItemOnlineState, "barStaticItemOnlineState");
            this.barStaticItemNumberOfSelItems.AutoSize = DevExpress.XtraBars.BarStaticItemSize.None;
            this.barStaticItemNumberOfSelItems.CategoryGuid = new System.Guid("07c3f48c-fb0a-4813-8b69-b1f19b43e7f6");
            this.barStaticItemNumberOfSelItems.Id = 108;
            this.barStaticItemNumberOfSelItems.Name = "barStaticItemNumberOfSelItems";
            this.barStaticItemNumberOfSelItems.TextAlignment = System.Drawing.StringAlignment.Near;
            resources.ApplyResources(this.barStaticItemNumberOfSelItems, "barStaticItemNumberOfSelItems");
            resources.ApplyResources(this.barCheckItemOfflineCheckWarning, "barCheckItemOfflineCheckWarning");
            this.barCheckItemOfflineCheckWarning.Id = 223;
            this.barCheckItemOfflineCheckWarning.Name = "barCheckItemOfflineCheckWarning";
            this.barCheckItemOfflineCheckWarning.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.barCheckItemOfflineCheckWarning.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barCheckItemOfflineWarning_ItemClick);
            this.barTools.BarName = "Tools";
            this.barTools.CanDockStyle = ((DevExpress.XtraBars.BarCanDockStyle)((((DevExpress.XtraBars.BarCanDockStyle.Left | DevExpress.XtraBars.BarCanDockStyle.Top)
                        | DevExpress.XtraBars.BarCanDockStyle.Right)
                        | DevExpress.XtraBars.BarCanDockStyle.Bottom)));
            this.barTools.DockCol = 0;
            this.barTools.DockRow = 1;
            this.barTools.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.barTools.FloatLocation = new System.Drawing.Point(2400, 526);
            this.barTools.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemNew),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemOpen),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemSave),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemPrintPreview, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemPrint),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemPrintParameter),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemUndo, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemRedo),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemSearchDevices, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemMassOperations),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItemActivateOnlineView, true)});
            this.barTools.OptionsBar.AllowQuickCustomization = false;
            this.barTools.OptionsBar.DisableClose = true;
            this.barTools.OptionsBar.DisableCustomization = true;
            resources.ApplyResources(this.barTools, "barTools");
            resources.ApplyResources(this.barButtonItemPrintParameter, "barButtonItemPrintParameter");
            this.barButtonItemPrintParameter.ActAsDropDown = true;
            this.barButtonItemPrintParameter.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.barButtonItemPrintParameter.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.barButtonItemPrintParameter.CategoryGuid = new System.Guid("30b90981-3686-4f1c-9488-97da08a5947b");
            this.barButtonItemPrintParameter.DropDownControl = this.popupControlContainerProject;
            this.barButtonItemPrintParameter.Id = 206;
            this.barButtonItemPrintParameter.ImageIndex = 23;
            this.barButtonItemPrintParameter.Name = "barButtonItemPrintParameter";
            resources.ApplyResources(this.popupControlContainerProject, "popupControlContainerProject");
            this.defaultToolTipController.SetAllowHtmlText(this.popupControlContainerProject, ((DevExpress.Utils.DefaultBoolean)(resources.GetObject("popupControlContainerProject.AllowHtmlText"))));
            this.popupControlContainerProject.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.popupControlContainerProject.Controls.Add(this.deviceSelectionForMultiPrint);
            this.popupControlContainerProject.Manager = this.barManager;
            this.popupControlContainerProject.Name = "popupControlContainerProject";
            this.helpProvider.SetShowHelp(this.popupControlContainerProject, ((bool)(resources.GetObject("popupControlContainerProject.ShowHelp"))));
            this.popupControlContainerProject.ShowSizeGrip = true;
            this.defaultToolTipController.SetAllowHtmlText(this.deviceSelectionForMultiPrint, ((DevExpress.Utils.DefaultBoolean)(resources.GetObject("deviceSelectionForMultiPrint.AllowHtmlText"))));
            resources.ApplyResources(this.deviceSelectionForMultiPrint, "deviceSelectionForMultiPrint");
            this.deviceSelectionForMultiPrint.FilterGateway = "[TypeId] <> \'Project\' And [TypeId] <> \'Folder\'";
            this.deviceSelectionForMultiPrint.FilterProject = "true";
            this.deviceSelectionForMultiPrint.HideGWTab = false;
            this.deviceSelectionForMultiPrint.MaximumCheckCount = 0;
            this.deviceSelectionForMultiPrint.Name = "deviceSelectionForMultiPrint";
            this.deviceSelectionForMultiPrint.PopupControlContainer = this.popupControlContainerProject;
            this.deviceSelectionForMultiPrint.ProjectHandler = null;
            this.helpProvider.SetShowHelp(this.deviceSelectionForMultiPrint, ((bool)(resources.GetObject("deviceSelectionForMultiPrint.ShowHelp"))));
            this.deviceSelectionForMultiPrint.BeforeAccepted += new System.EventHandler<Siemens.Automation.PMC.Controls.BeforeAcceptedEventArgs>(this.deviceSelection_BeforeAccepted);
            this.deviceSelectionForMultiPrint.AfterAccepted += new System.EventHandler<System.EventArgs>(this.deviceSelection_AfterAccepted);
            this.deviceSelectionForMultiPrint.QueryHasCheckBox += new System.EventHandler<Siemens.Automation.PMC.Controls.QueryHasCheckBoxEventArgs>(this.deviceSelection_QueryHasCheckBox);
            this.barSearch.BarName = "Search";
            this.barSearch.CanDockStyle = ((DevExpress.XtraBars.BarCanDockStyle)((((DevExpress.XtraBars.BarCanDockStyle.Left | DevExpress.XtraBars.BarCanDockStyle.Top)
                        | DevExpress.XtraBars.BarCanDockStyle.Right)
                        | DevExpress.XtraBars.BarCanDockStyle.Bottom)));
            this.barSearch.DockCol = 1;
            this.barSearch.DockRow = 1;
            this.barSearch.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.barSearch.FloatLocation = new System.Drawing.Point(577, 224);
            this.barSearch.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barEditItemMRUEdit),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemBackward, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemForward)});
            this.barSearch.Offset = 63;
            this.barSearch.OptionsBar.AllowQuickCustomization = false;
            this.barSearch.OptionsBar.DisableClose = true;
            this.barSearch.OptionsBar.DisableCustomization = true;
            resources.ApplyResources(this.barSearch, "barSearch");
            resources.ApplyResources(this.barEditItemMRUEdit, "barEditItemMRUEdit");
            this.barEditItemMRUEdit.Edit = this.repositoryItemMRUEditQuickSearch;
            this.barEditItemMRUEdit.Id = 87;
            this.barEditItemMRUEdit.Name = "barEditItemMRUEdit";
            this.barEditItemMRUEdit.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            this.repositoryItemMRUEditQuickSearch.ActionButtonIndex = 1;
            this.repositoryItemMRUEditQuickSearch.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemMRUEditQuickSearch.Buttons"))), resources.GetString("repositoryItemMRUEditQuickSearch.Buttons1"), ((int)(resources.GetObject("repositoryItemMRUEditQuickSearch.Buttons2"))), ((bool)(resources.GetObject("repositoryItemMRUEditQuickSearch.Buttons3"))), ((bool)(resources.GetObject("repositoryItemMRUEditQuickSearch.Buttons4"))), ((bool)(resources.GetObject("repositoryItemMRUEditQuickSearch.Buttons5"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("repositoryItemMRUEditQuickSearch.Buttons6"))), ((System.Drawing.Image)(resources.GetObject("repositoryItemMRUEditQuickSearch.Buttons7"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, resources.GetString("repositoryItemMRUEditQuickSearch.Buttons8"), resources.GetObject("repositoryItemMRUEditQuickSearch.Buttons9"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("repositoryItemMRUEditQuickSearch.Buttons10"))), ((bool)(resources.GetObject("repositoryItemMRUEditQuickSearch.Buttons11")))),
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemMRUEditQuickSearch.Buttons12"))))});
            this.repositoryItemMRUEditQuickSearch.DropDownRows = 10;
            this.repositoryItemMRUEditQuickSearch.ImmediatePopup = false;
            this.repositoryItemMRUEditQuickSearch.MaxItemCount = 10;
            this.repositoryItemMRUEditQuickSearch.Name = "repositoryItemMRUEditQuickSearch";
            resources.ApplyResources(this.repositoryItemMRUEditQuickSearch, "repositoryItemMRUEditQuickSearch");
            this.repositoryItemMRUEditQuickSearch.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.repositoryItemMRUEditQuickSearch_ButtonClick);
            this.repositoryItemMRUEditQuickSearch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.repositoryItemMRUEditQuickSearch_KeyDown);
            this.repositoryItemMRUEditQuickSearch.Validating += new System.ComponentModel.CancelEventHandler(this.repositoryItemMRUEditQuickSearch_Validating);
            resources.ApplyResources(this.barButtonItemBackward, "barButtonItemBackward");
            this.barButtonItemBackward.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItemBackward.Glyph")));
            this.barButtonItemBackward.Id = 88;
            this.barButtonItemBackward.ItemShortcut = new DevExpress.XtraBars.BarShortcut((((System.Windows.Forms.Keys.LButton | System.Windows.Forms.Keys.MButton)
                        | System.Windows.Forms.Keys.Space)
                        | System.Windows.Forms.Keys.Alt));
            this.barButtonItemBackward.Name = "barButtonItemBackward";
            this.barButtonItemBackward.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemBackward_ItemClick);
            resources.ApplyResources(this.barButtonItemForward, "barButtonItemForward");
            this.barButtonItemForward.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItemForward.Glyph")));
            this.barButtonItemForward.Id = 89;
            this.barButtonItemForward.ItemShortcut = new DevExpress.XtraBars.BarShortcut(((((System.Windows.Forms.Keys.LButton | System.Windows.Forms.Keys.RButton)
                        | System.Windows.Forms.Keys.MButton)
                        | System.Windows.Forms.Keys.Space)
                        | System.Windows.Forms.Keys.Alt));
            this.barButtonItemForward.Name = "barButtonItemForward";
            this.barButtonItemForward.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemForward_ItemClick);
            this.barViews.BarName = "Views";
            this.barViews.CanDockStyle = ((DevExpress.XtraBars.BarCanDockStyle)((((DevExpress.XtraBars.BarCanDockStyle.Left | DevExpress.XtraBars.BarCanDockStyle.Top)
                        | DevExpress.XtraBars.BarCanDockStyle.Right)
                        | DevExpress.XtraBars.BarCanDockStyle.Bottom)));
            this.barViews.DockCol = 0;
            this.barViews.DockRow = 2;
            this.barViews.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.barViews.FloatLocation = new System.Drawing.Point(2724, 206);
            this.barViews.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItemCockpitProperties),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItemCockpitCommunication),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItemCockpitFeatures),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItemCockpitSecurity),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItemCockpitOnlineValue),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItemCockpitOverview, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItemStatus),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItemCockpitVoltage),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItemCockpitCurrent),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItemCockpitPower),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItemCockpitEnergy),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItemCockpitTrips),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItemCockpitWarnings),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItemCockpitThresholdWarnings),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItemCockpitMaintenanceAndStatistic),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItemAggregationLog),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItemCockpitDigitalIO, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItemStatisticalData),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItemCockpitHarmonicVoltage, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItemCockpitHarmonicCurrent),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItemCockpitWaveform),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItemCockpitTripLog, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItemCockpitMessageLog),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItemCockpitLoadProfile),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItemCockpitDailyMonthlyEnergyCounter),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItemCockpitTripCurve),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItemCockpitBreakerTests),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItemCockpitWebAdministration_),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItemCockpitMeasureHistory),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItemCockpitCloud),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItemCockpitITIC),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItemServiceCockpit),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItemPowerQualityCockpit),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItemCockpitAlarms)});
            this.barViews.OptionsBar.AllowQuickCustomization = false;
            this.barViews.OptionsBar.DisableClose = true;
            this.barViews.OptionsBar.DisableCustomization = true;
            resources.ApplyResources(this.barViews, "barViews");
            this.barViews.Visible = false;
            resources.ApplyResources(this.barCheckItemAggregationLog, "barCheckItemAggregationLog");
            this.barCheckItemAggregationLog.Glyph = ((System.Drawing.Image)(resources.GetObject("barCheckItemAggregationLog.Glyph")));
            this.barCheckItemAggregationLog.Id = 216;
            this.barCheckItemAggregationLog.Name = "barCheckItemAggregationLog";
            this.barCheckItemAggregationLog.Tag = "CockpitAggregationLog";
            this.barCheckItemAggregationLog.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barCheckItemView_ItemClick);
            resources.ApplyResources(this.barCheckItemCockpitWebAdministration_, "barCheckItemCockpitWebAdministration_");
            this.barCheckItemCockpitWebAdministration_.Glyph = ((System.Drawing.Image)(resources.GetObject("barCheckItemCockpitWebAdministration_.Glyph")));
            this.barCheckItemCockpitWebAdministration_.Id = 218;
            this.barCheckItemCockpitWebAdministration_.Name = "barCheckItemCockpitWebAdministration_";
            this.barCheckItemCockpitWebAdministration_.Tag = "CockpitWebAdministration";
            this.barCheckItemCockpitWebAdministration_.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barCheckItemView_WebItemClick);
            resources.ApplyResources(this.barCheckItemCockpitITIC, "barCheckItemCockpitITIC");
            this.barCheckItemCockpitITIC.Glyph = ((System.Drawing.Image)(resources.GetObject("barCheckItemCockpitITIC.Glyph")));
            this.barCheckItemCockpitITIC.Id = 267;
            this.barCheckItemCockpitITIC.Name = "barCheckItemCockpitITIC";
            this.barCheckItemCockpitITIC.Tag = "CockpitITICCurve";
            this.barCheckItemCockpitITIC.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barCheckItemView_ItemClick);
            this.barDockControlTop.CausesValidation = false;
            resources.ApplyResources(this.barDockControlTop, "barDockControlTop");
            this.helpProvider.SetShowHelp(this.barDockControlTop, ((bool)(resources.GetObject("barDockControlTop.ShowHelp"))));
            this.barDockControlBottom.CausesValidation = false;
            resources.ApplyResources(this.barDockControlBottom, "barDockControlBottom");
            this.helpProvider.SetShowHelp(this.barDockControlBottom, ((bool)(resources.GetObject("barDockControlBottom.ShowHelp"))));
            this.barDockControlLeft.CausesValidation = false;
            resources.ApplyResources(this.barDockControlLeft, "barDockControlLeft");
            this.helpProvider.SetShowHelp(this.barDockControlLeft, ((bool)(resources.GetObject("barDockControlLeft.ShowHelp"))));
            this.barDockControlRight.CausesValidation = false;
            resources.ApplyResources(this.barDockControlRight, "barDockControlRight");
            this.helpProvider.SetShowHelp(this.barDockControlRight, ((bool)(resources.GetObject("barDockControlRight.ShowHelp"))));
            resources.ApplyResources(this.standaloneBarDockControlSystemTrace, "standaloneBarDockControlSystemTrace");
            this.standaloneBarDockControlSystemTrace.CausesValidation = false;
            this.standaloneBarDockControlSystemTrace.Name = "standaloneBarDockControlSystemTrace";
            this.helpProvider.SetShowHelp(this.standaloneBarDockControlSystemTrace, ((bool)(resources.GetObject("standaloneBarDockControlSystemTrace.ShowHelp"))));
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Magenta;
            this.imageList.Images.SetKeyName(0, "Right");
            this.imageList.Images.SetKeyName(1, "Glasses");
            this.imageList.Images.SetKeyName(2, "Search");
            this.imageList.Images.SetKeyName(3, "New");
            this.imageList.Images.SetKeyName(4, "Open");
            this.imageList.Images.SetKeyName(5, "Save");
            this.imageList.Images.SetKeyName(6, "PrintPreview");
            this.imageList.Images.SetKeyName(7, "Print");
            this.imageList.Images.SetKeyName(8, "Undo");
            this.imageList.Images.SetKeyName(9, "Redo");
            this.imageList.Images.SetKeyName(10, "Cut");
            this.imageList.Images.SetKeyName(11, "Copy");
            this.imageList.Images.SetKeyName(12, "Paste");
            this.imageList.Images.SetKeyName(13, "Delete");
            this.imageList.Images.SetKeyName(14, "Left");
            this.imageList.Images.SetKeyName(15, "Library");
            this.imageList.Images.SetKeyName(16, "Project");
            this.imageList.Images.SetKeyName(17, "GatewayHierarchy");
            this.imageList.Images.SetKeyName(18, "SystemTrace");
            this.imageList.Images.SetKeyName(19, "ConsistencyChecks");
            this.imageList.Images.SetKeyName(20, "QuickSearch");
            this.imageList.Images.SetKeyName(21, "Operations.png");
            this.imageList.Images.SetKeyName(22, "SearchInBar.bmp");
            this.imageList.Images.SetKeyName(23, "Print Parameter");
            resources.ApplyResources(this.barSubItemAdd, "barSubItemAdd");
            this.barSubItemAdd.CategoryGuid = new System.Guid("01c94ab3-aa97-4e7d-862d-29de8eb0487e");
            this.barSubItemAdd.Id = 67;
            this.barSubItemAdd.Name = "barSubItemAdd";
            resources.ApplyResources(this.barButtonItemImportSimarisDevices, "barButtonItemImportSimarisDevices");
            this.barButtonItemImportSimarisDevices.CategoryGuid = new System.Guid("18e4b82a-5365-4602-ad54-1771b73b43cb");
            this.barButtonItemImportSimarisDevices.Id = 99;
            this.barButtonItemImportSimarisDevices.Name = "barButtonItemImportSimarisDevices";
            resources.ApplyResources(this.barButtonItemClearSystemTrace, "barButtonItemClearSystemTrace");
            this.barButtonItemClearSystemTrace.CategoryGuid = new System.Guid("a671fed3-59ed-40ea-9c3e-44888520eb7f");
            this.barButtonItemClearSystemTrace.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItemClearSystemTrace.Glyph")));
            this.barButtonItemClearSystemTrace.Id = 104;
            this.barButtonItemClearSystemTrace.Name = "barButtonItemClearSystemTrace";
            this.barButtonItemClearSystemTrace.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemClearSystemTrace_ItemClick);
            resources.ApplyResources(this.barButtonItemOpenDevice, "barButtonItemOpenDevice");
            this.barButtonItemOpenDevice.CategoryGuid = new System.Guid("a671fed3-59ed-40ea-9c3e-44888520eb7f");
            this.barButtonItemOpenDevice.Id = 203;
            this.barButtonItemOpenDevice.Name = "barButtonItemOpenDevice";
            this.barButtonItemOpenDevice.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemOpenDevice_ItemClick);
            resources.ApplyResources(this.barSubItemDeviceToken, "barSubItemDeviceToken");
            this.barSubItemDeviceToken.CategoryGuid = new System.Guid("a671fed3-59ed-40ea-9c3e-44888520eb7f");
            this.barSubItemDeviceToken.Id = 111;
            this.barSubItemDeviceToken.Name = "barSubItemDeviceToken";
            resources.ApplyResources(this.barButtonItemResetSavedPasswords, "barButtonItemResetSavedPasswords");
            this.barButtonItemResetSavedPasswords.CategoryGuid = new System.Guid("3a942724-9d83-4b37-b78e-5c7993a298d0");
            this.barButtonItemResetSavedPasswords.Id = 188;
            this.barButtonItemResetSavedPasswords.Name = "barButtonItemResetSavedPasswords";
            this.barButtonItemResetSavedPasswords.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemResetSavedPasswords_ItemClick);
            resources.ApplyResources(this.barButtonItem1, "barButtonItem1");
            this.barButtonItem1.Id = 201;
            this.barButtonItem1.Name = "barButtonItem1";
            resources.ApplyResources(this.barButtonItem2, "barButtonItem2");
            this.barButtonItem2.Id = 204;
            this.barButtonItem2.Name = "barButtonItem2";
            resources.ApplyResources(this.barButtonItemPrintParameters, "barButtonItemPrintParameters");
            this.barButtonItemPrintParameters.Id = 207;
            this.barButtonItemPrintParameters.Name = "barButtonItemPrintParameters";
            resources.ApplyResources(this.barButtonItem3, "barButtonItem3");
            this.barButtonItem3.Id = 208;
            this.barButtonItem3.Name = "barButtonItem3";
            resources.ApplyResources(this.barButtonItemReadFw, "barButtonItemReadFw");
            this.barButtonItemReadFw.Id = 209;
            this.barButtonItemReadFw.Name = "barButtonItemReadFw";
            this.barButtonItemReadFw.Tag = "ReadFwVersion";
            this.barButtonItemReadFw.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            resources.ApplyResources(this.barButtonItem4, "barButtonItem4");
            this.barButtonItem4.Id = 210;
            this.barButtonItem4.Name = "barButtonItem4";
            resources.ApplyResources(this.barCheckItem1, "barCheckItem1");
            this.barCheckItem1.Id = 214;
            this.barCheckItem1.Name = "barCheckItem1";
            resources.ApplyResources(this.barSubItem1, "barSubItem1");
            this.barSubItem1.Id = 215;
            this.barSubItem1.Name = "barSubItem1";
            resources.ApplyResources(this.barButtonItem5, "barButtonItem5");
            this.barButtonItem5.Id = 220;
            this.barButtonItem5.Name = "barButtonItem5";
            resources.ApplyResources(this.barButtonItem6, "barButtonItem6");
            this.barButtonItem6.Id = 231;
            this.barButtonItem6.Name = "barButtonItem6";
            resources.ApplyResources(this.barButtonItem7, "barButtonItem7");
            this.barButtonItem7.Id = 239;
            this.barButtonItem7.Name = "barButtonItem7";
            resources.ApplyResources(this.barStaticItem1, "barStaticItem1");
            this.barStaticItem1.Id = 241;
            this.barStaticItem1.Name = "barStaticItem1";
            this.barStaticItem1.TextAlignment = System.Drawing.StringAlignment.Near;
            resources.ApplyResources(this.barButtonItem8, "barButtonItem8");
            this.barButtonItem8.Id = 242;
            this.barButtonItem8.Name = "barButtonItem8";
            this.barButtonItem9.Id = 247;
            this.barButtonItem9.Name = "barButtonItem9";
            resources.ApplyResources(this.barCheckItem3, "barCheckItem3");
            this.barCheckItem3.Id = 250;
            this.barCheckItem3.Name = "barCheckItem3";
            resources.ApplyResources(this.barButtonItem10, "barButtonItem10");
            this.barButtonItem10.Id = 251;
            this.barButtonItem10.Name = "barButtonItem10";
            resources.ApplyResources(this.barSubItem2, "barSubItem2");
            this.barSubItem2.Id = 253;
            this.barSubItem2.Name = "barSubItem2";
            resources.ApplyResources(this.barButtonItem11, "barButtonItem11");
            this.barButtonItem11.Id = 261;
            this.barButtonItem11.Name = "barButtonItem11";
            resources.ApplyResources(this.barSubItem3, "barSubItem3");
            this.barSubItem3.Id = 262;
            this.barSubItem3.Name = "barSubItem3";
            resources.ApplyResources(this.barSubItem4, "barSubItem4");
            this.barSubItem4.Id = 272;
            this.barSubItem4.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItem5),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItem6),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem12)});
            this.barSubItem4.Name = "barSubItem4";
            resources.ApplyResources(this.barSubItem5, "barSubItem5");
            this.barSubItem5.Id = 273;
            this.barSubItem5.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemInternalWebServerState)});
            this.barSubItem5.Name = "barSubItem5";
            resources.ApplyResources(this.barButtonItemInternalWebServerState, "barButtonItemInternalWebServerState");
            this.barButtonItemInternalWebServerState.Id = 275;
            this.barButtonItemInternalWebServerState.Name = "barButtonItemInternalWebServerState";
            this.barButtonItemInternalWebServerState.Tag = "SetInternalWebServerState";
            this.barButtonItemInternalWebServerState.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            resources.ApplyResources(this.barSubItem6, "barSubItem6");
            this.barSubItem6.Id = 274;
            this.barSubItem6.Name = "barSubItem6";
            resources.ApplyResources(this.barButtonItem12, "barButtonItem12");
            this.barButtonItem12.Id = 276;
            this.barButtonItem12.Name = "barButtonItem12";
            this.barButtonItem12.Tag = "SetInternalWebServerState";
            resources.ApplyResources(this.barSubItemStartStopServices, "barSubItemStartStopServices");
            this.barSubItemStartStopServices.Id = 277;
            this.barSubItemStartStopServices.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemInternal),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemExternal)});
            this.barSubItemStartStopServices.Name = "barSubItemStartStopServices";
            this.barSubItemStartStopServices.Tag = "StartStopServices";
            resources.ApplyResources(this.barSubItemInternal, "barSubItemInternal");
            this.barSubItemInternal.Id = 279;
            this.barSubItemInternal.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemWebServerService),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemIdentification),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemMonitoring),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemArchive),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemIGateway)});
            this.barSubItemInternal.Name = "barSubItemInternal";
            this.barSubItemInternal.Tag = "InternalGroup";
            resources.ApplyResources(this.barButtonItemWebServerService, "barButtonItemWebServerService");
            this.barButtonItemWebServerService.Id = 280;
            this.barButtonItemWebServerService.Name = "barButtonItemWebServerService";
            this.barButtonItemWebServerService.Tag = "SetInternalWebServerState";
            this.barButtonItemWebServerService.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            resources.ApplyResources(this.barButtonItemIdentification, "barButtonItemIdentification");
            this.barButtonItemIdentification.Id = 281;
            this.barButtonItemIdentification.Name = "barButtonItemIdentification";
            this.barButtonItemIdentification.Tag = "SetInternalIdentificationServiceState";
            this.barButtonItemIdentification.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            resources.ApplyResources(this.barButtonItemMonitoring, "barButtonItemMonitoring");
            this.barButtonItemMonitoring.Id = 282;
            this.barButtonItemMonitoring.Name = "barButtonItemMonitoring";
            this.barButtonItemMonitoring.Tag = "SetInternalMonitoringServiceState";
            this.barButtonItemMonitoring.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            resources.ApplyResources(this.barButtonItemArchive, "barButtonItemArchive");
            this.barButtonItemArchive.Id = 283;
            this.barButtonItemArchive.Name = "barButtonItemArchive";
            this.barButtonItemArchive.Tag = "SetInternalArchiveServiceState";
            this.barButtonItemArchive.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            resources.ApplyResources(this.barButtonItemIGateway, "barButtonItemIGateway");
            this.barButtonItemIGateway.Id = 284;
            this.barButtonItemIGateway.Name = "barButtonItemIGateway";
            this.barButtonItemIGateway.Tag = "SetInternalGatewayServiceState";
            this.barButtonItemIGateway.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            resources.ApplyResources(this.barSubItemExternal, "barSubItemExternal");
            this.barSubItemExternal.Id = 285;
            this.barSubItemExternal.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemExWebServer),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemExIdentification),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemExGateway),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemMindsphere)});
            this.barSubItemExternal.Name = "barSubItemExternal";
            this.barSubItemExternal.Tag = "ExternalGroup";
            resources.ApplyResources(this.barButtonItemExWebServer, "barButtonItemExWebServer");
            this.barButtonItemExWebServer.Id = 286;
            this.barButtonItemExWebServer.Name = "barButtonItemExWebServer";
            this.barButtonItemExWebServer.Tag = "SetExternalWebServiceState";
            this.barButtonItemExWebServer.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            resources.ApplyResources(this.barButtonItemExIdentification, "barButtonItemExIdentification");
            this.barButtonItemExIdentification.Id = 287;
            this.barButtonItemExIdentification.Name = "barButtonItemExIdentification";
            this.barButtonItemExIdentification.Tag = "SetExternalIdentificationServiceState";
            this.barButtonItemExIdentification.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            resources.ApplyResources(this.barButtonItemExGateway, "barButtonItemExGateway");
            this.barButtonItemExGateway.Id = 288;
            this.barButtonItemExGateway.Name = "barButtonItemExGateway";
            this.barButtonItemExGateway.Tag = "SetExternalGatewayServiceState";
            this.barButtonItemExGateway.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            resources.ApplyResources(this.barButtonItemMindsphere, "barButtonItemMindsphere");
            this.barButtonItemMindsphere.Id = 289;
            this.barButtonItemMindsphere.Name = "barButtonItemMindsphere";
            this.barButtonItemMindsphere.Tag = "SetExternalMidnshpereServiceState";
            this.barButtonItemMindsphere.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            resources.ApplyResources(this.barButtonItem13, "barButtonItem13");
            this.barButtonItem13.Id = 278;
            this.barButtonItem13.Name = "barButtonItem13";
            this.barButtonItem13.Tag = "SetInternalWebServerState";
            this.barButtonItem13.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            resources.ApplyResources(this.barButtonItem14, "barButtonItem14");
            this.barButtonItem14.Id = 290;
            this.barButtonItem14.Name = "barButtonItem14";
            resources.ApplyResources(this.barButtonItem17, "barButtonItem17");
            this.barButtonItem17.Id = 295;
            this.barButtonItem17.Name = "barButtonItem17";
            resources.ApplyResources(this.barButtonItem19, "barButtonItem19");
            this.barButtonItem19.Id = 297;
            this.barButtonItem19.Name = "barButtonItem19";
            resources.ApplyResources(this.dockPanelLibrary, "dockPanelLibrary");
            this.dockPanelLibrary.Controls.Add(this.dockPanelLibrary_Container);
            this.dockPanelLibrary.Dock = DevExpress.XtraBars.Docking.DockingStyle.Left;
            this.dockPanelLibrary.ID = new System.Guid("eb22df38-f879-43af-a530-90902bbc8424");
            this.dockPanelLibrary.Image = ((System.Drawing.Image)(resources.GetObject("dockPanelLibrary.Image")));
            this.dockPanelLibrary.Name = "dockPanelLibrary";
            this.dockPanelLibrary.OriginalSize = new System.Drawing.Size(175, 200);
            this.helpProvider.SetShowHelp(this.dockPanelLibrary, ((bool)(resources.GetObject("dockPanelLibrary.ShowHelp"))));
            resources.ApplyResources(this.dockPanelLibrary_Container, "dockPanelLibrary_Container");
            this.defaultToolTipController.SetAllowHtmlText(this.dockPanelLibrary_Container, ((DevExpress.Utils.DefaultBoolean)(resources.GetObject("dockPanelLibrary_Container.AllowHtmlText"))));
            this.dockPanelLibrary_Container.Controls.Add(this.treeListLibrary);
            this.dockPanelLibrary_Container.Name = "dockPanelLibrary_Container";
            this.helpProvider.SetShowHelp(this.dockPanelLibrary_Container, ((bool)(resources.GetObject("dockPanelLibrary_Container.ShowHelp"))));
            resources.ApplyResources(this.treeListLibrary, "treeListLibrary");
            this.treeListLibrary.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.treeListLibrary.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.colText});
            this.treeListLibrary.DataSource = this.bindingSourceLibraryItem;
            this.helpProvider.SetHelpKeyword(this.treeListLibrary, resources.GetString("treeListLibrary.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.treeListLibrary, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("treeListLibrary.HelpNavigator"))));
            this.treeListLibrary.KeyFieldName = "Text";
            this.treeListLibrary.LookAndFeel.SkinName = "Siemens";
            this.treeListLibrary.Name = "treeListLibrary";
            this.treeListLibrary.OptionsBehavior.AllowIncrementalSearch = true;
            this.treeListLibrary.OptionsBehavior.CanCloneNodesOnDrop = true;
            this.treeListLibrary.OptionsBehavior.DragNodes = true;
            this.treeListLibrary.OptionsBehavior.Editable = false;
            this.treeListLibrary.OptionsBehavior.ExpandNodesOnIncrementalSearch = true;
            this.treeListLibrary.OptionsView.ShowButtons = false;
            this.treeListLibrary.OptionsView.ShowColumns = false;
            this.treeListLibrary.OptionsView.ShowHorzLines = false;
            this.treeListLibrary.OptionsView.ShowIndicator = false;
            this.treeListLibrary.OptionsView.ShowVertLines = false;
            this.treeListLibrary.ParentFieldName = "Parent";
            this.treeListLibrary.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCustomIconTextEditOff,
            this.repositoryItemCustomIconTextEditOn});
            this.helpProvider.SetShowHelp(this.treeListLibrary, ((bool)(resources.GetObject("treeListLibrary.ShowHelp"))));
            this.treeListLibrary.GetSelectImage += new DevExpress.XtraTreeList.GetSelectImageEventHandler(this.treeList_GetSelectImage);
            this.treeListLibrary.CustomNodeCellEdit += new DevExpress.XtraTreeList.GetCustomNodeCellEditEventHandler(this.treeListLibrary_CustomNodeCellEdit);
            this.treeListLibrary.BeforeCollapse += new DevExpress.XtraTreeList.BeforeCollapseEventHandler(this.treeListLibrary_BeforeCollapse);
            this.treeListLibrary.BeforeDragNode += new DevExpress.XtraTreeList.BeforeDragNodeEventHandler(this.treeListLibrary_BeforeDragNode);
            this.treeListLibrary.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.treeListLibrary_FocusedNodeChanged);
            this.treeListLibrary.CalcNodeDragImageIndex += new DevExpress.XtraTreeList.CalcNodeDragImageIndexEventHandler(this.treeListLibrary_CalcNodeDragImageIndex);
            this.treeListLibrary.DragOver += new System.Windows.Forms.DragEventHandler(this.treeListLibrary_DragOver);
            this.treeListLibrary.Enter += new System.EventHandler(this.treeListLibrary_Enter);
            this.treeListLibrary.Leave += new System.EventHandler(this.treeListLibrary_Leave);
            this.treeListLibrary.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.treeListLibrary_MouseDoubleClick);
            this.treeListLibrary.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treeListLibrary_MouseDown);
            this.treeListLibrary.MouseLeave += new System.EventHandler(this.treeListLibrary_MouseLeave);
            this.treeListLibrary.MouseMove += new System.Windows.Forms.MouseEventHandler(this.treeListLibrary_MouseMove);
            this.treeListLibrary.MouseUp += new System.Windows.Forms.MouseEventHandler(this.treeListLibrary_MouseUp);
            this.colText.ColumnEdit = this.repositoryItemCustomIconTextEditOff;
            this.colText.FieldName = "Text";
            this.colText.Name = "colText";
            this.colText.ShowButtonMode = DevExpress.XtraTreeList.ShowButtonModeEnum.ShowAlways;
            resources.ApplyResources(this.colText, "colText");
            resources.ApplyResources(this.repositoryItemCustomIconTextEditOff, "repositoryItemCustomIconTextEditOff");
            this.repositoryItemCustomIconTextEditOff.ImageIndex = 0;
            this.repositoryItemCustomIconTextEditOff.ImageList = this.imageCollectionLibrary;
            this.repositoryItemCustomIconTextEditOff.Name = "repositoryItemCustomIconTextEditOff";
            this.imageCollectionLibrary.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollectionLibrary.ImageStream")));
            this.imageCollectionLibrary.Images.SetKeyName(0, "empty16x16.png");
            this.imageCollectionLibrary.Images.SetKeyName(1, "icon77_transparent.png");
            resources.ApplyResources(this.repositoryItemCustomIconTextEditOn, "repositoryItemCustomIconTextEditOn");
            this.repositoryItemCustomIconTextEditOn.ImageIndex = 1;
            this.repositoryItemCustomIconTextEditOn.ImageList = this.imageCollectionLibrary;
            this.repositoryItemCustomIconTextEditOn.Name = "repositoryItemCustomIconTextEditOn";
            this.panelContainer1.Controls.Add(this.dockPanelProject);
            this.panelContainer1.Controls.Add(this.dockPanelGatewayTopology);
            this.panelContainer1.Dock = DevExpress.XtraBars.Docking.DockingStyle.Left;
            this.panelContainer1.ID = new System.Guid("51bf832e-99e7-4060-81e9-f26f99308b2e");
            this.panelContainer1.Image = ((System.Drawing.Image)(resources.GetObject("panelContainer1.Image")));
            resources.ApplyResources(this.panelContainer1, "panelContainer1");
            this.panelContainer1.Name = "panelContainer1";
            this.panelContainer1.OriginalSize = new System.Drawing.Size(175, 200);
            this.helpProvider.SetShowHelp(this.panelContainer1, ((bool)(resources.GetObject("panelContainer1.ShowHelp"))));
            resources.ApplyResources(this.dockPanelProject, "dockPanelProject");
            this.dockPanelProject.Controls.Add(this.dockPanelProject_Container);
        }
    }
}
