using System;
using Siemens.Automation.PMC.Base.Datatypes.RuntimeData;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Events;

namespace Siemens.Automation.PMC.Base.Interfaces
{
    /// <summary>
    /// Interface that actually defines the runtime behaviour concerned with input measuring points of
    /// a machine.
    /// </summary>
    /// <remarks>
    /// Any class that implements this interface is runtime type must also implement the IBOInitializable interface.
    /// </remarks>
    public interface IMeasuringPointRuntime : IRuntimeBase
    {
        /// <summary>
        /// Provides access to the configuration of the input measuring point.
        /// </summary>
        /// <returns>
        /// The configuration of the input measurement.
        /// </returns>
        IMeasuringPointConfig Configuration { get; }

        /// <summary>
        /// Provides to current measurement (regardless of whether it is a general measurement or a runtime measurement).
        /// </summary>
        /// <remarks>
        /// This method should be used only for visualisation purposes.
        /// </remarks>
        Measurement GetCurrentMeasurement();

        /// <summary>
        /// Provides to current MedianMeasurement (either a raster or a runtime measurement depending on the
        /// given parameter).
        /// </summary>
        /// <remarks>
        /// This method should be used only for visualisation purposes.
        /// </remarks>
        /// <param name="measurementTypeEnum">
        /// A parameter that determine whether a raster or runtime is to be returned.
        /// </param>
        /// <returns>
        /// The current raster value.
        /// </returns>
        MedianMeasurement GetCurrentMedianMeasurement(MeasurementTypeEnum measurementTypeEnum);

        /// <summary>
        /// Raised when a new measurement is became available.
        /// </summary>
        event EventHandler<MeasurementChangedEventArgs> MeasurementChanged;

        /// <summary>
        /// Raised when a new raster measurement became available.
        /// </summary>
        event EventHandler<MedianMeasurementChangedEventArgs> RasterMedianMeasurementChanged;

        /// <summary>
        /// Raised when a new runtime measurement became available.
        /// </summary>
        event EventHandler<MedianMeasurementChangedEventArgs> RuntimeMedianMeasurementChanged;
    }
}
