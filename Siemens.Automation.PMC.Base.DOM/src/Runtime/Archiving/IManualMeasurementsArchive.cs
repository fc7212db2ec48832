/*
 * Two tiers for manual measurements. The read interface adds queries for manual measurements and
 * counter changes on top of IMeasurementsArchive, and the full-access interface adds insert and
 * update for both, so code that only reads can be given the narrower type.
 */
using System.Collections.Generic;
using Siemens.Automation.PMC.Base.Datatypes.Common;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.RuntimeData;

namespace Siemens.Automation.PMC.Base.Runtime.Archiving
{
    public interface IManualMeasurementsArchive : IMeasurementsArchive
    {
        ManualMeasurement[] GetManualMeasurments(int sourceID);
        CounterChange[] GetCounterChanges(int mpID);
        List<MMPandCounterChangesCombined> GetMMPandCounterChangesCombined(int mmpID);
        /// <summary>
        /// The TimeRange overloads return Lists, while the id-only queries return arrays.
        /// </summary>
        List<ManualMeasurement> GetManualMeasurements(TimeRange range, int mmpID);
        List<CounterChange> GetCounterChanges(TimeRange range, int mmpID);
    }
    public interface IManualMeasurmentFullAccessArchive : IManualMeasurementsArchive
    {
        void InsertManualMeasurement(ManualMeasurement mm);
        void UpdateManualMeasurement(ManualMeasurement mm);
        void InsertCounterChange(CounterChange item);
        void UpdateCounterChange(CounterChange cc);
    }
}
