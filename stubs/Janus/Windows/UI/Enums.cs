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
		Default,
		True,
		False
	}

	public class FormatStyle
	{
		public TriState FontBold { get; set; }
	}

	public enum VisualStyle
	{
		Standard,
		OfficeXP,
		Office2003,
		Office2007,
		Office2010,
		VS2005,
		ExplorerBar,
		OutlookExpress
	}
}
