// Stands in for the Janus WinForms controls: Janus.Windows.GridEX enumerations.
namespace Janus.Windows.GridEX
{
	public enum BorderStyle { None, Flat, RaisedLight, Sunken, SunkenLight3D, Solid, Dotted }

	public enum VisualStyle { Standard, Office2003, Office2007, VS2005 }

	public enum InheritableBoolean { Default, True, False }

	public enum HideSelection { Highlight, HighlightInactive, WithoutFocus, UnfocusedRow }

	public enum GridLines { None, Horizontal, Vertical, Both }

	public enum ScrollBars { None, Vertical, Horizontal, Both }

	public enum HierarchicalMode { UseChildTables, SelfReferencing }

	public enum FitColumnsMode { NoFit, SizingColumns }

	public enum EditType { NoEdit, TextBox, CheckBox, Combo, DropDownList, MultiColumnDropDownList }

	public enum ConditionOperator { Equal, NotEqual, Contains }

	public enum ColumnType { Text, CheckBox, Image }

	public enum CellLayoutMode { Default, UseColumnSets }

	public enum TextAlignment { Near, Center, Far }

	public enum RowType { Record, GroupHeader, NewRecord }

	public enum SortOrder { Ascending, Descending }

	public enum SelectionMode { SingleSelection, MultipleSelection }

	public enum View { TableView, CardView }

	public enum EditMode { EditOn, EditOff, SelectionOnly }

	public enum ButtonAppearance { Regular, Flat }

	public enum GroupInterval { Default, Alphabetic }

	public enum ColumnCompareTarget { Value, Text }

	public enum ColumnAutoSizeMode { Default, DisplayedCellsAndHeader }

	public enum BackgroundGradientMode { None, BackwardDiagonal }

	public enum GridArea { Cell, ColumnHeader, Data, PreviewRow, RowSelector }
}
