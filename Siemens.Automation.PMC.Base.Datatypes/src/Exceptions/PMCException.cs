using System;
using System.Runtime.Serialization;

namespace Siemens.Automation.PMC.Base.Datatypes.Exceptions
{
	/// <summary>
	/// Main PMC converter exception class.
	/// Used as superordinate exception class.
	/// </summary>
	[Serializable()]
	public class PMCException : Exception
	{
		/// <summary>
		/// Every constructor starts this as a new default UserInfo, including the remoting one. The
		/// setter also accepts null.
		/// </summary>
		private UserInfo userInfo = new UserInfo();

		/// <summary>
		/// Standard constructor.
		/// </summary>
		public PMCException()
			: base()
		{
		}

		/// <summary>
		/// Constructor with message parameter.
		/// </summary>
		/// <param name="message">text of the exception</param>
		public PMCException(string message)
			: base(message)
		{
		}

		/// <summary>
		/// Constructor with message and inner exception parameters.
		/// </summary>
		/// <param name="message">text of the exception</param>
		/// <param name="inner">inner exception</param>
		public PMCException(string message, Exception inner)
			: base(message, inner)
		{
		}

		/// <summary>
		/// Constructor used for remoting.
		/// </summary>
		/// <param name="serializationInfo">serialization info object</param>
		/// <param name="context">streaming context</param>
		public PMCException(SerializationInfo serializationInfo, StreamingContext context)
			: base(serializationInfo, context)
		{
		}

		/// <summary>
		/// Sets an object with all parameters needed to serialize this exception object
		/// </summary>
		/// <param name="serializationInfo">serialization info object</param>
		/// <param name="context">streaming context</param>
		public override void GetObjectData(SerializationInfo serializationInfo, StreamingContext context)
		{
			// UserInfo is not written here. After serialization the exception comes back with a
			// fresh default UserInfo rather than the one that was set.
			base.GetObjectData (serializationInfo, context);
		}

		/// <summary>
		/// Gets or sets information about the user having caused the
		/// occurrence of the exception.
		/// </summary>
		public UserInfo UserInfo
		{
			get
			{
				return userInfo;
			}
			set
			{
				userInfo = value;
			}
		}
	}
}
