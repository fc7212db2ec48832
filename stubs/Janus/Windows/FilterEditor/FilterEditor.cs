// Stands in for the Janus WinForms controls: FilterEditor, holds the filter condition of its source grid; the user makes
// it of a column of the grid, an operator and a value, and with AutoApply the grid shows the rows it holds for.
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
		private readonly ComboBox column = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 150 };
		private readonly ComboBox conditionOperator = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 90 };
		private readonly TextBox value = new TextBox { Width = 150 };
		private bool showing;

		public FilterEditor()
		{
			FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false };
			panel.Controls.AddRange(new Control[] { column, conditionOperator, value });
			Controls.Add(panel);
			conditionOperator.Items.AddRange(new object[] { ConditionOperator.Equal, ConditionOperator.NotEqual });
			conditionOperator.SelectedIndex = 0;
			column.SelectedIndexChanged += Edited;
			conditionOperator.SelectedIndexChanged += Edited;
			value.TextChanged += Edited;
		}

		public event EventHandler FilterConditionChanged;

		public GridEXFilterCondition FilterCondition
		{
			get { return filterCondition; }
			set
			{
				filterCondition = value;
				ShowCondition(value);
				FilterConditionChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		// the condition's column, operator and value in the boxes; the grid's columns to pick from
		private void ShowCondition(GridEXFilterCondition condition)
		{
			showing = true;
			column.Items.Clear();
			if (SourceControl != null)
			{
				foreach (GridEXColumn item in SourceControl.RootTable.Columns)
				{
					if (item.Visible)
					{
						column.Items.Add(item);
					}
				}
			}
			column.SelectedItem = condition?.Column;
			conditionOperator.SelectedItem = condition?.Column == null ? ConditionOperator.Equal : condition.ConditionOperator;
			value.Text = condition?.Value1?.ToString() ?? string.Empty;
			showing = false;
		}

		// a condition made in the boxes (an empty one until a column and a value are given), applied to the grid
		private void Edited(object sender, EventArgs e)
		{
			if (showing)
			{
				return;
			}
			filterCondition = column.SelectedItem == null || value.Text.Length == 0 ? new GridEXFilterCondition() : new GridEXFilterCondition((GridEXColumn)column.SelectedItem, (ConditionOperator)conditionOperator.SelectedItem, value.Text);
			if (AutoApply && SourceControl != null)
			{
				SourceControl.RootTable.FilterCondition = filterCondition;
			}
			FilterConditionChanged?.Invoke(this, EventArgs.Empty);
		}

		protected override void OnLayout(LayoutEventArgs e)
		{
			if (AutomaticHeightResize)
			{
				Height = Math.Max(MinSize.Height, value.Height + 12);
			}
			base.OnLayout(e);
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
