// Stands in for DevExpress.XtraScheduler and the XtraEditors RangeControl (DevExpress WinForms suite): a scheduler that
// holds appointments and its active view, a date navigator over a month calendar, and a range control whose selected
// range raises RangeChanged and follows the dates its scheduler client shows (a changed view or start, Go to today).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    public class RangeControlRange
    {
        public RangeControlRange() { }
        public RangeControlRange(object minimum, object maximum) { Minimum = minimum; Maximum = maximum; }
        public object Minimum { get; set; }
        public object Maximum { get; set; }
        public RangeControl Owner { get; set; }
    }

    public class RangeControlRangeEventArgs : EventArgs
    {
        public RangeControlRangeEventArgs(RangeControlRange range) { Range = range; }
        public RangeControlRange Range { get; set; }
    }

    public delegate void RangeChangedEventHandler(object sender, RangeControlRangeEventArgs range);

    public interface IRangeControlClient
    {
        object RangeControlOptions { get; }
        double ValidateScale(double newScale);
    }

    public class RangeControl : Control, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
        private RangeControlRange m_Selected = new RangeControlRange();
        public event RangeChangedEventHandler RangeChanged;
        private IRangeControlClient m_Client;
        // a scheduler client's shown dates and the selected range follow each other
        public IRangeControlClient Client { get => m_Client; set { m_Client = value; if (value is DevExpress.XtraScheduler.SchedulerControl scheduler) scheduler.RangeControl = this; } }
        public object ClientOptions => Client?.RangeControlOptions;
        public double VisibleRangeStartPosition { get; set; }
        public double VisibleRangeScaleFactor { get; set; } = 1;
        public double VisibleRangeMaximumScaleFactor { get; set; } = double.MaxValue;
        public bool AllowAnimation { get; set; }
        public object StyleController { get; set; }
        public RangeControlRange SelectedRange
        {
            get => m_Selected;
            set { m_Selected = value ?? new RangeControlRange(); m_Selected.Owner = this; (m_Client as DevExpress.XtraScheduler.SchedulerControl)?.ShowRange(m_Selected); Invalidate(); RangeChanged?.Invoke(this, new RangeControlRangeEventArgs(m_Selected)); }
        }
        protected override void OnMouseWheel(MouseEventArgs e) { base.OnMouseWheel(e); OnMouseWheelCore(e); }
        protected virtual void OnMouseWheelCore(MouseEventArgs e) { }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            TextRenderer.DrawText(e.Graphics, $"{m_Selected.Minimum} - {m_Selected.Maximum}", Font, ClientRectangle, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }
}

namespace DevExpress.XtraScheduler
{
    public enum SchedulerViewType { Day, Week, Month, Timeline, WorkWeek, Gantt, FullWeek, Agenda, Year }
    public enum RangeControlDataDisplayType { Auto, Thumbnail, Timeline }

    public abstract class TimeScale { public bool Enabled { get; set; } = true; public bool Visible { get; set; } = true; }
    public class TimeScale15Minutes : TimeScale { }
    public class TimeScaleHour : TimeScale { }
    public class TimeScaleDay : TimeScale { }
    public class TimeScaleWeek : TimeScale { }
    public class TimeScaleMonth : TimeScale { }
    public class TimeScaleQuarter : TimeScale { }
    public class TimeScaleYear : TimeScale { }

    public class TimeRuler { public string Caption { get; set; } public bool Visible { get; set; } = true; public TimeZoneInfo TimeZone { get; set; } }

    public class AppointmentLabel
    {
        public AppointmentLabel(Color color, string displayName, string menuCaption) { Color = color; DisplayName = displayName; MenuCaption = menuCaption; }
        public Color Color { get; set; }
        public string DisplayName { get; set; }
        public string MenuCaption { get; set; }
    }

    public class AppointmentMappingInfo { public string AppointmentId { get; set; } public string Start { get; set; } public string End { get; set; } public string Subject { get; set; } public string Label { get; set; } public string Description { get; set; } }

    public class AppointmentStorage
    {
        public object DataSource { get; set; }
        public AppointmentMappingInfo Mappings { get; } = new AppointmentMappingInfo();
        public List<AppointmentLabel> Labels { get; } = new List<AppointmentLabel>();
    }

    public class SchedulerStorage : Component, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
        public SchedulerStorage(IContainer container) { container?.Add(this); }
        public AppointmentStorage Appointments { get; } = new AppointmentStorage();
    }

    public class SchedulerViewBase { public List<TimeRuler> TimeRulers { get; } = new List<TimeRuler>(); public bool Enabled { get; set; } = true; }

    public class SchedulerViewRepository
    {
        public SchedulerViewBase DayView { get; } = new SchedulerViewBase();
        public SchedulerViewBase WorkWeekView { get; } = new SchedulerViewBase();
    }

    public class SchedulerOptionsRangeControl
    {
        public List<TimeScale> Scales { get; } = new List<TimeScale>();
        public bool AllowChangeActiveView { get; set; } = true;
        public bool AutoAdjustMode { get; set; }
        public RangeControlDataDisplayType DataDisplayType { get; set; }
        public int MinIntervalWidth { get; set; }
        public DateTime RangeMaximum { get; set; } = DateTime.Today.AddMonths(1);
        public DateTime RangeMinimum { get; set; } = DateTime.Today.AddMonths(-1);
        public int ThumbnailHeight { get; set; }
    }

    public class SchedulerControl : Control, DevExpress.XtraEditors.IRangeControlClient, ISupportInitialize
    {
        private bool m_Init;
        public void BeginInit() => m_Init = true;
        public void EndInit() => m_Init = false;
        private SchedulerViewType m_ActiveViewType;
        public event EventHandler ActiveViewChanged;
        public SchedulerStorage Storage { get; set; }
        public SchedulerViewRepository Views { get; } = new SchedulerViewRepository();
        public SchedulerOptionsRangeControl OptionsRangeControl { get; } = new SchedulerOptionsRangeControl();
        private DateTime m_Start = DateTime.Today;
        private bool m_Showing;
        internal DevExpress.XtraEditors.RangeControl RangeControl { get; set; }
        /// <summary>The first date shown; the range control's selection becomes the dates the active view shows from it.</summary>
        public DateTime Start { get => m_Start; set { m_Start = value.Date; SelectShownDates(); } }
        public object MenuManager { get; set; }
        public DevExpress.Utils.ToolTipController ToolTipController { get; set; }
        public SchedulerViewType ActiveViewType { get => m_ActiveViewType; set { if (m_ActiveViewType == value) return; m_ActiveViewType = value; ActiveViewChanged?.Invoke(this, EventArgs.Empty); SelectShownDates(); } }
        public void GoToToday() => Start = DateTime.Today;

        // the day view shows one day, the month view the month of its start, the other views a week
        private void SelectShownDates()
        {
            if (RangeControl == null || m_Showing || m_Init) return;
            DateTime first = ActiveViewType == SchedulerViewType.Month ? new DateTime(m_Start.Year, m_Start.Month, 1) : m_Start;
            DateTime end = ActiveViewType == SchedulerViewType.Month ? first.AddMonths(1) : first.AddDays(ActiveViewType == SchedulerViewType.Day ? 1 : 7);
            RangeControl.SelectedRange = new DevExpress.XtraEditors.RangeControlRange(first, end);
        }

        // a range selected in the range control is shown from its first day, the view kept
        internal void ShowRange(DevExpress.XtraEditors.RangeControlRange range)
        {
            if (!(range.Minimum is DateTime first)) return;
            m_Showing = true;
            try { Start = first; }
            finally { m_Showing = false; }
        }
        object DevExpress.XtraEditors.IRangeControlClient.RangeControlOptions => OptionsRangeControl;
        public double ValidateScale(double newScale) => Math.Max(0.01, newScale);
    }

    public class DateNavigator : MonthCalendar, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
        public event EventHandler EditDateModified;
        public DateNavigator() { DateSelected += (s, e) => EditDateModified?.Invoke(this, EventArgs.Empty); DevExpress.XtraEditors.Controls.DateControlEx.DrawDays(this); }
        public SchedulerControl SchedulerControl { get; set; }
        public DateTime HotDate { get; set; }
        public DefaultBoolean HighlightTodayCell { get; set; }
        public Button TodayButton { get; } = new Button();
    }
}
