/*
 * Extends StringTable with a dictionary from the text in one chosen column to that row's array, so
 * rows can be found and edited by key without scanning. Each change made here updates the index
 * afterwards. An indexed column of -1 or out of range turns indexing off. The index holds the same
 * arrays as DataTable, so a change made through either one shows in both. With duplicate keys, the
 * row indexed last wins.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Siemens.Automation.PMC.Utils
{
    public class IndexedStringTable : StringTable
    {
        private readonly int m_IndexedColumn;
        /// <summary>
        /// Indexing applies only when the column lies in 0..ColumnCount-1, with -1 being the
        /// default.
        /// </summary>
        private bool IsIndexDefined { get { return m_IndexedColumn >= 0 && m_IndexedColumn < ColumnCount; }}

        private readonly Dictionary<string, string[]> m_Indexer = new Dictionary<string, string[]>();

        public IndexedStringTable(int rowCount, int columnCount, int indexedColumn = -1) : base(rowCount, columnCount)
        {
            m_IndexedColumn = indexedColumn;
        }

        public override bool WriteCell(int row, int column, string newValue)
        {
            if (!IsWithinBoundaries(row, column))
            {
                return false;
            }

            // The old value is read before the base write so that its key can be removed from the
            // index afterwards.
            var oldValue = DataTable[row][column];
            if (!base.WriteCell(row, column, newValue))
            {
                return false;
            }

            // brought to you by "defensive programming weapons R us":
            this.DataTable[row][column] = newValue;
            this.UpdateIndex(column, oldValue, newValue, this.DataTable[row]);
            return true;
        }

        public override bool InsertRow(int insertBefore, params string[] values)
        {
            if (!base.InsertRow(insertBefore, values))
            {
                return false;
            }

            // After a successful insert, the new row sits at insertBefore, and that array is what
            // gets indexed.
            UpdateIndex(this.DataTable[insertBefore]);
            return true;
        }

        public override bool EditRow(int columnWithKey, string keyValue, int columnToEdit, string newValue)
        {
            // This overload refuses edits to the key column and returns false. The key-based
            // EditRow overload below can still change it.
            if (columnToEdit == m_IndexedColumn)
            {
                return false;
            }
            else if (columnWithKey == m_IndexedColumn)
            {
                // If the lookup column is the indexed one, a dictionary lookup replaces the scan.
                return EditRow(keyValue, columnToEdit, newValue);
            }
            else
            {
                return base.EditRow(columnWithKey, keyValue, columnToEdit, newValue);
            }
        }

        /// <summary>
        /// Finds the row through the index and edits it in place. If columnToEdit is the indexed
        /// column, the row is re-keyed from oldValue to newValue.
        /// </summary>
        public bool EditRow(string keyValue, int columnToEdit, string newValue)
        {
            if (!IsWithinColumnBoundaries(columnToEdit)) return false;

            string[] row;
            if (!m_Indexer.TryGetValue(keyValue, out row)) return false;

            string oldValue = row[columnToEdit];
            row[columnToEdit] = newValue;
            UpdateIndex(columnToEdit, oldValue, newValue, row);
            return true;
        }

        public override int AppendRow(params string[] values)
        {
            // Rows are padded with nulls or cut to ColumnCount. With 4 columns, ["a","b"] becomes
            // ["a","b",null,null], and six values keep only the first four.
            String[] appendableValues = (values.Length <= ColumnCount)
                ? values.Concat(new String[ColumnCount - values.Length]).ToArray()
                : values.Take(ColumnCount).ToArray();

            DataTable.Add(appendableValues);
            UpdateIndex(appendableValues);
            // Returns the index of the new row, which is always the last one.
            return DataTable.Count - 1;
        }

        public bool ContainsKey(string word)
        {
            return m_Indexer.ContainsKey(word);
        }

        private void UpdateIndex(string[] newDataLine)
        {
            // Rows whose key cell is null are stored in the table but are not indexed.
            if (!IsIndexDefined || (newDataLine == null) || !HasValidIndexedColumn(newDataLine) || newDataLine[m_IndexedColumn] == null)
            {
                return;
            }
            m_Indexer[newDataLine[m_IndexedColumn]] = newDataLine;
        }

        private void UpdateIndex(int column, string oldValue, string newValue, string[] dataLine)
        {
            if (!IsIndexDefined || !HasValidIndexedColumn(dataLine))
            {
                return;
            }

            if (column != m_IndexedColumn)
            {
                return;
            }
            // Clearing the key drops the old key from the index and adds no new one.
            if (oldValue != null) m_Indexer.Remove(oldValue);
            // An empty new value leaves the row out of the index, though a null new value would
            // still be added.
            if (newValue == "")
            {
                return;
            }

            m_Indexer[newValue] = dataLine;
        }

        private bool HasValidIndexedColumn(string[] data)
        {
            return m_IndexedColumn >= 0 && m_IndexedColumn < data.Length;
        }
    }
}
