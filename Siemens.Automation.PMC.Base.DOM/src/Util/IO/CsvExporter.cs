using System;
using System.Text;
using Siemens.Automation.PMC.Base.Interfaces;

namespace Siemens.Automation.PMC.Base.Util.IO
{
    /// <summary>
    /// Der CsvExporter exportiert eine Datenreigen mit Header in eine Datei mit Komma Separation.
    /// </summary>
    public class CsvExporter : IExporter
    {

        /// <summary>
        /// Static fields: the Quoteall and Separator setters change the behaviour of every exporter
        /// instance.
        /// </summary>
        protected static Boolean quoteall = false;
        protected static String separator = ";";

        /// <summary>
        /// generic infos in headers
        /// </summary>
        protected Object[] headerItems;

        public Boolean Quoteall
        {
            set { quoteall = value; }
        }

        public String Separator
        {
            set { separator = value; }
        }

        protected string PrepareString(string s)
        {
            // Values are quoted when they contain a quote, comma, newline or the current
            // separator. For example, a"b becomes "a""b".
            if ((quoteall == true) || (s.IndexOfAny(("\",\n\r" + separator).ToCharArray()) > -1))
            {
                s = s.Replace("\"", "\"\"");
                s = "\"" + s + "\"";
            }
            return s;
        }

        public String ItemsToString(object[] items)
        {
            StringBuilder sb = new StringBuilder();

            // Each item is followed by the separator, so a line also ends with one. For example,
            // {1, 2} gives "1;2;".
            for (int cnt = 0; cnt < items.Length; cnt++)
            {
                Object item = items[cnt];

                // A null item makes the whole line null, and nothing built before it is returned.
                if (item == null)
                {
                    return null;
                }

                String stringToAdd = PrepareString(item.ToString());
                sb.Append(stringToAdd + separator);
            }

            return sb.ToString();
        }

        /// <summary>
        /// handle generic infos in headers
        /// </summary>
        /// <param name="headerInfos"></param>
        public void SetHeaderInfo(object[] headerInfos)
        {
            this.headerItems = headerInfos;
        }

        /// <summary>
        /// method hides the line write functionality
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="timestamp"></param>
        public void WriteHeader(string fileName, DateTime timestamp)
        {
            // The header starts a new file, so it has to be written before any WriteLine call.
            TextFile.DeleteFile(fileName);
            TextFile.WriteLine(fileName, this.ItemsToString(this.headerItems));
        }

        /// <summary>
        /// method writes a line
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="lineItems"></param>
        public void WriteLine(string fileName, object[] lineItems)
        {
            TextFile.WriteLine(fileName, this.ItemsToString(lineItems));
        }
    }
}
