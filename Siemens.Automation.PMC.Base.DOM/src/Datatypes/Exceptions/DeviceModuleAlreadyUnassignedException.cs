using System;

namespace Siemens.Automation.PMC.Base.Datatypes.Exceptions
{
    /// <summary>
    /// Thrown when a device module is not assigned to the device.
    /// </summary>
    [Serializable]
    public class DeviceModuleAlreadyUnassignedException : PMCException
    {
        public DeviceModuleAlreadyUnassignedException()
            : base()
        {
        }

        public DeviceModuleAlreadyUnassignedException(string message)
            : base(message)
        {
        }

        public DeviceModuleAlreadyUnassignedException(string message, Exception inner)
            : base(message, inner)
        {
        }

        public DeviceModuleAlreadyUnassignedException(System.Runtime.Serialization.SerializationInfo serializationInfo, System.Runtime.Serialization.StreamingContext context)
            : base(serializationInfo, context)
        {
        }
    }
}
