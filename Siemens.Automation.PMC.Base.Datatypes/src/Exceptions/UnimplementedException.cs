using System;
using System.Runtime.Serialization;

namespace Siemens.Automation.PMC.Base.Datatypes.Exceptions
{
	/// <summary>
	/// Exception that is raised when a method or property which has not yet been
	/// implemented is called in a class.
	/// </summary>
	[Serializable()]
	public class UnimplementedException : Exception
	{
		/// <summary>
		/// Standard constructor.
		/// </summary>
		public UnimplementedException()
		{
		}

		/// <summary>
		/// Constructor with message parameter.
		/// </summary>
		/// <param name="message">text of the exception</param>
		public UnimplementedException(string message)
			: base(message)
		{
		}

		/// <summary>
		/// Constructor with message and inner exception parameters.
		/// </summary>
		/// <param name="message">text of the exception</param>
		/// <param name="inner">inner exception</param>
		public UnimplementedException(string message, Exception inner)
			: base(message, inner)
		{
		}

		/// <summary>
		/// Constructor used for remoting.
		/// </summary>
		/// <param name="serializationInfo">serialization info object</param>
		/// <param name="context">streaming context</param>
		public UnimplementedException(SerializationInfo serializationInfo, StreamingContext context)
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
            // This class adds no fields, so only the base Exception data is serialized. Any field
            // added here must also be written in this method and read back in the remoting
            // constructor.
            base.GetObjectData(serializationInfo, context);
		}
	}
}
