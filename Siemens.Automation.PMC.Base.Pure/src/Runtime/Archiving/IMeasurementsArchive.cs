using System.Collections.Generic;

using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Common;
using Siemens.Automation.PMC.Base.Datatypes.RuntimeData;

namespace Siemens.Automation.PMC.Base.Runtime.Archiving
{
    /// <summary>
    /// An interface to access the persistence of the measurement history.
    /// </summary>
    public interface IMeasurementsArchive
    {
        /// <summary>
        /// Read measurements for multiple measuring points.
        /// </summary>
        /// <param name="measuringPointIDs">The ids of the measuring points to read the measurements from.</param>
        /// <param name="measurementType">The type of the measurements to be returned.</param>
        /// <param name="tr">The time range to read the measurements within.</param>
        /// <param name="includeBorderValues">Include greater than tr.Start and less than or equal to tr.End (or vice versa), also return the measurements that are next (past) to tr.Start and tr-End.</param>
        /// <returns>An array of measurements with the times normalized to utc with kind==utc.</returns>
        MedianMeasurement[] GetMeasurements(IList<int> measuringPointIDs, MeasurementTypeEnum measurementType,
                                            TimeRange tr, bool includeBorderValues);

        /// <summary>
        /// Read measurements for one measuring point.
        /// </summary>
        /// <param name="measuringPointID">The id of the measuring point to read the measurements from.</param>
        /// <param name="measurementType">The type of the measurements to be returned.</param>
        /// <param name="tr">The time range to read the measurements within.</param>
        /// <param name="includeBorderValues">Include greater than tr.Start and less than or equal to tr.End (or vice versa), also return the measurements that are next (past) to tr.Start and tr-End.</param>
        /// <returns>An array of measurements with the times normalized to utc with kind==utc.</returns>
        MedianMeasurement[] GetMeasurements(int measuringPointID, MeasurementTypeEnum measurementType, TimeRange tr, bool includeBorderValues);

        /// <summary>
        /// Insert a measurement.
        /// </summary>
        /// <param name="item">The item to be inserted.</param>
        /// <returns>True if it was inserted, false if it was not (not touched, constraint violation etc.).</returns>
        bool InsertMedianMeasurement(MedianMeasurement item);

        /// <summary>
        /// Update a measurement or insert it if it was not found.
        /// </summary>
        /// <param name="item">The item to be inserted/updated.</param>
        /// <returns>True if it was updated or inserted, false if it was not (not touched, constraint violation etc.).</returns>
        bool UpdateMedianMeasurement(MedianMeasurement item);
    }
}
