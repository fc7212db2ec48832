using System;

namespace Siemens.Automation.PMC.Base.Datatypes.Exceptions
{
    /// <summary>
    /// Thrown when a measuring device is already assigned to a PLC.
    /// </summary>
    [Serializable]
    public class MeasuringDeviceAlreadyAssignedException : PMCException
    {
        public MeasuringDeviceAlreadyAssignedException()
            : base()
        {
        }

        public MeasuringDeviceAlreadyAssignedException(string message)
            : base(message)
        {
        }

        public MeasuringDeviceAlreadyAssignedException(string message, Exception inner)
            : base(message, inner)
        {
        }

        public MeasuringDeviceAlreadyAssignedException(System.Runtime.Serialization.SerializationInfo serializationInfo, System.Runtime.Serialization.StreamingContext context)
            : base(serializationInfo, context)
        {
        }
    }
}
