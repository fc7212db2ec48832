using System;

namespace Siemens.Automation.PMC.Base.Datatypes.Exceptions
{
    /// <summary>
    /// Represents exceptions indicating that a culture info is not supported.
    /// </summary>
    [Serializable]
    public class CultureInfoNotSupportedException : PMCException
    {
        /// <summary>
        /// This field survives serialization under the key "notSupportedCultureInfo". The
        /// serialization constructor and GetObjectData must use the same key.
        /// </summary>
        private System.Globalization.CultureInfo notSupportedCultureInfo;

        /// <summary>
        /// Initializes a new instance of the CultureInfoNotSupportedException class.
        /// </summary>
        public CultureInfoNotSupportedException()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the CultureInfoNotSupportedException class.
        /// </summary>
        public CultureInfoNotSupportedException(System.Globalization.CultureInfo cultureInfo)
        {
            // This overload sets no message and stores only the culture. Every other constructor,
            // apart from the serialization one, leaves the field null.
            this.notSupportedCultureInfo = cultureInfo;
        }

        /// <summary>
        /// Initializes a new instance of the CultureInfoNotSupportedException class with a specified error message
        /// </summary>
        /// <param name="message">Represents the specified error message. </param>
        public CultureInfoNotSupportedException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the CultureInfoNotSupportedException class with a specified error message and reference to the inner exception that is the cause of this exception. 
        /// </summary>
        /// <param name="message">Represents the specified error message. </param>
        /// <param name="inner">Contains a reference to the inner exception the cause of this exception. </param>
        public CultureInfoNotSupportedException(string message, Exception inner)
            : base(message, inner)
        {
        }
  
        /// <summary>
        /// Initializes a new instance of the CultureInfoNotSupportedException class with serialized data. 
        /// </summary>
        /// <param name="serializationInfo">Contains serialized data </param>
        /// <param name="context">Depending on the context, SerializationInfo could also include the name of the class and assembly were the serialization has been done.</param>
        public CultureInfoNotSupportedException(System.Runtime.Serialization.SerializationInfo serializationInfo, System.Runtime.Serialization.StreamingContext context)
            : base(serializationInfo, context)
        {
            if (serializationInfo == null) throw new ArgumentNullException("serializationInfo");

            // The key and type match what GetObjectData writes, so the cast holds for data this
            // class produced. A culture stored as null reads back as null.
            this.notSupportedCultureInfo = (System.Globalization.CultureInfo)serializationInfo.GetValue("notSupportedCultureInfo", typeof(System.Globalization.CultureInfo));
        }

        /// <summary>
        /// Populates a SerializationInfo object with the data needed to serialize the target object.
        /// </summary>
        /// <param name="serializationInfo">Serialized Data.</param>
        /// <param name="context">Used context during serialization.</param>
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo serializationInfo, System.Runtime.Serialization.StreamingContext context)
        {
            // The base data has to be written as well, or the message and inner exception would be
            // lost on deserialization.
            base.GetObjectData(serializationInfo, context);

            if (serializationInfo == null) throw new ArgumentNullException("serializationInfo");

            // The key is added even when the culture is null. This way GetValue in the
            // serialization constructor always finds it; a missing key would make GetValue throw
            // SerializationException.
            serializationInfo.AddValue("notSupportedCultureInfo", this.notSupportedCultureInfo);
        }
    }
}
