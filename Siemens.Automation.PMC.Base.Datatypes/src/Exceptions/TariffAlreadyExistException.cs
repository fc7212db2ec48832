using System;
using System.Runtime.Serialization;

namespace Siemens.Automation.PMC.Base.Datatypes.Exceptions
{
    /// <summary>
    /// Exception that is raised when a tariff already exist
    /// </summary>
    [Serializable()]
    public class TariffAlreadyExistException : PMCException
    {
        /// <summary>
        /// Standard constructor.
        /// </summary>
        public TariffAlreadyExistException()
            : base()
        {
        }

        /// <summary>
        /// Constructor with message parameter.
        /// </summary>
        /// <param name="message">text of the exception</param>
        public TariffAlreadyExistException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Constructor with message and inner exception parameters.
        /// </summary>
        /// <param name="message">text of the exception</param>
        /// <param name="inner">inner exception</param>
        public TariffAlreadyExistException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// Constructor used for remoting.
        /// </summary>
        /// <param name="serializationInfo">serialization info object</param>
        /// <param name="context">streaming context</param>
        public TariffAlreadyExistException(SerializationInfo serializationInfo, StreamingContext context)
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
            // This class adds no state, so only the base data is serialized. The inherited
            // UserInfo is not included and comes back as a new default instance.
            base.GetObjectData(serializationInfo, context);
        }
    }
}
