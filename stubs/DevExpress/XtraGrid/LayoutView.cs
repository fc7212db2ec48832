// Stands in for DevExpress.XtraGrid.Views.Layout (LayoutView, cards, fields, hit info, events) of the DevExpress WinForms suite.
using System;
using System.Collections.Generic;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.Layout
{
    public enum CardsAlignment { Center, Near }
    public enum LayoutViewMode { SingleRecord, Row, Column, MultiRow }
    public enum ScrollBarOrientation { Default, Horizontal, Vertical }

    public class LayoutViewField : DevExpress.XtraLayout.LayoutControlItem
    {
        public int EditorPreferredWidth { get; set; }
        public ContentAlignment ImageAlignment { get; set; }
    }

    public class LayoutViewCard : DevExpress.XtraLayout.LayoutControlGroup
    {
        public GroupElementLocation CaptionImageLocation { get; set; }
    }

    public class LayoutViewOptionsMultiRecordMode { public int MaxCardColumns { get; set; } public ScrollBarOrientation MultiRowScrollBarOrientation { get; set; } public bool StretchCardToViewWidth { get; set; } }

    public class LayoutView : ColumnView
    {
        public LayoutView() { }
        public void Refresh() => Changed();
        public event DevExpress.XtraGrid.Views.Layout.Events.LayoutViewCardCaptionImageEventHandler CustomCardCaptionImage;
        public event DevExpress.XtraGrid.Views.Layout.Events.LayoutViewCustomDrawCardCaptionEventHandler CustomDrawCardCaption;
        public event RowCellCustomDrawEventHandler CustomDrawCardFieldCaption;
        public event DevExpress.XtraGrid.Views.Layout.Events.LayoutViewFieldValueStyleEventHandler CustomFieldValueStyle;
        public LayoutViewCard TemplateCard { get; set; }
        public List<DevExpress.XtraLayout.BaseLayoutItem> HiddenItems { get; } = new HiddenItemList();
        public int CardHorzInterval { get; set; }
        public int CardVertInterval { get; set; }
        public Size CardMinSize { get; set; }
        public int ViewCaptionHeight { get; set; }
        public LayoutViewOptionsMultiRecordMode OptionsMultiRecordMode { get; } = new LayoutViewOptionsMultiRecordMode();
        public bool GetCardCollapsed(int rowHandle) => false;
        public DevExpress.XtraGrid.Views.Layout.ViewInfo.LayoutViewHitInfo CalcHitInfo(Point pt)
        {
            var hit = GridControl?.HitTest(this, pt);
            return new DevExpress.XtraGrid.Views.Layout.ViewInfo.LayoutViewHitInfo { HitPoint = pt, RowHandle = hit?.RowHandle ?? GridControl.InvalidRowHandle, Column = hit?.Column, HitTest = hit?.Column != null ? DevExpress.XtraGrid.Views.Layout.ViewInfo.LayoutViewHitTest.FieldValue : DevExpress.XtraGrid.Views.Layout.ViewInfo.LayoutViewHitTest.None };
        }
        public void SetCardCollapsed(int rowHandle, bool collapsed) { }
        private class HiddenItemList : List<DevExpress.XtraLayout.BaseLayoutItem> { }
    }
}

namespace DevExpress.XtraGrid.Views.Layout.Events
{
    public class LayoutViewCardCaptionImageEventArgs : EventArgs { public int ImageIndex { get; set; } = -1; public Image Image { get; set; } }
    public delegate void LayoutViewCardCaptionImageEventHandler(object sender, LayoutViewCardCaptionImageEventArgs e);
    public class LayoutViewCustomDrawCardCaptionEventArgs : EventArgs { public DevExpress.Utils.Drawing.GraphicsCache Cache { get; } public Rectangle CaptionBounds => Bounds; public int RowHandle { get; } public Graphics Graphics { get; } public Rectangle Bounds { get; } public string CardCaption { get; set; } public AppearanceObject Appearance { get; } = new AppearanceObject(); public bool Handled { get; set; } }
    public delegate void LayoutViewCustomDrawCardCaptionEventHandler(object sender, LayoutViewCustomDrawCardCaptionEventArgs e);
    public class LayoutViewFieldValueStyleEventArgs : EventArgs { public int RowHandle { get; } public DevExpress.XtraGrid.Columns.GridColumn Column { get; } public AppearanceObject Appearance { get; } = new AppearanceObject(); }
    public delegate void LayoutViewFieldValueStyleEventHandler(object sender, LayoutViewFieldValueStyleEventArgs e);
}

namespace DevExpress.XtraGrid.Views.Layout.ViewInfo
{
    public enum LayoutViewHitTest { None, Card, CardCaption, FieldCaption, FieldValue, FieldPopupActionArea, LayoutItem, Bounds }

    public class LayoutViewHitInfo
    {
        public LayoutViewHitTest HitTest { get; internal set; }
        public int RowHandle { get; internal set; }
        public DevExpress.XtraGrid.Columns.GridColumn Column { get; internal set; }
        public Point HitPoint { get; internal set; }
    }
}
