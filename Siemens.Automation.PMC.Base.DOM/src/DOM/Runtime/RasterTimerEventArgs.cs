using System;
using Siemens.Automation.PMC.Base.Datatypes.Enums;

namespace Siemens.Automation.PMC.Base.DOM.Runtime
{
    /// <summary>
    /// Data of a RasterTimer event: the time of the raster and the kind of measurement it is for.
    /// </summary>
    public class RasterTimerEventArgs : EventArgs
    {
        private DateTime eventTime;
        private MeasurementTypeEnum measurementType;

        public RasterTimerEventArgs(DateTime eventTime, MeasurementTypeEnum measurementType)
        {
            this.eventTime = eventTime;
            this.measurementType = measurementType;
        }

        public DateTime EventTime
        {
            get { return eventTime; }
        }

        public MeasurementTypeEnum MeasurementType
        {
            get { return measurementType; }
        }
    }
}
