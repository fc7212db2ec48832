using System;
using System.Linq;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;

namespace Siemens.Automation.PMC.Business.CsvExportImport.CsvExport
{
    /// <summary>
    /// The factory for providing csv stream writers.
    /// </summary>
    public class CsvStreamWriterFactory : ICsvStreamWriterFactory
    {
        public ICsvStreamWriter Create(string fileName, bool append = false, string separator = null)
        {
            return new CsvStreamWriter(fileName, append, separator);
        }
    }

    /// <summary>
    /// The class that extends <see cref="StreamWriter"/>, allows to write data in a csv.
    /// <remarks>
    /// Data is quoted if data contains the used separator, a quote or a line break.
    /// </remarks>
    /// </summary>
    public class CsvStreamWriter : ICsvStreamWriter
    {
        protected string m_Separator;
        private bool m_IsDisposed;
        private readonly StreamWriter m_StreamWriter;
        private readonly string[] m_KnownSeparators = new[] { ",", ";" };
        
        /// <summary>
        /// Initializes a new instance of the <see cref="CsvStreamWriter"/> class.
        /// </summary>
        /// <param name="fileName">path and name of the export csv file.</param>
        /// <param name="append">True for appending csv lines; false overwrite it silently.</param>
        /// <param name="separator">The string that separates the content.</param>
        public CsvStreamWriter(string fileName, bool append = false, string separator = null)
        {
            // Defaults to the UI culture's list separator, whereas the reader falls back to the
            // current culture.
            m_Separator = separator ?? Thread.CurrentThread.CurrentUICulture.TextInfo.ListSeparator;
            // Always UTF-8 with BOM, which the reader's encoding guess recognises.
            m_StreamWriter = new StreamWriter(fileName, append, Encoding.UTF8);
        }

        public void WriteLine(IEnumerable<string> elements)
        {
            if (elements == null)
            {
                return;
            }

            // Values holding the separator, a quote or a line break are quoted, with embedded quotes
            // doubled; null becomes an empty cell.
            var line = elements.Select(x => x != null
                                            ? x.Contains(m_Separator) || x.Contains("\"") || x.Contains("\r") || x.Contains("\n")
                                                ? string.Format("\"{0}\"", x.Replace("\"", "\"\""))
                                                : x
                                            : "");

            m_StreamWriter.WriteLine(string.Join(m_Separator, line));
        }
        
        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Non-short-circuit '&' has no effect here since both operands are side-effect free
            // bools.
            if (!m_IsDisposed & disposing)
            {
                m_IsDisposed = true;
                m_StreamWriter.Flush();
                m_StreamWriter.Close();
            }
        }
    }
}
