using System;
using DevExpress.XtraBars;

namespace Siemens.Automation.PMC.PowerConfig
{
    partial class FormMain
    {
        private void InitializeComponentPart4()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            this.barSubItemViews.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
            new LinkPersistInfo(this.barCheckItemCockpitProperties),
            new LinkPersistInfo(this.barCheckItemCockpitCommunication),
            new LinkPersistInfo(this.barCheckItemCockpitFeatures),
            new LinkPersistInfo(this.barCheckItemCockpitSecurity),
            new LinkPersistInfo(this.barCheckItemCockpitOnlineValue),
            new LinkPersistInfo(this.barCheckItemCockpitCloud),
            new LinkPersistInfo(this.barCheckItemCockpitOverview, true),
            new LinkPersistInfo(this.barCheckItemStatus),
            new LinkPersistInfo(this.barCheckItemCockpitVoltage),
            new LinkPersistInfo(this.barCheckItemCockpitCurrent),
            new LinkPersistInfo(this.barCheckItemCockpitPower),
            new LinkPersistInfo(this.barCheckItemCockpitEnergy),
            new LinkPersistInfo(this.barCheckItemCockpitTrips),
            new LinkPersistInfo(this.barCheckItemCockpitWarnings),
            new LinkPersistInfo(this.barCheckItemCockpitThresholdWarnings),
            new LinkPersistInfo(this.barCheckItemCockpitMaintenanceAndStatistic),
            new LinkPersistInfo(this.barCheckItemCockpitDigitalIO, true),
            new LinkPersistInfo(this.barCheckItemCockpitAggregationLog),
            new LinkPersistInfo(this.barCheckItemStatisticalData),
            new LinkPersistInfo(this.barCheckItemCockpitHarmonicVoltage, true),
            new LinkPersistInfo(this.barCheckItemCockpitHarmonicCurrent),
            new LinkPersistInfo(this.barCheckItemCockpitWaveform),
            new LinkPersistInfo(this.barCheckItemCockpitTripLog, true),
            new LinkPersistInfo(this.barCheckItemCockpitMessageLog),
            new LinkPersistInfo(this.barCheckItemCockpitLoadProfile),
            new LinkPersistInfo(this.barCheckItemCockpitDailyMonthlyEnergyCounter),
            new LinkPersistInfo(this.barCheckItemCockpitTripCurve),
            new LinkPersistInfo(this.barCheckItemCockpitBreakerTests),
            new LinkPersistInfo(this.barCheckItemCockpitWebAdministration),
            new LinkPersistInfo(this.barCheckItemCockpitMeasureHistory),
            new LinkPersistInfo(this.barCheckItemCockpitITICCurve),
            new LinkPersistInfo(this.barCheckItemServiceCockpit),
            new LinkPersistInfo(this.barCheckItemPowerQualityCockpit),
            new LinkPersistInfo(this.barCheckItemCockpitAlarms)});
            this.barSubItemViews.Name = "barSubItemViews";
            // 
            // barCheckItemCockpitProperties
            // 
            resources.ApplyResources(this.barCheckItemCockpitProperties, "barCheckItemCockpitProperties");
            this.barCheckItemCockpitProperties.CategoryGuid = new System.Guid("3385afc0-89b2-4cf7-8483-6ba05e1d20e7");
            this.barCheckItemCockpitProperties.Glyph = ((System.Drawing.Image)(resources.GetObject("barCheckItemCockpitProperties.Glyph")));
            this.barCheckItemCockpitProperties.Id = 120;
            this.barCheckItemCockpitProperties.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.MButton | System.Windows.Forms.Keys.Space | System.Windows.Forms.Keys.Control));
            this.barCheckItemCockpitProperties.Name = "barCheckItemCockpitProperties";
            this.barCheckItemCockpitProperties.Tag = "CockpitProperties";
            this.barCheckItemCockpitProperties.ItemClick += new ItemClickEventHandler(this.barCheckItemView_ItemClick);
            // 
            // barCheckItemCockpitCommunication
            // 
            resources.ApplyResources(this.barCheckItemCockpitCommunication, "barCheckItemCockpitCommunication");
            this.barCheckItemCockpitCommunication.CategoryGuid = new System.Guid("3385afc0-89b2-4cf7-8483-6ba05e1d20e7");
            this.barCheckItemCockpitCommunication.Glyph = ((System.Drawing.Image)(resources.GetObject("barCheckItemCockpitCommunication.Glyph")));
            this.barCheckItemCockpitCommunication.Id = 121;
            this.barCheckItemCockpitCommunication.Name = "barCheckItemCockpitCommunication";
            this.barCheckItemCockpitCommunication.Tag = "CockpitCommunication";
            this.barCheckItemCockpitCommunication.ItemClick += new ItemClickEventHandler(this.barCheckItemView_ItemClick);
            // 
            // barCheckItemCockpitFeatures
            // 
            resources.ApplyResources(this.barCheckItemCockpitFeatures, "barCheckItemCockpitFeatures");
            this.barCheckItemCockpitFeatures.Glyph = ((System.Drawing.Image)(resources.GetObject("barCheckItemCockpitFeatures.Glyph")));
            this.barCheckItemCockpitFeatures.Id = 306;
            this.barCheckItemCockpitFeatures.Name = "barCheckItemCockpitFeatures";
            this.barCheckItemCockpitFeatures.Tag = "CockpitFeatures";
            this.barCheckItemCockpitFeatures.ItemClick += new ItemClickEventHandler(this.barCheckItemView_ItemClick);
            // 
            // barCheckItemCockpitSecurity
            // 
            resources.ApplyResources(this.barCheckItemCockpitSecurity, "barCheckItemCockpitSecurity");
            this.barCheckItemCockpitSecurity.Glyph = ((System.Drawing.Image)(resources.GetObject("barCheckItemCockpitSecurity.Glyph")));
            this.barCheckItemCockpitSecurity.Id = 213;
            this.barCheckItemCockpitSecurity.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("barCheckItemCockpitSecurity.LargeGlyph")));
            this.barCheckItemCockpitSecurity.Name = "barCheckItemCockpitSecurity";
            this.barCheckItemCockpitSecurity.Tag = "CockpitSecurity";
            this.barCheckItemCockpitSecurity.ItemClick += new ItemClickEventHandler(this.barCheckItemView_ItemClick);
            // 
            // barCheckItemCockpitOnlineValue
            // 
            resources.ApplyResources(this.barCheckItemCockpitOnlineValue, "barCheckItemCockpitOnlineValue");
            this.barCheckItemCockpitOnlineValue.CategoryGuid = new System.Guid("3385afc0-89b2-4cf7-8483-6ba05e1d20e7");
            this.barCheckItemCockpitOnlineValue.Glyph = ((System.Drawing.Image)(resources.GetObject("barCheckItemCockpitOnlineValue.Glyph")));
            this.barCheckItemCockpitOnlineValue.Id = 122;
            this.barCheckItemCockpitOnlineValue.Name = "barCheckItemCockpitOnlineValue";
            this.barCheckItemCockpitOnlineValue.Tag = "CockpitOnlineValue";
            this.barCheckItemCockpitOnlineValue.ItemClick += new ItemClickEventHandler(this.barCheckItemView_ItemClick);
            // 
            // barCheckItemCockpitCloud
            // 
            resources.ApplyResources(this.barCheckItemCockpitCloud, "barCheckItemCockpitCloud");
            this.barCheckItemCockpitCloud.Glyph = ((System.Drawing.Image)(resources.GetObject("barCheckItemCockpitCloud.Glyph")));
            this.barCheckItemCockpitCloud.Id = 249;
            this.barCheckItemCockpitCloud.Name = "barCheckItemCockpitCloud";
            this.barCheckItemCockpitCloud.Tag = "CockpitCloud";
            this.barCheckItemCockpitCloud.ItemClick += new ItemClickEventHandler(this.barCheckItemView_ItemClick);
            // 
            // barCheckItemCockpitOverview
            // 
            resources.ApplyResources(this.barCheckItemCockpitOverview, "barCheckItemCockpitOverview");
            this.barCheckItemCockpitOverview.CategoryGuid = new System.Guid("3385afc0-89b2-4cf7-8483-6ba05e1d20e7");
            this.barCheckItemCockpitOverview.Glyph = ((System.Drawing.Image)(resources.GetObject("barCheckItemCockpitOverview.Glyph")));
            this.barCheckItemCockpitOverview.Id = 123;
            this.barCheckItemCockpitOverview.Name = "barCheckItemCockpitOverview";
            this.barCheckItemCockpitOverview.Tag = "CockpitOverview";
            this.barCheckItemCockpitOverview.ItemClick += new ItemClickEventHandler(this.barCheckItemView_ItemClick);
            // 
            // barCheckItemStatus
            // 
            resources.ApplyResources(this.barCheckItemStatus, "barCheckItemStatus");
            this.barCheckItemStatus.CategoryGuid = new System.Guid("3385afc0-89b2-4cf7-8483-6ba05e1d20e7");
            this.barCheckItemStatus.Glyph = ((System.Drawing.Image)(resources.GetObject("barCheckItemStatus.Glyph")));
            this.barCheckItemStatus.Id = 185;
            this.barCheckItemStatus.Name = "barCheckItemStatus";
            this.barCheckItemStatus.Tag = "CockpitStatus";
            this.barCheckItemStatus.ItemClick += new ItemClickEventHandler(this.barCheckItemView_ItemClick);
            // 
            // barCheckItemCockpitVoltage
            // 
            resources.ApplyResources(this.barCheckItemCockpitVoltage, "barCheckItemCockpitVoltage");
            this.barCheckItemCockpitVoltage.CategoryGuid = new System.Guid("3385afc0-89b2-4cf7-8483-6ba05e1d20e7");
            this.barCheckItemCockpitVoltage.Glyph = ((System.Drawing.Image)(resources.GetObject("barCheckItemCockpitVoltage.Glyph")));
            this.barCheckItemCockpitVoltage.Id = 125;
            this.barCheckItemCockpitVoltage.Name = "barCheckItemCockpitVoltage";
            this.barCheckItemCockpitVoltage.Tag = "CockpitVoltage";
            this.barCheckItemCockpitVoltage.ItemClick += new ItemClickEventHandler(this.barCheckItemView_ItemClick);
            // 
            // barCheckItemCockpitCurrent
            // 
            resources.ApplyResources(this.barCheckItemCockpitCurrent, "barCheckItemCockpitCurrent");
            this.barCheckItemCockpitCurrent.CategoryGuid = new System.Guid("3385afc0-89b2-4cf7-8483-6ba05e1d20e7");
            this.barCheckItemCockpitCurrent.Glyph = ((System.Drawing.Image)(resources.GetObject("barCheckItemCockpitCurrent.Glyph")));
            this.barCheckItemCockpitCurrent.Id = 126;
            this.barCheckItemCockpitCurrent.Name = "barCheckItemCockpitCurrent";
            this.barCheckItemCockpitCurrent.Tag = "CockpitCurrent";
            this.barCheckItemCockpitCurrent.ItemClick += new ItemClickEventHandler(this.barCheckItemView_ItemClick);
            // 
            // barCheckItemCockpitPower
            // 
            resources.ApplyResources(this.barCheckItemCockpitPower, "barCheckItemCockpitPower");
            this.barCheckItemCockpitPower.CategoryGuid = new System.Guid("3385afc0-89b2-4cf7-8483-6ba05e1d20e7");
            this.barCheckItemCockpitPower.Glyph = ((System.Drawing.Image)(resources.GetObject("barCheckItemCockpitPower.Glyph")));
            this.barCheckItemCockpitPower.Id = 127;
            this.barCheckItemCockpitPower.Name = "barCheckItemCockpitPower";
            this.barCheckItemCockpitPower.Tag = "CockpitPower";
            this.barCheckItemCockpitPower.ItemClick += new ItemClickEventHandler(this.barCheckItemView_ItemClick);
            // 
            // barCheckItemCockpitEnergy
            // 
            resources.ApplyResources(this.barCheckItemCockpitEnergy, "barCheckItemCockpitEnergy");
            this.barCheckItemCockpitEnergy.CategoryGuid = new System.Guid("3385afc0-89b2-4cf7-8483-6ba05e1d20e7");
            this.barCheckItemCockpitEnergy.Glyph = ((System.Drawing.Image)(resources.GetObject("barCheckItemCockpitEnergy.Glyph")));
            this.barCheckItemCockpitEnergy.Id = 128;
            this.barCheckItemCockpitEnergy.Name = "barCheckItemCockpitEnergy";
            this.barCheckItemCockpitEnergy.Tag = "CockpitEnergy";
            this.barCheckItemCockpitEnergy.ItemClick += new ItemClickEventHandler(this.barCheckItemView_ItemClick);
            // 
            // barCheckItemCockpitTrips
            // 
            resources.ApplyResources(this.barCheckItemCockpitTrips, "barCheckItemCockpitTrips");
            this.barCheckItemCockpitTrips.CategoryGuid = new System.Guid("3385afc0-89b2-4cf7-8483-6ba05e1d20e7");
            this.barCheckItemCockpitTrips.Glyph = ((System.Drawing.Image)(resources.GetObject("barCheckItemCockpitTrips.Glyph")));
            this.barCheckItemCockpitTrips.Id = 133;
            this.barCheckItemCockpitTrips.Name = "barCheckItemCockpitTrips";
            this.barCheckItemCockpitTrips.Tag = "CockpitTrips";
            this.barCheckItemCockpitTrips.ItemClick += new ItemClickEventHandler(this.barCheckItemView_ItemClick);
            // 
            // barCheckItemCockpitWarnings
            // 
            resources.ApplyResources(this.barCheckItemCockpitWarnings, "barCheckItemCockpitWarnings");
            this.barCheckItemCockpitWarnings.CategoryGuid = new System.Guid("3385afc0-89b2-4cf7-8483-6ba05e1d20e7");
            this.barCheckItemCockpitWarnings.Glyph = ((System.Drawing.Image)(resources.GetObject("barCheckItemCockpitWarnings.Glyph")));
            this.barCheckItemCockpitWarnings.Id = 134;
            this.barCheckItemCockpitWarnings.Name = "barCheckItemCockpitWarnings";
            this.barCheckItemCockpitWarnings.Tag = "CockpitWarnings";
            this.barCheckItemCockpitWarnings.ItemClick += new ItemClickEventHandler(this.barCheckItemView_ItemClick);
            // 
            // barCheckItemCockpitThresholdWarnings
            // 
            resources.ApplyResources(this.barCheckItemCockpitThresholdWarnings, "barCheckItemCockpitThresholdWarnings");
            this.barCheckItemCockpitThresholdWarnings.CategoryGuid = new System.Guid("3385afc0-89b2-4cf7-8483-6ba05e1d20e7");
            this.barCheckItemCockpitThresholdWarnings.Glyph = ((System.Drawing.Image)(resources.GetObject("barCheckItemCockpitThresholdWarnings.Glyph")));
            this.barCheckItemCockpitThresholdWarnings.Id = 135;
            this.barCheckItemCockpitThresholdWarnings.Name = "barCheckItemCockpitThresholdWarnings";
            this.barCheckItemCockpitThresholdWarnings.Tag = "CockpitThresholdWarnings";
            this.barCheckItemCockpitThresholdWarnings.ItemClick += new ItemClickEventHandler(this.barCheckItemView_ItemClick);
            // 
            // barCheckItemCockpitMaintenanceAndStatistic
            // 
            resources.ApplyResources(this.barCheckItemCockpitMaintenanceAndStatistic, "barCheckItemCockpitMaintenanceAndStatistic");
            this.barCheckItemCockpitMaintenanceAndStatistic.CategoryGuid = new System.Guid("3385afc0-89b2-4cf7-8483-6ba05e1d20e7");
            this.barCheckItemCockpitMaintenanceAndStatistic.Glyph = ((System.Drawing.Image)(resources.GetObject("barCheckItemCockpitMaintenanceAndStatistic.Glyph")));
            this.barCheckItemCockpitMaintenanceAndStatistic.Id = 136;
            this.barCheckItemCockpitMaintenanceAndStatistic.Name = "barCheckItemCockpitMaintenanceAndStatistic";
            this.barCheckItemCockpitMaintenanceAndStatistic.Tag = "CockpitMaintenanceAndStatistic";
            this.barCheckItemCockpitMaintenanceAndStatistic.ItemClick += new ItemClickEventHandler(this.barCheckItemView_ItemClick);
            // 
            // barCheckItemCockpitDigitalIO
            // 
            resources.ApplyResources(this.barCheckItemCockpitDigitalIO, "barCheckItemCockpitDigitalIO");
            this.barCheckItemCockpitDigitalIO.CategoryGuid = new System.Guid("3385afc0-89b2-4cf7-8483-6ba05e1d20e7");
            this.barCheckItemCockpitDigitalIO.Glyph = ((System.Drawing.Image)(resources.GetObject("barCheckItemCockpitDigitalIO.Glyph")));
            this.barCheckItemCockpitDigitalIO.Id = 124;
            this.barCheckItemCockpitDigitalIO.Name = "barCheckItemCockpitDigitalIO";
            this.barCheckItemCockpitDigitalIO.Tag = "CockpitDigitalIO";
            this.barCheckItemCockpitDigitalIO.ItemClick += new ItemClickEventHandler(this.barCheckItemView_ItemClick);
            // 
            // barCheckItemCockpitAggregationLog
            // 
            resources.ApplyResources(this.barCheckItemCockpitAggregationLog, "barCheckItemCockpitAggregationLog");
            this.barCheckItemCockpitAggregationLog.CategoryGuid = new System.Guid("3385afc0-89b2-4cf7-8483-6ba05e1d20e7");
            this.barCheckItemCockpitAggregationLog.Glyph = ((System.Drawing.Image)(resources.GetObject("barCheckItemCockpitAggregationLog.Glyph")));
            this.barCheckItemCockpitAggregationLog.Id = 271;
            this.barCheckItemCockpitAggregationLog.Name = "barCheckItemCockpitAggregationLog";
            this.barCheckItemCockpitAggregationLog.Tag = "CockpitAggregationLog";
            this.barCheckItemCockpitAggregationLog.ItemClick += new ItemClickEventHandler(this.barCheckItemView_ItemClick);
            // 
            // barCheckItemStatisticalData
            // 
            resources.ApplyResources(this.barCheckItemStatisticalData, "barCheckItemStatisticalData");
            this.barCheckItemStatisticalData.CategoryGuid = new System.Guid("3385afc0-89b2-4cf7-8483-6ba05e1d20e7");
            this.barCheckItemStatisticalData.Glyph = ((System.Drawing.Image)(resources.GetObject("barCheckItemStatisticalData.Glyph")));
            this.barCheckItemStatisticalData.Id = 140;
            this.barCheckItemStatisticalData.Name = "barCheckItemStatisticalData";
            this.barCheckItemStatisticalData.Tag = "StatisticalData";
            this.barCheckItemStatisticalData.ItemClick += new ItemClickEventHandler(this.barCheckItemView_ItemClick);
            // 
            // barCheckItemCockpitHarmonicVoltage
            // 
            resources.ApplyResources(this.barCheckItemCockpitHarmonicVoltage, "barCheckItemCockpitHarmonicVoltage");
            this.barCheckItemCockpitHarmonicVoltage.CategoryGuid = new System.Guid("3385afc0-89b2-4cf7-8483-6ba05e1d20e7");
            this.barCheckItemCockpitHarmonicVoltage.Glyph = ((System.Drawing.Image)(resources.GetObject("barCheckItemCockpitHarmonicVoltage.Glyph")));
            this.barCheckItemCockpitHarmonicVoltage.Id = 129;
            this.barCheckItemCockpitHarmonicVoltage.Name = "barCheckItemCockpitHarmonicVoltage";
            this.barCheckItemCockpitHarmonicVoltage.Tag = "CockpitHarmonicVoltage";
            this.barCheckItemCockpitHarmonicVoltage.ItemClick += new ItemClickEventHandler(this.barCheckItemView_ItemClick);
            // 
            // barCheckItemCockpitHarmonicCurrent
            // 
            resources.ApplyResources(this.barCheckItemCockpitHarmonicCurrent, "barCheckItemCockpitHarmonicCurrent");
            this.barCheckItemCockpitHarmonicCurrent.CategoryGuid = new System.Guid("3385afc0-89b2-4cf7-8483-6ba05e1d20e7");
            this.barCheckItemCockpitHarmonicCurrent.Glyph = ((System.Drawing.Image)(resources.GetObject("barCheckItemCockpitHarmonicCurrent.Glyph")));
            this.barCheckItemCockpitHarmonicCurrent.Id = 130;
            this.barCheckItemCockpitHarmonicCurrent.Name = "barCheckItemCockpitHarmonicCurrent";
            this.barCheckItemCockpitHarmonicCurrent.Tag = "CockpitHarmonicCurrent";
            this.barCheckItemCockpitHarmonicCurrent.ItemClick += new ItemClickEventHandler(this.barCheckItemView_ItemClick);
            // 
            // barCheckItemCockpitWaveform
            // 
            resources.ApplyResources(this.barCheckItemCockpitWaveform, "barCheckItemCockpitWaveform");
            this.barCheckItemCockpitWaveform.CategoryGuid = new System.Guid("3385afc0-89b2-4cf7-8483-6ba05e1d20e7");
            this.barCheckItemCockpitWaveform.Glyph = ((System.Drawing.Image)(resources.GetObject("barCheckItemCockpitWaveform.Glyph")));
            this.barCheckItemCockpitWaveform.Id = 138;
            this.barCheckItemCockpitWaveform.Name = "barCheckItemCockpitWaveform";
            this.barCheckItemCockpitWaveform.Tag = "CockpitWaveform";
            this.barCheckItemCockpitWaveform.ItemClick += new ItemClickEventHandler(this.barCheckItemView_ItemClick);
            // 
            // barCheckItemCockpitTripLog
            // 
            resources.ApplyResources(this.barCheckItemCockpitTripLog, "barCheckItemCockpitTripLog");
            this.barCheckItemCockpitTripLog.CategoryGuid = new System.Guid("3385afc0-89b2-4cf7-8483-6ba05e1d20e7");
            this.barCheckItemCockpitTripLog.Glyph = ((System.Drawing.Image)(resources.GetObject("barCheckItemCockpitTripLog.Glyph")));
            this.barCheckItemCockpitTripLog.Id = 141;
            this.barCheckItemCockpitTripLog.Name = "barCheckItemCockpitTripLog";
            this.barCheckItemCockpitTripLog.Tag = "CockpitTripLog";
            this.barCheckItemCockpitTripLog.ItemClick += new ItemClickEventHandler(this.barCheckItemView_ItemClick);
            // 
            // barCheckItemCockpitMessageLog
            // 
            resources.ApplyResources(this.barCheckItemCockpitMessageLog, "barCheckItemCockpitMessageLog");
            this.barCheckItemCockpitMessageLog.CategoryGuid = new System.Guid("3385afc0-89b2-4cf7-8483-6ba05e1d20e7");
            this.barCheckItemCockpitMessageLog.Glyph = ((System.Drawing.Image)(resources.GetObject("barCheckItemCockpitMessageLog.Glyph")));
            this.barCheckItemCockpitMessageLog.Id = 131;
            this.barCheckItemCockpitMessageLog.Name = "barCheckItemCockpitMessageLog";
            this.barCheckItemCockpitMessageLog.Tag = "CockpitMessageLog";
            this.barCheckItemCockpitMessageLog.ItemClick += new ItemClickEventHandler(this.barCheckItemView_ItemClick);
            // 
            // barCheckItemCockpitLoadProfile
            // 
            resources.ApplyResources(this.barCheckItemCockpitLoadProfile, "barCheckItemCockpitLoadProfile");
            this.barCheckItemCockpitLoadProfile.CategoryGuid = new System.Guid("3385afc0-89b2-4cf7-8483-6ba05e1d20e7");
            this.barCheckItemCockpitLoadProfile.Glyph = ((System.Drawing.Image)(resources.GetObject("barCheckItemCockpitLoadProfile.Glyph")));
            this.barCheckItemCockpitLoadProfile.Id = 132;
            this.barCheckItemCockpitLoadProfile.Name = "barCheckItemCockpitLoadProfile";
            this.barCheckItemCockpitLoadProfile.Tag = "CockpitLoadProfile";
            this.barCheckItemCockpitLoadProfile.ItemClick += new ItemClickEventHandler(this.barCheckItemView_ItemClick);
            // 
            // barCheckItemCockpitDailyMonthlyEnergyCounter
            // 
            resources.ApplyResources(this.barCheckItemCockpitDailyMonthlyEnergyCounter, "barCheckItemCockpitDailyMonthlyEnergyCounter");
            this.barCheckItemCockpitDailyMonthlyEnergyCounter.CategoryGuid = new System.Guid("3385afc0-89b2-4cf7-8483-6ba05e1d20e7");
            this.barCheckItemCockpitDailyMonthlyEnergyCounter.Glyph = ((System.Drawing.Image)(resources.GetObject("barCheckItemCockpitDailyMonthlyEnergyCounter.Glyph")));
            this.barCheckItemCockpitDailyMonthlyEnergyCounter.Id = 222;
            this.barCheckItemCockpitDailyMonthlyEnergyCounter.Name = "barCheckItemCockpitDailyMonthlyEnergyCounter";
            this.barCheckItemCockpitDailyMonthlyEnergyCounter.Tag = "CockpitDailyMonthlyEnergyCounter";
            this.barCheckItemCockpitDailyMonthlyEnergyCounter.ItemClick += new ItemClickEventHandler(this.barCheckItemView_ItemClick);
            // 
            // barCheckItemCockpitTripCurve
            // 
            resources.ApplyResources(this.barCheckItemCockpitTripCurve, "barCheckItemCockpitTripCurve");
            this.barCheckItemCockpitTripCurve.CategoryGuid = new System.Guid("3385afc0-89b2-4cf7-8483-6ba05e1d20e7");
            this.barCheckItemCockpitTripCurve.Glyph = ((System.Drawing.Image)(resources.GetObject("barCheckItemCockpitTripCurve.Glyph")));
            this.barCheckItemCockpitTripCurve.Id = 137;
            this.barCheckItemCockpitTripCurve.Name = "barCheckItemCockpitTripCurve";
            this.barCheckItemCockpitTripCurve.Tag = "CockpitTripCurve";
            this.barCheckItemCockpitTripCurve.ItemClick += new ItemClickEventHandler(this.barCheckItemView_ItemClick);
            // 
            // barCheckItemCockpitBreakerTests
            // 
            resources.ApplyResources(this.barCheckItemCockpitBreakerTests, "barCheckItemCockpitBreakerTests");
            this.barCheckItemCockpitBreakerTests.CategoryGuid = new System.Guid("3385afc0-89b2-4cf7-8483-6ba05e1d20e7");
            this.barCheckItemCockpitBreakerTests.Glyph = ((System.Drawing.Image)(resources.GetObject("barCheckItemCockpitBreakerTests.Glyph")));
            this.barCheckItemCockpitBreakerTests.Id = 139;
            this.barCheckItemCockpitBreakerTests.Name = "barCheckItemCockpitBreakerTests";
            this.barCheckItemCockpitBreakerTests.Tag = "CockpitBreakerTests";
            this.barCheckItemCockpitBreakerTests.ItemClick += new ItemClickEventHandler(this.barCheckItemView_ItemClick);
            // 
            // barCheckItemCockpitWebAdministration
            // 
            resources.ApplyResources(this.barCheckItemCockpitWebAdministration, "barCheckItemCockpitWebAdministration");
            this.barCheckItemCockpitWebAdministration.CategoryGuid = new System.Guid("3385afc0-89b2-4cf7-8483-6ba05e1d20e7");
            this.barCheckItemCockpitWebAdministration.Glyph = ((System.Drawing.Image)(resources.GetObject("barCheckItemCockpitWebAdministration.Glyph")));
            this.barCheckItemCockpitWebAdministration.Id = 217;
            this.barCheckItemCockpitWebAdministration.Name = "barCheckItemCockpitWebAdministration";
            this.barCheckItemCockpitWebAdministration.Tag = "CockpitWebAdministration";
            this.barCheckItemCockpitWebAdministration.ItemClick += new ItemClickEventHandler(this.barCheckItemView_WebItemClick);
            // 
            // barCheckItemCockpitMeasureHistory
            // 
            resources.ApplyResources(this.barCheckItemCockpitMeasureHistory, "barCheckItemCockpitMeasureHistory");
            this.barCheckItemCockpitMeasureHistory.CategoryGuid = new System.Guid("4831d768-2d66-49bf-b6c6-a9e2e7d0e1b4");
            this.barCheckItemCockpitMeasureHistory.Glyph = ((System.Drawing.Image)(resources.GetObject("barCheckItemCockpitMeasureHistory.Glyph")));
            this.barCheckItemCockpitMeasureHistory.Id = 234;
            this.barCheckItemCockpitMeasureHistory.Name = "barCheckItemCockpitMeasureHistory";
            this.barCheckItemCockpitMeasureHistory.Tag = "CockpitMeasureHistory";
            this.barCheckItemCockpitMeasureHistory.ItemClick += new ItemClickEventHandler(this.barCheckItemView_ItemClick);
            // 
            // barCheckItemCockpitITICCurve
            // 
            resources.ApplyResources(this.barCheckItemCockpitITICCurve, "barCheckItemCockpitITICCurve");
            this.barCheckItemCockpitITICCurve.Glyph = ((System.Drawing.Image)(resources.GetObject("barCheckItemCockpitITICCurve.Glyph")));
            this.barCheckItemCockpitITICCurve.Id = 266;
            this.barCheckItemCockpitITICCurve.Name = "barCheckItemCockpitITICCurve";
            this.barCheckItemCockpitITICCurve.Tag = "CockpitITICCurve";
            this.barCheckItemCockpitITICCurve.ItemClick += new ItemClickEventHandler(this.barCheckItemView_ItemClick);
            // 
            // barCheckItemServiceCockpit
            // 
            resources.ApplyResources(this.barCheckItemServiceCockpit, "barCheckItemServiceCockpit");
            this.barCheckItemServiceCockpit.Glyph = ((System.Drawing.Image)(resources.GetObject("barCheckItemServiceCockpit.Glyph")));
            this.barCheckItemServiceCockpit.Id = 300;
            this.barCheckItemServiceCockpit.Name = "barCheckItemServiceCockpit";
            this.barCheckItemServiceCockpit.Tag = "CockpitService";
            this.barCheckItemServiceCockpit.ItemClick += new ItemClickEventHandler(this.barCheckItemView_ItemClick);
            // 
            // barCheckItemPowerQualityCockpit
            // 
            resources.ApplyResources(this.barCheckItemPowerQualityCockpit, "barCheckItemPowerQualityCockpit");
            this.barCheckItemPowerQualityCockpit.CategoryGuid = new System.Guid("3385afc0-89b2-4cf7-8483-6ba05e1d20e7");
            this.barCheckItemPowerQualityCockpit.Glyph = ((System.Drawing.Image)(resources.GetObject("barCheckItemPowerQualityCockpit.Glyph")));
            this.barCheckItemPowerQualityCockpit.Id = 305;
            this.barCheckItemPowerQualityCockpit.Name = "barCheckItemPowerQualityCockpit";
            this.barCheckItemPowerQualityCockpit.Tag = "CockpitPowerQuality";
            this.barCheckItemPowerQualityCockpit.ItemClick += new ItemClickEventHandler(this.barCheckItemView_ItemClick);
            // 
            // barCheckItemCockpitAlarms
            // 
            resources.ApplyResources(this.barCheckItemCockpitAlarms, "barCheckItemCockpitAlarms");
            this.barCheckItemCockpitAlarms.Glyph = ((System.Drawing.Image)(resources.GetObject("barCheckItemCockpitAlarms.Glyph")));
            this.barCheckItemCockpitAlarms.Id = 333;
            this.barCheckItemCockpitAlarms.Name = "barCheckItemCockpitAlarms";
            this.barCheckItemCockpitAlarms.Tag = "CockpitAlarms";
            this.barCheckItemCockpitAlarms.ItemClick += new ItemClickEventHandler(this.barCheckItemView_ItemClick);
            // 
            // barSubItemOptions
            // 
            resources.ApplyResources(this.barSubItemOptions, "barSubItemOptions");
            this.barSubItemOptions.CategoryGuid = new System.Guid("3a942724-9d83-4b37-b78e-5c7993a298d0");
            this.barSubItemOptions.Id = 36;
            this.barSubItemOptions.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
            new LinkPersistInfo(this.barSubItemLanguage),
            new LinkPersistInfo(this.barSubItemPhaseIdentifier),
            new LinkPersistInfo(this.barSubItemTemperatureUnit),
            new LinkPersistInfo(this.barCheckItemOpenLastProject, true),
            new LinkPersistInfo(this.barCheckItemShowVersion),
            new LinkPersistInfo(this.barButtonItemResetDialogDisplay),
            new LinkPersistInfo(this.barButtonItemManagePasswords),
            new LinkPersistInfo(this.barButtonItemSetPGPCInterface),
            new LinkPersistInfo(this.barSubItemDcpInterface),
            new LinkPersistInfo(this.barSubItemAutomaticVersionCheck),
            new LinkPersistInfo(this.barCheckItemActivateOnlineView, true),
            new LinkPersistInfo(this.barButtonItemMassOperationOptions)});
            this.barSubItemOptions.Name = "barSubItemOptions";
            // 
            // barSubItemLanguage
            // 
            resources.ApplyResources(this.barSubItemLanguage, "barSubItemLanguage");
            this.barSubItemLanguage.CategoryGuid = new System.Guid("3a942724-9d83-4b37-b78e-5c7993a298d0");
            this.barSubItemLanguage.Id = 37;
            this.barSubItemLanguage.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
            new LinkPersistInfo(this.barCheckItemGerman),
            new LinkPersistInfo(this.barCheckItemEnglish)});
            this.barSubItemLanguage.Name = "barSubItemLanguage";
            // 
            // barCheckItemGerman
            // 
            resources.ApplyResources(this.barCheckItemGerman, "barCheckItemGerman");
            this.barCheckItemGerman.CategoryGuid = new System.Guid("3a942724-9d83-4b37-b78e-5c7993a298d0");
            this.barCheckItemGerman.GroupIndex = 51;
            this.barCheckItemGerman.Id = 41;
            this.barCheckItemGerman.Name = "barCheckItemGerman";
            this.barCheckItemGerman.Tag = "de-DE";
            this.barCheckItemGerman.ItemClick += new ItemClickEventHandler(this.barCheckItemLanguage_ItemClick);
            // 
            // barCheckItemEnglish
            // 
            resources.ApplyResources(this.barCheckItemEnglish, "barCheckItemEnglish");
            this.barCheckItemEnglish.BindableChecked = true;
            this.barCheckItemEnglish.CategoryGuid = new System.Guid("3a942724-9d83-4b37-b78e-5c7993a298d0");
            this.barCheckItemEnglish.Checked = true;
            this.barCheckItemEnglish.GroupIndex = 51;
            this.barCheckItemEnglish.Id = 42;
            this.barCheckItemEnglish.Name = "barCheckItemEnglish";
            this.barCheckItemEnglish.Tag = "en-GB";
            this.barCheckItemEnglish.ItemClick += new ItemClickEventHandler(this.barCheckItemLanguage_ItemClick);
            // 
            // barSubItemPhaseIdentifier
            // 
            resources.ApplyResources(this.barSubItemPhaseIdentifier, "barSubItemPhaseIdentifier");
            this.barSubItemPhaseIdentifier.CategoryGuid = new System.Guid("3a942724-9d83-4b37-b78e-5c7993a298d0");
            this.barSubItemPhaseIdentifier.Id = 40;
            this.barSubItemPhaseIdentifier.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
            new LinkPersistInfo(this.barCheckItemIEC),
            new LinkPersistInfo(this.barCheckItemUL)});
            this.barSubItemPhaseIdentifier.Name = "barSubItemPhaseIdentifier";
            // 
            // barCheckItemIEC
            // 
            this.barCheckItemIEC.BindableChecked = true;
            resources.ApplyResources(this.barCheckItemIEC, "barCheckItemIEC");
            this.barCheckItemIEC.CategoryGuid = new System.Guid("3a942724-9d83-4b37-b78e-5c7993a298d0");
            this.barCheckItemIEC.Checked = true;
            this.barCheckItemIEC.GroupIndex = 52;
            this.barCheckItemIEC.Id = 44;
            this.barCheckItemIEC.Name = "barCheckItemIEC";
            this.barCheckItemIEC.ItemClick += new ItemClickEventHandler(this.barCheckItemIEC_ItemClick);
            // 
            // barCheckItemUL
            // 
            resources.ApplyResources(this.barCheckItemUL, "barCheckItemUL");
            this.barCheckItemUL.CategoryGuid = new System.Guid("3a942724-9d83-4b37-b78e-5c7993a298d0");
            this.barCheckItemUL.GroupIndex = 52;
            this.barCheckItemUL.Id = 45;
            this.barCheckItemUL.Name = "barCheckItemUL";
            this.barCheckItemUL.ItemClick += new ItemClickEventHandler(this.barCheckItemUL_ItemClick);
            // 
            // barSubItemTemperatureUnit
            // 
            resources.ApplyResources(this.barSubItemTemperatureUnit, "barSubItemTemperatureUnit");
            this.barSubItemTemperatureUnit.CategoryGuid = new System.Guid("3a942724-9d83-4b37-b78e-5c7993a298d0");
            this.barSubItemTemperatureUnit.Id = 84;
            this.barSubItemTemperatureUnit.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
            new LinkPersistInfo(this.barCheckItemCelsius),
            new LinkPersistInfo(this.barCheckItemFahrenheit)});
            this.barSubItemTemperatureUnit.Name = "barSubItemTemperatureUnit";
            // 
            // barCheckItemCelsius
            // 
            this.barCheckItemCelsius.BindableChecked = true;
            resources.ApplyResources(this.barCheckItemCelsius, "barCheckItemCelsius");
            this.barCheckItemCelsius.CategoryGuid = new System.Guid("3a942724-9d83-4b37-b78e-5c7993a298d0");
            this.barCheckItemCelsius.Checked = true;
            this.barCheckItemCelsius.GroupIndex = 53;
            this.barCheckItemCelsius.Id = 85;
            this.barCheckItemCelsius.Name = "barCheckItemCelsius";
            this.barCheckItemCelsius.ItemClick += new ItemClickEventHandler(this.barCheckItemCelsius_ItemClick);
            // 
            // barCheckItemFahrenheit
            // 
            resources.ApplyResources(this.barCheckItemFahrenheit, "barCheckItemFahrenheit");
            this.barCheckItemFahrenheit.CategoryGuid = new System.Guid("3a942724-9d83-4b37-b78e-5c7993a298d0");
            this.barCheckItemFahrenheit.GroupIndex = 53;
            this.barCheckItemFahrenheit.Id = 86;
            this.barCheckItemFahrenheit.Name = "barCheckItemFahrenheit";
            this.barCheckItemFahrenheit.ItemClick += new ItemClickEventHandler(this.barCheckItemFahrenheit_ItemClick);
            // 
            // barCheckItemOpenLastProject
            // 
            resources.ApplyResources(this.barCheckItemOpenLastProject, "barCheckItemOpenLastProject");
            this.barCheckItemOpenLastProject.BindableChecked = true;
            this.barCheckItemOpenLastProject.CategoryGuid = new System.Guid("3a942724-9d83-4b37-b78e-5c7993a298d0");
            this.barCheckItemOpenLastProject.Checked = true;
            this.barCheckItemOpenLastProject.Id = 46;
            this.barCheckItemOpenLastProject.Name = "barCheckItemOpenLastProject";
            this.barCheckItemOpenLastProject.CheckedChanged += new ItemClickEventHandler(this.barCheckItemOpenLastProject_CheckedChanged);
            // 
            // barCheckItemShowVersion
            // 
            resources.ApplyResources(this.barCheckItemShowVersion, "barCheckItemShowVersion");
            this.barCheckItemShowVersion.CategoryGuid = new System.Guid("3a942724-9d83-4b37-b78e-5c7993a298d0");
            this.barCheckItemShowVersion.Id = 103;
            this.barCheckItemShowVersion.Name = "barCheckItemShowVersion";
            this.barCheckItemShowVersion.CheckedChanged += new ItemClickEventHandler(this.barCheckItemShowVersion_CheckedChanged);
            // 
            // barButtonItemResetDialogDisplay
            // 
            resources.ApplyResources(this.barButtonItemResetDialogDisplay, "barButtonItemResetDialogDisplay");
            this.barButtonItemResetDialogDisplay.CategoryGuid = new System.Guid("3a942724-9d83-4b37-b78e-5c7993a298d0");
            this.barButtonItemResetDialogDisplay.Id = 93;
            this.barButtonItemResetDialogDisplay.Name = "barButtonItemResetDialogDisplay";
            this.barButtonItemResetDialogDisplay.ItemClick += new ItemClickEventHandler(this.barButtonItemResetDialogDisplay_ItemClick);
            // 
            // barButtonItemManagePasswords
            // 
            resources.ApplyResources(this.barButtonItemManagePasswords, "barButtonItemManagePasswords");
            this.barButtonItemManagePasswords.CategoryGuid = new System.Guid("3a942724-9d83-4b37-b78e-5c7993a298d0");
            this.barButtonItemManagePasswords.Id = 197;
            this.barButtonItemManagePasswords.Name = "barButtonItemManagePasswords";
            this.barButtonItemManagePasswords.ItemClick += new ItemClickEventHandler(this.barButtonItemManagePasswords_ItemClick);
            // 
            // barButtonItemSetPGPCInterface
            // 
            resources.ApplyResources(this.barButtonItemSetPGPCInterface, "barButtonItemSetPGPCInterface");
            this.barButtonItemSetPGPCInterface.CategoryGuid = new System.Guid("3a942724-9d83-4b37-b78e-5c7993a298d0");
            this.barButtonItemSetPGPCInterface.Id = 78;
            this.barButtonItemSetPGPCInterface.Name = "barButtonItemSetPGPCInterface";
            this.barButtonItemSetPGPCInterface.ItemClick += new ItemClickEventHandler(this.barButtonItemSetPGPCInterface_ItemClick);
            // 
            // barSubItemDcpInterface
            // 
            resources.ApplyResources(this.barSubItemDcpInterface, "barSubItemDcpInterface");
            this.barSubItemDcpInterface.CategoryGuid = new System.Guid("3a942724-9d83-4b37-b78e-5c7993a298d0");
            this.barSubItemDcpInterface.Id = 190;
            this.barSubItemDcpInterface.Name = "barSubItemDcpInterface";
            this.barSubItemDcpInterface.GetItemData += new EventHandler(this.barSubItemDcpInterface_GetItemData);
            // 
            // barSubItemAutomaticVersionCheck
            // 
            resources.ApplyResources(this.barSubItemAutomaticVersionCheck, "barSubItemAutomaticVersionCheck");
            this.barSubItemAutomaticVersionCheck.CategoryGuid = new System.Guid("3a942724-9d83-4b37-b78e-5c7993a298d0");
            this.barSubItemAutomaticVersionCheck.Id = 224;
            this.barSubItemAutomaticVersionCheck.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
            new LinkPersistInfo(this.barCheckItemDeviceFirmwareCheck),
            new LinkPersistInfo(this.barCheckItemPowerconfigVersionCheck)});
            this.barSubItemAutomaticVersionCheck.Name = "barSubItemAutomaticVersionCheck";
            // 
            // barCheckItemDeviceFirmwareCheck
            // 
            resources.ApplyResources(this.barCheckItemDeviceFirmwareCheck, "barCheckItemDeviceFirmwareCheck");
            this.barCheckItemDeviceFirmwareCheck.CategoryGuid = new System.Guid("3a942724-9d83-4b37-b78e-5c7993a298d0");
            this.barCheckItemDeviceFirmwareCheck.Id = 227;
            this.barCheckItemDeviceFirmwareCheck.Name = "barCheckItemDeviceFirmwareCheck";
            this.barCheckItemDeviceFirmwareCheck.ItemClick += new ItemClickEventHandler(this.BarCheckItemDeviceFirmwareCheckOnCheckedChanged);
            // 
            // barCheckItemPowerconfigVersionCheck
            // 
            resources.ApplyResources(this.barCheckItemPowerconfigVersionCheck, "barCheckItemPowerconfigVersionCheck");
            this.barCheckItemPowerconfigVersionCheck.CategoryGuid = new System.Guid("3a942724-9d83-4b37-b78e-5c7993a298d0");
            this.barCheckItemPowerconfigVersionCheck.Id = 228;
            this.barCheckItemPowerconfigVersionCheck.Name = "barCheckItemPowerconfigVersionCheck";
            this.barCheckItemPowerconfigVersionCheck.ItemClick += new ItemClickEventHandler(this.BarCheckItemPowerConfigVersionCheckOnCheckedChanged);
            // 
            // barCheckItemActivateOnlineView
            // 
            resources.ApplyResources(this.barCheckItemActivateOnlineView, "barCheckItemActivateOnlineView");
            this.barCheckItemActivateOnlineView.CategoryGuid = new System.Guid("3a942724-9d83-4b37-b78e-5c7993a298d0");
            this.barCheckItemActivateOnlineView.Id = 47;
            this.barCheckItemActivateOnlineView.ImageIndex = 1;
            this.barCheckItemActivateOnlineView.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.F12);
            this.barCheckItemActivateOnlineView.Name = "barCheckItemActivateOnlineView";
            this.barCheckItemActivateOnlineView.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barCheckItemActivateOnlineView.ItemClick += new ItemClickEventHandler(this.barCheckItemActivateOnlineView_ItemClick);
            // 
            // barButtonItemMassOperationOptions
            // 
            resources.ApplyResources(this.barButtonItemMassOperationOptions, "barButtonItemMassOperationOptions");
            this.barButtonItemMassOperationOptions.Id = 232;
            this.barButtonItemMassOperationOptions.Name = "barButtonItemMassOperationOptions";
            this.barButtonItemMassOperationOptions.ItemClick += new ItemClickEventHandler(this.barButtonItemMassOperationOptions_ItemClick);
            // 
            // barSubItemWindows
            // 
            resources.ApplyResources(this.barSubItemWindows, "barSubItemWindows");
            this.barSubItemWindows.CategoryGuid = new System.Guid("9e1728c2-bc5c-44b5-9211-b099d511a3ad");
            this.barSubItemWindows.Id = 70;
            this.barSubItemWindows.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
            new LinkPersistInfo(this.barButtonItemRestoreLayout),
            new LinkPersistInfo(this.barButtonItemLibrary, true),
            new LinkPersistInfo(this.barButtonItemProject),
            new LinkPersistInfo(this.barButtonItemGatewayHierarchy),
            new LinkPersistInfo(this.barButtonItemSystemTrace),
            new LinkPersistInfo(this.barButtonItemChecks),
            new LinkPersistInfo(this.barButtonItemQuickSearchResults),
            new LinkPersistInfo(this.barButtonItemSearchDevices),
            new LinkPersistInfo(this.barButtonItemMassOperations)});
            this.barSubItemWindows.Name = "barSubItemWindows";
            // 
            // barButtonItemRestoreLayout
            // 
            resources.ApplyResources(this.barButtonItemRestoreLayout, "barButtonItemRestoreLayout");
            this.barButtonItemRestoreLayout.CategoryGuid = new System.Guid("9e1728c2-bc5c-44b5-9211-b099d511a3ad");
            this.barButtonItemRestoreLayout.Id = 69;
            this.barButtonItemRestoreLayout.Name = "barButtonItemRestoreLayout";
            this.barButtonItemRestoreLayout.ItemClick += new ItemClickEventHandler(this.barButtonItemRestoreLayout_ItemClick);
            // 
            // barButtonItemLibrary
            // 
            resources.ApplyResources(this.barButtonItemLibrary, "barButtonItemLibrary");
            this.barButtonItemLibrary.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barButtonItemLibrary.CategoryGuid = new System.Guid("9e1728c2-bc5c-44b5-9211-b099d511a3ad");
            this.barButtonItemLibrary.Id = 94;
            this.barButtonItemLibrary.ImageIndex = 15;
            this.barButtonItemLibrary.Name = "barButtonItemLibrary";

            // 
            // barButtonItemProject
            // 
            resources.ApplyResources(this.barButtonItemProject, "barButtonItemProject");
            this.barButtonItemProject.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barButtonItemProject.CategoryGuid = new System.Guid("9e1728c2-bc5c-44b5-9211-b099d511a3ad");
            this.barButtonItemProject.Id = 95;
            this.barButtonItemProject.ImageIndex = 16;
            this.barButtonItemProject.Name = "barButtonItemProject";

            // 
            // barButtonItemGatewayHierarchy
            // 
            resources.ApplyResources(this.barButtonItemGatewayHierarchy, "barButtonItemGatewayHierarchy");
            this.barButtonItemGatewayHierarchy.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barButtonItemGatewayHierarchy.CategoryGuid = new System.Guid("9e1728c2-bc5c-44b5-9211-b099d511a3ad");
            this.barButtonItemGatewayHierarchy.Id = 96;
            this.barButtonItemGatewayHierarchy.ImageIndex = 17;
            this.barButtonItemGatewayHierarchy.Name = "barButtonItemGatewayHierarchy";

            // 
            // barButtonItemSystemTrace
            // 
            resources.ApplyResources(this.barButtonItemSystemTrace, "barButtonItemSystemTrace");
            this.barButtonItemSystemTrace.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barButtonItemSystemTrace.CategoryGuid = new System.Guid("9e1728c2-bc5c-44b5-9211-b099d511a3ad");
            this.barButtonItemSystemTrace.Id = 97;
            this.barButtonItemSystemTrace.ImageIndex = 18;
            this.barButtonItemSystemTrace.Name = "barButtonItemSystemTrace";

            // 
            // barButtonItemChecks
            // 
            resources.ApplyResources(this.barButtonItemChecks, "barButtonItemChecks");
            this.barButtonItemChecks.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barButtonItemChecks.CategoryGuid = new System.Guid("9e1728c2-bc5c-44b5-9211-b099d511a3ad");
            this.barButtonItemChecks.Id = 105;
            this.barButtonItemChecks.ImageIndex = 19;
            this.barButtonItemChecks.Name = "barButtonItemChecks";
            // 
            // barButtonItemQuickSearchResults
            // 
            resources.ApplyResources(this.barButtonItemQuickSearchResults, "barButtonItemQuickSearchResults");
            this.barButtonItemQuickSearchResults.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barButtonItemQuickSearchResults.CategoryGuid = new System.Guid("9e1728c2-bc5c-44b5-9211-b099d511a3ad");
            this.barButtonItemQuickSearchResults.Id = 98;
            this.barButtonItemQuickSearchResults.ImageIndex = 20;
            this.barButtonItemQuickSearchResults.Name = "barButtonItemQuickSearchResults";
            // 
            // barButtonItemSearchDevices
            // 
            resources.ApplyResources(this.barButtonItemSearchDevices, "barButtonItemSearchDevices");
            this.barButtonItemSearchDevices.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barButtonItemSearchDevices.CategoryGuid = new System.Guid("9e1728c2-bc5c-44b5-9211-b099d511a3ad");
            this.barButtonItemSearchDevices.Id = 9;
            this.barButtonItemSearchDevices.ImageIndex = 22;
            this.barButtonItemSearchDevices.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.F11);
            this.barButtonItemSearchDevices.Name = "barButtonItemSearchDevices";
            // 
            // barButtonItemMassOperations
            // 
            resources.ApplyResources(this.barButtonItemMassOperations, "barButtonItemMassOperations");
            this.barButtonItemMassOperations.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barButtonItemMassOperations.CategoryGuid = new System.Guid("9e1728c2-bc5c-44b5-9211-b099d511a3ad");
            this.barButtonItemMassOperations.Id = 198;
            this.barButtonItemMassOperations.ImageIndex = 21;
            this.barButtonItemMassOperations.Name = "barButtonItemMassOperations";
            // 
            // barSubItemHelp
            // 
            resources.ApplyResources(this.barSubItemHelp, "barSubItemHelp");
            this.barSubItemHelp.CategoryGuid = new System.Guid("404886ae-306b-4617-8fe2-1e8c3d750013");
            this.barSubItemHelp.Id = 51;
            this.barSubItemHelp.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
            new LinkPersistInfo(this.barButtonItemHelpContents),
            new LinkPersistInfo(this.barButtonItemHelpIndex),
            new LinkPersistInfo(this.barButtonItemHelpSearch),
            new LinkPersistInfo(this.barButtonItemHelpSupportService, true),
            new LinkPersistInfo(this.barButtonItemCheckForUpdates),
            new LinkPersistInfo(this.barButtonItemCheckForInternalUpdates),
            new LinkPersistInfo(this.barButtonItemOSSTexts, true),
            new LinkPersistInfo(this.barButtonItemHelpAbout)});
            this.barSubItemHelp.Name = "barSubItemHelp";
            // 
            // barButtonItemHelpContents
            // 
            resources.ApplyResources(this.barButtonItemHelpContents, "barButtonItemHelpContents");
            this.barButtonItemHelpContents.CategoryGuid = new System.Guid("404886ae-306b-4617-8fe2-1e8c3d750013");
            this.barButtonItemHelpContents.Id = 52;
        }
    }
}
