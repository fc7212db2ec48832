/*
 * Builds a report snapshot of the cockpit's value grids. The constructor walks each
 * ValueGridControl child of the workspace's cockpit in the order GetChildren returns them. For
 * each grid it produces a Table named after the grid's display text, holding only the grid's
 * visible rows and, within those rows, only cells whose data is visible.
 */
using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.PMC.Controls.Cockpits;
using Cell = Siemens.Automation.PMC.Controls.Cockpits.Value.Cell;
using System.Windows.Forms;
using Siemens.Automation.PMC.Controls.Cockpits.Value;
namespace Siemens.Automation.PMC.Controls.Reports
{
    public class CockpitTablesReportData
    {
        public List<Table> Tables
        {
            get;
            private set;
        }

        public CockpitTablesReportData(WorkspaceControl workspaceControl)
        {
            Tables = new List<Table>();
            foreach (ValueGridControl valueGrid in workspaceControl.CockpitControl.GetChildren<ValueGridControl>())
            {
                Table table = new Table();
                table.Name = valueGrid.Display.Text;
                // Row here is the grid's own row type, not the nested Table.Row, which is only
                // reachable by name from inside Table.
                foreach (Row row in valueGrid.Rows.Where(x => x.Visible))
                {
                    // The Where filter is lazy; AddRow's ToList runs it, so the row keeps the
                    // cells that are data-visible when the report is built.
                    table.AddRow(row.Cells.Where(x => x.DataVisible));
                }
                Tables.Add(table);
            }
        }

        public class Table
        {
            public string Name
            {
                get;
                set;
            }

            public List<Row> Rows
            {
                get;
                private set;
            }

            public Table()
            {
                Rows = new List<Row>();
            }

            public void AddRow(IEnumerable<Cell> rowValues)
            {
                // The copy means later changes to the caller's sequence don't reach this row.
                Rows.Add(new Row() { Cells = rowValues.ToList() });
            }

            public class Row
            {
                public List<Cell> Cells
                {
                    get;
                    set;
                }

                public Row()
                {
                    // Starts empty so a Row built without setting Cells never has a null list.
                    Cells = new List<Cell>();
                }
            }
        }
    }
}
