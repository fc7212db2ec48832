using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

using DevExpress.XtraCharts;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraBars;


namespace Siemens.Automation.PMC.Controls.Cockpits.Waveform
{
    public partial class WaveformDisplayControl : DisplayControl
    {
        /// <summary>
        /// Designer-generated layout; ISupportInitialize BeginInit/EndInit pairs must stay matched,
        /// and series bind to waveformBindingSource via "Values.Argument"/"Values.Value" member
        /// paths.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resource = new System.ComponentModel.ComponentResourceManager(typeof(WaveformDisplayControl));
            DevExpress.XtraCharts.SwiftPlotDiagram swiftPlotDiagram1 = new DevExpress.XtraCharts.SwiftPlotDiagram();
            DevExpress.XtraCharts.XYDiagramPane xyDiagramPane1 = new DevExpress.XtraCharts.XYDiagramPane();
            DevExpress.XtraCharts.SwiftPlotDiagramSecondaryAxisY swiftPlotDiagramSecondaryAxisY1 = new DevExpress.XtraCharts.SwiftPlotDiagramSecondaryAxisY();
            DevExpress.XtraCharts.Series series1 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.SwiftPlotSeriesView swiftPlotSeriesView1 = new DevExpress.XtraCharts.SwiftPlotSeriesView();
            DevExpress.XtraCharts.Series series2 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.SwiftPlotSeriesView swiftPlotSeriesView2 = new DevExpress.XtraCharts.SwiftPlotSeriesView();
            DevExpress.XtraCharts.Series series3 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.SwiftPlotSeriesView swiftPlotSeriesView3 = new DevExpress.XtraCharts.SwiftPlotSeriesView();
            DevExpress.XtraCharts.Series series4 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.SwiftPlotSeriesView swiftPlotSeriesView4 = new DevExpress.XtraCharts.SwiftPlotSeriesView();
            DevExpress.XtraCharts.Series series5 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.SwiftPlotSeriesView swiftPlotSeriesView5 = new DevExpress.XtraCharts.SwiftPlotSeriesView();
            DevExpress.XtraCharts.Series series6 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.SwiftPlotSeriesView swiftPlotSeriesView6 = new DevExpress.XtraCharts.SwiftPlotSeriesView();
            DevExpress.XtraCharts.Series series7 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.SwiftPlotSeriesView swiftPlotSeriesView7 = new DevExpress.XtraCharts.SwiftPlotSeriesView();
            DevExpress.XtraCharts.Series series8 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.SwiftPlotSeriesView swiftPlotSeriesView8 = new DevExpress.XtraCharts.SwiftPlotSeriesView();
            DevExpress.XtraCharts.Series series9 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.SwiftPlotSeriesView swiftPlotSeriesView9 = new DevExpress.XtraCharts.SwiftPlotSeriesView();
            DevExpress.XtraCharts.Series series10 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.SwiftPlotSeriesView swiftPlotSeriesView10 = new DevExpress.XtraCharts.SwiftPlotSeriesView();
            DevExpress.XtraCharts.SwiftPlotSeriesView swiftPlotSeriesView11 = new DevExpress.XtraCharts.SwiftPlotSeriesView();
            DevExpress.XtraCharts.SwiftPlotDiagram swiftPlotDiagram2 = new DevExpress.XtraCharts.SwiftPlotDiagram();
            DevExpress.XtraCharts.XYDiagramPane xyDiagramPane2 = new DevExpress.XtraCharts.XYDiagramPane();
            DevExpress.XtraCharts.SwiftPlotDiagramSecondaryAxisY swiftPlotDiagramSecondaryAxisY2 = new DevExpress.XtraCharts.SwiftPlotDiagramSecondaryAxisY();
            DevExpress.XtraCharts.Series series11 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.SwiftPlotSeriesView swiftPlotSeriesView12 = new DevExpress.XtraCharts.SwiftPlotSeriesView();
            DevExpress.XtraCharts.Series series12 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.SwiftPlotSeriesView swiftPlotSeriesView13 = new DevExpress.XtraCharts.SwiftPlotSeriesView();
            DevExpress.XtraCharts.Series series13 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.SwiftPlotSeriesView swiftPlotSeriesView14 = new DevExpress.XtraCharts.SwiftPlotSeriesView();
            DevExpress.XtraCharts.Series series14 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.SwiftPlotSeriesView swiftPlotSeriesView15 = new DevExpress.XtraCharts.SwiftPlotSeriesView();
            DevExpress.XtraCharts.Series series15 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.SwiftPlotSeriesView swiftPlotSeriesView16 = new DevExpress.XtraCharts.SwiftPlotSeriesView();
            DevExpress.XtraCharts.Series series16 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.SwiftPlotSeriesView swiftPlotSeriesView17 = new DevExpress.XtraCharts.SwiftPlotSeriesView();
            DevExpress.XtraCharts.Series series17 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.SwiftPlotSeriesView swiftPlotSeriesView18 = new DevExpress.XtraCharts.SwiftPlotSeriesView();
            DevExpress.XtraCharts.Series series18 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.SwiftPlotSeriesView swiftPlotSeriesView19 = new DevExpress.XtraCharts.SwiftPlotSeriesView();
            DevExpress.XtraCharts.Series series19 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.SwiftPlotSeriesView swiftPlotSeriesView20 = new DevExpress.XtraCharts.SwiftPlotSeriesView();
            DevExpress.XtraCharts.Series series20 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.SwiftPlotSeriesView swiftPlotSeriesView21 = new DevExpress.XtraCharts.SwiftPlotSeriesView();
            DevExpress.XtraCharts.SwiftPlotSeriesView swiftPlotSeriesView22 = new DevExpress.XtraCharts.SwiftPlotSeriesView();
            DevExpress.XtraEditors.Repository.TrackBarLabel trackBarLabel1 = new DevExpress.XtraEditors.Repository.TrackBarLabel();
            DevExpress.XtraEditors.Repository.TrackBarLabel trackBarLabel2 = new DevExpress.XtraEditors.Repository.TrackBarLabel();
            DevExpress.XtraEditors.Repository.TrackBarLabel trackBarLabel3 = new DevExpress.XtraEditors.Repository.TrackBarLabel();
            DevExpress.XtraEditors.Repository.TrackBarLabel trackBarLabel4 = new DevExpress.XtraEditors.Repository.TrackBarLabel();
            DevExpress.XtraEditors.Repository.TrackBarLabel trackBarLabel5 = new DevExpress.XtraEditors.Repository.TrackBarLabel();
            DevExpress.XtraEditors.Repository.TrackBarLabel trackBarLabel6 = new DevExpress.XtraEditors.Repository.TrackBarLabel();
            DevExpress.XtraEditors.Repository.TrackBarLabel trackBarLabel7 = new DevExpress.XtraEditors.Repository.TrackBarLabel();
            DevExpress.XtraEditors.Repository.TrackBarLabel trackBarLabel8 = new DevExpress.XtraEditors.Repository.TrackBarLabel();
            DevExpress.XtraEditors.Repository.TrackBarLabel trackBarLabel9 = new DevExpress.XtraEditors.Repository.TrackBarLabel();
            DevExpress.XtraEditors.Repository.TrackBarLabel trackBarLabel10 = new DevExpress.XtraEditors.Repository.TrackBarLabel();
            DevExpress.XtraEditors.Repository.TrackBarLabel trackBarLabel11 = new DevExpress.XtraEditors.Repository.TrackBarLabel();
            DevExpress.XtraEditors.Repository.TrackBarLabel trackBarLabel12 = new DevExpress.XtraEditors.Repository.TrackBarLabel();
            DevExpress.XtraEditors.Repository.TrackBarLabel trackBarLabel13 = new DevExpress.XtraEditors.Repository.TrackBarLabel();
            DevExpress.XtraEditors.Repository.TrackBarLabel trackBarLabel14 = new DevExpress.XtraEditors.Repository.TrackBarLabel();
            DevExpress.XtraEditors.Repository.TrackBarLabel trackBarLabel15 = new DevExpress.XtraEditors.Repository.TrackBarLabel();
            DevExpress.XtraEditors.Repository.TrackBarLabel trackBarLabel16 = new DevExpress.XtraEditors.Repository.TrackBarLabel();
            DevExpress.XtraEditors.Repository.TrackBarLabel trackBarLabel17 = new DevExpress.XtraEditors.Repository.TrackBarLabel();
            DevExpress.XtraEditors.Repository.TrackBarLabel trackBarLabel18 = new DevExpress.XtraEditors.Repository.TrackBarLabel();
            DevExpress.XtraEditors.Repository.TrackBarLabel trackBarLabel19 = new DevExpress.XtraEditors.Repository.TrackBarLabel();
            DevExpress.XtraEditors.Repository.TrackBarLabel trackBarLabel20 = new DevExpress.XtraEditors.Repository.TrackBarLabel();
            DevExpress.XtraEditors.Repository.TrackBarLabel trackBarLabel21 = new DevExpress.XtraEditors.Repository.TrackBarLabel();
            DevExpress.XtraEditors.Repository.TrackBarLabel trackBarLabel22 = new DevExpress.XtraEditors.Repository.TrackBarLabel();
            this.waveformBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.imagesTriggerStates = new DevExpress.Utils.ImageCollection(this.components);
            this.layoutControl = new DevExpress.XtraLayout.LayoutControl();
            this.legendB = new DevExpress.XtraGrid.GridControl();
            this.gridViewB = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colVisibleB = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemCheckEditOnB = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.colImageB = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemPictureEditB = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
            this.colNameB = new DevExpress.XtraGrid.Columns.GridColumn();
            this.imageCheckBoxStates = new DevExpress.Utils.ImageCollection(this.components);
            this.repositoryItemCheckEditOffB = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.chartControlB = new DevExpress.XtraCharts.ChartControl();
            this.chartControlA = new DevExpress.XtraCharts.ChartControl();
            this.trackBarControlPreTriggerA = new DevExpress.XtraEditors.TrackBarControl();
            this.trackBarControlPreTriggerB = new DevExpress.XtraEditors.TrackBarControl();
            this.comboBoxEditTriggerB = new DevExpress.XtraEditors.ComboBoxEdit();
            this.comboBoxEditTriggerA = new DevExpress.XtraEditors.ComboBoxEdit();
            this.standaloneBarDockControl2 = new DevExpress.XtraBars.StandaloneBarDockControl();
            this.legendA = new DevExpress.XtraGrid.GridControl();
            this.gridViewA = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colVisibleA = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemCheckEditOnA = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.colImageA = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemPictureEditA = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
            this.colNameA = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemCheckEditOffA = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.standaloneBarDockControl1 = new DevExpress.XtraBars.StandaloneBarDockControl();
            this.layoutControlGroup = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlGroupA = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroupB = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroupParameter = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlGroupParameterA = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItemTriggerA = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemPreTriggerA = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroupParameterB = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItemTriggerB = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemPreTriggerB = new DevExpress.XtraLayout.LayoutControlItem();
            this.splitterItem1 = new DevExpress.XtraLayout.SplitterItem();
            this.barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.popupMenuB = new DevExpress.XtraBars.PopupMenu(this.components);
            this.barCIShowTooltipsB = new DevExpress.XtraBars.BarCheckItem();
            this.barCIShowLinesB = new DevExpress.XtraBars.BarCheckItem();
            this.bBIResetZoomB = new DevExpress.XtraBars.BarButtonItem();
            this.popupMenuA = new DevExpress.XtraBars.PopupMenu(this.components);
            this.bCIShowValuesA = new DevExpress.XtraBars.BarCheckItem();
            this.bCIShowLinesA = new DevExpress.XtraBars.BarCheckItem();
            this.bBIResetZoomA = new DevExpress.XtraBars.BarButtonItem();
            this.barA = new DevExpress.XtraBars.Bar();
            this.barEditItemIL1A = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemCheckEditIL1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.barEditItemIL2A = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemCheckEditIL2 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.barEditItemIL3A = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemCheckEditIL3 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.barEditItemINA = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemCheckEditIN = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.barEditItemIGA = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemCheckEditIG = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.barEditItemUL1NA = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemCheckEditUL1N = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.barEditItemUL2NA = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemCheckEditUL2N = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.barEditItemUL3NA = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemCheckEditUL3N = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.barButtonItemUploadA = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemOpenA = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemSaveToCsvA = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemTogglePaneA = new DevExpress.XtraBars.BarButtonItem();
            this.barB = new DevExpress.XtraBars.Bar();
            this.barEditItemIL1B = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.barEditItemIL2B = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemCheckEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.barEditItemIL3B = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemCheckEdit3 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.barEditItemINB = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemCheckEdit6 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.barEditItemIGB = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemCheckEdit7 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.barEditItemUL1NB = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemCheckEdit8 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.barEditItemUL2NB = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemCheckEdit9 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.barEditItemUL3NB = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemCheckEdit10 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.barButtonItemUploadB = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemOpenB = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemSaveToCsvB = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemTogglePaneB = new DevExpress.XtraBars.BarButtonItem();
            this.barRight = new DevExpress.XtraBars.Bar();
            this.barButtonItemStartAB = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemStopA = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemStopB = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemSync = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.repositoryItemGridLookUpEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemGridLookUpEdit();
            this.repositoryItemGridLookUpEdit1View = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.repositoryItemGridLookUpEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemGridLookUpEdit();
            this.repositoryItemGridLookUpEdit2View = new DevExpress.XtraGrid.Views.Grid.GridView();
            ((System.ComponentModel.ISupportInitialize)(this.waveformBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imagesTriggerStates)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).BeginInit();
            this.layoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.legendB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEditOnB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEditB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCheckBoxStates)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEditOffB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartControlB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotDiagram1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xyDiagramPane1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotDiagramSecondaryAxisY1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartControlA)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotDiagram2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xyDiagramPane2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotDiagramSecondaryAxisY2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView17)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series17)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView18)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series18)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView19)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series19)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView20)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series20)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView21)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView22)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarControlPreTriggerA)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarControlPreTriggerA.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarControlPreTriggerB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarControlPreTriggerB.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditTriggerB.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditTriggerA.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.legendA)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewA)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEditOnA)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEditA)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEditOffA)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupA)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupParameter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupParameterA)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemTriggerA)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemPreTriggerA)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupParameterB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemTriggerB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemPreTriggerB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuA)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEditIL1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEditIL2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEditIL3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEditIN)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEditIG)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEditUL1N)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEditUL2N)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEditUL3N)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemGridLookUpEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemGridLookUpEdit1View)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemGridLookUpEdit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemGridLookUpEdit2View)).BeginInit();
            this.SuspendLayout();
            // 
            // waveformBindingSource
            // 
            this.waveformBindingSource.DataSource = typeof(Waveform);
            // 
            // imagesTriggerStates
            // 
            resource.ApplyResources(this.imagesTriggerStates, "imagesTriggerStates");
            this.imagesTriggerStates.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resource.GetObject("imagesTriggerStates.ImageStream")));
            this.imagesTriggerStates.Images.SetKeyName(0, "TriggerUnknown.png");
            this.imagesTriggerStates.Images.SetKeyName(1, "TriggerStop.png");
            this.imagesTriggerStates.Images.SetKeyName(2, "TriggerRun6.png");
            this.imagesTriggerStates.Images.SetKeyName(3, "TriggerRun7.png");
            this.imagesTriggerStates.Images.SetKeyName(4, "Triggered3.png");
            // 
            // layoutControl
            // 
            this.layoutControl.AllowCustomization = false;
            this.layoutControl.Controls.Add(this.legendB);
            this.layoutControl.Controls.Add(this.chartControlB);
            this.layoutControl.Controls.Add(this.chartControlA);
            this.layoutControl.Controls.Add(this.trackBarControlPreTriggerA);
            this.layoutControl.Controls.Add(this.trackBarControlPreTriggerB);
            this.layoutControl.Controls.Add(this.comboBoxEditTriggerB);
            this.layoutControl.Controls.Add(this.comboBoxEditTriggerA);
            this.layoutControl.Controls.Add(this.standaloneBarDockControl2);
            this.layoutControl.Controls.Add(this.legendA);
            this.layoutControl.Controls.Add(this.standaloneBarDockControl1);
            resource.ApplyResources(this.layoutControl, "layoutControl");
            this.layoutControl.Images = this.imagesTriggerStates;
            this.layoutControl.Name = "layoutControl";
            this.layoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(2992, 218, 393, 527);
            this.layoutControl.Root = this.layoutControlGroup;
            // 
            // legendB
            // 
            resource.ApplyResources(this.legendB, "legendB");
            this.legendB.MainView = this.gridViewB;
            this.legendB.Name = "legendB";
            this.legendB.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemPictureEditB,
            this.repositoryItemCheckEditOnB,
            this.repositoryItemCheckEditOffB});
            this.legendB.ShowOnlyPredefinedDetails = true;
            this.legendB.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewB});
            // 
            // gridViewB
            // 
            this.gridViewB.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.gridViewB.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colVisibleB,
            this.colImageB,
            this.colNameB});
            this.gridViewB.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
            this.gridViewB.GridControl = this.legendB;
            this.gridViewB.Images = this.imageCheckBoxStates;
            this.gridViewB.Name = "gridViewB";
            this.gridViewB.OptionsCustomization.AllowColumnMoving = false;
            this.gridViewB.OptionsCustomization.AllowColumnResizing = false;
            this.gridViewB.OptionsCustomization.AllowSort = false;
            this.gridViewB.OptionsFilter.AllowColumnMRUFilterList = false;
            this.gridViewB.OptionsFilter.AllowFilterEditor = false;
            this.gridViewB.OptionsFilter.AllowFilterIncrementalSearch = false;
            this.gridViewB.OptionsFilter.AllowMRUFilterList = false;
            this.gridViewB.OptionsLayout.Columns.AddNewColumns = false;
            this.gridViewB.OptionsLayout.Columns.RemoveOldColumns = false;
            this.gridViewB.OptionsMenu.EnableColumnMenu = false;
            this.gridViewB.OptionsMenu.EnableFooterMenu = false;
            this.gridViewB.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridViewB.OptionsSelection.EnableAppearanceHideSelection = false;
            this.gridViewB.OptionsSelection.UseIndicatorForSelection = false;
            this.gridViewB.OptionsView.GroupFooterShowMode = DevExpress.XtraGrid.Views.Grid.GroupFooterShowMode.Hidden;
            this.gridViewB.OptionsView.ShowColumnHeaders = false;
            this.gridViewB.OptionsView.ShowDetailButtons = false;
            this.gridViewB.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gridViewB.OptionsView.ShowGroupExpandCollapseButtons = false;
            this.gridViewB.OptionsView.ShowGroupPanel = false;
            this.gridViewB.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.True;
            this.gridViewB.OptionsView.ShowIndicator = false;
            this.gridViewB.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
            this.gridViewB.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(this.gridViewB_RowCellStyle);
            this.gridViewB.CustomRowCellEdit += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.gridViewB_CustomRowCellEdit);
            this.gridViewB.CustomUnboundColumnData += new DevExpress.XtraGrid.Views.Base.CustomColumnDataEventHandler(this.gridView_CustomUnboundColumnData);
            // 
            // colVisibleB
            // 
            resource.ApplyResources(this.colVisibleB, "colVisibleB");
            this.colVisibleB.ColumnEdit = this.repositoryItemCheckEditOnB;
            this.colVisibleB.FieldName = "Visible";
            this.colVisibleB.Name = "colVisibleB";
            this.colVisibleB.OptionsFilter.AllowAutoFilter = false;
            this.colVisibleB.OptionsFilter.AllowFilter = false;
            // 
            // repositoryItemCheckEditOnB
            // 
            this.repositoryItemCheckEditOnB.AppearanceReadOnly.BackColor = ((System.Drawing.Color)(resource.GetObject("repositoryItemCheckEditOnB.AppearanceReadOnly.BackColor")));
            this.repositoryItemCheckEditOnB.AppearanceReadOnly.BorderColor = ((System.Drawing.Color)(resource.GetObject("repositoryItemCheckEditOnB.AppearanceReadOnly.BorderColor")));
            this.repositoryItemCheckEditOnB.AppearanceReadOnly.Options.UseBackColor = true;
            this.repositoryItemCheckEditOnB.AppearanceReadOnly.Options.UseBorderColor = true;
            resource.ApplyResources(this.repositoryItemCheckEditOnB, "repositoryItemCheckEditOnB");
            this.repositoryItemCheckEditOnB.Name = "repositoryItemCheckEditOnB";
            this.repositoryItemCheckEditOnB.EditValueChanged += new System.EventHandler(this.repositoryItemCheckEditOnB_EditValueChanged);
            // 
            // colImageB
            // 
            resource.ApplyResources(this.colImageB, "colImageB");
            this.colImageB.ColumnEdit = this.repositoryItemPictureEditB;
            this.colImageB.FieldName = "Image";
            this.colImageB.Name = "colImageB";
            this.colImageB.OptionsColumn.AllowEdit = false;
            this.colImageB.OptionsFilter.AllowAutoFilter = false;
            this.colImageB.OptionsFilter.AllowFilter = false;
            this.colImageB.UnboundType = DevExpress.Data.UnboundColumnType.Object;
            // 
            // repositoryItemPictureEditB
            // 
            this.repositoryItemPictureEditB.Name = "repositoryItemPictureEditB";
            this.repositoryItemPictureEditB.PictureStoreMode = DevExpress.XtraEditors.Controls.PictureStoreMode.Image;
            // 
            // colNameB
            // 
            resource.ApplyResources(this.colNameB, "colNameB");
            this.colNameB.FieldName = "LegendText";
            this.colNameB.Name = "colNameB";
            this.colNameB.OptionsColumn.AllowEdit = false;
            this.colNameB.OptionsFilter.AllowAutoFilter = false;
            this.colNameB.OptionsFilter.AllowFilter = false;
            // 
            // imageCheckBoxStates
            // 
            this.imageCheckBoxStates.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resource.GetObject("imageCheckBoxStates.ImageStream")));
            this.imageCheckBoxStates.Images.SetKeyName(0, "CheckboxCheckedDisable.png");
            this.imageCheckBoxStates.Images.SetKeyName(1, "CheckboxNotCheckedDisable.png");
            // 
            // repositoryItemCheckEditOffB
            // 
            resource.ApplyResources(this.repositoryItemCheckEditOffB, "repositoryItemCheckEditOffB");
            this.repositoryItemCheckEditOffB.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.UserDefined;
            this.repositoryItemCheckEditOffB.ImageIndexChecked = 1;
            this.repositoryItemCheckEditOffB.ImageIndexGrayed = 1;
            this.repositoryItemCheckEditOffB.ImageIndexUnchecked = 1;
            this.repositoryItemCheckEditOffB.Images = this.imageCheckBoxStates;
            this.repositoryItemCheckEditOffB.Name = "repositoryItemCheckEditOffB";
            this.repositoryItemCheckEditOffB.ReadOnly = true;
            // 
            // chartControlB
            // 
            this.chartControlB.BackColor = System.Drawing.Color.Transparent;
            this.chartControlB.CacheToMemory = true;
            this.chartControlB.CrosshairOptions.ArgumentLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(113)))), ((int)(((byte)(113)))));
            this.chartControlB.CrosshairOptions.ArgumentLineStyle.DashStyle = DevExpress.XtraCharts.DashStyle.Dash;
            this.chartControlB.CrosshairOptions.HighlightPoints = false;
            this.chartControlB.CrosshairOptions.ShowOnlyInFocusedPane = false;
            this.chartControlB.CrosshairOptions.ValueLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(113)))), ((int)(((byte)(113)))));
            swiftPlotDiagram1.AxisX.GridLines.Visible = true;
            swiftPlotDiagram1.AxisX.Label.TextPattern = "{A:G}";
            swiftPlotDiagram1.AxisX.Title.Font = ((System.Drawing.Font)(resource.GetObject("resource.Font")));
            swiftPlotDiagram1.AxisX.Title.Text = resource.GetString("resource.Text");
            swiftPlotDiagram1.AxisX.Title.Visibility = DevExpress.Utils.DefaultBoolean.Default;
            swiftPlotDiagram1.AxisX.VisibleInPanesSerializable = "-1;0";
            swiftPlotDiagram1.AxisX.VisualRange.Auto = false;
            swiftPlotDiagram1.AxisX.VisualRange.AutoSideMargins = false;
            swiftPlotDiagram1.AxisX.VisualRange.MaxValueSerializable = "1000";
            swiftPlotDiagram1.AxisX.VisualRange.MinValueSerializable = "0";
            swiftPlotDiagram1.AxisX.VisualRange.SideMarginsValue = 0D;
            swiftPlotDiagram1.AxisX.WholeRange.Auto = false;
            swiftPlotDiagram1.AxisX.WholeRange.AutoSideMargins = false;
            swiftPlotDiagram1.AxisX.WholeRange.MaxValueSerializable = "1000";
            swiftPlotDiagram1.AxisX.WholeRange.MinValueSerializable = "0";
            swiftPlotDiagram1.AxisX.WholeRange.SideMarginsValue = 0D;
            swiftPlotDiagram1.AxisY.Interlaced = true;
            swiftPlotDiagram1.AxisY.Label.TextPattern = "{V:G}";
            swiftPlotDiagram1.AxisY.Title.Font = ((System.Drawing.Font)(resource.GetObject("resource.Font1")));
            swiftPlotDiagram1.AxisY.Title.Text = resource.GetString("resource.Text1");
            swiftPlotDiagram1.AxisY.Title.Visibility = DevExpress.Utils.DefaultBoolean.Default;
            swiftPlotDiagram1.AxisY.VisibleInPanesSerializable = "-1";
            swiftPlotDiagram1.AxisY.VisualRange.Auto = false;
            swiftPlotDiagram1.AxisY.VisualRange.MaxValueSerializable = "25000";
            swiftPlotDiagram1.AxisY.VisualRange.MinValueSerializable = "-25000";
            swiftPlotDiagram1.AxisY.WholeRange.Auto = false;
            swiftPlotDiagram1.AxisY.WholeRange.MaxValueSerializable = "100000";
            swiftPlotDiagram1.AxisY.WholeRange.MinValueSerializable = "-100000";
            swiftPlotDiagram1.DefaultPane.ScrollBarOptions.BarThickness = 10;
            swiftPlotDiagram1.EnableAxisXScrolling = true;
            swiftPlotDiagram1.EnableAxisXZooming = true;
            swiftPlotDiagram1.EnableAxisYScrolling = true;
            swiftPlotDiagram1.EnableAxisYZooming = true;
            xyDiagramPane1.Name = "Pane Voltage";
            xyDiagramPane1.PaneID = 0;
            xyDiagramPane1.ScrollBarOptions.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(240)))), ((int)(((byte)(244)))));
            xyDiagramPane1.ScrollBarOptions.BarColor = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(226)))), ((int)(((byte)(233)))));
            xyDiagramPane1.ScrollBarOptions.BarThickness = 10;
            xyDiagramPane1.ScrollBarOptions.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(125)))), ((int)(((byte)(151)))), ((int)(((byte)(176)))));
            xyDiagramPane1.Visible = false;
            swiftPlotDiagram1.Panes.AddRange(new DevExpress.XtraCharts.XYDiagramPane[] {
            xyDiagramPane1});
            swiftPlotDiagramSecondaryAxisY1.AxisID = 0;
            swiftPlotDiagramSecondaryAxisY1.Label.TextPattern = "{V:G}";
            swiftPlotDiagramSecondaryAxisY1.Name = "Secondary AxisY 1";
            swiftPlotDiagramSecondaryAxisY1.Title.Font = ((System.Drawing.Font)(resource.GetObject("resource.Font2")));
            swiftPlotDiagramSecondaryAxisY1.Title.Text = resource.GetString("resource.Text2");
            swiftPlotDiagramSecondaryAxisY1.Title.Visibility = DevExpress.Utils.DefaultBoolean.Default;
            swiftPlotDiagramSecondaryAxisY1.VisibleInPanesSerializable = "-1;0";
            swiftPlotDiagramSecondaryAxisY1.VisualRange.Auto = false;
            swiftPlotDiagramSecondaryAxisY1.VisualRange.MaxValueSerializable = "3000";
            swiftPlotDiagramSecondaryAxisY1.VisualRange.MinValueSerializable = "-3000";
            swiftPlotDiagramSecondaryAxisY1.WholeRange.Auto = false;
            swiftPlotDiagramSecondaryAxisY1.WholeRange.MaxValueSerializable = "10000";
            swiftPlotDiagramSecondaryAxisY1.WholeRange.MinValueSerializable = "-10000";
            swiftPlotDiagram1.SecondaryAxesY.AddRange(new DevExpress.XtraCharts.SwiftPlotDiagramSecondaryAxisY[] {
            swiftPlotDiagramSecondaryAxisY1});
            swiftPlotDiagram1.ZoomingOptions.UseKeyboard = false;
            swiftPlotDiagram1.ZoomingOptions.UseKeyboardWithMouse = false;
            swiftPlotDiagram1.ZoomingOptions.UseMouseWheel = false;
            swiftPlotDiagram1.ZoomingOptions.UseTouchDevice = false;
            this.chartControlB.Diagram = swiftPlotDiagram1;
            this.chartControlB.EmptyChartText.Text = resource.GetString("chartControlB.EmptyChartText.Text");
            this.chartControlB.Legend.Visibility = DevExpress.Utils.DefaultBoolean.False;
            resource.ApplyResources(this.chartControlB, "chartControlB");
            this.chartControlB.Name = "chartControlB";
            this.chartControlB.Padding.Bottom = 3;
            this.chartControlB.Padding.Left = 3;
            this.chartControlB.Padding.Right = 3;
            this.chartControlB.Padding.Top = 3;
            this.chartControlB.PaletteRepository.Add("Palette 1", new DevExpress.XtraCharts.Palette("Palette 1", DevExpress.XtraCharts.PaletteScaleMode.Repeat, new DevExpress.XtraCharts.PaletteEntry[] {
            new DevExpress.XtraCharts.PaletteEntry(System.Drawing.Color.Silver, System.Drawing.Color.Silver)}));
            this.barManager.SetPopupContextMenu(this.chartControlB, this.popupMenuB);
            this.chartControlB.RefreshDataOnRepaint = false;
            series1.ArgumentDataMember = "Values.Argument";
            series1.DataSource = this.waveformBindingSource;
            resource.ApplyResources(series1, "series1");
            series1.ValueDataMembersSerializable = "Values.Value";
            swiftPlotSeriesView1.Antialiasing = true;
            swiftPlotSeriesView1.LineStyle.Thickness = 2;
            series1.View = swiftPlotSeriesView1;
            series2.ArgumentDataMember = "Values.Argument";
            series2.DataSource = this.waveformBindingSource;
            resource.ApplyResources(series2, "series2");
            series2.ValueDataMembersSerializable = "Values.Value";
            swiftPlotSeriesView2.Antialiasing = true;
            swiftPlotSeriesView2.LineStyle.Thickness = 2;
            series2.View = swiftPlotSeriesView2;
            series3.ArgumentDataMember = "Values.Argument";
            series3.DataSource = this.waveformBindingSource;
            resource.ApplyResources(series3, "series3");
            series3.ValueDataMembersSerializable = "Values.Value";
            swiftPlotSeriesView3.Antialiasing = true;
            swiftPlotSeriesView3.LineStyle.Thickness = 2;
            series3.View = swiftPlotSeriesView3;
            series4.ArgumentDataMember = "Values.Argument";
            series4.DataSource = this.waveformBindingSource;
            resource.ApplyResources(series4, "series4");
            series4.ValueDataMembersSerializable = "Values.Value";
            swiftPlotSeriesView4.Antialiasing = true;
            swiftPlotSeriesView4.LineStyle.Thickness = 2;
            series4.View = swiftPlotSeriesView4;
            series5.ArgumentDataMember = "Values.Argument";
            series5.DataSource = this.waveformBindingSource;
            resource.ApplyResources(series5, "series5");
            series5.ValueDataMembersSerializable = "Values.Value";
            swiftPlotSeriesView5.Antialiasing = true;
            swiftPlotSeriesView5.LineStyle.Thickness = 2;
            series5.View = swiftPlotSeriesView5;
            series6.ArgumentDataMember = "Values.Argument";
            series6.DataSource = this.waveformBindingSource;
            resource.ApplyResources(series6, "series6");
            series6.ValueDataMembersSerializable = "Values.Value";
            swiftPlotSeriesView6.Antialiasing = true;
            swiftPlotSeriesView6.AxisYName = "Secondary AxisY 1";
            swiftPlotSeriesView6.LineStyle.Thickness = 2;
            series6.View = swiftPlotSeriesView6;
            series7.ArgumentDataMember = "Values.Argument";
            series7.DataSource = this.waveformBindingSource;
            resource.ApplyResources(series7, "series7");
            series7.ValueDataMembersSerializable = "Values.Value";
            swiftPlotSeriesView7.Antialiasing = true;
            swiftPlotSeriesView7.AxisYName = "Secondary AxisY 1";
            swiftPlotSeriesView7.LineStyle.Thickness = 2;
            series7.View = swiftPlotSeriesView7;
            series8.ArgumentDataMember = "Values.Argument";
            series8.DataSource = this.waveformBindingSource;
            resource.ApplyResources(series8, "series8");
            series8.ValueDataMembersSerializable = "Values.Value";
            swiftPlotSeriesView8.Antialiasing = true;
            swiftPlotSeriesView8.AxisYName = "Secondary AxisY 1";
            swiftPlotSeriesView8.LineStyle.Thickness = 2;
            series8.View = swiftPlotSeriesView8;
            series9.ArgumentDataMember = "Values.Argument";
            series9.DataSource = this.waveformBindingSource;
            resource.ApplyResources(series9, "series9");
            series9.ShowInLegend = false;
            series9.ValueDataMembersSerializable = "Values.Value";
            series9.View = swiftPlotSeriesView9;
            series10.ArgumentDataMember = "Values.Argument";
            series10.DataSource = this.waveformBindingSource;
            resource.ApplyResources(series10, "series10");
            series10.ShowInLegend = false;
            series10.ValueDataMembersSerializable = "Values.Value";
            swiftPlotSeriesView10.AxisYName = "Secondary AxisY 1";
            swiftPlotSeriesView10.PaneName = "Pane Voltage";
            series10.View = swiftPlotSeriesView10;
            this.chartControlB.SeriesSerializable = new DevExpress.XtraCharts.Series[] {
        series1,
        series2,
        series3,
        series4,
        series5,
        series6,
        series7,
        series8,
        series9,
        series10};
            swiftPlotSeriesView11.LineStyle.Thickness = 2;
            this.chartControlB.SeriesTemplate.View = swiftPlotSeriesView11;
            this.chartControlB.SmallChartText.Font = ((System.Drawing.Font)(resource.GetObject("chartControlB.SmallChartText.Font")));
            this.chartControlB.ObjectSelected += new DevExpress.XtraCharts.HotTrackEventHandler(this.chartControlB_ObjectSelected);
            this.chartControlB.QueryCursor += new DevExpress.XtraCharts.QueryCursorEventHandler(this.chartControlA_QueryCursor);
            this.chartControlB.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.chartControlB_MouseDoubleClick);
            this.chartControlB.MouseDown += new System.Windows.Forms.MouseEventHandler(this.chartControlA_MouseDown);
            this.chartControlB.MouseMove += new System.Windows.Forms.MouseEventHandler(this.chartControlA_MouseMove);
            this.chartControlB.MouseUp += new System.Windows.Forms.MouseEventHandler(this.chartControlA_MouseUp);
            // 
            // chartControlA
            // 
            this.chartControlA.BackColor = System.Drawing.Color.Transparent;
            this.chartControlA.CacheToMemory = true;
            this.chartControlA.CrosshairOptions.ArgumentLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(113)))), ((int)(((byte)(113)))));
            this.chartControlA.CrosshairOptions.ArgumentLineStyle.DashStyle = DevExpress.XtraCharts.DashStyle.Dash;
            this.chartControlA.CrosshairOptions.HighlightPoints = false;
            this.chartControlA.CrosshairOptions.ShowOnlyInFocusedPane = false;
            this.chartControlA.CrosshairOptions.ValueLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(113)))), ((int)(((byte)(113)))));
            swiftPlotDiagram2.AxisX.GridLines.Visible = true;
            swiftPlotDiagram2.AxisX.Label.TextPattern = "{A:G}";
            swiftPlotDiagram2.AxisX.Title.Font = ((System.Drawing.Font)(resource.GetObject("resource.Font3")));
            swiftPlotDiagram2.AxisX.Title.Text = resource.GetString("resource.Text3");
            swiftPlotDiagram2.AxisX.Title.Visibility = DevExpress.Utils.DefaultBoolean.Default;
            swiftPlotDiagram2.AxisX.VisibleInPanesSerializable = "-1;0";
            swiftPlotDiagram2.AxisX.VisualRange.Auto = false;
            swiftPlotDiagram2.AxisX.VisualRange.AutoSideMargins = false;
            swiftPlotDiagram2.AxisX.VisualRange.MaxValueSerializable = "1000";
            swiftPlotDiagram2.AxisX.VisualRange.MinValueSerializable = "0";
            swiftPlotDiagram2.AxisX.VisualRange.SideMarginsValue = 0D;
            swiftPlotDiagram2.AxisX.WholeRange.Auto = false;
            swiftPlotDiagram2.AxisX.WholeRange.AutoSideMargins = false;
            swiftPlotDiagram2.AxisX.WholeRange.MaxValueSerializable = "1000";
            swiftPlotDiagram2.AxisX.WholeRange.MinValueSerializable = "0";
            swiftPlotDiagram2.AxisX.WholeRange.SideMarginsValue = 0D;
            swiftPlotDiagram2.AxisY.Interlaced = true;
            swiftPlotDiagram2.AxisY.Label.TextPattern = "{V:G}";
            swiftPlotDiagram2.AxisY.Title.Font = ((System.Drawing.Font)(resource.GetObject("resource.Font4")));
            swiftPlotDiagram2.AxisY.Title.Text = resource.GetString("resource.Text4");
            swiftPlotDiagram2.AxisY.Title.Visibility = DevExpress.Utils.DefaultBoolean.Default;
            swiftPlotDiagram2.AxisY.VisibleInPanesSerializable = "-1";
            swiftPlotDiagram2.AxisY.VisualRange.Auto = false;
            swiftPlotDiagram2.AxisY.VisualRange.MaxValueSerializable = "25000";
            swiftPlotDiagram2.AxisY.VisualRange.MinValueSerializable = "-25000";
            swiftPlotDiagram2.AxisY.WholeRange.Auto = false;
            swiftPlotDiagram2.AxisY.WholeRange.MaxValueSerializable = "100000";
            swiftPlotDiagram2.AxisY.WholeRange.MinValueSerializable = "-100000";
            swiftPlotDiagram2.DefaultPane.ScrollBarOptions.BarThickness = 10;
            swiftPlotDiagram2.EnableAxisXScrolling = true;
            swiftPlotDiagram2.EnableAxisXZooming = true;
            swiftPlotDiagram2.EnableAxisYScrolling = true;
            swiftPlotDiagram2.EnableAxisYZooming = true;
            xyDiagramPane2.Name = "Pane Voltage";
            xyDiagramPane2.PaneID = 0;
            xyDiagramPane2.ScrollBarOptions.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(240)))), ((int)(((byte)(244)))));
            xyDiagramPane2.ScrollBarOptions.BarColor = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(226)))), ((int)(((byte)(233)))));
            xyDiagramPane2.ScrollBarOptions.BarThickness = 10;
            xyDiagramPane2.ScrollBarOptions.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(125)))), ((int)(((byte)(151)))), ((int)(((byte)(176)))));
            xyDiagramPane2.Visible = false;
            swiftPlotDiagram2.Panes.AddRange(new DevExpress.XtraCharts.XYDiagramPane[] {
            xyDiagramPane2});
            swiftPlotDiagramSecondaryAxisY2.AxisID = 0;
            swiftPlotDiagramSecondaryAxisY2.Label.TextPattern = "{V:G}";
            swiftPlotDiagramSecondaryAxisY2.Name = "Secondary AxisY 1";
            swiftPlotDiagramSecondaryAxisY2.Title.Font = ((System.Drawing.Font)(resource.GetObject("resource.Font5")));
            swiftPlotDiagramSecondaryAxisY2.Title.Text = resource.GetString("resource.Text5");
            swiftPlotDiagramSecondaryAxisY2.Title.Visibility = DevExpress.Utils.DefaultBoolean.Default;
            swiftPlotDiagramSecondaryAxisY2.VisibleInPanesSerializable = "-1;0";
            swiftPlotDiagramSecondaryAxisY2.VisualRange.Auto = false;
            swiftPlotDiagramSecondaryAxisY2.VisualRange.MaxValueSerializable = "3000";
            swiftPlotDiagramSecondaryAxisY2.VisualRange.MinValueSerializable = "-3000";
            swiftPlotDiagramSecondaryAxisY2.WholeRange.Auto = false;
            swiftPlotDiagramSecondaryAxisY2.WholeRange.MaxValueSerializable = "10000";
            swiftPlotDiagramSecondaryAxisY2.WholeRange.MinValueSerializable = "-10000";
            swiftPlotDiagram2.SecondaryAxesY.AddRange(new DevExpress.XtraCharts.SwiftPlotDiagramSecondaryAxisY[] {
            swiftPlotDiagramSecondaryAxisY2});
            swiftPlotDiagram2.ZoomingOptions.UseKeyboard = false;
            swiftPlotDiagram2.ZoomingOptions.UseKeyboardWithMouse = false;
            swiftPlotDiagram2.ZoomingOptions.UseMouseWheel = false;
            swiftPlotDiagram2.ZoomingOptions.UseTouchDevice = false;
            this.chartControlA.Diagram = swiftPlotDiagram2;
            this.chartControlA.EmptyChartText.Text = resource.GetString("chartControlA.EmptyChartText.Text");
            this.chartControlA.Legend.Visibility = DevExpress.Utils.DefaultBoolean.False;
            resource.ApplyResources(this.chartControlA, "chartControlA");
            this.chartControlA.Name = "chartControlA";
            this.chartControlA.Padding.Bottom = 3;
            this.chartControlA.Padding.Left = 3;
            this.chartControlA.Padding.Right = 3;
            this.chartControlA.Padding.Top = 3;
            this.chartControlA.PaletteRepository.Add("Palette 1", new DevExpress.XtraCharts.Palette("Palette 1", DevExpress.XtraCharts.PaletteScaleMode.Repeat, new DevExpress.XtraCharts.PaletteEntry[] {
            new DevExpress.XtraCharts.PaletteEntry(System.Drawing.Color.Silver, System.Drawing.Color.Silver)}));
            this.barManager.SetPopupContextMenu(this.chartControlA, this.popupMenuA);
            this.chartControlA.RefreshDataOnRepaint = false;
            series11.ArgumentDataMember = "Values.Argument";
            series11.DataSource = this.waveformBindingSource;
            resource.ApplyResources(series11, "series11");
            series11.ValueDataMembersSerializable = "Values.Value";
            swiftPlotSeriesView12.Antialiasing = true;
            swiftPlotSeriesView12.LineStyle.Thickness = 2;
            series11.View = swiftPlotSeriesView12;
            series12.ArgumentDataMember = "Values.Argument";
            series12.DataSource = this.waveformBindingSource;
            resource.ApplyResources(series12, "series12");
            series12.ValueDataMembersSerializable = "Values.Value";
            swiftPlotSeriesView13.Antialiasing = true;
            swiftPlotSeriesView13.LineStyle.Thickness = 2;
            series12.View = swiftPlotSeriesView13;
            series13.ArgumentDataMember = "Values.Argument";
            series13.DataSource = this.waveformBindingSource;
            resource.ApplyResources(series13, "series13");
            series13.ValueDataMembersSerializable = "Values.Value";
            swiftPlotSeriesView14.Antialiasing = true;
            swiftPlotSeriesView14.LineStyle.Thickness = 2;
            series13.View = swiftPlotSeriesView14;
            series14.ArgumentDataMember = "Values.Argument";
            series14.DataSource = this.waveformBindingSource;
            resource.ApplyResources(series14, "series14");
            series14.ValueDataMembersSerializable = "Values.Value";
            swiftPlotSeriesView15.Antialiasing = true;
            swiftPlotSeriesView15.LineStyle.Thickness = 2;
            series14.View = swiftPlotSeriesView15;
            series15.ArgumentDataMember = "Values.Argument";
            series15.DataSource = this.waveformBindingSource;
            resource.ApplyResources(series15, "series15");
            series15.ValueDataMembersSerializable = "Values.Value";
            swiftPlotSeriesView16.Antialiasing = true;
            swiftPlotSeriesView16.LineStyle.Thickness = 2;
            series15.View = swiftPlotSeriesView16;
            series16.ArgumentDataMember = "Values.Argument";
            series16.DataSource = this.waveformBindingSource;
            resource.ApplyResources(series16, "series16");
            series16.ValueDataMembersSerializable = "Values.Value";
            swiftPlotSeriesView17.Antialiasing = true;
            swiftPlotSeriesView17.AxisYName = "Secondary AxisY 1";
            swiftPlotSeriesView17.LineStyle.Thickness = 2;
            series16.View = swiftPlotSeriesView17;
            series17.ArgumentDataMember = "Values.Argument";
            series17.DataSource = this.waveformBindingSource;
            resource.ApplyResources(series17, "series17");
            series17.ValueDataMembersSerializable = "Values.Value";
            swiftPlotSeriesView18.Antialiasing = true;
            swiftPlotSeriesView18.AxisYName = "Secondary AxisY 1";
            swiftPlotSeriesView18.LineStyle.Thickness = 2;
            series17.View = swiftPlotSeriesView18;
            series18.ArgumentDataMember = "Values.Argument";
            series18.DataSource = this.waveformBindingSource;
            resource.ApplyResources(series18, "series18");
            series18.ValueDataMembersSerializable = "Values.Value";
            swiftPlotSeriesView19.Antialiasing = true;
            swiftPlotSeriesView19.AxisYName = "Secondary AxisY 1";
            swiftPlotSeriesView19.LineStyle.Thickness = 2;
            series18.View = swiftPlotSeriesView19;
            series19.ArgumentDataMember = "Values.Argument";
            series19.DataSource = this.waveformBindingSource;
            resource.ApplyResources(series19, "series19");
            series19.ShowInLegend = false;
            series19.ValueDataMembersSerializable = "Values.Value";
            series19.View = swiftPlotSeriesView20;
            series20.ArgumentDataMember = "Values.Argument";
            series20.DataSource = this.waveformBindingSource;
            resource.ApplyResources(series20, "series20");
            series20.ShowInLegend = false;
            series20.ValueDataMembersSerializable = "Values.Value";
            swiftPlotSeriesView21.AxisYName = "Secondary AxisY 1";
            swiftPlotSeriesView21.PaneName = "Pane Voltage";
            series20.View = swiftPlotSeriesView21;
            this.chartControlA.SeriesSerializable = new DevExpress.XtraCharts.Series[] {
        series11,
        series12,
        series13,
        series14,
        series15,
        series16,
        series17,
        series18,
        series19,
        series20};
            swiftPlotSeriesView22.LineStyle.Thickness = 2;
            this.chartControlA.SeriesTemplate.View = swiftPlotSeriesView22;
            this.chartControlA.SmallChartText.Font = ((System.Drawing.Font)(resource.GetObject("chartControlA.SmallChartText.Font")));
            this.chartControlA.ObjectSelected += new DevExpress.XtraCharts.HotTrackEventHandler(this.chartControlA_ObjectSelected);
            this.chartControlA.QueryCursor += new DevExpress.XtraCharts.QueryCursorEventHandler(this.chartControlA_QueryCursor);
            this.chartControlA.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.chartControlA_MouseDoubleClick);
            this.chartControlA.MouseDown += new System.Windows.Forms.MouseEventHandler(this.chartControlA_MouseDown);
            this.chartControlA.MouseMove += new System.Windows.Forms.MouseEventHandler(this.chartControlA_MouseMove);
            this.chartControlA.MouseUp += new System.Windows.Forms.MouseEventHandler(this.chartControlA_MouseUp);
            // 
            // trackBarControlPreTriggerA
            // 
            resource.ApplyResources(this.trackBarControlPreTriggerA, "trackBarControlPreTriggerA");
            this.trackBarControlPreTriggerA.Name = "trackBarControlPreTriggerA";
            this.trackBarControlPreTriggerA.Properties.DistanceFromTickToLabel = -10;
            this.trackBarControlPreTriggerA.Properties.LabelAppearance.ForeColor = ((System.Drawing.Color)(resource.GetObject("trackBarControlPreTriggerA.Properties.LabelAppearance.ForeColor")));
            this.trackBarControlPreTriggerA.Properties.LabelAppearance.Options.UseForeColor = true;
            this.trackBarControlPreTriggerA.Properties.LabelAppearance.Options.UseTextOptions = true;
            this.trackBarControlPreTriggerA.Properties.LabelAppearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;

            resource.ApplyResources(trackBarLabel1, "trackBarLabel1");
            resource.ApplyResources(trackBarLabel2, "trackBarLabel2");
            trackBarLabel2.Value = 10;
            resource.ApplyResources(trackBarLabel3, "trackBarLabel3");
            trackBarLabel3.Value = 20;
            resource.ApplyResources(trackBarLabel4, "trackBarLabel4");
            trackBarLabel4.Value = 30;
            resource.ApplyResources(trackBarLabel5, "trackBarLabel5");
            trackBarLabel5.Value = 40;
            resource.ApplyResources(trackBarLabel6, "trackBarLabel6");
            trackBarLabel6.Value = 50;
            resource.ApplyResources(trackBarLabel7, "trackBarLabel7");
            trackBarLabel7.Value = 60;
            resource.ApplyResources(trackBarLabel8, "trackBarLabel8");
            trackBarLabel8.Value = 70;
            resource.ApplyResources(trackBarLabel9, "trackBarLabel9");
            trackBarLabel9.Value = 80;
            resource.ApplyResources(trackBarLabel10, "trackBarLabel10");
            trackBarLabel10.Value = 90;
            resource.ApplyResources(trackBarLabel11, "trackBarLabel11");
            trackBarLabel11.Value = 100;
            this.trackBarControlPreTriggerA.Properties.Labels.AddRange(new DevExpress.XtraEditors.Repository.TrackBarLabel[] {
            trackBarLabel1,
            trackBarLabel2,
            trackBarLabel3,
            trackBarLabel4,
            trackBarLabel5,
            trackBarLabel6,
            trackBarLabel7,
            trackBarLabel8,
            trackBarLabel9,
            trackBarLabel10,
            trackBarLabel11});
            this.trackBarControlPreTriggerA.Properties.LargeChange = 10;
            this.trackBarControlPreTriggerA.Properties.Maximum = 100;
            this.trackBarControlPreTriggerA.Properties.ShowLabels = true;
            this.trackBarControlPreTriggerA.Properties.ShowValueToolTip = true;
            this.trackBarControlPreTriggerA.Properties.TickFrequency = 10;
            this.trackBarControlPreTriggerA.StyleController = this.layoutControl;
            this.trackBarControlPreTriggerA.Value = 50;
            this.trackBarControlPreTriggerA.EditValueChanged += new System.EventHandler(this.trackBarControlPreTrigger_EditValueChanged);
            // 
            // trackBarControlPreTriggerB
            // 
            resource.ApplyResources(this.trackBarControlPreTriggerB, "trackBarControlPreTriggerB");
            this.trackBarControlPreTriggerB.Name = "trackBarControlPreTriggerB";
            this.trackBarControlPreTriggerB.Properties.DistanceFromTickToLabel = -10;
            this.trackBarControlPreTriggerB.Properties.LabelAppearance.ForeColor = ((System.Drawing.Color)(resource.GetObject("trackBarControlPreTriggerB.Properties.LabelAppearance.ForeColor")));
            this.trackBarControlPreTriggerB.Properties.LabelAppearance.Options.UseForeColor = true;
            this.trackBarControlPreTriggerB.Properties.LabelAppearance.Options.UseTextOptions = true;
            this.trackBarControlPreTriggerB.Properties.LabelAppearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;

            resource.ApplyResources(trackBarLabel12, "trackBarLabel12");
            resource.ApplyResources(trackBarLabel13, "trackBarLabel13");
            trackBarLabel13.Value = 10;
            resource.ApplyResources(trackBarLabel14, "trackBarLabel14");
            trackBarLabel14.Value = 20;
            resource.ApplyResources(trackBarLabel15, "trackBarLabel15");
            trackBarLabel15.Value = 30;
            resource.ApplyResources(trackBarLabel16, "trackBarLabel16");
            trackBarLabel16.Value = 40;
            resource.ApplyResources(trackBarLabel17, "trackBarLabel17");
            trackBarLabel17.Value = 50;
            resource.ApplyResources(trackBarLabel18, "trackBarLabel18");
            trackBarLabel18.Value = 60;
            resource.ApplyResources(trackBarLabel19, "trackBarLabel19");
            trackBarLabel19.Value = 70;
            resource.ApplyResources(trackBarLabel20, "trackBarLabel20");
            trackBarLabel20.Value = 80;
            resource.ApplyResources(trackBarLabel21, "trackBarLabel21");
            trackBarLabel21.Value = 90;
            resource.ApplyResources(trackBarLabel22, "trackBarLabel22");
            trackBarLabel22.Value = 100;
            this.trackBarControlPreTriggerB.Properties.Labels.AddRange(new DevExpress.XtraEditors.Repository.TrackBarLabel[] {
            trackBarLabel12,
            trackBarLabel13,
            trackBarLabel14,
            trackBarLabel15,
            trackBarLabel16,
            trackBarLabel17,
            trackBarLabel18,
            trackBarLabel19,
            trackBarLabel20,
            trackBarLabel21,
            trackBarLabel22});
            this.trackBarControlPreTriggerB.Properties.LargeChange = 10;
            this.trackBarControlPreTriggerB.Properties.Maximum = 100;
            this.trackBarControlPreTriggerB.Properties.ShowLabels = true;
            this.trackBarControlPreTriggerB.Properties.ShowValueToolTip = true;
            this.trackBarControlPreTriggerB.Properties.TickFrequency = 10;
            this.trackBarControlPreTriggerB.StyleController = this.layoutControl;
            this.trackBarControlPreTriggerB.Value = 50;
            this.trackBarControlPreTriggerB.EditValueChanged += new System.EventHandler(this.trackBarControlPreTrigger_EditValueChanged);
            // 
            // comboBoxEditTriggerB
            // 
            resource.ApplyResources(this.comboBoxEditTriggerB, "comboBoxEditTriggerB");
            this.comboBoxEditTriggerB.Name = "comboBoxEditTriggerB";
            this.comboBoxEditTriggerB.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resource.GetObject("comboBoxEditTriggerB.Properties.Buttons"))))});
            this.comboBoxEditTriggerB.Properties.Items.AddRange(new object[] {
            resource.GetString("comboBoxEditTriggerB.Properties.Items"),
            resource.GetString("comboBoxEditTriggerB.Properties.Items1"),
            resource.GetString("comboBoxEditTriggerB.Properties.Items2"),
            resource.GetString("comboBoxEditTriggerB.Properties.Items3"),
            resource.GetString("comboBoxEditTriggerB.Properties.Items4"),
            resource.GetString("comboBoxEditTriggerB.Properties.Items5"),
            resource.GetString("comboBoxEditTriggerB.Properties.Items6"),
            resource.GetString("comboBoxEditTriggerB.Properties.Items7"),
            resource.GetString("comboBoxEditTriggerB.Properties.Items8"),
            resource.GetString("comboBoxEditTriggerB.Properties.Items9"),
            resource.GetString("comboBoxEditTriggerB.Properties.Items10"),
            resource.GetString("comboBoxEditTriggerB.Properties.Items11"),
            resource.GetString("comboBoxEditTriggerB.Properties.Items12"),
            resource.GetString("comboBoxEditTriggerB.Properties.Items13"),
            resource.GetString("comboBoxEditTriggerB.Properties.Items14"),
            resource.GetString("comboBoxEditTriggerB.Properties.Items15"),
            resource.GetString("comboBoxEditTriggerB.Properties.Items16"),
            resource.GetString("comboBoxEditTriggerB.Properties.Items17"),
            resource.GetString("comboBoxEditTriggerB.Properties.Items18"),
            resource.GetString("comboBoxEditTriggerB.Properties.Items19"),
            resource.GetString("comboBoxEditTriggerB.Properties.Items20"),
            resource.GetString("comboBoxEditTriggerB.Properties.Items21"),
            resource.GetString("comboBoxEditTriggerB.Properties.Items22"),
            resource.GetString("comboBoxEditTriggerB.Properties.Items23"),
            resource.GetString("comboBoxEditTriggerB.Properties.Items24"),
            resource.GetString("comboBoxEditTriggerB.Properties.Items25"),
            resource.GetString("comboBoxEditTriggerB.Properties.Items26"),
            resource.GetString("comboBoxEditTriggerB.Properties.Items27"),
            resource.GetString("comboBoxEditTriggerB.Properties.Items28"),
            resource.GetString("comboBoxEditTriggerB.Properties.Items29"),
            resource.GetString("comboBoxEditTriggerB.Properties.Items30"),
            resource.GetString("comboBoxEditTriggerB.Properties.Items31"),
            resource.GetString("comboBoxEditTriggerB.Properties.Items32"),
            resource.GetString("comboBoxEditTriggerB.Properties.Items33"),
            resource.GetString("comboBoxEditTriggerB.Properties.Items34"),
            resource.GetString("comboBoxEditTriggerB.Properties.Items35"),
            resource.GetString("comboBoxEditTriggerB.Properties.Items36"),
            resource.GetString("comboBoxEditTriggerB.Properties.Items37"),
            resource.GetString("comboBoxEditTriggerB.Properties.Items38"),
            resource.GetString("comboBoxEditTriggerB.Properties.Items39"),
            resource.GetString("comboBoxEditTriggerB.Properties.Items40"),
            resource.GetString("comboBoxEditTriggerB.Properties.Items41")});
            this.comboBoxEditTriggerB.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboBoxEditTriggerB.StyleController = this.layoutControl;
            this.comboBoxEditTriggerB.SelectedIndexChanged += new System.EventHandler(this.comboBoxEditTrigger_SelectedIndexChanged);
            // 
            // comboBoxEditTriggerA
            // 
            resource.ApplyResources(this.comboBoxEditTriggerA, "comboBoxEditTriggerA");
            this.comboBoxEditTriggerA.Name = "comboBoxEditTriggerA";
            this.comboBoxEditTriggerA.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resource.GetObject("comboBoxEditTriggerA.Properties.Buttons"))))});
            this.comboBoxEditTriggerA.Properties.Items.AddRange(new object[] {
            resource.GetString("comboBoxEditTriggerA.Properties.Items"),
            resource.GetString("comboBoxEditTriggerA.Properties.Items1"),
            resource.GetString("comboBoxEditTriggerA.Properties.Items2"),
            resource.GetString("comboBoxEditTriggerA.Properties.Items3"),
            resource.GetString("comboBoxEditTriggerA.Properties.Items4"),
            resource.GetString("comboBoxEditTriggerA.Properties.Items5"),
            resource.GetString("comboBoxEditTriggerA.Properties.Items6"),
            resource.GetString("comboBoxEditTriggerA.Properties.Items7"),
            resource.GetString("comboBoxEditTriggerA.Properties.Items8"),
            resource.GetString("comboBoxEditTriggerA.Properties.Items9"),
            resource.GetString("comboBoxEditTriggerA.Properties.Items10"),
            resource.GetString("comboBoxEditTriggerA.Properties.Items11"),
            resource.GetString("comboBoxEditTriggerA.Properties.Items12"),
            resource.GetString("comboBoxEditTriggerA.Properties.Items13"),
            resource.GetString("comboBoxEditTriggerA.Properties.Items14"),
            resource.GetString("comboBoxEditTriggerA.Properties.Items15"),
            resource.GetString("comboBoxEditTriggerA.Properties.Items16"),
            resource.GetString("comboBoxEditTriggerA.Properties.Items17"),
            resource.GetString("comboBoxEditTriggerA.Properties.Items18"),
            resource.GetString("comboBoxEditTriggerA.Properties.Items19"),
            resource.GetString("comboBoxEditTriggerA.Properties.Items20"),
            resource.GetString("comboBoxEditTriggerA.Properties.Items21"),
            resource.GetString("comboBoxEditTriggerA.Properties.Items22"),
            resource.GetString("comboBoxEditTriggerA.Properties.Items23"),
            resource.GetString("comboBoxEditTriggerA.Properties.Items24"),
            resource.GetString("comboBoxEditTriggerA.Properties.Items25"),
            resource.GetString("comboBoxEditTriggerA.Properties.Items26"),
            resource.GetString("comboBoxEditTriggerA.Properties.Items27"),
            resource.GetString("comboBoxEditTriggerA.Properties.Items28"),
            resource.GetString("comboBoxEditTriggerA.Properties.Items29"),
            resource.GetString("comboBoxEditTriggerA.Properties.Items30"),
            resource.GetString("comboBoxEditTriggerA.Properties.Items31"),
            resource.GetString("comboBoxEditTriggerA.Properties.Items32"),
            resource.GetString("comboBoxEditTriggerA.Properties.Items33"),
            resource.GetString("comboBoxEditTriggerA.Properties.Items34"),
            resource.GetString("comboBoxEditTriggerA.Properties.Items35"),
            resource.GetString("comboBoxEditTriggerA.Properties.Items36"),
            resource.GetString("comboBoxEditTriggerA.Properties.Items37"),
            resource.GetString("comboBoxEditTriggerA.Properties.Items38"),
            resource.GetString("comboBoxEditTriggerA.Properties.Items39"),
            resource.GetString("comboBoxEditTriggerA.Properties.Items40"),
            resource.GetString("comboBoxEditTriggerA.Properties.Items41")});
            this.comboBoxEditTriggerA.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboBoxEditTriggerA.StyleController = this.layoutControl;
            this.comboBoxEditTriggerA.SelectedIndexChanged += new System.EventHandler(this.comboBoxEditTrigger_SelectedIndexChanged);
            // 
            // standaloneBarDockControl2
            // 
            this.standaloneBarDockControl2.CausesValidation = false;
            resource.ApplyResources(this.standaloneBarDockControl2, "standaloneBarDockControl2");
            this.standaloneBarDockControl2.Name = "standaloneBarDockControl2";
            // 
            // legendA
            // 
            resource.ApplyResources(this.legendA, "legendA");
            this.legendA.MainView = this.gridViewA;
            this.legendA.Name = "legendA";
            this.legendA.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemPictureEditA,
            this.repositoryItemCheckEditOnA,
            this.repositoryItemCheckEditOffA});
            this.legendA.ShowOnlyPredefinedDetails = true;
            this.legendA.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewA});
            // 
            // gridViewA
            // 
            this.gridViewA.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.gridViewA.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colVisibleA,
            this.colImageA,
            this.colNameA});
            this.gridViewA.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
            this.gridViewA.GridControl = this.legendA;
            this.gridViewA.Images = this.imageCheckBoxStates;
            this.gridViewA.Name = "gridViewA";
            this.gridViewA.OptionsCustomization.AllowColumnMoving = false;
            this.gridViewA.OptionsCustomization.AllowColumnResizing = false;
            this.gridViewA.OptionsCustomization.AllowSort = false;
            this.gridViewA.OptionsFilter.AllowColumnMRUFilterList = false;
            this.gridViewA.OptionsFilter.AllowFilterEditor = false;
            this.gridViewA.OptionsFilter.AllowFilterIncrementalSearch = false;
            this.gridViewA.OptionsFilter.AllowMRUFilterList = false;
            this.gridViewA.OptionsLayout.Columns.AddNewColumns = false;
            this.gridViewA.OptionsLayout.Columns.RemoveOldColumns = false;
            this.gridViewA.OptionsMenu.EnableColumnMenu = false;
            this.gridViewA.OptionsMenu.EnableFooterMenu = false;
            this.gridViewA.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridViewA.OptionsSelection.EnableAppearanceHideSelection = false;
            this.gridViewA.OptionsSelection.UseIndicatorForSelection = false;
            this.gridViewA.OptionsView.GroupFooterShowMode = DevExpress.XtraGrid.Views.Grid.GroupFooterShowMode.Hidden;
            this.gridViewA.OptionsView.ShowColumnHeaders = false;
            this.gridViewA.OptionsView.ShowDetailButtons = false;
            this.gridViewA.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gridViewA.OptionsView.ShowGroupExpandCollapseButtons = false;
            this.gridViewA.OptionsView.ShowGroupPanel = false;
            this.gridViewA.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.True;
            this.gridViewA.OptionsView.ShowIndicator = false;
            this.gridViewA.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
            this.gridViewA.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(this.gridViewA_RowCellStyle);
            this.gridViewA.CustomRowCellEdit += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.gridViewA_CustomRowCellEdit);
            this.gridViewA.CustomUnboundColumnData += new DevExpress.XtraGrid.Views.Base.CustomColumnDataEventHandler(this.gridView_CustomUnboundColumnData);
            // 
            // colVisibleA
            // 
            resource.ApplyResources(this.colVisibleA, "colVisibleA");
            this.colVisibleA.ColumnEdit = this.repositoryItemCheckEditOnA;
            this.colVisibleA.FieldName = "Visible";
            this.colVisibleA.Name = "colVisibleA";
            this.colVisibleA.OptionsFilter.AllowAutoFilter = false;
            this.colVisibleA.OptionsFilter.AllowFilter = false;
            // 
            // repositoryItemCheckEditOnA
            // 
            resource.ApplyResources(this.repositoryItemCheckEditOnA, "repositoryItemCheckEditOnA");
            this.repositoryItemCheckEditOnA.Name = "repositoryItemCheckEditOnA";
            this.repositoryItemCheckEditOnA.EditValueChanged += new System.EventHandler(this.repositoryItemCheckEditOnA_EditValueChanged);
            // 
            // colImageA
            // 
            resource.ApplyResources(this.colImageA, "colImageA");
            this.colImageA.ColumnEdit = this.repositoryItemPictureEditA;
            this.colImageA.FieldName = "Image";
            this.colImageA.Name = "colImageA";
            this.colImageA.OptionsColumn.AllowEdit = false;
            this.colImageA.OptionsFilter.AllowAutoFilter = false;
            this.colImageA.OptionsFilter.AllowFilter = false;
            this.colImageA.UnboundType = DevExpress.Data.UnboundColumnType.Object;
            // 
            // repositoryItemPictureEditA
            // 
            this.repositoryItemPictureEditA.Name = "repositoryItemPictureEditA";
            this.repositoryItemPictureEditA.PictureStoreMode = DevExpress.XtraEditors.Controls.PictureStoreMode.Image;
            // 
            // colNameA
            // 
            resource.ApplyResources(this.colNameA, "colNameA");
            this.colNameA.FieldName = "LegendText";
            this.colNameA.Name = "colNameA";
            this.colNameA.OptionsColumn.AllowEdit = false;
            this.colNameA.OptionsFilter.AllowAutoFilter = false;
            this.colNameA.OptionsFilter.AllowFilter = false;
            // 
            // repositoryItemCheckEditOffA
            // 
            this.repositoryItemCheckEditOffA.AppearanceReadOnly.BackColor = ((System.Drawing.Color)(resource.GetObject("repositoryItemCheckEditOffA.AppearanceReadOnly.BackColor")));
            this.repositoryItemCheckEditOffA.AppearanceReadOnly.BorderColor = ((System.Drawing.Color)(resource.GetObject("repositoryItemCheckEditOffA.AppearanceReadOnly.BorderColor")));
            this.repositoryItemCheckEditOffA.AppearanceReadOnly.Options.UseBackColor = true;
            this.repositoryItemCheckEditOffA.AppearanceReadOnly.Options.UseBorderColor = true;
            resource.ApplyResources(this.repositoryItemCheckEditOffA, "repositoryItemCheckEditOffA");
            this.repositoryItemCheckEditOffA.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.UserDefined;
            this.repositoryItemCheckEditOffA.ImageIndexChecked = 1;
            this.repositoryItemCheckEditOffA.ImageIndexGrayed = 1;
            this.repositoryItemCheckEditOffA.ImageIndexUnchecked = 1;
            this.repositoryItemCheckEditOffA.Images = this.imageCheckBoxStates;
            this.repositoryItemCheckEditOffA.Name = "repositoryItemCheckEditOffA";
            this.repositoryItemCheckEditOffA.ReadOnly = true;
            // 
            // standaloneBarDockControl1
            // 
            this.standaloneBarDockControl1.CausesValidation = false;
            resource.ApplyResources(this.standaloneBarDockControl1, "standaloneBarDockControl1");
            this.standaloneBarDockControl1.Name = "standaloneBarDockControl1";
            // 
            // layoutControlGroup
            // 
            resource.ApplyResources(this.layoutControlGroup, "layoutControlGroup");
            this.layoutControlGroup.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup.GroupBordersVisible = false;
            this.layoutControlGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlGroupA,
            this.layoutControlGroupB,
            this.layoutControlGroupParameter,
            this.splitterItem1});
            this.layoutControlGroup.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup.Name = "Root";
            this.layoutControlGroup.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup.Size = new System.Drawing.Size(1131, 1057);
            this.layoutControlGroup.TextVisible = false;
            // 
            // layoutControlGroupA
            // 
            resource.ApplyResources(this.layoutControlGroupA, "layoutControlGroupA");
            this.layoutControlGroupA.ExpandButtonMode = DevExpress.Utils.Controls.ExpandButtonMode.Inverted;
            this.layoutControlGroupA.ExpandButtonVisible = true;
            this.layoutControlGroupA.ExpandOnDoubleClick = true;
            this.layoutControlGroupA.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem4,
            this.layoutControlItem6,
            this.layoutControlItem2});
            this.layoutControlGroupA.Location = new System.Drawing.Point(0, 267);
            this.layoutControlGroupA.Name = "layoutControlGroupA";
            this.layoutControlGroupA.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroupA.Size = new System.Drawing.Size(1131, 392);
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.standaloneBarDockControl1;
            resource.ApplyResources(this.layoutControlItem4, "layoutControlItem4");
            this.layoutControlItem4.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new System.Drawing.Size(1123, 45);
            this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem4.TextVisible = false;
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Control = this.chartControlA;
            resource.ApplyResources(this.layoutControlItem6, "layoutControlItem6");
            this.layoutControlItem6.Location = new System.Drawing.Point(0, 45);
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem6.Size = new System.Drawing.Size(1032, 316);
            this.layoutControlItem6.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem6.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.legendA;
            resource.ApplyResources(this.layoutControlItem2, "layoutControlItem2");
            this.layoutControlItem2.Location = new System.Drawing.Point(1032, 45);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(91, 316);
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // layoutControlGroupB
            // 
            resource.ApplyResources(this.layoutControlGroupB, "layoutControlGroupB");
            this.layoutControlGroupB.ExpandButtonMode = DevExpress.Utils.Controls.ExpandButtonMode.Inverted;
            this.layoutControlGroupB.ExpandButtonVisible = true;
            this.layoutControlGroupB.ExpandOnDoubleClick = true;
            this.layoutControlGroupB.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem5,
            this.layoutControlItem1,
            this.layoutControlItem3});
            this.layoutControlGroupB.Location = new System.Drawing.Point(0, 665);
            this.layoutControlGroupB.Name = "layoutControlGroupB";
            this.layoutControlGroupB.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroupB.Size = new System.Drawing.Size(1131, 392);
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.standaloneBarDockControl2;
            resource.ApplyResources(this.layoutControlItem5, "layoutControlItem5");
            this.layoutControlItem5.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Size = new System.Drawing.Size(1123, 37);
            this.layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem5.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.chartControlB;
            resource.ApplyResources(this.layoutControlItem1, "layoutControlItem1");
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 37);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(1032, 324);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.legendB;
            resource.ApplyResources(this.layoutControlItem3, "layoutControlItem3");
            this.layoutControlItem3.Location = new System.Drawing.Point(1032, 37);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(91, 324);
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // layoutControlGroupParameter
            // 
            resource.ApplyResources(this.layoutControlGroupParameter, "layoutControlGroupParameter");
            this.layoutControlGroupParameter.ExpandButtonMode = DevExpress.Utils.Controls.ExpandButtonMode.Inverted;
            this.layoutControlGroupParameter.ExpandButtonVisible = true;
            this.layoutControlGroupParameter.ExpandOnDoubleClick = true;
            this.layoutControlGroupParameter.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlGroupParameterA,
            this.layoutControlGroupParameterB});
            this.layoutControlGroupParameter.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroupParameter.Name = "layoutControlGroupParameter";
            this.layoutControlGroupParameter.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroupParameter.Size = new System.Drawing.Size(1131, 267);
            // 
            // layoutControlGroupParameterA
            // 
            this.layoutControlGroupParameterA.CaptionImage = ((System.Drawing.Image)(resource.GetObject("layoutControlGroupParameterA.CaptionImage")));
            this.layoutControlGroupParameterA.CaptionImageIndex = 0;
            resource.ApplyResources(this.layoutControlGroupParameterA, "layoutControlGroupParameterA");
            this.layoutControlGroupParameterA.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItemTriggerA,
            this.layoutControlItemPreTriggerA});
            this.layoutControlGroupParameterA.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroupParameterA.Name = "layoutControlGroupParameterA";
            this.layoutControlGroupParameterA.Size = new System.Drawing.Size(1123, 118);
            // 
            // layoutControlItemTriggerA
            // 
            this.layoutControlItemTriggerA.Control = this.comboBoxEditTriggerA;
            resource.ApplyResources(this.layoutControlItemTriggerA, "layoutControlItemTriggerA");
            this.layoutControlItemTriggerA.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItemTriggerA.Name = "layoutControlItemTriggerA";
            this.layoutControlItemTriggerA.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 10, 2, 2);
            this.layoutControlItemTriggerA.Size = new System.Drawing.Size(508, 65);
            this.layoutControlItemTriggerA.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItemTriggerA.TextSize = new System.Drawing.Size(66, 16);
            // 
            // layoutControlItemPreTriggerA
            // 
            this.layoutControlItemPreTriggerA.Control = this.trackBarControlPreTriggerA;
            resource.ApplyResources(this.layoutControlItemPreTriggerA, "layoutControlItemPreTriggerA");
            this.layoutControlItemPreTriggerA.Location = new System.Drawing.Point(508, 0);
            this.layoutControlItemPreTriggerA.MaxSize = new System.Drawing.Size(0, 82);
            this.layoutControlItemPreTriggerA.MinSize = new System.Drawing.Size(97, 65);
            this.layoutControlItemPreTriggerA.Name = "layoutControlItemPreTriggerA";
            this.layoutControlItemPreTriggerA.Size = new System.Drawing.Size(585, 65);
            this.layoutControlItemPreTriggerA.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItemPreTriggerA.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItemPreTriggerA.TextSize = new System.Drawing.Size(66, 16);
            // 
            // layoutControlGroupParameterB
            // 
            this.layoutControlGroupParameterB.CaptionImage = ((System.Drawing.Image)(resource.GetObject("layoutControlGroupParameterB.CaptionImage")));
            this.layoutControlGroupParameterB.CaptionImageIndex = 0;
            resource.ApplyResources(this.layoutControlGroupParameterB, "layoutControlGroupParameterB");
            this.layoutControlGroupParameterB.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItemTriggerB,
            this.layoutControlItemPreTriggerB});
            this.layoutControlGroupParameterB.Location = new System.Drawing.Point(0, 118);
            this.layoutControlGroupParameterB.Name = "layoutControlGroupParameterB";
            this.layoutControlGroupParameterB.Size = new System.Drawing.Size(1123, 118);
            // 
            // layoutControlItemTriggerB
            // 
            this.layoutControlItemTriggerB.Control = this.comboBoxEditTriggerB;
            resource.ApplyResources(this.layoutControlItemTriggerB, "layoutControlItemTriggerB");
            this.layoutControlItemTriggerB.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItemTriggerB.Name = "layoutControlItemTriggerB";
            this.layoutControlItemTriggerB.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 10, 2, 2);
            this.layoutControlItemTriggerB.Size = new System.Drawing.Size(508, 65);
            this.layoutControlItemTriggerB.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItemTriggerB.TextSize = new System.Drawing.Size(66, 16);
            // 
            // layoutControlItemPreTriggerB
            // 
            this.layoutControlItemPreTriggerB.Control = this.trackBarControlPreTriggerB;
            resource.ApplyResources(this.layoutControlItemPreTriggerB, "layoutControlItemPreTriggerB");
            this.layoutControlItemPreTriggerB.Location = new System.Drawing.Point(508, 0);
            this.layoutControlItemPreTriggerB.MaxSize = new System.Drawing.Size(0, 83);
            this.layoutControlItemPreTriggerB.MinSize = new System.Drawing.Size(66, 65);
            this.layoutControlItemPreTriggerB.Name = "layoutControlItemPreTriggerB";
            this.layoutControlItemPreTriggerB.Size = new System.Drawing.Size(585, 65);
            this.layoutControlItemPreTriggerB.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItemPreTriggerB.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItemPreTriggerB.TextSize = new System.Drawing.Size(66, 16);
            // 
            // splitterItem1
            // 
            this.splitterItem1.AllowHotTrack = true;
            resource.ApplyResources(this.splitterItem1, "splitterItem1");
            this.splitterItem1.Location = new System.Drawing.Point(0, 659);
            this.splitterItem1.Name = "splitterItem1";
            this.splitterItem1.Size = new System.Drawing.Size(1131, 6);
            // 
            // barManager
            // 
            this.barManager.AllowCustomization = false;
            this.barManager.AllowQuickCustomization = false;
            this.barManager.AllowShowToolbarsPopup = false;
            this.barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.barA,
            this.barB,
            this.barRight});
            this.barManager.DockControls.Add(this.barDockControlTop);
            this.barManager.DockControls.Add(this.barDockControlBottom);
            this.barManager.DockControls.Add(this.barDockControlLeft);
            this.barManager.DockControls.Add(this.barDockControlRight);
            this.barManager.DockControls.Add(this.standaloneBarDockControl1);
            this.barManager.DockControls.Add(this.standaloneBarDockControl2);
            this.barManager.Form = this;
            this.barManager.Images = this.imagesTriggerStates;
            this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barButtonItemOpenA,
            this.barButtonItemSaveToCsvA,
            this.barButtonItemUploadA,
            this.barEditItemIL1A,
            this.barEditItemIL2A,
            this.barEditItemIL3A,
            this.barEditItemINA,
            this.barEditItemIGA,
            this.barEditItemUL1NA,
            this.barEditItemUL2NA,
            this.barEditItemUL3NA,
            this.barEditItemIL1B,
            this.bCIShowValuesA,
            this.bCIShowLinesA,
            this.bBIResetZoomA,
            this.barButtonItemUploadB,
            this.barEditItemIL2B,
            this.barEditItemIL3B,
            this.barEditItemINB,
            this.barEditItemIGB,
            this.barEditItemUL1NB,
            this.barEditItemUL2NB,
            this.barEditItemUL3NB,
            this.barButtonItemOpenB,
            this.barButtonItemSaveToCsvB,
            this.barButtonItemTogglePaneA,
            this.barButtonItemTogglePaneB,
            this.barCIShowTooltipsB,
            this.barCIShowLinesB,
            this.bBIResetZoomB,
            this.barButtonItemStartAB,
            this.barButtonItemStopA,
            this.barButtonItemStopB,
            this.barButtonItemSync});
            this.barManager.MaxItemId = 52;
            this.barManager.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckEditIL1,
            this.repositoryItemCheckEditIL2,
            this.repositoryItemCheckEditIL3,
            this.repositoryItemCheckEditIN,
            this.repositoryItemCheckEditIG,
            this.repositoryItemCheckEditUL1N,
            this.repositoryItemCheckEditUL2N,
            this.repositoryItemCheckEditUL3N,
            this.repositoryItemCheckEdit1,
            this.repositoryItemGridLookUpEdit1,
            this.repositoryItemCheckEdit2,
            this.repositoryItemGridLookUpEdit2,
            this.repositoryItemCheckEdit3,
            this.repositoryItemCheckEdit6,
            this.repositoryItemCheckEdit7,
            this.repositoryItemCheckEdit8,
            this.repositoryItemCheckEdit9,
            this.repositoryItemCheckEdit10});
            this.barManager.ShowShortcutInScreenTips = false;
            this.barManager.UseAltKeyForMenu = false;
            this.barManager.UseF10KeyForMenu = false;
            // 
            // popupMenuB
            // 
            this.popupMenuB.AllowRibbonQATMenu = false;
            this.popupMenuB.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barCIShowTooltipsB),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCIShowLinesB),
            new DevExpress.XtraBars.LinkPersistInfo(this.bBIResetZoomB)});
            this.popupMenuB.Manager = this.barManager;
            this.popupMenuB.Name = "popupMenuB";
            // 
            // barCIShowTooltipsB
            // 
            this.barCIShowTooltipsB.BindableChecked = true;
            resource.ApplyResources(this.barCIShowTooltipsB, "barCIShowTooltipsB");
            this.barCIShowTooltipsB.Checked = true;
            this.barCIShowTooltipsB.Id = 45;
            this.barCIShowTooltipsB.Name = "barCIShowTooltipsB";
            this.barCIShowTooltipsB.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.barCIShowTooltipsB_ItemClick);
            // 
            // barCIShowLinesB
            // 
            resource.ApplyResources(this.barCIShowLinesB, "barCIShowLinesB");
            this.barCIShowLinesB.Id = 46;
            this.barCIShowLinesB.Name = "barCIShowLinesB";
            this.barCIShowLinesB.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barCIShowLinesB_ItemClick);
            // 
            // bBIResetZoomB
            // 
            resource.ApplyResources(this.bBIResetZoomB, "bBIResetZoomB");
            this.bBIResetZoomB.Id = 47;
            this.bBIResetZoomB.Name = "bBIResetZoomB";
            this.bBIResetZoomB.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bBIResetZoomB_ItemClick);
            // 
            // popupMenuA
            // 
            this.popupMenuA.AllowRibbonQATMenu = false;
            this.popupMenuA.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.bCIShowValuesA),
            new DevExpress.XtraBars.LinkPersistInfo(this.bCIShowLinesA),
            new DevExpress.XtraBars.LinkPersistInfo(this.bBIResetZoomA)});
            this.popupMenuA.Manager = this.barManager;
            this.popupMenuA.Name = "popupMenuA";
            // 
            // bCIShowValuesA
            // 
            this.bCIShowValuesA.BindableChecked = true;
            resource.ApplyResources(this.bCIShowValuesA, "bCIShowValuesA");
            this.bCIShowValuesA.Checked = true;
            this.bCIShowValuesA.Id = 25;
            this.bCIShowValuesA.Name = "bCIShowValuesA";
            this.bCIShowValuesA.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.bCIShowValues_CheckedChanged);
            // 
            // bCIShowLinesA
            // 
            resource.ApplyResources(this.bCIShowLinesA, "bCIShowLinesA");
            this.bCIShowLinesA.Id = 26;
            this.bCIShowLinesA.Name = "bCIShowLinesA";
            this.bCIShowLinesA.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.bCIShowLines_CheckedChanged);
            // 
            // bBIResetZoomA
            // 
            resource.ApplyResources(this.bBIResetZoomA, "bBIResetZoomA");
            this.bBIResetZoomA.Id = 27;
            this.bBIResetZoomA.Name = "bBIResetZoomA";
            this.bBIResetZoomA.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bBIResetZoom_ItemClick);
            // 
            // barA
            // 
            this.barA.BarName = "Toolbar A";
            this.barA.DockCol = 0;
            this.barA.DockRow = 0;
            this.barA.DockStyle = DevExpress.XtraBars.BarDockStyle.Standalone;
            this.barA.FloatLocation = new System.Drawing.Point(269, 238);
            this.barA.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barEditItemIL1A, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barEditItemIL2A),
            new DevExpress.XtraBars.LinkPersistInfo(this.barEditItemIL3A),
            new DevExpress.XtraBars.LinkPersistInfo(this.barEditItemINA),
            new DevExpress.XtraBars.LinkPersistInfo(this.barEditItemIGA),
            new DevExpress.XtraBars.LinkPersistInfo(this.barEditItemUL1NA),
            new DevExpress.XtraBars.LinkPersistInfo(this.barEditItemUL2NA),
            new DevExpress.XtraBars.LinkPersistInfo(this.barEditItemUL3NA),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemUploadA),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemOpenA, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemSaveToCsvA),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemTogglePaneA, true)});
            this.barA.OptionsBar.AllowQuickCustomization = false;
            this.barA.OptionsBar.DisableClose = true;
            this.barA.OptionsBar.DisableCustomization = true;
            this.barA.OptionsBar.DrawBorder = false;
            this.barA.OptionsBar.DrawDragBorder = false;
            this.barA.OptionsBar.UseWholeRow = true;
            this.barA.StandaloneBarDockControl = this.standaloneBarDockControl1;
            resource.ApplyResources(this.barA, "barA");
            // 
            // barEditItemIL1A
            // 
            this.barEditItemIL1A.Edit = this.repositoryItemCheckEditIL1;
            this.barEditItemIL1A.EditValue = false;
            this.barEditItemIL1A.Id = 10;
            this.barEditItemIL1A.ItemAppearance.Disabled.BackColor = ((System.Drawing.Color)(resource.GetObject("barEditItemIL1A.ItemAppearance.Disabled.BackColor")));
            this.barEditItemIL1A.ItemAppearance.Disabled.Options.UseBackColor = true;
            this.barEditItemIL1A.ItemAppearance.Hovered.BackColor = ((System.Drawing.Color)(resource.GetObject("barEditItemIL1A.ItemAppearance.Hovered.BackColor")));
            this.barEditItemIL1A.ItemAppearance.Hovered.Options.UseBackColor = true;
            this.barEditItemIL1A.ItemAppearance.Normal.BackColor = ((System.Drawing.Color)(resource.GetObject("barEditItemIL1A.ItemAppearance.Normal.BackColor")));
            this.barEditItemIL1A.ItemAppearance.Normal.Options.UseBackColor = true;
            this.barEditItemIL1A.ItemAppearance.Pressed.BackColor = ((System.Drawing.Color)(resource.GetObject("barEditItemIL1A.ItemAppearance.Pressed.BackColor")));
            this.barEditItemIL1A.ItemAppearance.Pressed.Options.UseBackColor = true;
            this.barEditItemIL1A.ItemInMenuAppearance.Disabled.BackColor = ((System.Drawing.Color)(resource.GetObject("barEditItemIL1A.ItemInMenuAppearance.Disabled.BackColor")));
            this.barEditItemIL1A.ItemInMenuAppearance.Disabled.Options.UseBackColor = true;
            this.barEditItemIL1A.ItemInMenuAppearance.Hovered.BackColor = ((System.Drawing.Color)(resource.GetObject("barEditItemIL1A.ItemInMenuAppearance.Hovered.BackColor")));
            this.barEditItemIL1A.ItemInMenuAppearance.Hovered.Options.UseBackColor = true;
            this.barEditItemIL1A.ItemInMenuAppearance.Normal.BackColor = ((System.Drawing.Color)(resource.GetObject("barEditItemIL1A.ItemInMenuAppearance.Normal.BackColor")));
            this.barEditItemIL1A.ItemInMenuAppearance.Normal.Options.UseBackColor = true;
            this.barEditItemIL1A.ItemInMenuAppearance.Pressed.BackColor = ((System.Drawing.Color)(resource.GetObject("barEditItemIL1A.ItemInMenuAppearance.Pressed.BackColor")));
            this.barEditItemIL1A.ItemInMenuAppearance.Pressed.Options.UseBackColor = true;
            this.barEditItemIL1A.Name = "barEditItemIL1A";
            this.barEditItemIL1A.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu;
            // 
            // repositoryItemCheckEditIL1
            // 
            this.repositoryItemCheckEditIL1.Appearance.BackColor = ((System.Drawing.Color)(resource.GetObject("repositoryItemCheckEditIL1.Appearance.BackColor")));
            this.repositoryItemCheckEditIL1.Appearance.Options.UseBackColor = true;
            this.repositoryItemCheckEditIL1.AppearanceDisabled.BackColor = ((System.Drawing.Color)(resource.GetObject("repositoryItemCheckEditIL1.AppearanceDisabled.BackColor")));
            this.repositoryItemCheckEditIL1.AppearanceDisabled.Options.UseBackColor = true;
            this.repositoryItemCheckEditIL1.AppearanceFocused.BackColor = ((System.Drawing.Color)(resource.GetObject("repositoryItemCheckEditIL1.AppearanceFocused.BackColor")));
            this.repositoryItemCheckEditIL1.AppearanceFocused.Options.UseBackColor = true;
            this.repositoryItemCheckEditIL1.AppearanceReadOnly.BackColor = ((System.Drawing.Color)(resource.GetObject("repositoryItemCheckEditIL1.AppearanceReadOnly.BackColor")));
            this.repositoryItemCheckEditIL1.AppearanceReadOnly.Options.UseBackColor = true;
            resource.ApplyResources(this.repositoryItemCheckEditIL1, "repositoryItemCheckEditIL1");
            this.repositoryItemCheckEditIL1.Name = "repositoryItemCheckEditIL1";
            // 
            // barEditItemIL2A
            // 
            this.barEditItemIL2A.Edit = this.repositoryItemCheckEditIL2;
            this.barEditItemIL2A.EditValue = false;
            this.barEditItemIL2A.Id = 11;
            this.barEditItemIL2A.Name = "barEditItemIL2A";
            // 
            // repositoryItemCheckEditIL2
            // 
            this.repositoryItemCheckEditIL2.Appearance.BackColor = ((System.Drawing.Color)(resource.GetObject("repositoryItemCheckEditIL2.Appearance.BackColor")));
            this.repositoryItemCheckEditIL2.Appearance.Options.UseBackColor = true;
            this.repositoryItemCheckEditIL2.AppearanceDisabled.BackColor = ((System.Drawing.Color)(resource.GetObject("repositoryItemCheckEditIL2.AppearanceDisabled.BackColor")));
            this.repositoryItemCheckEditIL2.AppearanceDisabled.Options.UseBackColor = true;
            this.repositoryItemCheckEditIL2.AppearanceFocused.BackColor = ((System.Drawing.Color)(resource.GetObject("repositoryItemCheckEditIL2.AppearanceFocused.BackColor")));
            this.repositoryItemCheckEditIL2.AppearanceFocused.Options.UseBackColor = true;
            this.repositoryItemCheckEditIL2.AppearanceReadOnly.BackColor = ((System.Drawing.Color)(resource.GetObject("repositoryItemCheckEditIL2.AppearanceReadOnly.BackColor")));
            this.repositoryItemCheckEditIL2.AppearanceReadOnly.Options.UseBackColor = true;
            resource.ApplyResources(this.repositoryItemCheckEditIL2, "repositoryItemCheckEditIL2");
            this.repositoryItemCheckEditIL2.Name = "repositoryItemCheckEditIL2";
            // 
            // barEditItemIL3A
            // 
            this.barEditItemIL3A.Edit = this.repositoryItemCheckEditIL3;
            this.barEditItemIL3A.EditValue = false;
            this.barEditItemIL3A.Id = 13;
            this.barEditItemIL3A.Name = "barEditItemIL3A";
            // 
            // repositoryItemCheckEditIL3
            // 
            this.repositoryItemCheckEditIL3.Appearance.BackColor = ((System.Drawing.Color)(resource.GetObject("repositoryItemCheckEditIL3.Appearance.BackColor")));
            this.repositoryItemCheckEditIL3.Appearance.Options.UseBackColor = true;
            this.repositoryItemCheckEditIL3.AppearanceDisabled.BackColor = ((System.Drawing.Color)(resource.GetObject("repositoryItemCheckEditIL3.AppearanceDisabled.BackColor")));
            this.repositoryItemCheckEditIL3.AppearanceDisabled.Options.UseBackColor = true;
            this.repositoryItemCheckEditIL3.AppearanceFocused.BackColor = ((System.Drawing.Color)(resource.GetObject("repositoryItemCheckEditIL3.AppearanceFocused.BackColor")));
            this.repositoryItemCheckEditIL3.AppearanceFocused.Options.UseBackColor = true;
            this.repositoryItemCheckEditIL3.AppearanceReadOnly.BackColor = ((System.Drawing.Color)(resource.GetObject("repositoryItemCheckEditIL3.AppearanceReadOnly.BackColor")));
            this.repositoryItemCheckEditIL3.AppearanceReadOnly.Options.UseBackColor = true;
            resource.ApplyResources(this.repositoryItemCheckEditIL3, "repositoryItemCheckEditIL3");
            this.repositoryItemCheckEditIL3.Name = "repositoryItemCheckEditIL3";
            // 
            // barEditItemINA
            // 
            this.barEditItemINA.Edit = this.repositoryItemCheckEditIN;
            this.barEditItemINA.EditValue = false;
            this.barEditItemINA.Id = 14;
            this.barEditItemINA.Name = "barEditItemINA";
            // 
            // repositoryItemCheckEditIN
            // 
            this.repositoryItemCheckEditIN.Appearance.BackColor = ((System.Drawing.Color)(resource.GetObject("repositoryItemCheckEditIN.Appearance.BackColor")));
            this.repositoryItemCheckEditIN.Appearance.Options.UseBackColor = true;
            this.repositoryItemCheckEditIN.AppearanceDisabled.BackColor = ((System.Drawing.Color)(resource.GetObject("repositoryItemCheckEditIN.AppearanceDisabled.BackColor")));
            this.repositoryItemCheckEditIN.AppearanceDisabled.Options.UseBackColor = true;
            this.repositoryItemCheckEditIN.AppearanceFocused.BackColor = ((System.Drawing.Color)(resource.GetObject("repositoryItemCheckEditIN.AppearanceFocused.BackColor")));
            this.repositoryItemCheckEditIN.AppearanceFocused.Options.UseBackColor = true;
            this.repositoryItemCheckEditIN.AppearanceReadOnly.BackColor = ((System.Drawing.Color)(resource.GetObject("repositoryItemCheckEditIN.AppearanceReadOnly.BackColor")));
            this.repositoryItemCheckEditIN.AppearanceReadOnly.Options.UseBackColor = true;
            resource.ApplyResources(this.repositoryItemCheckEditIN, "repositoryItemCheckEditIN");
            this.repositoryItemCheckEditIN.Name = "repositoryItemCheckEditIN";
            // 
            // barEditItemIGA
            // 
            this.barEditItemIGA.Edit = this.repositoryItemCheckEditIG;
            this.barEditItemIGA.EditValue = false;
            this.barEditItemIGA.Id = 15;
            this.barEditItemIGA.Name = "barEditItemIGA";
            // 
            // repositoryItemCheckEditIG
            // 
            this.repositoryItemCheckEditIG.Appearance.BackColor = ((System.Drawing.Color)(resource.GetObject("repositoryItemCheckEditIG.Appearance.BackColor")));
            this.repositoryItemCheckEditIG.Appearance.Options.UseBackColor = true;
            this.repositoryItemCheckEditIG.AppearanceDisabled.BackColor = ((System.Drawing.Color)(resource.GetObject("repositoryItemCheckEditIG.AppearanceDisabled.BackColor")));
            this.repositoryItemCheckEditIG.AppearanceDisabled.Options.UseBackColor = true;
            this.repositoryItemCheckEditIG.AppearanceFocused.BackColor = ((System.Drawing.Color)(resource.GetObject("repositoryItemCheckEditIG.AppearanceFocused.BackColor")));
            this.repositoryItemCheckEditIG.AppearanceFocused.Options.UseBackColor = true;
            this.repositoryItemCheckEditIG.AppearanceReadOnly.BackColor = ((System.Drawing.Color)(resource.GetObject("repositoryItemCheckEditIG.AppearanceReadOnly.BackColor")));
            this.repositoryItemCheckEditIG.AppearanceReadOnly.Options.UseBackColor = true;
            resource.ApplyResources(this.repositoryItemCheckEditIG, "repositoryItemCheckEditIG");
            this.repositoryItemCheckEditIG.Name = "repositoryItemCheckEditIG";
            // 
            // barEditItemUL1NA
            // 
            this.barEditItemUL1NA.AllowHtmlText = DevExpress.Utils.DefaultBoolean.True;
            this.barEditItemUL1NA.Edit = this.repositoryItemCheckEditUL1N;
            this.barEditItemUL1NA.EditValue = false;
            this.barEditItemUL1NA.Id = 16;
            this.barEditItemUL1NA.Name = "barEditItemUL1NA";
            // 
            // repositoryItemCheckEditUL1N
            // 
            this.repositoryItemCheckEditUL1N.Appearance.BackColor = ((System.Drawing.Color)(resource.GetObject("repositoryItemCheckEditUL1N.Appearance.BackColor")));
            this.repositoryItemCheckEditUL1N.Appearance.Options.UseBackColor = true;
            this.repositoryItemCheckEditUL1N.AppearanceDisabled.BackColor = ((System.Drawing.Color)(resource.GetObject("repositoryItemCheckEditUL1N.AppearanceDisabled.BackColor")));
            this.repositoryItemCheckEditUL1N.AppearanceDisabled.Options.UseBackColor = true;
            this.repositoryItemCheckEditUL1N.AppearanceFocused.BackColor = ((System.Drawing.Color)(resource.GetObject("repositoryItemCheckEditUL1N.AppearanceFocused.BackColor")));
            this.repositoryItemCheckEditUL1N.AppearanceFocused.Options.UseBackColor = true;
            this.repositoryItemCheckEditUL1N.AppearanceReadOnly.BackColor = ((System.Drawing.Color)(resource.GetObject("repositoryItemCheckEditUL1N.AppearanceReadOnly.BackColor")));
            this.repositoryItemCheckEditUL1N.AppearanceReadOnly.Options.UseBackColor = true;
            resource.ApplyResources(this.repositoryItemCheckEditUL1N, "repositoryItemCheckEditUL1N");
            this.repositoryItemCheckEditUL1N.Name = "repositoryItemCheckEditUL1N";
            // 
            // barEditItemUL2NA
            // 
            this.barEditItemUL2NA.Edit = this.repositoryItemCheckEditUL2N;
            this.barEditItemUL2NA.EditValue = false;
            this.barEditItemUL2NA.Id = 17;
            this.barEditItemUL2NA.Name = "barEditItemUL2NA";
            // 
            // repositoryItemCheckEditUL2N
            // 
            this.repositoryItemCheckEditUL2N.Appearance.BackColor = ((System.Drawing.Color)(resource.GetObject("repositoryItemCheckEditUL2N.Appearance.BackColor")));
            this.repositoryItemCheckEditUL2N.Appearance.Options.UseBackColor = true;
            this.repositoryItemCheckEditUL2N.AppearanceDisabled.BackColor = ((System.Drawing.Color)(resource.GetObject("repositoryItemCheckEditUL2N.AppearanceDisabled.BackColor")));
            this.repositoryItemCheckEditUL2N.AppearanceDisabled.Options.UseBackColor = true;
            this.repositoryItemCheckEditUL2N.AppearanceFocused.BackColor = ((System.Drawing.Color)(resource.GetObject("repositoryItemCheckEditUL2N.AppearanceFocused.BackColor")));
            this.repositoryItemCheckEditUL2N.AppearanceFocused.Options.UseBackColor = true;
            this.repositoryItemCheckEditUL2N.AppearanceReadOnly.BackColor = ((System.Drawing.Color)(resource.GetObject("repositoryItemCheckEditUL2N.AppearanceReadOnly.BackColor")));
            this.repositoryItemCheckEditUL2N.AppearanceReadOnly.Options.UseBackColor = true;
            resource.ApplyResources(this.repositoryItemCheckEditUL2N, "repositoryItemCheckEditUL2N");
            this.repositoryItemCheckEditUL2N.Name = "repositoryItemCheckEditUL2N";
            // 
            // barEditItemUL3NA
            // 
            this.barEditItemUL3NA.Edit = this.repositoryItemCheckEditUL3N;
            this.barEditItemUL3NA.EditValue = false;
            this.barEditItemUL3NA.Id = 18;
            this.barEditItemUL3NA.Name = "barEditItemUL3NA";
            // 
            // repositoryItemCheckEditUL3N
            // 
            this.repositoryItemCheckEditUL3N.Appearance.BackColor = ((System.Drawing.Color)(resource.GetObject("repositoryItemCheckEditUL3N.Appearance.BackColor")));
            this.repositoryItemCheckEditUL3N.Appearance.Options.UseBackColor = true;
            this.repositoryItemCheckEditUL3N.AppearanceDisabled.BackColor = ((System.Drawing.Color)(resource.GetObject("repositoryItemCheckEditUL3N.AppearanceDisabled.BackColor")));
            this.repositoryItemCheckEditUL3N.AppearanceDisabled.Options.UseBackColor = true;
            this.repositoryItemCheckEditUL3N.AppearanceFocused.BackColor = ((System.Drawing.Color)(resource.GetObject("repositoryItemCheckEditUL3N.AppearanceFocused.BackColor")));
            this.repositoryItemCheckEditUL3N.AppearanceFocused.Options.UseBackColor = true;
            this.repositoryItemCheckEditUL3N.AppearanceReadOnly.BackColor = ((System.Drawing.Color)(resource.GetObject("repositoryItemCheckEditUL3N.AppearanceReadOnly.BackColor")));
            this.repositoryItemCheckEditUL3N.AppearanceReadOnly.Options.UseBackColor = true;
            resource.ApplyResources(this.repositoryItemCheckEditUL3N, "repositoryItemCheckEditUL3N");
            this.repositoryItemCheckEditUL3N.Name = "repositoryItemCheckEditUL3N";
            // 
            // barButtonItemUploadA
            // 
            resource.ApplyResources(this.barButtonItemUploadA, "barButtonItemUploadA");
            this.barButtonItemUploadA.Glyph = ((System.Drawing.Image)(resource.GetObject("barButtonItemUploadA.Glyph")));
            this.barButtonItemUploadA.Id = 4;
            this.barButtonItemUploadA.Name = "barButtonItemUploadA";
            this.barButtonItemUploadA.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemUpload_ItemClick);
            // 
            // barButtonItemOpenA
            // 
            resource.ApplyResources(this.barButtonItemOpenA, "barButtonItemOpenA");
            this.barButtonItemOpenA.Glyph = ((System.Drawing.Image)(resource.GetObject("barButtonItemOpenA.Glyph")));
            this.barButtonItemOpenA.Id = 2;
            this.barButtonItemOpenA.Name = "barButtonItemOpenA";
            this.barButtonItemOpenA.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemOpen_ItemClick);
            // 
            // barButtonItemSaveToCsvA
            // 
            resource.ApplyResources(this.barButtonItemSaveToCsvA, "barButtonItemSaveToCsvA");
            this.barButtonItemSaveToCsvA.Glyph = ((System.Drawing.Image)(resource.GetObject("barButtonItemSaveToCsvA.Glyph")));
            this.barButtonItemSaveToCsvA.Id = 3;
            this.barButtonItemSaveToCsvA.Name = "barButtonItemSaveToCsvA";
            this.barButtonItemSaveToCsvA.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemSaveToCsv_ItemClick);
            // 
            // barButtonItemTogglePaneA
            // 
            this.barButtonItemTogglePaneA.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resource.ApplyResources(this.barButtonItemTogglePaneA, "barButtonItemTogglePaneA");
            this.barButtonItemTogglePaneA.Glyph = ((System.Drawing.Image)(resource.GetObject("barButtonItemTogglePaneA.Glyph")));
            this.barButtonItemTogglePaneA.Id = 42;
            this.barButtonItemTogglePaneA.Name = "barButtonItemTogglePaneA";
            this.barButtonItemTogglePaneA.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemTogglePaneA_ItemClick);
            // 
            // barB
            // 
            this.barB.BarName = "Toolbar B";
            this.barB.DockCol = 0;
            this.barB.DockRow = 0;
            this.barB.DockStyle = DevExpress.XtraBars.BarDockStyle.Standalone;
            this.barB.FloatLocation = new System.Drawing.Point(2336, 694);
            this.barB.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barEditItemIL1B),
            new DevExpress.XtraBars.LinkPersistInfo(this.barEditItemIL2B),
            new DevExpress.XtraBars.LinkPersistInfo(this.barEditItemIL3B),
            new DevExpress.XtraBars.LinkPersistInfo(this.barEditItemINB),
            new DevExpress.XtraBars.LinkPersistInfo(this.barEditItemIGB),
            new DevExpress.XtraBars.LinkPersistInfo(this.barEditItemUL1NB),
            new DevExpress.XtraBars.LinkPersistInfo(this.barEditItemUL2NB),
            new DevExpress.XtraBars.LinkPersistInfo(this.barEditItemUL3NB),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemUploadB),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemOpenB, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemSaveToCsvB),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemTogglePaneB, true)});
            this.barB.OptionsBar.AllowQuickCustomization = false;
            this.barB.OptionsBar.DisableClose = true;
            this.barB.OptionsBar.DisableCustomization = true;
            this.barB.OptionsBar.DrawBorder = false;
            this.barB.OptionsBar.DrawDragBorder = false;
            this.barB.OptionsBar.UseWholeRow = true;
            this.barB.StandaloneBarDockControl = this.standaloneBarDockControl2;
            resource.ApplyResources(this.barB, "barB");
            // 
            // barEditItemIL1B
            // 
            this.barEditItemIL1B.Edit = this.repositoryItemCheckEdit1;
            this.barEditItemIL1B.EditValue = false;
            this.barEditItemIL1B.Id = 20;
            this.barEditItemIL1B.Name = "barEditItemIL1B";
            // 
            // repositoryItemCheckEdit1
            // 
            this.repositoryItemCheckEdit1.Appearance.BackColor = ((System.Drawing.Color)(resource.GetObject("repositoryItemCheckEdit1.Appearance.BackColor")));
            this.repositoryItemCheckEdit1.Appearance.Options.UseBackColor = true;
            this.repositoryItemCheckEdit1.AppearanceDisabled.BackColor = ((System.Drawing.Color)(resource.GetObject("repositoryItemCheckEdit1.AppearanceDisabled.BackColor")));
            this.repositoryItemCheckEdit1.AppearanceDisabled.Options.UseBackColor = true;
            this.repositoryItemCheckEdit1.AppearanceFocused.BackColor = ((System.Drawing.Color)(resource.GetObject("repositoryItemCheckEdit1.AppearanceFocused.BackColor")));
            this.repositoryItemCheckEdit1.AppearanceFocused.Options.UseBackColor = true;
            this.repositoryItemCheckEdit1.AppearanceReadOnly.BackColor = ((System.Drawing.Color)(resource.GetObject("repositoryItemCheckEdit1.AppearanceReadOnly.BackColor")));
            this.repositoryItemCheckEdit1.AppearanceReadOnly.Options.UseBackColor = true;
            resource.ApplyResources(this.repositoryItemCheckEdit1, "repositoryItemCheckEdit1");
            this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            // 
            // barEditItemIL2B
            // 
            this.barEditItemIL2B.Edit = this.repositoryItemCheckEdit2;
            this.barEditItemIL2B.EditValue = false;
            this.barEditItemIL2B.Id = 31;
            this.barEditItemIL2B.Name = "barEditItemIL2B";
            // 
            // repositoryItemCheckEdit2
            // 
            this.repositoryItemCheckEdit2.Appearance.BackColor = ((System.Drawing.Color)(resource.GetObject("repositoryItemCheckEdit2.Appearance.BackColor")));
            this.repositoryItemCheckEdit2.Appearance.Options.UseBackColor = true;
            this.repositoryItemCheckEdit2.AppearanceDisabled.BackColor = ((System.Drawing.Color)(resource.GetObject("repositoryItemCheckEdit2.AppearanceDisabled.BackColor")));
            this.repositoryItemCheckEdit2.AppearanceDisabled.Options.UseBackColor = true;
            this.repositoryItemCheckEdit2.AppearanceFocused.BackColor = ((System.Drawing.Color)(resource.GetObject("repositoryItemCheckEdit2.AppearanceFocused.BackColor")));
            this.repositoryItemCheckEdit2.AppearanceFocused.Options.UseBackColor = true;
            this.repositoryItemCheckEdit2.AppearanceReadOnly.BackColor = ((System.Drawing.Color)(resource.GetObject("repositoryItemCheckEdit2.AppearanceReadOnly.BackColor")));
            this.repositoryItemCheckEdit2.AppearanceReadOnly.Options.UseBackColor = true;
            resource.ApplyResources(this.repositoryItemCheckEdit2, "repositoryItemCheckEdit2");
            this.repositoryItemCheckEdit2.Name = "repositoryItemCheckEdit2";
            // 
            // barEditItemIL3B
            // 
            this.barEditItemIL3B.Edit = this.repositoryItemCheckEdit3;
            this.barEditItemIL3B.EditValue = false;
            this.barEditItemIL3B.Id = 32;
            this.barEditItemIL3B.Name = "barEditItemIL3B";
            // 
            // repositoryItemCheckEdit3
            // 
            this.repositoryItemCheckEdit3.Appearance.BackColor = ((System.Drawing.Color)(resource.GetObject("repositoryItemCheckEdit3.Appearance.BackColor")));
            this.repositoryItemCheckEdit3.Appearance.Options.UseBackColor = true;
            this.repositoryItemCheckEdit3.AppearanceDisabled.BackColor = ((System.Drawing.Color)(resource.GetObject("repositoryItemCheckEdit3.AppearanceDisabled.BackColor")));
            this.repositoryItemCheckEdit3.AppearanceDisabled.Options.UseBackColor = true;
            this.repositoryItemCheckEdit3.AppearanceFocused.BackColor = ((System.Drawing.Color)(resource.GetObject("repositoryItemCheckEdit3.AppearanceFocused.BackColor")));
            this.repositoryItemCheckEdit3.AppearanceFocused.Options.UseBackColor = true;
            this.repositoryItemCheckEdit3.AppearanceReadOnly.BackColor = ((System.Drawing.Color)(resource.GetObject("repositoryItemCheckEdit3.AppearanceReadOnly.BackColor")));
            this.repositoryItemCheckEdit3.AppearanceReadOnly.Options.UseBackColor = true;
            resource.ApplyResources(this.repositoryItemCheckEdit3, "repositoryItemCheckEdit3");
            this.repositoryItemCheckEdit3.Name = "repositoryItemCheckEdit3";
            // 
            // barEditItemINB
            // 
            this.barEditItemINB.Edit = this.repositoryItemCheckEdit6;
            this.barEditItemINB.EditValue = false;
            this.barEditItemINB.Id = 33;
            this.barEditItemINB.Name = "barEditItemINB";
            // 
            // repositoryItemCheckEdit6
            // 
            this.repositoryItemCheckEdit6.Appearance.BackColor = ((System.Drawing.Color)(resource.GetObject("repositoryItemCheckEdit6.Appearance.BackColor")));
            this.repositoryItemCheckEdit6.Appearance.Options.UseBackColor = true;
            this.repositoryItemCheckEdit6.AppearanceDisabled.BackColor = ((System.Drawing.Color)(resource.GetObject("repositoryItemCheckEdit6.AppearanceDisabled.BackColor")));
            this.repositoryItemCheckEdit6.AppearanceDisabled.Options.UseBackColor = true;
            this.repositoryItemCheckEdit6.AppearanceFocused.BackColor = ((System.Drawing.Color)(resource.GetObject("repositoryItemCheckEdit6.AppearanceFocused.BackColor")));
            this.repositoryItemCheckEdit6.AppearanceFocused.Options.UseBackColor = true;
            this.repositoryItemCheckEdit6.AppearanceReadOnly.BackColor = ((System.Drawing.Color)(resource.GetObject("repositoryItemCheckEdit6.AppearanceReadOnly.BackColor")));
            this.repositoryItemCheckEdit6.AppearanceReadOnly.Options.UseBackColor = true;
            resource.ApplyResources(this.repositoryItemCheckEdit6, "repositoryItemCheckEdit6");
            this.repositoryItemCheckEdit6.Name = "repositoryItemCheckEdit6";
            // 
            // barEditItemIGB
            // 
            this.barEditItemIGB.Edit = this.repositoryItemCheckEdit7;
            this.barEditItemIGB.EditValue = false;
            this.barEditItemIGB.Id = 34;
            this.barEditItemIGB.Name = "barEditItemIGB";
            // 
            // repositoryItemCheckEdit7
            // 
            this.repositoryItemCheckEdit7.Appearance.BackColor = ((System.Drawing.Color)(resource.GetObject("repositoryItemCheckEdit7.Appearance.BackColor")));
            this.repositoryItemCheckEdit7.Appearance.Options.UseBackColor = true;
            this.repositoryItemCheckEdit7.AppearanceDisabled.BackColor = ((System.Drawing.Color)(resource.GetObject("repositoryItemCheckEdit7.AppearanceDisabled.BackColor")));
            this.repositoryItemCheckEdit7.AppearanceDisabled.Options.UseBackColor = true;
            this.repositoryItemCheckEdit7.AppearanceFocused.BackColor = ((System.Drawing.Color)(resource.GetObject("repositoryItemCheckEdit7.AppearanceFocused.BackColor")));
            this.repositoryItemCheckEdit7.AppearanceFocused.Options.UseBackColor = true;
            this.repositoryItemCheckEdit7.AppearanceReadOnly.BackColor = ((System.Drawing.Color)(resource.GetObject("repositoryItemCheckEdit7.AppearanceReadOnly.BackColor")));
            this.repositoryItemCheckEdit7.AppearanceReadOnly.Options.UseBackColor = true;
            resource.ApplyResources(this.repositoryItemCheckEdit7, "repositoryItemCheckEdit7");
            this.repositoryItemCheckEdit7.Name = "repositoryItemCheckEdit7";
            // 
            // barEditItemUL1NB
            // 
            this.barEditItemUL1NB.Edit = this.repositoryItemCheckEdit8;
            this.barEditItemUL1NB.EditValue = false;
            this.barEditItemUL1NB.Id = 35;
            this.barEditItemUL1NB.Name = "barEditItemUL1NB";
            // 
            // repositoryItemCheckEdit8
            // 
            this.repositoryItemCheckEdit8.Appearance.BackColor = ((System.Drawing.Color)(resource.GetObject("repositoryItemCheckEdit8.Appearance.BackColor")));
            this.repositoryItemCheckEdit8.Appearance.Options.UseBackColor = true;
            this.repositoryItemCheckEdit8.AppearanceDisabled.BackColor = ((System.Drawing.Color)(resource.GetObject("repositoryItemCheckEdit8.AppearanceDisabled.BackColor")));
            this.repositoryItemCheckEdit8.AppearanceDisabled.Options.UseBackColor = true;
            this.repositoryItemCheckEdit8.AppearanceFocused.BackColor = ((System.Drawing.Color)(resource.GetObject("repositoryItemCheckEdit8.AppearanceFocused.BackColor")));
            this.repositoryItemCheckEdit8.AppearanceFocused.Options.UseBackColor = true;
            this.repositoryItemCheckEdit8.AppearanceReadOnly.BackColor = ((System.Drawing.Color)(resource.GetObject("repositoryItemCheckEdit8.AppearanceReadOnly.BackColor")));
            this.repositoryItemCheckEdit8.AppearanceReadOnly.Options.UseBackColor = true;
            resource.ApplyResources(this.repositoryItemCheckEdit8, "repositoryItemCheckEdit8");
            this.repositoryItemCheckEdit8.Name = "repositoryItemCheckEdit8";
            // 
            // barEditItemUL2NB
            // 
            this.barEditItemUL2NB.Edit = this.repositoryItemCheckEdit9;
            this.barEditItemUL2NB.EditValue = false;
            this.barEditItemUL2NB.Id = 36;
            this.barEditItemUL2NB.Name = "barEditItemUL2NB";
            // 
            // repositoryItemCheckEdit9
            // 
            this.repositoryItemCheckEdit9.Appearance.BackColor = ((System.Drawing.Color)(resource.GetObject("repositoryItemCheckEdit9.Appearance.BackColor")));
            this.repositoryItemCheckEdit9.Appearance.Options.UseBackColor = true;
            this.repositoryItemCheckEdit9.AppearanceDisabled.BackColor = ((System.Drawing.Color)(resource.GetObject("repositoryItemCheckEdit9.AppearanceDisabled.BackColor")));
            this.repositoryItemCheckEdit9.AppearanceDisabled.Options.UseBackColor = true;
            this.repositoryItemCheckEdit9.AppearanceFocused.BackColor = ((System.Drawing.Color)(resource.GetObject("repositoryItemCheckEdit9.AppearanceFocused.BackColor")));
            this.repositoryItemCheckEdit9.AppearanceFocused.Options.UseBackColor = true;
            this.repositoryItemCheckEdit9.AppearanceReadOnly.BackColor = ((System.Drawing.Color)(resource.GetObject("repositoryItemCheckEdit9.AppearanceReadOnly.BackColor")));
            this.repositoryItemCheckEdit9.AppearanceReadOnly.Options.UseBackColor = true;
            resource.ApplyResources(this.repositoryItemCheckEdit9, "repositoryItemCheckEdit9");
            this.repositoryItemCheckEdit9.Name = "repositoryItemCheckEdit9";
            // 
            // barEditItemUL3NB
            // 
            this.barEditItemUL3NB.Edit = this.repositoryItemCheckEdit10;
            this.barEditItemUL3NB.EditValue = false;
            this.barEditItemUL3NB.Id = 37;
            this.barEditItemUL3NB.Name = "barEditItemUL3NB";
            // 
            // repositoryItemCheckEdit10
            // 
            this.repositoryItemCheckEdit10.Appearance.BackColor = ((System.Drawing.Color)(resource.GetObject("repositoryItemCheckEdit10.Appearance.BackColor")));
            this.repositoryItemCheckEdit10.Appearance.Options.UseBackColor = true;
            this.repositoryItemCheckEdit10.AppearanceDisabled.BackColor = ((System.Drawing.Color)(resource.GetObject("repositoryItemCheckEdit10.AppearanceDisabled.BackColor")));
            this.repositoryItemCheckEdit10.AppearanceDisabled.Options.UseBackColor = true;
            this.repositoryItemCheckEdit10.AppearanceFocused.BackColor = ((System.Drawing.Color)(resource.GetObject("repositoryItemCheckEdit10.AppearanceFocused.BackColor")));
            this.repositoryItemCheckEdit10.AppearanceFocused.Options.UseBackColor = true;
            this.repositoryItemCheckEdit10.AppearanceReadOnly.BackColor = ((System.Drawing.Color)(resource.GetObject("repositoryItemCheckEdit10.AppearanceReadOnly.BackColor")));
            this.repositoryItemCheckEdit10.AppearanceReadOnly.Options.UseBackColor = true;
            resource.ApplyResources(this.repositoryItemCheckEdit10, "repositoryItemCheckEdit10");
            this.repositoryItemCheckEdit10.Name = "repositoryItemCheckEdit10";
            // 
            // barButtonItemUploadB
            // 
            resource.ApplyResources(this.barButtonItemUploadB, "barButtonItemUploadB");
            this.barButtonItemUploadB.Glyph = ((System.Drawing.Image)(resource.GetObject("barButtonItemUploadB.Glyph")));
            this.barButtonItemUploadB.Id = 28;
            this.barButtonItemUploadB.Name = "barButtonItemUploadB";
            this.barButtonItemUploadB.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemUpload_ItemClick);
            // 
            // barButtonItemOpenB
            // 
            resource.ApplyResources(this.barButtonItemOpenB, "barButtonItemOpenB");
            this.barButtonItemOpenB.Glyph = ((System.Drawing.Image)(resource.GetObject("barButtonItemOpenB.Glyph")));
            this.barButtonItemOpenB.Id = 38;
            this.barButtonItemOpenB.Name = "barButtonItemOpenB";
            this.barButtonItemOpenB.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemOpen_ItemClick);
            // 
            // barButtonItemSaveToCsvB
            // 
            resource.ApplyResources(this.barButtonItemSaveToCsvB, "barButtonItemSaveToCsvB");
            this.barButtonItemSaveToCsvB.Glyph = ((System.Drawing.Image)(resource.GetObject("barButtonItemSaveToCsvB.Glyph")));
            this.barButtonItemSaveToCsvB.Id = 39;
            this.barButtonItemSaveToCsvB.Name = "barButtonItemSaveToCsvB";
            this.barButtonItemSaveToCsvB.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemSaveToCsv_ItemClick);
            // 
            // barButtonItemTogglePaneB
            // 
            this.barButtonItemTogglePaneB.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resource.ApplyResources(this.barButtonItemTogglePaneB, "barButtonItemTogglePaneB");
            this.barButtonItemTogglePaneB.Glyph = ((System.Drawing.Image)(resource.GetObject("barButtonItemTogglePaneB.Glyph")));
            this.barButtonItemTogglePaneB.Id = 44;
            this.barButtonItemTogglePaneB.Name = "barButtonItemTogglePaneB";
            this.barButtonItemTogglePaneB.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemTogglePaneB_ItemClick);
            // 
            // barRight
            // 
            this.barRight.BarName = "Tools";
            this.barRight.DockCol = 0;
            this.barRight.DockRow = 0;
            this.barRight.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.barRight.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemStartAB),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemStopA),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemStopB),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemSync, true)});
            this.barRight.OptionsBar.AllowQuickCustomization = false;
            this.barRight.OptionsBar.DisableCustomization = true;
            this.barRight.OptionsBar.DrawBorder = false;
            this.barRight.OptionsBar.DrawDragBorder = false;
            this.barRight.OptionsBar.UseWholeRow = true;
            resource.ApplyResources(this.barRight, "barRight");
            // 
            // barButtonItemStartAB
            // 
            resource.ApplyResources(this.barButtonItemStartAB, "barButtonItemStartAB");
            this.barButtonItemStartAB.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.barButtonItemStartAB.Glyph = ((System.Drawing.Image)(resource.GetObject("barButtonItemStartAB.Glyph")));
            this.barButtonItemStartAB.Id = 48;
            this.barButtonItemStartAB.Name = "barButtonItemStartAB";
            this.barButtonItemStartAB.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemStartAB_ItemClick);
            // 
            // barButtonItemStopA
            // 
            resource.ApplyResources(this.barButtonItemStopA, "barButtonItemStopA");
            this.barButtonItemStopA.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.barButtonItemStopA.Glyph = ((System.Drawing.Image)(resource.GetObject("barButtonItemStopA.Glyph")));
            this.barButtonItemStopA.Id = 49;
            this.barButtonItemStopA.Name = "barButtonItemStopA";
            this.barButtonItemStopA.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemStopA_ItemClick);
            // 
            // barButtonItemStopB
            // 
            resource.ApplyResources(this.barButtonItemStopB, "barButtonItemStopB");
            this.barButtonItemStopB.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;

            this.barButtonItemStopB.Glyph = ((System.Drawing.Image)(resource.GetObject("barButtonItemStopB.Glyph")));
            this.barButtonItemStopB.Id = 50;
            this.barButtonItemStopB.Name = "barButtonItemStopB";
            this.barButtonItemStopB.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemStopB_ItemClick);
            // 
            // barButtonItemSync
            // 
            resource.ApplyResources(this.barButtonItemSync, "barButtonItemSync");
            this.barButtonItemSync.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.barButtonItemSync.Glyph = ((System.Drawing.Image)(resource.GetObject("barButtonItemSync.Glyph")));
            this.barButtonItemSync.Id = 51;
            this.barButtonItemSync.Name = "barButtonItemSync";
            this.barButtonItemSync.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemSync_ItemClick);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            resource.ApplyResources(this.barDockControlTop, "barDockControlTop");
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            resource.ApplyResources(this.barDockControlBottom, "barDockControlBottom");
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            resource.ApplyResources(this.barDockControlLeft, "barDockControlLeft");
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            resource.ApplyResources(this.barDockControlRight, "barDockControlRight");
            // 
            // repositoryItemGridLookUpEdit1
            // 
            resource.ApplyResources(this.repositoryItemGridLookUpEdit1, "repositoryItemGridLookUpEdit1");
            this.repositoryItemGridLookUpEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resource.GetObject("repositoryItemGridLookUpEdit1.Buttons"))))});
            this.repositoryItemGridLookUpEdit1.Name = "repositoryItemGridLookUpEdit1";
            this.repositoryItemGridLookUpEdit1.View = this.repositoryItemGridLookUpEdit1View;
            // 
            // repositoryItemGridLookUpEdit1View
            // 
            this.repositoryItemGridLookUpEdit1View.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.repositoryItemGridLookUpEdit1View.Name = "repositoryItemGridLookUpEdit1View";
            this.repositoryItemGridLookUpEdit1View.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.repositoryItemGridLookUpEdit1View.OptionsView.ShowGroupPanel = false;
            // 
            // repositoryItemGridLookUpEdit2
            // 
            resource.ApplyResources(this.repositoryItemGridLookUpEdit2, "repositoryItemGridLookUpEdit2");
            this.repositoryItemGridLookUpEdit2.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resource.GetObject("repositoryItemGridLookUpEdit2.Buttons"))))});
            this.repositoryItemGridLookUpEdit2.Name = "repositoryItemGridLookUpEdit2";
            this.repositoryItemGridLookUpEdit2.View = this.repositoryItemGridLookUpEdit2View;
            // 
            // repositoryItemGridLookUpEdit2View
            // 
            this.repositoryItemGridLookUpEdit2View.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.repositoryItemGridLookUpEdit2View.Name = "repositoryItemGridLookUpEdit2View";
            this.repositoryItemGridLookUpEdit2View.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.repositoryItemGridLookUpEdit2View.OptionsView.ShowGroupPanel = false;
            // 
            // WaveformDisplayControl
            // 
            resource.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "WaveformDisplayControl";
            this.ShowTitle = false;
            this.TitleHeight = 0;
            ((System.ComponentModel.ISupportInitialize)(this.waveformBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imagesTriggerStates)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).EndInit();
            this.layoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.legendB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEditOnB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEditB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCheckBoxStates)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEditOffB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(xyDiagramPane1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotDiagramSecondaryAxisY1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotDiagram1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartControlB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(xyDiagramPane2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotDiagramSecondaryAxisY2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotDiagram2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView17)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView18)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series17)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView19)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series18)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView20)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series19)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView21)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series20)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView22)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartControlA)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarControlPreTriggerA.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarControlPreTriggerA)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarControlPreTriggerB.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarControlPreTriggerB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditTriggerB.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditTriggerA.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.legendA)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewA)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEditOnA)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEditA)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEditOffA)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupA)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupParameter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupParameterA)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemTriggerA)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemPreTriggerA)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupParameterB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemTriggerB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemPreTriggerB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuA)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEditIL1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEditIL2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEditIL3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEditIN)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEditIG)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEditUL1N)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEditUL2N)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEditUL3N)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemGridLookUpEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemGridLookUpEdit1View)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemGridLookUpEdit2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemGridLookUpEdit2View)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }


    }


}
