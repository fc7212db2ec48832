/*
 * Marks a formula as not valid, carrying only the message and inner exception that PMCException
 * keeps, with no fields of its own.
 */
using System;
using System.Runtime.Serialization;

namespace Siemens.Automation.PMC.Base.Datatypes.Exceptions
{
	[Serializable]
	public class FormulaNotValidException : PMCException
	{
		public FormulaNotValidException()
		{
		}

		public FormulaNotValidException(string message)
			: base(message)
		{
		}

		public FormulaNotValidException(string message, Exception inner)
			: base(message, inner)
		{
		}

		public FormulaNotValidException(SerializationInfo serializationInfo, StreamingContext context) :
			base(serializationInfo, context) {
		}

		/// <summary>
		/// Adds nothing to the serialized data, since this class has no fields beyond those the
		/// base writes.
		/// </summary>
		public override void GetObjectData(SerializationInfo serializationInfo, StreamingContext context)
		{
			base.GetObjectData(serializationInfo, context);
		}
	}
}
