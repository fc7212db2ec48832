using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls.Cockpits.Communication;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Controls.Cockpits.TripCurve
{
    partial class TripCurveDisplayControl
    {
        private System.ComponentModel.IContainer components;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TripCurveDisplayControl));
            DevExpress.XtraCharts.CrosshairMousePosition crosshairMousePosition1 = new DevExpress.XtraCharts.CrosshairMousePosition();
            DevExpress.XtraCharts.XYDiagram xyDiagram1 = new DevExpress.XtraCharts.XYDiagram();
            DevExpress.XtraCharts.Series series1 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.SeriesPoint seriesPoint1 = new DevExpress.XtraCharts.SeriesPoint(700D, new object[] { 5000D });
            DevExpress.XtraCharts.SeriesPoint seriesPoint2 = new DevExpress.XtraCharts.SeriesPoint(700D, new object[] { 90D });
            DevExpress.XtraCharts.SeriesPoint seriesPoint3 = new DevExpress.XtraCharts.SeriesPoint(2500D, new object[] { 7D });
            DevExpress.XtraCharts.SeriesPoint seriesPoint4 = new DevExpress.XtraCharts.SeriesPoint(3000D, new object[] { 5D });
            DevExpress.XtraCharts.SeriesPoint seriesPoint5 = new DevExpress.XtraCharts.SeriesPoint(3000D, new object[] { 0.02D });
            DevExpress.XtraCharts.SeriesPoint seriesPoint6 = new DevExpress.XtraCharts.SeriesPoint(20000D, new object[] { 0.02D });
            DevExpress.XtraCharts.LineSeriesView lineSeriesView1 = new DevExpress.XtraCharts.LineSeriesView();
            DevExpress.XtraCharts.LineSeriesView lineSeriesView2 = new DevExpress.XtraCharts.LineSeriesView();
            this.bindingSourceSeries = new System.Windows.Forms.BindingSource(this.components);
            this.layoutControl = new DevExpress.XtraLayout.LayoutControl();
            this.radioGroupLCurveType = new DevExpress.XtraEditors.RadioGroup();
            this.barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.barRight = new DevExpress.XtraBars.Bar();
            this.barButtonItemReset = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemSync = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemLoadToDevice = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.barStaticItemStatus = new DevExpress.XtraBars.BarStaticItem();
            this.spinControlIiARC = new SiemensFloatSpinControl();
            this.radioGroupMMB300 = new DevExpress.XtraEditors.RadioGroup();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.lblPropertyDescription = new DevExpress.XtraEditors.LabelControl();
            this.lblPropertyTitle = new DevExpress.XtraEditors.LabelControl();
            this.radioGroupParameterSet = new DevExpress.XtraEditors.RadioGroup();
            this.comboBoxEdittc = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblTc = new DevExpress.XtraEditors.LabelControl();
            this.checkEditI4t = new DevExpress.XtraEditors.CheckEdit();
            this.lblIiARC = new DevExpress.XtraEditors.LabelControl();
            this.lblIi = new DevExpress.XtraEditors.LabelControl();
            this.lbltsd = new DevExpress.XtraEditors.LabelControl();
            this.lblIsd = new DevExpress.XtraEditors.LabelControl();
            this.lbltr = new DevExpress.XtraEditors.LabelControl();
            this.lblIr = new DevExpress.XtraEditors.LabelControl();
            this.labelControlIn = new DevExpress.XtraEditors.LabelControl();
            this.labelControlETU = new DevExpress.XtraEditors.LabelControl();
            this.labelControlOrderNumber = new DevExpress.XtraEditors.LabelControl();
            this.spinControltsd = new SiemensFloatSpinControl();
            this.spinControlIsd = new SiemensFloatSpinControl();
            this.spinControlIi = new SiemensFloatSpinControl();
            this.spinControlIr = new SiemensFloatSpinControl();
            this.spinControltr = new SiemensFloatSpinControl();
            this.labelControlStmin = new DevExpress.XtraEditors.LabelControl();
            this.labelControlLtmin = new DevExpress.XtraEditors.LabelControl();
            this.checkEditI2t = new DevExpress.XtraEditors.CheckEdit();
            this.chartControl = new DevExpress.XtraCharts.ChartControl();
            this.layoutControlGroup = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlGroupChart = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.splitterItem1 = new DevExpress.XtraLayout.SplitterItem();
            this.layoutControlGroupL = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItemLtmin = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemtr = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemIr = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemtr_Value = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemtc_Value = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemtc = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemI4t = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemLCurveType = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroupS = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItemI2t = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemStmin = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemIsd = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemtsd = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlGroupI = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItemIi = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemlbIi = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemMMB300 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemIiARC = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemlbIiARC = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItemMLFB = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemETU = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemIn = new DevExpress.XtraLayout.LayoutControlItem();
            this.simpleSeparator1 = new DevExpress.XtraLayout.SimpleSeparator();
            this.simpleSeparator2 = new DevExpress.XtraLayout.SimpleSeparator();
            this.layoutControlItemParameterSet = new DevExpress.XtraLayout.LayoutControlItem();
            this.simpleSeparator3 = new DevExpress.XtraLayout.SimpleSeparator();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceSeries)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).BeginInit();
            this.layoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroupLCurveType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinControlIiARC.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroupMMB300.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroupParameterSet.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdittc.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditI4t.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinControltsd.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinControlIsd.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinControlIi.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinControlIr.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinControltr.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditI2t.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xyDiagram1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lineSeriesView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lineSeriesView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupChart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupL)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemLtmin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemtr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemIr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemtr_Value)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemtc_Value)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemtc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemI4t)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemLCurveType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemI2t)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemStmin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemIsd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemtsd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupI)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemIi)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemlbIi)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemMMB300)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemIiARC)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemlbIiARC)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemMLFB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemETU)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemIn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemParameterSet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            this.SuspendLayout();
            // 
            // bindingSourceSeries
            // 
            this.bindingSourceSeries.DataSource = typeof(TripCurvePoint);
            // 
            // layoutControl
            // 
            this.layoutControl.AllowCustomization = false;
            this.layoutControl.Controls.Add(this.radioGroupLCurveType);
            this.layoutControl.Controls.Add(this.spinControlIiARC);
            this.layoutControl.Controls.Add(this.radioGroupMMB300);
            this.layoutControl.Controls.Add(this.panelControl1);
            this.layoutControl.Controls.Add(this.radioGroupParameterSet);
            this.layoutControl.Controls.Add(this.comboBoxEdittc);
            this.layoutControl.Controls.Add(this.lblTc);
            this.layoutControl.Controls.Add(this.checkEditI4t);
            this.layoutControl.Controls.Add(this.lblIiARC);
            this.layoutControl.Controls.Add(this.lblIi);
            this.layoutControl.Controls.Add(this.lbltsd);
            this.layoutControl.Controls.Add(this.lblIsd);
            this.layoutControl.Controls.Add(this.lbltr);
            this.layoutControl.Controls.Add(this.lblIr);
            this.layoutControl.Controls.Add(this.labelControlIn);
            this.layoutControl.Controls.Add(this.labelControlETU);
            this.layoutControl.Controls.Add(this.labelControlOrderNumber);
            this.layoutControl.Controls.Add(this.spinControltsd);
            this.layoutControl.Controls.Add(this.spinControlIsd);
            this.layoutControl.Controls.Add(this.spinControlIi);
            this.layoutControl.Controls.Add(this.spinControlIr);
            this.layoutControl.Controls.Add(this.spinControltr);
            this.layoutControl.Controls.Add(this.labelControlStmin);
            this.layoutControl.Controls.Add(this.labelControlLtmin);
            this.layoutControl.Controls.Add(this.checkEditI2t);
            this.layoutControl.Controls.Add(this.chartControl);
            resources.ApplyResources(this.layoutControl, "layoutControl");
            this.layoutControl.Name = "layoutControl";
            this.layoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(2651, 227, 393, 527);
            this.layoutControl.OptionsView.UseDefaultDragAndDropRendering = false;
            this.layoutControl.Root = this.layoutControlGroup;
            // 
            // radioGroupLCurveType
            // 
            resources.ApplyResources(this.radioGroupLCurveType, "radioGroupLCurveType");
            this.radioGroupLCurveType.MenuManager = this.barManager;
            this.radioGroupLCurveType.Name = "radioGroupLCurveType";
            this.radioGroupLCurveType.Properties.Columns = 2;
            this.radioGroupLCurveType.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("radioGroupLCurveType.Properties.Items"), resources.GetString("radioGroupLCurveType.Properties.Items1"), ((bool)(resources.GetObject("radioGroupLCurveType.Properties.Items2"))), resources.GetObject("radioGroupLCurveType.Properties.Items3")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("radioGroupLCurveType.Properties.Items4"), resources.GetString("radioGroupLCurveType.Properties.Items5"), ((bool)(resources.GetObject("radioGroupLCurveType.Properties.Items6"))), resources.GetObject("radioGroupLCurveType.Properties.Items7")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("radioGroupLCurveType.Properties.Items8"), resources.GetString("radioGroupLCurveType.Properties.Items9"), ((bool)(resources.GetObject("radioGroupLCurveType.Properties.Items10"))), resources.GetObject("radioGroupLCurveType.Properties.Items11")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("radioGroupLCurveType.Properties.Items12"), resources.GetString("radioGroupLCurveType.Properties.Items13"), ((bool)(resources.GetObject("radioGroupLCurveType.Properties.Items14"))), resources.GetObject("radioGroupLCurveType.Properties.Items15")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("radioGroupLCurveType.Properties.Items16"), resources.GetString("radioGroupLCurveType.Properties.Items17"), ((bool)(resources.GetObject("radioGroupLCurveType.Properties.Items18"))), resources.GetObject("radioGroupLCurveType.Properties.Items19"))});
            this.radioGroupLCurveType.StyleController = this.layoutControl;
            this.radioGroupLCurveType.EditValueChanged += new System.EventHandler(this.radioGroupLCurveType_EditValueChanged);
            // 
            // barManager
            // 
            this.barManager.AllowCustomization = false;
            this.barManager.AllowQuickCustomization = false;
            this.barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.barRight});
            this.barManager.DockControls.Add(this.barDockControlTop);
            this.barManager.DockControls.Add(this.barDockControlBottom);
            this.barManager.DockControls.Add(this.barDockControlLeft);
            this.barManager.DockControls.Add(this.barDockControlRight);
            this.barManager.Form = this;
            this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barButtonItemReset,
            this.barButtonItemLoadToDevice,
            this.barButtonItemSync,
            this.barStaticItemStatus});
            this.barManager.MaxItemId = 53;
            this.barManager.ShowShortcutInScreenTips = false;
            this.barManager.UseAltKeyForMenu = false;
            this.barManager.UseF10KeyForMenu = false;
            // 
            // barRight
            // 
            this.barRight.BarName = "Tools";
            this.barRight.DockCol = 0;
            this.barRight.DockRow = 0;
            this.barRight.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.barRight.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemReset),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemSync),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemLoadToDevice)});
            this.barRight.OptionsBar.AllowQuickCustomization = false;
            this.barRight.OptionsBar.DisableCustomization = true;
            this.barRight.OptionsBar.DrawBorder = false;
            this.barRight.OptionsBar.DrawDragBorder = false;
            this.barRight.OptionsBar.UseWholeRow = true;
            resources.ApplyResources(this.barRight, "barRight");
            // 
            // barButtonItemReset
            // 
            resources.ApplyResources(this.barButtonItemReset, "barButtonItemReset");
            this.barButtonItemReset.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.barButtonItemReset.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItemReset.Glyph")));
            this.barButtonItemReset.Id = 28;
            this.barButtonItemReset.Name = "barButtonItemReset";
            this.barButtonItemReset.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemReset_ItemClick);
            // 
            // barButtonItemSync
            // 
            resources.ApplyResources(this.barButtonItemSync, "barButtonItemSync");
            this.barButtonItemSync.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.barButtonItemSync.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItemSync.Glyph")));
            this.barButtonItemSync.Id = 51;
            this.barButtonItemSync.Name = "barButtonItemSync";
            this.barButtonItemSync.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemSync_ItemClick);
            // 
            // barButtonItemLoadToDevice
            // 
            resources.ApplyResources(this.barButtonItemLoadToDevice, "barButtonItemLoadToDevice");
            this.barButtonItemLoadToDevice.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.barButtonItemLoadToDevice.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItemLoadToDevice.Glyph")));
            this.barButtonItemLoadToDevice.Id = 48;
            this.barButtonItemLoadToDevice.Name = "barButtonItemLoadToDevice";
            this.barButtonItemLoadToDevice.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemLoadToDevice_ItemClick);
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
            // barStaticItemStatus
            // 
            this.barStaticItemStatus.Border = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.barStaticItemStatus.Id = 52;
            this.barStaticItemStatus.Name = "barStaticItemStatus";
            this.barStaticItemStatus.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // spinControlIiARC
            // 
            resources.ApplyResources(this.spinControlIiARC, "spinControlIiARC");
            this.spinControlIiARC.EditValueReal = 0D;
            this.spinControlIiARC.IsValid = true;
            this.spinControlIiARC.Items = null;
            this.spinControlIiARC.Maximum = 100;
            this.spinControlIiARC.MenuManager = this.barManager;
            this.spinControlIiARC.Minimum = 0;
            this.spinControlIiARC.Name = "spinControlIiARC";
            this.spinControlIiARC.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("spinControlIiARC.Properties.Buttons"))))});
            this.spinControlIiARC.Step = 1D;
            this.spinControlIiARC.StyleController = this.layoutControl;
            this.spinControlIiARC.Tag = "IiARC";
            this.spinControlIiARC.Unit = null;
            this.spinControlIiARC.EditValueChanged += new System.EventHandler(this.spinControlIiARC_EditValueChanged);
            this.spinControlIiARC.Enter += new System.EventHandler(this.spinControl_Enter);
            this.spinControlIiARC.Leave += new System.EventHandler(this.spinControl_Leave);
            this.spinControlIiARC.Validated += new System.EventHandler(this.spinControlIiARC_Validated);
            // 
            // radioGroupMMB300
            // 
            resources.ApplyResources(this.radioGroupMMB300, "radioGroupMMB300");
            this.radioGroupMMB300.MenuManager = this.barManager;
            this.radioGroupMMB300.Name = "radioGroupMMB300";
            this.radioGroupMMB300.Properties.Columns = 2;
            this.radioGroupMMB300.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetString("radioGroupMMB300.Properties.Items"), resources.GetString("radioGroupMMB300.Properties.Items1")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetString("radioGroupMMB300.Properties.Items2"), resources.GetString("radioGroupMMB300.Properties.Items3"))});
            this.radioGroupMMB300.StyleController = this.layoutControl;
            this.radioGroupMMB300.EditValueChanged += new System.EventHandler(this.radioGroupMMB300_EditValueChanged);
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.lblPropertyDescription);
            this.panelControl1.Controls.Add(this.lblPropertyTitle);
            resources.ApplyResources(this.panelControl1, "panelControl1");
            this.panelControl1.Name = "panelControl1";
            // 
            // lblPropertyDescription
            // 
            resources.ApplyResources(this.lblPropertyDescription, "lblPropertyDescription");
            this.lblPropertyDescription.Name = "lblPropertyDescription";
            // 
            // lblPropertyTitle
            // 
            this.lblPropertyTitle.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lblPropertyTitle.Appearance.Font")));
            resources.ApplyResources(this.lblPropertyTitle, "lblPropertyTitle");
            this.lblPropertyTitle.Name = "lblPropertyTitle";
            // 
            // radioGroupParameterSet
            // 
            resources.ApplyResources(this.radioGroupParameterSet, "radioGroupParameterSet");
            this.radioGroupParameterSet.MenuManager = this.barManager;
            this.radioGroupParameterSet.Name = "radioGroupParameterSet";
            this.radioGroupParameterSet.Properties.Columns = 2;
            this.radioGroupParameterSet.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetString("radioGroupParameterSet.Properties.Items"), resources.GetString("radioGroupParameterSet.Properties.Items1")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetString("radioGroupParameterSet.Properties.Items2"), resources.GetString("radioGroupParameterSet.Properties.Items3"))});
            this.radioGroupParameterSet.StyleController = this.layoutControl;
            this.radioGroupParameterSet.EditValueChanged += new System.EventHandler(this.radioGroupParameterSet_EditValueChanged);
            // 
            // comboBoxEdittc
            // 
            resources.ApplyResources(this.comboBoxEdittc, "comboBoxEdittc");
            this.comboBoxEdittc.MenuManager = this.barManager;
            this.comboBoxEdittc.Name = "comboBoxEdittc";
            this.comboBoxEdittc.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBoxEdittc.Properties.Buttons"))))});
            this.comboBoxEdittc.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.comboBoxEdittc.StyleController = this.layoutControl;
            this.comboBoxEdittc.Tag = "Tc";
            this.comboBoxEdittc.SelectedIndexChanged += new System.EventHandler(this.comboBoxEdittc_SelectedIndexChanged);
            this.comboBoxEdittc.Enter += new System.EventHandler(this.comboBoxEdittc_Enter);
            this.comboBoxEdittc.Leave += new System.EventHandler(this.spinControl_Leave);
            // 
            // lblTc
            // 
            resources.ApplyResources(this.lblTc, "lblTc");
            this.lblTc.Name = "lblTc";
            this.lblTc.StyleController = this.layoutControl;
            // 
            // checkEditI4t
            // 
            resources.ApplyResources(this.checkEditI4t, "checkEditI4t");
            this.checkEditI4t.MenuManager = this.barManager;
            this.checkEditI4t.Name = "checkEditI4t";
            this.checkEditI4t.Properties.Caption = resources.GetString("checkEditI4t.Properties.Caption");
            this.checkEditI4t.StyleController = this.layoutControl;
            this.checkEditI4t.CheckedChanged += new System.EventHandler(this.checkEditI4t_CheckedChanged);
            // 
            // lblIiARC
            // 
            resources.ApplyResources(this.lblIiARC, "lblIiARC");
            this.lblIiARC.Name = "lblIiARC";
            this.lblIiARC.StyleController = this.layoutControl;
            // 
            // lblIi
            // 
            resources.ApplyResources(this.lblIi, "lblIi");
            this.lblIi.Name = "lblIi";
            this.lblIi.StyleController = this.layoutControl;
            // 
            // lbltsd
            // 
            resources.ApplyResources(this.lbltsd, "lbltsd");
            this.lbltsd.Name = "lbltsd";
            this.lbltsd.StyleController = this.layoutControl;
            // 
            // lblIsd
            // 
            resources.ApplyResources(this.lblIsd, "lblIsd");
            this.lblIsd.Name = "lblIsd";
            this.lblIsd.StyleController = this.layoutControl;
            // 
            // lbltr
            // 
            resources.ApplyResources(this.lbltr, "lbltr");
            this.lbltr.Name = "lbltr";
            this.lbltr.StyleController = this.layoutControl;
            // 
            // lblIr
            // 
            resources.ApplyResources(this.lblIr, "lblIr");
            this.lblIr.Name = "lblIr";
            this.lblIr.StyleController = this.layoutControl;
            // 
            // labelControlIn
            // 
            resources.ApplyResources(this.labelControlIn, "labelControlIn");
            this.labelControlIn.Name = "labelControlIn";
            this.labelControlIn.StyleController = this.layoutControl;
            // 
            // labelControlETU
            // 
            resources.ApplyResources(this.labelControlETU, "labelControlETU");
            this.labelControlETU.Name = "labelControlETU";
            this.labelControlETU.StyleController = this.layoutControl;
            // 
            // labelControlOrderNumber
            // 
            resources.ApplyResources(this.labelControlOrderNumber, "labelControlOrderNumber");
            this.labelControlOrderNumber.Name = "labelControlOrderNumber";
            this.labelControlOrderNumber.StyleController = this.layoutControl;
            // 
            // spinControltsd
            // 
            resources.ApplyResources(this.spinControltsd, "spinControltsd");
            this.spinControltsd.EditValueReal = 0D;
            this.spinControltsd.IsValid = true;
            this.spinControltsd.Items = null;
            this.spinControltsd.Maximum = 100D;
            this.spinControltsd.MenuManager = this.barManager;
            this.spinControltsd.Minimum = 0D;
            this.spinControltsd.Name = "spinControltsd";
            this.spinControltsd.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("spinControltsd.Properties.Buttons"))))});
            this.spinControltsd.Step = 1D;
            this.spinControltsd.StyleController = this.layoutControl;
            this.spinControltsd.Tag = "tsd";
            this.spinControltsd.Unit = null;
            this.spinControltsd.EditValueChanged += new System.EventHandler(this.spinControltsd_EditValueChanged);
            this.spinControltsd.Enter += new System.EventHandler(this.spinControl_Enter);
            this.spinControltsd.Leave += new System.EventHandler(this.spinControl_Leave);
            this.spinControltsd.Validated += new System.EventHandler(this.spinControltsd_Validated);
            // 
            // spinControlIsd
            // 
            resources.ApplyResources(this.spinControlIsd, "spinControlIsd");
            this.spinControlIsd.EditValueReal = 0D;
            this.spinControlIsd.IsValid = true;
            this.spinControlIsd.Items = null;
            this.spinControlIsd.Maximum = 100D;
            this.spinControlIsd.MenuManager = this.barManager;
            this.spinControlIsd.Minimum = 0D;
            this.spinControlIsd.Name = "spinControlIsd";
            this.spinControlIsd.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("spinControlIsd.Properties.Buttons"))))});
            this.spinControlIsd.Step = 1D;
            this.spinControlIsd.StyleController = this.layoutControl;
            this.spinControlIsd.Tag = "Isd";
            this.spinControlIsd.Unit = null;
            this.spinControlIsd.EditValueChanged += new System.EventHandler(this.spinControlIsd_EditValueChanged);
            this.spinControlIsd.Enter += new System.EventHandler(this.spinControl_Enter);
            this.spinControlIsd.Leave += new System.EventHandler(this.spinControl_Leave);
            this.spinControlIsd.Validated += new System.EventHandler(this.spinControlIsd_Validated);
            // 
            // spinControlIi
            // 
            resources.ApplyResources(this.spinControlIi, "spinControlIi");
            this.spinControlIi.EditValueReal = 0D;
            this.spinControlIi.IsValid = true;
            this.spinControlIi.Items = null;
            this.spinControlIi.Maximum = 100D;
            this.spinControlIi.MenuManager = this.barManager;
            this.spinControlIi.Minimum = 0D;
            this.spinControlIi.Name = "spinControlIi";
            this.spinControlIi.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("spinControlIi.Properties.Buttons"))))});
            this.spinControlIi.Step = 1D;
            this.spinControlIi.StyleController = this.layoutControl;
            this.spinControlIi.Tag = "Ii";
            this.spinControlIi.Unit = null;
            this.spinControlIi.EditValueChanged += new System.EventHandler(this.spinControlIi_EditValueChanged);
            this.spinControlIi.Enter += new System.EventHandler(this.spinControl_Enter);
            this.spinControlIi.Leave += new System.EventHandler(this.spinControl_Leave);
            this.spinControlIi.Validated += new System.EventHandler(this.spinControlIi_Validated);
            // 
            // spinControlIr
            // 
            resources.ApplyResources(this.spinControlIr, "spinControlIr");
            this.spinControlIr.EditValueReal = 0D;
            this.spinControlIr.IsValid = true;
            this.spinControlIr.Items = null;
            this.spinControlIr.Maximum = 100D;
            this.spinControlIr.MenuManager = this.barManager;
            this.spinControlIr.Minimum = 0D;
            this.spinControlIr.Name = "spinControlIr";
            this.spinControlIr.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("spinControlIr.Properties.Buttons"))))});
            this.spinControlIr.Step = 1D;
            this.spinControlIr.StyleController = this.layoutControl;
            this.spinControlIr.Tag = "Ir";
            this.spinControlIr.Unit = null;
            this.spinControlIr.EditValueChanged += new System.EventHandler(this.spinControlIr_EditValueChanged);
            this.spinControlIr.Enter += new System.EventHandler(this.spinControl_Enter);
            this.spinControlIr.Leave += new System.EventHandler(this.spinControl_Leave);
            this.spinControlIr.Validated += new System.EventHandler(this.spinControlIr_Validated);
            // 
            // spinControltr
            // 
            resources.ApplyResources(this.spinControltr, "spinControltr");
            this.spinControltr.EditValueReal = 0D;
            this.spinControltr.IsValid = true;
            this.spinControltr.Items = null;
            this.spinControltr.Maximum = 100D;
            this.spinControltr.MenuManager = this.barManager;
            this.spinControltr.Minimum = 0D;
            this.spinControltr.Name = "spinControltr";
            this.spinControltr.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("spinControltr.Properties.Buttons"))))});
            this.spinControltr.Step = 1D;
            this.spinControltr.StyleController = this.layoutControl;
            this.spinControltr.Tag = "tr";
            this.spinControltr.Unit = null;
            this.spinControltr.EditValueChanged += new System.EventHandler(this.spinControltr_EditValueChanged);
            this.spinControltr.Enter += new System.EventHandler(this.spinControl_Enter);
            this.spinControltr.Leave += new System.EventHandler(this.spinControl_Leave);
            this.spinControltr.Validated += new System.EventHandler(this.spinControltr_Validated);
            // 
            // labelControlStmin
            // 
            this.labelControlStmin.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelControlStmin.Appearance.Font")));
            resources.ApplyResources(this.labelControlStmin, "labelControlStmin");
            this.labelControlStmin.Name = "labelControlStmin";
            this.labelControlStmin.StyleController = this.layoutControl;
            // 
            // labelControlLtmin
            // 
            this.labelControlLtmin.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelControlLtmin.Appearance.Font")));
            resources.ApplyResources(this.labelControlLtmin, "labelControlLtmin");
            this.labelControlLtmin.Name = "labelControlLtmin";
            this.labelControlLtmin.StyleController = this.layoutControl;
            // 
            // checkEditI2t
            // 
            resources.ApplyResources(this.checkEditI2t, "checkEditI2t");
            this.checkEditI2t.MenuManager = this.barManager;
            this.checkEditI2t.Name = "checkEditI2t";
            this.checkEditI2t.Properties.Caption = resources.GetString("checkEditI2t.Properties.Caption");
            this.checkEditI2t.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("checkEditI2t.Properties.GlyphAlignment")));
            this.checkEditI2t.StyleController = this.layoutControl;
            this.checkEditI2t.CheckedChanged += new System.EventHandler(this.checkEditI2t_CheckedChanged);
            // 
            // chartControl
            // 
            this.chartControl.BorderOptions.Visibility = DevExpress.Utils.DefaultBoolean.False;
            this.chartControl.CrosshairOptions.ArgumentLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(113)))), ((int)(((byte)(113)))));
            this.chartControl.CrosshairOptions.ArgumentLineStyle.DashStyle = DevExpress.XtraCharts.DashStyle.Dash;
            crosshairMousePosition1.OffsetX = 8;
            crosshairMousePosition1.OffsetY = 8;
            this.chartControl.CrosshairOptions.CommonLabelPosition = crosshairMousePosition1;
            this.chartControl.CrosshairOptions.HighlightPoints = false;
            this.chartControl.CrosshairOptions.ValueLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(113)))), ((int)(((byte)(113)))));
            xyDiagram1.AxisX.GridLines.Color = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            xyDiagram1.AxisX.GridLines.MinorColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            xyDiagram1.AxisX.GridLines.MinorVisible = true;
            xyDiagram1.AxisX.GridLines.Visible = true;
            xyDiagram1.AxisX.Label.ResolveOverlappingOptions.AllowRotate = ((bool)(resources.GetObject("resource.AllowRotate")));
            xyDiagram1.AxisX.Label.TextPattern = "{A:F0}";
            xyDiagram1.AxisX.Logarithmic = true;
            xyDiagram1.AxisX.MinorCount = 8;
            xyDiagram1.AxisX.Title.Antialiasing = false;
            xyDiagram1.AxisX.Title.Font = ((System.Drawing.Font)(resources.GetObject("resource.Font")));
            xyDiagram1.AxisX.Title.Text = resources.GetString("resource.Text");
            xyDiagram1.AxisX.Title.Visibility = DevExpress.Utils.DefaultBoolean.True;
            xyDiagram1.AxisX.VisibleInPanesSerializable = "-1";
            xyDiagram1.AxisY.GridLines.Color = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            xyDiagram1.AxisY.GridLines.MinorColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            xyDiagram1.AxisY.GridLines.MinorVisible = true;
            xyDiagram1.AxisY.Logarithmic = true;
            xyDiagram1.AxisY.MinorCount = 8;
            xyDiagram1.AxisY.Title.Antialiasing = false;
            xyDiagram1.AxisY.Title.Font = ((System.Drawing.Font)(resources.GetObject("resource.Font1")));
            xyDiagram1.AxisY.Title.Text = resources.GetString("resource.Text1");
            xyDiagram1.AxisY.Title.Visibility = DevExpress.Utils.DefaultBoolean.True;
            xyDiagram1.AxisY.VisibleInPanesSerializable = "-1";
            xyDiagram1.DefaultPane.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            xyDiagram1.DefaultPane.EnableAxisYScrolling = DevExpress.Utils.DefaultBoolean.True;
            xyDiagram1.DefaultPane.EnableAxisYZooming = DevExpress.Utils.DefaultBoolean.True;
            xyDiagram1.DefaultPane.FillStyle.FillMode = DevExpress.XtraCharts.FillMode.Solid;
            xyDiagram1.EnableAxisYScrolling = true;
            xyDiagram1.EnableAxisYZooming = true;
            this.chartControl.Diagram = xyDiagram1;
            this.chartControl.Legend.AlignmentHorizontal = ((DevExpress.XtraCharts.LegendAlignmentHorizontal)(resources.GetObject("chartControl.Legend.AlignmentHorizontal")));
            this.chartControl.Legend.MarkerSize = new System.Drawing.Size(24, 17);
            resources.ApplyResources(this.chartControl, "chartControl");
            this.chartControl.Name = "chartControl";
            series1.ArgumentDataMember = "Current";
            series1.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.Numerical;
            series1.LabelsVisibility = DevExpress.Utils.DefaultBoolean.False;
            resources.ApplyResources(series1, "series1");
            series1.Points.AddRange(new DevExpress.XtraCharts.SeriesPoint[] {
            seriesPoint1,
            seriesPoint2,
            seriesPoint3,
            seriesPoint4,
            seriesPoint5,
            seriesPoint6});
            series1.ValueDataMembersSerializable = "TimeInSeconds";
            series1.View = lineSeriesView1;
            this.chartControl.SeriesSerializable = new DevExpress.XtraCharts.Series[] {
            series1};
            this.chartControl.SeriesTemplate.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.Numerical;
            lineSeriesView2.LineStyle.Thickness = 1;
            this.chartControl.SeriesTemplate.View = lineSeriesView2;
            this.chartControl.CustomDrawCrosshair += new DevExpress.XtraCharts.CustomDrawCrosshairEventHandler(this.chartControl_CustomDrawCrosshair);
            this.chartControl.MouseMove += new System.Windows.Forms.MouseEventHandler(this.chartControl_MouseMove);
            // 
            // layoutControlGroup
            // 
            resources.ApplyResources(this.layoutControlGroup, "layoutControlGroup");
            this.layoutControlGroup.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup.GroupBordersVisible = false;
            this.layoutControlGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlGroupChart,
            this.splitterItem1,
            this.layoutControlGroupL,
            this.layoutControlGroupS,
            this.emptySpaceItem1,
            this.layoutControlGroupI,
            this.layoutControlGroup1,
            this.layoutControlItem3});
            this.layoutControlGroup.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup.Name = "Root";
            this.layoutControlGroup.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup.Size = new System.Drawing.Size(810, 751);
            this.layoutControlGroup.TextVisible = false;
            // 
            // layoutControlGroupChart
            // 
            resources.ApplyResources(this.layoutControlGroupChart, "layoutControlGroupChart");
            this.layoutControlGroupChart.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1});
            this.layoutControlGroupChart.Location = new System.Drawing.Point(252, 0);
            this.layoutControlGroupChart.Name = "layoutControlGroupChart";
            this.layoutControlGroupChart.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroupChart.Size = new System.Drawing.Size(558, 751);
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.chartControl;
            resources.ApplyResources(this.layoutControlItem1, "layoutControlItem1");
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.MinSize = new System.Drawing.Size(104, 24);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(552, 727);
            this.layoutControlItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // splitterItem1
            // 
            this.splitterItem1.AllowHotTrack = true;
            resources.ApplyResources(this.splitterItem1, "splitterItem1");
            this.splitterItem1.ImageToTextDistance = 1;
            this.splitterItem1.Location = new System.Drawing.Point(247, 0);
            this.splitterItem1.Name = "splitterItem1";
            this.splitterItem1.Size = new System.Drawing.Size(5, 707);
            // 
            // layoutControlGroupL
            // 
            this.layoutControlGroupL.CaptionImageIndex = 0;
            resources.ApplyResources(this.layoutControlGroupL, "layoutControlGroupL");
            this.layoutControlGroupL.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItemLtmin,
            this.layoutControlItemtr,
            this.layoutControlItemIr,
            this.layoutControlItem2,
            this.layoutControlItemtr_Value,
            this.layoutControlItemtc_Value,
            this.layoutControlItemtc,
            this.layoutControlItemI4t,
            this.layoutControlItemLCurveType});
            this.layoutControlGroupL.Location = new System.Drawing.Point(0, 200);
            this.layoutControlGroupL.Name = "layoutControlGroupL";
            this.layoutControlGroupL.Size = new System.Drawing.Size(247, 229);
            // 
            // layoutControlItemLtmin
            // 
            this.layoutControlItemLtmin.Control = this.labelControlLtmin;
            resources.ApplyResources(this.layoutControlItemLtmin, "layoutControlItemLtmin");
            this.layoutControlItemLtmin.Location = new System.Drawing.Point(0, 170);
            this.layoutControlItemLtmin.MaxSize = new System.Drawing.Size(0, 17);
            this.layoutControlItemLtmin.MinSize = new System.Drawing.Size(71, 17);
            this.layoutControlItemLtmin.Name = "layoutControlItemLtmin";
            this.layoutControlItemLtmin.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 5, 2, 2);
            this.layoutControlItemLtmin.Size = new System.Drawing.Size(223, 17);
            this.layoutControlItemLtmin.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItemLtmin.TextSize = new System.Drawing.Size(29, 13);
            // 
            // layoutControlItemtr
            // 
            this.layoutControlItemtr.Control = this.spinControltr;
            resources.ApplyResources(this.layoutControlItemtr, "layoutControlItemtr");
            this.layoutControlItemtr.Location = new System.Drawing.Point(0, 24);
            this.layoutControlItemtr.MaxSize = new System.Drawing.Size(0, 24);
            this.layoutControlItemtr.MinSize = new System.Drawing.Size(83, 24);
            this.layoutControlItemtr.Name = "layoutControlItemtr";
            this.layoutControlItemtr.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 5, 2, 2);
            this.layoutControlItemtr.Size = new System.Drawing.Size(176, 24);
            this.layoutControlItemtr.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItemtr.TextSize = new System.Drawing.Size(29, 13);
            // 
            // layoutControlItemIr
            // 
            this.layoutControlItemIr.Control = this.spinControlIr;
            resources.ApplyResources(this.layoutControlItemIr, "layoutControlItemIr");
            this.layoutControlItemIr.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItemIr.MaxSize = new System.Drawing.Size(0, 24);
            this.layoutControlItemIr.MinSize = new System.Drawing.Size(83, 24);
            this.layoutControlItemIr.Name = "layoutControlItemIr";
            this.layoutControlItemIr.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 5, 2, 2);
            this.layoutControlItemIr.Size = new System.Drawing.Size(176, 24);
            this.layoutControlItemIr.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItemIr.TextSize = new System.Drawing.Size(29, 13);
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.lblIr;
            this.layoutControlItem2.ControlAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            resources.ApplyResources(this.layoutControlItem2, "layoutControlItem2");
            this.layoutControlItem2.Location = new System.Drawing.Point(176, 0);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(47, 24);
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItemtr_Value
            // 
            this.layoutControlItemtr_Value.Control = this.lbltr;
            this.layoutControlItemtr_Value.ControlAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            resources.ApplyResources(this.layoutControlItemtr_Value, "layoutControlItemtr_Value");
            this.layoutControlItemtr_Value.Location = new System.Drawing.Point(176, 24);
            this.layoutControlItemtr_Value.Name = "layoutControlItemtr_Value";
            this.layoutControlItemtr_Value.Size = new System.Drawing.Size(47, 24);
            this.layoutControlItemtr_Value.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemtr_Value.TextVisible = false;
            // 
            // layoutControlItemtc_Value
            // 
            this.layoutControlItemtc_Value.Control = this.lblTc;
            this.layoutControlItemtc_Value.ControlAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            resources.ApplyResources(this.layoutControlItemtc_Value, "layoutControlItemtc_Value");
            this.layoutControlItemtc_Value.Location = new System.Drawing.Point(176, 48);
            this.layoutControlItemtc_Value.Name = "layoutControlItemtc_Value";
            this.layoutControlItemtc_Value.Size = new System.Drawing.Size(47, 24);
            this.layoutControlItemtc_Value.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemtc_Value.TextVisible = false;
            // 
            // layoutControlItemtc
            // 
            this.layoutControlItemtc.Control = this.comboBoxEdittc;
            resources.ApplyResources(this.layoutControlItemtc, "layoutControlItemtc");
            this.layoutControlItemtc.Location = new System.Drawing.Point(0, 48);
            this.layoutControlItemtc.MaxSize = new System.Drawing.Size(0, 24);
            this.layoutControlItemtc.MinSize = new System.Drawing.Size(83, 24);
            this.layoutControlItemtc.Name = "layoutControlItemtc";
            this.layoutControlItemtc.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 5, 2, 2);
            this.layoutControlItemtc.Size = new System.Drawing.Size(176, 24);
            this.layoutControlItemtc.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItemtc.TextSize = new System.Drawing.Size(29, 13);
            // 
            // layoutControlItemI4t
            // 
            this.layoutControlItemI4t.Control = this.checkEditI4t;
            resources.ApplyResources(this.layoutControlItemI4t, "layoutControlItemI4t");
            this.layoutControlItemI4t.Location = new System.Drawing.Point(0, 72);
            this.layoutControlItemI4t.Name = "layoutControlItemI4t";
            this.layoutControlItemI4t.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 5, 2, 2);
            this.layoutControlItemI4t.Size = new System.Drawing.Size(223, 23);
            this.layoutControlItemI4t.TextSize = new System.Drawing.Size(29, 13);
            // 
            // layoutControlItemLCurveType
            // 
            this.layoutControlItemLCurveType.Control = this.radioGroupLCurveType;
            this.layoutControlItemLCurveType.Location = new System.Drawing.Point(0, 95);
            this.layoutControlItemLCurveType.MaxSize = new System.Drawing.Size(0, 90);
            this.layoutControlItemLCurveType.MinSize = new System.Drawing.Size(54, 75);
            this.layoutControlItemLCurveType.Name = "layoutControlItemLCurveType";
            this.layoutControlItemLCurveType.Size = new System.Drawing.Size(223, 75);
            this.layoutControlItemLCurveType.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            resources.ApplyResources(this.layoutControlItemLCurveType, "layoutControlItemLCurveType");
            this.layoutControlItemLCurveType.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItemLCurveType.TextSize = new System.Drawing.Size(29, 13);
            // 
            // layoutControlGroupS
            // 
            this.layoutControlGroupS.CaptionImageIndex = 0;
            resources.ApplyResources(this.layoutControlGroupS, "layoutControlGroupS");
            this.layoutControlGroupS.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItemI2t,
            this.layoutControlItemStmin,
            this.layoutControlItemIsd,
            this.layoutControlItemtsd,
            this.layoutControlItem4,
            this.layoutControlItem5});
            this.layoutControlGroupS.Location = new System.Drawing.Point(0, 429);
            this.layoutControlGroupS.Name = "layoutControlGroupS";
            this.layoutControlGroupS.Size = new System.Drawing.Size(247, 131);
            // 
            // layoutControlItemI2t
            // 
            this.layoutControlItemI2t.Control = this.checkEditI2t;
            resources.ApplyResources(this.layoutControlItemI2t, "layoutControlItemI2t");
            this.layoutControlItemI2t.Location = new System.Drawing.Point(0, 48);
            this.layoutControlItemI2t.MaxSize = new System.Drawing.Size(0, 24);
            this.layoutControlItemI2t.MinSize = new System.Drawing.Size(52, 24);
            this.layoutControlItemI2t.Name = "layoutControlItemI2t";
            this.layoutControlItemI2t.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 5, 2, 2);
            this.layoutControlItemI2t.Size = new System.Drawing.Size(223, 24);
            this.layoutControlItemI2t.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItemI2t.TextSize = new System.Drawing.Size(29, 13);
            // 
            // layoutControlItemStmin
            // 
            this.layoutControlItemStmin.Control = this.labelControlStmin;
            resources.ApplyResources(this.layoutControlItemStmin, "layoutControlItemStmin");
            this.layoutControlItemStmin.Location = new System.Drawing.Point(0, 72);
            this.layoutControlItemStmin.MaxSize = new System.Drawing.Size(0, 17);
            this.layoutControlItemStmin.MinSize = new System.Drawing.Size(71, 17);
            this.layoutControlItemStmin.Name = "layoutControlItemStmin";
            this.layoutControlItemStmin.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 5, 2, 2);
            this.layoutControlItemStmin.Size = new System.Drawing.Size(223, 17);
            this.layoutControlItemStmin.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItemStmin.TextSize = new System.Drawing.Size(29, 13);
            // 
            // layoutControlItemIsd
            // 
            this.layoutControlItemIsd.Control = this.spinControlIsd;
            resources.ApplyResources(this.layoutControlItemIsd, "layoutControlItemIsd");
            this.layoutControlItemIsd.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItemIsd.MaxSize = new System.Drawing.Size(0, 24);
            this.layoutControlItemIsd.MinSize = new System.Drawing.Size(83, 24);
            this.layoutControlItemIsd.Name = "layoutControlItemIsd";
            this.layoutControlItemIsd.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 5, 2, 2);
            this.layoutControlItemIsd.Size = new System.Drawing.Size(176, 24);
            this.layoutControlItemIsd.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItemIsd.TextSize = new System.Drawing.Size(29, 13);
            // 
            // layoutControlItemtsd
            // 
            this.layoutControlItemtsd.Control = this.spinControltsd;
            resources.ApplyResources(this.layoutControlItemtsd, "layoutControlItemtsd");
            this.layoutControlItemtsd.Location = new System.Drawing.Point(0, 24);
            this.layoutControlItemtsd.MaxSize = new System.Drawing.Size(0, 24);
            this.layoutControlItemtsd.MinSize = new System.Drawing.Size(83, 24);
            this.layoutControlItemtsd.Name = "layoutControlItemtsd";
            this.layoutControlItemtsd.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 5, 2, 2);
            this.layoutControlItemtsd.Size = new System.Drawing.Size(176, 24);
            this.layoutControlItemtsd.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItemtsd.TextSize = new System.Drawing.Size(29, 13);
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.lblIsd;
            this.layoutControlItem4.ControlAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            resources.ApplyResources(this.layoutControlItem4, "layoutControlItem4");
            this.layoutControlItem4.Location = new System.Drawing.Point(176, 0);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new System.Drawing.Size(47, 24);
            this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem4.TextVisible = false;
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.lbltsd;
            this.layoutControlItem5.ControlAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            resources.ApplyResources(this.layoutControlItem5, "layoutControlItem5");
            this.layoutControlItem5.Location = new System.Drawing.Point(176, 24);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Size = new System.Drawing.Size(47, 24);
            this.layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem5.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            resources.ApplyResources(this.emptySpaceItem1, "emptySpaceItem1");
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 697);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(247, 10);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            this.emptySpaceItem1.TrimClientAreaToControl = false;
            // 
            // layoutControlGroupI
            // 
            resources.ApplyResources(this.layoutControlGroupI, "layoutControlGroupI");
            this.layoutControlGroupI.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItemIi,
            this.layoutControlItemlbIi,
            this.layoutControlItemMMB300,
            this.layoutControlItemIiARC,
            this.layoutControlItemlbIiARC});
            this.layoutControlGroupI.Location = new System.Drawing.Point(0, 560);
            this.layoutControlGroupI.Name = "layoutControlGroupI";
            this.layoutControlGroupI.Size = new System.Drawing.Size(247, 137);
            // 
            // layoutControlItemIi
            // 
            this.layoutControlItemIi.Control = this.spinControlIi;
            resources.ApplyResources(this.layoutControlItemIi, "layoutControlItemIi");
            this.layoutControlItemIi.Location = new System.Drawing.Point(0, 47);
            this.layoutControlItemIi.MaxSize = new System.Drawing.Size(0, 24);
            this.layoutControlItemIi.MinSize = new System.Drawing.Size(83, 24);
            this.layoutControlItemIi.Name = "layoutControlItemIi";
            this.layoutControlItemIi.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 5, 2, 2);
            this.layoutControlItemIi.Size = new System.Drawing.Size(176, 24);
            this.layoutControlItemIi.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItemIi.TextSize = new System.Drawing.Size(29, 13);
            // 
            // layoutControlItemlbIi
            // 
            this.layoutControlItemlbIi.Control = this.lblIi;
            resources.ApplyResources(this.layoutControlItemlbIi, "layoutControlItemlbIi");
            this.layoutControlItemlbIi.Location = new System.Drawing.Point(176, 47);
            this.layoutControlItemlbIi.Name = "layoutControlItemlbIi";
            this.layoutControlItemlbIi.Size = new System.Drawing.Size(47, 24);
            this.layoutControlItemlbIi.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemlbIi.TextVisible = false;
            // 
            // layoutControlItemMMB300
            // 
            this.layoutControlItemMMB300.Control = this.radioGroupMMB300;
            this.layoutControlItemMMB300.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItemMMB300.MaxSize = new System.Drawing.Size(0, 47);
            this.layoutControlItemMMB300.MinSize = new System.Drawing.Size(72, 47);
            this.layoutControlItemMMB300.Name = "layoutControlItemMMB300";
            this.layoutControlItemMMB300.Size = new System.Drawing.Size(223, 47);
            this.layoutControlItemMMB300.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            resources.ApplyResources(this.layoutControlItemMMB300, "layoutControlItemMMB300");
            this.layoutControlItemMMB300.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            this.layoutControlItemMMB300.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItemMMB300.TextSize = new System.Drawing.Size(40, 13);
            this.layoutControlItemMMB300.TextToControlDistance = 5;
            // 
            // layoutControlItemIiARC
            // 
            this.layoutControlItemIiARC.Control = this.spinControlIiARC;
            this.layoutControlItemIiARC.Location = new System.Drawing.Point(0, 71);
            this.layoutControlItemIiARC.MaxSize = new System.Drawing.Size(0, 24);
            this.layoutControlItemIiARC.MinSize = new System.Drawing.Size(83, 24);
            this.layoutControlItemIiARC.Name = "layoutControlItemIiARC";
            this.layoutControlItemIiARC.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 5, 2, 2);
            this.layoutControlItemIiARC.Size = new System.Drawing.Size(176, 24);
            this.layoutControlItemIiARC.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            resources.ApplyResources(this.layoutControlItemIiARC, "layoutControlItemIiARC");
            this.layoutControlItemIiARC.TextSize = new System.Drawing.Size(29, 13);
            // 
            // layoutControlItemlbIiARC
            // 
            this.layoutControlItemlbIiARC.Control = this.lblIiARC;
            this.layoutControlItemlbIiARC.Location = new System.Drawing.Point(176, 71);
            this.layoutControlItemlbIiARC.Name = "layoutControlItemlbIiARC";
            this.layoutControlItemlbIiARC.Size = new System.Drawing.Size(47, 24);
            this.layoutControlItemlbIiARC.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemlbIiARC.TextVisible = false;
            // 
            // layoutControlGroup1
            // 
            resources.ApplyResources(this.layoutControlGroup1, "layoutControlGroup1");
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItemMLFB,
            this.layoutControlItemETU,
            this.layoutControlItemIn,
            this.simpleSeparator1,
            this.simpleSeparator2,
            this.layoutControlItemParameterSet,
            this.simpleSeparator3});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Size = new System.Drawing.Size(247, 200);
            // 
            // layoutControlItemMLFB
            // 
            this.layoutControlItemMLFB.Control = this.labelControlOrderNumber;
            resources.ApplyResources(this.layoutControlItemMLFB, "layoutControlItemMLFB");
            this.layoutControlItemMLFB.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItemMLFB.MaxSize = new System.Drawing.Size(0, 35);
            this.layoutControlItemMLFB.MinSize = new System.Drawing.Size(144, 35);
            this.layoutControlItemMLFB.Name = "layoutControlItemMLFB";
            this.layoutControlItemMLFB.Size = new System.Drawing.Size(223, 35);
            this.layoutControlItemMLFB.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItemMLFB.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            this.layoutControlItemMLFB.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItemMLFB.TextSize = new System.Drawing.Size(68, 13);
            this.layoutControlItemMLFB.TextToControlDistance = 0;
            // 
            // layoutControlItemETU
            // 
            this.layoutControlItemETU.Control = this.labelControlETU;
            resources.ApplyResources(this.layoutControlItemETU, "layoutControlItemETU");
            this.layoutControlItemETU.Location = new System.Drawing.Point(0, 37);
            this.layoutControlItemETU.MaxSize = new System.Drawing.Size(0, 35);
            this.layoutControlItemETU.MinSize = new System.Drawing.Size(138, 35);
            this.layoutControlItemETU.Name = "layoutControlItemETU";
            this.layoutControlItemETU.Size = new System.Drawing.Size(223, 35);
            this.layoutControlItemETU.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItemETU.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            this.layoutControlItemETU.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItemETU.TextSize = new System.Drawing.Size(19, 13);
            this.layoutControlItemETU.TextToControlDistance = 0;
            // 
            // layoutControlItemIn
            // 
            this.layoutControlItemIn.Control = this.labelControlIn;
            resources.ApplyResources(this.layoutControlItemIn, "layoutControlItemIn");
            this.layoutControlItemIn.Location = new System.Drawing.Point(0, 74);
            this.layoutControlItemIn.MaxSize = new System.Drawing.Size(0, 35);
            this.layoutControlItemIn.MinSize = new System.Drawing.Size(129, 35);
            this.layoutControlItemIn.Name = "layoutControlItemIn";
            this.layoutControlItemIn.Size = new System.Drawing.Size(223, 35);
            this.layoutControlItemIn.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItemIn.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            this.layoutControlItemIn.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItemIn.TextSize = new System.Drawing.Size(37, 13);
            this.layoutControlItemIn.TextToControlDistance = 0;
            // 
            // simpleSeparator1
            // 
            this.simpleSeparator1.AllowHotTrack = false;
            resources.ApplyResources(this.simpleSeparator1, "simpleSeparator1");
            this.simpleSeparator1.Location = new System.Drawing.Point(0, 72);
            this.simpleSeparator1.Name = "simpleSeparator1";
            this.simpleSeparator1.Size = new System.Drawing.Size(223, 2);
            // 
            // simpleSeparator2
            // 
            this.simpleSeparator2.AllowHotTrack = false;
            resources.ApplyResources(this.simpleSeparator2, "simpleSeparator2");
            this.simpleSeparator2.Location = new System.Drawing.Point(0, 35);
            this.simpleSeparator2.Name = "simpleSeparator2";
            this.simpleSeparator2.Size = new System.Drawing.Size(223, 2);
            // 
            // layoutControlItemParameterSet
            // 
            this.layoutControlItemParameterSet.Control = this.radioGroupParameterSet;
            resources.ApplyResources(this.layoutControlItemParameterSet, "layoutControlItemParameterSet");
            this.layoutControlItemParameterSet.Location = new System.Drawing.Point(0, 111);
            this.layoutControlItemParameterSet.MaxSize = new System.Drawing.Size(0, 47);
            this.layoutControlItemParameterSet.MinSize = new System.Drawing.Size(72, 47);
            this.layoutControlItemParameterSet.Name = "layoutControlItemParameterSet";
            this.layoutControlItemParameterSet.Size = new System.Drawing.Size(223, 47);
            this.layoutControlItemParameterSet.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItemParameterSet.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            this.layoutControlItemParameterSet.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItemParameterSet.TextSize = new System.Drawing.Size(68, 13);
            this.layoutControlItemParameterSet.TextToControlDistance = 5;
            // 
            // simpleSeparator3
            // 
            this.simpleSeparator3.AllowHotTrack = false;
            resources.ApplyResources(this.simpleSeparator3, "simpleSeparator3");
            this.simpleSeparator3.Location = new System.Drawing.Point(0, 109);
            this.simpleSeparator3.Name = "simpleSeparator3";
            this.simpleSeparator3.Size = new System.Drawing.Size(223, 2);
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.panelControl1;
            resources.ApplyResources(this.layoutControlItem3, "layoutControlItem3");
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 707);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(252, 44);
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // TripCurveDisplayControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(242)))));
            this.Controls.Add(this.layoutControl);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "TripCurveDisplayControl";
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceSeries)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).EndInit();
            this.layoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.radioGroupLCurveType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinControlIiARC.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroupMMB300.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroupParameterSet.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdittc.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditI4t.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinControltsd.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinControlIsd.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinControlIi.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinControlIr.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinControltr.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditI2t.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(xyDiagram1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lineSeriesView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lineSeriesView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupChart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupL)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemLtmin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemtr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemIr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemtr_Value)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemtc_Value)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemtc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemI4t)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemLCurveType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemI2t)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemStmin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemIsd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemtsd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupI)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemIi)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemlbIi)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemMMB300)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemIiARC)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemlbIiARC)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemMLFB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemETU)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemIn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemParameterSet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private DevExpress.XtraLayout.LayoutControl layoutControl;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup;
        private DevExpress.XtraBars.BarManager barManager;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarButtonItem barButtonItemReset;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupChart;
        private DevExpress.XtraBars.Bar barRight;
        private DevExpress.XtraBars.BarButtonItem barButtonItemLoadToDevice;
        private DevExpress.XtraBars.BarButtonItem barButtonItemSync;
        private DevExpress.XtraLayout.SplitterItem splitterItem1;
        private DevExpress.XtraCharts.ChartControl chartControl;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private System.Windows.Forms.BindingSource bindingSourceSeries;
        private DevExpress.XtraEditors.CheckEdit checkEditI2t;
        private DevExpress.XtraEditors.LabelControl labelControlStmin;
        private DevExpress.XtraEditors.LabelControl labelControlLtmin;
        private SiemensFloatSpinControl spinControlIr;
        private SiemensFloatSpinControl spinControltr;
        private SiemensFloatSpinControl spinControltsd;
        private SiemensFloatSpinControl spinControlIsd;
        private SiemensFloatSpinControl spinControlIi;
        private DevExpress.XtraEditors.LabelControl labelControlIn;
        private DevExpress.XtraEditors.LabelControl labelControlETU;
        private DevExpress.XtraEditors.LabelControl labelControlOrderNumber;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupL;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemLtmin;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemtr;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemIr;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupS;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemI2t;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemStmin;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemIsd;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemtsd;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupI;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemIi;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemMLFB;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemETU;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemIn;
        private DevExpress.XtraLayout.SimpleSeparator simpleSeparator1;
        private DevExpress.XtraLayout.SimpleSeparator simpleSeparator2;
        private DevExpress.XtraEditors.LabelControl lblIi;
        private DevExpress.XtraEditors.LabelControl lbltsd;
        private DevExpress.XtraEditors.LabelControl lblIsd;
        private DevExpress.XtraEditors.LabelControl lbltr;
        private DevExpress.XtraEditors.LabelControl lblIr;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemtr_Value;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemlbIi;
        private DevExpress.XtraEditors.LabelControl lblTc;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemtc_Value;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEdittc;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemtc;
        private DevExpress.XtraEditors.RadioGroup radioGroupParameterSet;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemParameterSet;
        private DevExpress.XtraLayout.SimpleSeparator simpleSeparator3;
        private DevExpress.XtraBars.BarStaticItem barStaticItemStatus;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.LabelControl lblPropertyDescription;
        private DevExpress.XtraEditors.LabelControl lblPropertyTitle;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraEditors.CheckEdit checkEditI4t;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemI4t;
        private DevExpress.XtraEditors.LabelControl lblIiARC;
        private SiemensFloatSpinControl spinControlIiARC;
        private DevExpress.XtraEditors.RadioGroup radioGroupMMB300;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemMMB300;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemIiARC;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemlbIiARC;
        private DevExpress.XtraEditors.RadioGroup radioGroupLCurveType;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemLCurveType;
    }
}
