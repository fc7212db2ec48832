/*
 * Migrates a project found in an older directory layout. Do copies the old file into the folder of
 * the new project file, creating that folder if needed, then renames the old file's grandparent
 * folder to a backup name. A failed copy is logged, shown to the user as a warning and returned as
 * failure; a failed rename is only logged, and the result still reports success with the copied
 * path.
 */
using System;
using System.IO;
using System.Reflection;
using log4net;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Conversion
{
    internal class ProjectConverterTci : ProjectConverter
    {
        private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly ProjectInfoTci m_ProjectInfoTci;

        internal ProjectConverterTci(string projectFileName, string projectRoot, string plcId)
        {
            m_ProjectInfoTci = new ProjectInfoTci(projectFileName, projectRoot, plcId);
        }

        internal override ProjectConverterResult Do(string fileName)
        {
            var parentDir = Path.GetDirectoryName(m_ProjectInfoTci.ProjectFileName);
            // The copy keeps the old file's name, not the name of the new project file.
            var parsedFile = Path.Combine(parentDir, Path.GetFileName(fileName));

            if (!Directory.Exists(parentDir))
            {
                Directory.CreateDirectory(parentDir);
            }

            try
            {
                // No overwrite flag: an existing file at the target makes the copy throw, so the
                // conversion fails.
                File.Copy(fileName, parsedFile);
            }
            catch (Exception ex)
            {
                s_Logger.ErrorFormat("Could not copy old project file {0} to new project file {1}: {2}", fileName, parsedFile, ex);
                FeedbackHandler.Show(
                    Resource.ErrorMsgUpdateOldTpf_CAT_MESSAGE,
                    fileName,
                    PmcFeedbackBoxButton.OK,
                    PmcFeedbackBoxIcon.Warning,
                    PmcFeedbackBoxAcceptButton.OK);

                return new ProjectConverterResult(false, fileName);
            }

            // Two levels up from the old file: for root\dir\id\id.spl this is root\dir, so that
            // whole folder is moved aside.
            var parentFolder = Path.GetDirectoryName(Path.GetDirectoryName(fileName));
            try
            {
                BackupDirectory(parentFolder);
            }
            catch (Exception ex)
            {
                s_Logger.ErrorFormat("Could not rename old project file folder {0} - ignoring: {1}", parentFolder, ex);
            }

            return new ProjectConverterResult(true, parsedFile);
        }
    }
}
