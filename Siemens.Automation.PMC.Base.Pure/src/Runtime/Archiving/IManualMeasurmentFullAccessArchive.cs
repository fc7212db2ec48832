using Siemens.Automation.PMC.Base.Datatypes.RuntimeData;

namespace Siemens.Automation.PMC.Base.Runtime.Archiving
{
    /// <summary>
    /// An interface to access the persistence of the manual measurements history.
    /// </summary>
    public interface IManualMeasurmentFullAccessArchive : IManualMeasurementsArchive
    {
        /// <summary>
        /// Insert a manual measurement (mm).
        /// 
        /// <para />
        /// 
        /// It will call readMeasurement itself.
        /// </summary>
        /// <param name="mm">The mm his RequestCommunicationDirection has to be of type IRequest. The only thing important is the time. If it is utc it will be stored anyway. If not and the offset is set then it will used the offset to normalize the time.</param>
        void InsertManualMeasurement(ManualMeasurement mm);

        /// <summary>
        /// Update a manual measurement (mm).
        /// 
        /// <para />
        /// 
        /// It will call readMeasurement itself.
        /// </summary>
        /// <param name="mm">The mm his RequestCommunicationDirection has to be of type IRequest.</param>
        void UpdateManualMeasurement(ManualMeasurement mm);

        /// <summary>
        /// Insert a counter change.
        /// 
        /// <para />
        /// 
        /// It will call readMeasurement itself.
        /// </summary>
        /// <param name="item">The counter his RequestCommunicationDirection has to be of type IRequest.</param>
        void InsertCounterChange(CounterChange item);

        /// <summary>
        /// Update a counter change.
        /// 
        /// <para />
        /// 
        /// It will call readMeasurement itself.
        /// </summary>
        /// <param name="cc">The counter his RequestCommunicationDirection has to be of type IRequest.</param>
        void UpdateCounterChange(CounterChange cc);
    }
}
