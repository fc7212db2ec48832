// Stands in for DevExpress.XtraCharts enums, options and event arguments (DevExpress WinForms suite).
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraCharts
{
    public enum ScaleType { Qualitative, Numerical, DateTime, Auto }
    public enum DashStyle { Empty, Solid, Dash, Dot }
    public enum FillMode { Empty, Solid }
    public enum DateTimeMeasureUnit { Millisecond, Second, Minute, Hour, Day, Week, Month, Quarter, Year }
    public enum DateTimeGridAlignment { Millisecond, Second, Minute, Hour, Day, Week, Month, Quarter, Year }
    public enum LegendAlignmentHorizontal { LeftOutside, Left, Center, Right }
    public enum LegendDirection { TopToBottom, BottomToTop, LeftToRight }
    public enum PaletteScaleMode { Repeat }
    public enum SortingMode { None, Ascending }
    public enum ChartRangeControlClientSnapMode { Auto, Manual }
    public enum ViewType { Bar, Line, Point, SwiftPlot, SideBySideStackedBar }
    public enum PaneSizeMode { UseWeight, UseSizeInPixels }
    public enum AxisAlignment { Near }
    public enum ConstantLineTitleAlignment { Near, Far }
    public enum AnnotationConnectorStyle { None, Line }
    public enum ShapeKind { Rectangle }
    public enum DockCorner { LeftTop, RightTop, LeftBottom }

    public class ToolTipPosition { }
    public class ToolTipRelativePosition : ToolTipPosition { public ToolTipRelativePosition() { } }
    public class CrosshairLabelPositionBase { }
    public class CrosshairMousePosition : CrosshairLabelPositionBase { public CrosshairMousePosition() { } public int OffsetX { get; set; } public int OffsetY { get; set; } }

    public class LineStyle { public DashStyle DashStyle { get; set; } = DashStyle.Solid; public int Thickness { get; set; } = 1; }
    public class FillStyle { public FillMode FillMode { get; set; } }
    public class BorderOptions { public DefaultBoolean Visibility { get; set; } public Color Color { get; set; } public bool Visible { get; set; } = true; }
    public class RectangleFillStyle : FillStyle { }

    public class CrosshairOptions
    {
        public Color ArgumentLineColor { get; set; }
        public LineStyle ArgumentLineStyle { get; } = new LineStyle();
        public Color ValueLineColor { get; set; }
        public CrosshairLabelPositionBase CommonLabelPosition { get; set; }
        public bool HighlightPoints { get; set; } = true;
        public bool ShowCrosshairLabels { get; set; } = true;
        public bool ShowGroupHeaders { get; set; } = true;
        public bool ShowOnlyInFocusedPane { get; set; } = true;
        public string GroupHeaderPattern { get; set; }
    }

    public class ToolTipOptions { public bool ShowForSeries { get; set; } public ToolTipPosition ToolTipPosition { get; set; } }

    public class HotTrackEventArgs : EventArgs
    {
        public HotTrackEventArgs(object obj, object additionalObject, Point point) : this(obj, additionalObject, new ChartHitInfo { HitPoint = point }) { }
        internal HotTrackEventArgs(object obj, object additionalObject, ChartHitInfo hitInfo) { Object = obj; AdditionalObject = additionalObject; HitInfo = hitInfo; }
        public object Object { get; }
        public object AdditionalObject { get; }
        public ChartHitInfo HitInfo { get; }
        public bool Cancel { get; set; }
    }
    public delegate void HotTrackEventHandler(object sender, HotTrackEventArgs e);

    public class QueryCursorEventArgs : EventArgs { public QueryCursorEventArgs(Cursor cursor) { Cursor = cursor; } public Cursor Cursor { get; set; } public CursorType CursorType { get; set; } }
    public enum CursorType { VerticalScroll, HorizontalScroll, None, Hand, Grab, ZoomIn, ZoomOut, Default }
    public delegate void QueryCursorEventHandler(object sender, QueryCursorEventArgs e);

    public delegate void BoundDataChangedEventHandler(object sender, EventArgs e);

    public class CustomDrawSeriesPointEventArgs : EventArgs
    {
        public CustomDrawSeriesPointEventArgs(Series series, SeriesPoint point) { Series = series; SeriesPoint = point; }
        public Series Series { get; }
        public SeriesPoint SeriesPoint { get; }
        public string LegendText { get; set; }
    }
    public delegate void CustomDrawSeriesPointEventHandler(object sender, CustomDrawSeriesPointEventArgs e);

    public class AxisLabelItem { public AxisBase Axis { get; set; } public string Text { get; set; } public object AxisValue { get; set; } public Color TextColor { get; set; } public Font Font { get; set; } }
    public class CustomDrawAxisLabelEventArgs : EventArgs { internal CustomDrawAxisLabelEventArgs(AxisLabelItem item) { Item = item; } public AxisLabelItem Item { get; } }
    public delegate void CustomDrawAxisLabelEventHandler(object sender, CustomDrawAxisLabelEventArgs e);

    public class CrosshairElement { public Series Series { get; set; } public SeriesPoint SeriesPoint { get; set; } public bool Visible { get; set; } = true; public CrosshairLabelElement LabelElement { get; } = new CrosshairLabelElement(); }
    public class CrosshairLabelElement { public string Text { get; set; } public bool Visible { get; set; } = true; public Color TextColor { get; set; } public Color MarkerColor { get; set; } }
    public class CustomDrawCrosshairEventArgs : EventArgs
    {
        public System.Collections.Generic.List<CrosshairElement> CrosshairElements { get; } = new System.Collections.Generic.List<CrosshairElement>();
    }
    public delegate void CustomDrawCrosshairEventHandler(object sender, CustomDrawCrosshairEventArgs e);

    public class ChartHitInfo { public Point HitPoint { get; internal set; } public Series Series { get; internal set; } public SeriesPoint SeriesPoint { get; internal set; } public bool InSeries => Series != null; public bool InDiagram { get; internal set; } public XYDiagramPaneBase InPane { get; internal set; } public bool InConstantLine { get; internal set; } public ConstantLine ConstantLine { get; internal set; } }
}

namespace DevExpress.XtraCharts.Localization
{
    public class ChartLocalizer
    {
        public static ChartLocalizer Active { get; set; } = new ChartLocalizer();
        public virtual string GetLocalizedString(ChartStringId id) => id.ToString();
    }
    public enum ChartStringId { None }
    public class ChartResLocalizer : ChartLocalizer { }
}
