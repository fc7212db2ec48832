using System;

namespace Siemens.Automation.PMC.Base.Datatypes.Exceptions
{
    /// <summary>
    /// Represents exceptions indicating that device or module already assigned to varaibel.
    /// </summary>
    [Serializable]
     public class DeviceModuleAlreadyAssignedException : PMCException
    {
        /// <summary>
        /// Initializes a new instance of the DeviceModuleAlreadyAssignedException class.
        /// </summary>
        public DeviceModuleAlreadyAssignedException():base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the DeviceModuleAlreadyAssignedException class with error message.
        /// </summary>
        /// <param name="message">Error message.</param>
        public DeviceModuleAlreadyAssignedException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the DeviceModuleAlreadyAssignedException class with error message and inner exceptio.
        /// </summary>
        /// <param name="message">Error message.</param>
        /// <param name="inner">Inner Exception.</param>
        public DeviceModuleAlreadyAssignedException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// Initializes a new instance of the DeviceModuleAlreadyAssignedException class with serialized data.
        /// </summary>
        /// <param name="serializationInfo">Serialized Data.</param>
        /// <param name="context">Used context during serialization.</param>
        public DeviceModuleAlreadyAssignedException(System.Runtime.Serialization.SerializationInfo serializationInfo, System.Runtime.Serialization.StreamingContext context)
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
            // This type adds no fields, so the serialized data is exactly what the base class
            // writes. The constructor taking SerializationInfo restores it through the base
            // constructor. This type derives from PMCException, so any catch for PMCException also
            // catches it. A field added later must be written here after the base call and read
            // back in that constructor under the same key.
            base.GetObjectData(serializationInfo, context);
        }
    }
}
