/*
 * Converts an older project to the 2.0 format by running two external converter programs in
 * sequence, with a backup in between. Do splits the given path into directory and file name and
 * passes them down, and the returned result carries the original path and the success flag. Each
 * converter run checks that its program exists and starts it without a window. It then polls once
 * per second until the program exits or 15 seconds pass, showing a message box and returning false
 * on any failure. If the backup throws, an OldProject.xml in the project folder is deleted and the
 * conversion stops.
 */
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Utils;
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Business.Conversion
{
    class ProjectConverterV10ToV20 : ProjectConverter
    {
        internal override ProjectConverterResult Do(String fileName)
        {
            String filename = Path.GetFileName(fileName);
            String path = Path.GetDirectoryName(fileName);

            // The original full path is kept in the result, whether or not the conversion
            // succeeded.
            return new ProjectConverterResult(ConvertFrom1_1To2_0(filename, path), fileName);
        }

        private bool ConvertFrom1_1To2_0(String filename, String path)
        {
            // Upgrade from 1.1 to 2.0 is necessary
            if (!RunConverterExeFromVersion1_1(filename, path))
            {
                return false;
            }

            try
            {
                BackupFile(Path.Combine(path, filename), ProjectHandler.ReleaseVersion.V11);
            }
            catch (Exception ex)
            {
                FeedbackHandler.Show(String.Format(PMC.Properties.Resource.ConvertError_CAT_MESSAGE, ex.Message), "", PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Error, PmcFeedbackBoxAcceptButton.OK, default(DialogId), null);
                // Only a file named OldProject.xml in the project folder is removed; the project
                // file itself stays.
                DeleteOldProject(path);
                return false;       // Unable to backup.
            }

            return  RunConverterExeToVersion2_0(filename, path); 
        }

        private bool RunConverterExeFromVersion1_1(String filename, String path)
        {
            // The first program is looked up under PowerManagement.GetCurrentDirectory(), while
            // the second is looked up under the application's executable folder.
            String filepath = Path.Combine(PowerManagement.GetCurrentDirectory(), "VersionConverter1_1To2_0", "VersionConverterFromVersion1_1", "Base.VersionConverterForVersion1_1.exe");
            if (!File.Exists(filepath))
            {
                FeedbackHandler.Show(String.Format(PMC.Properties.Resource.FileDoesNotExist_CAT_MESSAGE, filepath), "", PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK, default(DialogId), null);
                return false;
            }

            using (System.Diagnostics.Process proc = new Process()
            {
                StartInfo = new ProcessStartInfo()
                {
                    FileName = filepath,
                    UseShellExecute = false,
                    CreateNoWindow = true,
                    Arguments = '\"' + path + "\" \"" + filename + '\"',
                },
            })
            {
                proc.Start();
                // The check runs after each one-second sleep, so a program still running gets
                // about 15 to 16 seconds before this returns false.
                DateTime timeoutAt = DateTime.Now.AddSeconds(15);
                while (!proc.HasExited)
                {
                    Thread.Sleep(1000);
                    if (timeoutAt < DateTime.Now)
                    {
                        var fileWithPath = Path.Combine(path, filename);
                        FeedbackHandler.Show(String.Format(PMC.Properties.Resource.ErrorMsgBadFileFormat_CAT_MESSAGE, fileWithPath), "", PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Error, PmcFeedbackBoxAcceptButton.OK, default(DialogId), null);
                        return false;
                    }
                }

                // A program that exits in time but with a nonzero code is reported as a bad file
                // format, naming the full project path.
                if (proc.ExitCode != 0)
                {
                    var fileWithPath = Path.Combine(path, filename);
                    FeedbackHandler.Show(String.Format(PMC.Properties.Resource.ErrorMsgBadFileFormat_CAT_MESSAGE, fileWithPath), "", PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Error, PmcFeedbackBoxAcceptButton.OK, default(DialogId), null);
                    return false;
                }

                return true;
            }
        }

        private bool RunConverterExeToVersion2_0(String filename, String path)
        {
            String filepath = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath),
                            "VersionConverter1_1To2_0", "VersionConverterToVersion2_0", "Siemens.Automation.PMC.Base.VersionConverterForVersion2_0.exe");
            if (!File.Exists(filepath))
            {
                FeedbackHandler.Show(String.Format(PMC.Properties.Resource.FileDoesNotExist_CAT_MESSAGE, filepath), "", PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK, default(DialogId), null);
                return false;
            }

            using (System.Diagnostics.Process proc = new Process()
            {
                StartInfo = new ProcessStartInfo()
                {
                    FileName = filepath,
                    UseShellExecute = false,
                    CreateNoWindow = true,
                    Arguments = '\"' + path + "\" \"" + Path.GetFileNameWithoutExtension(filename) + "\" spl",
                    WorkingDirectory = Path.GetDirectoryName(filepath) ?? "."
                },
            })
            {
                proc.Start();
                DateTime timeoutAt = DateTime.Now.AddSeconds(15);
                while (!proc.HasExited)
                {
                    Thread.Sleep(1000);
                    if (timeoutAt < DateTime.Now)
                    {
                        FeedbackHandler.Show(String.Format(PMC.Properties.Resource.ErrorMsgBadFileFormat_CAT_MESSAGE, filename), "", PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK, default(DialogId), null);
                        return false;
                    }
                }
            }

            // Reached once the program has exited within the timeout.
            return true;
        }

        private static void DeleteOldProject(String path)
        {
            if (File.Exists(Path.Combine(path, "OldProject.xml")))
            {
                File.Delete(Path.Combine(path, "OldProject.xml"));
            }
        }
    }
}
