// Stands in for the Janus WinForms controls: UIPager, a scrolling panel around one child control.
using System.Drawing;
using System.Windows.Forms;
using Janus.Windows.Common;

namespace Janus.Windows.UI.Dock
{
	public class UIPager : Panel
	{
		private Control childControl;

		public UIPager()
		{
			AutoScroll = true;
		}

		public Control ChildControl
		{
			get { return childControl; }
			set
			{
				if (childControl != null)
				{
					Controls.Remove(childControl);
				}
				childControl = value;
				if (value != null)
				{
					Controls.Add(value);
				}
			}
		}

		public PanelInnerAreaStyle InnerAreaStyle { get; set; }

		public Size MinSize { get; set; }

		public int ScrollButtonSize { get; set; }

		public ScrollMode ScrollMode { get; set; }

		public int ScrollStep { get; set; }

		public VisualStyleManager VisualStyleManager { get; set; }
	}
}
