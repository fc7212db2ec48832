using System;
using Siemens.Automation.PMC.Base.Datatypes.Enums;

namespace Siemens.Automation.PMC.Base.Datatypes.RuntimeData
{
	/// <summary>
	/// An Measurement that keeps track of the maximum and minimum values.
	/// </summary>
	/// <seealso cref="Measurement"/>
	[Serializable()]
	public class MedianMeasurement : Measurement
	{
		private double minimumValue;
		private double maximumValue;

		/// <summary>
		/// Keeps the value, minimum, maximum and type, and replaces only the timestamp.
		/// </summary>
		public static MedianMeasurement CopyWithDifferentTime(MedianMeasurement from, DateTime useThis)
		{
			return new MedianMeasurement(from.sourceID, useThis, from.quality, from.value, from.minimumValue,
				from.maximumValue, from.measurementType);
		}

		/// <summary>
		/// /// <remarks>
		/// Constructor for MedianMeasurements. This does not consider any repackaing of the
		/// measurement.
		/// </remarks>
		/// </summary>
		/// <param name="newSourceID">The source id of the measurement. Typically an index of a Root</param>
		/// <param name="newTimestamp">The Timestamp, as seen by the Supplier</param>
		/// <param name="newQuality">The QualityOfTheMeasurement</param>
		/// <param name="newValue">The Value of the measurement</param>
		/// <param name="newMinimumValue">The minimum Value since the last downsample</param>
		/// <param name="newMaximumValue">The maximum Value since the last downsample</param>
		/// <param name="newMeasurementType">The type of the measurement</param>
		public MedianMeasurement(int newSourceID, DateTime newTimestamp,
			QualityEnum newQuality, double newValue,
			double newMinimumValue, double newMaximumValue,
			MeasurementTypeEnum newMeasurementType)
			: base(newSourceID, newTimestamp, newQuality, newValue)
		{
			// Minimum and maximum below 1E-33 in magnitude become 0. For example, -5E-40 gives 0
			// while 2E-33 is kept. The value itself is passed to the base unclamped.
			if (System.Math.Abs(newMinimumValue) < meansZero) newMinimumValue = 0;
			if (System.Math.Abs(newMaximumValue) < meansZero) newMaximumValue = 0;
			this.minimumValue = newMinimumValue;
			this.maximumValue = newMaximumValue;
			// This must follow the base constructor, which has already set the type to Current.
			this.measurementType = newMeasurementType;
		}

		/// <summary>
		/// Copy Constructor for this class.
		/// </summary>
		/// <param name="rv">The Measurement to copy informations from.</param>
		public MedianMeasurement(MedianMeasurement rv)
			: base((Measurement)rv)
		{
			this.minimumValue = rv.minimumValue;
			this.maximumValue = rv.maximumValue;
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
			sb.Append(" min=");
			sb.Append(minimumValue.ToString("F"));
			sb.Append(" max=");
			sb.Append(maximumValue.ToString("F"));
			return sb.ToString();
		}

		/// <summary>
		/// The Minimum Value of this Measurement.
		/// </summary>
		public double MinimumValue
		{
			get
			{
				return minimumValue;
			}
		}

		/// <summary>
		/// The Maximum Value of this Measurement.
		/// </summary>
		public double MaximumValue
		{
			get
			{
				return maximumValue;
			}
		}
	}

}
