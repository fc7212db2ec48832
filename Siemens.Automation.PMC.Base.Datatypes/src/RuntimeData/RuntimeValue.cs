/*
 * Base for time-stamped values from a source: each value carries a source ID, a timestamp and a
 * quality, kept in protected fields that subclasses read directly. CounterChange, MessageRuntime
 * and SwitchState build on it, either appending to this ToString text or replacing it, and they
 * inherit the Equals defined here.
 */
using System;
using System.Text;

namespace Siemens.Automation.PMC.Base.Datatypes.RuntimeData
{
	[System.Serializable()]
	public abstract class RuntimeValue
	{
		protected int sourceID;
		protected DateTime timestamp;
		protected Siemens.Automation.PMC.Base.Datatypes.Enums.QualityEnum quality;

		public RuntimeValue(int newSourceID,
		                    DateTime newTimestamp,
		                    Siemens.Automation.PMC.Base.Datatypes.Enums.QualityEnum newQuality)
		{
			sourceID = newSourceID;
			timestamp = newTimestamp;
			quality = newQuality;
		}

		/// <summary>
		/// Copies the three base fields from rv; rv must not be null, since its fields are read
		/// without a check.
		/// </summary>
		public RuntimeValue(RuntimeValue rv)
		{
			this.sourceID = rv.sourceID;
			this.timestamp = rv.timestamp;
			this.quality = rv.quality;
		}

		/// <summary>
		/// For source 5 with quality Valid this gives "SID=5 t=&lt;timestamp&gt; quality=Valid",
		/// where the timestamp is the full date and time in the current culture.
		/// </summary>
		public override string ToString()
		{
			StringBuilder tmpSB = new StringBuilder();
			tmpSB.Append("SID=");
			tmpSB.Append(sourceID.ToString());
			tmpSB.Append(" t=");
			tmpSB.Append(timestamp.ToString());
			tmpSB.Append(" quality=");
			tmpSB.Append(quality.ToString());

			return tmpSB.ToString();
		}

		// Properties
		public int SourceID {
			get { return sourceID; }
			set { sourceID = value; }
		}

		public DateTime Timestamp {
			get { return timestamp; }
			set { timestamp = value; }
		}

		public Siemens.Automation.PMC.Base.Datatypes.Enums.QualityEnum Quality {
			get { return quality; }
			set { quality = value; }
		}

		/// <summary>
		/// Compares only source ID, timestamp and quality, so derived values whose own fields
		/// differ still compare equal. An object of another type is not equal.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj == null)
				return false;
			if (!(obj is RuntimeValue))
				return false;

			// This cast cannot fail, because the type check above has already returned false for
			// other types.
			RuntimeValue rv = (RuntimeValue)obj;
			if (timestamp != rv.timestamp)
				return false;
			if (quality != rv.quality)
				return false;
			if (sourceID != rv.sourceID)
				return false;

			return true;
		}
	}
}
