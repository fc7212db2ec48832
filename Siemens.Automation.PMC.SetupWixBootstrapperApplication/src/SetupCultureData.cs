/*
 * Stores the setup culture name as the first line of SetupCulture.txt in a temporary log
 * directory, or in the system temp path when no directory is given. Reads return en-GB when the
 * file is missing, empty or unreadable. Both reading and writing log exceptions instead of
 * throwing them.
 */
using System;
using System.IO;
using System.Reflection;
using log4net;

namespace Siemens.Automation.PMC.SetupWixBootstrapperApplication
{
    internal class SetupCultureData
    {
        private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private static string s_FileName = "SetupCulture.txt";
        private static readonly string s_DefaultCulture = "en-GB";
        private readonly string m_TempLogDirectory;

        private string SetupCultureFileName
        {
            get
            {
                return Path.Combine(m_TempLogDirectory, s_FileName);
            }
        }

        public SetupCultureData(string tempLogDirectory)
        {
            m_TempLogDirectory = tempLogDirectory ?? Path.GetTempPath();
        }

        internal string SetupCultureName
        {
            get
            {
                if (!File.Exists(SetupCultureFileName))
                {
                    return s_DefaultCulture;
                }

                try
                {
                    // A file holding "de-DE" returns "de-DE". An empty file makes readFile[0]
                    // throw, which lands in the catch and yields the default.
                    string[] readFile = File.ReadAllLines(SetupCultureFileName);
                    s_Logger.InfoFormat("SetupCultureData_get, returned culture: {0}", readFile[0]);
                    return readFile[0];
                }
                catch (Exception e)
                {
                    s_Logger.InfoFormat("SetupCultureData_get, exception: {0}", e);
                }

                return s_DefaultCulture;
            }
            set
            {
                try
                {
                    // The old file is deleted before the new value is written. The value is
                    // written without a line break and read back as a single line.
                    if (File.Exists(SetupCultureFileName))
                    {
                        File.Delete(SetupCultureFileName);
                    }
                    File.WriteAllText(SetupCultureFileName, value);

                }
                catch (Exception e)
                { 
                    s_Logger.InfoFormat("SetupCultureData_set, exception: {0}", e);
                }
            }
        }
    }
}
