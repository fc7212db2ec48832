using System;
using Siemens.Automation.PMC.Base.Datatypes.Enums;

namespace Siemens.Automation.PMC.Base.Datatypes.RuntimeData
{
	/// <summary>
	/// Measurement data for current, voltage or power.
	/// </summary>
	[Serializable()]
	public class Measurement : RuntimeValue, IValueWithDate, IValue
	{
		protected double value;
		/// <summary>
		/// Magnitudes below this threshold are treated as zero. MedianMeasurement uses it to clamp
		/// its minimum and maximum.
		/// </summary>
		protected double meansZero = 1E-33;
		protected MeasurementTypeEnum measurementType;

		public static Measurement CopyWithDifferentTime(Measurement from, DateTime withTime)
		{
			// The four-argument constructor always sets the type to Current, so the type is copied
			// afterwards. A MedianMeasurement still loses its minimum and maximum.
			Measurement copy = new Measurement(from.sourceID, withTime, from.quality, from.value);
			copy.measurementType = from.measurementType;
			return copy;
		}


		/// <summary>
		/// Standard constructor. Sets all values with values given through parameters. Warning 
		/// repackaging is not considered.
		/// </summary>
		/// <param name="newSourceID">The SourceID of the measurement</param>
		/// <param name="newTimestamp">The Timestamp of this Measurement</param>
		/// <param name="newQuality">The Quality of this Measurement</param>
		/// <param name="newValue">The Value of this Measurement</param>
		public Measurement(int newSourceID, DateTime newTimestamp, QualityEnum newQuality,
			double newValue)
			: base(newSourceID, newTimestamp, newQuality)
		{
			this.value = newValue;
			// Every measurement starts as Current. Derived constructors must overwrite this after
			// the base call.
			this.measurementType = MeasurementTypeEnum.Current;
		}

		/// <summary>
		/// Copy constructor
		/// </summary>
		/// <param name="rv">The PMCSupplier internal measurement to copy from.</param>
		public Measurement(Measurement rv)
			: base((RuntimeValue)rv)
		{
			this.value = rv.value;
			this.measurementType = rv.measurementType;
		}
		/// <summary>
		/// Overrides the Object.ToString() Method.
		/// </summary>
		/// <returns>Human readable string</returns>
		public override string ToString()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			sb.Append(base.ToString());
			sb.Append(" value=");
			// "F" uses the current culture's default number of decimals, for example 3.14159
			// giving "3.14".
			sb.Append(this.value.ToString("F"));
			sb.Append(" type=");
			sb.Append(this.measurementType);
			return sb.ToString();
		}
		/// <summary>
		/// The Value. It is the given value, not repackaged, take the MeasurementType
		/// into account.
		/// </summary>
		public double Value
		{
			get
			{
				return this.value;
			}
			set
			{
				if (System.Math.Abs(value) < meansZero)
					this.value = 0;
				else
					this.value = value;
			}
		}
		/// <summary>
		/// States the type of measurement. Determines the Unit and Physics.
		/// </summary>
		public MeasurementTypeEnum MeasurementType
		{
			get
			{
				return measurementType;
			}
		}
	}

}
