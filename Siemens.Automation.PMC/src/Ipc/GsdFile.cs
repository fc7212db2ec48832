/*
 * Reads a text file line by line and takes the version number from the first line holding a
 * Software_Release entry. If the file does not exist or no line matches, Version stays null. Any
 * exception during reading is logged and swallowed, which also leaves Version null.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using log4net;
using System.IO;

namespace Siemens.Automation.PMC.Ipc
{

    internal class GsdFile
    {
        internal string Version { get; set; }

        private static readonly ILog s_Logger =
            LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        internal GsdFile(string fileName)
        {
            try
            {
                if (File.Exists(fileName))
                {
                    string[] lines = File.ReadAllLines(fileName);
                    // The value must be quoted and start with one or more capital letters, and
                    // only the digits and dots after them are kept. For example, Software_Release
                    // = "V2.1" yields Version "2.1".
                    Regex versionRegex = new Regex(@"Software_Release *=+ *""+[A-Z]+([0-9.]+)""");

                    string line =
                        lines.FirstOrDefault(p => versionRegex.Match(p).Success);


                    if (!string.IsNullOrEmpty(line))
                    {
                        Match m = versionRegex.Match(line);
                        Version = m.Groups[1].Value;
                    }
                }
            }
            catch (Exception)
            {
                // Only the file name is logged, not the exception itself.
                s_Logger.Error("Exception is occured during processing file " + fileName);
            }
        }
    }
}
