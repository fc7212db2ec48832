/*
 * Holds the four-field header row of a CSV file (start sign, version, culture name, creation
 * time), built either for a new export or from the strings read back from an existing file.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;

namespace Siemens.Automation.PMC.Business.CsvExportImport
{
    public class CsvCommonHeader
    {
        private DateTime m_CreationTime;

        public DateTime CreationTime
        {
            get { return m_CreationTime; }
        }

        public string Version
        {
            get;
            private set;
        }

        public CultureInfo Culture
        {
            get;
            private set;
        }

        public static string HeaderStartSign
        {
            get { return "#"; }
        }

        /// <summary>
        /// Equals the number of values GetElements yields, so the importer takes a first line with
        /// fewer fields as data rather than as a header.
        /// </summary>
        public static int ElementCount
        {
            get { return 4; }
        }

        public CsvCommonHeader(string version, CultureInfo culture = null)
        {
            Version = version;
            Culture = culture ?? Thread.CurrentThread.CurrentCulture;
            m_CreationTime = DateTime.Now;
        }

        public CsvCommonHeader(string version, string cultureString, string creationTimeString)
        {
            Version = version;
            try
            {
                Culture = new CultureInfo(cultureString);
                // If the text does not parse, TryParse leaves the creation time at
                // DateTime.MinValue instead of throwing.
                DateTime.TryParse(creationTimeString, out m_CreationTime);
            }
            catch (CultureNotFoundException notFoundEx)
            {
                //Takeover of data can fail, because the CSV file was created on a system with different culture names.
                //Currently we have to avoid that we stay without data after such a failure.
                Culture = CultureInfo.InvariantCulture;
                m_CreationTime = DateTime.Now;
            }
        }

        public IEnumerable<string> GetElements()
        {
            yield return HeaderStartSign;
            yield return Version;
            yield return Culture.ToString();
            // The time is formatted with the header's own culture, the same culture whose name is
            // written in the field before it.
            yield return m_CreationTime.ToString(Culture);
        }
    }
}
