// Stands in for the Janus WinForms controls: FilterEditor, holds the filter condition of its source grid.
using System;
using System.Windows.Forms;
using Janus.Windows.Common;
using Janus.Windows.GridEX;
using Janus.Windows.UI.Dock;

namespace Janus.Windows.FilterEditor
{
	public class FilterEditor : UserControl
	{
		private GridEXFilterCondition filterCondition;

		public event EventHandler FilterConditionChanged;

		public GridEXFilterCondition FilterCondition
		{
			get { return filterCondition; }
			set
			{
				filterCondition = value;
				FilterConditionChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		public Janus.Windows.GridEX.GridEX SourceControl { get; set; }

		public bool AutoApply { get; set; }

		public bool AutomaticHeightResize { get; set; }

		public bool AllowFilterByFieldValue { get; set; }

		public int EditControlWidth { get; set; }

		public System.Drawing.Size MinSize { get; set; }

		public PanelInnerAreaStyle InnerAreaStyle { get; set; }

		public ScrollMode ScrollMode { get; set; }

		public int ScrollStep { get; set; }

		public Janus.Windows.Common.VisualStyle VisualStyle { get; set; }

		public VisualStyleManager VisualStyleManager { get; set; } = new VisualStyleManager();
	}
}
