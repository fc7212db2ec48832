using System;
using System.Runtime.Serialization;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Base.Datatypes.Exceptions
{
	/// <summary>
	/// An exception that is thrown when a set of a String failes as the String contains
	/// invalid characters.
	/// </summary>
	[Serializable]
	public class InvalidCharacterException : PropertyCannotBeChangedException
	{
		#region Konstruktoren
		/// <summary>
		/// invalidChar is not written by GetObjectData. A deserialized instance therefore has it
		/// null, and ToString shows only the resource text.
		/// </summary>
		private string invalidChar;

		/// <summary>
		/// Creates an instance of the InvalidCharacterException.
		/// </summary>
		public InvalidCharacterException(string invalidChar, string propertyName, string entityIdentifier)
			: base(propertyName, entityIdentifier)
		{
			this.invalidChar = invalidChar;
		}

		/// <summary>
		/// Creates an instance of the InvalidCharacterException.
		/// See <see cref="Exception(SerializationInfo*StreamingContext)"/> for default behavior
		/// </summary>
		public InvalidCharacterException(SerializationInfo serializationInfo, StreamingContext context) :
			base(serializationInfo, context)
		{
		}
		#endregion

		#region public Methoden

		/// <summary>
		/// <see cref="Exception.GetObjectData"/>
		/// </summary>
		public override void GetObjectData(SerializationInfo serializationInfo, StreamingContext context)
		{
			base.GetObjectData(serializationInfo, context);
		}
		/// <summary>
		/// Creates a string representing this exception
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			// The text follows the thread's UI culture when ToString is called, not when the
			// exception was thrown.
			sb.Append(Resources.ResourceManager.GetString("ExceptionInvalidCharacterException", System.Threading.Thread.CurrentThread.CurrentUICulture));

			// The detail lines are added only when the character, entity and property are all
			// non-empty.
			if (!(string.IsNullOrEmpty(propertyName) ||
				string.IsNullOrEmpty(entityIdentifier) ||
				string.IsNullOrEmpty(invalidChar)))
			{
				sb.Append(System.Environment.NewLine);
				sb.Append(invalidChar);
				sb.Append(System.Environment.NewLine);
				sb.Append(entityIdentifier);
				sb.Append(":");
				sb.Append(propertyName);
			}
			return sb.ToString();
		}

		public override string Message
		{
			get
			{
				// Message delegates to ToString, so ToString must never read Message or the two
				// would recurse endlessly.
				return ToString();
			}
		}
		#endregion
	}
}
