/*
 * Holds one column of tabular data for a grid wrapper: a key, the list of cell values, the cell
 * type and how the column is edited. Every constructor chains to the three-argument one, which
 * makes the column visible with the Default edit type. Each constructor then overrides only the
 * settings it receives, so valueList and enumType stay null unless passed. No field is reassigned
 * after construction, and the properties only read them.
 */
namespace Siemens.Automation.PMC.Client.Base.Gui.Wrapper
{
  using System;
  using System.Collections;
  using System.Collections.Generic;

  public class Column
  {
    private string columnKey;
    private IList cells;
    private Type type;
    private ColumnEditType editType;
    /// <summary>
    /// Maps cell values to display strings; null unless one of the constructors taking a dictionary
    /// is used.
    /// </summary>
    private Dictionary<object, string> valueList;
    /// <summary>
    /// Set only by the constructors taking an enum type; null otherwise.
    /// </summary>
    private Type enumType;
    private bool visible;

    public Column(string columnKey, IList cells, Type type)
    {
      this.columnKey = columnKey;
      this.cells = cells;
      this.type = type;
      this.visible = true;
      this.editType = ColumnEditType.Default;
    }

    /// <summary>
    /// Keeps the Default edit type and changes only visibility.
    /// </summary>
    public Column(string columnKey, IList cells, Type type, bool visible)
      : this(columnKey, cells, type)
    {
      this.visible = visible;
    }

    public Column(string columnKey, IList cells, Type type, ColumnEditType editType)
      : this(columnKey, cells, type)
    {
      this.editType = editType;
    }

    public Column(string columnKey, IList cells, Type type, ColumnEditType editType, Dictionary<object, string> valueList)
      : this(columnKey, cells, type)
    {
      this.valueList = valueList;
      this.editType = editType;
    }

    public Column(string columnKey, IList cells, Type type, ColumnEditType editType, bool visible)
      : this(columnKey, cells, type)
    {
      this.editType = editType;
      this.visible = visible;
    }

    public Column(string columnKey, IList cells, Type type, ColumnEditType editType, Dictionary<object, string> valueList, bool visible)
      : this(columnKey, cells, type)
    {
      this.editType = editType;
      this.valueList = valueList;
      this.visible = visible;
    }

    public Column(string columnKey, IList cells, Type type, ColumnEditType editType, Type enumType)
      : this(columnKey, cells, type)
    {
      this.enumType = enumType;
      this.editType = editType;
    }

    public Column(string columnKey, IList cells, Type type, ColumnEditType editType, Type enumType, bool visible)
      : this(columnKey, cells, type)
    {
      this.visible = visible;
      this.editType = editType;
      this.enumType = enumType;
    }

    public string ColumnKey
    {
      get { return columnKey; }
    }

    /// <summary>
    /// Reads the count of the shared cells list on each call, so it follows any change callers make
    /// to that list.
    /// </summary>
    public int Count
    {
      get { return cells.Count; }
    }

    public Type Type
    {
      get { return type; }
    }

    /// <summary>
    /// Returns the list passed to the constructor itself, not a copy.
    /// </summary>
    public IList Cells
    {
      get { return cells; }
    }

    public ColumnEditType EditType
    {
      get { return editType; }
    }

    public bool Visible
    {
      get { return visible; }
    }

    public Dictionary<object, string> ValueList
    {
      get { return valueList; }
    }

    public Type EnumType
    {
      get { return enumType; }
    }
  }
}
