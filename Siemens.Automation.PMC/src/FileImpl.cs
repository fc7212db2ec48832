/*
 * Default IFile implementation that hands existence checks and text-file creation straight to
 * System.IO.File.
 */
using System.IO;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC
{
    /// <summary>
    /// File system access used by default.
    /// </summary>
    public class FileImpl : IFile
    {
        bool IFile.Exists(string path)
        {
            // File.Exists returns false rather than throwing for null, empty or invalid paths.
            return File.Exists(path);
        }

        public StreamWriter CreateText(string path)
        {
            return File.CreateText(path);
        }
    }
}
