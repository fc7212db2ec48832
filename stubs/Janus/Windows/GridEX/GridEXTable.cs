// Stands in for the Janus WinForms controls: GridEX tables with their sort keys, groups, filter and self-reference settings.
using System;
using System.Collections.Generic;

namespace Janus.Windows.GridEX
{
	public class GridEXSortKey
	{
		public GridEXSortKey(GridEXColumn column, SortOrder sortOrder)
		{
			Column = column;
			SortOrder = sortOrder;
		}

		public GridEXColumn Column { get; }

		public SortOrder SortOrder { get; set; }
	}

	public class GridEXGroup
	{
		public GridEXGroup(GridEXColumn column)
		{
			Column = column;
		}

		public GridEXColumn Column { get; }

		public SortOrder SortOrder { get; set; }
	}

	public class GridEXSortKeyCollection : List<GridEXSortKey>
	{
		public void Add(GridEXColumn column, SortOrder sortOrder)
		{
			Add(new GridEXSortKey(column, sortOrder));
		}
	}

	public class GridEXGroupCollection : List<GridEXGroup>
	{
		private readonly GridEXTable table;

		internal GridEXGroupCollection(GridEXTable table)
		{
			this.table = table;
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
		}

		public GridEX GridEX { get; internal set; }

		public GridEXColumnCollection Columns { get; }

		public GridEXSortKeyCollection SortKeys { get; } = new GridEXSortKeyCollection();

		public GridEXGroupCollection Groups { get; }

		public HierarchicalMode HierarchicalMode { get; set; }

		public SelfReferencingSettings SelfReferencingSettings { get; } = new SelfReferencingSettings();

		public CellLayoutMode CellLayoutMode { get; set; }

		public IFilterCondition FilterCondition { get; set; }

		public void RemoveFilter()
		{
			FilterCondition = null;
		}

		internal void OnChanged()
		{
			Changed?.Invoke();
		}
	}
}
