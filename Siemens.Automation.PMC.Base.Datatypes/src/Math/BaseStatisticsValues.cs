/*
 * Container for the statistics results mean, min, max, sum, work and count. It has public fields
 * and no checks. IsValid marks whether the values can be used.
 */
using System;

namespace Siemens.Automation.PMC.Base.Datatypes.Math {

	/// <summary>
	/// Stores Statistics values.
	/// </summary>
	[Serializable]
	public class BaseStatisticsValues {
		#region members
		public double MeanValue;
		public double MinValue;
		public double MaxValue;
		public double SumValue;
		public double WorkValue;
		public double NumValues;
		/// <summary>
		/// Only the bool constructor can set this to false while the object is built; the other two
		/// constructors leave it true.
		/// </summary>
		public bool IsValid = true;
		#endregion

		#region constructor
		public BaseStatisticsValues(bool inIsvalid) {
			IsValid = inIsvalid;
		}

		/// <summary>
		/// A new StatisticsValues.
		/// </summary>
		public BaseStatisticsValues() {
		}

		/// <summary>
		/// Stores the six values as given and does no checks, for instance that min is at most max;
		/// NumValues is a double, not a count type.
		/// </summary>
		public BaseStatisticsValues(
			double inMean, 
			double inMin, 
			double inMax, 
			double inSum,
			double inWork,
			double inNumValues) {

			MeanValue = inMean;
			MinValue = inMin;
			MaxValue = inMax;
			SumValue = inSum;
			WorkValue = inWork;
			NumValues = inNumValues;
		}
		#endregion
	}
}
