/*
 * A date calendar that reports selection changes after a short pause rather than on every click,
 * and offers helpers that select a day, week, month or arbitrary range. Each mouse-up restarts a
 * WinForms timer; when it ticks after DateChangeDelay milliseconds with no further mouse-up,
 * CalendarSelectionChanged is raised once with the current selection and the timer stops.
 * CanChangeView decides whether the calendar may switch views, and the resizable-control members
 * fix the layout size to PreferredSize.
 */
using Siemens.Automation.PMC.Business.Notification;
using DevExpress.Utils;
using DevExpress.Utils.Controls;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Controls
{
    [ToolboxItem(true)]
    public class CalendarControlEx : DateControlEx, IXtraResizableControl
    {
        #region Private

        private readonly Timer m_Timer;

        #endregion

        #region Constructor

        public CalendarControlEx()
        {
            DateChangeDelay = 300;
            CanChangeView = true;
            ShowTodayButton = false;
            MouseUp += MouseUpHandler;
            // The interval is copied once here, so changing DateChangeDelay afterwards does not
            // change the timer.
            m_Timer = new Timer { Interval = DateChangeDelay };
            m_Timer.Tick += TimerTickEventHandler;
        }

        #endregion

        #region Properties

        public bool CanChangeView { get; set; }

        [Browsable(false)]
        public int DateChangeDelay { get; set; }

        /// <summary>
        /// Min and max both equal PreferredSize, so layout containers keep the control at a fixed
        /// size.
        /// </summary>
        Size IXtraResizableControl.MinSize
        {
            get
            {
                return this.PreferredSize;
            }
        }

        Size IXtraResizableControl.MaxSize
        {
            get
            {
                return this.PreferredSize;
            }
        }

        #endregion

        #region Interface implementation

        bool IXtraResizableControl.IsCaptionVisible
        {
            get { return false; }
        }

        #endregion

        #region Events

        public event EventHandler<CalendarSelectionChangedEventArgs> CalendarSelectionChanged;

        public event EventHandler Changed;

        #endregion

        #region Public

        public void ChangeCulture(CultureInfo cultureInfo)
        {
            // Re-applies the current selection range and then raises Changed through the Trigger
            // helper.
            SelectRegion(this.SelectionStart, this.SelectionEnd);
            EventHandlerExtensions.Trigger(this, Changed);
        }

        public void SelectMonth(DateTime dateTime)
        {
            var calendar = new GregorianCalendar();
            // The end is midnight at the start of the last day, e.g. February of a leap year
            // selects day 1 to day 29 at 00:00.
            SelectRegion(new DateTime(dateTime.Year,dateTime.Month,1), new DateTime(dateTime.Year, dateTime.Month, calendar.GetDaysInMonth(dateTime.Year,dateTime.Month)));
        }

        public void SelectWeek(DateTime dateTime)
        {
            // Selects the seven days of the week containing the date, starting on the current
            // culture's first day of the week, with the time dropped.
            var date = new DateTime(dateTime.Year, dateTime.Month, dateTime.Day);
            // With Monday as first day, a Thursday gives (4 - 1 + 7) % 7 = 3 days back and the
            // week runs Monday to Sunday; the +7 keeps the result non-negative, e.g. a Sunday
            // gives (0 - 1 + 7) % 7 = 6.
            var weekStart = date.AddDays(-(((int)date.DayOfWeek - (int)CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek + 7) % 7));
            SelectRegion(weekStart, weekStart.AddDays(6));
            this.CreateNormalState();
        }

        public void SelectDay(DateTime startDate)
        {
	        // Covers the whole day up to 23:59:59, unlike SelectMonth and SelectWeek, whose end
	        // dates are at midnight.
	        SetSelection(new DateTime(startDate.Year, startDate.Month, startDate.Day, 0, 0, 0), new DateTime(startDate.Year, startDate.Month, startDate.Day, 23, 59, 59));
        }

        public void SelectRegion(DateTime startDate, DateTime endDate)
        {
            SetSelection(startDate, endDate);
        }
        #endregion Public

        #region Protected

        protected override void Dispose(bool disposing)
        {
            m_Timer.Tick -= TimerTickEventHandler;
            m_Timer.Dispose();
            base.Dispose(disposing);
        }

        protected override DateEditCalendarViewType DecView()
        {
            // When view changes are disabled, the current view is returned so the calendar stays
            // where it is.
            if (!this.CanChangeView) { return base.View; }
            return base.DecView();
        }

        protected override void IncView()
        {
            if (!this.CanChangeView) { return; }
            base.IncView();
        }
        #endregion Protected

        #region Private

        private void TimerTickEventHandler(object sender, EventArgs e)
        {
            // Raised only when there are subscribers; the timer is then stopped so one pause
            // produces one event.
            if (this.CalendarSelectionChanged != null)
            {
                this.CalendarSelectionChanged(this, new CalendarSelectionChangedEventArgs(this.SelectionStart, this.SelectionEnd));
            }
            m_Timer.Stop();
        }

        private void MouseUpHandler(object sender, MouseEventArgs e)
        {
            // Stop followed by Start resets the countdown, so a burst of clicks yields a single
            // notification after the last one.
            m_Timer.Stop();
            m_Timer.Start();
        }
        #endregion
    }

    /// <summary>
    /// Carries the selection bounds read from the calendar when the timer ticks.
    /// </summary>
    public class CalendarSelectionChangedEventArgs : EventArgs
    {
        public DateTime StartDate { get; private set; }
        public DateTime EndDate { get; private set; }

        public CalendarSelectionChangedEventArgs(DateTime startDate, DateTime endDate)
        {
            this.StartDate = startDate;
            this.EndDate = endDate;
        }
    }
}
