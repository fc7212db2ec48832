using System;
using System.Resources;
using System.Text;

namespace Siemens.Automation.PMC.Base.Datatypes.Common {
	/// <summary>
	/// Readonly struct for handling time ranges.
	/// </summary>
	[Serializable]
	public struct TimeRange : IComparable {
		/// <summary>
		/// default(TimeRange) has start = end = DateTime.MinValue and kind EndInclusive, since
		/// EndInclusive is the enum's zero value.
		/// </summary>
		DateTime start;
		DateTime end;
		TimeRangeKind kind;

		/// <summary>
		/// Constructs a time range with an end exclusive range.
		/// </summary>
		/// <param name="inStart">The start time (inclusive).</param>
		/// <param name="inEnd">The end time (exclusive).</param>
		public TimeRange(DateTime inStart, DateTime inEnd) {
			// DateTime comparison uses ticks only and ignores Kind, so mixing Utc and Local would
			// compare different instants as if equal.
			if (inStart.Kind != inEnd.Kind) {
				throw new ArgumentException("Kinds of start and end must match.");
			}
			// start == end is allowed: empty when EndExclusive, a single tick when EndInclusive.
			if (inStart > inEnd) {
				throw new ArgumentException("Start must be <= end.");
			}
			start = inStart;
			end = inEnd;
			kind = TimeRangeKind.EndExclusive;
		}

		/// <summary>
		/// Constructs a time range.
		/// </summary>
		/// <param name="inStart">The start time (inclusive).</param>
		/// <param name="inEnd">The end time.</param>
		/// <param name="inKind">TimeRangeKind.EndExcclusive: exclusive end,
		/// TimeRangeKind.EndInclusive: inclusive end.</param>
		public TimeRange(DateTime inStart, DateTime inEnd, TimeRangeKind inKind) {
			// Same checks as the two-argument constructor; inKind is stored as given.
			if (inStart.Kind != inEnd.Kind) {
				throw new ArgumentException("Kinds of start and end must match.");
			}
			if (inStart > inEnd) {
				throw new ArgumentException("Start must be <= end.");
			}
			start = inStart;
			end = inEnd;
			kind = inKind;
		}

		/// <summary>
		/// Gets the timespan of the time range.
		/// The calculation is done on the EndExclusive form of the range.
		/// </summary>
		public TimeSpan Timespan {
			get {
				TimeRange range = ToEndExclusiveKind();
                // Equal bounds return zero here.
                if (range.start == range.end) return TimeSpan.Zero;
				return new TimeSpan(range.end.Ticks - range.start.Ticks);
			}
		}

		/// <summary>
		/// The start time (inclusive).
		/// </summary>
		public DateTime Start {
			get { return start; }
		}

		/// <summary>
		/// The end time.
		/// </summary>
		public DateTime End {
			get { return end; }
		}

		/// <summary>
		/// The end kind of the end time (inclusive or exclusive).
		/// </summary>
		public TimeRangeKind Kind {
			get { return kind; }
		}

		/// <summary>
		/// Overrides the Objects.ToString() method.
		/// </summary>
		/// <returns>A string representation of the time range.</returns>
		public override string ToString() {
			StringBuilder stb = new StringBuilder();
			// Seven fraction digits show single ticks, where inclusive and exclusive ends differ.
			stb.Append(start.ToString("yyyy-MM-dd HH:mm:ss,fffffff"));
			stb.Append(" --> ");
			stb.Append(end.ToString("yyyy-MM-dd HH:mm:ss,fffffff"));
			stb.Append(", TimeRangeKind:");
			stb.Append(Kind);
			return stb.ToString();
		}

		/// <summary>
		/// Checks if 2 ranges overlap.
		/// The beginning of the current range overlaps if it is inside the other range.
		/// Touching is ok, but not allowed if current range has inclusive end and other one has inclusive start.
		/// ----x----x-->
		/// <-----x----- overlap: touching ok
		/// >---x---x--> overlap: touching ok
		/// ---->---x--> overlap
		/// <----x----x- no overlap: touching not ok
		/// ---<--x--x-- overlap
		/// </summary>
		/// <param name="r">The other range to check if there is an overlap.</param>
		/// <returns>True if there is an overlap.</returns>
		public bool Overlaps( TimeRange r ) {
            ResourceManager resMgr; 

			// Comparing the start kinds is enough, because each constructor forces end to share
			// its start's kind.
			if (this.start.Kind != r.start.Kind) {
                resMgr = new ResourceManager("Localization.Localization", System.Reflection.Assembly.GetExecutingAssembly());
                throw new ArgumentException(resMgr.GetString ("ExceptionKindsDoNotMatch"));
			}

			// An exclusive end is compared with >=, an inclusive end with >. [10:00,11:00) and
			// [11:00,12:00) do not overlap; [10:00,11:00] and [11:00,12:00) do.
			if (kind == TimeRangeKind.EndExclusive) {
				if (r.kind == TimeRangeKind.EndExclusive) {
					// no overlap if current start >= end (because it is exclusive) or other start >= this end (because it is exclusive)
					if (start >= r.end || r.start >= end) return false;
				} else {
					// no overlap if current start > end (because other end is exclusive) or other start >= this end (because this end is not inclusive)
					if (start > r.end || r.start >= end) return false;
				}
			} else {
				if (r.kind == TimeRangeKind.EndExclusive) {
					// no overlap if current start >= end (because this end is not inclusive) or other start >= this end (because other end is not inclusive) 
					if (start >= r.end || r.start > end) return false;
				} else {
					// no overlap if this start > other end (because other end is exclusive) or other start >= this end (because this end is not inclusive)
					if (start > r.end || r.start > end) return false;
				}
			}

			// An empty exclusive range lying inside the other also reaches here: [10:00,10:00)
			// against [09:00,11:00) returns true.
			return true;
		}

		/// <summary>
		/// Checks if this time range is consecutive to another. If so the ranges can be glued after this
		/// range. A range is consecutive if it starts exactly when this ends or ends exactly when this starts.
		/// We explicetly allow touching end and start timestamps (ends are inclusive at the same time (start timestamp = end time stamp).
		/// Alternative: EndExclusive, so we are touching if end timestamp = start timestamp + 1 tick.
		/// </summary>
		/// <param name="r">The range to be checked for consecution.</param>
		/// <returns>True if ranges are consecutive.</returns>
		public bool IsConsecutive(TimeRange r) {
			// Both sides go to EndExclusive first, so an inclusive range ending 10:59:59.9999999
			// is consecutive with one starting 11:00. Order does not matter.
			TimeRange tr1 = ToEndExclusiveKind();
			TimeRange tr2 = r.ToEndExclusiveKind();
            if (tr1.start == tr2.end) return true;
            if (tr2.start == tr1.end) return true;
			return false;
		}

		/// <summary>
		/// Converts the current range to EndExclusive, if not already.
		/// </summary>
		/// <returns>The time range with EndExclusive.</returns>
		public TimeRange ToEndExclusiveKind() {
			// Returns a new value through the constructor; AddTicks throws
			// ArgumentOutOfRangeException for an inclusive end at DateTime.MaxValue.
			if (kind == TimeRangeKind.EndExclusive)
				return new TimeRange(start, end, kind);
			return new TimeRange(start, end.AddTicks(1), TimeRangeKind.EndExclusive);
		}

		/// <summary>
		/// Converts the time range to EndInclusive, if not already.
		/// If the start and end are both set by the default constructor (beginning of the epoch)
		/// then the time range will be empty, end inclusive, with the from date as start and to date as end.
		/// </summary>
		/// <returns></returns>
		public TimeRange ToEndInclusiveKind() {

			// An empty exclusive range has no inclusive form, so it becomes the one-tick range
			// [start,start]; the start < end check also avoids subtracting a tick from
			// DateTime.MinValue.
			if (kind == TimeRangeKind.EndInclusive) {
				return new TimeRange(start, end, kind);
			}

			// can't substract ticks from a datetime beginning with datetime.minvalue but this eliminates the exception
			if (start < end)
				return new TimeRange(start, end.AddTicks(-1), TimeRangeKind.EndInclusive);
			else
				return new TimeRange(start, start, TimeRangeKind.EndInclusive);
		}

		/// <summary>
		/// Method:		DoStartsMatch()
		/// Purpose:		Check if 2 time ranges have a matching begin date and time.
		/// </summary>:
		public bool DoStartsMatch(TimeRange other) {
			// Compares instants only; the range kinds play no part.
			if (start == other.start) return true;
			return false;
		}

		/// <summary>
		/// Method:		DoEndsMatch()
		/// Purpose:		Check if 2 time ranges' end dates and times match.
		/// </summary>:
		public bool DoEndsMatch(TimeRange tr) {
			// Compared on the exclusive form, so an inclusive end of 10:59:59.9999999 matches an
			// exclusive end of 11:00.
			TimeRange tr1 = ToEndExclusiveKind();
			TimeRange tr2 = tr.ToEndExclusiveKind();

			if (tr1.end == tr2.end) return true;

			return false;
		}

		/// <summary>
		/// Method:		IsEndAfterOthersEnd()
		/// Purpose:		Check if this time range ends after the other one.
		/// </summary>:
		public bool IsEndAfterOthersEnd(TimeRange tr) {
			// Compared on the exclusive form, so inclusive 11:00 is after exclusive 11:00 by one
			// tick.
			TimeRange tr1 = ToEndExclusiveKind();
			TimeRange tr2 = tr.ToEndExclusiveKind();

			if (tr1.end > tr2.end) return true;

			return false;
		}

		/// <summary>
		/// Method:		Add()
		/// Purpose:		Create new time range spanning from the earliest start to the latest end of 2 others.
		/// </summary>:
		public TimeRange Add(TimeRange other) {
			// other kinds are not handled.
			if (this.kind != other.kind) throw new ArgumentException("Only matching kinds supported for now...");

			// Covers any gap between the ranges: [08:00,09:00) with [10:00,11:00) gives
			// [08:00,11:00).
			DateTime newStartTime = this.start;
			if (newStartTime > other.start)
				newStartTime = other.start;

			DateTime newEndTime = this.end;
			if (newEndTime < other.end)
				newEndTime = other.end;

			return new TimeRange(newStartTime, newEndTime, this.kind);
		}

		/// <summary>
		/// Method:		CalcOverlap()
		/// Purpose:		Create new time range for the overlapping ranges of 2 other time ranges.
		/// </summary>:
		public TimeRange CalcOverlap(TimeRange r) {

			// Ranges that do not overlap yield an empty exclusive range at this start, whatever
			// this kind is.
			if (Overlaps(r) == false) {
				// An empty range with start and end date of the default... end exclusive...
				return new TimeRange(this.start, this.start, TimeRangeKind.EndExclusive);
			}

			// We are inclusive(minStartDateTime, maxStartDateTime) handling...
			DateTime olStart = this.start;
			// The overlap starts at the later of the two starts.
			if (olStart < r.start)
				olStart = r.start;

			//---------------------
			// determine this end
			//---------------------
			DateTime olEnd = this.end;
			if (this.kind == TimeRangeKind.EndExclusive) {
				if (r.kind == TimeRangeKind.EndExclusive) {
					// Both exclusive
					if (olEnd > r.end)
						olEnd = r.end;
				} else {
					// This exclusive, other inclusive
					DateTime maxExclusiveEnd = r.end.AddTicks(1);	// inclusive to exclusive, add one tick
					// With [10:00,12:00) and [11:00,11:30], the result is
					// [11:00,11:30:00.0000001).
					if (olEnd > maxExclusiveEnd)
						olEnd = maxExclusiveEnd;
				}
			} else {
				if (r.kind == TimeRangeKind.EndExclusive) {
					// this inclusive, other exclusive
					DateTime maxInclusiveEnd = r.end.AddTicks(-1);	// exclusive to inclusive, subtract one tick
					if (olEnd > maxInclusiveEnd)
						olEnd = maxInclusiveEnd;
					// An empty other range has no inclusive form: the overlap is empty.
					if (olEnd < olStart)
						return new TimeRange(olStart, olStart, TimeRangeKind.EndExclusive);
				} else {
					// Both inclusive
					if (olEnd > r.end)
						olEnd = r.end;
				}
			}

			// Create a range of this kind... with the olStart and olEnd...
			return new TimeRange(olStart, olEnd, this.kind);
		}

		/// <summary>
		/// Method:		Equals()
		/// Purpose:		Check if 2 time ranges are same.
		/// </summary>:
		public override bool Equals(object obj) {
			// Any argument that is not a TimeRange, null included, returns false.
			if (!(obj is TimeRange))
				return false;

			TimeRange tr = (TimeRange)obj;

			// Check startdate first
			// simple comparison to test for start
			// the others must be true to continue
			if (this.start != tr.start) return false;

			// to be able to test for the end
			// convert both to endexclusive kind
			TimeRange thisTr = this.ToEndExclusiveKind();
			// Kinds are normalized, so inclusive [10:00,10:59:59.9999999] equals exclusive
			// [10:00,11:00).
			TimeRange tmpTr = tr.ToEndExclusiveKind();
			if (thisTr.end != tmpTr.end) return false;

			return true;
		}

		/// <summary>
		/// Test if the start and end has the same day: year, month and day...
		/// </summary>
		/// <returns></returns>
		public bool IsTheSameDay() {
			// Uses the raw end, so an exclusive range from Monday 00:00 to Tuesday 00:00 is not
			// the same day.
			if (start.Year != end.Year) return false;
			if (start.Month != end.Month) return false;
			if (start.Day != end.Day) return false;
			return true;
		}

		/// <summary>
		/// Test if the start and end has the same month: year and month...
		/// </summary>
		/// <returns></returns>
		public bool IsTheSameMonth() {
			if (start.Year != end.Year) return false;
			if (start.Month != end.Month) return false;
			return true;
		}

		/// <summary>
		/// Test if the start and end has the same year...
		/// </summary>
		/// <returns></returns>
		public bool IsTheSameYear() {
			if (start.Year != end.Year) return false;
			return true;
		}

		/// <summary>
		/// CompareTo for the generic Sort()
		/// Start dates are compared first, then end dates.
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public int CompareTo(object obj) {
			// Starts decide first; kinds are checked only when starts tie, and ends are compared
			// raw, not normalized.
			if (!(obj is TimeRange))
				throw new ArgumentException("Object is of wrong type.");

			TimeRange tr = (TimeRange)obj;
			int resultStart = this.start.CompareTo(tr.start);
			if (resultStart != 0) return resultStart;

			// Sorting ranges of mixed kinds throws here as soon as two starts are equal.
			if (kind != tr.kind)
				throw new ArgumentException("CompareTo: Kinds do not match! This won't work...");

			return end.CompareTo(tr.end);
		}
	}
}
