// Stands in for the Janus WinForms controls: Janus.Windows.CalendarCombo, a DateTimePicker.
using System;
using System.Windows.Forms;

namespace Janus.Windows.CalendarCombo
{
	public enum VisualStyle { Standard, Office2003, Office2007 }

	public enum DateFormat { Long = 1, LongTime }

	public enum CalendarDayOfWeek { Monday = 1 }

	public class DropDownCalendar : MonthCalendar
	{
		public new CalendarDayOfWeek FirstDayOfWeek { get; set; }

		public DateTime FirstMonth { get; set; }

		public VisualStyle VisualStyle { get; set; }
	}

	public class CalendarCombo : DateTimePicker
	{
		private DateFormat dateFormat;

		public DropDownCalendar DropDownCalendar { get; } = new DropDownCalendar();

		public VisualStyle VisualStyle { get; set; }

		public int MinuteIncrement { get; set; }

		public bool ShowDropDown { get; set; }

		public DateFormat DateFormat
		{
			get { return dateFormat; }
			set
			{
				dateFormat = value;
				Format = value == DateFormat.LongTime ? DateTimePickerFormat.Time : value == DateFormat.Long ? DateTimePickerFormat.Long : DateTimePickerFormat.Short;
			}
		}
	}
}
