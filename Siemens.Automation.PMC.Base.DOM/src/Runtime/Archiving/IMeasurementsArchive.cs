/*
 * Archive of median measurements, read by measuring point id, measurement type and TimeRange;
 * insert and update each return a bool.
 */
using System.Collections.Generic;
using Siemens.Automation.PMC.Base.Datatypes.Common;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.RuntimeData;

namespace Siemens.Automation.PMC.Base.Runtime.Archiving
{
    public interface IMeasurementsArchive
    {
        /// <summary>
        /// The list overload queries several measuring points in one call and returns them in a
        /// single array.
        /// </summary>
        MedianMeasurement[] GetMeasurements(IList<int> measuringPointIDs, MeasurementTypeEnum measurementType, TimeRange tr, bool includeBorderValues);
        MedianMeasurement[] GetMeasurements(int measuringPointID, MeasurementTypeEnum measurementType, TimeRange tr, bool includeBorderValues);
        bool InsertMedianMeasurement(MedianMeasurement item);
        bool UpdateMedianMeasurement(MedianMeasurement item);
    }
}
