/*
 * Holds a read-only snapshot for one measuring point: its ID and name, the current counter number,
 * the last entered raw value, estimated raw and measurement values, a factor, the last and next
 * reading times, a location and a comment. Every value comes in through the constructor and is
 * exposed only through getters, so an instance cannot change after construction. No estimate is
 * computed here; the caller supplies the figures already worked out.
 */
using System;
using System.Text;

namespace Siemens.Automation.PMC.Base.Datatypes.RuntimeData
{
    /// <summary>
    /// This is a Collection of a MMP Data and all Counter Changes that occur in
    /// a given time range. This is used to determine the estimated consumption of
    /// a counter in the given time range.
    /// </summary>
    [Serializable()]
    public class MMPandCounterChangesCombined
    {
        private int mmpId;
        private string mmpName;
        private string counterNumber;
        private double estimatedRawValue;
        private double estimatedMeasurementValue;
        private double lastEnteredRawValue;
        private double factor;
        private DateTime lastReadingDateTime;
        private DateTime nextReadingDateTime;
        private string location;
        private string comment;

        /// <summary>
        /// Watch the parameter order: estimatedRawValue, then lastEnteredRawValue, then
        /// estimatedMeasurementValue. All three are doubles, so swapped arguments compile without
        /// error.
        /// </summary>
        public MMPandCounterChangesCombined(int mmpId, string mmpName, string counterNumber, double estimatedRawValue, double lastEnteredRawValue, double estimatedMeasurementValue, double factor, DateTime lastReadingDateTime, DateTime nextReadingDateTime,string location, string comment)
        {
            this.mmpId = mmpId;
            this.mmpName = mmpName;
            this.counterNumber = counterNumber;
            this.estimatedRawValue = estimatedRawValue;
            this.lastEnteredRawValue = lastEnteredRawValue;
            this.estimatedMeasurementValue = estimatedMeasurementValue;
            this.factor = factor;
            this.lastReadingDateTime = lastReadingDateTime;
            this.nextReadingDateTime = nextReadingDateTime;
            this.location = location;
            this.comment = comment;
        }

        public int MMPId
        {
            get { return mmpId; }
        }

        public string MMPName
        {
            get { return mmpName; }
        }

        public string CounterNumber
        {
            get { return counterNumber; }
        }

        public DateTime LastReadingDateTime
        {
            get { return lastReadingDateTime; }
        }

        public double EstimatedRawValue
        {
            get { return estimatedRawValue; }
        }

        public double EstimatedMeasurementValue
        {
            get { return estimatedMeasurementValue; }
        }

        public double LastEnteredRawValue
        {
            get { return lastEnteredRawValue; }
        }

        /// <summary>
        /// Stored as given; nothing in this class applies it to the raw values.
        /// </summary>
        public double Factor
        {
            get { return factor; }
        }

        public DateTime NextReadingDateTime
        {
            get { return nextReadingDateTime; }
        }

        public string Location
        {
            get { return location; }
        }

        public string Comment
        {
            get { return comment; }
        }

        /// <summary>
        /// mmpName must not be null, because ToString is called on it; the other strings are
        /// appended directly, and a null one adds nothing. For ID 3 the text begins " Id=3 Name=",
        /// with a leading space. Factor and EstimatedMeasurementValue are not printed, and both
        /// dates are cut to the culture's short date format, so the time of day is lost.
        /// </summary>
        public override string ToString()
        {
            StringBuilder tmpSB = new StringBuilder();
            tmpSB.Append(" Id=");
            tmpSB.Append(mmpId.ToString());
            tmpSB.Append(" Name=");
            tmpSB.Append(mmpName.ToString());
            tmpSB.Append(" CounterNumber=");
            tmpSB.Append(counterNumber);
            tmpSB.Append(" EstimatedRawValue=");
            tmpSB.Append(estimatedRawValue.ToString());
            tmpSB.Append(" LastEnteredRawValue=");
            tmpSB.Append(lastEnteredRawValue.ToString());
            tmpSB.Append(" LastReadingDateTime=");
            tmpSB.Append(lastReadingDateTime.ToShortDateString());
            tmpSB.Append(" NextReadingDateTime=");
            tmpSB.Append(nextReadingDateTime.ToShortDateString());
            tmpSB.Append(" Location=");
            tmpSB.Append(location);
            tmpSB.Append(" Comment=");
            tmpSB.Append(comment);

            return tmpSB.ToString();
        }
}
}
