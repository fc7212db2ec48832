/*
 * Exception for a supplier agreement that does not exist, and it adds no data of its own. Each of
 * its four constructors passes a message, an inner exception or serialized state straight on to
 * PMCException.
 */
using System;
using System.Runtime.Serialization;

namespace Siemens.Automation.PMC.Base.Datatypes.Exceptions
{
    [Serializable]
    public class SupplierAgreementDoesNotExistException : PMCException
    {
        public SupplierAgreementDoesNotExistException()
        {}

        public SupplierAgreementDoesNotExistException(string message) : base (message)
        {}

        public SupplierAgreementDoesNotExistException(string message, Exception inner) : base (message, inner)
        {}

        public SupplierAgreementDoesNotExistException(SerializationInfo serializationInfo, StreamingContext context) : base (serializationInfo, context)
        {}

        /// <summary>
        /// Only forwards to the base class, so the serialized form is the same as PMCException's.
        /// </summary>
        public override void GetObjectData(SerializationInfo serializationInfo, StreamingContext context)
        {
            base.GetObjectData (serializationInfo, context);
        }

    }
}
