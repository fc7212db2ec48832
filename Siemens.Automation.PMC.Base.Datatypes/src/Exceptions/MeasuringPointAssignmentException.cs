using System;
using System.Runtime.Serialization;

namespace Siemens.Automation.PMC.Base.Datatypes.Exceptions
{
    /// <summary>
    /// Exception for a measuring point assignment that can carry a device ID and name. Only the
    /// base data is serialized.
    /// </summary>
    [Serializable()]
    public class MeasuringPointAssignmentException : PMCException
    {
        private int deviceID;

        private string deviceName;

        /// <summary>
        /// Standard constructor.
        /// </summary>
        public MeasuringPointAssignmentException()
            : base()
        {
        }

        public MeasuringPointAssignmentException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// No message is passed to the base, so Message is the default Exception text. The device
        /// ID and name are kept only in private fields.
        /// </summary>
        public MeasuringPointAssignmentException(int deviceID, string deviceName)
        {
            this.deviceID = deviceID;
            this.deviceName = deviceName;
        }

        /// <summary>
        /// Constructor with message and inner exception parameters.
        /// </summary>
        /// <param name="message">text of the exception</param>
        /// <param name="inner">inner exception</param>
        public MeasuringPointAssignmentException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// Constructor used for remoting.
        /// </summary>
        /// <param name="serializationInfo">serialization info object</param>
        /// <param name="context">streaming context</param>
        public MeasuringPointAssignmentException(SerializationInfo serializationInfo, StreamingContext context)
            : base(serializationInfo, context)
        {
        }

        /// <summary>
        /// Sets an object with all parameters needed to serialize this exception object
        /// </summary>
        /// <param name="serializationInfo">serialization info object</param>
        /// <param name="context">streaming context</param>
        public override void GetObjectData(SerializationInfo serializationInfo, StreamingContext context)
        {
            // deviceID and deviceName are not written here, so they are lost when the exception is
            // serialized.
            base.GetObjectData(serializationInfo, context);
        }
    }
}
