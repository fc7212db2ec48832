/*
 * Writes the rows of the message grid to a CSV file that the user picks. Export first builds the
 * header, then one string array per data row laid out by that header, then asks for a path and
 * writes everything through CsvExporter. The header holds the grouped and visible column captions,
 * two extra columns after the timestamp column when one is given, and then the detail property
 * names gathered from all rows. Rows fill cells in the same column walk, so header and rows must
 * be built from the same grid state.
 */
namespace Siemens.Automation.PMC.Controls.Cockpits.MessageLog
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Windows.Forms;

  using DevExpress.XtraGrid.Columns;
  using DevExpress.XtraGrid.Views.Grid;

  using log4net;

  using Siemens.Automation.PMC.Business.CsvExportImport.CsvExport;
  using Siemens.Automation.PMC.Utils;

  internal class MessageLogExporter
  {
    private static readonly ILog s_Logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    private readonly GridView m_GridViewMessages;
    /// <summary>
    /// Optional; when set, each row gets two extra cells right after this column's cell, for the
    /// offset timestamp and the timestamp state.
    /// </summary>
    private readonly GridColumn m_ColTimestamp;

    internal MessageLogExporter(GridView gridViewMessages, GridColumn colTimestamp = null)
    {
      m_GridViewMessages = gridViewMessages;
      m_ColTimestamp = colTimestamp;
    }

    internal void Export()
    {
      var header = CreateHeader();
      var rows = CreateRows(header);
      Save(header, rows);
    }

    private List<string> CreateHeader()
    {
      // Maps each caption to its sort position; captions must be unique, because Dictionary.Add
      // throws on a duplicate key.
      var dictionary = new Dictionary<string, int>();
      foreach (var gridColumn in GetColumns())
      {
        dictionary.Add(gridColumn.Caption, dictionary.Count);
        if (m_ColTimestamp != null && gridColumn == m_ColTimestamp)
        {
          dictionary.Add(Properties.Resource.FormattedTimestamp, dictionary.Count);
          dictionary.Add(Properties.Resource.TimestampState, dictionary.Count);
        }
      }

      // Add the details
      var maxIndexOfPropertyGridProperties = dictionary.Count;
      // Detail names already used as column captions are skipped, so such a value lands in that
      // column's cell.
      foreach (var propertyGridProperty in GetPropertyDetailsHeader())
      {
        if (!dictionary.ContainsKey(propertyGridProperty.DisplayName))
        {
          // Detail positions are the column count plus the property's own Index, so they can tie;
          // the final OrderBy/ThenBy breaks ties by name. Example: with 5 columns, details "B" and
          // "A" both at Index 0 get 5 and come out as "A", "B".
          dictionary.Add(propertyGridProperty.DisplayName, maxIndexOfPropertyGridProperties + propertyGridProperty.Index);
        }
      }

      // Return the Headers
      return dictionary.OrderBy(x => x.Value).ThenBy(x => x.Key).Select(x => x.Key).ToList();
    }

    private IEnumerable<string[]> CreateRows(List<string> header)
    {
      var rows = new List<string[]>();

      for (var i = 0; i < m_GridViewMessages.DataRowCount; i++)
      {
        // Sized to the header; detail cells that a row has no value for stay null.
        var row = new string[header.Count];
        var rowHandle = i;
        // k walks the column cells in the same order CreateHeader used, so the positions match.
        var k = 0;
        foreach (var gridColumn in GetColumns())
        {
          row[k] = m_GridViewMessages.GetRowCellDisplayText(rowHandle, gridColumn);
          
          if (m_ColTimestamp != null && gridColumn == m_ColTimestamp)
          {
            // The row object is cast with "as" and used without a null check, so a timestamp
            // column requires every row to be an IMessageLogEntry.
            IMessageLogEntry logEntry = m_GridViewMessages.GetRow(rowHandle) as IMessageLogEntry;
            row[k] = logEntry.DateTime.ToString(System.Globalization.CultureInfo.CurrentUICulture);
            // Converts to UTC via the entry's zone, then back out at that zone's BaseUtcOffset,
            // which ignores daylight saving. Example: 14:00 summer time in a UTC+1 zone with DST
            // gives 12:00 UTC and then "…T13:00:00+01:00".
            var utcDateTime = TimeZoneInfo.ConvertTime(logEntry.DateTime, logEntry.TimeZoneInfo, TimeZoneInfo.Utc);
            var offsetDateTime = new DateTimeOffset(DateTime.SpecifyKind(utcDateTime, DateTimeKind.Unspecified), TimeSpan.Zero).ToOffset(logEntry.TimeZoneInfo.BaseUtcOffset);
            row[++k] = offsetDateTime.ToString("yyyy-MM-dd'T'HH:mm:ssK", System.Globalization.CultureInfo.InvariantCulture);
            row[++k] = logEntry.DateTimeState.GetAttributeOfType<LocalizedNameAttribute>().DisplayName;
          }

          // Moves k past the last cell written, which is the third cell when the timestamp branch
          // ran.
          k++;
        }

        // Add Details
        foreach (var propertyGridProperty in GetPropertyDetails(rowHandle))
        {
          // The header holds DisplayName, so the lookup uses DisplayName as well.
          var indexOfValue = header.IndexOf(propertyGridProperty.DisplayName);
          // The property is passed to GetValue as its own component.
          row[indexOfValue] = Convert.ToString(propertyGridProperty.GetValue(propertyGridProperty));
        }

        rows.Add(row);
      }

      return rows;
    }

    /// <summary>
    /// Grouped columns come before visible ones; both the header and the rows rely on this order.
    /// </summary>
    private IEnumerable<GridColumn> GetColumns()
    {
      return this.m_GridViewMessages.GroupedColumns.Concat(this.m_GridViewMessages.VisibleColumns);
    }

    /// <summary>
    /// Collects detail properties across all rows, keeping the first one seen for each Name; the
    /// header then uses their DisplayName.
    /// </summary>
    private IEnumerable<PropertyGridProperty> GetPropertyDetailsHeader()
    {
      var dictionary = new Dictionary<string, PropertyGridProperty>();
      for (int i = 0; i < m_GridViewMessages.DataRowCount; i++)
      {
        IMessageLogEntry logEntry = m_GridViewMessages.GetRow(i) as IMessageLogEntry;
        if (logEntry.Details != null)
        {
          foreach (PropertyGridProperty propertyGridProperty in logEntry.Details)
          {
            if (!dictionary.ContainsKey(propertyGridProperty.Name))
            {
              dictionary.Add(propertyGridProperty.Name, propertyGridProperty);
            }
          }
        }
      }

      return dictionary.Values;
    }

    /// <summary>
    /// A lazy iterator, read in full by the foreach in CreateRows.
    /// </summary>
    private IEnumerable<PropertyGridProperty> GetPropertyDetails(int rowHandle)
    {
      IMessageLogEntry logEntry = m_GridViewMessages.GetRow(rowHandle) as IMessageLogEntry;
      if (logEntry.Details != null)
      {
        foreach (PropertyGridProperty propertyGridProperty in logEntry.Details)
        {
          yield return propertyGridProperty;
        }
      }
    }

    private void Save(IEnumerable<string> header, IEnumerable<string[]> rows)
    {
      SaveFileDialog saveFileDialog1 = new SaveFileDialog();
      saveFileDialog1.CheckPathExists = true;
      saveFileDialog1.DefaultExt = "csv";
      saveFileDialog1.Filter = Properties.Resource.FileFilterCsv;
      saveFileDialog1.RestoreDirectory = true;
      string strFileName;
      // The dialog is disposed when the block ends; if the dialog returns anything but OK, nothing
      // is written.
      using (var dialogResult = saveFileDialog1)
      {
        if (dialogResult.ShowDialog(m_GridViewMessages.GridControl) != DialogResult.OK)
        {
          return;
        }

        strFileName = dialogResult.FileName;
      }

      var csvExporter = new CsvExporter("V1.0", System.Globalization.CultureInfo.CurrentUICulture, null, true);
      // The header is added as the first row, ahead of the data rows.
      csvExporter.AddRow(header);

      foreach (var row in rows)
      {
        csvExporter.AddRow(row);
      }

      csvExporter.Export(strFileName, false);
    }
  }
}
