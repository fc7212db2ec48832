using System;

namespace Siemens.Automation.PMC.Base.Datatypes.Exceptions
{
    /// <summary>
    /// Thrown when a switching device is not assigned to the PLC.
    /// </summary>
    [Serializable]
    public class SwitchingDeviceAlreadyUnassignedException : PMCException
    {
        public SwitchingDeviceAlreadyUnassignedException()
            : base()
        {
        }

        public SwitchingDeviceAlreadyUnassignedException(string message)
            : base(message)
        {
        }

        public SwitchingDeviceAlreadyUnassignedException(string message, Exception inner)
            : base(message, inner)
        {
        }

        public SwitchingDeviceAlreadyUnassignedException(System.Runtime.Serialization.SerializationInfo serializationInfo, System.Runtime.Serialization.StreamingContext context)
            : base(serializationInfo, context)
        {
        }
    }
}
