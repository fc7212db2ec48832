// Stands in for the Janus WinForms controls: Janus.Windows.UI.StatusBar, a StatusStrip of text/image/progress panels.
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;
using Janus.Windows.Common;

namespace Janus.Windows.UI.StatusBar
{
	public enum StatusBarPanelType { Grip = 2 }

	public class UIStatusBarPanel : ToolStripStatusLabel
	{
		private int progressBarValue;

		public string Key { get; set; }

		public Color BorderColor { get; set; }

		public FormatStyle FormatStyle { get; } = new FormatStyle();

		public new StatusBarPanelAutoSize AutoSize
		{
			get { return Spring ? StatusBarPanelAutoSize.Spring : StatusBarPanelAutoSize.None; }
			set { Spring = value == StatusBarPanelAutoSize.Spring; }
		}

		public StatusBarPanelType PanelType { get; set; }

		public int ProgressBarMinValue { get; set; }

		public int ProgressBarMaxValue { get; set; } = 100;

		public int ProgressBarValue
		{
			get { return progressBarValue; }
			set
			{
				progressBarValue = value;
				int num = ProgressBarMaxValue - ProgressBarMinValue;
				Text = num > 0 ? (100 * (value - ProgressBarMinValue) / num) + " %" : string.Empty;
			}
		}
	}

	public class UIStatusBarPanelCollection : Collection<UIStatusBarPanel>
	{
		private readonly UIStatusBar owner;

		internal UIStatusBarPanelCollection(UIStatusBar owner)
		{
			this.owner = owner;
		}

		public void AddRange(UIStatusBarPanel[] panels)
		{
			foreach (UIStatusBarPanel item in panels)
			{
				Add(item);
			}
		}

		protected override void InsertItem(int index, UIStatusBarPanel item)
		{
			base.InsertItem(index, item);
			owner.Items.Add(item);
		}
	}

	public class UIStatusBar : StatusStrip
	{
		public UIStatusBar()
		{
			Panels = new UIStatusBarPanelCollection(this);
		}

		public UIStatusBarPanelCollection Panels { get; }

		public VisualStyleManager VisualStyleManager { get; set; }
	}
}
