/*
 * Owner of measuring points with an int-keyed mutable dictionary of raw configs and a read-only
 * one of assigned configs. Assigning returns an int, and removing takes an idFromProvider.
 */
using System.Collections.Generic;
using Siemens.Automation.PMC.Base.DOM.Framework;

namespace Siemens.Automation.PMC.Base.Interfaces
{
    public interface IMeasuringPointConfigProvider
    {
        IDictionary<int, IRawMeasuringPointConfig> RawMeasuringPoints { get; }
        ReadOnlyDictionary<int, IMeasuringPointConfig> AssignedMeasuringPoints { get; }
        int AssignNewMeasuringPoint(IMeasuringPointConfig mpConfig);
        void RemoveMeasuringPoint(int idFromProvider);
        bool isNewMeasuringPointAssignable();
    }
}
