using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Reflection;
using System.Threading;
using log4net;

namespace Siemens.Automation.PMC.Business.CsvExportImport.CsvImport
{
    /// <summary>
    ///     This class reads the CSV files, is independent from the separator mechanism that is used in CSV files.
    /// </summary>
    public class CsvStreamReader : ICsvStreamReader
    {
        /// <summary>
        /// Stays null until the first line is read, then is fixed for the whole file.
        /// </summary>
        protected char[] m_Separator;
        private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Candidates that stand in for separators inside quoted values while splitting; the first
        /// one absent from the line is used.
        /// </summary>
        private const string c_FakeSeparators = "|@";
        private const string c_QuotationMark = "\"";
        private readonly StreamReader m_Reader;
        private bool m_IsDisposed;


        /// <summary>
        ///     File name of the opened file
        /// </summary>
        public string FileName
        {
            get;
            private set;
        }

        /// <summary>
        ///     The separator that is used in the csv file
        /// </summary>
        public string Separator
        {
            get { return new string(m_Separator); }
        }

        /// <summary>
        ///     the encoding of the CSV file
        /// </summary>
        public Encoding Encoding
        {
            get;
            protected set;
        }

        /// <summary>
        /// Creates a new reader for the given file, if the file can be opened.
        /// </summary>
        /// <param name="fileName">File name of the csv file</param>
        /// <returns>The reader, or null if the file cannot be opened.</returns>
        public static CsvStreamReader Create(string fileName)
        {
            // The open check and the real open are separate, so the file can still become locked
            // in between.
            return !CanBeOpened(fileName) ? null : new CsvStreamReader(fileName);
        }

        protected CsvStreamReader(string fileName)
        {
            FileName = fileName;
            Encoding = GuessEncoding(fileName);
            // FileShare.ReadWrite lets the file be read while another process holds it open for
            // writing.
            m_Reader = new StreamReader(new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite), Encoding);
        }

        /// <summary>
        /// Constructor for <see cref="CsvStreamReaderMock"/>
        /// </summary>
        public CsvStreamReader() { }

        public void Dispose()
        {
            if (!m_IsDisposed)
            {
                m_IsDisposed = true;
                m_Reader.Close();
            }
        }

        /// <summary>
        /// Reads the current line of the file with all contained values
        /// </summary>
        /// <returns>Array of values of one line</returns>
        public string[] ReadLine()
        {
            if (m_IsDisposed)
            {
                return null;
            }

            var line = m_Reader.ReadLine();

            if (line == null)
            {
                return null;
            }

            // Separator is guessed from the first line only, normally the header, and reused for
            // every later line.
            if (m_Separator == null)
            {
                m_Separator = GuessSeparator(line).ToArray();
            }
            return SegmentLine(line);
        }

        /// <summary>
        /// Checks if the file can be opened for reading.
        /// </summary>
        /// <param name="fileName">File name of the csv file</param>
        /// <returns>If the file is still used by another application</returns>
        public static bool CanBeOpened(string fileName)
        {
            // Only IOException means false; other exceptions such as access denied or an invalid
            // path reach the caller.
            try
            {
                using (new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                }
            }
            catch (IOException fileOpenException)
            {
                s_Logger.WarnFormat("Cannot open csv file '{0}': {1}", fileName, fileOpenException);
                return false;
            }
            return true;
        }

        /// <summary>
        ///     Identifies the separator in csv files
        /// </summary>
        /// <param name="line">Line that contains values and separators</param>
        /// <returns>Separator used in csv file</returns>
        protected static string GuessSeparator(string line)
        {
            // Order is the priority: a line holding both ';' and ',' counts as ';'-separated, e.g.
            // "a;1,5" splits into "a" and "1,5".
            if (line.Contains(";"))
                return ";";
            if (line.Contains("\t"))
                return "\t";
            if (line.Contains(","))
                return ",";
            // Only used when none of the three common separators appears, e.g. a one-column file.
            return Thread.CurrentThread.CurrentCulture.TextInfo.ListSeparator;
        }

        /// <summary>
        ///     Identifies the encoding of the csv file
        /// </summary>
        protected static Encoding GuessEncoding(string fileName)
        {
            var encodingDetectionBuffer = new byte[3];
            using (var fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                fs.Read(encodingDetectionBuffer, 0, 3);
            }
            // Only a UTF-8 byte order mark is detected; files shorter than three bytes leave zeros
            // and fall through.
            if (encodingDetectionBuffer[0] == 0xEF &&
                encodingDetectionBuffer[1] == 0xBB &&
                encodingDetectionBuffer[2] == 0xBF)
                return Encoding.UTF8; // with BOM
            // Files without a BOM use the system ANSI code page, so BOM-less UTF-8 text may be
            // misread.
            return Encoding.Default; // without BOM
        }

        /// <summary>
        /// Identifies the correct separator for the current line and segments the current line into a string array of the actual separator values
        /// </summary>
        /// <param name="line">Current line of the csv file</param>
        /// <returns>String array of the separated values</returns>
        protected string[] SegmentLine(string line)
        {
            // Unquoted lines are split on the separator characters directly; the quote handling
            // below only applies to quoted lines.
            if (!line.Contains(c_QuotationMark))
            {
                return line.Split(m_Separator);
            }

            char fakeSeparator = GetFakeSeparator(line);
            StringBuilder builder = new StringBuilder(line);

            // Quote pairs are matched left to right, and only the first separator character is
            // masked between them.
            int nextQuotationMark = line.IndexOf(c_QuotationMark);
            int nextEndQuotationMark = line.IndexOf(c_QuotationMark, nextQuotationMark + 1);
            do
            {
                // An unclosed quote masks separators up to the end of the line.
                nextEndQuotationMark = nextEndQuotationMark == -1 ? line.Length - 1 : nextEndQuotationMark;
                // Example with ';': a;"b;c";d masks as a;"b|c";d, splits to a, b|c, d, and
                // restores b;c.
                builder.Replace(m_Separator[0], fakeSeparator, nextQuotationMark, nextEndQuotationMark - nextQuotationMark + 1);
                if (nextEndQuotationMark + 1 < line.Length)
                {
                    nextQuotationMark = line.IndexOf(c_QuotationMark, nextEndQuotationMark + 1);
                    nextEndQuotationMark = line.IndexOf(c_QuotationMark, nextQuotationMark + 1);
                }
                else
                {
                    nextQuotationMark = -1;
                }
            } while (nextQuotationMark > -1);

            // Every quote mark is removed, including doubled quotes inside a value.
            builder.Replace("\"", "");
            String[] splittedLine = builder.ToString().Split(m_Separator);

            for (int i = 0; i < splittedLine.Length; i++)
            {
                splittedLine[i] = splittedLine[i].Contains(fakeSeparator) ? splittedLine[i].Replace(fakeSeparator, m_Separator[0]) : splittedLine[i];
            }

            return splittedLine;
        }

        /// <summary>
        /// Retrieves the first character of a defined set of characters that is not contained in the current line.
        /// </summary>
        /// <param name="line">line of the current csv file</param>
        /// <returns>first character that is no substring of the current line.</returns>
        private char GetFakeSeparator(string line)
        {
            // Returns '\0' when the line holds both '|' and '@'.
            return c_FakeSeparators.FirstOrDefault(x => !line.Contains(x));
        }

    }
}
