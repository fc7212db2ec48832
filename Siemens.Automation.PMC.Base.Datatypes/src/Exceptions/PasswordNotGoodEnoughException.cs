using System;
using System.Runtime.Serialization;

namespace Siemens.Automation.PMC.Base.Datatypes.Exceptions
{

    /// <summary>
    /// The exception that is thrown when the user tries to set his own password with 
    /// adminsitrative values.
    /// </summary>
    [Serializable()]
    public class PasswordNotGoodEnoughException : PMCException
    {
        #region Konstruktoren

        /// <summary>
        /// Creates an instance of the PasswordNotGoodEnoughException.
        /// See <see cref="Exception"/> for default behavior
        /// </summary>
        public PasswordNotGoodEnoughException()
        {
        }

        /// <summary>
        /// Creates an instance of the PasswordNotGoodEnoughException.
        /// See <see cref="Exception(String)"/> for default behavior
        /// </summary>
        public PasswordNotGoodEnoughException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Creates an instance of the PasswordNotGoodEnoughException.
        /// See <see cref="Exception(string*Exception)"/> for default behavior
        /// </summary>
        public PasswordNotGoodEnoughException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// Creates an instance of the PasswordNotGoodEnoughException.
        /// See <see cref="Exception(SerializationInfo*StreamingContext)"/> for default behavior
        /// </summary>
        public PasswordNotGoodEnoughException(SerializationInfo serializationInfo, StreamingContext context) :
            base(serializationInfo, context)
        {
        }

        #endregion

        #region public Methoden

        /// <summary>
        /// <see cref="Exception.GetObjectData"/>
        /// </summary>
        public override void GetObjectData(SerializationInfo serializationInfo, StreamingContext context)
        {


            // This class has no fields of its own, so only base data is written. New fields must
            // be added here and read back in the serialization constructor.
            base.GetObjectData(serializationInfo, context);
        }

        #endregion
    }


}
