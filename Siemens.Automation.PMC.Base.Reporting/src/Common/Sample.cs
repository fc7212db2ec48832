using System;

namespace Siemens.Automation.PMC.Base.Reporting.Common
{
	/// <summary>
	/// Possible child class of some Data class of the ReportB, must provide the
	/// necessary data for Trendscreen and Spreadsheet.
	/// </summary>
	public class Sample
	{
		private DateTime when;
		private double averageValue;
		private double minValue;
		private double maxValue;
		
		public Sample(DateTime when, double averageValue, double minValue, double maxValue)
		{
			this.when = when;
			this.averageValue = averageValue;
			this.minValue = minValue;
			this.maxValue = maxValue;
		}
		
		public DateTime When 
		{
			get 
			{
				return when;
			}
		}

		public double AverageValue {
			get {
				return averageValue;
			}
		}

		public double MinValue {
			get {
				return minValue;
			}
		}

		public double MaxValue {
			get {
				return maxValue;
			}
		}
	}
}
