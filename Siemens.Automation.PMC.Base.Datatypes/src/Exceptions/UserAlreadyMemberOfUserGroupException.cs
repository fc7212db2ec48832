using System;
using System.Text;
using System.Runtime.Serialization;

namespace Siemens.Automation.PMC.Base.Datatypes.Exceptions
{
    /// <summary>
    /// The exception that is thrown when a user already is a member of the user group.
    /// </summary>
    [Serializable()]
    public class UserAlreadyMemberOfUserGroupException : PMCException
	{
		#region Konstruktoren
		
		/// <summary>
		/// Empty defaults make ToString fall back to the base text unless both identifiers are set.
		/// </summary>
		private string userGroupIdentification = "";
		private string userIdentification = "";
		/// <summary>
		/// Creates an instance of the UserAlreadyMemberOfUserGroupException.
		/// See <see cref="Exception"/> for default behavior
		/// </summary>
		public UserAlreadyMemberOfUserGroupException()
			: base()
		{
		}

		/// <summary>
		/// Creates an instance of the UserAlreadyMemberOfUserGroupException for the given user group and user.
		/// </summary>
		public UserAlreadyMemberOfUserGroupException(string userGroupIdentification, string userIdentification)
		{
			// No message is passed to the base, so Message keeps its default text. Only ToString
			// reports the identifiers.
			this.userGroupIdentification = userGroupIdentification;
			this.userIdentification = userIdentification;
		}

		/// <summary>
		/// Creates an instance of the UserAlreadyMemberOfUserGroupException.
		/// See <see cref="Exception(string*Exception)"/> for default behavior
		/// </summary>
		public UserAlreadyMemberOfUserGroupException(string message, Exception inner)
			: base(message, inner)
		{
		}

		
		/// <summary>
		/// Creates a string representing this exception
		/// </summary>
		/// <returns></returns>
		public override string ToString() 
		{
			// The custom text is used only when both identifiers are non-empty. If either is
			// missing, the base output with message and stack trace is returned.
			if (!(string.IsNullOrEmpty(userIdentification) || string.IsNullOrEmpty(userGroupIdentification)))
			{
				return "The user '" + userIdentification + "' is already member of '" + userGroupIdentification + "'.";
			}
			else
				return base.ToString();
		}

		/// <summary>
		/// Creates an instance of the UserAlreadyMemberOfUserGroupException.
		/// See <see cref="Exception(SerializationInfo*StreamingContext)"/> for default behavior
		/// </summary>
		public UserAlreadyMemberOfUserGroupException(SerializationInfo serializationInfo, StreamingContext context)
			: base(serializationInfo, context)
		{
			if (serializationInfo == null)
			throw new ArgumentNullException ("serializationInfo");
			// These key names must match those written in GetObjectData, or GetString throws on
			// deserialization.
			this.userGroupIdentification = serializationInfo.GetString( "userGroupIdentification" );
			this.userIdentification = serializationInfo.GetString( "userIdentification" );
		}
		#endregion

		#region public Methoden

		/// <summary>
		/// <see cref="Exception.GetObjectData"/>
		/// </summary>
		public override void GetObjectData( SerializationInfo serializationInfo, StreamingContext context )
		{
			base.GetObjectData (serializationInfo, context);

			if (serializationInfo == null)
				throw new ArgumentNullException ("serializationInfo");
			// Both identifiers are written so that the serialization constructor can restore them.
			serializationInfo.AddValue( "userGroupIdentification", userGroupIdentification );
			serializationInfo.AddValue( "userIdentification", userIdentification );
		}
		#endregion
    }
    
    
}
