using System;

namespace Siemens.Automation.PMC.Base.Datatypes.Exceptions
{
    /// <summary>
    /// Thrown when a unit does not exist in the project.
    /// </summary>
    [Serializable]
    public class UnitNotExistException : PMCException
    {
        public UnitNotExistException()
            : base()
        {
        }

        public UnitNotExistException(string message)
            : base(message)
        {
        }

        public UnitNotExistException(string message, Exception inner)
            : base(message, inner)
        {
        }

        public UnitNotExistException(System.Runtime.Serialization.SerializationInfo serializationInfo, System.Runtime.Serialization.StreamingContext context)
            : base(serializationInfo, context)
        {
        }
    }
}
