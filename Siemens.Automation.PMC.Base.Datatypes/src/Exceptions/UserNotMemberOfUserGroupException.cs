using System;
using System.Runtime.Serialization;

namespace Siemens.Automation.PMC.Base.Datatypes.Exceptions
{
    // Summary:
    //     Class representing UserNotMemberOfUserGroupExceptions.
    [Serializable]
    public class UserNotMemberOfUserGroupException : PMCException
    {
        #region Member Variables

        /// <summary>
        /// Empty by default, so the parameterless and message constructors make ToString fall back
        /// to the base text.
        /// </summary>
        private string userGroupIdentification = "";
        private string userIdentification = "";

        #endregion

        #region Public Constructors

        //
        // Summary:
        //     Initializes a new instance of the UserNotMemberOfUserGroupException class.
        public UserNotMemberOfUserGroupException()
        {
        }

        /// <summary>
        /// Parameters are group first, then user, but the ToString sentence names the user first.
        /// No message is passed to the base.
        /// </summary>
        public UserNotMemberOfUserGroupException(string userGroupIdentification, string userIdentification)
        {
            this.userGroupIdentification = userGroupIdentification;
            this.userIdentification = userIdentification;
        }

        //
        // Summary:
        //     Initializes a new instance of the UserNotMemberOfUserGroupException class
        //     with a specified error message.
        //
        // Parameters:
        //   message:
        //     The message that describes the error.
        public UserNotMemberOfUserGroupException(string message, Exception inner)
            : base(message, inner)
        {
        }

        public override string ToString()
        {
            // The specific sentence is used only when both identifiers are non-empty. If either is
            // null or empty, the base text is returned. Message is not changed by this override.
            if (!(string.IsNullOrEmpty(userIdentification) || string.IsNullOrEmpty(userGroupIdentification)))
                return "The user '" + userIdentification + "' is not member of '" + userGroupIdentification + "'.";

            return base.ToString();
        }

        #endregion

        #region Serialization

        public UserNotMemberOfUserGroupException(SerializationInfo serializationInfo, StreamingContext context)
            : base(serializationInfo, context)
        {
            if (serializationInfo == null)
                throw new ArgumentNullException("serializationInfo");

            // Keys must match those written in GetObjectData. A missing key makes deserialization
            // fail, and a stored null comes back as null.
            userGroupIdentification = serializationInfo.GetString("userGroupIdentification");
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

            serializationInfo.AddValue("userGroupIdentification", userGroupIdentification);
            serializationInfo.AddValue("userIdentification", userIdentification);
        }

        #endregion
    }
} // namespace Siemens.Automation.PMC.Base.Datatypes.Exceptions
