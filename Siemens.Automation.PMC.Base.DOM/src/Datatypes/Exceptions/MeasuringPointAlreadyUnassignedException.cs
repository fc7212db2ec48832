using System;

namespace Siemens.Automation.PMC.Base.Datatypes.Exceptions
{
    /// <summary>
    /// Thrown when a measuring point is not assigned to the device.
    /// </summary>
    [Serializable]
    public class MeasuringPointAlreadyUnassignedException : PMCException
    {
        public MeasuringPointAlreadyUnassignedException()
            : base()
        {
        }

        public MeasuringPointAlreadyUnassignedException(string message)
            : base(message)
        {
        }

        public MeasuringPointAlreadyUnassignedException(string message, Exception inner)
            : base(message, inner)
        {
        }

        public MeasuringPointAlreadyUnassignedException(System.Runtime.Serialization.SerializationInfo serializationInfo, System.Runtime.Serialization.StreamingContext context)
            : base(serializationInfo, context)
        {
        }
    }
}
