using System;

namespace Siemens.Automation.PMC.Base.Datatypes.Exceptions
{
    /// <summary>
    /// Thrown when a message category does not exist in the project.
    /// </summary>
    [Serializable]
    public class MessageCategoryNotExistException : PMCException
    {
        public MessageCategoryNotExistException()
            : base()
        {
        }

        public MessageCategoryNotExistException(string message)
            : base(message)
        {
        }

        public MessageCategoryNotExistException(string message, Exception inner)
            : base(message, inner)
        {
        }

        public MessageCategoryNotExistException(System.Runtime.Serialization.SerializationInfo serializationInfo, System.Runtime.Serialization.StreamingContext context)
            : base(serializationInfo, context)
        {
        }
    }
}
