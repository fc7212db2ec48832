using System;
using System.Runtime.Serialization;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Base.Datatypes.Exceptions
{
    /// <summary>
    /// This exception indicates, that the Property of an object cannot be changed as the
    /// Supplier is already in a state where using this property. Depending of your configuration
    /// of the DTS it is possible that object already were downloaded to the control. This normally
    /// happens when the control is set into run while the data supplier is running.
    /// 
    /// Set DTS into stop-state or let the Supervisor take over to allow the changes to take place.
    /// </summary>
    [Serializable()]
    public class ObjectDownloadedAndPropertyCannotBeChangedException : PropertyCannotBeChangedException
	{

		#region Konstruktoren

		/// <summary>
		/// Creates an instance of the ObjectDownloadedAndPropertyCannotBeChangedException.
		/// </summary>
		public ObjectDownloadedAndPropertyCannotBeChangedException(string propertyName, string entityIdentifier) :
			base(propertyName, entityIdentifier)
		{
		}

		/// <summary>
		/// Creates an instance of the ObjectDownloadedAndPropertyCannotBeChangedException from serialized data.
		/// </summary>
		protected ObjectDownloadedAndPropertyCannotBeChangedException(SerializationInfo info, StreamingContext context) :
			base(info, context)
		{
		}
		#endregion

		#region public Methoden

		/// <summary>
		/// Creates a string representing this exception
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			// The text follows the thread's UI culture when ToString is called. The entity and
			// property line is added only when both are non-empty.
			sb.Append(Resources.ResourceManager.GetString("ExceptionObjectDownloadedAndPropertyCannotBeChangedException", System.Threading.Thread.CurrentThread.CurrentUICulture));

			if (!(string.IsNullOrEmpty(propertyName) || string.IsNullOrEmpty(entityIdentifier)))
			{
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
