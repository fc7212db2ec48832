using System;

namespace Siemens.Automation.PMC.Base.Datatypes.Exceptions
{
    /// <summary>
    /// Thrown when a user cannot be removed, e.g. because it is the last administrator.
    /// </summary>
    [Serializable]
    public class UserCouldNotBeRemovedException : PMCException
    {
        public UserCouldNotBeRemovedException(string userName, string reason)
            : base("User " + userName + " could not be removed: " + reason)
        {
        }

        public UserCouldNotBeRemovedException(System.Runtime.Serialization.SerializationInfo serializationInfo, System.Runtime.Serialization.StreamingContext context)
            : base(serializationInfo, context)
        {
        }
    }
}
