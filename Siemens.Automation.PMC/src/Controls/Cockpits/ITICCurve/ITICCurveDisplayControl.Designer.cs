namespace Siemens.Automation.PMC.Controls.Cockpits.ITICCurve
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using DevExpress.XtraBars;
    using DevExpress.XtraCharts;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraLayout;
    using PMC.Business.Devices.PAC4200.Action;

    partial class ITICCurveDisplayControl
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
            if (disposing)
            {
                // Save data in property bag
                if (this.Workbench != null)
                {
                    this.Workbench.CockpitPropertyBag.GetBag(this.GetType()).SetValue("InstanceData:" + this.m_Device.ID, new MementoInstanceData(this));
                    this.Workbench.CockpitPropertyBag.GetBag(this.GetType()).SetValue("TypeData:" + this.m_Device.ID, new MementoTypeData(this));
                    this.Workbench.RemoveFromRightToolbar(this.barRight);
                }

                PMC.Utils.Disposer.Dispose(components);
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ITICCurveDisplayControl));
            DevExpress.XtraCharts.XYDiagram xyDiagram = new DevExpress.XtraCharts.XYDiagram();
            DevExpress.XtraCharts.CustomAxisLabel customAxisLabel = new DevExpress.XtraCharts.CustomAxisLabel();
            DevExpress.XtraCharts.CustomAxisLabel customAxisLabel2 = new DevExpress.XtraCharts.CustomAxisLabel();
            DevExpress.XtraCharts.CustomAxisLabel customAxisLabel3 = new DevExpress.XtraCharts.CustomAxisLabel();
            DevExpress.XtraCharts.CustomAxisLabel customAxisLabel4 = new DevExpress.XtraCharts.CustomAxisLabel();
            DevExpress.XtraCharts.CustomAxisLabel customAxisLabel5 = new DevExpress.XtraCharts.CustomAxisLabel();
            DevExpress.XtraCharts.CustomAxisLabel customAxisLabel6 = new DevExpress.XtraCharts.CustomAxisLabel();
            DevExpress.XtraCharts.CustomAxisLabel customAxisLabel7 = new DevExpress.XtraCharts.CustomAxisLabel();
            DevExpress.XtraCharts.CustomAxisLabel customAxisLabel8 = new DevExpress.XtraCharts.CustomAxisLabel();
            DevExpress.XtraCharts.CustomAxisLabel customAxisLabel9 = new DevExpress.XtraCharts.CustomAxisLabel();
            DevExpress.XtraCharts.CustomAxisLabel customAxisLabel10 = new DevExpress.XtraCharts.CustomAxisLabel();
            DevExpress.XtraCharts.Series series1 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.SeriesPoint seriesPoint1 = new DevExpress.XtraCharts.SeriesPoint("1", new object[] {
            200D});
            DevExpress.XtraCharts.SeriesPoint seriesPoint2 = new DevExpress.XtraCharts.SeriesPoint("3", new object[] {
            140D});
            DevExpress.XtraCharts.SeriesPoint seriesPoint3 = new DevExpress.XtraCharts.SeriesPoint("3", new object[] {
            120D});
            DevExpress.XtraCharts.SeriesPoint seriesPoint4 = new DevExpress.XtraCharts.SeriesPoint("500", new object[] {
            120D});
            DevExpress.XtraCharts.SeriesPoint seriesPoint5 = new DevExpress.XtraCharts.SeriesPoint("500", new object[] {
            110D});
            DevExpress.XtraCharts.SeriesPoint seriesPoint6 = new DevExpress.XtraCharts.SeriesPoint("15000", new object[] {
            110D});
            DevExpress.XtraCharts.LineSeriesView lineSeriesView1 = new DevExpress.XtraCharts.LineSeriesView();
            DevExpress.XtraCharts.Series series2 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.SeriesPoint seriesPoint7 = new DevExpress.XtraCharts.SeriesPoint("20", new object[] {
            0D});
            DevExpress.XtraCharts.SeriesPoint seriesPoint8 = new DevExpress.XtraCharts.SeriesPoint("20", new object[] {
            70D});
            DevExpress.XtraCharts.SeriesPoint seriesPoint9 = new DevExpress.XtraCharts.SeriesPoint("500", new object[] {
            70D});
            DevExpress.XtraCharts.SeriesPoint seriesPoint10 = new DevExpress.XtraCharts.SeriesPoint("500", new object[] {
            80D});
            DevExpress.XtraCharts.SeriesPoint seriesPoint11 = new DevExpress.XtraCharts.SeriesPoint("10000", new object[] {
            80D});
            DevExpress.XtraCharts.SeriesPoint seriesPoint12 = new DevExpress.XtraCharts.SeriesPoint("10000", new object[] {
            90D});
            DevExpress.XtraCharts.SeriesPoint seriesPoint13 = new DevExpress.XtraCharts.SeriesPoint("15000", new object[] {
            90D});
            DevExpress.XtraCharts.LineSeriesView lineSeriesView2 = new DevExpress.XtraCharts.LineSeriesView();
            DevExpress.XtraCharts.Series series3 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.PointSeriesView pointSeriesView1 = new DevExpress.XtraCharts.PointSeriesView();
            DevExpress.XtraCharts.Series series4 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.PointSeriesView pointSeriesView2 = new DevExpress.XtraCharts.PointSeriesView();
            DevExpress.XtraCharts.Series series5 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.PointSeriesView pointSeriesView3 = new DevExpress.XtraCharts.PointSeriesView();
            DevExpress.XtraCharts.Series series6 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.PointSeriesView pointSeriesView4 = new DevExpress.XtraCharts.PointSeriesView();
            DevExpress.XtraCharts.Series series7 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.PointSeriesView pointSeriesView5 = new DevExpress.XtraCharts.PointSeriesView();
            DevExpress.XtraCharts.Series series8 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.PointSeriesView pointSeriesView6 = new DevExpress.XtraCharts.PointSeriesView();
            DevExpress.XtraCharts.Series series9 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.PointSeriesView pointSeriesView7 = new DevExpress.XtraCharts.PointSeriesView();
            DevExpress.XtraCharts.ToolTipRelativePosition toolTipRelativePosition1 = new DevExpress.XtraCharts.ToolTipRelativePosition();
            this.barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.barRight = new DevExpress.XtraBars.Bar();
            this.barCheckItemApplyCalendarFilter = new DevExpress.XtraBars.BarCheckItem();
            this.barButtonItemLoadToPc = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.ITICChartLayoutControl = new DevExpress.XtraLayout.LayoutControl();
            this.TotalEventCounterGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.InterruptionLabel = new DevExpress.XtraEditors.LabelControl();
            this.SwellLabel = new DevExpress.XtraEditors.LabelControl();
            this.SagLabel = new DevExpress.XtraEditors.LabelControl();
            this.ITICChartGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.chartControl = new DevExpress.XtraCharts.ChartControl();
            this.PhaseGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.checkEditCombination = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditL31 = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditL23 = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditL12 = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditL3N = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditL2N = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditL1N = new DevExpress.XtraEditors.CheckEdit();
            this.ITICGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.ToDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.ToLabelControl = new DevExpress.XtraEditors.LabelControl();
            this.FromDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.FromLabelControl = new DevExpress.XtraEditors.LabelControl();
            this.ITICLayoutControlGroup = new DevExpress.XtraLayout.LayoutControlGroup();
            this.RangeLayoutControlItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.ITICChartLayoutControlItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.TimeEventCounterLayoutControlItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.PhaseSelectionLayoutControlItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.toolTipController = new DevExpress.Utils.ToolTipController(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ITICChartLayoutControl)).BeginInit();
            this.ITICChartLayoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TotalEventCounterGroupControl)).BeginInit();
            this.TotalEventCounterGroupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ITICChartGroupControl)).BeginInit();
            this.ITICChartGroupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xyDiagram)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lineSeriesView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lineSeriesView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesView3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesView4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesView5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesView6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesView7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PhaseGroupControl)).BeginInit();
            this.PhaseGroupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditCombination.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditL31.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditL23.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditL12.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditL3N.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditL2N.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditL1N.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ITICGroupControl)).BeginInit();
            this.ITICGroupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ToDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ToDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.FromDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.FromDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ITICLayoutControlGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RangeLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ITICChartLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TimeEventCounterLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PhaseSelectionLayoutControlItem)).BeginInit();
            this.SuspendLayout();
            // 
            // barManager
            // 
            this.barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.barRight});
            this.barManager.DockControls.Add(this.barDockControlTop);
            this.barManager.DockControls.Add(this.barDockControlBottom);
            this.barManager.DockControls.Add(this.barDockControlLeft);
            this.barManager.DockControls.Add(this.barDockControlRight);
            this.barManager.Form = this;
            this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barButtonItemLoadToPc,
            this.barCheckItemApplyCalendarFilter});
            this.barManager.MainMenu = this.barRight;
            this.barManager.MaxItemId = 5;
            // 
            // barRight
            // 
            this.barRight.BarName = "Tools";
            this.barRight.DockCol = 0;
            this.barRight.DockRow = 0;
            this.barRight.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.barRight.FloatLocation = new System.Drawing.Point(2340, 25);
            this.barRight.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItemApplyCalendarFilter, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemLoadToPc)});
            this.barRight.OptionsBar.AllowQuickCustomization = false;
            this.barRight.OptionsBar.DisableClose = true;
            this.barRight.OptionsBar.DisableCustomization = true;
            this.barRight.OptionsBar.DrawBorder = false;
            this.barRight.OptionsBar.UseWholeRow = true;
            this.barRight.Text = "Tools";
            // 
            // barCheckItemApplyCalendarFilter
            // 
            this.barCheckItemApplyCalendarFilter.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            resources.ApplyResources(this.barCheckItemApplyCalendarFilter, "barCheckItemApplyCalendarFilter");
            this.barCheckItemApplyCalendarFilter.Glyph = ((System.Drawing.Image)(resources.GetObject("barCheckItemApplyCalendarFilter.Glyph")));
            this.barCheckItemApplyCalendarFilter.Id = 4;
            this.barCheckItemApplyCalendarFilter.Name = "barCheckItemApplyCalendarFilter";
            this.barCheckItemApplyCalendarFilter.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.barCheckItemApplyCalendarFilter_CheckedChanged);
            // 
            // barButtonItemLoadToPc
            // 
            this.barButtonItemLoadToPc.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            resources.ApplyResources(this.barButtonItemLoadToPc, "barButtonItemLoadToPc");
            this.barButtonItemLoadToPc.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItemLoadToPc.Glyph")));
            this.barButtonItemLoadToPc.Id = 0;
            this.barButtonItemLoadToPc.Name = "barButtonItemLoadToPc";
            this.barButtonItemLoadToPc.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemLoadToPc_ItemClick);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(1, 1);
            this.barDockControlTop.Size = new System.Drawing.Size(1130, 30);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(1, 607);
            this.barDockControlBottom.Size = new System.Drawing.Size(1130, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(1, 31);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 576);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(1131, 31);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 576);
            // 
            // ITICChartLayoutControl
            // 
            this.ITICChartLayoutControl.Controls.Add(this.TotalEventCounterGroupControl);
            this.ITICChartLayoutControl.Controls.Add(this.ITICChartGroupControl);
            this.ITICChartLayoutControl.Controls.Add(this.PhaseGroupControl);
            this.ITICChartLayoutControl.Controls.Add(this.ITICGroupControl);
            this.ITICChartLayoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ITICChartLayoutControl.Location = new System.Drawing.Point(1, 31);
            this.ITICChartLayoutControl.Name = "ITICChartLayoutControl";
            this.ITICChartLayoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(790, 271, 762, 415);
            this.ITICChartLayoutControl.Root = this.ITICLayoutControlGroup;
            this.ITICChartLayoutControl.Size = new System.Drawing.Size(1130, 576);
            this.ITICChartLayoutControl.TabIndex = 4;
            this.ITICChartLayoutControl.Text = "layoutControl1";
            // 
            // TotalEventCounterGroupControl
            // 
            this.TotalEventCounterGroupControl.Controls.Add(this.InterruptionLabel);
            this.TotalEventCounterGroupControl.Controls.Add(this.SwellLabel);
            this.TotalEventCounterGroupControl.Controls.Add(this.SagLabel);
            this.TotalEventCounterGroupControl.Location = new System.Drawing.Point(420, 16);
            this.TotalEventCounterGroupControl.Name = "TotalEventCounterGroupControl";
            this.TotalEventCounterGroupControl.Size = new System.Drawing.Size(694, 51);
            this.TotalEventCounterGroupControl.TabIndex = 7;
            resources.ApplyResources(this.TotalEventCounterGroupControl, "TotalEventCounterGroupControl");
            // 
            // InterruptionLabel
            // 
            this.InterruptionLabel.LineVisible = true;
            this.InterruptionLabel.Location = new System.Drawing.Point(419, 31);
            this.InterruptionLabel.Name = "InterruptionLabel";
            this.InterruptionLabel.Size = new System.Drawing.Size(0, 16);
            this.InterruptionLabel.TabIndex = 2;
            // 
            // SwellLabel
            // 
            this.SwellLabel.Location = new System.Drawing.Point(221, 31);
            this.SwellLabel.Name = "SwellLabel";
            this.SwellLabel.Size = new System.Drawing.Size(0, 16);
            this.SwellLabel.TabIndex = 1;
            // 
            // SagLabel
            // 
            this.SagLabel.LineVisible = true;
            this.SagLabel.Location = new System.Drawing.Point(16, 31);
            this.SagLabel.Name = "SagLabel";
            this.SagLabel.Size = new System.Drawing.Size(0, 16);
            this.SagLabel.TabIndex = 0;
            // 
            // ITICChartGroupControl
            // 
            this.ITICChartGroupControl.Controls.Add(this.chartControl);
            this.ITICChartGroupControl.Location = new System.Drawing.Point(16, 128);
            this.ITICChartGroupControl.Name = "ITICChartGroupControl";
            this.ITICChartGroupControl.Size = new System.Drawing.Size(1098, 432);
            this.ITICChartGroupControl.TabIndex = 6;
            // 
            // chartControl
            // 
            this.chartControl.CrosshairEnabled = DevExpress.Utils.DefaultBoolean.False;
            xyDiagram.AxisX.Logarithmic = true;
            xyDiagram.AxisX.Title.Text = resources.GetString("Duration.Text");
            xyDiagram.AxisX.Title.Visibility = DevExpress.Utils.DefaultBoolean.True;
            xyDiagram.AxisX.VisibleInPanesSerializable = "-1";
            customAxisLabel.AxisValueSerializable = "0"; customAxisLabel.Name = "0%";
            customAxisLabel2.AxisValueSerializable = "50"; customAxisLabel2.Name = "50%";
            customAxisLabel3.AxisValueSerializable = "100"; customAxisLabel3.Name = "100%";
            customAxisLabel4.AxisValueSerializable = "150"; customAxisLabel4.Name = "150%";
            customAxisLabel5.AxisValueSerializable = "200"; customAxisLabel5.Name = "200%";
            customAxisLabel6.AxisValueSerializable = "250"; customAxisLabel6.Name = "250%";
            customAxisLabel7.AxisValueSerializable = "300"; customAxisLabel7.Name = "300%";
            customAxisLabel8.AxisValueSerializable = "350"; customAxisLabel8.Name = "350%";
            customAxisLabel9.AxisValueSerializable = "400"; customAxisLabel9.Name = "400%";
            customAxisLabel10.AxisValueSerializable = "500"; customAxisLabel10.Name = "500%";
            xyDiagram.AxisY.CustomLabels.AddRange(new DevExpress.XtraCharts.CustomAxisLabel[] {
            customAxisLabel,
            customAxisLabel2,
            customAxisLabel3,
            customAxisLabel4,
            customAxisLabel5,
            customAxisLabel6,
            customAxisLabel7,
            customAxisLabel8,
            customAxisLabel9,
            customAxisLabel10});
            xyDiagram.AxisY.Tickmarks.CrossAxis = true;
            xyDiagram.AxisY.Title.Text = resources.GetString("Voltage.Text");
            xyDiagram.AxisY.Title.Visibility = DevExpress.Utils.DefaultBoolean.True;
            xyDiagram.AxisY.VisibleInPanesSerializable = "-1";
            this.chartControl.Diagram = xyDiagram;
            this.chartControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chartControl.ImeMode = System.Windows.Forms.ImeMode.On;
            this.chartControl.Legend.AlignmentHorizontal = DevExpress.XtraCharts.LegendAlignmentHorizontal.Right;
            this.chartControl.Legend.Direction = DevExpress.XtraCharts.LegendDirection.LeftToRight;
            this.chartControl.Location = new System.Drawing.Point(2, 25);
            this.chartControl.Name = "chartControl";
            series1.Points.AddRange(new DevExpress.XtraCharts.SeriesPoint[] {
            seriesPoint1,
            seriesPoint2,
            seriesPoint3,
            seriesPoint4,
            seriesPoint5,
            seriesPoint6});
            series1.ToolTipEnabled = DevExpress.Utils.DefaultBoolean.False;
            lineSeriesView1.Color = System.Drawing.Color.DarkGray;
            series1.View = lineSeriesView1;
            series2.Points.AddRange(new DevExpress.XtraCharts.SeriesPoint[] {
            seriesPoint7,
            seriesPoint8,
            seriesPoint9,
            seriesPoint10,
            seriesPoint11,
            seriesPoint12,
            seriesPoint13});
            series2.ToolTipEnabled = DevExpress.Utils.DefaultBoolean.False;
            lineSeriesView2.Color = System.Drawing.Color.DarkGray;
            series2.View = lineSeriesView2;
            pointSeriesView1.Color = System.Drawing.Color.Red;
            series3.View = pointSeriesView1;
            pointSeriesView2.Color = System.Drawing.Color.Yellow;
            series4.View = pointSeriesView2;
            pointSeriesView3.Color = System.Drawing.Color.Blue;
            series5.View = pointSeriesView3;
            series6.Name = resources.GetString("Combination.Text");
            pointSeriesView4.Color = System.Drawing.Color.Black;
            series6.View = pointSeriesView4;
            pointSeriesView5.Color = System.Drawing.Color.Red;
            series7.View = pointSeriesView5;
            pointSeriesView6.Color = System.Drawing.Color.Yellow;
            series8.View = pointSeriesView6;
            pointSeriesView7.Color = System.Drawing.Color.Blue;
            series9.View = pointSeriesView7;
            this.chartControl.SeriesSerializable = new DevExpress.XtraCharts.Series[] {
        series1,
        series2,
        series3,
        series4,
        series5,
        series6,
        series7,
        series8,
        series9};
            this.chartControl.Size = new System.Drawing.Size(1094, 405);
            this.chartControl.TabIndex = 2;
            this.chartControl.ToolTipEnabled = DevExpress.Utils.DefaultBoolean.True;
            this.chartControl.ToolTipOptions.ShowForSeries = true;
            this.chartControl.ToolTipOptions.ToolTipPosition = toolTipRelativePosition1;
            // 
            // PhaseGroupControl
            // 
            this.PhaseGroupControl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.PhaseGroupControl.Controls.Add(this.checkEditCombination);
            this.PhaseGroupControl.Controls.Add(this.checkEditL31);
            this.PhaseGroupControl.Controls.Add(this.checkEditL23);
            this.PhaseGroupControl.Controls.Add(this.checkEditL12);
            this.PhaseGroupControl.Controls.Add(this.checkEditL3N);
            this.PhaseGroupControl.Controls.Add(this.checkEditL2N);
            this.PhaseGroupControl.Controls.Add(this.checkEditL1N);
            this.PhaseGroupControl.Location = new System.Drawing.Point(16, 73);
            this.PhaseGroupControl.Name = "PhaseGroupControl";
            this.PhaseGroupControl.Size = new System.Drawing.Size(1098, 49);
            this.PhaseGroupControl.TabIndex = 5;
            resources.ApplyResources(this.PhaseGroupControl, "PhaseGroupControl");
            // 
            // checkEditCombination
            // 
            this.checkEditCombination.EditValue = true;
            this.checkEditCombination.Location = new System.Drawing.Point(606, 27);
            this.checkEditCombination.Name = "checkEditCombination";
            this.checkEditCombination.Properties.Caption = resources.GetString("Combination.Text");
            this.checkEditCombination.Size = new System.Drawing.Size(104, 20);
            this.checkEditCombination.TabIndex = 9;
            this.checkEditCombination.CheckedChanged += new System.EventHandler(this.checkEditCombination_CheckedChanged);
            // 
            // checkEditL31
            // 
            this.checkEditL31.EditValue = true;
            this.checkEditL31.Location = new System.Drawing.Point(511, 27);
            this.checkEditL31.Name = "checkEditL31";
            this.checkEditL31.Properties.Caption = "";
            this.checkEditL31.Size = new System.Drawing.Size(75, 19);
            this.checkEditL31.TabIndex = 8;
            this.checkEditL31.CheckedChanged += new System.EventHandler(this.checkEditL31_CheckedChanged);
            // 
            // checkEditL23
            // 
            this.checkEditL23.EditValue = true;
            this.checkEditL23.Location = new System.Drawing.Point(403, 27);
            this.checkEditL23.Name = "checkEditL23";
            this.checkEditL23.Properties.Caption = "";
            this.checkEditL23.Size = new System.Drawing.Size(75, 19);
            this.checkEditL23.TabIndex = 7;
            this.checkEditL23.CheckedChanged += new System.EventHandler(this.checkEditL23_CheckedChanged);
            // 
            // checkEditL12
            // 
            this.checkEditL12.EditValue = true;
            this.checkEditL12.Location = new System.Drawing.Point(291, 27);
            this.checkEditL12.Name = "checkEditL12";
            this.checkEditL12.Properties.Caption = "";
            this.checkEditL12.Size = new System.Drawing.Size(75, 19);
            this.checkEditL12.TabIndex = 6;
            this.checkEditL12.CheckedChanged += new System.EventHandler(this.checkEditL12_CheckedChanged);
            // 
            // checkEditL3N
            // 
            this.checkEditL3N.EditValue = true;
            this.checkEditL3N.Location = new System.Drawing.Point(199, 27);
            this.checkEditL3N.Name = "checkEditL3N";
            this.checkEditL3N.Properties.Caption = "";
            this.checkEditL3N.Size = new System.Drawing.Size(75, 19);
            this.checkEditL3N.TabIndex = 5;
            this.checkEditL3N.CheckedChanged += new System.EventHandler(this.checkEditL3N_CheckedChanged);
            // 
            // checkEditL2N
            // 
            this.checkEditL2N.EditValue = true;
            this.checkEditL2N.Location = new System.Drawing.Point(107, 27);
            this.checkEditL2N.Name = "checkEditL2N";
            this.checkEditL2N.Properties.Caption = "";
            this.checkEditL2N.Size = new System.Drawing.Size(75, 19);
            this.checkEditL2N.TabIndex = 4;
            this.checkEditL2N.CheckedChanged += new System.EventHandler(this.checkEditL2N_CheckedChanged);
            // 
            // checkEditL1N
            // 
            this.checkEditL1N.EditValue = true;
            this.checkEditL1N.Location = new System.Drawing.Point(14, 27);
            this.checkEditL1N.Name = "checkEditL1N";
            this.checkEditL1N.Properties.Caption = "";
            this.checkEditL1N.Size = new System.Drawing.Size(75, 19);
            this.checkEditL1N.TabIndex = 3;
            this.checkEditL1N.CheckedChanged += new System.EventHandler(this.checkEditL1N_CheckedChanged);
            // 
            // ITICGroupControl
            // 
            this.ITICGroupControl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ITICGroupControl.Controls.Add(this.ToDateEdit);
            this.ITICGroupControl.Controls.Add(this.ToLabelControl);
            this.ITICGroupControl.Controls.Add(this.FromDateEdit);
            this.ITICGroupControl.Controls.Add(this.FromLabelControl);
            this.ITICGroupControl.Location = new System.Drawing.Point(16, 16);
            this.ITICGroupControl.Name = "ITICGroupControl";
            this.ITICGroupControl.Size = new System.Drawing.Size(398, 51);
            this.ITICGroupControl.TabIndex = 4;
            resources.ApplyResources(this.ITICGroupControl, "ITICGroupControl");
            // 
            // ToDateEdit
            // 
            this.ToDateEdit.Location = new System.Drawing.Point(285, 25);
            this.ToDateEdit.Name = "ToDateEdit";
            this.ToDateEdit.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            this.ToDateEdit.Properties.ShowClear = false;
            this.ToDateEdit.MaximumSize = new System.Drawing.Size(150, 0);
            this.ToDateEdit.MinimumSize = new System.Drawing.Size(110, 0);
            this.ToDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.ToDateEdit.Properties.CalendarTimeEditing = DevExpress.Utils.DefaultBoolean.True;
            this.ToDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.ToDateEdit.Properties.CalendarTimeProperties.DisplayFormat.FormatString = "dd/MM/yyyy HH:mm:ss";
            this.ToDateEdit.Properties.CalendarTimeProperties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.ToDateEdit.Properties.CalendarTimeProperties.Mask.EditMask = "dd/MM/yyyy HH:mm:ss";
            this.ToDateEdit.Properties.CalendarView = DevExpress.XtraEditors.Repository.CalendarView.Vista;
            this.ToDateEdit.Properties.DisplayFormat.FormatString = "dd/MM/yyyy HH:mm:ss";
            this.ToDateEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.ToDateEdit.Properties.EditFormat.FormatString = "dd/MM/yyyy HH:mm:ss";
            this.ToDateEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.ToDateEdit.Properties.Mask.EditMask = "dd/MM/yyyy HH:mm:ss";
            this.ToDateEdit.Properties.VistaDisplayMode = DevExpress.Utils.DefaultBoolean.False;
            this.ToDateEdit.Size = new System.Drawing.Size(156, 22);
            this.ToDateEdit.TabIndex = 7;
            this.ToDateEdit.DateTimeChanged += new System.EventHandler(this.ToDateEdit_DateTimeChanged);
            // 
            // ToLabelControl
            // 
            this.ToLabelControl.Location = new System.Drawing.Point(251, 28);
            this.ToLabelControl.Name = "ToLabelControl";
            this.ToLabelControl.Size = new System.Drawing.Size(20, 16);
            this.ToLabelControl.TabIndex = 6;
            this.ToLabelControl.Text = resources.GetString("ToLabelControl.Text");
            // 
            // FromDateEdit
            // 
            this.FromDateEdit.Location = new System.Drawing.Point(65, 25);
            this.FromDateEdit.Name = "FromDateEdit";
            this.FromDateEdit.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            this.FromDateEdit.Properties.ShowClear = false;
            this.FromDateEdit.MaximumSize = new System.Drawing.Size(150, 0);
            this.FromDateEdit.MinimumSize = new System.Drawing.Size(110, 0);
            this.FromDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.FromDateEdit.Properties.CalendarTimeEditing = DevExpress.Utils.DefaultBoolean.True;
            this.FromDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.FromDateEdit.Properties.CalendarTimeProperties.DisplayFormat.FormatString = "dd/MM/yyyy HH:mm:ss";
            this.FromDateEdit.Properties.CalendarTimeProperties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.FromDateEdit.Properties.CalendarTimeProperties.Mask.EditMask = "dd/MM/yyyy HH:mm:ss";
            this.FromDateEdit.Properties.CalendarView = DevExpress.XtraEditors.Repository.CalendarView.Vista;
            this.FromDateEdit.Properties.DisplayFormat.FormatString = "dd/MM/yyyy HH:mm:ss";
            this.FromDateEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.FromDateEdit.Properties.EditFormat.FormatString = "dd/MM/yyyy HH:mm:ss";
            this.FromDateEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.FromDateEdit.Properties.Mask.EditMask = "dd/MM/yyyy HH:mm:ss";
            this.FromDateEdit.Properties.VistaDisplayMode = DevExpress.Utils.DefaultBoolean.False;
            this.FromDateEdit.Size = new System.Drawing.Size(152, 22);
            this.FromDateEdit.TabIndex = 5;
            this.FromDateEdit.DateTimeChanged += new System.EventHandler(this.FromDateEdit_DateTimeChanged);
            // 
            // FromLabelControl
            // 
            this.FromLabelControl.Location = new System.Drawing.Point(14, 28);
            this.FromLabelControl.Name = "FromLabelControl";
            this.FromLabelControl.Size = new System.Drawing.Size(35, 16);
            this.FromLabelControl.TabIndex = 0;
            this.FromLabelControl.Text = resources.GetString("FromLabelControl.Text");
            // 
            // ITICLayoutControlGroup
            // 
            this.ITICLayoutControlGroup.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.ITICLayoutControlGroup.GroupBordersVisible = false;
            this.ITICLayoutControlGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.RangeLayoutControlItem,
            this.ITICChartLayoutControlItem,
            this.TimeEventCounterLayoutControlItem,
            this.PhaseSelectionLayoutControlItem});
            this.ITICLayoutControlGroup.Location = new System.Drawing.Point(0, 0);
            this.ITICLayoutControlGroup.Name = "ITICLayoutControlGroup";
            this.ITICLayoutControlGroup.OptionsItemText.TextToControlDistance = 4;
            this.ITICLayoutControlGroup.Size = new System.Drawing.Size(1130, 576);
            this.ITICLayoutControlGroup.TextVisible = false;
            // 
            // RangeLayoutControlItem
            // 
            this.RangeLayoutControlItem.Control = this.ITICGroupControl;
            this.RangeLayoutControlItem.Location = new System.Drawing.Point(0, 0);
            this.RangeLayoutControlItem.MinSize = new System.Drawing.Size(7, 7);
            this.RangeLayoutControlItem.Name = "RangeLayoutControlItem";
            this.RangeLayoutControlItem.Size = new System.Drawing.Size(404, 57);
            this.RangeLayoutControlItem.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.RangeLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.RangeLayoutControlItem.TextVisible = false;
            // 
            // ITICChartLayoutControlItem
            // 
            this.ITICChartLayoutControlItem.Control = this.ITICChartGroupControl;
            this.ITICChartLayoutControlItem.Location = new System.Drawing.Point(0, 112);
            this.ITICChartLayoutControlItem.Name = "ITICChartLayoutControlItem";
            this.ITICChartLayoutControlItem.Size = new System.Drawing.Size(1104, 438);
            this.ITICChartLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.ITICChartLayoutControlItem.TextVisible = false;
            // 
            // TimeEventCounterLayoutControlItem
            // 
            this.TimeEventCounterLayoutControlItem.Control = this.TotalEventCounterGroupControl;
            this.TimeEventCounterLayoutControlItem.Location = new System.Drawing.Point(404, 0);
            this.TimeEventCounterLayoutControlItem.Name = "TimeEventCounterLayoutControlItem";
            this.TimeEventCounterLayoutControlItem.Size = new System.Drawing.Size(700, 57);
            this.TimeEventCounterLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.TimeEventCounterLayoutControlItem.TextVisible = false;
            // 
            // PhaseSelectionLayoutControlItem
            // 
            this.PhaseSelectionLayoutControlItem.Control = this.PhaseGroupControl;
            this.PhaseSelectionLayoutControlItem.Location = new System.Drawing.Point(0, 57);
            this.PhaseSelectionLayoutControlItem.Name = "PhaseSelectionLayoutControlItem";
            this.PhaseSelectionLayoutControlItem.Size = new System.Drawing.Size(1104, 55);
            this.PhaseSelectionLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.PhaseSelectionLayoutControlItem.TextVisible = false;
            // 
            // ITICCurveDisplayControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 18F);
            this.Controls.Add(this.ITICChartLayoutControl);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "ITICCurveDisplayControl";
            this.Size = new System.Drawing.Size(1132, 608);
            this.Load += new System.EventHandler(this.ITICCurveDisplayControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ITICChartLayoutControl)).EndInit();
            this.ITICChartLayoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.TotalEventCounterGroupControl)).EndInit();
            this.TotalEventCounterGroupControl.ResumeLayout(false);
            this.TotalEventCounterGroupControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ITICChartGroupControl)).EndInit();
            this.ITICChartGroupControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(xyDiagram)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lineSeriesView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lineSeriesView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesView3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesView4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesView5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesView6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesView7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PhaseGroupControl)).EndInit();
            this.PhaseGroupControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.checkEditCombination.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditL31.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditL23.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditL12.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditL3N.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditL2N.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditL1N.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ITICGroupControl)).EndInit();
            this.ITICGroupControl.ResumeLayout(false);
            this.ITICGroupControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ToDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ToDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.FromDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.FromDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ITICLayoutControlGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RangeLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ITICChartLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TimeEventCounterLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PhaseSelectionLayoutControlItem)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraBars.BarManager barManager;
        private DevExpress.XtraBars.Bar barRight;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarButtonItem barButtonItemLoadToPc;
        private DevExpress.XtraLayout.LayoutControl ITICChartLayoutControl;
        private DevExpress.XtraLayout.LayoutControlGroup ITICLayoutControlGroup;
        private DevExpress.XtraEditors.GroupControl ITICChartGroupControl;
        private DevExpress.XtraCharts.ChartControl chartControl;
        private DevExpress.XtraEditors.GroupControl PhaseGroupControl;
        private DevExpress.XtraEditors.GroupControl ITICGroupControl;
        private DevExpress.XtraEditors.LabelControl ToLabelControl;
        private DevExpress.XtraEditors.DateEdit FromDateEdit;
        private DevExpress.XtraEditors.LabelControl FromLabelControl;
        private DevExpress.XtraLayout.LayoutControlItem RangeLayoutControlItem;
        private DevExpress.XtraLayout.LayoutControlItem ITICChartLayoutControlItem;
        private DevExpress.XtraEditors.CheckEdit checkEditL3N;
        private DevExpress.XtraEditors.CheckEdit checkEditL2N;
        private DevExpress.XtraEditors.CheckEdit checkEditL1N;
        private DevExpress.XtraEditors.GroupControl TotalEventCounterGroupControl;
        private DevExpress.XtraLayout.LayoutControlItem PhaseSelectionLayoutControlItem;
        internal bool ChartRefreshing { get; private set; }
        private DevExpress.XtraLayout.LayoutControlItem TimeEventCounterLayoutControlItem;
        private DevExpress.XtraEditors.LabelControl InterruptionLabel;
        private DevExpress.XtraEditors.LabelControl SwellLabel;
        private DevExpress.XtraEditors.LabelControl SagLabel;
        internal bool ValidationPopup { get; private set; }
        private DevExpress.Utils.ToolTipController toolTipController;
        private DevExpress.XtraEditors.CheckEdit checkEditCombination;
        private DevExpress.XtraEditors.CheckEdit checkEditL31;
        private DevExpress.XtraEditors.CheckEdit checkEditL23;
        private DevExpress.XtraEditors.CheckEdit checkEditL12;
        private BarCheckItem barCheckItemApplyCalendarFilter;
        private DevExpress.XtraEditors.DateEdit ToDateEdit;
    }
}
