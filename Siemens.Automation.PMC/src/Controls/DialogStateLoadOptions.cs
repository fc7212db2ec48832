/*
 * Adds five load-option flags to the dialog state and saves them as a comma-separated list of
 * booleans in a fixed order. Reading them back restores the result as OK, because the
 * five-argument constructor always passes OK.
 */
using System.Linq;
using System.Globalization;
using System.Windows.Forms;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Controls
{
	public class DialogStateLoadOptions : DialogState
	{
		public bool IsDontShowAgain { get; private set; }
		public bool IsCommunication { get; private set; }
		public bool IsIm0 { get; private set; }
		public bool IsIm14 { get; private set; }
		public bool IsTD500TestData { get; private set; }

		public DialogStateLoadOptions()
		{
			IsDontShowAgain = false;
			IsCommunication = true;
			IsIm0 = true;
			IsIm14 = true;
			IsTD500TestData = false;
		}

		public DialogStateLoadOptions(bool isDontShowAgain, bool isCommunication, bool isIm0, bool isIm14, bool isTD500TestData)
			: base(DialogResult.OK)
		{
			IsDontShowAgain = isDontShowAgain;
			IsCommunication = isCommunication;
			IsIm0 = isIm0;
			IsIm14 = isIm14;
			IsTD500TestData = isTD500TestData;
		}

		public static new DialogStateLoadOptions FromSaveString( string s )
		{
			// Expects exactly the order ToSaveString writes, so "False,True,True,True,False" sets
			// IsCommunication, IsIm0 and IsIm14 to true.
			var o = s.Split(',').Select(bool.Parse).ToArray();
			return new DialogStateLoadOptions( o[0], o[1], o[2], o[3], o[4] );
		}

		public override string ToSaveString()
		{
			return new[]
			{
				IsDontShowAgain,
				IsCommunication,
				IsIm0,
				IsIm14,
				IsTD500TestData
			}.ToString( ",", x => x.ToString( CultureInfo.InvariantCulture ) );
		}
	}
}
