// Stands in for the Janus WinForms controls: Janus.Windows.GridEX enumerations.
namespace Janus.Windows.GridEX
{
	public enum BorderStyle { None, Flat, RaisedLight, Sunken, SunkenLight3D, Solid, Dotted }

	public enum VisualStyle { Standard, OfficeXP, Office2003, Office2007, VS2005 }

	public enum InheritableBoolean { Default, True, False }

	public enum HideSelection { Highlight, HighlightActive, HighlightInactive, WithoutFocus, UnfocusedRow }

	public enum GridLines { Horizontal = 1, Vertical, Both }

	public enum ScrollBars { None, Vertical, Both = 3 }

	public enum HierarchicalMode { UseChildTables, SelfReferencing, Parent, Ungrouped, SingleCell, OneParentChildCollection, OneLevel, Group }

	public enum FitColumnsMode { SizingColumns = 1 }

	public enum EditType { NoEdit = 0, Combo = 4, DropDownList = 5, MultiColumnDropDownList = 6, AutoComplete = 7, CheckBox = 8 }

	public enum FilterEditType { NoEdit = 0 }

	public enum ConditionOperator { Equal, NotEqual }

	public enum ColumnType { Text, CheckBox }

	public enum CellLayoutMode { UseColumnSets = 1, MergeCellsVertically }

	public enum TextAlignment { Near, Center, Far }

	public enum RowType { Record, GroupHeader }

	public enum SortOrder { Ascending, Descending }

	public enum ParentRootMode { Value }

	public enum LogicalOperator { Or = 1 }

	public enum SelectionMode { SingleSelection, MultipleSelection }

	public enum View { TableView, Table = 2 }

	public enum EditMode { EditOn, EditOff, SelectionOnly }

	public enum ButtonAppearance { Regular }

	public enum GroupInterval { Alphabetic = 1, Text, Value, SameValue }

	public enum ColumnCompareTarget { Value, Text, ValueList, List, ListItemValue, Display }

	public enum ColumnAutoSizeMode { DisplayedCellsAndHeader = 1 }

	public enum BackgroundGradientMode { BackwardDiagonal = 1 }

	public enum GridArea { None, Cell, ButtonArea, FilterBar, GroupByBoxArea, ColumnHeader, Data, PreviewRow, RowSelector }
}
