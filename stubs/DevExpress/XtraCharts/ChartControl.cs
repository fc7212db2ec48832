// Stands in for DevExpress.XtraCharts.ChartControl (DevExpress WinForms suite): draws its series plainly (lines, points
// or bars over one scale, bar series side by side at their argument, stacked ones stacked, the X axis over its set
// range, qualitative arguments side by side; axis labels by their text patterns and CustomDrawAxisLabel), the X axis'
// constant lines and the text annotations, and raises its mouse, hit and draw events (a hit names the constant line or
// series under the point).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraCharts
{
    public class ChartText { public string Text { get; set; } public Font Font { get; set; } public Color TextColor { get; set; } }

    public class ChartControl : Control, ISupportInitialize
    {
        private static readonly Color[] s_Colors = { Color.RoyalBlue, Color.OrangeRed, Color.SeaGreen, Color.Goldenrod, Color.MediumPurple, Color.SaddleBrown, Color.DeepPink, Color.Teal };
        private Diagram m_Diagram;
        private object m_DataSource;
        private RectangleF m_Plot;
        private double m_MinX, m_MaxX, m_MinY, m_MaxY;
        private bool m_LogX, m_LogY, m_DateX;
        private readonly List<KeyValuePair<Series, PointF[]>> m_Drawn = new List<KeyValuePair<Series, PointF[]>>();
        private readonly List<KeyValuePair<ConstantLine, float>> m_Lines = new List<KeyValuePair<ConstantLine, float>>();

        public new RectangleIndents Padding { get; } = new RectangleIndents();

        public ChartControl()
        {
            DoubleBuffered = true;
            // the designer may give a chart a transparent background
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            // its plot fills the control: a chart made shorter or taller (the measure history's panes) is drawn anew
            SetStyle(ControlStyles.ResizeRedraw, true);
            BackColor = Color.White;
            Series.Changed += (s, e) => Invalidate();
            ChartElement.ElementChanged += OnElementChanged;
        }

        private void OnElementChanged(object sender, EventArgs e)
        {
            if (IsHandleCreated && !IsDisposed && !InvokeRequired) Invalidate();
        }

        protected override void Dispose(bool disposing)
        {
            ChartElement.ElementChanged -= OnElementChanged;
            base.Dispose(disposing);
        }

        public event CustomDrawCrosshairEventHandler CustomDrawCrosshair;
        public event CustomDrawSeriesPointEventHandler CustomDrawSeriesPoint;
        public event CustomDrawAxisLabelEventHandler CustomDrawAxisLabel;
        public event BoundDataChangedEventHandler BoundDataChanged;
        public event QueryCursorEventHandler QueryCursor;
        public event HotTrackEventHandler ObjectSelected;
        public event HotTrackEventHandler ObjectHotTracked;

        public SeriesCollection Series { get; } = new SeriesCollection();
        public Series[] SeriesSerializable { get => Series.ToArray(); set { Series.Clear(); if (value != null) Series.AddRange(value); } }
        public SeriesTemplate SeriesTemplate { get; } = new SeriesTemplate();
        public ChartTitleCollection Titles { get; } = new ChartTitleCollection();
        public Legend Legend { get; } = new Legend();
        public CrosshairOptions CrosshairOptions { get; } = new CrosshairOptions();
        public ToolTipOptions ToolTipOptions { get; } = new ToolTipOptions();
        public BorderOptions BorderOptions { get; } = new BorderOptions();
        public PaletteRepository PaletteRepository { get; } = new PaletteRepository();
        public AnnotationRepository AnnotationRepository { get; } = new AnnotationRepository();
        public ChartText SmallChartText { get; } = new ChartText();
        public ChartText EmptyChartText { get; } = new ChartText();
        public DefaultBoolean CrosshairEnabled { get; set; }
        public DefaultBoolean ToolTipEnabled { get; set; }
        public ToolTipController ToolTipController { get; set; }
        public bool RefreshDataOnRepaint { get; set; } = true;
        public bool CacheToMemory { get; set; }
        public object DataSource { get => m_DataSource; set { m_DataSource = value; RefreshData(); } }

        public Diagram Diagram
        {
            get => m_Diagram ?? (m_Diagram = Series.Any(s => s.View is SwiftPlotSeriesViewBase) || SeriesTemplate.View is SwiftPlotSeriesViewBase ? new SwiftPlotDiagram() : (Diagram)new XYDiagram());
            set => m_Diagram = value;
        }

        public void BeginInit() { }
        public void EndInit() => Invalidate();
        // refreshed from another thread (a view's timer), the chart takes its data and redraws on its window's thread
        public void RefreshData() { if (IsHandleCreated && InvokeRequired) { BeginInvoke((Action)RefreshData); return; } BoundDataChanged?.Invoke(this, EventArgs.Empty); Invalidate(); }
        public PaletteEntry[] GetPaletteEntries(int count) => Enumerable.Range(0, count).Select(i => new PaletteEntry(s_Colors[i % s_Colors.Length])).ToArray();
        public ChartHitInfo CalcHitInfo(Point point) => CalcHitInfo(point.X, point.Y);
        public ChartHitInfo CalcHitInfo(int x, int y)
        {
            var info = new ChartHitInfo { HitPoint = new Point(x, y), InDiagram = m_Plot.Contains(x, y) };
            if (Diagram is XYDiagram2D d) info.InPane = info.InDiagram ? d.DefaultPane : null;
            if (!info.InDiagram) return info;
            // a constant line within 3 pixels, else the series whose curve passes within 4 pixels (the nearest)
            info.ConstantLine = m_Lines.Where(l => Math.Abs(l.Value - x) <= 3).Select(l => l.Key).FirstOrDefault();
            info.InConstantLine = info.ConstantLine != null;
            if (!info.InConstantLine)
            {
                var near = m_Drawn.Select(d2 => new { d2.Key, Distance = Distance(d2.Value, new PointF(x, y)) }).Where(h => h.Distance <= 4).OrderBy(h => h.Distance).FirstOrDefault();
                info.Series = near?.Key;
            }
            return info;
        }

        private static double Distance(PointF[] curve, PointF p)
        {
            double best = double.MaxValue;
            for (int i = 0; i < curve.Length; i++)
            {
                var a = curve[i];
                var b = i + 1 < curve.Length ? curve[i + 1] : a;
                double dx = b.X - a.X, dy = b.Y - a.Y, length = dx * dx + dy * dy;
                double t = length == 0 ? 0 : Math.Max(0, Math.Min(1, ((p.X - a.X) * dx + (p.Y - a.Y) * dy) / length));
                double ex = a.X + t * dx - p.X, ey = a.Y + t * dy - p.Y;
                best = Math.Min(best, Math.Sqrt(ex * ex + ey * ey));
            }
            return best;
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            var hit = CalcHitInfo(e.Location);
            ObjectSelected?.Invoke(this, new HotTrackEventArgs(hit.Series ?? hit.ConstantLine ?? (hit.InDiagram ? (object)Diagram : this), null, hit));
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            var q = new QueryCursorEventArgs(Cursor);
            QueryCursor?.Invoke(this, q);
            if (q.Cursor != null && q.Cursor != Cursor) Cursor = q.Cursor;
            var hit = CalcHitInfo(e.Location);
            ObjectHotTracked?.Invoke(this, new HotTrackEventArgs(hit.Series ?? hit.ConstantLine ?? (hit.InDiagram ? (object)Diagram : this), null, hit));
            if (CrosshairEnabled != DefaultBoolean.False) CustomDrawCrosshair?.Invoke(this, new CustomDrawCrosshairEventArgs());
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var g = e.Graphics;
            int top = 4;
            foreach (var title in Titles.Where(t => t.Visible && !string.IsNullOrEmpty(t.Text)))
            {
                TextRenderer.DrawText(g, title.Text, title.Font ?? Font, new Rectangle(0, top, Width, 20), Color.Black, TextFormatFlags.HorizontalCenter);
                top += 20;
            }
            m_Plot = new RectangleF(50, top + 6, Math.Max(1, Width - 60), Math.Max(1, Height - top - 36));
            // a logarithmic axis plots the values' logarithms (positive values only)
            var xy = Diagram as IXYDiagram2D;
            m_LogX = xy?.AxisX?.Logarithmic == true;
            m_LogY = xy?.AxisY?.Logarithmic == true;
            var data = Series.Where(s => s.Visible).Select(s => new { Series = s, Points = s.GetPoints(m_DataSource).Where(p => !p.IsEmpty && (!m_LogX || p.NumericalArgument > 0) && (!m_LogY || p.Value > 0)).ToList() }).ToList();
            var all = data.SelectMany(d => d.Points).ToList();
            // qualitative arguments are placed one after another in the order they come, each labelled with its text
            var categories = data.Where(d => d.Series.ArgumentScaleType == ScaleType.Qualitative).SelectMany(d => d.Points).Select(p => p.Argument).Distinct().ToList();
            Func<SeriesPoint, double> argument = p => categories.Contains(p.Argument) ? categories.IndexOf(p.Argument) : p.NumericalArgument;
            m_Drawn.Clear();
            m_Lines.Clear();
            // the X axis spans its range where the code sets one (a time window, a recording's 0 to 1000 ms), else the points'
            var rangeX = xy?.AxisX?.Range;
            if (all.Count == 0 && rangeX?.IsSet != true)
            {
                if (!string.IsNullOrEmpty(EmptyChartText.Text)) TextRenderer.DrawText(g, EmptyChartText.Text, Font, ClientRectangle, Color.Gray, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                return;
            }
            m_DateX = rangeX?.IsSet == true ? rangeX.MinValue is DateTime : categories.Count == 0 && all.Any(p => p.ArgumentValue is DateTime);
            var ticks = all.Select(p => Scale(argument(p), m_LogX)).Distinct().OrderBy(x => x).ToList();
            if (rangeX?.IsSet == true) { m_MinX = Scale(Range.ToInternal(rangeX.MinValue), m_LogX); m_MaxX = Scale(Range.ToInternal(rangeX.MaxValue), m_LogX); }
            else { m_MinX = ticks.First(); m_MaxX = ticks.Last(); }
            // bars keep half a step between the outer bars and the plot's sides
            if (rangeX?.IsSet != true && data.Any(d => d.Series.View is BarSeriesView && d.Points.Count > 0))
            {
                double margin = ticks.Count > 1 ? (m_MaxX - m_MinX) / (ticks.Count - 1) / 2 : 0.5;
                m_MinX -= margin;
                m_MaxX += margin;
            }
            m_MinY = all.Count == 0 ? 0 : m_LogY ? all.Min(p => Scale(p.Value, true)) : Math.Min(0, all.Min(p => p.Value)); m_MaxY = all.Count == 0 ? 1 : all.Max(p => Scale(p.Value, m_LogY));
            // bars stand side by side at their argument, 0.6 of a step wide together: a slot for each series, for stacked series
            // one for each stack group, where positive values stack up from zero and negative ones down from it
            Func<Series, object> slotOf = series => series.View is SideBySideStackedBarSeriesView v ? Convert.ToString(v.StackedGroupSerializable) : (object)series;
            var slots = data.Where(d => d.Series.View is BarSeriesView).Select(d => slotOf(d.Series)).Distinct().ToList();
            double slotWidth = (ticks.Count > 1 ? (ticks.Last() - ticks.First()) / (ticks.Count - 1) : 1) * 0.6 / Math.Max(1, slots.Count);
            var stacks = new Dictionary<string, double>();
            var bars = data.Select(d => d.Series.View is BarSeriesView ? d.Points.Select(p =>
            {
                int slot = slots.IndexOf(slotOf(d.Series));
                string stack = slot + (p.Value < 0 ? "-" : "+") + argument(p);
                double from = stacks.TryGetValue(stack, out double sum) ? sum : 0;
                stacks[stack] = from + p.Value;
                return new { X = argument(p) + (slot - (slots.Count - 1) / 2.0) * slotWidth, From = from, To = from + p.Value };
            }).ToList() : null).ToList();
            if (!m_LogY && stacks.Count > 0) { m_MinY = Math.Min(m_MinY, stacks.Values.Min()); m_MaxY = Math.Max(m_MaxY, stacks.Values.Max()); }
            if (m_MaxX <= m_MinX) m_MaxX = m_MinX + 1;
            if (m_MaxY <= m_MinY) m_MaxY = m_MinY + 1;
            if (Diagram is XYDiagram2D diagram) diagram.Mapper = ToDiagram;
            g.DrawRectangle(Pens.Gray, m_Plot.X, m_Plot.Y, m_Plot.Width, m_Plot.Height);
            DrawAxisLabel(g, AxisLabel(xy?.AxisY, Unscale(m_MaxY, m_LogY)), 2, m_Plot.Top);
            DrawAxisLabel(g, AxisLabel(xy?.AxisY, Unscale(m_MinY, m_LogY)), 2, m_Plot.Bottom - Font.Height);
            // the X axis is labelled at each category and at each date of its points, else at its ends; placed from the right, a
            // label that would overlap the one after it is left out
            var labels = (categories.Count > 0 || m_DateX && rangeX?.IsSet != true ? ticks : new List<double> { m_MinX, m_MaxX }).Select(x => new { X = ToScreen(Unscale(x, m_LogX), 0).X,
                Item = AxisLabel(xy?.AxisX, categories.Count > 0 ? categories[(int)x] : m_DateX ? DateTime.FromOADate(Unscale(x, m_LogX)) : (object)Unscale(x, m_LogX)) }).ToList();
            float labelsStart = float.MaxValue;
            for (int i = labels.Count - 1; i >= 0; i--)
            {
                float width = g.MeasureString(labels[i].Item.Text, Font).Width, left = Math.Max(0, Math.Min(Width - width, labels[i].X - width / 2));
                if (left + width + 4 > labelsStart) continue;
                DrawAxisLabel(g, labels[i].Item, left, m_Plot.Bottom + 2);
                labelsStart = left;
            }
            g.SetClip(m_Plot);
            for (int i = 0; i < data.Count; i++)
            {
                var view = data[i].Series.View;
                var color = view.Color.IsEmpty ? s_Colors[i % s_Colors.Length] : view.Color;
                var pts = data[i].Points.OrderBy(argument).ToList();
                foreach (var point in pts)
                {
                    var args = new CustomDrawSeriesPointEventArgs(data[i].Series, point);
                    CustomDrawSeriesPoint?.Invoke(this, args);
                }
                var screen = pts.Select(p => ToScreen(argument(p), p.Value)).ToArray();
                m_Drawn.Add(new KeyValuePair<Series, PointF[]>(data[i].Series, screen));
                using (var pen = new Pen(color, Math.Max(1, view.LineStyle.Thickness)))
                using (var brush = new SolidBrush(color))
                {
                    if (view is BarSeriesView)
                        foreach (var bar in bars[i])
                        {
                            PointF high = ToScreen(bar.X, Math.Max(bar.From, bar.To)), low = ToScreen(bar.X, Math.Min(bar.From, bar.To));
                            float width = Math.Max(1, (float)(slotWidth / (m_MaxX - m_MinX) * m_Plot.Width));
                            g.FillRectangle(brush, high.X - width / 2, high.Y, width, Math.Max(1, low.Y - high.Y));
                        }
                    else if (view is PointSeriesView && !(view is LineSeriesView))
                        foreach (var p in screen) g.FillEllipse(brush, p.X - 3, p.Y - 3, 6, 6);
                    else if (screen.Length > 1) g.DrawLines(pen, screen);
                }
            }
            if (xy?.AxisX != null) DrawConstantLines(g, xy.AxisX);
            g.ResetClip();
            DrawAnnotations(g);
        }

        // a label shows its value by the axis' text pattern ({A:d}, {V:0.##}; without one a date's time, a number's four
        // digits), as the CustomDrawAxisLabel handlers change it
        private AxisLabelItem AxisLabel(Axis2D axis, object value)
        {
            string pattern = axis?.Label.TextPattern;
            var item = new AxisLabelItem { Axis = axis, AxisValue = value, TextColor = axis?.Label.TextColor ?? Color.Empty,
                Text = !string.IsNullOrEmpty(pattern) ? string.Format(pattern.Replace("{A", "{0").Replace("{V", "{0"), value) : value is DateTime d ? d.ToString("T") : value is double v ? v.ToString("G4") : Convert.ToString(value) };
            CustomDrawAxisLabel?.Invoke(this, new CustomDrawAxisLabelEventArgs(item));
            return item;
        }

        private void DrawAxisLabel(Graphics g, AxisLabelItem item, float x, float y)
        {
            using (var brush = new SolidBrush(item.TextColor.IsEmpty ? Color.Black : item.TextColor)) g.DrawString(item.Text, Font, brush, x, y);
        }

        private void DrawConstantLines(Graphics g, Axis2D axis)
        {
            foreach (var line in axis.ConstantLines.Where(l => l.Visible && l.AxisValue != null))
            {
                float x = ToScreen(Range.ToInternal(line.AxisValue), Unscale(m_MinY, m_LogY)).X;
                m_Lines.Add(new KeyValuePair<ConstantLine, float>(line, x));
                using (var pen = new Pen(line.Color.IsEmpty ? Color.Black : line.Color, Math.Max(1, line.LineStyle.Thickness)))
                {
                    if (line.LineStyle.DashStyle == DashStyle.Dash) pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                    else if (line.LineStyle.DashStyle == DashStyle.Dot) pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                    g.DrawLine(pen, x, m_Plot.Top, x, m_Plot.Bottom);
                }
                if (line.Title.Visible && !string.IsNullOrEmpty(line.Title.Text))
                {
                    var font = line.Title.Font ?? Font;
                    float y = line.Title.Alignment == ConstantLineTitleAlignment.Far ? m_Plot.Top + 2 : m_Plot.Bottom - font.Height - 2;
                    using (var brush = new SolidBrush(line.Title.TextColor.IsEmpty ? Color.Black : line.Title.TextColor)) g.DrawString(line.Title.Text, font, brush, x + 2, y);
                }
            }
        }

        // a text annotation docked to a pane sits in that corner of the plot, one anchored to the chart at its anchor point
        private void DrawAnnotations(Graphics g)
        {
            foreach (var text in AnnotationRepository.OfType<TextAnnotation>().Where(a => a.Visible && !string.IsNullOrEmpty(a.Text)))
            {
                var font = text.Font ?? Font;
                var size = g.MeasureString(text.Text, font) + new SizeF(2 * text.Padding.Left + 2, 2 * text.Padding.Top + 2);
                PointF at;
                if (text.ShapePosition is FreePosition free && free.DockTarget != null)
                    at = new PointF(free.DockCorner == DockCorner.RightTop ? m_Plot.Right - size.Width - 4 - free.InnerIndents.Right : m_Plot.Left + 4 + free.InnerIndents.Left,
                        free.DockCorner == DockCorner.LeftBottom ? m_Plot.Bottom - size.Height - 4 - free.InnerIndents.Bottom : m_Plot.Top + 4 + free.InnerIndents.Top);
                else
                    at = text.AnchorPoint is ChartAnchorPoint anchor ? new PointF(anchor.X, anchor.Y) : new PointF(m_Plot.Left + 4, m_Plot.Top + 4);
                using (var brush = new SolidBrush(text.TextColor.IsEmpty ? Color.Black : text.TextColor))
                using (var pen = new Pen(text.Border.Color.IsEmpty ? Color.Gray : text.Border.Color))
                {
                    if (!text.BackColor.IsEmpty) using (var back = new SolidBrush(text.BackColor)) g.FillRectangle(back, at.X, at.Y, size.Width, size.Height);
                    if (text.Border.Visible) g.DrawRectangle(pen, at.X, at.Y, size.Width, size.Height);
                    g.DrawString(text.Text, font, brush, at.X + text.Padding.Left + 1, at.Y + text.Padding.Top + 1);
                }
            }
        }

        private static double Scale(double v, bool log) => log ? Math.Log10(v) : v;
        private static double Unscale(double v, bool log) => log ? Math.Pow(10, v) : v;

        private PointF ToScreen(double x, double y) =>
            new PointF((float)(m_Plot.Left + (Scale(x, m_LogX) - m_MinX) / (m_MaxX - m_MinX) * m_Plot.Width), (float)(m_Plot.Bottom - (Scale(y, m_LogY) - m_MinY) / (m_MaxY - m_MinY) * m_Plot.Height));

        private DiagramCoordinates ToDiagram(Point p)
        {
            if (!m_Plot.Contains(p)) return new DiagramCoordinates();
            var x = Unscale(m_MinX + (p.X - m_Plot.Left) / m_Plot.Width * (m_MaxX - m_MinX), m_LogX);
            var y = Unscale(m_MinY + (m_Plot.Bottom - p.Y) / m_Plot.Height * (m_MaxY - m_MinY), m_LogY);
            var c = new DiagramCoordinates { IsEmpty = false, NumericalArgument = x, NumericalValue = y, ArgumentValue = x };
            try { c.DateTimeArgument = DateTime.FromOADate(x); } catch (ArgumentException) { }
            if (Diagram is XYDiagram2D d) c.Pane = d.DefaultPane;
            return c;
        }
    }
}
