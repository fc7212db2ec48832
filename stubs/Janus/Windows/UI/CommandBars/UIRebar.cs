// Stands in for the Janus WinForms controls: UIRebar, the strip along a form edge that stacks its command bars.
using System.Windows.Forms;

namespace Janus.Windows.UI.CommandBars
{
	public class UIRebar : Panel, System.ComponentModel.ISupportInitialize
	{
		public UIRebar()
		{
			CommandBars = new UICommandBarCollection(null);
			AutoSize = true;
			AutoSizeMode = AutoSizeMode.GrowAndShrink;
		}

		public UICommandBarCollection CommandBars { get; }

		public UICommandManager CommandManager { get; set; }

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}
}
