using System;
using System.Runtime.Serialization;

namespace Siemens.Automation.PMC.Base.Datatypes.Exceptions
{
    // Summary:
    //     Class representing UserRightNotAssignedToUserGroupExceptions.
    [Serializable]
    public class UserRightNotAssignedToUserGroupException : PMCException
    {
        #region Member Variables

        /// <summary>
        /// Empty by default, so the parameterless and message constructors make ToString fall back
        /// to the base text.
        /// </summary>
        private string userGroupIdentification = string.Empty;
        private string userRightIdentification = string.Empty;

        #endregion

        #region Public Constructors

        //
        // Summary:
        //     Initializes a new instance of the UserRightNotAssignedToUserGroupException class.
        public UserRightNotAssignedToUserGroupException()
        {
        }

        /// <summary>
        /// Parameters are group first, then right, but the ToString sentence names the right first.
        /// No message is passed to the base.
        /// </summary>
        public UserRightNotAssignedToUserGroupException(string userGroupIdentification, string userRightIdentification)
        {
            this.userGroupIdentification = userGroupIdentification;
            this.userRightIdentification = userRightIdentification;
        }

        //
        // Summary:
        //     Initializes a new instance of the UserRightNotAssignedToUserGroupException class
        //     with a specified error message.
        //
        // Parameters:
        //   message:
        //     The message that describes the error.
        public UserRightNotAssignedToUserGroupException(string message, Exception inner)
            : base(message, inner)
        {
        }

        public override string ToString()
        {
            // The specific sentence is used only when both identifiers are non-empty. If either is
            // null or empty, the base text is returned. Message itself is not changed by this
            // override.
            if (!(string.IsNullOrEmpty(userRightIdentification) || string.IsNullOrEmpty(userGroupIdentification)))
                return "The userright '" + userRightIdentification + "' hasn't been assigned to usergroup '" + userGroupIdentification + "'.";

            return base.ToString();
        }

        #endregion

        #region Serialization

        public UserRightNotAssignedToUserGroupException(SerializationInfo serializationInfo, StreamingContext context)
            : base(serializationInfo, context)
        {
            if (serializationInfo == null)
                throw new ArgumentNullException("serializationInfo");

            // Keys must match those written in GetObjectData exactly. A missing key makes
            // deserialization fail, and a stored null comes back as null.
            userGroupIdentification = serializationInfo.GetString("userGroupIdentification");
            userRightIdentification = serializationInfo.GetString("userRightIdentification");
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

            // Renaming a key breaks reading of data written under the old name.
            serializationInfo.AddValue("userGroupIdentification", userGroupIdentification);
            serializationInfo.AddValue("userRightIdentification", userRightIdentification);

        }

        #endregion
    }
} // namespace Siemens.Automation.PMC.Base.Datatypes.Exceptions
