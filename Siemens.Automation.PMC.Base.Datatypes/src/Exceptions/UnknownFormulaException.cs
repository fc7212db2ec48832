/*
 * Signals a formula that is not known, passing an optional message and inner cause to the
 * PMCException base without adding data.
 */
using System;
using System.Runtime.Serialization;

namespace Siemens.Automation.PMC.Base.Datatypes.Exceptions
{
	[Serializable]
	public class UnknownFormulaException : PMCException
	{
		public UnknownFormulaException()
		{

		}

		public UnknownFormulaException(string message)
			: base(message)
		{
		}

		public UnknownFormulaException(string message, Exception inner)
			: base(message, inner)
		{
		}

		/// <summary>
		/// Lets serialization rebuild the exception from stored data; it restores only what the
		/// base wrote.
		/// </summary>
		public UnknownFormulaException(SerializationInfo serializationInfo, StreamingContext context) :
			base(serializationInfo, context) {
		}

		public override void GetObjectData(SerializationInfo serializationInfo, StreamingContext context)
		{
			base.GetObjectData(serializationInfo, context);
		}
	}
}
