/*
 * Provides helpers for measured-value charts. WhenNumber turns a timestamp into an x-axis number
 * for full, daily, weekly, monthly or annual scaling, and WeekNumber numbers weeks from a
 * year-to-weekday table built in the constructor. Other methods write localized day and month
 * names and scale-pinning dummy points into the shared ReportingDataSet. Range maps a ScalingX
 * choice to the integer range code that WhenNumber and StoreMinMaxValues take. FormatReportData
 * adds nothing, so DoFormat on this type fills only the header row.
 */
using System;

using Siemens.Automation.PMC.Base.Datatypes.Common;

using Siemens.Automation.PMC.Base.Resources;

namespace Siemens.Automation.PMC.Base.Reporting.CrystalReports
{
	#region MeasuredValues_ReportFormatter_CR

	internal class MeasuredValues_ReportFormatter_CR: Base_ReportFormatter_CR
    {
        #region Constants

        // typedefs
        public enum ScalingX { Full, Daily, Weekly, Monthly, Annually };
		public enum ScalingY { Absolute, Relative };

        protected const Int64 ONE_SECOND = TimeSpan.TicksPerSecond;
        protected const Int64 ONE_MINUTE = TimeSpan.TicksPerMinute;
        protected const Int64 ONE_HOUR = TimeSpan.TicksPerHour;
        protected const Int64 ONE_DAY = TimeSpan.TicksPerDay;
        protected const Int64 ONE_WEEK = TimeSpan.TicksPerDay * 7;
        /// <summary>
        /// A month is a fixed 30 days here, whereas the annual case of WhenNumber uses real month
        /// lengths.
        /// </summary>
        protected const Int64 ONE_MONTH = TimeSpan.TicksPerDay * 30;

        /// <summary>
        /// Negative ids label the dummy series written by StoreMinMaxValues.
        /// </summary>
        protected const int DUMMY_MIN_ID = -2;
        protected const int DUMMY_MAX_ID = -1;
        protected const int VAL_ID_AVG = 21;

        protected const string DUMMY_MIN_VALUE = "dummy min";
        protected const string DUMMY_MAX_VALUE = "dummy max";

        /// <summary>
        /// These are the range codes WhenNumber takes. RANGE_FULL_SHORT is handled exactly like
        /// RANGE_FULL.
        /// </summary>
        protected const int RANGE_FULL_SHORT = -1;
        protected const int RANGE_FULL = 0;
        protected const int RANGE_DAILY = 1;
        protected const int RANGE_WEEKLY = 2;
        protected const int RANGE_MONTHLY = 3;
        protected const int RANGE_ANUALLY = 4;

        /// <summary>
        /// Both words are looked up once per instance, when it is created.
        /// </summary>
        protected string //"average"
            VALUE_AVG = DOMDictionary.GetDictionary().Words[DOMDictionaryEnum.averageValue];
        protected string //"limit"
            VALUE_LIMIT = DOMDictionary.GetDictionary().Words[DOMDictionaryEnum.limitValue15min];

        #endregion

        #region Constructors

        public MeasuredValues_ReportFormatter_CR(MeasuredValuesCR_Configuration reportConfig, Common.BaseReportData reportBaseData)
			: base(reportConfig, reportBaseData)
		{
            // Maps each year to a day offset for WeekNumber. The table covers 250 years, starting
            // 190 years before the current year; any year outside that span makes WeekNumber throw
            // KeyNotFoundException. The offset comes from the weekday of 1 January, from -1 for
            // Monday up to 5 for Sunday.
            plusDay = new System.Collections.Generic.Dictionary<int,int>();
            int year = System.DateTime.Today.Year - 190;
            System.DateTime yearDate = System.DateTime.Parse("01/01/" + year.ToString("####"));
            int value = 0;
            for (int i = 0; i < 250; i++)
            {
                switch (yearDate.DayOfWeek)
                {
                    case DayOfWeek.Monday:
                        value = -1;
                        break;
                    case DayOfWeek.Tuesday:
                        value = 0;
                        break;
                    case DayOfWeek.Wednesday:
                        value = 1;
                        break;
                    case DayOfWeek.Thursday:
                        value = 2;
                        break;
                    case DayOfWeek.Friday:
                        value = 3;
                        break;
                    case DayOfWeek.Saturday:
                        value = 4;
                        break;
                    case DayOfWeek.Sunday:
                        value = 5;
                        break;
                }
                plusDay.Add(year, value);
                yearDate = yearDate.AddYears(1);
                ++year;
            }
		}
        #endregion

        protected bool IsTheSameWeek(TimeRange range)
        {
            DateTime start = range.Start;
            // Dates in different years never count as the same week, even when they fall in one
            // Monday-to-Sunday week across New Year.
            if (start.Year != range.End.Year)
                return false;

            if (WeekNumber(range.Start) != WeekNumber(range.End))
                return false;

            return true;
        }

        protected int WeekNumber(DateTime when)
        {
            // Weeks begin on Monday, and week 1 holds 1 January. In a year whose 1 January is a
            // Sunday (offset 5), 1 January gives (1+5)/7+1 = 1 and Monday 2 January gives
            // (2+5)/7+1 = 2.
            return ((when.DayOfYear + plusDay[when.Year]) / 7) + 1;
        }

		/// <summary>
		/// Measures when from start in the unit of range: whole seconds for the full ranges, hours
		/// for daily, days for weekly and monthly, and month index plus fraction for annual. Any
		/// other code returns the raw tick difference.
		/// </summary>
		protected double WhenNumber(System.DateTime when, System.DateTime start, int range)
		{
            double res = 0;
            if (range == RANGE_FULL || range == RANGE_FULL_SHORT)
            {
                // Both operands are long, so the seconds are truncated before being stored as a
                // double.
                res = (when.Ticks - start.Ticks) / ONE_SECOND;
            } 
            else
            {
                res = when.Ticks - start.Ticks;
                switch (range)
                {
                    case RANGE_DAILY:
                        // res is already a double, so the hour and day divisions keep fractions;
                        // 90 minutes gives 1.5.
                        res = res / ONE_HOUR; 
                        break;
                    case RANGE_WEEKLY:
                    case RANGE_MONTHLY:
                        res = res / ONE_DAY;
                        break;
                    case RANGE_ANUALLY:
                        int[] monthDays = new int[] { 31, 28, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31 };
                        // Month lengths follow the year of start, not of when.
                        if (System.DateTime.IsLeapYear(start.Year))
                            monthDays[1]++;

                        // w/o partial month
                        long days = (when.Ticks - start.Ticks) / ONE_DAY;
                        double partialMonth = 0;
                        int oldDays = 0;
                        int newDays = 0;
                        // Finds the first month whose running day total reaches days, then adds
                        // the elapsed share of that month. From 1 January of a non-leap year to 15
                        // February, days is 45 and January ends at 31, so the result is 1 + 14/28
                        // = 1.5. If days exceeds the year's total, no month matches and res keeps
                        // the tick difference.
                        for (int month = 0; month < 12; ++month)
                        { 
                            newDays += monthDays[month]; 
                            if (days <= newDays)
                            {
                                partialMonth = ((when.Ticks - start.Ticks) / ONE_SECOND) - (oldDays * 24 * 3600);
                                res = month + (partialMonth / (24 * 3600 * monthDays[month]));
                                break;
                            }
                            oldDays = newDays;
                        }
                        break;
                }
            }

			return res;
		}

		protected void StoreDayNames()
		{
			this.reportingDataSet.DayNames.AddDayNamesRow(
				DOMDictionary.GetDictionary().Words[DOMDictionaryEnum.monday], 
                DOMDictionary.GetDictionary().Words[DOMDictionaryEnum.tuesday], 
                DOMDictionary.GetDictionary().Words[DOMDictionaryEnum.wednesday],
				DOMDictionary.GetDictionary().Words[DOMDictionaryEnum.thursday], 
                DOMDictionary.GetDictionary().Words[DOMDictionaryEnum.friday], 
                DOMDictionary.GetDictionary().Words[DOMDictionaryEnum.saturday],
				DOMDictionary.GetDictionary().Words[DOMDictionaryEnum.sunday]);
		}

		protected void StoreMonthNames()
		{
			this.reportingDataSet.MonthNames.AddMonthNamesRow(
				DOMDictionary.GetDictionary().Words[DOMDictionaryEnum.january], 
                DOMDictionary.GetDictionary().Words[DOMDictionaryEnum.february], 
                DOMDictionary.GetDictionary().Words[DOMDictionaryEnum.march],
				DOMDictionary.GetDictionary().Words[DOMDictionaryEnum.april], 
                DOMDictionary.GetDictionary().Words[DOMDictionaryEnum.may], 
                DOMDictionary.GetDictionary().Words[DOMDictionaryEnum.june],
				DOMDictionary.GetDictionary().Words[DOMDictionaryEnum.july], 
                DOMDictionary.GetDictionary().Words[DOMDictionaryEnum.august], 
                DOMDictionary.GetDictionary().Words[DOMDictionaryEnum.september],
				DOMDictionary.GetDictionary().Words[DOMDictionaryEnum.october], 
                DOMDictionary.GetDictionary().Words[DOMDictionaryEnum.november], 
                DOMDictionary.GetDictionary().Words[DOMDictionaryEnum.december]);
		}

		protected void StoreMinMaxValues(DateTime from, DateTime to, int range, double scaleMin, double scaleMax)
		{
            // Each of the two dummy series gets a point at from and at to, carrying scaleMin and
            // scaleMax. Chart 0 therefore always has data at both time ends and both scale limits.
            reportingDataSet.ChartValueNames.AddChartValueNamesRow(DUMMY_MIN_ID, DUMMY_MIN_VALUE);
            reportingDataSet.ChartValueNames.AddChartValueNamesRow(DUMMY_MAX_ID, DUMMY_MAX_VALUE);
			
			reportingDataSet.ChartValues.AddChartValuesRow(
                0, // CHART
				DUMMY_MIN_ID, 
				from, 
				WhenNumber(from, from, range),
				"",
                scaleMin);

            reportingDataSet.ChartValues.AddChartValuesRow(
                0, // CHART
				DUMMY_MAX_ID, 
				from, 
                WhenNumber(from, from, range),
				"",
                scaleMax);

            // The position of to is computed once and shared by both closing points. Both opening
            // points sit at WhenNumber(from, from), which is 0.
            double whenNr = WhenNumber(to, from, range);
            reportingDataSet.ChartValues.AddChartValuesRow(
                0, // CHART
                DUMMY_MIN_ID,
                to,
                whenNr,
                "",
                scaleMin);

            reportingDataSet.ChartValues.AddChartValuesRow(
                0, // CHART
                DUMMY_MAX_ID,
                to,
                whenNr,
                "",
                scaleMax);
        }

        protected int Range(ScalingX scaling)
        {
            switch (scaling)
            {
                case ScalingX.Full: return RANGE_FULL;
                case ScalingX.Daily: return RANGE_DAILY;
                case ScalingX.Weekly: return RANGE_WEEKLY;
                case ScalingX.Monthly: return RANGE_MONTHLY;
                case ScalingX.Annually: return RANGE_ANUALLY;

                default:
                    // Reached only for values cast to ScalingX that are outside its five named
                    // members.
                    throw new ArgumentOutOfRangeException("Invalid value of ScalingX enum");
            }
        }

        protected override void FormatReportData(ReportingDataSet reportingDataSet)
        {
        }

		#region Data

        /// <summary>
        /// Filled by the constructor: keys are years and values are the 1 January offsets that
        /// WeekNumber reads.
        /// </summary>
        System.Collections.Generic.Dictionary<int, int> plusDay;

		#endregion
	}

	#endregion
}
