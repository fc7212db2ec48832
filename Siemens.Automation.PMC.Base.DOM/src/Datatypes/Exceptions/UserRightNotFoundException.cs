using System;

namespace Siemens.Automation.PMC.Base.Datatypes.Exceptions
{
    /// <summary>
    /// Thrown when a user right was not found.
    /// </summary>
    [Serializable]
    public class UserRightNotFoundException : PMCException
    {
        public UserRightNotFoundException()
            : base()
        {
        }

        public UserRightNotFoundException(string message)
            : base(message)
        {
        }

        public UserRightNotFoundException(string message, Exception inner)
            : base(message, inner)
        {
        }

        public UserRightNotFoundException(System.Runtime.Serialization.SerializationInfo serializationInfo, System.Runtime.Serialization.StreamingContext context)
            : base(serializationInfo, context)
        {
        }
    }
}
