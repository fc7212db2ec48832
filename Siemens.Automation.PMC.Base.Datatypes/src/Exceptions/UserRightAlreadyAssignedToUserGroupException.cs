using System;
using System.Text;
using System.Runtime.Serialization;

namespace Siemens.Automation.PMC.Base.Datatypes.Exceptions
{
    /// <summary>
    /// Exception naming a user right and the user group it is already assigned to. Both
    /// identifications start as empty strings.
    /// </summary>
    [Serializable()]
    public class UserRightAlreadyAssignedToUserGroupException : PMCException
    {
        private string userGroupIdentification = String.Empty;

        private string userRightIdentification = String.Empty;


        /// <summary>
        /// Standard constructor.
        /// </summary>
        public UserRightAlreadyAssignedToUserGroupException()
            : base()
        {
        }

        /// <summary>
        /// Constructor with user group and user right identification parameters.
        /// </summary>
        /// <param name="userGroupIdentification">identification of the user group</param>
        /// <param name="userRightIdentification">identification of the user right</param>
        public UserRightAlreadyAssignedToUserGroupException(string userGroupIdentification, string userRightIdentification)
        {
            // No message is passed to the base, so Message stays the default text. Only ToString
            // produces the sentence below.
            this.userGroupIdentification = userGroupIdentification;
            this.userRightIdentification = userRightIdentification;
        }

        /// <summary>
        /// Constructor with message and inner exception parameters.
        /// </summary>
        /// <param name="message">text of the exception</param>
        /// <param name="inner">inner exception</param>
        public UserRightAlreadyAssignedToUserGroupException(string message, Exception inner)
            : base(message, inner)
        {
        }

        public override string ToString()
        {
            // The sentence is built only when both identifications are non-empty. Otherwise the
            // base text with type, message and stack trace is returned. Example: right "Edit" and
            // group "Admins" give "The userright 'Edit' is already assigned to usergroup
            // 'Admins'."
            if (!String.IsNullOrEmpty(this.userRightIdentification) && !String.IsNullOrEmpty(this.userGroupIdentification))
                return "The userright '" + this.userRightIdentification + "' is already assigned to usergroup '" + this.userGroupIdentification + "'.";
            else
                return base.ToString();
        }

        /// <summary>
        /// Constructor used for remoting.
        /// </summary>
        /// <param name="serializationInfo">serialization info object</param>
        /// <param name="context">streaming context</param>
        public UserRightAlreadyAssignedToUserGroupException(SerializationInfo serializationInfo, StreamingContext context)
            : base(serializationInfo, context) 
        {
            if (serializationInfo == null)
                throw new ArgumentNullException("serializationInfo");

            // The keys must match those written in GetObjectData.
            this.userGroupIdentification = serializationInfo.GetString("userGroupIdentification");
            this.userRightIdentification = serializationInfo.GetString("userRightIdentification");
        }

        /// <summary>
        /// Sets an object with all parameters needed to serialize this exception object
        /// </summary>
        /// <param name="serializationInfo">serialization info object</param>
        /// <param name="context">streaming context</param>
        public override void GetObjectData(SerializationInfo serializationInfo, StreamingContext context)
        {
            base.GetObjectData(serializationInfo, context);

            if (serializationInfo == null)
                throw new ArgumentNullException("serializationInfo");

            serializationInfo.AddValue("userGroupIdentification", this.userGroupIdentification);
            serializationInfo.AddValue("userRightIdentification", this.userRightIdentification);
        }
    }
}
