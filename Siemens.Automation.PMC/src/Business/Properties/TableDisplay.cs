/*
 * Models a grid display made of TableRow and TableColumn items, with TableCell children held in
 * Items in row-major order and followed by a header cell. RowProperties and ColumnProperties are
 * the saved lists, while Rows and Columns are EditItem groups built lazily from them. The RowCount
 * and ColumnCount setters grow or shrink both in step. The AddTable and RemoveTable methods edit
 * the lists and the backing count fields directly, so the setters do not add rows or columns a
 * second time.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Drawing;
using Siemens.Automation.PMC.Controls.Cockpits;
using Siemens.Automation.PMC.Controls.Cockpits.Value;
using Siemens.Automation.PMC.Controls.TreeSelector;
using Siemens.Automation.PMC.Utils;
using StringExtensions = Siemens.Automation.PMC.Utils.StringExtensions;

namespace Siemens.Automation.PMC.Business.Properties
{
  [Serializable]
  [Localized("Text")]
  public class TableDisplay : Display
  {
    private bool m_ShowGridLines = true;
    private Color m_GridLineColor = Color.FromArgb(125, 151, 176);
    private int m_GridLineWidth = 1;
    private const int StandardRowCount = 4;
    private const int ColumnRowCount = 2;
    private EditItem m_Rows;
    private int m_RowCount;
    private EditItem m_Columns;
    private int m_ColumnCount;
    private EditItem m_Cells;
    /// <summary>
    /// Cached result of the name lookup in PollingProgressBar.
    /// </summary>
    private Business.Properties.Cockpits.TableCellProgressBar m_PollingProgressBar;

    [Category("Cockpit")]
    [XmlAttribute]
    public int RowCount
    {
      get
      {
        return this.m_RowCount;
      }
      set
      {
        // AddRemoveRows runs before the field changes because it compares the new value with the
        // old m_RowCount.
        this.AddRemoveRows(value);
        this.m_RowCount = value;
      }
    }

    [Category("Cockpit")]
    [XmlAttribute]
    public int ColumnCount
    {
      get
      {
        return this.m_ColumnCount;
      }
      set
      {
        this.AddRemoveColumns(value);
        this.m_ColumnCount = value;
      }
    }

    [XmlAttribute]
    [Category("Cockpit")]
    public bool ShowGridLines
    {
      get
      {
        return this.m_ShowGridLines;
      }
      set
      {
        this.m_ShowGridLines = value;
      }
    }

    [Category("Cockpit")]
    [XmlAttribute]
    public int GridLineWidth
    {
      get
      {
        return this.m_GridLineWidth;
      }
      set
      {
        this.m_GridLineWidth = value;
      }
    }

    [XmlIgnore]
    [Category("Cockpit")]
    public Color GridLineColor
    {
      get
      {
        return this.m_GridLineColor;
      }
      set
      {
        this.m_GridLineColor = value;
      }
    }

    [XmlAttribute("GridLineColor")]
    [Browsable(false)]
    public string XmlGridLineColor
    {
      get
      {
        return XML.SerializeColor(this.GridLineColor);
      }
      set
      {
        this.GridLineColor = XML.DeserializeColor(value);
      }
    }

    [Category("Cockpit")]
    [XmlAttribute]
    public override bool Scaling
    {
      get
      {
        return base.Scaling;
      }
      set
      {
        base.Scaling = value;
        if (value)
          return;
        // Turning scaling off sets the area to what TableConfiguration.GetArea derives from the
        // title switch, the row count and the current area; turning it on leaves Area unchanged.
        this.Area = TableConfiguration.GetArea(this.ShowTitle, this.RowCount, this.Area);
      }
    }

    [Category("Cockpit")]
    [XmlAttribute]
    public string PollingProgressBarName { get; set; }

    [Browsable(false)]
    [XmlIgnore]
    public Business.Properties.Cockpits.TableCellProgressBar PollingProgressBar
    {
      get
      {
        // Searches all items of the parent cockpit by exact name and caches the first match; while
        // nothing matches, each read searches again. The cast throws if the matching item is not a
        // TableCellProgressBar, and a later change of the name does not replace a cached bar. The
        // parent must be a Cockpit whenever a name is set.
        if (this.m_PollingProgressBar == null && !string.IsNullOrWhiteSpace(this.PollingProgressBarName))
        {
          Business.Properties.Cockpits.TableCellProgressBar progressBar = (Business.Properties.Cockpits.TableCellProgressBar) System.Linq.Enumerable.FirstOrDefault<Item>(this.Cockpit.GetAllItems(), (i => i.Name == this.PollingProgressBarName));
          this.m_PollingProgressBar = progressBar;
        }
        return this.m_PollingProgressBar;
      }
    }

    [Browsable(false)]
    [XmlIgnore]
    public EditItem Rows
    {
      get
      {
        // Built once from the first RowCount entries of RowProperties, each of which must be a
        // TableRow, and each row gets this table as its back reference. After that, changing
        // RowProperties alone does not reach the cached group.
        if (this.m_Rows == null)
        {
          this.m_Rows = EditItem.NewItem() as EditItem;
          this.m_Rows.Name = "Rows";
          this.m_Rows.Parent = this;
          for (int index = 0; index < this.RowCount; ++index)
          {
            (this.RowProperties[index] as TableRow).TableDisplay = this;
            this.m_Rows.Items.Add(this.RowProperties[index]);
          }
        }
        return this.m_Rows;
      }
    }

    public List<Item> RowProperties { get; set; } = new List<Item>();

    [Browsable(false)]
    [XmlIgnore]
    public EditItem Columns
    {
      get
      {
        // Same pattern as Rows, using ColumnProperties and ColumnCount.
        if (this.m_Columns == null)
        {
          this.m_Columns = EditItem.NewItem() as EditItem;
          this.m_Columns.Name = "Columns";
          this.m_Columns.Parent = this;
          for (int index = 0; index < this.ColumnCount; ++index)
          {
            (this.ColumnProperties[index] as TableColumn).TableDisplay = this;
            this.m_Columns.Items.Add(this.ColumnProperties[index]);
          }
        }
        return this.m_Columns;
      }
    }

    public List<Item> ColumnProperties { get; set; } = new List<Item>();

    [XmlIgnore]
    [Browsable(false)]
    public EditItem Cells
    {
      get
      {
        // Created empty and without a parent; AddTableRow and AddTableColumn insert tree nodes
        // into its TreeNode.
        if (this.m_Cells == null)
        {
          this.m_Cells = EditItem.NewItem() as EditItem;
          this.m_Cells.Name = "Cells";
        }
        return this.m_Cells;
      }
    }

    public TableDisplay()
    {
      this.ImageIndex = 34;
    }

    public new static Item NewItem()
    {
      TableDisplay tableDisplay = new TableDisplay();
      tableDisplay.ID = Guid.NewGuid();
      tableDisplay.m_Name = tableDisplay.ID.ToString();
      tableDisplay.Visible = true;
      tableDisplay.ParameterSet = ParameterSet.GetFactory();
      if (tableDisplay.ParameterSet != null)
        tableDisplay.ParameterSet.AddResource(tableDisplay.m_Name + "_Text", string.Empty);
      return tableDisplay;
    }

    /// <summary>
    /// Sets the count fields directly so the setters do not add rows, then builds four rows and two
    /// columns of weight 100. It then adds eight cells, named Cell ( 1 | 1 ) to Cell ( 4 | 2 )
    /// before the parameter set makes them unique, and a Header cell. For example, index 5 becomes
    /// Cell ( 3 | 2 ), since 5 / 2 = 2 and 5 % 2 = 1.
    /// </summary>
    public override void CompleteDefaultItem()
    {
      base.CompleteDefaultItem();
      this.m_RowCount = 4;
      this.m_ColumnCount = 2;
      this.RowProperties = new List<Item>();
      for (int index = 0; index < 4; ++index)
      {
        TableRow tableRow = TableRow.NewItem();
        tableRow.Weight = 100;
        this.RowProperties.Add(tableRow);
      }
      this.ColumnProperties = new List<Item>();
      for (int index = 0; index < 2; ++index)
      {
        TableColumn tableColumn = TableColumn.NewItem();
        tableColumn.Weight = 100;
        this.ColumnProperties.Add(tableColumn);
      }
      this.CreateCells(this.RowCount, this.ColumnCount);
    }

    private void AddRemoveRows(int rowCount)
    {
      // Without a parameter set, only the setter's field assignment happens and the lists are left
      // alone.
      if (this.ParameterSet == null)
        return;
      if (this.m_RowCount < rowCount)
      {
        // Growing adds rowCount - m_RowCount rows of weight 100 to both lists, for example two
        // rows when going from 4 to 6; the setter then stores the new count.
        for (int index = 0; index < rowCount - this.m_RowCount; ++index)
        {
          TableRow tableRow = TableRow.NewItem();
          tableRow.Weight = 100;
          this.RowProperties.Add(tableRow);
          this.Rows.Items.Add(tableRow);
        }
      }
      else
      {
        if (this.m_RowCount <= rowCount)
          return;
        // Shrinking walks from the last row down to the new count and removes each TableRow found
        // at that position in Rows from both lists; going from 6 to 4 removes positions 5 and 4.
        for (int index = this.m_RowCount - 1; index >= rowCount; --index)
        {
          TableRow tableRow = this.Rows.Items[index] as TableRow;
          if (tableRow != null)
          {
            this.Rows.Items.Remove(tableRow);
            this.RowProperties.Remove(tableRow);
          }
        }
        this.m_RowCount = rowCount;
      }
    }

    private void AddRemoveColumns(int columnCount)
    {
      if (this.ParameterSet == null)
        return;
      if (this.m_ColumnCount < columnCount)
      {
        for (int index = 0; index < columnCount - this.m_ColumnCount; ++index)
        {
          TableColumn tableColumn = TableColumn.NewItem();
          tableColumn.Weight = 100;
          this.ColumnProperties.Add(tableColumn);
          this.Columns.Items.Add(tableColumn);
        }
      }
      else
      {
        if (this.m_ColumnCount <= columnCount)
          return;
        for (int index = this.m_ColumnCount - 1; index >= columnCount; --index)
        {
          TableColumn tableColumn = this.Columns.Items[index] as TableColumn;
          if (tableColumn != null)
          {
            this.Columns.Items.Remove(tableColumn);
            this.ColumnProperties.Remove(tableColumn);
          }
        }
        this.m_ColumnCount = columnCount;
      }
    }

    public override DisplayControl CreateControl(bool configurationMode)
    {
      return (DisplayControl) new ValueGridControl((Display) this, configurationMode);
    }

    /// <summary>
    /// Builds a table without a parameter set, so cells get InternalName "row.column" from index /
    /// columnCount and index % columnCount instead of unique names; index 5 with 3 columns gives
    /// "1.2". Column items come from columnWeights, one per weight, while the cell grid uses
    /// columnCount. A header cell without a name is appended last.
    /// </summary>
    public static TableDisplay CreateTableDisplay(int rowCount, int columnCount, List<int> columnWeights)
    {
      TableDisplay tableDisplay = new TableDisplay();
      tableDisplay.ID = Guid.NewGuid();
      tableDisplay.m_Name = tableDisplay.ID.ToString();
      tableDisplay.Visible = true;
      tableDisplay.m_RowCount = rowCount;
      tableDisplay.m_ColumnCount = columnCount;
      tableDisplay.RowProperties = new List<Item>();
      for (int index = 0; index < rowCount; ++index)
      {
        TableRow tableRow = TableRow.NewItem();
        tableRow.Weight = 100;
        tableDisplay.RowProperties.Add(tableRow);
      }
      tableDisplay.ColumnProperties = new List<Item>();
      for (int index = 0; index < columnWeights.Count; ++index)
      {
        TableColumn tableColumn = TableColumn.NewItem();
        tableColumn.Weight = columnWeights[index];
        tableDisplay.ColumnProperties.Add(tableColumn);
      }
      for (int index = 0; index < rowCount * columnCount; ++index)
      {
        TableCell tableCell = TableCell.NewItem();
        tableCell.InternalName = string.Format("{0}.{1}", index / columnCount, index % columnCount);
        tableDisplay.Items.Add(tableCell);
      }
      TableCell headerCell = TableCell.NewItem();
      tableDisplay.Items.Add(headerCell);
      return tableDisplay;
    }

    public void AddTableRow(TableRow tableRow, out int index, out int pos)
    {
      // The row must already be in Rows.Items; its position there decides where it enters
      // RowProperties and where its cells go in Items.
      index = this.Rows.Items.IndexOf(tableRow);
      this.RowProperties.Insert(index, tableRow);
      // Cells of the new row start at index * ColumnCount and are inserted one after another, with
      // matching tree nodes at the same positions under Cells; row index 2 in a three-column table
      // gives pos 6.
      pos = index * this.ColumnCount;
      int cellIndex = pos;
      for (int column = 0; column < this.ColumnCount; ++column)
      {
        TableCell tableCell = TableCell.NewItem();
        // The row number in the name uses the count before the increment below, so index 2 of four
        // rows gives row 3, while a row appended at index 4 gives 1.
        string uniqueName = this.ParameterSet.GetUniqueName(string.Format("{2}-Cell ( {0} | {1} ) (new row)", column + 1, index % this.RowCount + 1, this.Name));
        tableCell.Name = uniqueName;
        this.Items.Insert(cellIndex, tableCell);
        System.Windows.Forms.TreeNode treeNode = new System.Windows.Forms.TreeNode(tableCell.Name);
        treeNode.Tag = tableCell;
        treeNode.SelectedImageIndex = tableCell.ImageIndex;
        treeNode.ImageIndex = tableCell.ImageIndex;
        tableCell.TreeNode = treeNode;
        this.Cells.TreeNode.Nodes.Insert(cellIndex, treeNode);
        ++cellIndex;
      }
      // Incrementing through the property would run AddRemoveRows and append another row, so the
      // backing field is raised instead; the count is raised last on purpose.
      ++this.m_RowCount;
    }

    public void AddTableColumn(TableColumn tableColumn, out int index, out int pos)
    {
      // As in AddTableRow, the column must already be in Columns.Items, and pos reports the column
      // count before the increment.
      index = this.Columns.Items.IndexOf(tableColumn);
      this.ColumnProperties.Insert(index, tableColumn);
      pos = this.ColumnCount;
      int cellIndex = index;
      for (int row = 0; row < this.RowCount; ++row)
      {
        TableCell tableCell = TableCell.NewItem();
        string uniqueName = this.ParameterSet.GetUniqueName(string.Format("{2}-Cell ( {0} | {1} ) (new column)", row + 1, index % this.ColumnCount + 1, this.Name));
        tableCell.Name = uniqueName;
        this.Items.Insert(cellIndex, tableCell);
        System.Windows.Forms.TreeNode treeNode = new System.Windows.Forms.TreeNode(tableCell.Name);
        treeNode.Tag = tableCell;
        treeNode.SelectedImageIndex = tableCell.ImageIndex;
        treeNode.ImageIndex = tableCell.ImageIndex;
        tableCell.TreeNode = treeNode;
        this.Cells.TreeNode.Nodes.Insert(cellIndex, treeNode);
        // Each insert lengthens the row just filled, so the next row's slot lies ColumnCount + 1
        // further on: with two columns and index 1, the cells go to positions 1 and 4.
        cellIndex += this.ColumnCount;
        ++cellIndex;
      }
      ++this.m_ColumnCount;
    }

    /// <summary>
    /// Only the row lists and the count change, and cells in Items and their tree nodes are left as
    /// they are. The count drops by one even if the item was in neither list.
    /// </summary>
    public void RemoveTableRow(Item tableRow)
    {
      this.Rows.Items.Remove(tableRow);
      this.RowProperties.Remove(tableRow);
      --this.m_RowCount;
    }

    /// <summary>
    /// Same as RemoveTableRow, for columns.
    /// </summary>
    public void RemoveTableColumn(Item tableColumn)
    {
      this.Columns.Items.Remove(tableColumn);
      this.ColumnProperties.Remove(tableColumn);
      --this.m_ColumnCount;
    }

    private void CreateCells(int rowCount, int columnCount)
    {
      // Row numbers use index / ColumnCount and column numbers index % ColumnCount; names are made
      // unique by the parameter set. A final "Header" cell follows the grid.
      for (int index = 0; index < rowCount * columnCount; ++index)
      {
        TableCell tableCell = TableCell.NewItem();
        // Needs ParameterSet for GetUniqueName; the divisor is the ColumnCount property, which
        // CompleteDefaultItem sets before calling.
        string uniqueName = this.ParameterSet.GetUniqueName(string.Format("Cell ( {0} | {1} )", index / this.ColumnCount + 1, index % this.ColumnCount + 1));
        tableCell.Name = uniqueName;
        this.Items.Add(tableCell);
      }
      TableCell headerCell = TableCell.NewItem();
      headerCell.Name = this.ParameterSet.GetUniqueName("Header");
      this.Items.Add(headerCell);
    }
  }
}
