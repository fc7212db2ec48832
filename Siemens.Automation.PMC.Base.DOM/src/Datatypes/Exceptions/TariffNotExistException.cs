using System;

namespace Siemens.Automation.PMC.Base.Datatypes.Exceptions
{
    /// <summary>
    /// Thrown when a tariff does not exist in the list or project.
    /// </summary>
    [Serializable]
    public class TariffNotExistException : PMCException
    {
        public TariffNotExistException()
            : base()
        {
        }

        public TariffNotExistException(string message)
            : base(message)
        {
        }

        public TariffNotExistException(string message, Exception inner)
            : base(message, inner)
        {
        }

        public TariffNotExistException(System.Runtime.Serialization.SerializationInfo serializationInfo, System.Runtime.Serialization.StreamingContext context)
            : base(serializationInfo, context)
        {
        }
    }
}
