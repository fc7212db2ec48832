using System;
using System.Runtime.Serialization;

namespace Siemens.Automation.PMC.Base.Datatypes.Exceptions
{
    /// <summary>
    /// Carries no data beyond the base exception. The four constructors follow the standard
    /// exception pattern, including serialization.
    /// </summary>
    [Serializable()]
    public class MeasuringPointAlreadyAssignedException : PMCException
    {
        #region Konstruktoren

        /// <summary>
        /// Creates an instance of the MeasuringPointAlreadyAssignedException.
        /// See <see cref="Exception"/> for default behavior
        /// </summary>
        public MeasuringPointAlreadyAssignedException()
        {
        }

        /// <summary>
        /// Creates an instance of the MeasuringPointAlreadyAssignedException.
        /// See <see cref="Exception(String)"/> for default behavior
        /// </summary>
        public MeasuringPointAlreadyAssignedException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Creates an instance of the MeasuringPointAlreadyAssignedException.
        /// See <see cref="Exception(string*Exception)"/> for default behavior
        /// </summary>
        public MeasuringPointAlreadyAssignedException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// Creates an instance of the MeasuringPointAlreadyAssignedException.
        /// See <see cref="Exception(SerializationInfo*StreamingContext)"/> for default behavior
        /// </summary>
        public MeasuringPointAlreadyAssignedException(SerializationInfo serializationInfo, StreamingContext context) :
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


            // There are no fields of its own, so only base data is written. Any field added later
            // needs a matching read in the serialization constructor.
            base.GetObjectData(serializationInfo, context);
        }

        #endregion
    }
}
