using System;
using System.Linq;

namespace Siemens.Automation.PMC.Base.Datatypes.Medium
{
    /// <summary>
    /// Represents exceptions indicating an error when converting from one unit to another unit.
    /// </summary>
    [Serializable]
    public class UnitConversionException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the UnitConversionException class.
        /// </summary>
        public UnitConversionException():base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the UnitConversionException class with error message."
        /// </summary>
        /// <param name="message">Error message.</param>
        public UnitConversionException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the UnitConversionException class with error message,"
        /// </summary>
        /// <param name="message">Error message.</param>
        /// <param name="inner">Inner Exception.</param>
        public UnitConversionException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// Initializes a new instance of the UnitConversionException class while serializing"
        /// </summary>
        /// <param name="serializationInfo">Serialized Data.</param>
        /// <param name="context">Used context during serialization.</param>
        public UnitConversionException(System.Runtime.Serialization.SerializationInfo serializationInfo, System.Runtime.Serialization.StreamingContext context)
            : base(serializationInfo, context)
        {
        }

        /// <summary>
        /// When overridden in a derived class, gets exception data for serialization.
        /// </summary>
        /// <param name="serializationInfo">Serialized Data.</param>
        /// <param name="context">Used context during serialization.</param>
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo serializationInfo, System.Runtime.Serialization.StreamingContext context)
        {
            // This type adds no fields, so the base data is all there is to write. The constructor
            // taking SerializationInfo reads it back through the base constructor. This type
            // derives from Exception directly, not from PMCException, so a catch for PMCException
            // does not catch it. Any field added later must be written here after the base call
            // and read back in that constructor under the same name.
            base.GetObjectData(serializationInfo, context);
        }
    }
}
