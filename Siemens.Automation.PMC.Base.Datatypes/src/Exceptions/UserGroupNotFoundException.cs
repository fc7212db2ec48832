using System;
using System.Runtime.Serialization;

namespace Siemens.Automation.PMC.Base.Datatypes.Exceptions
{

    /// <summary>
    /// The exception that is thrown when a desired user group cannot be found.
    /// </summary>
    [Serializable()]
    public class UserGroupNotFoundException : PMCException
	{
		#region Konstruktoren

		/// <summary>
		/// With an empty identifier, ToString falls back to the base output.
		/// </summary>
		private string userGroupIdentification = "";

		/// <summary>
		/// Creates an instance of the UserGroupNotFoundException.
		/// See <see cref="Exception"/> for default behavior
		/// </summary>
		public UserGroupNotFoundException()
			: base()
		{
		}

		/// <summary>
		/// Creates an instance of the UserGroupNotFoundException for the given user group.
		/// </summary>
		public UserGroupNotFoundException(string userGroupIdentification)
		{
			// No message is passed to the base, so Message keeps its default text. Only ToString
			// names the group.
			this.userGroupIdentification = userGroupIdentification;
		}

		/// <summary>
		/// Creates an instance of the UserGroupNotFoundException.
		/// See <see cref="Exception(string*Exception)"/> for default behavior
		/// </summary>
		public UserGroupNotFoundException(string message, Exception inner)
			: base(message, inner)
		{
		}


		/// <summary>
		/// Creates a string representing this exception
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// The custom text is used only when the group identifier is non-empty. Otherwise the
			// base message and stack trace are returned.
			if (!string.IsNullOrEmpty(userGroupIdentification))
				return "The usergroup '" + userGroupIdentification + "' is not found.";
			else
				return base.ToString();
		}

		/// <summary>
		/// Creates an instance of the UserGroupNotFoundException.
		/// See <see cref="Exception(SerializationInfo*StreamingContext)"/> for default behavior
		/// </summary>
		public UserGroupNotFoundException(SerializationInfo serializationInfo, StreamingContext context)
			: base(serializationInfo, context)
		{
			if (serializationInfo == null)
				throw new ArgumentNullException("serializationInfo");

			// The key must match the one written in GetObjectData, or GetString throws on
			// deserialization.
			this.userGroupIdentification = serializationInfo.GetString("userGroupIdentification");
		}

		#endregion

		#region public Methoden

		/// <summary>
		/// <see cref="Exception.GetObjectData"/>
		/// </summary>
		public override void GetObjectData(SerializationInfo serializationInfo, StreamingContext context)
		{
			base.GetObjectData(serializationInfo, context);

			if (serializationInfo == null)
				throw new ArgumentNullException("serializationInfo");

			// The group identifier is written so that the serialization constructor can restore
			// it.
			serializationInfo.AddValue("userGroupIdentification", userGroupIdentification);
		}
		#endregion
	}


}
