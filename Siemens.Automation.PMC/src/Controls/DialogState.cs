/*
 * Holds a dialog's result and round-trips it through a string: ToSaveString writes the enum name
 * and FromSaveString parses it back via EnumExtensions.Parse.
 */
using System.Windows.Forms;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Controls
{
	public class DialogState
	{
		public DialogResult DialogResult { get; set; }

		public DialogState()
		{
		}

		public DialogState( DialogResult dialogResult )
			: this()
		{
			DialogResult = dialogResult;
		}

		public static DialogState FromSaveString( string s )
		{
			return new DialogState( EnumExtensions.Parse<DialogResult>( s ) );
		}

		public virtual string ToSaveString()
		{
			return DialogResult.ToString();
		}
	}
}
