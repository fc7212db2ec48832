// Stands in for the Janus WinForms controls: Janus.Windows.UI.Tab, a TabControl and its pages.
using System.Windows.Forms;

namespace Janus.Windows.UI.Tab
{
	public class UITab : TabControl, System.ComponentModel.ISupportInitialize
	{
		// the designer code brackets its setup with BeginInit/EndInit
		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

	}

	public class UITabPage : TabPage
	{
	}
}
