/*
 * Extends IDeviceProxyListener with two sender-plus-args callbacks, one for plain measurements and
 * one for median measurements.
 */
using System;
using Siemens.Automation.PMC.Base.Datatypes.RuntimeData;
using Siemens.Automation.PMC.Base.Datatypes.Events;

namespace Siemens.Automation.PMC.Base.Interfaces
{
    public interface IMeasuringPointProxyListener : IDeviceProxyListener
    {
        void OnNewMeasurement(Object o, MeasurementChangedEventArgs measurement);
        void OnNewMedianMeasurement(Object o, MedianMeasurementChangedEventArgs medianMeasurement);
    }
}
