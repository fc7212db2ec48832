// Stands in for DevExpress.XtraEditors.Controls.DateControlEx (DevExpress WinForms suite): a calendar (here a
// MonthCalendar) with a view level (month, year, years, years group) that can be stepped up and down.
using System;
using System.Windows.Forms;

namespace DevExpress.XtraEditors.Controls
{
    public enum DateEditCalendarViewType { MonthInfo, YearInfo, QuarterInfo, YearsInfo, YearsGroupInfo }

    public class DateControlEx : MonthCalendar
    {
        private DateEditCalendarViewType m_View;
        public DateControlEx() { MaxSelectionCount = 366; DrawDays(this); }
        // Mono's calendar draws a day's number or name only where a whole line fits (LineLimit), and its cells are one font
        // height tall, mostly less than a line: the days are drawn without that limit
        internal static void DrawDays(MonthCalendar calendar)
        {
            var format = typeof(MonthCalendar).GetField("centered_format", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)?.GetValue(calendar) as System.Drawing.StringFormat;
            if (format != null) format.FormatFlags &= ~System.Drawing.StringFormatFlags.LineLimit;
        }
        public bool ShowTodayButton { get => ShowToday; set => ShowToday = value; }
        public DateTime DateTime { get => SelectionStart; set => SetSelection(value, value); }
        public DateEditCalendarViewType View { get => m_View; set => m_View = value; }
        protected virtual DateEditCalendarViewType DecView() => m_View > DateEditCalendarViewType.MonthInfo ? m_View - 1 : m_View;
        protected virtual void IncView() { if (m_View < DateEditCalendarViewType.YearsGroupInfo) m_View++; }
        public void SetSelection(DateTime start, DateTime end)
        {
            if (end < start) end = start;
            try { SelectionRange = new SelectionRange(start.Date, end.Date); } catch (ArgumentException) { SetDate(start.Date); }
        }
        public void CreateNormalState() => m_View = DateEditCalendarViewType.MonthInfo;
        public DevExpress.XtraEditors.Repository.RepositoryItemDateEdit Properties { get; } = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
        public DevExpress.Utils.DefaultBoolean HighlightTodayCell { get; set; }
        public DateTime HotDate { get; set; }
        public bool Multiselect { get => MaxSelectionCount > 1; set => MaxSelectionCount = value ? 366 : 1; }
        /// <summary>The selected days, first to last.</summary>
        public System.Collections.Generic.List<DateTime> Selection
        {
            get
            {
                var days = new System.Collections.Generic.List<DateTime>();
                for (var day = SelectionStart.Date; day <= SelectionEnd.Date; day = day.AddDays(1)) days.Add(day);
                return days;
            }
        }
    }
}
