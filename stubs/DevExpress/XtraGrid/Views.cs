// Stands in for DevExpress.XtraGrid views (BaseView, ColumnView, GridView) of the DevExpress WinForms suite: the view
// reads rows from the grid's data source, shows them in a DataGridView and raises row events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Base
{
    public enum ShowButtonModeEnum { Default, ShowAlways }
    public enum ShowFilterPanelMode { Default, ShowAlways, Never }

    public class FocusedRowChangedEventArgs : EventArgs { public FocusedRowChangedEventArgs(int prev, int focused) { PrevFocusedRowHandle = prev; FocusedRowHandle = focused; } public int PrevFocusedRowHandle { get; } public int FocusedRowHandle { get; } }
    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);
    public class CustomColumnDataEventArgs : EventArgs { public CustomColumnDataEventArgs(GridColumn column, int listSourceRowIndex, object row, bool isGetData) { Column = column; ListSourceRowIndex = listSourceRowIndex; Row = row; IsGetData = isGetData; } public GridColumn Column { get; } public int ListSourceRowIndex { get; } public object Row { get; } public bool IsGetData { get; } public object Value { get; set; } }
    public delegate void CustomColumnDataEventHandler(object sender, CustomColumnDataEventArgs e);
    public class RowCellCustomDrawEventArgs : EventArgs { public GridColumn Column { get; } public Graphics Graphics { get; } public Rectangle Bounds { get; } public AppearanceObject Appearance { get; } = new AppearanceObject(); public bool Handled { get; set; } }
    public delegate void RowCellCustomDrawEventHandler(object sender, RowCellCustomDrawEventArgs e);
    public class ColumnViewOptionsBehavior { public bool Editable { get; set; } = true; public bool ReadOnly { get; set; } public bool AutoExpandAllGroups { get; set; } public bool AutoPopulateColumns { get; set; } = true; public EditorShowMode EditorShowMode { get; set; } public bool AllowExpandCollapse { get; set; } = true; public bool AutoFocusCardOnScrolling { get; set; } public bool CopyToClipboardWithColumnHeaders { get; set; } = true; public DefaultBoolean AllowAddRows { get; set; } public DefaultBoolean AllowDeleteRows { get; set; } }
    public class ColumnViewOptionsFilter { public bool AllowColumnMRUFilterList { get; set; } = true; public bool AllowFilterEditor { get; set; } = true; public bool AllowFilterIncrementalSearch { get; set; } = true; public bool AllowMRUFilterList { get; set; } = true; public bool AllowMultiSelectInCheckedFilterPopup { get; set; } = true; }
    public class ColumnViewOptionsSelection { public bool UseIndicatorForSelection { get; set; } public bool MultiSelect { get; set; } public bool EnableAppearanceFocusedCell { get; set; } = true; public bool EnableAppearanceHideSelection { get; set; } = true; }
    public class ColumnViewOptionsView { public bool ShowGroupPanel { get; set; } = true; public bool ShowIndicator { get; set; } = true; public bool ShowColumnHeaders { get; set; } = true; public DefaultBoolean ShowHorizontalLines { get; set; } public DefaultBoolean ShowVerticalLines { get; set; } public bool ShowDetailButtons { get; set; } = true; public bool ShowGroupExpandCollapseButtons { get; set; } = true; public ShowFilterPanelMode ShowFilterPanelMode { get; set; } public ShowButtonModeEnum ShowButtonMode { get; set; } public DevExpress.XtraGrid.Views.Grid.GroupFooterShowMode GroupFooterShowMode { get; set; } public bool ShowHeaderPanel { get; set; } = true; public bool ShowCardFieldBorders { get; set; } public DevExpress.XtraGrid.Views.Layout.CardsAlignment CardsAlignment { get; set; } public DevExpress.XtraGrid.Views.Layout.LayoutViewMode ViewMode { get; set; } }
    public class ColumnViewOptionsCustomization { public bool AllowFilter { get; set; } = true; public bool AllowSort { get; set; } = true; public bool AllowColumnMoving { get; set; } = true; public bool AllowColumnResizing { get; set; } = true; public bool AllowQuickHideColumns { get; set; } = true; }
    public class ColumnViewOptionsMenu { public bool EnableColumnMenu { get; set; } = true; public bool EnableFooterMenu { get; set; } = true; }
    public class ColumnViewOptionsLayout { public ColumnViewOptionsLayoutColumns Columns { get; } = new ColumnViewOptionsLayoutColumns(); }
    public class ColumnViewOptionsLayoutColumns { public bool AddNewColumns { get; set; } = true; public bool RemoveOldColumns { get; set; } = true; }
    public class ColumnViewOptionsFind { public bool AllowFindPanel { get; set; } = true; }
    public class ViewAppearances { public AppearanceObject Row { get; } = new AppearanceObject(); public AppearanceObject Empty { get; } = new AppearanceObject(); public AppearanceObject ViewBackground { get; } = new AppearanceObject(); }

    public class BaseView : Component, ISupportInitialize
    {
        public string Name { get; set; }
        public GridControl GridControl { get; set; }
        public virtual object GetRow(int rowHandle) => null;
        public DevExpress.XtraEditors.Controls.BorderStyles BorderStyle { get; set; }
        public virtual void BeginInit() { }
        public virtual void EndInit() { Changed(); }
        public virtual void BeginUpdate() { }
        public virtual void EndUpdate() { Changed(); }
        public virtual void RefreshData() => Changed();
        public void SaveLayoutToStream(Stream stream) { }
        public void RestoreLayoutFromStream(Stream stream) { }
        public void SaveLayoutToXml(string xmlFile) { }
        public void RestoreLayoutFromXml(string xmlFile) { }
        internal virtual void Changed() => GridControl?.ShowView(this);
    }
}
