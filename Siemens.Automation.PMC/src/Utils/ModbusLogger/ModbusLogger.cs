/*
 * Writes byte arrays as lines of lowercase two-digit hex to ModbusLog.txt in the temp folder, and
 * Log and LogDebug open the file on first use. Start truncates the file and Stop closes it, so
 * Stop must follow a Start. Open does nothing unless the file exists and otherwise hands it to the
 * shell to open.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using log4net;

namespace Siemens.Automation.PMC.Utils.ModbusLogger
{
    public static class ModbusLogger
    {
        private static readonly string m_LogFileName = Path.Combine(Path.GetTempPath(), "ModbusLog.txt");
        private static StreamWriter m_LogFile;
        private static bool m_IsStarted;

        public static void Open()
        {
            if (File.Exists(m_LogFileName))
            {
                var proc = new Process {StartInfo = {FileName = m_LogFileName, UseShellExecute = true, CreateNoWindow = true, WorkingDirectory = Path.GetDirectoryName(m_LogFileName) ?? ""}};
                proc.Start();
            }
        }

        public static void Start()
        {
            // The false argument means overwrite, so each Start discards the previous log.
            m_LogFile = new StreamWriter(m_LogFileName, false);
            m_IsStarted = true;
        }

        public static void Stop()
        {
            m_LogFile.Close();
            m_IsStarted = false;
        }

        internal static void Log(byte[] textToLog)
        {
            if (!m_IsStarted) Start();

            if (textToLog == null)
            {
                // A null array writes the marker with no line break, so the next entry continues
                // on the same line.
                m_LogFile.Write("<empty>");
                return;
            }

            var stringBuilder = new StringBuilder();
            // Example: bytes 0x0A and 0xFF produce "0a ff " followed by a newline.
            foreach (var s in textToLog.Select(x => x.ToString("x2") + " "))
            {
                stringBuilder.Append(s);
            }

            stringBuilder.AppendLine("");
            m_LogFile.Write(stringBuilder);
        }

        internal static void LogDebug(byte[] textToLog, ILog logger)
        {
            // Opens the file when logging has not started, yet writes the hex line only to the
            // given logger.
            if (!m_IsStarted) Start();

            var stringBuilder = new StringBuilder();
            foreach (var s in textToLog.Select(x => x.ToString("x2") + " "))
            {
                stringBuilder.Append(s);
            }

            stringBuilder.AppendLine("");
            logger.Debug(stringBuilder);
        }
    }
}
