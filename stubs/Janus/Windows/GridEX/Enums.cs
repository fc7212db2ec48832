// Stands in for the Janus WinForms controls: Janus.Windows.GridEX enumerations.
namespace Janus.Windows.GridEX
{
	public enum BorderStyle { None, Flat, RaisedLight, Sunken, SunkenLight3D, Solid, Dotted }

	public enum VisualStyle { Standard, OfficeXP, Office2003, Office2007, VS2005 }

	public enum InheritableBoolean { Default, True, False }

	public enum HideSelection { Highlight, HighlightActive, HighlightInactive, WithoutFocus, UnfocusedRow }

	public enum GridLines { None, Horizontal, Vertical, Both }

	public enum ScrollBars { None, Vertical, Horizontal, Both }

	public enum HierarchicalMode { UseChildTables, SelfReferencing, Parent, Ungrouped, SingleCell, OneParentChildCollection, OneLevel, Group }

	public enum FitColumnsMode { NoFit, SizingColumns }

	public enum EditType { Default = -1, NoEdit = 0, TextBox = 1, CalendarDropDown = 2, CalendarCombo = 3, Combo = 4, DropDownList = 5, MultiColumnDropDownList = 6, AutoComplete = 7, CheckBox = 8, IntegerUpDown = 9, IntegerUpDownCombo = 10, ValueListUpDown = 11, ValueListUpDownCombo = 12 }

	public enum FilterEditType { Default = -1, NoEdit = 0, TextBox = 1 }

	public enum ConditionOperator { Equal, NotEqual, Contains }

	public enum ColumnType { Text, CheckBox, Image }

	public enum CellLayoutMode { Default, UseColumnSets, MergeCellsVertically }

	public enum TextAlignment { Near, Center, Far }

	public enum RowType { Record, GroupHeader, NewRecord }

	public enum SortOrder { Ascending, Descending }

	public enum ParentRootMode { Value, Null }

	public enum LogicalOperator { And, Or }

	public enum SelectionMode { SingleSelection, MultipleSelection }

	public enum View { TableView, CardView, Table }

	public enum EditMode { EditOn, EditOff, SelectionOnly }

	public enum ButtonAppearance { Regular, Flat }

	public enum GroupInterval { Default, Alphabetic, Text, Value, SameValue }

	public enum ColumnCompareTarget { Value, Text, ValueList, List, ListItemValue, Display }

	public enum ColumnAutoSizeMode { Default, DisplayedCellsAndHeader }

	public enum BackgroundGradientMode { None, BackwardDiagonal }

	public enum GridArea { None, Cell, ButtonArea, FilterBar, GroupByBoxArea, ColumnHeader, Data, PreviewRow, RowSelector }
}
