using System.Collections.Generic;

using Siemens.Automation.PMC.Base.Datatypes.Common;
using Siemens.Automation.PMC.Base.Datatypes.RuntimeData;

namespace Siemens.Automation.PMC.Base.Runtime.Archiving
{
    /// <summary>
    /// An interface to access the persistence of the manual measurements history.
    /// </summary>
    public interface IManualMeasurementsArchive : IMeasurementsArchive
    {
        /// <summary>
        /// Read the manual measurements.
        /// </summary>
        /// <param name="sourceID">The source id for which to read the measurements.</param>
        /// <returns>An array of counter with the times normalized to Utc, kind=Utc.</returns>
        ManualMeasurement[] GetManualMeasurments(int sourceID);

        /// <summary>
        /// Read the counter changes.
        /// </summary>
        /// <param name="mpID">The source id for which to read the counter changes.</param>
        /// <returns>An array of counter with the times normalized to Utc, kind=Utc.</returns>
        CounterChange[] GetCounterChanges(int mpID);
        /// <summary>
        /// Returns manual measurements and counter changes for one manual measuring point as a
        /// single combined list, unlike the other readers, which return only one of the two kinds.
        /// </summary>
        List<MMPandCounterChangesCombined> GetMMPandCounterChangesCombined(int mmpID);

        /// <summary>
        /// Read the manual measurements.
        /// </summary>
        /// <param name="range">The time range for which to read the measurements.</param>
        /// <param name="mmpID">The source id for which to read the measurements.</param>
        /// <returns>An array of counter with the times normalized to Utc, kind=Utc.</returns>
        List<ManualMeasurement> GetManualMeasurements(TimeRange range, int mmpID);

        /// <summary>
        /// Read the counter changes.
        /// </summary>
        /// <param name="range">The time range for which to read the counter changes.</param>
        /// <param name="mmpID">The source id for which to read the counter changes.</param>
        /// <returns>An array of counter with the times normalized to Utc, kind=Utc.</returns>
        List<CounterChange> GetCounterChanges(TimeRange range, int mmpID);
    }
}
