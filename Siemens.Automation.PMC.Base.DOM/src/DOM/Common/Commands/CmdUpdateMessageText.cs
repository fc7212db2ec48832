using System.Globalization;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.MeasuringPoints;


namespace Siemens.Automation.PMC.Base.DOM.Common.Commands
{
	/// <summary>
	/// Summary description for CmdUpdateMessageText.
	/// </summary>
	public class CmdUpdateMessageText : CommandBase
	{
		#region Members

		/// <summary>
		/// This holds the update command for the localized text
		/// </summary>
		CmdUpdateLocalizedText cmdUpdateLocalizedText;

		#endregion
		#region Constructor
		/// <summary>
		/// This is the constructor for this class
		/// </summary>
		public CmdUpdateMessageText(Message message, string propertyName, string newText, string oldText, CultureInfo cultureInfo, object navigationObject)
			: base(navigationObject)
		{
			// retrieve the message object which we wish to update
			// grab the resource from the message whose name has been given
			LocalizedText locText = (LocalizedText)PropertyAccessor.GetValue(message, propertyName);
			// The named property must hold a LocalizedText, or the cast throws when the command is
			// built. The text object is resolved once here, so later renames of the property are
			// not seen.
			this.cmdUpdateLocalizedText = new CmdUpdateLocalizedText(locText, cultureInfo, newText, oldText, navigationObject);
		}
		#endregion
		#region Execute Methods
		/// <summary>
		/// This method is called when executing the command
		/// </summary>
		protected override void Execute()
		{
			// Just update the localized text using the generic method
			this.cmdUpdateLocalizedText.ExecuteCommand();
		}
		/// <summary>
		/// This method is called when undoing the command
		/// </summary>
		protected override void UnExecute()
		{
			// Just restore the localized text using the generic method
			this.cmdUpdateLocalizedText.UnExecuteCommand();
		}
		/// <summary>
		/// This method should return the ResourceText for the specific type
		/// indicating the command being performed
		/// </summary>
		public override ResourceText TypeName
		{
			get
			{
				return typeName;
			}
		}
		#endregion Execute Methods

		#region New: ToString
		/// <summary>
		/// This is to help debugging
		/// </summary>
		/// <returns>A string describing the text update</returns>
		public override string ToString()
		{
			// Debug text only. It reads the current text for the culture, so after undo it shows
			// the old text, and the arrow runs from new text to old text.
			return "Update MessageText '" + cmdUpdateLocalizedText.LocalizedText.GetText(cmdUpdateLocalizedText.CultureInfo) +
				"' in '" + cmdUpdateLocalizedText.CultureInfo.ToString() + "' ['" + cmdUpdateLocalizedText.NewText + "'-->'" + cmdUpdateLocalizedText.OldText + "']";
		}
		#endregion	
		#region Resources
		/// <summary>
		/// Shared resource key for all instances of this command; it names the command type and
		/// holds no per-command state.
		/// </summary>
		private static ResourceText typeName = new ResourceText("CmdUpdateMessageText");
		#endregion
	}
}
