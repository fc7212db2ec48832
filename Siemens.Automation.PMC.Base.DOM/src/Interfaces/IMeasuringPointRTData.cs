/*
 * Runtime data of one measuring point. CanSupply checks a MeasurementTypeEnum, GetMeasurements
 * returns median values of that type over a TimeRange, and GetWork returns a double for a
 * TimeRange.
 */
using Siemens.Automation.PMC.Base.Datatypes.Common;
using Siemens.Automation.PMC.Base.Datatypes.RuntimeData;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Drivers.Connection;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;

namespace Siemens.Automation.PMC.Base.Interfaces
{
    public interface IMeasuringPointRTData
    {
        int ID { get; }
        bool CanSupply(MeasurementTypeEnum e);
        MedianMeasurement[] GetMeasurements(MeasurementTypeEnum e, TimeRange range, bool includeBorderValues);
        double GetWork(TimeRange range);
        Medium Medium { get; }
        Unit Unit { get; }
    }
}
