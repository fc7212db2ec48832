using System;

namespace Siemens.Automation.PMC.Base.Datatypes.Exceptions
{
    /// <summary>
    /// Thrown when a call is not allowed in the current state.
    /// </summary>
    [Serializable]
    public class InvalidStateException : PMCException
    {
        public InvalidStateException()
            : base()
        {
        }

        public InvalidStateException(string message)
            : base(message)
        {
        }

        public InvalidStateException(string message, Exception inner)
            : base(message, inner)
        {
        }

        public InvalidStateException(System.Runtime.Serialization.SerializationInfo serializationInfo, System.Runtime.Serialization.StreamingContext context)
            : base(serializationInfo, context)
        {
        }
    }
}
