// Stand-in for the Crystal Reports engine (CrystalDecisions.CrystalReports.Engine, CrystalDecisions.Shared):
// only the members 019 Base.Reporting calls. No layout is rendered: the export writes the report's data
// (template name, then every table of the data source with its rows) as plain text, so a run shows
// what would be printed.
using System;
using System.Data;
using System.IO;
using System.Text;
using CrystalDecisions.Shared;

namespace CrystalDecisions.Shared
{
    public enum ExportFormatType
    {
        PortableDocFormat = 5
    }
}

namespace CrystalDecisions.CrystalReports.Engine
{
    public class PrintOptions
    {
        public string PrinterName { get; set; }
    }

    public class ReportDocument : IDisposable
    {
        private string fileName;
        private DataSet dataSource;
        private readonly PrintOptions printOptions = new PrintOptions();

        public PrintOptions PrintOptions
        {
            get { return printOptions; }
        }

        /// <summary>Loads the template; like the engine, a missing template file fails.</summary>
        public void Load(string filename)
        {
            if (!File.Exists(filename))
                throw new FileNotFoundException("Load report failed: " + filename, filename);
            fileName = filename;
        }

        public void SetDataSource(DataSet dataSet)
        {
            dataSource = dataSet;
        }

        public Stream ExportToStream(ExportFormatType formatType)
        {
            return new MemoryStream(Encoding.UTF8.GetBytes(RenderText()));
        }

        /// <summary>No printer is driven: the report's text goes to standard output.</summary>
        public void PrintToPrinter(int nCopies, bool collated, int startPageN, int endPageN)
        {
            Console.WriteLine("Printing " + nCopies + " copy of " + fileName + " on '" + printOptions.PrinterName
                + "', pages " + startPageN + "-" + endPageN);
            Console.Write(RenderText());
        }

        private string RenderText()
        {
            if (fileName == null)
                throw new InvalidOperationException("No report loaded.");
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("Report: " + Path.GetFileName(fileName));
            if (dataSource != null)
            {
                foreach (DataTable table in dataSource.Tables)
                {
                    if (table.Rows.Count == 0)
                        continue;
                    sb.AppendLine("[" + table.TableName + "]");
                    foreach (DataRow row in table.Rows)
                    {
                        string[] cells = new string[table.Columns.Count];
                        for (int i = 0; i < cells.Length; i++)
                        {
                            object v = row[i];
                            cells[i] = v is byte[] ? "<" + ((byte[])v).Length + " bytes>" : Convert.ToString(v);
                        }
                        sb.AppendLine(string.Join("\t", cells));
                    }
                }
            }
            return sb.ToString();
        }

        public void Dispose()
        {
            dataSource = null;
            fileName = null;
        }
    }
}
