using System;
using Siemens.Automation.PMC.Base.Datatypes.RuntimeData;

namespace Siemens.Automation.PMC.Base.Datatypes.Events
{
    /// <summary>
    /// Data of an event telling of a new median measurement.
    /// </summary>
    public class MedianMeasurementChangedEventArgs : EventArgs
    {
        private MedianMeasurement medianMeasurement;

        public MedianMeasurementChangedEventArgs(MedianMeasurement medianMeasurement)
        {
            this.medianMeasurement = medianMeasurement;
        }

        public MedianMeasurement MedianMeasurement
        {
            get { return medianMeasurement; }
        }
    }
}
