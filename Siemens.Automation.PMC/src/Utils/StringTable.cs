using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Siemens.Automation.PMC.Utils
{
    /// <summary>
    /// A table of strings with a fixed number of columns; rows are string arrays of that width.
    /// </summary>
    public class StringTable : IEnumerable<string[]>
    {
        protected readonly List<string[]> DataTable = new List<string[]>();

        public int ColumnCount { get; private set; }

        public int RowCount
        {
            get { return DataTable.Count; }
        }

        public StringTable(int columnCount) : this(0, columnCount)
        {
        }

        public StringTable(int rowCount, int columnCount)
        {
            ColumnCount = columnCount;
            for (int i = 0; i < rowCount; i++)
            {
                DataTable.Add(new string[columnCount]);
            }
        }

        protected bool IsWithinColumnBoundaries(int column)
        {
            return column >= 0 && column < ColumnCount;
        }

        protected bool IsWithinBoundaries(int row, int column)
        {
            return row >= 0 && row < DataTable.Count && IsWithinColumnBoundaries(column);
        }

        public string ReadCell(int row, int column)
        {
            if (!IsWithinBoundaries(row, column))
            {
                return null;
            }
            return DataTable[row][column];
        }

        public IEnumerable<string> ReadRow(int row)
        {
            if (row < 0 || row >= DataTable.Count)
            {
                return Enumerable.Empty<string>();
            }
            return DataTable[row];
        }

        public List<string[]> ReadRows(int rowStart, int rowEnd)
        {
            List<string[]> rows = new List<string[]>();
            for (int row = Math.Max(0, rowStart); row <= rowEnd && row < DataTable.Count; row++)
            {
                rows.Add(DataTable[row]);
            }
            return rows;
        }

        public bool Contains(string value)
        {
            return DataTable.Any(row => row.Contains(value));
        }

        public virtual bool WriteCell(int row, int column, string newValue)
        {
            if (!IsWithinBoundaries(row, column))
            {
                return false;
            }
            DataTable[row][column] = newValue;
            return true;
        }

        public virtual bool InsertRow(int insertBefore, params string[] values)
        {
            if (insertBefore < 0 || insertBefore > DataTable.Count)
            {
                return false;
            }
            DataTable.Insert(insertBefore, ToRow(values));
            return true;
        }

        public virtual bool EditRow(int columnWithKey, string keyValue, int columnToEdit, string newValue)
        {
            if (!IsWithinColumnBoundaries(columnWithKey) || !IsWithinColumnBoundaries(columnToEdit))
            {
                return false;
            }
            for (int row = 0; row < DataTable.Count; row++)
            {
                if (DataTable[row][columnWithKey] == keyValue)
                {
                    return WriteCell(row, columnToEdit, newValue);
                }
            }
            return false;
        }

        public virtual int AppendRow(params string[] values)
        {
            DataTable.Add(ToRow(values));
            return DataTable.Count - 1;
        }

        private string[] ToRow(string[] values)
        {
            values = values ?? new string[0];
            return (values.Length <= ColumnCount)
                ? values.Concat(new string[ColumnCount - values.Length]).ToArray()
                : values.Take(ColumnCount).ToArray();
        }

        public IEnumerator<string[]> GetEnumerator()
        {
            return DataTable.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
