using System;

namespace Siemens.Automation.PMC.Base.Datatypes.Exceptions
{
    /// <summary>
    /// Represents exceptions indicating a medium does not exist.
    /// </summary>
    [Serializable]
    public class MediumNotExistException : PMCException
    {
        /// <summary>
        /// Initializes a new instance of the MediumNotExistException class.
        /// </summary>
        public MediumNotExistException()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the MediumNotExistException class with a specified error message
        /// </summary>
        /// <param name="message">Represents the specified error message. </param>
        public MediumNotExistException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the MediumNotExistException class with a specified error message and reference to the inner exception that is the cause of this exception. 
        /// </summary>
        /// <param name="message">Represents the specified error message. </param>
        /// <param name="inner">Contains a reference to the inner exception the cause of this exception. </param>
        public MediumNotExistException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// Initializes a new instance of the MediumNotExistException class with serialized data. 
        /// </summary>
        /// <param name="serializationInfo">Contains serialized data </param>
        /// <param name="context">Depending on the context, SerializationInfo could also include the name of the class and assembly were the serialization has been done.</param>
        public MediumNotExistException(System.Runtime.Serialization.SerializationInfo serializationInfo, System.Runtime.Serialization.StreamingContext context)
            : base(serializationInfo, context)
        {
        }

        /// <summary>
        /// Populates a SerializationInfo object with the data needed to serialize the target object.
        /// </summary>
        /// <param name="serializationInfo">Serialized Data.</param>
        /// <param name="context">Used context during serialization.</param>
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo serializationInfo, System.Runtime.Serialization.StreamingContext context)
        {
            base.GetObjectData(serializationInfo, context);
        }
    }
}
