// Stands in for the Janus WinForms controls: the GridEX event types.
using System;
using System.ComponentModel;

namespace Janus.Windows.GridEX
{
	public delegate void RowLoadEventHandler(object sender, RowLoadEventArgs e);

	public delegate void EditingCellEventHandler(object sender, EditingCellEventArgs e);

	public delegate void UpdatingCellEventHandler(object sender, UpdatingCellEventArgs e);

	public delegate void ColumnActionEventHandler(object sender, ColumnActionEventArgs e);

	public delegate void RowActionCancelEventHandler(object sender, RowActionCancelEventArgs e);

	public delegate void RowDragEventHandler(object sender, RowDragEventArgs e);

	public delegate void DropDownHideEventHandler(object sender, DropDownHideEventArgs e);

	public class RowLoadEventArgs : EventArgs
	{
		public GridEXRow Row { get; }

		public RowLoadEventArgs(GridEXRow row)
		{
			Row = row;
		}
	}

	public class ColumnActionEventArgs : EventArgs
	{
		public GridEXColumn Column { get; }

		public ColumnActionEventArgs(GridEXColumn column)
		{
			Column = column;
		}
	}

	public class EditingCellEventArgs : CancelEventArgs
	{
		public GridEXColumn Column { get; }

		public object Value { get; set; }

		public EditingCellEventArgs(GridEXColumn column, object value)
		{
			Column = column;
			Value = value;
		}
	}

	public class UpdatingCellEventArgs : CancelEventArgs
	{
		public GridEXColumn Column { get; }

		public object InitialValue { get; }

		public object Value { get; set; }

		public UpdatingCellEventArgs(GridEXColumn column, object initialValue, object value)
		{
			Column = column;
			InitialValue = initialValue;
			Value = value;
		}
	}

	public class RowActionCancelEventArgs : CancelEventArgs
	{
		public GridEXRow Row { get; }

		public RowActionCancelEventArgs(GridEXRow row)
		{
			Row = row;
		}
	}

	public class RowDragEventArgs : EventArgs
	{
	}

	public class DropDownHideEventArgs : EventArgs
	{
		public GridEXColumn Column { get; }

		public bool ValueSelected { get; }

		public DropDownHideEventArgs(GridEXColumn column, bool valueSelected)
		{
			Column = column;
			ValueSelected = valueSelected;
		}
	}
}
