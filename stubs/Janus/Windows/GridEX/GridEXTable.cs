// Stands in for the Janus WinForms controls: GridEX tables with their sort keys, groups, filter and self-reference settings.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Janus.Windows.GridEX
{
	public class GridEXSortKey
	{
		private SortOrder sortOrder;

		public GridEXSortKey(GridEXColumn column, SortOrder sortOrder)
		{
			Column = column;
			this.sortOrder = sortOrder;
		}

		public GridEXColumn Column { get; }

		public SortOrder SortOrder
		{
			get { return sortOrder; }
			set { sortOrder = value; Column.Table?.OnSortChanged(); }
		}
	}

	public class GridEXGroup
	{
		private SortOrder sortOrder;

		public GridEXGroup(GridEXColumn column)
		{
			Column = column;
		}

		public GridEXColumn Column { get; }

		public SortOrder SortOrder
		{
			get { return sortOrder; }
			set { sortOrder = value; Column.Table?.OnSortChanged(); }
		}
	}

	// a change of the sort keys or groups sorts and groups the grid's rows anew
	public abstract class GridEXSortCollection<T> : Collection<T>
	{
		protected readonly GridEXTable table;

		internal GridEXSortCollection(GridEXTable table)
		{
			this.table = table;
		}

		protected override void InsertItem(int index, T item)
		{
			base.InsertItem(index, item);
			table.OnSortChanged();
		}

		protected override void RemoveItem(int index)
		{
			base.RemoveItem(index);
			table.OnSortChanged();
		}

		protected override void ClearItems()
		{
			bool changed = Count > 0;
			base.ClearItems();
			if (changed)
			{
				table.OnSortChanged();
			}
		}
	}

	public class GridEXSortKeyCollection : GridEXSortCollection<GridEXSortKey>
	{
		internal GridEXSortKeyCollection(GridEXTable table) : base(table)
		{
		}

		public void Add(GridEXColumn column, SortOrder sortOrder)
		{
			Add(new GridEXSortKey(column, sortOrder));
		}
	}

	public class GridEXGroupCollection : GridEXSortCollection<GridEXGroup>
	{
		internal GridEXGroupCollection(GridEXTable table) : base(table)
		{
		}

		public void Add(string key)
		{
			Add(new GridEXGroup(table.Columns[key]));
		}
	}

	public interface IFilterCondition
	{
	}

	public class GridEXFilterCondition : IFilterCondition
	{
		public GridEXFilterCondition()
		{
		}

		public GridEXFilterCondition(GridEXColumn column, ConditionOperator conditionOperator, object value)
		{
			Column = column;
			ConditionOperator = conditionOperator;
			Value1 = value;
		}

		public GridEXColumn Column { get; set; }

		public ConditionOperator ConditionOperator { get; set; }

		public object Value1 { get; set; }

		public List<KeyValuePair<LogicalOperator, GridEXFilterCondition>> Conditions { get; } = new List<KeyValuePair<LogicalOperator, GridEXFilterCondition>>();

		public void AddCondition(LogicalOperator logicalOperator, GridEXFilterCondition condition)
		{
			Conditions.Add(new KeyValuePair<LogicalOperator, GridEXFilterCondition>(logicalOperator, condition));
		}

		// a condition on a column compares the row's value with Value1 (converted to the value's type); its added
		// conditions join in with their logical operators; an empty condition holds for every row
		internal bool Matches(Func<GridEXColumn, object> valueOf)
		{
			bool? result = null;
			if (Column != null)
			{
				result = ValueEquals(valueOf(Column), Value1) == (ConditionOperator != ConditionOperator.NotEqual);
			}
			foreach (KeyValuePair<LogicalOperator, GridEXFilterCondition> condition in Conditions)
			{
				bool matches = condition.Value.Matches(valueOf);
				result = result == null ? matches : condition.Key == LogicalOperator.Or ? result.Value || matches : result.Value && matches;
			}
			return result ?? true;
		}

		private static bool ValueEquals(object value, object wanted)
		{
			if (value != null && wanted != null && value.GetType() != wanted.GetType())
			{
				try
				{
					wanted = wanted is string text ? System.ComponentModel.TypeDescriptor.GetConverter(value.GetType()).ConvertFromString(text) : Convert.ChangeType(wanted, value.GetType());
				}
				catch (Exception)
				{
					return false;
				}
			}
			return Equals(value, wanted);
		}
	}

	public class SelfReferencingSettings
	{
		public string ParentDataMember { get; set; }

		public string ChildDataMember { get; set; }

		public ParentRootMode ParentRootMode { get; set; }

		public object ParentRootValue { get; set; }

		public bool TreatOrphanRowsAsRoot { get; set; }

		public GridEXColumn ExpandColumn { get; set; }
	}

	public class GridEXTable
	{
		internal Action Changed;

		public GridEXTable()
		{
			Columns = new GridEXColumnCollection(this);
			Groups = new GridEXGroupCollection(this);
			SortKeys = new GridEXSortKeyCollection(this);
		}

		public GridEX GridEX { get; internal set; }

		public GridEXColumnCollection Columns { get; }

		public GridEXSortKeyCollection SortKeys { get; }

		public GridEXGroupCollection Groups { get; }

		public HierarchicalMode HierarchicalMode { get; set; }

		public SelfReferencingSettings SelfReferencingSettings { get; } = new SelfReferencingSettings();

		public CellLayoutMode CellLayoutMode { get; set; }

		private IFilterCondition filterCondition;

		// the grid shows the rows the condition holds for
		public IFilterCondition FilterCondition
		{
			get { return filterCondition; }
			set { filterCondition = value; OnSortChanged(); }
		}

		public void RemoveFilter()
		{
			FilterCondition = null;
		}

		internal void OnChanged()
		{
			Changed?.Invoke();
		}

		internal void OnSortChanged()
		{
			GridEX?.OnSortChanged();
		}
	}
}
