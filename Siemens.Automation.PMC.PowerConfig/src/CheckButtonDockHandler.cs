using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;

namespace Siemens.Automation.PMC.PowerConfig
{
	/// <summary>
	/// Keeps each dock panel's visibility and its check button in step, in both directions: the
	/// button shows or hides its panel, and a panel shown, hidden or closed by other means
	/// (layout restore, its own close button) sets the button's state.
	/// </summary>
	internal class CheckButtonDockHandler
	{
		private bool m_IsUpdating;

		internal void Add(BarButtonItem barButtonItem, DockPanel dockPanel)
		{
			barButtonItem.Down = dockPanel.Visibility != DockVisibility.Hidden;

			barButtonItem.DownChanged += (s, e) =>
			{
				if (m_IsUpdating)
				{
					return;
				}
				m_IsUpdating = true;
				try
				{
					if (barButtonItem.Down)
					{
						dockPanel.Show();
					}
					else
					{
						dockPanel.Close();
					}
				}
				finally
				{
					m_IsUpdating = false;
				}
			};
			dockPanel.VisibilityChanged += (s, e) => SetDown(barButtonItem, dockPanel.Visibility != DockVisibility.Hidden);
			dockPanel.ClosedPanel += (s, e) => SetDown(barButtonItem, false);
		}

		private void SetDown(BarButtonItem barButtonItem, bool isDown)
		{
			if (m_IsUpdating)
			{
				return;
			}
			m_IsUpdating = true;
			try
			{
				barButtonItem.Down = isDown;
			}
			finally
			{
				m_IsUpdating = false;
			}
		}
	}
}
