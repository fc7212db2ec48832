using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls.Cockpits.Value;
using Siemens.Automation.PMC.Runtime;

namespace Siemens.Automation.PMC.Controls.Cockpits
{
    /// <summary>
    /// The value table of a cockpit (TableDisplay): a Cell per TableCell, in rows and columns sized
    /// by their weights. Shown for a device, polled cells check their channel in with the runtime
    /// and show its values; property cells get their value from the CellValueUpdater.
    /// </summary>
    public class ValueGridControl : DisplayControl
    {
        private readonly TableDisplay m_TableDisplay;
        private readonly List<Row> m_Rows = new List<Row>();
        private readonly ColumnCollection m_Columns = new ColumnCollection();
        private Device m_Device;

        public ValueGridControl(Display display, bool configurationMode)
            : base(display, configurationMode)
        {
            m_TableDisplay = (TableDisplay)display;
            var cells = m_TableDisplay.Items.OfType<TableCell>().ToList();
            int columnCount = m_TableDisplay.ColumnCount;
            for (int c = 0; c < columnCount; c++)
            {
                var tableColumn = (TableColumn)m_TableDisplay.ColumnProperties[c];
                m_Columns.Add(new Column { TableColumn = tableColumn, Text = tableColumn.Text, Visible = tableColumn.Visible, Weight = tableColumn.Weight });
            }
            for (int r = 0; r < m_TableDisplay.RowCount; r++)
            {
                var tableRow = (TableRow)m_TableDisplay.RowProperties[r];
                var row = new Row { TableRow = tableRow, Visible = tableRow.Visible, Weight = tableRow.Weight };
                for (int c = 0; c < columnCount && r * columnCount + c < cells.Count; c++)
                {
                    var cell = new Cell(this) { Tag = cells[r * columnCount + c], RowIndex = r, ColumnIndex = c };
                    cell.DataVisible = row.Visible && m_Columns[c].Visible;
                    row.Cells.Add(cell);
                    m_Columns[c].Cells.Add(cell);
                    Controls.Add(cell);
                }
                m_Rows.Add(row);
            }
            Sizing();
        }

        public IEnumerable<Row> Rows
        {
            get { return m_Rows; }
        }

        public IEnumerable<Column> Columns
        {
            get { return m_Columns; }
        }

        private IEnumerable<Cell> AllCells
        {
            get { return m_Rows.SelectMany(x => x.Cells); }
        }

        public override void ShowItem(ProjectItem item)
        {
            m_Device = item as Device;
            if (m_Device == null)
            {
                return;
            }
            foreach (Cell cell in AllCells)
            {
                TableCell definition = cell.CellDefinition;
                if (string.IsNullOrEmpty(definition.ChannelName))
                {
                    continue;
                }
                switch (definition.CellInfoType)
                {
                    case CellInfoType.PropertyText:
                    case CellInfoType.PropertyValue:
                    case CellInfoType.PropertyValueRaw:
                    case CellInfoType.PropertyValue3WL10Trigger:
                    case CellInfoType.PropertyValueATC6300Output:
                    case CellInfoType.Channel3x20Led:
                        CellValueUpdater.SetValueInfo(definition.ChannelName, cell, true, m_Device);
                        break;
                    default:
                        cell.CockpitValueInfo = m_Device.ParameterSetChannels.Get<ICockpitValueInfo>(definition.ChannelName);
                        break;
                }
                cell.InitSubItems(m_Device);
            }
            Invalidate(true);
        }

        public override void RefreshData()
        {
            base.RefreshData();
            foreach (Cell cell in AllCells)
            {
                cell.Invalidate();
            }
        }

        public override IEnumerable<IRuntimeInfo> GetCheckedInChannels(out bool firstIsKeepAliveChannel)
        {
            firstIsKeepAliveChannel = false;
            return AllCells.Where(x => x.CellDefinition.CellInfoType.IsPollingType()).Select(x => x.CockpitValueInfo as IRuntimeInfo).Where(x => x != null).ToList();
        }

        public override void Close()
        {
            foreach (Cell cell in AllCells.ToList())
            {
                cell.Close();
            }
            base.Close();
        }

        public override void Painting(PaintEventArgs e)
        {
            base.Painting(e);
            foreach (Cell cell in AllCells.Where(x => x.Visible))
            {
                GraphicsState state = e.Graphics.Save();
                e.Graphics.TranslateTransform(cell.Left, cell.Top);
                cell.Painting(e);
                e.Graphics.Restore(state);
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            Sizing();
        }

        /// <summary>
        /// Shares the content area among the visible columns and rows by their weights.
        /// </summary>
        private void Sizing()
        {
            int columnWeights = m_Columns.Where(x => x.Visible).Sum(x => x.Weight);
            int rowWeights = m_Rows.Where(x => x.Visible).Sum(x => x.Weight);
            int x0 = ContentX;
            foreach (Column column in m_Columns)
            {
                column.X = x0;
                column.Width = column.Visible && columnWeights > 0 ? ContentWidth * column.Weight / columnWeights : 0;
                x0 += column.Width;
            }
            int y0 = ContentY;
            foreach (Row row in m_Rows)
            {
                row.Y = y0;
                row.Height = row.Visible && rowWeights > 0 ? ContentHeight * row.Weight / rowWeights : 0;
                y0 += row.Height;
                foreach (Cell cell in row.Cells)
                {
                    Column column = m_Columns[cell.ColumnIndex];
                    cell.Bounds = new Rectangle(column.X, row.Y, column.Width, row.Height);
                }
            }
        }
    }
}
