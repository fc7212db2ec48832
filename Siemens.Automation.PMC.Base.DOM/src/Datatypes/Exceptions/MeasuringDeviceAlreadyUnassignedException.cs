using System;

namespace Siemens.Automation.PMC.Base.Datatypes.Exceptions
{
    /// <summary>
    /// Thrown when a measuring device is not assigned to the PLC.
    /// </summary>
    [Serializable]
    public class MeasuringDeviceAlreadyUnassignedException : PMCException
    {
        public MeasuringDeviceAlreadyUnassignedException()
            : base()
        {
        }

        public MeasuringDeviceAlreadyUnassignedException(string message)
            : base(message)
        {
        }

        public MeasuringDeviceAlreadyUnassignedException(string message, Exception inner)
            : base(message, inner)
        {
        }

        public MeasuringDeviceAlreadyUnassignedException(System.Runtime.Serialization.SerializationInfo serializationInfo, System.Runtime.Serialization.StreamingContext context)
            : base(serializationInfo, context)
        {
        }
    }
}
