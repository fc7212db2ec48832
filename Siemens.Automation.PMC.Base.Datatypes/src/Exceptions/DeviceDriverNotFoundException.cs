using System;
using System.Runtime.Serialization;

namespace Siemens.Automation.PMC.Base.Datatypes.Exceptions
{
    /// <summary>
    /// Exception that is raised when a device driver could not be found
    /// </summary>
    [Serializable()]
    public class DeviceDriverNotFoundException : PMCException
    {
        /// <summary>
        /// Null unless it is set through the DriverInfo constructor or restored from serialized
        /// data.
        /// </summary>
        Siemens.Automation.PMC.Base.Datatypes.Drivers.DriverInfo missingDriverInfo;

        /// <summary>
        /// Standard constructor.
        /// </summary>
        public DeviceDriverNotFoundException() : base() { }
        /// <summary>
        /// Constructor, takes a driverInfo object
        /// </summary>
        /// <param name="driverInfo"></param>
        public DeviceDriverNotFoundException(Siemens.Automation.PMC.Base.Datatypes.Drivers.DriverInfo driverInfo) 
        {
            // No message is passed to the base, so Message is the default Exception text.
            missingDriverInfo = driverInfo;
        }

        /// <summary>
        /// Constructor with message parameter.
        /// </summary>
        /// <param name="message">text of the exception</param>
        public DeviceDriverNotFoundException(string message) : base(message) { }

        /// <summary>
        /// Constructor with message and inner exception parameters.
        /// </summary>
        /// <param name="message">text of the exception</param>
        /// <param name="inner">inner exception</param>
        public DeviceDriverNotFoundException(string message, Exception inner) : base(message, inner) { }

        /// <summary>
        /// Constructor used for remoting.
        /// </summary>
        /// <param name="serializationInfo">serialization info object</param>
        /// <param name="context">streaming context</param>
        public DeviceDriverNotFoundException(SerializationInfo serializationInfo, StreamingContext context)
            : base(serializationInfo, context) 
        {
            if (serializationInfo == null)
                throw new ArgumentNullException("serializationInfo");

            // The key must match the one written in GetObjectData. It is read on every
            // deserialization, so data written without this key throws SerializationException.
            missingDriverInfo = (Siemens.Automation.PMC.Base.Datatypes.Drivers.DriverInfo)serializationInfo.GetValue("missingDriverInfo", typeof(Siemens.Automation.PMC.Base.Datatypes.Drivers.DriverInfo));
        }

        /// <summary>
        /// Sets an object with all parameters needed to serialize this exception object
        /// </summary>
        /// <param name="serializationInfo">serialization info object</param>
        /// <param name="context">streaming context</param>
        public override void GetObjectData(SerializationInfo serializationInfo, StreamingContext context)
        {
            base.GetObjectData(serializationInfo, context);

            if (serializationInfo == null)
                throw new ArgumentNullException("serializationInfo");

            // The stored DriverInfo must itself be serializable for the formatter to write it. A
            // null value is stored as null.
            serializationInfo.AddValue("missingDriverInfo", missingDriverInfo);
        }
    }
}
