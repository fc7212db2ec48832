using System;
using Siemens.Automation.PMC.Base.Datatypes.RuntimeData;

namespace Siemens.Automation.PMC.Base.Datatypes.Events
{
	/// <summary>
	/// Class for event arguments representing a request for modifying runtime data
	/// of a given measurement.
	/// </summary>
	public class MeasurementChangedEventArgs : EventArgs
	{
		/// <summary>
		/// Set only in the constructor. The reference is kept as given and may be null.
		/// </summary>
		private Measurement measurement;
		
		public MeasurementChangedEventArgs(Measurement newMeasurement)
		{
			measurement = newMeasurement;
		}
		
		public Measurement Measurement
		{
			get
			{
				return measurement;
			}
		}

	}
}
