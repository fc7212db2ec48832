using log4net;
using System;
using System.IO;
using System.Runtime.Versioning;
using System.Text.RegularExpressions;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC
{
    /// <summary>
    /// This class gives the opportunity to generate new name and paths
    /// </summary>
	public class ProjectNameCreator
	{
		#region Properties

		/// <summary>
		/// Gets or sets the name.
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// Gets or sets the folder.
		/// </summary>
		public string Folder { get; set; }

        private IFile FileImpl { get; set; }

        #endregion

        #region CTOR

	    /// <summary>
	    /// Initializes a new instance of the <see cref="ProjectNameCreator"/> class.
	    /// </summary>
        /// <param name="folder">The folder. If null or empty, project folder in local app data will be used.</param>
        /// <param name="name">The name.</param>
        public ProjectNameCreator(string folder, string name)
            : this(folder, name, new FileImpl())
        {
        }
        public ProjectNameCreator(string folder, string name, IFile file)
        {
            if (string.IsNullOrEmpty(folder))
            {
                // Empty or null folder falls back to a folder under the local user app data.
                Folder = Path.Combine(PowerManagement.GetLocalUserAppDataPath(), Resource.ProjectFolderPathSuffix);
            }
            else
            {
                Folder = folder;
            }

            Name = name;
            this.FileImpl = file;
        }

        #endregion

        #region public methods

        /// <summary>
		/// Gets a unique project name in the current folder by adding/increasing the project number.
		/// </summary>
		/// <returns></returns>
		public string GetUniqueNameInFolder()
        {
            return GetUniqueNameInFolder(Folder, Name);
        }
        /// <summary>
        /// Appends or bumps a " #n" suffix until no project file exists for that name.
        /// </summary>
        public string GetUniqueNameInFolder(string folder, string name)
        {
            int count = 0;
            var regex = new Regex(" #(\\d+)$");
            var match = regex.Match(name);
            // get number from name
            if (match.Success)
            {
                // Throws OverflowException when the digits exceed the int range.
                count = int.Parse(match.Groups[1].ToString());
                name = name.RegexReplace(" #(\\d+)$", "");
            }
            string newName;
            do
            {
                // Example: "Plant #3" yields "Plant #4" first, then "Plant #5" if that file
                // exists.
                newName = name + " #" + ++count;
            } while (FileImpl.Exists(GetValidFileName(folder, newName)));
            return newName;
        }

		/// <summary>
		/// Gets the project file path for the current folder and name,
		/// with illegal file name characters removed from the name.
		/// </summary>
		/// <returns></returns>
		public string GetValidFileName()
		{
			return GetValidFileName(Folder, Name);
		}
        public string GetValidFileName(string folder, string name)
        {
            // ensure no project file name contains illegal chars
            var validName = name.RegexReplace(@"[\\/:\*\?""<>|]", "");
            // The project gets its own folder of the same name, e.g. folder\Plant\Plant.splx.
            return Path.Combine(Path.Combine(folder, validName), validName) + ".splx";
        }

        /// <summary>
        /// Determines whether a file exists at the specified path; invalid paths yield false.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns>
        ///   <c>true</c> if a file exists at the specified path; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsValidPath(string path)
        {
            bool result = false;
            try
            {
                var fileInfo = new FileInfo(path);

                if (fileInfo.Exists)
                {
                    result = true;
                }
            }
            catch (ArgumentNullException)
            {

                return result;
            }
            catch (System.Security.SecurityException)
            {
                return result;
            }
            catch (ArgumentException)
            {
                return result;
            }
            catch (UnauthorizedAccessException)
            {
                return result;
            }
            catch (PathTooLongException)
            {
                return result;
            }
            catch (NotSupportedException)
            {
                return result;
            }

            return result;
        }
        #endregion
    }
}
