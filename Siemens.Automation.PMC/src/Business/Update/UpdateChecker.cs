/*
 * Base for update checks, plus the static routines that act on their outcome. A subclass
 * implements IsUpdateAvailable, which returns a DialogResult. RunUpdateCheckSync turns that result
 * into one of two actions. With OK and a non-blank direct address, it downloads the installer with
 * progress and cancellation, then launches it. With Yes, it opens the download location in the
 * shell. The feedback handler and the progress lock are static and shared by all instances.
 * Failures while opening locations, deleting files or starting the installer are logged, not
 * thrown.
 */
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Utils;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using log4net;

namespace Siemens.Automation.PMC.Business.Update
{
    public abstract class UpdateChecker
    {
        protected static readonly log4net.ILog s_Logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Static but assigned in each constructor, so the most recently constructed checker's
        /// handler is used by every static routine.
        /// </summary>
        protected static SeverityFeedbackHandler s_SeverityFeedbackHandler;
        protected const string PRODUCT_NAME = "Powerconfig";

        public enum FirmwareTypes
        {
            DeviceFirmware,
            LanguagePack,
            Bootloader,
            /// <summary>
            /// Fallback for any firmware type string that is not recognised.
            /// </summary>
            None,
        }

        /// <summary>
        /// Combined with DownloadFileName using a backslash to form the local installer path.
        /// </summary>
        protected virtual string DownloadFilePath { get; private set; }
        protected virtual string DownloadFileName { get; private set; }
        protected internal virtual string DownloadAddress { get; protected set; }
        protected internal virtual string DirectDownloadAddress { get; protected set; }

        protected UpdateChecker(SeverityFeedbackHandler severityFeedbackHandler)
        {
            s_SeverityFeedbackHandler = severityFeedbackHandler;
        }

        /// <summary>
        /// One entry describing a product's latest version and its download locations. The firmware
        /// type arrives as text and is mapped to FirmwareTypes on construction.
        /// </summary>
        public class ProductLatestFwVersion
        {
            public string Name { get; protected set; }
            public Version DevelopmentVersion { get; protected set; }
            public Version ProductVersion { get; protected set; }
            public string DownloadLoaction { get; protected set; }
            public string DirectDownloadLocation { get; protected set; }
            public FirmwareTypes FirmwareType { get; protected set; }

            public ProductLatestFwVersion(
                string name, Version productVersion, Version developmentVersion,
                string downloadLocation, string directDownloadLocation, string firmwareType)
            {
                Name = name;
                DevelopmentVersion = developmentVersion;
                ProductVersion = productVersion;
                DownloadLoaction = downloadLocation;
                DirectDownloadLocation = directDownloadLocation;
                FirmwareType = GetFirmwareType(firmwareType);
            }

            /// <summary>
            /// Exact, case-sensitive match. "Firmware" maps to DeviceFirmware, while null,
            /// "firmware" or any unknown text maps to None.
            /// </summary>
            private FirmwareTypes GetFirmwareType(string firmwareType)
            {
                switch (firmwareType)
                {
                    case "Firmware":
                        return FirmwareTypes.DeviceFirmware;
                    case "LanguagePack":
                        return FirmwareTypes.LanguagePack;
                    case "Bootloader":
                        return FirmwareTypes.Bootloader;
                   
                    default:
                        return FirmwareTypes.None;
                }
            }
        }

        /// <summary>
        /// True only for a strictly newer remote version. For example, 2.1 against 2.0 gives true,
        /// and 2.0 against 2.0 gives false. Version.CompareTo treats a null argument as smaller, so
        /// a null assemblyVersion also gives true.
        /// </summary>
        protected static bool IsUpdateAvailable(
            Version versionOnTheNet, Version assemblyVersion)
        {
            return versionOnTheNet.CompareTo(assemblyVersion) > 0;
        }

        /// <summary>
        /// RunUpdateCheckSync reads the result. OK with a direct address means download and
        /// install, and Yes means open the download page.
        /// </summary>
        protected abstract DialogResult IsUpdateAvailable();

        public static void StartBrowserWithDownloadAddress(string downloadLocation)
        {
            try
            {
                // A location starting with "http" (which also covers "https") is handed to the
                // shell after {0} is replaced by the parent culture name, e.g. "de" for a "de-DE"
                // UI culture.
                if (downloadLocation.StartsWith("http"))
                {
                    Process.Start(string.Format(downloadLocation, CultureInfo.CurrentUICulture.Parent.Name));
                }
                else
                {
                    // Other locations get "\Setup" appended by the inner Format. The outer Format
                    // then fills any placeholders that remain with the parent culture name.
                    Process.Start(string.Format(string.Format(downloadLocation + "{0}", @"\Setup"), CultureInfo.CurrentUICulture.Parent.Name));
                }
            }
            catch (Win32Exception win32Ex)
            {
                // Win32Exception is raised when the shell cannot open the target. It is logged,
                // not rethrown.
                s_Logger.ErrorFormat("There is no default browser defined, cannot show download link, exception = {0}", win32Ex);
            }
            catch (Exception ex)
            {
                s_Logger.ErrorFormat("There was an error showing download location in browser, exception = {0}", ex);
            }
        }

        /// <summary>
        /// Downloads the file to downloadPath and blocks the calling thread until the completion
        /// event fires. Progress goes to the token as increments, so the token accumulates at most
        /// 100. It returns true only when the transfer finished without an error.
        /// </summary>
        protected static bool DownloadPowerConfig(
            string address, string downloadPath, string downloadFileName, IFeedbackProgressToken progressToken)
        {
            using (var client = new CertificateWebClient())
            {
                var downloadSuccessful = false;
                var downloadCompleted = false;
                var progressPercentage = 0;
                client.DownloadProgressChanged += (sender, args) =>
                {
                    // Progress events may arrive on other threads; the lock keeps the compare and
                    // update of progressPercentage atomic.
                    lock (s_Lock)
                    {
                        // Reports only forward movement as a delta. For example, events at 10, 10
                        // and 35 report 10, nothing, then 25.
                        if (progressPercentage < args.ProgressPercentage)
                        {
                            progressToken.Progress(args.ProgressPercentage - progressPercentage);
                            progressPercentage = args.ProgressPercentage;
                        }
                    }
                };
                // The only place that ends the wait loop below. Without it firing, the loop would
                // never exit.
                client.DownloadFileCompleted += (sender, args) =>
                {
                    if (args.Error == null)
                    {
                        downloadSuccessful = true;
                    }
                    downloadCompleted = true;
                };
                var addr = new Uri(address);
                // Creates the target folder if needed. An existing folder is left as it is.
                Directory.CreateDirectory(downloadPath);
                client.DownloadFileAsync(addr, downloadPath + "\\" + downloadFileName);
                // Spins without sleeping until completion. While the token is stopped, CancelAsync
                // is requested again on every pass.
                while (!downloadCompleted)
                {
                    if (progressToken.IsStopped)
                    {
                        client.CancelAsync();
                    }
                }
                
                return downloadSuccessful;
            }
        }

        protected static void RunUpdateCheckAsync(UpdateChecker updateChecker)
        {
            // Fire-and-forget. The returned DialogResult is discarded, so no download or browser
            // launch follows an asynchronous check.
            Task.Factory.StartNew(() => updateChecker.IsUpdateAvailable());
        }

        protected static void RunUpdateCheckSync(UpdateChecker updateChecker) {
            var response = updateChecker.IsUpdateAvailable();
            // A direct download needs both a non-blank direct address and an OK answer. OK with a
            // blank address does nothing. Only Yes opens DownloadAddress.
            if (updateChecker.DirectDownloadAddress != null &&
                updateChecker.DirectDownloadAddress.Trim().IsNotNullOrEmpty()  && response == System.Windows.Forms.DialogResult.OK)
            {
                StartDownloadProcess(updateChecker);
            }
            else if(response == System.Windows.Forms.DialogResult.Yes) {
                StartBrowserWithDownloadAddress(updateChecker.DownloadAddress);
            }
        }

        /// <summary>
        /// Firmware updates are never downloaded here. The location is only opened, using the same
        /// culture and \Setup rules.
        /// </summary>
        public static void RunUpdateFirmwareCheckSync(string downloadLocation) {
            StartBrowserWithDownloadAddress(downloadLocation);
        }

        private static void StartDownloadProcess(UpdateChecker updateChecker)
        {
            // Progress runs over 100 units from 0, matching the percentage deltas that
            // DownloadPowerConfig reports.
            var downloadProgress = FeedbackHandler.CreateProgress(Resource.DownloadPowerconfig_CAT_MESSAGE, true);
            var downloadProcessFinished = false;
            downloadProgress.Start(100, 0, () =>
            {
                downloadProcessFinished = DownloadPowerConfig(
                    updateChecker.DirectDownloadAddress, updateChecker.DownloadFilePath, updateChecker.DownloadFileName, downloadProgress);
            });
            // The same path DownloadPowerConfig writes to, rebuilt here for install or cleanup.
            var downloadedFilePath = updateChecker.DownloadFilePath + "\\" + updateChecker.DownloadFileName;
            // Installs only when the download succeeded and the user did not stop it. A stopped
            // run falls through to cleanup even if the transfer had finished.
            if (downloadProcessFinished && !downloadProgress.IsStopped)
            {
                s_SeverityFeedbackHandler.Trace(Severity.Result, () => Resource.DownloadSuccessful_CAT_MESSAGE,
                    () => TraceMessageType.Information);
                StartInstaller(downloadedFilePath);
            }
            else
            {
                // Removes a partial or unwanted file on every non-install path.
                DeleteTemporaryFile(downloadedFilePath);
                // A user cancellation cleans up silently. Only a genuine failure shows the error
                // box and traces the error.
                if (!downloadProgress.IsStopped)
                {
                    s_SeverityFeedbackHandler.Show(Severity.Errors, Resource.DownloadFailed_CAT_MESSAGE,
                        icon: PmcFeedbackBoxIcon.Error);
                    s_SeverityFeedbackHandler.Trace(Severity.Errors, () => Resource.DownloadFailed_CAT_MESSAGE,
                        () => TraceMessageType.Error);
                }
            }
        }

        private static void DeleteTemporaryFile(string filePath)
        {
            // A missing file is skipped. A failed delete is logged and otherwise ignored.
            if(File.Exists(filePath))
            {
                try
                {
                    File.Delete(filePath);
                }
                catch(Exception ex)
                {
                    s_Logger.ErrorFormat("Error deleting temporary install file. Exception: {0}", ex);
                }
            }
        }

        private static void StartInstaller(string filePath)
        {
            if (File.Exists(filePath))
            {
                try
                {
                    // Runs the file directly, without the shell and without a window. Disposing
                    // the Process object releases only the handle; the installer keeps running.
                    using (var process = new Process
                    {
                        StartInfo =
                        {
                            FileName = filePath,
                            UseShellExecute = false,
                            CreateNoWindow = true
                        }
                    })
                    {
                        process.Start();
                    }
                }
                catch(Exception ex)
                {
                    s_Logger.ErrorFormat("Error starting powerconfig installer. Exception: {0}", ex);
                }
            }
        }

        /// <summary>
        /// One lock for all downloads, guarding progress bookkeeping in the DownloadProgressChanged
        /// handler.
        /// </summary>
        private static readonly object s_Lock = new object();

        private static bool IsAscii(byte b)
        {
            // Accepts bytes 32 through 127. Control bytes 0–31 and bytes of 128 or more give
            // false.
            return b > 31 && b < 128;
        }
    }
}
