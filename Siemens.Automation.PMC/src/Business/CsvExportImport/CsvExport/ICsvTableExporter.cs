/*
 * Writes CSV as a grid: cells by row and column, appended rows, and edits to rows found by a key
 * column; disposable.
 */
using System;

namespace Siemens.Automation.PMC.Business.CsvExportImport.CsvExport
{
    internal interface ICsvTableExporter : IDisposable
    {
        void WriteCell(int row, int column, string value);
        bool EditRow(int columnWithKey, string keyValue, int columnToEdit, string valueToAdd);
        int AppendRow();
        int AppendRow(params string[] values);
    }
}
