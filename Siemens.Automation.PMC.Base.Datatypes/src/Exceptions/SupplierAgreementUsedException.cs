using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Text;

using Siemens.Automation.PMC.Properties;
using System.Threading;

namespace Siemens.Automation.PMC.Base.Datatypes.Exceptions
{
	/// <summary>
	/// Diese Ausnahme wird geworfen, wenn Vereinbarungen entfernt werden, aber noch verwendet werden.
	/// Beispielsweise durch Löschen von Vereinbarungen aus dem Komponenten-Mapping oder
	/// Verschieben von Elementen aus der Hierarchie, an der sie ursprünglich hingen.
	/// </summary>
	[Serializable]
	public class SupplierAgreementUsedException : SupplierAgreementException
	{
		#region Members

		protected string propertyName = null;
		protected string linkedElement = null;

		#endregion

        #region Constructors

        /// <summary>
        /// No message reaches the base. Message is overridden below and built from the localized
        /// resource text.
        /// </summary>
        public SupplierAgreementUsedException(string propertyName, string linkedElement)
		{
			this.propertyName = propertyName;
			this.linkedElement = linkedElement;
		}

		public SupplierAgreementUsedException (string message)
			: base(message)
		{}

		#region Serialisation

		public SupplierAgreementUsedException(SerializationInfo serializationInfo, StreamingContext context)
			: base(serializationInfo,context)
		{
			if(serializationInfo == null)
				throw new ArgumentNullException("serializationInfo");

			propertyName = serializationInfo.GetString("propertyName");
			linkedElement = serializationInfo.GetString("linkedElement");
		}
		
		[SecurityPermission(SecurityAction.Demand, SerializationFormatter=true)]
		public override void GetObjectData(SerializationInfo serializationInfo, StreamingContext context)
		{
			base.GetObjectData(serializationInfo, context);

			if(serializationInfo == null)
				throw new ArgumentNullException("serializationInfo");

			serializationInfo.AddValue("propertyName", propertyName);
			serializationInfo.AddValue("linkedElement", linkedElement);
		}

		#endregion

        // This way of message constructio is used because of a possible expansion this exception and should be easier ;)
		public override string ToString()
		{
			StringBuilder output = new StringBuilder();

			// Text comes from the resource "ExceptionSupplierAgreementUsedException" in the
			// current UI culture, so the output follows the user's language setting.
			output.Append(Resources.ResourceManager.GetString("ExceptionSupplierAgreementUsedException",Thread.CurrentThread.CurrentUICulture));
			
			// The linked element is appended directly after the resource text, and only when both
			// names are non-empty. The property name itself never appears in the output.
			if(!(string.IsNullOrEmpty(propertyName)|| string.IsNullOrEmpty(linkedElement)))
			{
				output.Append(linkedElement);
			}

			return output.ToString();
		}

		/// <summary>
		/// Returns ToString, so a message given to the string constructor is not what Message
		/// reports.
		/// </summary>
		public override string Message
		{
			get{ return ToString(); }
		}

        #endregion
	}
}
