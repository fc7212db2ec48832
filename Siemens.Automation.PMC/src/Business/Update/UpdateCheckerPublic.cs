/*
 * Checks the public inventory for a newer release of the tool and tells the user the outcome.
 * IsUpdateAvailable sets InventoryDownloader.SeverityFeedbackHandler and reads
 * InventoryDownloader.Inventory. It then takes the first product's version through
 * GetVersionFromInventory, builds the download file name and compares that version with the
 * installed one from PowerManagement.GetCurrentVersion. Separately, QueryLatestFirmwares fills the
 * static LatestFirmwareList with one entry per product from the same inventory. The feedback
 * handler and logger come from the base class.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Globalization;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Update
{
    public class UpdateCheckerPublic : UpdateChecker
    {
        /// <summary> Different namespace in ExposureFile </summary>
        public static readonly XNamespace TargetNameSpace = "http://www.siemens.com/powerconfig/2014/Update";

        /// <summary>
        /// Readonly, unlike the internal checker: the public download location never changes after
        /// startup.
        /// </summary>
        private static readonly string s_DownloadLocationPublic = KernelSettings.Default.DownloadLocation;

        protected internal override string DownloadAddress
        {
            get
            {
                return s_DownloadLocationPublic;
            }
        }

        protected override string DownloadFilePath
        {
            get
            {
                // Not C:\ProgramData\Siemens\Powerconfig as this directory are challanged in ACL check(write access not reliable)
                return Environment.GetEnvironmentVariable("TEMP") + @"\Siemens\Powerconfig\Public";
            }
        }
        /// <summary>
        /// Stays null until IsUpdateAvailable gets a valid inventory version. It is set before the
        /// installed version is read, so it keeps its value even when that later step returns
        /// Cancel.
        /// </summary>
        private string m_FileName;
        protected override string DownloadFileName
        {
            get
            {
                return m_FileName;
            }
        }

        /// <summary>
        /// Null until QueryLatestFirmwares runs, and null again whenever that call finds no usable
        /// product. It is static, so all instances share it.
        /// </summary>
        public static List<ProductLatestFwVersion> LatestFirmwareList { get; private set; }

        public static void RunUpdateCheckAsync()
        {
            RunUpdateCheckAsync(new UpdateCheckerPublic(new SeverityFeedbackHandler(Severity.Result, false, true)));
        }

        /// <summary>
        /// The trace entries written by IsUpdateAvailable call this with isTraceEnabled false.
        /// </summary>
        public static void RunUpdateCheckSync(bool isTraceEnabled = true)
        {
            RunUpdateCheckSync(new UpdateCheckerPublic(new SeverityFeedbackHandler(Severity.Errors, true, isTraceEnabled)));
        }

       public UpdateCheckerPublic(SeverityFeedbackHandler severityFeedbackHandler)
           : base(severityFeedbackHandler)
        {
        }

        /// <summary>
        /// Returns the raw inventory string together with its parsed form, or null after showing an
        /// error. For example, "V3.3" gives ("V3.3", 3.3). Item2 can still be null when the text
        /// after the first character does not parse; the caller has to check for that.
        /// </summary>
        protected Tuple<string, Version> GetVersionFromInventory(XDocument xDocument)
        {
            if (xDocument == null)
            {
                return null;
            }

            // Only the first Product element is read for the tool's own version.
            string productVersion = xDocument.Document.GetElement(TargetNameSpace + "Inventory")
                .GetElement(TargetNameSpace + "Product")
                .GetElement(TargetNameSpace + "ProductVersion")
                .GetValue();

            // Only an empty or missing value shows the error box here. An unparsable value returns
            // normally, and IsUpdateAvailable then only logs and returns Cancel.
            if (productVersion.IsNullOrEmpty())
            {
                s_SeverityFeedbackHandler.Show(Severity.Errors, Resource.PcfgUpdate_Error_ErrorDeterminingIfUpdateIsAvailable_CAT_MESSAGE, "", PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Error, PmcFeedbackBoxAcceptButton.OK);
                s_SeverityFeedbackHandler.Trace(Severity.Errors, () => Resource.PcfgUpdate_Error_ErrorDeterminingIfUpdateIsAvailable_CAT_MESSAGE, () => TraceMessageType.Error);
                s_Logger.ErrorFormat("UpdateChecker.ParseLatestVersionFromInventory: could not parse latest version from inventory.");

                return null;
            }

            Version version;
            // The first character is dropped because the value looks like "V3.3"; the original
            // string with "V" is kept in Item1 for display and for the file name.
            Version.TryParse(productVersion.Substring(1), out version);

            return Tuple.Create(productVersion, version); // Admin.ConfigurationManagement.TargetNameSpace.ProductVersion = "V3.3"
        }

        /// <summary>
        /// Builds one ProductLatestFwVersion per Product from its name, parsed version, download
        /// location and firmware type. It passes null for the second version and for the direct
        /// download location. Returns null when the document is null or no product has a usable
        /// version.
        /// </summary>
        protected static List<ProductLatestFwVersion> GetProductVersionsFromInventory(XDocument xDocument)
        {
            if (xDocument == null)
            {
                return null;
            }

            var products = xDocument.Document.GetElement(TargetNameSpace + "Inventory")
                .GetElements(TargetNameSpace + "Product");

            if (products != null)
            {
                List<ProductLatestFwVersion> collectionOfProductLatestFwVersion = new List<ProductLatestFwVersion>();

                // Not one global productVersion supported actually, different for each FW:
                foreach (var product in products)
                {
                    Version version;
                    // Products with an empty or missing ProductVersion are skipped; Substring(1) would
                    // drop a digit if the value has no leading "V".
                    string productVersion = product.GetElement(TargetNameSpace + "ProductVersion").GetValue();
                    if (!productVersion.IsNullOrEmpty() && Version.TryParse(productVersion.Substring(1), out version))
                    {
                        ProductLatestFwVersion producLatestFwVersion
                            = new ProductLatestFwVersion(product.GetElement(TargetNameSpace + "Name").GetValue(),
                            version, null, product.GetElement(TargetNameSpace + "DownloadLocation").GetValue(), null, product.GetElement(TargetNameSpace + "FirmwareType").GetValue());
                        collectionOfProductLatestFwVersion.Add(producLatestFwVersion);
                    }
                }

                // An empty list is turned into null, so callers only need a null test.
                if (!DevExpress.XtraPrinting.Native.Helper.IsEmpty(collectionOfProductLatestFwVersion))
                {
                    return collectionOfProductLatestFwVersion;
                }
            }

            return null;
        }

        /// <summary>
        /// Overwrites any earlier list, with null if the inventory is null or has no usable
        /// product.
        /// </summary>
        public static void QueryLatestFirmwares()
        {
            LatestFirmwareList = GetProductVersionsFromInventory(InventoryDownloader.Inventory);
        }

        /// <summary>
        /// Determine if newer PowerConfig version is available and show feedback box to user otherwise when CheckBox is set
        /// </summary>
        /// <returns>If cancel is return when no update is avaliable or error occured</returns>
        protected override DialogResult IsUpdateAvailable()
        {
            // NewVersionCheck in OptionsDialog is set only when RegKey is true: LauncherUpdateAvailable = false

            InventoryDownloader.SeverityFeedbackHandler = s_SeverityFeedbackHandler;
            // The handler is assigned on the line above so that it is already in place when the
            // inventory is read.
            XDocument xDocument = InventoryDownloader.Inventory;

            var versionAvailableOnTheNet = GetVersionFromInventory(xDocument);

            // Covers the case where the version text did not parse. Unlike an empty version, it
            // only writes a log entry and shows no box to the user.
            if (versionAvailableOnTheNet == null || versionAvailableOnTheNet.Item1.IsNullOrEmpty() || versionAvailableOnTheNet.Item2 == null)
            {
                s_Logger.ErrorFormat("UpdateChecker.IsUpdateAvailable: error determining latest pcfg version");
                return DialogResult.Cancel;
            }

            // Example: ProductVersion "V3.3" gives PRODUCT_NAME + "V3.3.exe".
            m_FileName = PRODUCT_NAME + versionAvailableOnTheNet.Item1 + ".exe";

            // The installed version is compared directly as a Version. No product/development
            // split is made here.
            var versionNewerThanCurrentVersion = GetVersionFromAssembly();
            if (versionNewerThanCurrentVersion == null)
            {
                s_Logger.ErrorFormat("UpdateChecker.IsUpdateAvailable: error determining current pcfg version");
                return DialogResult.Cancel;
            }

            // The base-class overload decides whether the inventory version counts as newer. Only
            // in that case is the dialog's result passed back to the caller; every other path
            // returns Cancel.
            if (IsUpdateAvailable(versionAvailableOnTheNet.Item2, versionNewerThanCurrentVersion))
            {
                // The trace entry carries an action that reruns a sync check with tracing off. The
                // message includes the parent of the UI culture, for example "de" for "de-DE".
                s_SeverityFeedbackHandler.Trace(Severity.Result, () => string.Format(Resource.PcfgUpdate_Success_NewUpdateAvailable_Trace_CAT_MESSAGE, versionAvailableOnTheNet.Item1, CultureInfo.CurrentUICulture.Parent.Name), null, () => RunUpdateCheckSync(false), () => TraceMessageType.Information);
                // Offers only open-link and cancel. This class never sets DirectDownloadAddress,
                // so no install button is added.
                return s_SeverityFeedbackHandler.Show(Severity.Result,
                    string.Format(Resource.PcfgUpdate_Success_NewUpdateAvailable_CAT_MESSAGE, versionAvailableOnTheNet.Item1, CultureInfo.CurrentUICulture.Parent.Name, Environment.NewLine), "",
                    PmcFeedbackBoxButton.OpenlinkCancel, PmcFeedbackBoxIcon.Info, PmcFeedbackBoxAcceptButton.OK);

            }
            else if (versionNewerThanCurrentVersion.IsGreaterThan(versionAvailableOnTheNet.Item2))
            {
                // Dont annoy:
                s_SeverityFeedbackHandler.Show(Severity.Info, string.Format(Resource.PcfgUpdate_Success_PcfgUpToDate_CAT_MESSAGE, string.Format("V{0}.{1}", versionNewerThanCurrentVersion.Major, versionNewerThanCurrentVersion.Minor)), "", PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Info, PmcFeedbackBoxAcceptButton.OK);
                s_SeverityFeedbackHandler.Trace(Severity.Info, () => string.Format(Resource.PcfgUpdate_Success_PcfgUpToDate_CAT_MESSAGE, string.Format("V{0}.{1}", versionNewerThanCurrentVersion.Major, versionNewerThanCurrentVersion.Minor)), () => TraceMessageType.Information);
                return DialogResult.Cancel;
            }

            // Reached when both versions are equal, or when neither compares as greater.
            s_SeverityFeedbackHandler.Show(Severity.Info, string.Format(Resource.PcfgUpdate_Success_PcfgUpToDate_CAT_MESSAGE, versionAvailableOnTheNet.Item1), "", PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Info, PmcFeedbackBoxAcceptButton.OK);
            // In this case the message shows the inventory's own string, with its leading "V".
            s_SeverityFeedbackHandler.Trace(Severity.Info, () => string.Format(Resource.PcfgUpdate_Success_PcfgUpToDate_CAT_MESSAGE, versionAvailableOnTheNet.Item1), () => TraceMessageType.Information);
            return DialogResult.Cancel;
        }

        /// <summary>
        /// A null result makes IsUpdateAvailable log an error and return Cancel.
        /// </summary>
        private static Version GetVersionFromAssembly()
        {
            return PowerManagement.GetCurrentVersion();
        }
    }
}
