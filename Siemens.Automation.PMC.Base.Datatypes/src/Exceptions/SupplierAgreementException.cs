using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Siemens.Automation.PMC.Base.Datatypes.Exceptions
{
	/// <summary>
	/// Exception for wrongly filled or missing properties of the supplier agreement.
	/// These occur during runtime and therefore files won't have to be checked for
	/// these supplier agreements at Beta-Brennstellen.
	/// This exception is thrown by the Online Engeneering and the Operational and Alarm views.
	/// </summary>
	[Serializable]
	public class SupplierAgreementException : PMCException
	{
		/// <summary>
		/// Adds no state of its own, so serialization only passes through to PMCException.
		/// </summary>
		public SupplierAgreementException()
		{}

		/// <summary>
		/// The message is passed unchanged to the base. The parameterless constructor passes none.
		/// </summary>
		public SupplierAgreementException (string message)
			: base(message)
		{}

		public SupplierAgreementException(SerializationInfo serializationInfo, StreamingContext context)
			: base(serializationInfo, context)
		{
			if(serializationInfo == null)
				throw new ArgumentNullException("serializationInfo");
		}
		
		[SecurityPermission(SecurityAction.Demand, SerializationFormatter=true)]
		public override void GetObjectData(SerializationInfo serializationInfo, StreamingContext context) 
		{
			base.GetObjectData(serializationInfo, context);

			if(serializationInfo == null)
				throw new ArgumentNullException("serializationInfo");
		}
	}
}
