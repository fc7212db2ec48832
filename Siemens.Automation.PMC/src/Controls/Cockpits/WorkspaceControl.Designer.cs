using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;


#pragma warning disable 1591
namespace Siemens.Automation.PMC.Controls.Cockpits
{
   partial class WorkspaceControl
    {
       private Button buttonDoNotDeleteSeeFormMainBarManager_ItemClick;

       /// <summary> 
       /// Required designer variable.
       /// </summary>
       private System.ComponentModel.IContainer components = null;

       #region Component Designer generated code

       /// <summary> 
       /// Required method for Designer support - do not modify 
       /// the contents of this method with the code editor.
       /// </summary>
       private void InitializeComponent()
       {
           System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WorkspaceControl));
           DevExpress.Utils.Animation.Transition transition1 = new DevExpress.Utils.Animation.Transition();
           DevExpress.Utils.Animation.FadeTransition fadeTransition1 = new DevExpress.Utils.Animation.FadeTransition();
           this.cockpitControl = new Siemens.Automation.PMC.Controls.Cockpits.CockpitControl();
           this.barManager = new DevExpress.XtraBars.BarManager();
           this.barRight = new DevExpress.XtraBars.Bar();
           this.barSubItemViews = new DevExpress.XtraBars.BarSubItem();
           this.barCheckItemCockpitProperties = new DevExpress.XtraBars.BarCheckItem();
           this.barCheckItemCockpitCommunication = new DevExpress.XtraBars.BarCheckItem();
           this.barCheckItemCockpitFeatures = new DevExpress.XtraBars.BarCheckItem();
           this.barCheckItemCockpitSecurity = new DevExpress.XtraBars.BarCheckItem();
           this.barCheckItemCockpitOnlineValue = new DevExpress.XtraBars.BarCheckItem();
           this.barCheckItemCockpitOverview = new DevExpress.XtraBars.BarCheckItem();
           this.barCheckItemStates = new DevExpress.XtraBars.BarCheckItem();
           this.barCheckItemCockpitVoltage = new DevExpress.XtraBars.BarCheckItem();
           this.barCheckItemCockpitCurrent = new DevExpress.XtraBars.BarCheckItem();
           this.barCheckItemCockpitPower = new DevExpress.XtraBars.BarCheckItem();
           this.barCheckItemCockpitEnergy = new DevExpress.XtraBars.BarCheckItem();
           this.barCheckItemCockpitTrips = new DevExpress.XtraBars.BarCheckItem();
           this.barCheckItemCockpitWarnings = new DevExpress.XtraBars.BarCheckItem();
           this.barCheckItemCockpitThresholdWarnings = new DevExpress.XtraBars.BarCheckItem();
           this.barCheckItemCockpitMaintenanceAndStatistic = new DevExpress.XtraBars.BarCheckItem();
           this.barCheckItemCockpitDigitalIO = new DevExpress.XtraBars.BarCheckItem();
           this.barCheckItemStatisticalData = new DevExpress.XtraBars.BarCheckItem();
           this.barCheckItem2 = new DevExpress.XtraBars.BarCheckItem();
           this.barCheckItemCockpitHarmonicVoltage = new DevExpress.XtraBars.BarCheckItem();
           this.barCheckItemCockpitHarmonicCurrent = new DevExpress.XtraBars.BarCheckItem();
           this.barCheckItemCockpitWaveform = new DevExpress.XtraBars.BarCheckItem();
           this.barCheckItemCockpitTripLog = new DevExpress.XtraBars.BarCheckItem();
           this.barCheckItemCockpitMessageLog = new DevExpress.XtraBars.BarCheckItem();
           this.barCheckItemCockpitLoadProfile = new DevExpress.XtraBars.BarCheckItem();
           this.barCheckItemCockpitDailyMonthlyEnergyCounter = new DevExpress.XtraBars.BarCheckItem();
           this.barCheckItemCockpitTripCurve = new DevExpress.XtraBars.BarCheckItem();
           this.barCheckItemCockpitBreakerTests = new DevExpress.XtraBars.BarCheckItem();
           this.barCheckItemCockpitWebAdministration = new DevExpress.XtraBars.BarCheckItem();
           this.barCheckItemCockpitMeasureHistory = new DevExpress.XtraBars.BarCheckItem();
           this.barCheckItemCockpitCloud = new DevExpress.XtraBars.BarCheckItem();
           this.barCheckItemCockpitITICCurve = new DevExpress.XtraBars.BarCheckItem();
           this.barCheckItemServiceCockpit = new DevExpress.XtraBars.BarCheckItem();
           this.barCheckItemPowerQualityCockpit = new DevExpress.XtraBars.BarCheckItem();
           this.barCheckItemCockpitAlarms = new DevExpress.XtraBars.BarCheckItem();
           this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
           this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
           this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
           this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
           this.barCheckItem1 = new DevExpress.XtraBars.BarCheckItem();
           this.barCheckItem3 = new DevExpress.XtraBars.BarCheckItem();
           this.barCheckItem4 = new DevExpress.XtraBars.BarCheckItem();
           this.barSubItem1 = new DevExpress.XtraBars.BarSubItem();
           this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
           this.buttonDoNotDeleteSeeFormMainBarManager_ItemClick = new System.Windows.Forms.Button();
           this.transitionManager = new DevExpress.Utils.Animation.TransitionManager();
           ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
           this.SuspendLayout();
           // 
           // cockpitControl
           // 
           resources.ApplyResources(this.cockpitControl, "cockpitControl");
           this.cockpitControl.BackColor = System.Drawing.Color.White;
           this.cockpitControl.ConfigurationMode = false;
           this.cockpitControl.DesignModeBackColor = System.Drawing.Color.LightGoldenrodYellow;
           this.cockpitControl.DisplayContentConfiguration = false;
           this.cockpitControl.Name = "cockpitControl";
           this.cockpitControl.StandardBackColor = System.Drawing.Color.White;
           // 
           // barManager
           // 
           this.barManager.AllowCustomization = false;
           this.barManager.AllowMoveBarOnToolbar = false;
           this.barManager.AllowQuickCustomization = false;
           this.barManager.AllowShowToolbarsPopup = false;
           this.barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.barRight});
           this.barManager.Categories.AddRange(new DevExpress.XtraBars.BarManagerCategory[] {
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("barManager.Categories")))});
           this.barManager.DockControls.Add(this.barDockControlTop);
           this.barManager.DockControls.Add(this.barDockControlBottom);
           this.barManager.DockControls.Add(this.barDockControlLeft);
           this.barManager.DockControls.Add(this.barDockControlRight);
           this.barManager.Form = this;
           this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barSubItemViews,
            this.barCheckItemCockpitProperties,
            this.barCheckItemCockpitCommunication,
            this.barCheckItemCockpitOnlineValue,
            this.barCheckItemCockpitOverview,
            this.barCheckItemCockpitVoltage,
            this.barCheckItemCockpitCurrent,
            this.barCheckItemCockpitPower,
            this.barCheckItemCockpitEnergy,
            this.barCheckItemCockpitTrips,
            this.barCheckItemCockpitWarnings,
            this.barCheckItemCockpitThresholdWarnings,
            this.barCheckItemCockpitMaintenanceAndStatistic,
            this.barCheckItemCockpitDigitalIO,
            this.barCheckItemStatisticalData,
            this.barCheckItemCockpitHarmonicVoltage,
            this.barCheckItemCockpitHarmonicCurrent,
            this.barCheckItemCockpitWaveform,
            this.barCheckItemCockpitTripLog,
            this.barCheckItemCockpitMessageLog,
            this.barCheckItemCockpitLoadProfile,
            this.barCheckItemCockpitTripCurve,
            this.barCheckItemCockpitBreakerTests,
            this.barCheckItemStates,
            this.barCheckItem1,
            this.barCheckItemCockpitSecurity,
            this.barCheckItem2,
            this.barCheckItemCockpitWebAdministration,
            this.barCheckItem3,
            this.barCheckItemCockpitMeasureHistory,
            this.barCheckItemCockpitDailyMonthlyEnergyCounter,
            this.barCheckItem4,
            this.barCheckItemCockpitCloud,
            this.barCheckItemCockpitITICCurve,
            this.barSubItem1,
            this.barButtonItem1,
            this.barCheckItemServiceCockpit,
            this.barCheckItemPowerQualityCockpit,
            this.barCheckItemCockpitFeatures,
            this.barCheckItemCockpitAlarms});
           this.barManager.MaxItemId = 31;
           this.barManager.ShowFullMenus = true;
           this.barManager.TransparentEditors = true;
           // 
           // barRight
           // 
           this.barRight.BarName = "Tools";
           this.barRight.DockCol = 0;
           this.barRight.DockRow = 0;
           this.barRight.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
           this.barRight.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemViews)});
           this.barRight.OptionsBar.AllowQuickCustomization = false;
           this.barRight.OptionsBar.DisableClose = true;
           this.barRight.OptionsBar.DisableCustomization = true;
           this.barRight.OptionsBar.DrawBorder = false;
           this.barRight.OptionsBar.DrawDragBorder = false;
           this.barRight.OptionsBar.UseWholeRow = true;
           resources.ApplyResources(this.barRight, "barRight");
           // 
           // barSubItemViews
           // 
           resources.ApplyResources(this.barSubItemViews, "barSubItemViews");
           this.barSubItemViews.CategoryGuid = new System.Guid("4f4316f8-305d-42f9-80f9-9ef4e21b20da");
           this.barSubItemViews.Id = 5;
           this.barSubItemViews.ItemAppearance.Normal.Font = ((System.Drawing.Font)(resources.GetObject("barSubItemViews.ItemAppearance.Normal.Font")));
           this.barSubItemViews.ItemAppearance.Normal.Options.UseFont = true;
           this.barSubItemViews.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItemCockpitProperties),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItemCockpitCommunication),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItemCockpitFeatures),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItemCockpitSecurity),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItemCockpitOnlineValue),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItemCockpitOverview, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItemStates),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItemCockpitVoltage),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItemCockpitCurrent),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItemCockpitPower),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItemCockpitEnergy),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItemCockpitTrips),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItemCockpitWarnings),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItemCockpitThresholdWarnings),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItemCockpitMaintenanceAndStatistic),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItemCockpitDigitalIO, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItemStatisticalData),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItem2),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItemCockpitHarmonicVoltage, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItemCockpitHarmonicCurrent),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItemCockpitWaveform),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItemCockpitTripLog, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItemCockpitMessageLog),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItemCockpitLoadProfile),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItemCockpitDailyMonthlyEnergyCounter),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItemCockpitTripCurve),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItemCockpitBreakerTests),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItemCockpitWebAdministration),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItemCockpitMeasureHistory),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItemCockpitCloud),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItemCockpitITICCurve),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItemServiceCockpit),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItemPowerQualityCockpit),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItemCockpitAlarms)});
           this.barSubItemViews.Name = "barSubItemViews";
           this.barSubItemViews.PaintStyle = ((DevExpress.XtraBars.BarItemPaintStyle)(DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph));
           // 
           // barCheckItemCockpitProperties
           // 
           resources.ApplyResources(this.barCheckItemCockpitProperties, "barCheckItemCockpitProperties");
           this.barCheckItemCockpitProperties.CategoryGuid = new System.Guid("4f4316f8-305d-42f9-80f9-9ef4e21b20da");
           this.barCheckItemCockpitProperties.Glyph = ((System.Drawing.Image)(resources.GetObject("barCheckItemCockpitProperties.Glyph")));
           this.barCheckItemCockpitProperties.Id = 6;
           this.barCheckItemCockpitProperties.Name = "barCheckItemCockpitProperties";
           this.barCheckItemCockpitProperties.Tag = "CockpitProperties";
           this.barCheckItemCockpitProperties.ItemClick += new ItemClickEventHandler(this.barCheckItemView_ItemClick);
           // 
           // barCheckItemCockpitCommunication
           // 
           resources.ApplyResources(this.barCheckItemCockpitCommunication, "barCheckItemCockpitCommunication");
           this.barCheckItemCockpitCommunication.CategoryGuid = new System.Guid("4f4316f8-305d-42f9-80f9-9ef4e21b20da");
           this.barCheckItemCockpitCommunication.Glyph = ((System.Drawing.Image)(resources.GetObject("barCheckItemCockpitCommunication.Glyph")));
           this.barCheckItemCockpitCommunication.Id = 7;
           this.barCheckItemCockpitCommunication.Name = "barCheckItemCockpitCommunication";
           this.barCheckItemCockpitCommunication.Tag = "CockpitCommunication";
           this.barCheckItemCockpitCommunication.ItemClick += new ItemClickEventHandler(this.barCheckItemView_ItemClick);
           // 
           // barCheckItemCockpitFeatures
           // 
           resources.ApplyResources(this.barCheckItemCockpitFeatures, "barCheckItemCockpitFeatures");
           this.barCheckItemCockpitFeatures.Glyph = ((System.Drawing.Image)(resources.GetObject("barCheckItemCockpitFeatures.Glyph")));
           this.barCheckItemCockpitFeatures.Id = 29;
           this.barCheckItemCockpitFeatures.Name = "barCheckItemCockpitFeatures";
           this.barCheckItemCockpitFeatures.Tag = "CockpitFeatures";
           this.barCheckItemCockpitFeatures.ItemClick += new ItemClickEventHandler(this.barCheckItemView_ItemClick);
           // 
           // barCheckItemCockpitSecurity
           // 
           resources.ApplyResources(this.barCheckItemCockpitSecurity, "barCheckItemCockpitSecurity");
           this.barCheckItemCockpitSecurity.Glyph = ((System.Drawing.Image)(resources.GetObject("barCheckItemCockpitSecurity.Glyph")));
           this.barCheckItemCockpitSecurity.Id = 12;
           this.barCheckItemCockpitSecurity.Name = "barCheckItemCockpitSecurity";
           this.barCheckItemCockpitSecurity.Tag = "CockpitSecurity";
           this.barCheckItemCockpitSecurity.ItemClick += new ItemClickEventHandler(this.barCheckItemView_ItemClick);
           // 
           // barCheckItemCockpitOnlineValue
           // 
           resources.ApplyResources(this.barCheckItemCockpitOnlineValue, "barCheckItemCockpitOnlineValue");
           this.barCheckItemCockpitOnlineValue.CategoryGuid = new System.Guid("4f4316f8-305d-42f9-80f9-9ef4e21b20da");
           this.barCheckItemCockpitOnlineValue.Glyph = ((System.Drawing.Image)(resources.GetObject("barCheckItemCockpitOnlineValue.Glyph")));
           this.barCheckItemCockpitOnlineValue.Id = 8;
           this.barCheckItemCockpitOnlineValue.Name = "barCheckItemCockpitOnlineValue";
           this.barCheckItemCockpitOnlineValue.Tag = "CockpitOnlineValue";
           this.barCheckItemCockpitOnlineValue.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barCheckItemView_ItemClick);
           // 
           // barCheckItemCockpitOverview
           // 
           resources.ApplyResources(this.barCheckItemCockpitOverview, "barCheckItemCockpitOverview");
           this.barCheckItemCockpitOverview.CategoryGuid = new System.Guid("4f4316f8-305d-42f9-80f9-9ef4e21b20da");
           this.barCheckItemCockpitOverview.Glyph = ((System.Drawing.Image)(resources.GetObject("barCheckItemCockpitOverview.Glyph")));
           this.barCheckItemCockpitOverview.Id = 9;
           this.barCheckItemCockpitOverview.Name = "barCheckItemCockpitOverview";
           this.barCheckItemCockpitOverview.Tag = "CockpitOverview";
           this.barCheckItemCockpitOverview.ItemClick += new ItemClickEventHandler(this.barCheckItemView_ItemClick);
           // 
           // barCheckItemStates
           // 
           resources.ApplyResources(this.barCheckItemStates, "barCheckItemStates");
           this.barCheckItemStates.CategoryGuid = new System.Guid("4f4316f8-305d-42f9-80f9-9ef4e21b20da");
           this.barCheckItemStates.Glyph = ((System.Drawing.Image)(resources.GetObject("barCheckItemStates.Glyph")));
           this.barCheckItemStates.Id = 10;
           this.barCheckItemStates.Name = "barCheckItemStates";
           this.barCheckItemStates.Tag = "CockpitStatus";
           this.barCheckItemStates.ItemClick += new ItemClickEventHandler(this.barCheckItemView_ItemClick);
           // 
           // barCheckItemCockpitVoltage
           // 
           resources.ApplyResources(this.barCheckItemCockpitVoltage, "barCheckItemCockpitVoltage");
           this.barCheckItemCockpitVoltage.CategoryGuid = new System.Guid("4f4316f8-305d-42f9-80f9-9ef4e21b20da");
           this.barCheckItemCockpitVoltage.Glyph = ((System.Drawing.Image)(resources.GetObject("barCheckItemCockpitVoltage.Glyph")));
           this.barCheckItemCockpitVoltage.Id = 125;
           this.barCheckItemCockpitVoltage.Name = "barCheckItemCockpitVoltage";
           this.barCheckItemCockpitVoltage.Tag = "CockpitVoltage";
           this.barCheckItemCockpitVoltage.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barCheckItemView_ItemClick);
           // 
           // barCheckItemCockpitCurrent
           // 
           resources.ApplyResources(this.barCheckItemCockpitCurrent, "barCheckItemCockpitCurrent");
           this.barCheckItemCockpitCurrent.CategoryGuid = new System.Guid("4f4316f8-305d-42f9-80f9-9ef4e21b20da");
           this.barCheckItemCockpitCurrent.Glyph = ((System.Drawing.Image)(resources.GetObject("barCheckItemCockpitCurrent.Glyph")));
           this.barCheckItemCockpitCurrent.Id = 126;
           this.barCheckItemCockpitCurrent.Name = "barCheckItemCockpitCurrent";
           this.barCheckItemCockpitCurrent.Tag = "CockpitCurrent";
           this.barCheckItemCockpitCurrent.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barCheckItemView_ItemClick);
           // 
           // barCheckItemCockpitPower
           // 
           resources.ApplyResources(this.barCheckItemCockpitPower, "barCheckItemCockpitPower");
           this.barCheckItemCockpitPower.CategoryGuid = new System.Guid("4f4316f8-305d-42f9-80f9-9ef4e21b20da");
           this.barCheckItemCockpitPower.Glyph = ((System.Drawing.Image)(resources.GetObject("barCheckItemCockpitPower.Glyph")));
           this.barCheckItemCockpitPower.Id = 127;
           this.barCheckItemCockpitPower.Name = "barCheckItemCockpitPower";
           this.barCheckItemCockpitPower.Tag = "CockpitPower";
           this.barCheckItemCockpitPower.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barCheckItemView_ItemClick);
           // 
           // barCheckItemCockpitEnergy
           // 
           resources.ApplyResources(this.barCheckItemCockpitEnergy, "barCheckItemCockpitEnergy");
           this.barCheckItemCockpitEnergy.CategoryGuid = new System.Guid("4f4316f8-305d-42f9-80f9-9ef4e21b20da");
           this.barCheckItemCockpitEnergy.Glyph = ((System.Drawing.Image)(resources.GetObject("barCheckItemCockpitEnergy.Glyph")));
           this.barCheckItemCockpitEnergy.Id = 128;
           this.barCheckItemCockpitEnergy.Name = "barCheckItemCockpitEnergy";
           this.barCheckItemCockpitEnergy.Tag = "CockpitEnergy";
           this.barCheckItemCockpitEnergy.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barCheckItemView_ItemClick);
           // 
           // barCheckItemCockpitTrips
           // 
           resources.ApplyResources(this.barCheckItemCockpitTrips, "barCheckItemCockpitTrips");
           this.barCheckItemCockpitTrips.CategoryGuid = new System.Guid("4f4316f8-305d-42f9-80f9-9ef4e21b20da");
           this.barCheckItemCockpitTrips.Glyph = ((System.Drawing.Image)(resources.GetObject("barCheckItemCockpitTrips.Glyph")));
           this.barCheckItemCockpitTrips.Id = 133;
           this.barCheckItemCockpitTrips.Name = "barCheckItemCockpitTrips";
           this.barCheckItemCockpitTrips.Tag = "CockpitTrips";
           this.barCheckItemCockpitTrips.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barCheckItemView_ItemClick);
           // 
           // barCheckItemCockpitWarnings
           // 
           resources.ApplyResources(this.barCheckItemCockpitWarnings, "barCheckItemCockpitWarnings");
           this.barCheckItemCockpitWarnings.CategoryGuid = new System.Guid("4f4316f8-305d-42f9-80f9-9ef4e21b20da");
           this.barCheckItemCockpitWarnings.Glyph = ((System.Drawing.Image)(resources.GetObject("barCheckItemCockpitWarnings.Glyph")));
           this.barCheckItemCockpitWarnings.Id = 134;
           this.barCheckItemCockpitWarnings.Name = "barCheckItemCockpitWarnings";
           this.barCheckItemCockpitWarnings.Tag = "CockpitWarnings";
           this.barCheckItemCockpitWarnings.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barCheckItemView_ItemClick);
           // 
           // barCheckItemCockpitThresholdWarnings
           // 
           resources.ApplyResources(this.barCheckItemCockpitThresholdWarnings, "barCheckItemCockpitThresholdWarnings");
           this.barCheckItemCockpitThresholdWarnings.CategoryGuid = new System.Guid("4f4316f8-305d-42f9-80f9-9ef4e21b20da");
           this.barCheckItemCockpitThresholdWarnings.Glyph = ((System.Drawing.Image)(resources.GetObject("barCheckItemCockpitThresholdWarnings.Glyph")));
           this.barCheckItemCockpitThresholdWarnings.Id = 135;
           this.barCheckItemCockpitThresholdWarnings.Name = "barCheckItemCockpitThresholdWarnings";
           this.barCheckItemCockpitThresholdWarnings.Tag = "CockpitThresholdWarnings";
           this.barCheckItemCockpitThresholdWarnings.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barCheckItemView_ItemClick);
           // 
           // barCheckItemCockpitMaintenanceAndStatistic
           // 
           resources.ApplyResources(this.barCheckItemCockpitMaintenanceAndStatistic, "barCheckItemCockpitMaintenanceAndStatistic");
           this.barCheckItemCockpitMaintenanceAndStatistic.CategoryGuid = new System.Guid("4f4316f8-305d-42f9-80f9-9ef4e21b20da");
           this.barCheckItemCockpitMaintenanceAndStatistic.Glyph = ((System.Drawing.Image)(resources.GetObject("barCheckItemCockpitMaintenanceAndStatistic.Glyph")));
           this.barCheckItemCockpitMaintenanceAndStatistic.Id = 136;
           this.barCheckItemCockpitMaintenanceAndStatistic.Name = "barCheckItemCockpitMaintenanceAndStatistic";
           this.barCheckItemCockpitMaintenanceAndStatistic.Tag = "CockpitMaintenanceAndStatistic";
           this.barCheckItemCockpitMaintenanceAndStatistic.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barCheckItemView_ItemClick);
           // 
           // barCheckItemCockpitDigitalIO
           // 
           resources.ApplyResources(this.barCheckItemCockpitDigitalIO, "barCheckItemCockpitDigitalIO");
           this.barCheckItemCockpitDigitalIO.CategoryGuid = new System.Guid("4f4316f8-305d-42f9-80f9-9ef4e21b20da");
           this.barCheckItemCockpitDigitalIO.Glyph = ((System.Drawing.Image)(resources.GetObject("barCheckItemCockpitDigitalIO.Glyph")));
           this.barCheckItemCockpitDigitalIO.Id = 124;
           this.barCheckItemCockpitDigitalIO.Name = "barCheckItemCockpitDigitalIO";
           this.barCheckItemCockpitDigitalIO.Tag = "CockpitDigitalIO";
           this.barCheckItemCockpitDigitalIO.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barCheckItemView_ItemClick);
           // 
           // barCheckItemStatisticalData
           // 
           resources.ApplyResources(this.barCheckItemStatisticalData, "barCheckItemStatisticalData");
           this.barCheckItemStatisticalData.CategoryGuid = new System.Guid("4f4316f8-305d-42f9-80f9-9ef4e21b20da");
           this.barCheckItemStatisticalData.Glyph = ((System.Drawing.Image)(resources.GetObject("barCheckItemStatisticalData.Glyph")));
           this.barCheckItemStatisticalData.Id = 140;
           this.barCheckItemStatisticalData.Name = "barCheckItemStatisticalData";
           this.barCheckItemStatisticalData.Tag = "StatisticalData";
           this.barCheckItemStatisticalData.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barCheckItemView_ItemClick);
           // 
           // barCheckItem2
           // 
           resources.ApplyResources(this.barCheckItem2, "barCheckItem2");
           this.barCheckItem2.CategoryGuid = new System.Guid("4f4316f8-305d-42f9-80f9-9ef4e21b20da");
           this.barCheckItem2.Glyph = ((System.Drawing.Image)(resources.GetObject("barCheckItem2.Glyph")));
           this.barCheckItem2.Id = 14;
           this.barCheckItem2.Name = "barCheckItem2";
           this.barCheckItem2.Tag = "CockpitAggregationLog";
           this.barCheckItem2.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barCheckItemView_ItemClick);
           // 
           // barCheckItemCockpitHarmonicVoltage
           // 
           resources.ApplyResources(this.barCheckItemCockpitHarmonicVoltage, "barCheckItemCockpitHarmonicVoltage");
           this.barCheckItemCockpitHarmonicVoltage.CategoryGuid = new System.Guid("4f4316f8-305d-42f9-80f9-9ef4e21b20da");
           this.barCheckItemCockpitHarmonicVoltage.Glyph = ((System.Drawing.Image)(resources.GetObject("barCheckItemCockpitHarmonicVoltage.Glyph")));
           this.barCheckItemCockpitHarmonicVoltage.Id = 129;
           this.barCheckItemCockpitHarmonicVoltage.Name = "barCheckItemCockpitHarmonicVoltage";
           this.barCheckItemCockpitHarmonicVoltage.Tag = "CockpitHarmonicVoltage";
           this.barCheckItemCockpitHarmonicVoltage.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barCheckItemView_ItemClick);
           // 
           // barCheckItemCockpitHarmonicCurrent
           // 
           resources.ApplyResources(this.barCheckItemCockpitHarmonicCurrent, "barCheckItemCockpitHarmonicCurrent");
           this.barCheckItemCockpitHarmonicCurrent.CategoryGuid = new System.Guid("4f4316f8-305d-42f9-80f9-9ef4e21b20da");
           this.barCheckItemCockpitHarmonicCurrent.Glyph = ((System.Drawing.Image)(resources.GetObject("barCheckItemCockpitHarmonicCurrent.Glyph")));
           this.barCheckItemCockpitHarmonicCurrent.Id = 130;
           this.barCheckItemCockpitHarmonicCurrent.Name = "barCheckItemCockpitHarmonicCurrent";
           this.barCheckItemCockpitHarmonicCurrent.Tag = "CockpitHarmonicCurrent";
           this.barCheckItemCockpitHarmonicCurrent.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barCheckItemView_ItemClick);
           // 
           // barCheckItemCockpitWaveform
           // 
           resources.ApplyResources(this.barCheckItemCockpitWaveform, "barCheckItemCockpitWaveform");
           this.barCheckItemCockpitWaveform.CategoryGuid = new System.Guid("4f4316f8-305d-42f9-80f9-9ef4e21b20da");
           this.barCheckItemCockpitWaveform.Glyph = ((System.Drawing.Image)(resources.GetObject("barCheckItemCockpitWaveform.Glyph")));
           this.barCheckItemCockpitWaveform.Id = 138;
           this.barCheckItemCockpitWaveform.Name = "barCheckItemCockpitWaveform";
           this.barCheckItemCockpitWaveform.Tag = "CockpitWaveform";
           this.barCheckItemCockpitWaveform.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barCheckItemView_ItemClick);
           // 
           // barCheckItemCockpitTripLog
           // 
           resources.ApplyResources(this.barCheckItemCockpitTripLog, "barCheckItemCockpitTripLog");
           this.barCheckItemCockpitTripLog.CategoryGuid = new System.Guid("4f4316f8-305d-42f9-80f9-9ef4e21b20da");
           this.barCheckItemCockpitTripLog.Glyph = ((System.Drawing.Image)(resources.GetObject("barCheckItemCockpitTripLog.Glyph")));
           this.barCheckItemCockpitTripLog.Id = 141;
           this.barCheckItemCockpitTripLog.Name = "barCheckItemCockpitTripLog";
           this.barCheckItemCockpitTripLog.Tag = "CockpitTripLog";
           this.barCheckItemCockpitTripLog.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barCheckItemView_ItemClick);
           // 
           // barCheckItemCockpitMessageLog
           // 
           resources.ApplyResources(this.barCheckItemCockpitMessageLog, "barCheckItemCockpitMessageLog");
           this.barCheckItemCockpitMessageLog.CategoryGuid = new System.Guid("4f4316f8-305d-42f9-80f9-9ef4e21b20da");
           this.barCheckItemCockpitMessageLog.Glyph = ((System.Drawing.Image)(resources.GetObject("barCheckItemCockpitMessageLog.Glyph")));
           this.barCheckItemCockpitMessageLog.Id = 131;
           this.barCheckItemCockpitMessageLog.Name = "barCheckItemCockpitMessageLog";
           this.barCheckItemCockpitMessageLog.Tag = "CockpitMessageLog";
           this.barCheckItemCockpitMessageLog.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barCheckItemView_ItemClick);
           // 
           // barCheckItemCockpitLoadProfile
           // 
           resources.ApplyResources(this.barCheckItemCockpitLoadProfile, "barCheckItemCockpitLoadProfile");
           this.barCheckItemCockpitLoadProfile.CategoryGuid = new System.Guid("4f4316f8-305d-42f9-80f9-9ef4e21b20da");
           this.barCheckItemCockpitLoadProfile.Glyph = ((System.Drawing.Image)(resources.GetObject("barCheckItemCockpitLoadProfile.Glyph")));
           this.barCheckItemCockpitLoadProfile.Id = 132;
           this.barCheckItemCockpitLoadProfile.Name = "barCheckItemCockpitLoadProfile";
           this.barCheckItemCockpitLoadProfile.Tag = "CockpitLoadProfile";
           this.barCheckItemCockpitLoadProfile.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barCheckItemView_ItemClick);
           // 
           // barCheckItemCockpitDailyMonthlyEnergyCounter
           // 
           resources.ApplyResources(this.barCheckItemCockpitDailyMonthlyEnergyCounter, "barCheckItemCockpitDailyMonthlyEnergyCounter");
           this.barCheckItemCockpitDailyMonthlyEnergyCounter.Glyph = ((System.Drawing.Image)(resources.GetObject("barCheckItemCockpitDailyMonthlyEnergyCounter.Glyph")));
           this.barCheckItemCockpitDailyMonthlyEnergyCounter.Id = 18;
           this.barCheckItemCockpitDailyMonthlyEnergyCounter.Name = "barCheckItemCockpitDailyMonthlyEnergyCounter";
           this.barCheckItemCockpitDailyMonthlyEnergyCounter.Tag = "CockpitDailyMonthlyEnergyCounter";
           this.barCheckItemCockpitDailyMonthlyEnergyCounter.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barCheckItemView_ItemClick);
           // 
           // barCheckItemCockpitTripCurve
           // 
           resources.ApplyResources(this.barCheckItemCockpitTripCurve, "barCheckItemCockpitTripCurve");
           this.barCheckItemCockpitTripCurve.CategoryGuid = new System.Guid("4f4316f8-305d-42f9-80f9-9ef4e21b20da");
           this.barCheckItemCockpitTripCurve.Glyph = ((System.Drawing.Image)(resources.GetObject("barCheckItemCockpitTripCurve.Glyph")));
           this.barCheckItemCockpitTripCurve.Id = 137;
           this.barCheckItemCockpitTripCurve.Name = "barCheckItemCockpitTripCurve";
           this.barCheckItemCockpitTripCurve.Tag = "CockpitTripCurve";
           this.barCheckItemCockpitTripCurve.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barCheckItemView_ItemClick);
           // 
           // barCheckItemCockpitBreakerTests
           // 
           resources.ApplyResources(this.barCheckItemCockpitBreakerTests, "barCheckItemCockpitBreakerTests");
           this.barCheckItemCockpitBreakerTests.CategoryGuid = new System.Guid("4f4316f8-305d-42f9-80f9-9ef4e21b20da");
           this.barCheckItemCockpitBreakerTests.Glyph = ((System.Drawing.Image)(resources.GetObject("barCheckItemCockpitBreakerTests.Glyph")));
           this.barCheckItemCockpitBreakerTests.Id = 139;
           this.barCheckItemCockpitBreakerTests.Name = "barCheckItemCockpitBreakerTests";
           this.barCheckItemCockpitBreakerTests.Tag = "CockpitBreakerTests";
           this.barCheckItemCockpitBreakerTests.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barCheckItemView_ItemClick);
           // 
           // barCheckItemCockpitWebAdministration
           // 
           resources.ApplyResources(this.barCheckItemCockpitWebAdministration, "barCheckItemCockpitWebAdministration");
           this.barCheckItemCockpitWebAdministration.Glyph = ((System.Drawing.Image)(resources.GetObject("barCheckItemCockpitWebAdministration.Glyph")));
           this.barCheckItemCockpitWebAdministration.Id = 15;
           this.barCheckItemCockpitWebAdministration.Name = "barCheckItemCockpitWebAdministration";
           this.barCheckItemCockpitWebAdministration.Tag = "CockpitWebAdministration";
           this.barCheckItemCockpitWebAdministration.ItemClick += new ItemClickEventHandler(this.barCheckItemView_WebItemClick);
           // 
           // barCheckItemCockpitMeasureHistory
           // 
           resources.ApplyResources(this.barCheckItemCockpitMeasureHistory, "barCheckItemCockpitMeasureHistory");
           this.barCheckItemCockpitMeasureHistory.Glyph = ((System.Drawing.Image)(resources.GetObject("barCheckItemCockpitMeasureHistory.Glyph")));
           this.barCheckItemCockpitMeasureHistory.Id = 17;
           this.barCheckItemCockpitMeasureHistory.Name = "barCheckItemCockpitMeasureHistory";
           this.barCheckItemCockpitMeasureHistory.Tag = "CockpitMeasureHistory";
           this.barCheckItemCockpitMeasureHistory.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barCheckItemView_ItemClick);
           // 
           // barCheckItemCockpitCloud
           // 
           resources.ApplyResources(this.barCheckItemCockpitCloud, "barCheckItemCockpitCloud");
           this.barCheckItemCockpitCloud.Glyph = ((System.Drawing.Image)(resources.GetObject("barCheckItemCockpitCloud.Glyph")));
           this.barCheckItemCockpitCloud.Id = 20;
           this.barCheckItemCockpitCloud.Name = "barCheckItemCockpitCloud";
           this.barCheckItemCockpitCloud.Tag = "CockpitCloud";
           this.barCheckItemCockpitCloud.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barCheckItemView_ItemClick);
           // 
           // barCheckItemCockpitITICCurve
           // 
           resources.ApplyResources(this.barCheckItemCockpitITICCurve, "barCheckItemCockpitITICCurve");
           this.barCheckItemCockpitITICCurve.Glyph = ((System.Drawing.Image)(resources.GetObject("barCheckItemCockpitITICCurve.Glyph")));
           this.barCheckItemCockpitITICCurve.Id = 22;
           this.barCheckItemCockpitITICCurve.Name = "barCheckItemCockpitITICCurve";
           this.barCheckItemCockpitITICCurve.Tag = "CockpitITICCurve";
           this.barCheckItemCockpitITICCurve.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barCheckItemView_ItemClick);
           // 
           // barCheckItemServiceCockpit
           // 
           resources.ApplyResources(this.barCheckItemServiceCockpit, "barCheckItemServiceCockpit");
           this.barCheckItemServiceCockpit.Glyph = ((System.Drawing.Image)(resources.GetObject("barCheckItemServiceCockpit.Glyph")));
           this.barCheckItemServiceCockpit.Id = 25;
           this.barCheckItemServiceCockpit.Name = "barCheckItemServiceCockpit";
           this.barCheckItemServiceCockpit.Tag = "CockpitService";
           this.barCheckItemServiceCockpit.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barCheckItemView_ItemClick);
           // 
           // barCheckItemPowerQualityCockpit
           // 
           resources.ApplyResources(this.barCheckItemPowerQualityCockpit, "barCheckItemPowerQualityCockpit");
           this.barCheckItemPowerQualityCockpit.Glyph = ((System.Drawing.Image)(resources.GetObject("barCheckItemPowerQualityCockpit.Glyph")));
           this.barCheckItemPowerQualityCockpit.Id = 30;
           this.barCheckItemPowerQualityCockpit.Name = "barCheckItemPowerQualityCockpit";
           this.barCheckItemPowerQualityCockpit.Tag = "CockpitPowerQuality";
           this.barCheckItemPowerQualityCockpit.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barCheckItemView_ItemClick);
           // 
           // barCheckItemCockpitAlarms
           // 
           resources.ApplyResources(this.barCheckItemCockpitAlarms, "barCheckItemCockpitAlarms");
           this.barCheckItemCockpitAlarms.Glyph = ((System.Drawing.Image)(resources.GetObject("barCheckItemCockpitAlarms.Glyph")));
           this.barCheckItemCockpitAlarms.Id = 30;
           this.barCheckItemCockpitAlarms.Name = "barCheckItemCockpitAlarms";
           this.barCheckItemCockpitAlarms.Tag = "CockpitAlarms";
           this.barCheckItemCockpitAlarms.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barCheckItemView_ItemClick);
           // 
           // barDockControlTop
           // 
           this.barDockControlTop.CausesValidation = false;
           resources.ApplyResources(this.barDockControlTop, "barDockControlTop");
           // 
           // barDockControlBottom
           // 
           this.barDockControlBottom.CausesValidation = false;
           resources.ApplyResources(this.barDockControlBottom, "barDockControlBottom");
           // 
           // barDockControlLeft
           // 
           this.barDockControlLeft.CausesValidation = false;
           resources.ApplyResources(this.barDockControlLeft, "barDockControlLeft");
           // 
           // barDockControlRight
           // 
           this.barDockControlRight.CausesValidation = false;
           resources.ApplyResources(this.barDockControlRight, "barDockControlRight");
           // 
           // barCheckItem1
           // 
           resources.ApplyResources(this.barCheckItem1, "barCheckItem1");
           this.barCheckItem1.Id = 11;
           this.barCheckItem1.Name = "barCheckItem1";
           // 
           // barCheckItem3
           // 
           resources.ApplyResources(this.barCheckItem3, "barCheckItem3");
           this.barCheckItem3.Id = 16;
           this.barCheckItem3.Name = "barCheckItem3";
           // 
           // barCheckItem4
           // 
           this.barCheckItem4.Id = 19;
           this.barCheckItem4.Name = "barCheckItem4";
           // 
           // barSubItem1
           // 
           resources.ApplyResources(this.barSubItem1, "barSubItem1");
           this.barSubItem1.Id = 23;
           this.barSubItem1.Name = "barSubItem1";
           // 
           // barButtonItem1
           // 
           resources.ApplyResources(this.barButtonItem1, "barButtonItem1");
           this.barButtonItem1.Id = 24;
           this.barButtonItem1.Name = "barButtonItem1";
           this.barButtonItem1.Tag = "StatusCockpit";
           this.barButtonItem1.ItemClick += new ItemClickEventHandler(this.barCheckItemView_ItemClick);
           // 
           // buttonDoNotDeleteSeeFormMainBarManager_ItemClick
           // 
           resources.ApplyResources(this.buttonDoNotDeleteSeeFormMainBarManager_ItemClick, "buttonDoNotDeleteSeeFormMainBarManager_ItemClick");
           this.buttonDoNotDeleteSeeFormMainBarManager_ItemClick.Name = "buttonDoNotDeleteSeeFormMainBarManager_ItemClick";
           this.buttonDoNotDeleteSeeFormMainBarManager_ItemClick.UseVisualStyleBackColor = true;
           // 
           // transitionManager
           // 
           this.transitionManager.FrameCount = 0;
           this.transitionManager.FrameInterval = 0;
           this.transitionManager.ShowWaitingIndicator = false;
           transition1.Control = this;
           transition1.TransitionType = fadeTransition1;
           transition1.WaitingIndicatorProperties.AppearanceCaption.Options.UseFont = true;
           this.transitionManager.Transitions.Add(transition1);
           // 
           // WorkspaceControl
           // 
           resources.ApplyResources(this, "$this");
           this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
           this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
           this.Controls.Add(this.cockpitControl);
           this.Controls.Add(this.buttonDoNotDeleteSeeFormMainBarManager_ItemClick);
           this.Controls.Add(this.barDockControlLeft);
           this.Controls.Add(this.barDockControlRight);
           this.Controls.Add(this.barDockControlBottom);
           this.Controls.Add(this.barDockControlTop);
           this.DoubleBuffered = true;
           this.Name = "WorkspaceControl";
           ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
           this.ResumeLayout(false);
           this.PerformLayout();

       }

        #endregion

        private Siemens.Automation.PMC.Controls.Cockpits.CockpitControl cockpitControl;
        private DevExpress.XtraBars.BarManager barManager;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.Bar barRight;
        private DevExpress.XtraBars.BarSubItem barSubItemViews;
        private DevExpress.XtraBars.BarCheckItem barCheckItemCockpitProperties;
        private DevExpress.XtraBars.BarCheckItem barCheckItemCockpitCommunication;
        private DevExpress.XtraBars.BarCheckItem barCheckItemCockpitOnlineValue;
        private DevExpress.XtraBars.BarCheckItem barCheckItemCockpitOverview;
        private DevExpress.XtraBars.BarCheckItem barCheckItemCockpitVoltage;
        private DevExpress.XtraBars.BarCheckItem barCheckItemCockpitCurrent;
        private DevExpress.XtraBars.BarCheckItem barCheckItemCockpitPower;
        private DevExpress.XtraBars.BarCheckItem barCheckItemCockpitEnergy;
        private DevExpress.XtraBars.BarCheckItem barCheckItemCockpitTrips;
        private DevExpress.XtraBars.BarCheckItem barCheckItemCockpitWarnings;
        private DevExpress.XtraBars.BarCheckItem barCheckItemCockpitThresholdWarnings;
        private DevExpress.XtraBars.BarCheckItem barCheckItemCockpitMaintenanceAndStatistic;
        private DevExpress.XtraBars.BarCheckItem barCheckItemCockpitDigitalIO;
        private DevExpress.XtraBars.BarCheckItem barCheckItemStatisticalData;
        private DevExpress.XtraBars.BarCheckItem barCheckItemCockpitHarmonicVoltage;
        private DevExpress.XtraBars.BarCheckItem barCheckItemCockpitHarmonicCurrent;
        private DevExpress.XtraBars.BarCheckItem barCheckItemCockpitWaveform;
        private DevExpress.XtraBars.BarCheckItem barCheckItemCockpitTripLog;
        private DevExpress.XtraBars.BarCheckItem barCheckItemCockpitMessageLog;
        private DevExpress.XtraBars.BarCheckItem barCheckItemCockpitLoadProfile;
        private DevExpress.XtraBars.BarCheckItem barCheckItemCockpitTripCurve;
        private DevExpress.XtraBars.BarCheckItem barCheckItemCockpitBreakerTests;
        private DevExpress.XtraBars.BarCheckItem barCheckItemStates;
        private DevExpress.Utils.Animation.TransitionManager transitionManager;
        private DevExpress.XtraBars.BarCheckItem barCheckItemCockpitSecurity;
        private DevExpress.XtraBars.BarCheckItem barCheckItem1;
        private DevExpress.XtraBars.BarCheckItem barCheckItem2;
        private DevExpress.XtraBars.BarCheckItem barCheckItemCockpitWebAdministration;
        private DevExpress.XtraBars.BarCheckItem barCheckItemCockpitMeasureHistory;
        private DevExpress.XtraBars.BarCheckItem barCheckItem3;
        private DevExpress.XtraBars.BarCheckItem barCheckItemCockpitDailyMonthlyEnergyCounter;
        private DevExpress.XtraBars.BarCheckItem barCheckItemCockpitCloud;
        private DevExpress.XtraBars.BarCheckItem barCheckItem4;
        private DevExpress.XtraBars.BarCheckItem barCheckItemCockpitITICCurve;
        private DevExpress.XtraBars.BarButtonItem barButtonItem1;
        private DevExpress.XtraBars.BarSubItem barSubItem1;
        private DevExpress.XtraBars.BarCheckItem barCheckItemServiceCockpit;
        private DevExpress.XtraBars.BarCheckItem barCheckItemPowerQualityCockpit;
        private DevExpress.XtraBars.BarCheckItem barCheckItemCockpitFeatures;
        private DevExpress.XtraBars.BarCheckItem barCheckItemCockpitAlarms;
    }
}
#pragma warning restore 1591
