// Stands in for the DevExpress.XtraCharts series, points, views, axes, panes, diagrams and annotations
// (DevExpress WinForms suite): plain data holders that the chart control draws.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using DevExpress.Utils;

namespace DevExpress.XtraCharts
{
    public class ChartElement : ISupportInitialize
    {
        // a changed line or annotation redraws the charts, as the real control redraws on a change of its elements
        internal static event EventHandler ElementChanged;
        internal void OnChanged() => ElementChanged?.Invoke(this, EventArgs.Empty);
        public object Tag { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>Inner spacing of a chart or annotation, set side by side or All at once.</summary>
    public class RectangleIndents { public int Left { get; set; } public int Top { get; set; } public int Right { get; set; } public int Bottom { get; set; } public int All { get => Left; set { Left = Top = Right = Bottom = value; } } }

    public class SeriesPoint : ChartElement
    {
        public SeriesPoint(object argument) { Argument = Convert.ToString(argument); ArgumentValue = argument; }
        public SeriesPoint(object argument, params double[] values) : this(argument) { Values = values; }
        public SeriesPoint(object argument, params object[] values) : this(argument) { Values = values.Select(Convert.ToDouble).ToArray(); }
        public SeriesPoint(double argument, params double[] values) : this((object)argument, values) { }
        public SeriesPoint(DateTime argument, params double[] values) : this((object)argument, values) { }
        public string Argument { get; set; }
        public object ArgumentValue { get; private set; }
        public double[] Values { get; set; } = new double[0];
        public double NumericalArgument => ArgumentValue is DateTime d ? d.ToOADate() : Convert.ToDouble(ArgumentValue ?? 0);
        public DateTime DateTimeArgument => ArgumentValue is DateTime d ? d : DateTime.MinValue;
        public bool IsEmpty => Values.Length == 0;
        public Color Color { get; set; }
        public string ToolTipHint { get; set; }
        public double Value => Values.Length > 0 ? Values[0] : double.NaN;
    }

    /// <summary>A series' points; points added or cleared redraw the chart, as the real control's do.</summary>
    public class SeriesPointCollection : List<SeriesPoint>
    {
        internal event EventHandler Changed;
        public new void Add(SeriesPoint point) { base.Add(point); Changed?.Invoke(this, EventArgs.Empty); }
        public void AddRange(SeriesPoint[] points) { base.AddRange(points); Changed?.Invoke(this, EventArgs.Empty); }
        public new void Clear() { base.Clear(); Changed?.Invoke(this, EventArgs.Empty); }
    }

    public class SeriesViewBase : ChartElement
    {
        public Color Color { get; set; }
        public LineStyle LineStyle { get; } = new LineStyle();
        public FillStyle FillStyle { get; } = new FillStyle();
        public BorderOptions Border { get; } = new BorderOptions();
        public bool Antialiasing { get; set; }
    }

    public class XYDiagramSeriesViewBase : SeriesView
    {
        public Axis2D AxisY { get; set; }
        public string AxisYName { get; set; }
        public XYDiagramPaneBase Pane { get; set; }
        public string PaneName { get; set; }
    }

    public class PointSeriesView : XYDiagramSeriesViewBase { }
    public class LineSeriesView : PointSeriesView { }
    public class SwiftPlotSeriesViewBase : XYDiagramSeriesViewBase { }
    public class SwiftPlotSeriesView : SwiftPlotSeriesViewBase { }
    public class BarSeriesView : XYDiagramSeriesViewBase { }
    public class SideBySideBarSeriesView : BarSeriesView { }
    public class SideBySideStackedBarSeriesView : BarSeriesView { public object StackedGroupSerializable { get; set; } }
    public class SeriesView : SeriesViewBase { }

    public class Series : ChartElement
    {
        public Series() { }
        public Series(string name, ViewType viewType)
        {
            Name = name;
            View = viewType == ViewType.SwiftPlot ? new SwiftPlotSeriesView() : viewType == ViewType.Line ? new LineSeriesView()
                : viewType == ViewType.Point ? new PointSeriesView() : viewType == ViewType.SideBySideStackedBar ? new SideBySideStackedBarSeriesView() : (SeriesViewBase)new SideBySideBarSeriesView();
        }
        public string Name { get; set; }
        public SeriesViewBase View { get; set; } = new SideBySideBarSeriesView();
        public SeriesPointCollection Points { get; } = new SeriesPointCollection();
        public object DataSource { get; set; }
        public string ArgumentDataMember { get; set; } = "";
        public string ValueDataMembersSerializable
        {
            get => string.Join(";", ValueDataMembers);
            set { ValueDataMembers.Clear(); ValueDataMembers.AddRange((value ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)); }
        }
        public List<string> ValueDataMembers { get; } = new List<string>();
        public string ColorDataMember { get; set; }
        public string ToolTipHintDataMember { get; set; }
        public ScaleType ArgumentScaleType { get; set; } = ScaleType.Auto;
        public ScaleType ValueScaleType { get; set; } = ScaleType.Numerical;
        // shown or hidden, the series redraws the chart, as the real control's does
        private bool m_Visible = true;
        internal event EventHandler VisibleChanged;
        public bool Visible { get => m_Visible; set { if (m_Visible == value) return; m_Visible = value; VisibleChanged?.Invoke(this, EventArgs.Empty); } }
        public bool ShowInLegend { get; set; } = true;
        public DefaultBoolean LabelsVisibility { get; set; }
        public string CrosshairLabelPattern { get; set; }
        public DefaultBoolean ToolTipEnabled { get; set; }
        public string ToolTipPointPattern { get; set; }
        public SortingMode SeriesPointsSorting { get; set; }
        public int SeriesID { get; set; }
        public string LegendText { get; set; }
        /// <summary>The series' points: from its own data source, else (with an argument member) from the chart's, else its own points.</summary>
        public IEnumerable<SeriesPoint> GetPoints(object chartDataSource = null)
        {
            var source = DataSource ?? (string.IsNullOrEmpty(ArgumentDataMember) ? null : chartDataSource);
            if (source == null) return Points;
            var members = ValueDataMembers.ToArray();
            var argumentMember = ArgumentDataMember;
            // members "List.Member" of a source that is no list name the source's list property and its items' members
            int dot = argumentMember?.IndexOf('.') ?? -1;
            if (dot > 0 && !(source is IEnumerable) && !(source is IListSource))
            {
                source = TypeDescriptor.GetProperties(source)[argumentMember.Substring(0, dot)]?.GetValue(source);
                members = members.Select(m => m.Substring(m.IndexOf('.') + 1)).ToArray();
                argumentMember = argumentMember.Substring(dot + 1);
            }
            var list = source as IEnumerable ?? (source as IListSource)?.GetList();
            return list == null ? Points : list.Cast<object>().Select(item =>
            {
                var props = TypeDescriptor.GetProperties(item);
                // data members are found whatever their case, as WinForms binding finds them (the load profile's "TimeStamp")
                var arg = props.Find(argumentMember, true)?.GetValue(item);
                var values = members.Select(m => Convert.ToDouble(props.Find(m, true)?.GetValue(item) ?? double.NaN)).ToArray();
                return new SeriesPoint(arg, values);
            }).ToList();
        }
    }

    public class SeriesCollection : List<Series>
    {
        internal event EventHandler Changed;
        public new void Add(Series series) { base.Add(series); series.Points.Changed += OnSeriesChanged; series.VisibleChanged += OnSeriesChanged; Changed?.Invoke(this, EventArgs.Empty); }
        public new void AddRange(IEnumerable<Series> series) { foreach (var s in series) Add(s); }
        private void OnSeriesChanged(object sender, EventArgs e) => Changed?.Invoke(this, e);
        public new void Remove(Series series) { base.Remove(series); Changed?.Invoke(this, EventArgs.Empty); }
        public new void Clear() { base.Clear(); Changed?.Invoke(this, EventArgs.Empty); }
        public Series this[string name] => this.FirstOrDefault(s => s.Name == name);
    }

    public class Title : ChartElement { public bool Antialiasing { get; set; } = true; public string Text { get; set; } public bool Visible { get; set; } = true; public DefaultBoolean Visibility { get; set; } public Font Font { get; set; } public Color TextColor { get; set; } public StringAlignment Alignment { get; set; } }
    public class AxisTitle : Title { }
    public class ChartTitle : Title { public ChartTitleDockStyle Dock { get; set; } }
    public enum ChartTitleDockStyle { Top, Bottom, Left, Right }
    public class ChartTitleCollection : List<ChartTitle> { public void AddRange(ChartTitle[] titles) => base.AddRange(titles); }

    public class Range : ChartElement
    {
        private object m_MinValue, m_MaxValue;
        public object MinValue { get => m_MinValue; set { m_MinValue = value; OnChanged(); } }
        public object MaxValue { get => m_MaxValue; set { m_MaxValue = value; OnChanged(); } }
        // the internal values are the numbers the axis plots: a date's OLE date, else the value itself
        public double MinValueInternal { get => ToInternal(MinValue); set => MinValue = value; }
        public double MaxValueInternal { get => ToInternal(MaxValue); set => MaxValue = value; }
        internal static double ToInternal(object value) => value is DateTime d ? d.ToOADate() : value == null ? 0 : Convert.ToDouble(value, System.Globalization.CultureInfo.InvariantCulture);
        internal bool IsSet => !Auto && MinValue != null && MaxValue != null;
        public bool Auto { get; set; } = true;
        public bool AutoSideMargins { get; set; } = true;
        public double SideMarginsValue { get; set; }
        public string MinValueSerializable { get => Convert.ToString(MinValue, System.Globalization.CultureInfo.InvariantCulture); set => MinValue = value; }
        public string MaxValueSerializable { get => Convert.ToString(MaxValue, System.Globalization.CultureInfo.InvariantCulture); set => MaxValue = value; }
        public bool SideMarginsEnabled { get; set; } = true;
        public void SetMinMaxValues(object min, object max) { MinValue = min; MaxValue = max; Auto = false; }
        public void SetInternalMinMaxValues(double min, double max) { MinValue = min; MaxValue = max; Auto = false; }
    }
    public class WholeAxisRange : Range { }
    public class VisualAxisRange : Range { }
    // an axis' Range is its visual range, its scrolling range the whole range, as in the real control
    public class AxisRange : VisualAxisRange { public AxisRange() : this(new WholeAxisRange()) { } internal AxisRange(Range whole) { ScrollingRange = whole; } public Range ScrollingRange { get; } }

    public class ResolveOverlappingOptions { public bool AllowRotate { get; set; } = true; }
    public class Tickmarks { public bool Visible { get; set; } = true; public bool MinorVisible { get; set; } = true; public bool CrossAxis { get; set; } }
    public class AxisLabel { public ResolveOverlappingOptions ResolveOverlappingOptions { get; } = new ResolveOverlappingOptions(); public bool Visible { get; set; } = true; public string TextPattern { get; set; } public Font Font { get; set; } public Color TextColor { get; set; } }
    public class GridLines { public bool Visible { get; set; } public bool MinorVisible { get; set; } public Color Color { get; set; } public Color MinorColor { get; set; } }
    public class DateTimeScaleOptions { public DateTimeMeasureUnit MeasureUnit { get; set; } public DateTimeGridAlignment GridAlignment { get; set; } }

    public class ConstantLine : ChartElement
    {
        private object m_AxisValue;
        private bool m_Visible = true;
        public ConstantLine(string name) { Name = name; }
        public string Name { get; set; }
        // a numeric axis value is held as a double, as the real chart holds it
        public object AxisValue { get => m_AxisValue; set { m_AxisValue = value is IConvertible c && !(value is string) && !(value is DateTime) && !(value is bool) ? c.ToDouble(System.Globalization.CultureInfo.InvariantCulture) : value; OnChanged(); } }
        public Color Color { get; set; }
        public LineStyle LineStyle { get; } = new LineStyle();
        public bool Visible { get => m_Visible; set { m_Visible = value; OnChanged(); } }
        public bool ShowBehind { get; set; }
        public ConstantLineTitle Title { get; } = new ConstantLineTitle();
    }
    public class ConstantLineTitle : Title { public ConstantLineTitleAlignment Alignment { get; set; } public bool ShowBelowLine { get; set; } }

    public class CustomAxisLabel : ChartElement
    {
        public CustomAxisLabel() { }
        public string Name { get; set; }
        public object AxisValueSerializable { get; set; }
        public bool Visible { get; set; } = true;
        public Color TextColor { get; set; }
        public Color GridLineColor { get; set; }
    }

    public class AxisCollectionBase<T> : List<T> { public new int Add(T item) { base.Add(item); return Count - 1; } public void AddRange(T[] items) => base.AddRange(items); public bool Remove(ChartElement item) => item is T t && base.Remove(t); public T this[string name] => this.FirstOrDefault(i => (i as AxisBase)?.Name == name || (i as ChartElementNamed)?.Name == name); public T GetConstantLineByName(string name) => this.FirstOrDefault(i => (i as ConstantLine)?.Name == name); }
    public class ChartElementNamed : ChartElement { public string Name { get; set; } }

    public class AxisBase : ChartElement
    {
        public string Name { get; set; }
        public int AxisID { get; set; }
        public AxisTitle Title { get; } = new AxisTitle();
        public AxisBase() { Range = new AxisRange(WholeRange); }
        public WholeAxisRange WholeRange { get; } = new WholeAxisRange();
        public VisualAxisRange VisualRange => Range;
        public AxisRange Range { get; }
        public AxisLabel Label { get; } = new AxisLabel();
        public GridLines GridLines { get; } = new GridLines();
        public DateTimeScaleOptions DateTimeScaleOptions { get; } = new DateTimeScaleOptions();
        public AxisCollectionBase<ConstantLine> ConstantLines { get; } = new AxisCollectionBase<ConstantLine>();
        public AxisCollectionBase<CustomAxisLabel> CustomLabels { get; } = new AxisCollectionBase<CustomAxisLabel>();
        public bool Visible { get; set; } = true;
        public DefaultBoolean Visibility { get; set; }
        public AxisAlignment Alignment { get; set; }
        public Color Color { get; set; }
        public bool Logarithmic { get; set; }
        public object VisibleInPanesSerializable { get; set; }
        public Dictionary<XYDiagramPaneBase, bool> VisibilityInPanes { get; } = new Dictionary<XYDiagramPaneBase, bool>();
        public void SetVisibilityInPane(bool visible, XYDiagramPaneBase pane) => VisibilityInPanes[pane] = visible;
        public bool GetVisibilityInPane(XYDiagramPaneBase pane) => !VisibilityInPanes.TryGetValue(pane, out var v) || v;
        public Tickmarks Tickmarks { get; } = new Tickmarks();
        public int MinorCount { get; set; } = 2;
        public bool Interlaced { get; set; }
    }

    public class Axis2D : AxisBase { }
    public class Axis : Axis2D { }
    public class AxisX : Axis { }
    public class AxisY : Axis { }
    public class SecondaryAxisX : AxisX { public SecondaryAxisX() { } }
    public class SecondaryAxisY : AxisY { public SecondaryAxisY() { } }
    public class SwiftPlotDiagramAxisXBase : Axis2D { }
    public class SwiftPlotDiagramAxisYBase : Axis2D { }
    public class SwiftPlotDiagramAxisX : SwiftPlotDiagramAxisXBase { }
    public class SwiftPlotDiagramAxisY : SwiftPlotDiagramAxisYBase { }
    public class SwiftPlotDiagramSecondaryAxisY : SwiftPlotDiagramAxisYBase { public SwiftPlotDiagramSecondaryAxisY() { } }

    public class ScrollBarOptions { public Color BackColor { get; set; } public Color BorderColor { get; set; } public Color BarColor { get; set; } public int BarThickness { get; set; } }
    public class ZoomingOptions { public bool UseTouchDevice { get; set; } = true; public bool UseKeyboardWithMouse { get; set; } = true; public bool UseKeyboard { get; set; } = true; public bool UseMouseWheel { get; set; } = true; }
    public class RangeControlDateTimeGridOptions { public ChartRangeControlClientSnapMode SnapMode { get; set; } }

    public class XYDiagramPaneBase : ChartElement
    {
        public string Name { get; set; }
        public int PaneID { get; set; }
        public bool Visible { get; set; } = true;
        public int SizeInPixels { get; set; } = 100;
        public PaneSizeMode SizeMode { get; set; }
        public object Owner { get; internal set; }
        public DefaultBoolean EnableAxisYZooming { get; set; }
        public DefaultBoolean EnableAxisYScrolling { get; set; }
        public ScrollBarOptions ScrollBarOptions { get; } = new ScrollBarOptions();
        public Color BackColor { get; set; }
        public RectangleFillStyle FillStyle { get; } = new RectangleFillStyle();
    }

    public class XYDiagramPane : XYDiagramPaneBase { public XYDiagramPane() { } }
    public class XYDiagramDefaultPane : XYDiagramPaneBase { }

    public class DiagramCoordinates
    {
        public object ArgumentValue { get; internal set; }
        public double NumericalArgument { get; internal set; }
        public double NumericalValue { get; internal set; }
        public DateTime DateTimeArgument { get; internal set; }
        public bool IsEmpty { get; internal set; } = true;
        public XYDiagramPaneBase Pane { get; internal set; }
    }

    public interface IXYDiagram2D { Axis2D AxisX { get; } Axis2D AxisY { get; } }

    public class Diagram : ChartElement { }

    public abstract class XYDiagram2D : Diagram, IXYDiagram2D
    {
        public XYDiagram2D() { DefaultPane.Owner = this; }
        public XYDiagramDefaultPane DefaultPane { get; } = new XYDiagramDefaultPane();
        public AxisCollectionBase<XYDiagramPane> Panes { get; } = new AxisCollectionBase<XYDiagramPane>();
        public bool EnableAxisXZooming { get; set; }
        public bool EnableAxisYZooming { get; set; }
        public bool EnableAxisXScrolling { get; set; }
        public bool EnableAxisYScrolling { get; set; }
        public int PaneDistance { get; set; } = 10;
        public ZoomingOptions ZoomingOptions { get; } = new ZoomingOptions();
        public RangeControlDateTimeGridOptions RangeControlDateTimeGridOptions { get; } = new RangeControlDateTimeGridOptions();
        internal Func<Point, DiagramCoordinates> Mapper { get; set; }
        public DiagramCoordinates PointToDiagram(Point p) => Mapper?.Invoke(p) ?? new DiagramCoordinates();
        Axis2D IXYDiagram2D.AxisX => GetAxisX();
        Axis2D IXYDiagram2D.AxisY => GetAxisY();
        protected abstract Axis2D GetAxisX();
        protected abstract Axis2D GetAxisY();
    }

    public class XYDiagram : XYDiagram2D
    {
        public AxisX AxisX { get; } = new AxisX();
        public AxisY AxisY { get; } = new AxisY();
        public AxisCollectionBase<SecondaryAxisX> SecondaryAxesX { get; } = new AxisCollectionBase<SecondaryAxisX>();
        public AxisCollectionBase<SecondaryAxisY> SecondaryAxesY { get; } = new AxisCollectionBase<SecondaryAxisY>();
        protected override Axis2D GetAxisX() => AxisX;
        protected override Axis2D GetAxisY() => AxisY;
    }

    public class SwiftPlotDiagram : XYDiagram2D
    {
        public SwiftPlotDiagramAxisX AxisX { get; } = new SwiftPlotDiagramAxisX();
        public SwiftPlotDiagramAxisY AxisY { get; } = new SwiftPlotDiagramAxisY();
        public AxisCollectionBase<SwiftPlotDiagramSecondaryAxisY> SecondaryAxesY { get; } = new AxisCollectionBase<SwiftPlotDiagramSecondaryAxisY>();
        protected override Axis2D GetAxisX() => AxisX;
        protected override Axis2D GetAxisY() => AxisY;
    }

    public class PaletteEntry { public PaletteEntry(Color color) : this(color, color) { } public PaletteEntry(Color color, Color color2) { Color = color; Color2 = color2; } public Color Color { get; set; } public Color Color2 { get; set; } }
    public class Palette : List<PaletteEntry> { public Palette(string name) { Name = name; } public Palette(string name, PaletteScaleMode scaleMode, PaletteEntry[] entries) : this(name) { ScaleMode = scaleMode; AddRange(entries); } public string Name { get; } public PaletteScaleMode ScaleMode { get; } }
    public class PaletteRepository : Dictionary<string, Palette> { public void Add(Palette palette) => this[palette.Name] = palette; }

    public class AnnotationAnchorPoint { }
    public class ChartAnchorPoint : AnnotationAnchorPoint { public int X { get; set; } public int Y { get; set; } }
    public class AnnotationShapePosition { }
    public class RelativePosition : AnnotationShapePosition { public double Angle { get; set; } public double ConnectorLength { get; set; } }
    public class FreePosition : AnnotationShapePosition { public DockCorner DockCorner { get; set; } public object DockTarget { get; set; } public FreePositionIndents InnerIndents { get; } = new FreePositionIndents(); }
    public class FreePositionIndents { public int Left { get; set; } public int Top { get; set; } public int Right { get; set; } public int Bottom { get; set; } }

    public class Annotation : ChartElement, IDisposable
    {
        public void Dispose() { }
        public string Name { get; set; }
        public AnnotationAnchorPoint AnchorPoint { get; set; } = new ChartAnchorPoint();
        // an annotation anchored to the chart is placed freely (docked to a pane's corner)
        public AnnotationShapePosition ShapePosition { get; set; } = new FreePosition();
        public AnnotationConnectorStyle ConnectorStyle { get; set; }
        public ShapeKind ShapeKind { get; set; }
        private bool m_Visible = true;
        public bool Visible { get => m_Visible; set { m_Visible = value; OnChanged(); } }
        public Color BackColor { get; set; }
        public BorderOptions Border { get; } = new BorderOptions();
        public bool RuntimeMoving { get; set; }
        public bool AutoSize { get; set; } = true;
        public int Width { get; set; }
        public int Height { get; set; }
    }

    public class TextAnnotation : Annotation
    {
        public TextAnnotation(string name) { Name = name; }
        private string m_Text;
        public TextAnnotation(string name, string text) : this(name) { Text = text; }
        public string Text { get => m_Text; set { m_Text = value; OnChanged(); } }
        public Font Font { get; set; }
        public Color TextColor { get; set; }
        public RectangleIndents Padding { get; } = new RectangleIndents();
        public bool LabelMode { get; set; }
    }

    public class AnnotationRepository : List<Annotation> { }

    public class Legend : ChartElement
    {
        public LegendAlignmentHorizontal AlignmentHorizontal { get; set; }
        public LegendDirection Direction { get; set; }
        public Size MarkerSize { get; set; }
        public BorderOptions Border { get; } = new BorderOptions();
        public DefaultBoolean Visibility { get; set; }
        public bool Visible { get; set; } = true;
        public Font Font { get; set; }
        public Color TextColor { get; set; }
    }

    public class SeriesTemplate : Series { }
}
