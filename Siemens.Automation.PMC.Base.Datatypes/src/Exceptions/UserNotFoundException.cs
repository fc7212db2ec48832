using System;
using System.Runtime.Serialization;

namespace Siemens.Automation.PMC.Base.Datatypes.Exceptions
{
    // Summary:
    //     Class representing UserNotFoundExceptions.
    [Serializable]
    public class UserNotFoundException : PMCException
    {
        #region Member Variables

        /// <summary>
        /// Empty by default, so the parameterless and message constructors make ToString fall back
        /// to the base text.
        /// </summary>
        private string userIdentification = "";

        #endregion

        #region Public Constructors

        //
        // Summary:
        //     Initializes a new instance of the UserNotFoundException class.
        public UserNotFoundException()
        {
        }

        /// <summary>
        /// Leaves Message to the base. Only ToString reports the user.
        /// </summary>
        public UserNotFoundException(string userIdentification)
        {
            this.userIdentification = userIdentification;
        }

        //
        // Summary:
        //     Initializes a new instance of the UserNotFoundException class
        //     with a specified error message.
        //
        // Parameters:
        //   message:
        //     The message that describes the error.
        public UserNotFoundException(string message, Exception inner)
            : base(message, inner)
        {
        }

        public override string ToString()
        {
            // The specific sentence is used only for a non-empty identification. Message is not
            // changed by this override.
            if (!string.IsNullOrEmpty(userIdentification))
                return "The user '" + userIdentification + "' is not found.";

            return base.ToString();
        }

        #endregion

        #region Serialization

        public UserNotFoundException(SerializationInfo serializationInfo, StreamingContext context)
            : base(serializationInfo, context)
        {
            if (serializationInfo == null)
                throw new ArgumentNullException("serializationInfo");

            // The key must match the one written in GetObjectData. A missing key makes
            // deserialization fail.
            userIdentification = serializationInfo.GetString("userIdentification");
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

            serializationInfo.AddValue("userIdentification", userIdentification);
        }

        #endregion
    }
} // namespace Siemens.Automation.PMC.Base.Datatypes.Exceptions
