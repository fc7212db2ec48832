// Stands in for the Janus WinForms controls: Janus.Windows.UI.Tab, a TabControl and its pages.
using System.Windows.Forms;

namespace Janus.Windows.UI.Tab
{
	public class UITab : TabControl
	{
	}

	public class UITabPage : TabPage
	{
	}
}
