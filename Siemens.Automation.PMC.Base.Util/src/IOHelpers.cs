using System;
using System.IO;

namespace Siemens.Automation.PMC.Base.Util
{
    public class IOHelpers
    {
        // this class is only meant to contain static methods.
        // make constructor private to prohibit instantiation
        private IOHelpers() { }

        /// <summary>
        /// Deletes directory
        /// </summary>
        /// <param name="directoryToDelete">Directory to delete</param>
        public static void DeleteDirectory(string directoryToDelete)
        {
            // A missing directory is ignored, not reported.
            if (!Directory.Exists(directoryToDelete))
                return;

            // first remove subdirectories
            foreach (String subDirectory in Directory.GetDirectories(directoryToDelete))
            {
                // Children go first because Directory.Delete without the recursive flag fails on a
                // non-empty directory. Read-only files make File.Delete throw and stop the whole
                // deletion.
                DeleteDirectory(subDirectory);
            }

            // then remove files
            foreach (String theFile in Directory.GetFiles(directoryToDelete))
            {
                File.Delete(theFile);
            }

            // finally remove directory
            Directory.Delete(directoryToDelete);
        }

        /// <summary>
        /// Deletes files in given directory
        /// </summary>
        /// <param name="fromDirectory">Directory whose files are deleted</param>
        public static void DeleteFiles(string fromDirectory)
        {
            if (!Directory.Exists(fromDirectory))
                return;

            // then remove files
            foreach (String theFile in Directory.GetFiles(fromDirectory))
            {
                File.Delete(theFile);
            }
        }

        /// <summary>
        /// Copies files from one directory to another
        /// </summary>
        /// <param name="from">Source directory</param>
        /// <param name="to">Target directory</param>
        public static void CopyFiles(string from, string to)
        {
            // get all files from "from" back out into individual files
            String filename;
            // GetFiles returns only files, not subdirectories, so the Exists check below never
            // skips anything.
            String[] files = Directory.GetFiles(from);
            foreach (String file in files)
            {
                if (Directory.Exists(file))
                    continue;
                // The substring keeps the leading backslash, so the target must be given without a
                // trailing separator. Existing files are overwritten.
                filename = to + file.Substring(file.LastIndexOf("\\"));
                File.Copy(file, filename, true);
            }
        }
    }

}
