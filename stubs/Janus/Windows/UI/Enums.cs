// Stands in for the Janus WinForms controls: Janus.Windows.UI enumerations.
namespace Janus.Windows.UI
{
	public enum InheritableBoolean
	{
		Default,
		True,
		False
	}

	public enum TriState
	{
		True = 1,
		False
	}

	public class FormatStyle
	{
		public TriState FontBold { get; set; }
	}

	public enum VisualStyle
	{
		OfficeXP = 1,
		Office2003,
		Office2007,
		Office2010,
		VS2005,
		ExplorerBar,
		OutlookExpress
	}
}
