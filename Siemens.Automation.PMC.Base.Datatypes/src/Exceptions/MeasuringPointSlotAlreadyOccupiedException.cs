using System;
using System.Runtime.Serialization;

namespace Siemens.Automation.PMC.Base.Datatypes.Exceptions
{
    // Summary:
    //     Class representing MeasuringPointSlotAlreadyOccupiedExceptions.
    [Serializable]
    public class MeasuringPointSlotAlreadyOccupiedException : PMCException
    {
        #region Member Variables

        /// <summary>
        /// Empty by default, so the parameterless and message constructors make ToString fall back
        /// to the base text.
        /// </summary>
        private string slotIdentification = string.Empty;
        private string deviceIdentification = string.Empty;

        #endregion

        #region Public Constructors

        //
        // Summary:
        //     Initializes a new instance of the MeasuringPointSlotAlreadyOccupiedException class.
        public MeasuringPointSlotAlreadyOccupiedException()
        {
        }

        /// <summary>
        /// Parameters are device first, then slot, but the ToString sentence names the slot first.
        /// No message is passed to the base.
        /// </summary>
        public MeasuringPointSlotAlreadyOccupiedException(string deviceIdentification, string slotIdentification)
        {
            this.deviceIdentification = deviceIdentification;
            this.slotIdentification = slotIdentification;
        }

        //
        // Summary:
        //     Initializes a new instance of the MeasuringPointSlotAlreadyOccupiedException class
        //     with a specified error message.
        //
        // Parameters:
        //   message:
        //     The message that describes the error.
        public MeasuringPointSlotAlreadyOccupiedException(string message, Exception inner)
            : base(message, inner)
        {
        }

        public override string ToString()
        {
            // The specific sentence needs both identifiers non-empty, otherwise the base text is
            // returned. Example: slot "2" on device "D1" gives "The slot '2' of the device 'D1' is
            // already occupied."
            if (!(string.IsNullOrEmpty(slotIdentification) || string.IsNullOrEmpty(deviceIdentification)))
                return "The slot '" + slotIdentification + "' of the device '" + deviceIdentification + "' is already occupied.";

            return base.ToString();
        }

        #endregion

        #region Serialization

        public MeasuringPointSlotAlreadyOccupiedException(SerializationInfo serializationInfo, StreamingContext context)
            : base(serializationInfo, context)
        {
            if (serializationInfo == null)
                throw new ArgumentNullException("serializationInfo");

            // Keys must match those written in GetObjectData. A missing key makes deserialization
            // fail, and a stored null comes back as null.
            slotIdentification = serializationInfo.GetString("slotIdentification");
            deviceIdentification = serializationInfo.GetString("deviceIdentification");
        }

        //
        // Summary:
        //     Sets the System.Runtime.Serialization.SerializationInfo object with the
        //     additional exception information.
        //
        // Parameters:
        //   info:
        //     The object that holds the serialized object data.
        //
        //   context:
        //     The contextual information about the source or destination.
        //
        // Exceptions:
        //   System.ArgumentNullException:
        //     The info parameter is null.
        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo serializationInfo, StreamingContext context)
        {
            base.GetObjectData(serializationInfo, context);

            if (serializationInfo == null)
                throw new ArgumentNullException("serializationInfo");

            serializationInfo.AddValue("slotIdentification", slotIdentification);
            serializationInfo.AddValue("deviceIdentification", deviceIdentification);

        }

        #endregion
    }
} // namespace Siemens.Automation.PMC.Base.Datatypes.Exceptions
