/*
 * Binds a dock panel's visibility to a check item in both directions: the panel starts in the
 * item's checked state, closing the panel unchecks the item, and toggling the item shows or hides
 * the panel.
 */
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;

namespace Siemens.Automation.PMC.PowerConfig
{
	internal class PanelBinder
	{
		internal void Add(DockPanel dockPanel, BarCheckItem barCheckItem)
		{
			dockPanel.Visibility = barCheckItem.Checked ? DockVisibility.Visible : DockVisibility.Hidden;

			dockPanel.ClosedPanel += (s, e) => barCheckItem.Checked = false;
			barCheckItem.CheckedChanged += (s, e) =>
			{
				var show = ((BarCheckItem)e.Item).Checked;
				dockPanel.Visibility = show ? DockVisibility.Visible : DockVisibility.Hidden;
			};
		}
	}
}
