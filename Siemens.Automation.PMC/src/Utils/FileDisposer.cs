/*
 * Owns a file path and deletes that file, and any file of the same name with a registered
 * extension, both on creation and in Dispose, so a using block leaves no leftovers. Factory
 * methods either take a given path or look in a directory for a free name of the form
 * prefix_ticks.extension. AddExtension and SetDeleteRetry return the instance for chaining. They
 * only affect Dispose, because the constructor's own deletion runs before they can be called, with
 * no extensions and the default timeout.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Siemens.Automation.PMC.Utils
{
    public class FileDisposer : IDisposable
    {
        private readonly string m_FileName;
        /// <summary>
        /// Retry window for DeleteFiles, left at its default until SetDeleteRetry sets it.
        /// </summary>
        private TimeoutInMs m_DeleteTimeout;

        public string FileName
        {
            get { return m_FileName;}
        }

        private readonly List<string> m_Extensions = new List<string>();

        /// <summary>
        /// Deleting here makes sure the disposer starts from a path with no file on it.
        /// </summary>
        private FileDisposer(string fileName)
        {
            m_FileName = fileName;
            DeleteFiles();
        }

        public static FileDisposer FromTemporaryFileName(string uniqueFullFileName)
        {
            return new FileDisposer(uniqueFullFileName);
        }

        public static FileDisposer FromTemporaryFileName(string prefix, string extension)
        {
            return FromTemporaryFileName(Path.GetTempPath(), prefix, extension);
        }

        /// <summary>
        /// Makes up to 100 attempts, each named from the current UTC ticks, such as
        /// "log_638000000000000000.txt". A name that already exists is skipped and the next attempt
        /// gets fresh ticks. If all 100 are taken, the method throws.
        /// </summary>
        public static FileDisposer FromTemporaryFileName(string path, string prefix, string extension)
        {
            string executingDirectory = path;

            // try to create multiple different files
            for(int i = 0; i < 100; i++)
            {
                string fileName = string.Format("{0}_{1}.{2}",
                    prefix, DateTime.UtcNow.Ticks, extension);

                string tempFileName = Path.Combine(executingDirectory, fileName);
                if (!File.Exists(tempFileName))
                {
                    if (s_Logger.IsDebugEnabled) s_Logger.DebugFormat("Found tmp file '{0}'", tempFileName);
                    return new FileDisposer(tempFileName);
                }
            }

            throw new Exception("Could not create tmp file name for '" + prefix + "_<ticks>." + extension + "'");
        }

        public FileDisposer AddExtension(string extension)
        {
            m_Extensions.Add(extension);
            return this;
        }

        /// <summary>
        /// Reads the whole file as text and throws if the file is not there.
        /// </summary>
        public string ReadToEnd()
        {
            using (StreamReader reader = new StreamReader(this.FileName))
            {
                return reader.ReadToEnd();
            }
        }

        public FileDisposer SetDeleteRetry(TimeoutInMs timeout)
        {
            m_DeleteTimeout = timeout;
            return this;
        }

        public string ToDebugString()
        {
            return new System.Text.StringBuilder(ReadToEnd()).ToDebugString();
        }

        #region IDisposable impl.

        public void Dispose()
        {
            DeleteFiles();
        }

        #endregion

        /// <summary>
        /// Runs the deletion inside a retry loop that ends with break on success. On failure it
        /// logs a warning and rethrows once the local timeout has elapsed. Otherwise it waits
        /// through SleepWithMessageQueue and tries again with the timeout that call returns.
        /// </summary>
        private void DeleteFiles()
        {
            var timeout = m_DeleteTimeout;
            do
            {
                try
                {
                    if (File.Exists(m_FileName))
                    {
                        File.Delete(FileName);
                    }

                    // An extension such as "*" matches the base name with any extension in the
                    // same directory.
                    foreach (var extension in m_Extensions)
                    {
                        // Each extension replaces the one of this name in the search pattern, so
                        // only files of this name are removed ("*" matches all its extensions).
                        string[] files =
                            Directory.GetFiles(Path.GetDirectoryName(m_FileName), Path.ChangeExtension(Path.GetFileName(m_FileName), extension));
                        foreach (string file in files)
                        {
                            File.Delete(file);
                        }
                    }
                    break;
                }
                catch (Exception e)
                {
                    s_Logger.WarnFormat("Could not delete \"{0}\" - {1}: {2}", m_FileName, timeout, e);
                    // A bare throw rethrows the original exception with its stack trace intact.
                    if (timeout.IsElapsed) throw;

                    timeout = timeout.SleepWithMessageQueue();
                }
            } while (!m_DeleteTimeout.IsElapsed);
        }



        private static readonly log4net.ILog s_Logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    }
}
