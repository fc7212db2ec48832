using System.IO;

namespace Siemens.Automation.PMC.Business
{
    /// <summary>
    /// Path helpers the project handler uses.
    /// </summary>
    public static class PathExtensions
    {
        /// <summary>
        /// A new, not yet existing folder name under the user's temp folder.
        /// </summary>
        public static string GetTempFolderName()
        {
            return Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        }
    }
}
