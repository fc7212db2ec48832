using System;
using System.Runtime.Serialization;

namespace Siemens.Automation.PMC.Driver.SEA.Common
{
	/// <summary>
	/// Represents an exception that occurred during a comparison operation of a register.
	/// </summary>
	[Serializable]
	public class InvalidRegisterComparisonException : ApplicationException
	{
		/// <summary>
		/// The field initializer records the machine that constructed the exception. The
		/// deserializing constructor replaces it with the sender's value.
		/// </summary>
		private string m_strMachineName	= Environment.MachineName;

		public InvalidRegisterComparisonException()
		{
		}

		public InvalidRegisterComparisonException(string message) : base(message)
		{
		}

		public InvalidRegisterComparisonException(string message, Exception inner) : base(message, inner)
		{
		}

		protected InvalidRegisterComparisonException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			// Deserialize the state of the object.
			m_strMachineName	= info.GetString("m_strMachineName");
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Serialize the state of the object.
			info.AddValue("m_strMachineName", m_strMachineName, typeof(string));
			base.GetObjectData(info, context);
		}

		public string MachineName
		{
			get {return m_strMachineName;}
			set {m_strMachineName = value;}
		}
	}

	/// <summary>
	/// Represents an exception that occurred during register creation.
	/// </summary>
	[Serializable]
	public class RegisterCreationException : ApplicationException
	{
		/// <summary>
		/// Captured when constructed, so a deserialized copy carries the originating machine's name
		/// rather than the receiver's.
		/// </summary>
		private string m_strMachineName	= Environment.MachineName;

		public RegisterCreationException()
		{
		}

		public RegisterCreationException(string message) : base(message)
		{
		}

		public RegisterCreationException(string message, Exception inner) : base(message, inner)
		{
		}

		protected RegisterCreationException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			// Deserialize the state of the object.
			m_strMachineName	= info.GetString("m_strMachineName");
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Serialize the state of the object.
			info.AddValue("m_strMachineName", m_strMachineName, typeof(string));
			base.GetObjectData(info, context);
		}

		public string MachineName
		{
			get {return m_strMachineName;}
			set {m_strMachineName = value;}
		}
	}
}
