/*
 * Placeholder subclasses each map a short percent-prefixed token to part of a DateTime. The value
 * is rendered with ToString and has no zero padding, so 5 stays "5", not "05".
 */
using System;

namespace Siemens.Automation.PMC.Base.Util.IO
{
	public class DayPlaceHolder : PlaceHolder
	{
		public override string Value(DateTime withTime) {
			// Day of the month, 1 to 31.
			return withTime.Day.ToString();
		}

		public override string Definition {
			get {
				return "%D";
			}
		}
	}

	public class HourPlaceHolder : PlaceHolder
	{
		public override string Value(DateTime withTime) {
			return withTime.Hour.ToString();
		}

		public override string Definition {
			get {
				return "%h";
			}
		}
	}

	public class MinutePlaceHolder : PlaceHolder
	{
		public override string Value(DateTime withTime) {
			return withTime.Minute.ToString();
		}

		public override string Definition {
			get {
				// Lowercase m here selects the minute, not a month.
				return "%m";
			}
		}
	}

	public class TimePlaceHolder : PlaceHolder
	{
		public override string Value(DateTime withTime) {
			// Hour, minute and second joined with underscores, so 9:05:07 gives "9_5_7".
			return withTime.Hour.ToString() + "_" + withTime.Minute + "_" + withTime.Second;
		}

		public override string Definition {
			get {
				return "%t";
			}
		}
	}

	public class SecondPlaceHolder : PlaceHolder
	{
		public override string Value(DateTime withTime) {
			return withTime.Second.ToString();
		}

		public override string Definition {
			get {
				return "%s";
			}
		}
	}
}
