/*
 * Checks an internal XML inventory, read from InventoryDownloader.InventoryInternal in
 * TargetNameSpace, for newer product and firmware releases. IsUpdateAvailable takes the
 * powerconfig release list from GetVersionsFromInventory and the running product and development
 * versions from GetVersionsFromAssembly. It then either compares against the release with the same
 * product version or falls back to the highest product version listed. The chosen release's
 * download location, direct download address and file name are stored so the DownloadAddress and
 * DownloadFileName overrides return them afterwards. QueryLatestFirmwares separately fills the
 * static LatestFirmwareList from every product in the same inventory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Update
{
    // Enable example:
    // regedit: HKEY_LOCAL_MACHINE -> SOFTWARE -> Siemens -> Powerconfig -> add string value InternalUpdate = true
    public class UpdateCheckerInternal : UpdateChecker
    {
        /// <summary> Different namespace in ExposureFile </summary>
        public static readonly XNamespace TargetNameSpace = "http://www.siemens.com/powerconfig/2015/UpdateInternal";

        /// <summary>
        /// Starts from the configured setting and is overwritten by IsUpdateAvailable with the
        /// chosen release's DownloadLocation. Being static, the value is shared by every instance
        /// and by later checks.
        /// </summary>
        private static string s_DownloadLocationInternal = KernelSettings.Default.DownloadInternalLocation;

        protected internal override string DownloadAddress
        {
            get
            {
                return s_DownloadLocationInternal;
            }
        }

        /// <summary>
        /// Built from the TEMP environment variable of the current process, with a fixed subfolder
        /// appended.
        /// </summary>
        protected override string DownloadFilePath
        {
            get
            {
                // Not C:\ProgramData\Siemens\Powerconfig as this directory are challanged in ACL check(write access not reliable)
                return Environment.GetEnvironmentVariable("TEMP") + @"\Siemens\Powerconfig\Internal";
            }
        }
        /// <summary>
        /// Null until IsUpdateAvailable picks a release, because only that method assigns it.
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
        /// Null until QueryLatestFirmwares runs, and null again whenever that call finds no
        /// document, no products or no usable version entry.
        /// </summary>
        public static List<ProductLatestFwVersion> LatestFirmwareList { get; private set; }

        public UpdateCheckerInternal(SeverityFeedbackHandler severityFeedbackHandler)
            : base(severityFeedbackHandler)
        {
        }

        /// <summary>
        /// Gets started from e.g.: PmcResourceCheckPage or OptionsDialog or HelpDialog
        /// </summary>
        public static void RunUpdateCheckAsync()
        {
            // Notify user always; Note: In OptionsDialog user can decide if PcfgUpdate should be checked
            RunUpdateCheckAsync(new UpdateCheckerInternal(new SeverityFeedbackHandler(Severity.Result, false, true)));
        }

        /// <summary>
        /// IsUpdateAvailable calls this with isTraceEnabled false from its trace entries, so a
        /// rerun started from a trace message does not trace again.
        /// </summary>
        public static void RunUpdateCheckSync(bool isTraceEnabled = true)
        {
            // Notify user only in case of error
            RunUpdateCheckSync(new UpdateCheckerInternal(new SeverityFeedbackHandler(Severity.Errors, true, isTraceEnabled)));
        }

        /// <summary>
        /// Collects every product's firmware versions, skipping entries that cannot be used, and
        /// returns null when the document is null or nothing usable is found.
        /// </summary>
        protected static List<ProductLatestFwVersion> GetProductVersionsFromInventory(XDocument xDocument)
        {
            if (xDocument == null)
            {
                return null;
            }

            // Only Product elements in TargetNameSpace under an Inventory element in the same
            // namespace are matched, because XName comparison includes the namespace.
            var products = xDocument.Document.GetElement(TargetNameSpace + "Inventory")
                .GetElements(TargetNameSpace + "Product");

            if (products != null)
            {
                List<ProductLatestFwVersion> collectionOfProductLatestFwVersion = new List<ProductLatestFwVersion>();

                foreach (XElement product in products)
                {
                    var name = product.GetElement(TargetNameSpace + "Name").GetValue();
                    // Each Version element becomes a five-string tuple in this order: product
                    // version, development version, download location, direct download location
                    // and firmware type.
                    var threeTuples = product.GetElements(TargetNameSpace + "Version")
                        .Select(version =>
                            Tuple.Create(
                                version.GetElement(TargetNameSpace + "ProductVersion").GetValue(),
                                version.GetElement(TargetNameSpace + "DevelopmentVersion").GetValue(),
                                version.GetElement(TargetNameSpace + "DownloadLocation").GetValue(),
                                version.GetElement(TargetNameSpace + "DirectDownloadLocation").GetValue(),
                                version.GetElement(TargetNameSpace + "FirmwareType").GetValue()
                                ));

                    foreach (var versionTuple in threeTuples)
                    {
                        Version productVersion;
                        Version developmentVersion;
                        if (versionTuple.Item5 != null &&
                            Version.TryParse(versionTuple.Item1, out productVersion) &&
                            Version.TryParse(versionTuple.Item2, out developmentVersion))
                        {
                            ProductLatestFwVersion producLatestFwVersion
                                = new ProductLatestFwVersion(name, productVersion, developmentVersion, versionTuple.Item3, versionTuple.Item4, versionTuple.Item5);
                            collectionOfProductLatestFwVersion.Add(producLatestFwVersion);
                        }
                    }
                }

                // The list is returned only through this check; every other path ends in the null
                // below.
                if (!DevExpress.XtraPrinting.Native.Helper.IsEmpty(collectionOfProductLatestFwVersion))
                {
                    return collectionOfProductLatestFwVersion;
                }
            }

            return null;
        }

        /// <summary>
        /// Tuple1: ProductVersion
        /// Tuple2: DevelopmentVersion
        /// Tuple3: DownloadLocation
        /// Tuple4: DirectDownloadLocation
        /// </summary>
        protected List<Tuple<Version, Version, string, string>> GetVersionsFromInventory(XDocument xDocument)
        {
            // Only the first Product whose Name equals "powerconfig" after lowercasing is read, so
            // "PowerConfig" matches as well.
            if (xDocument != null)
            {
                // Pass along casing
                XElement powerconfigXml = xDocument.Document.GetElement(TargetNameSpace + "Inventory")
                    .GetElements(TargetNameSpace + "Product")
                    .FirstOrDefault(x => x.GetElement(TargetNameSpace + "Name").GetValue().ToLower().Equals("powerconfig"));

                if (powerconfigXml != null)
                {
                    IEnumerable<Tuple<string, string, string, string>> twoTuples = powerconfigXml.GetElements(TargetNameSpace + "Version")
                        .Select(version =>
                            Tuple.Create(
                                version.GetElement(TargetNameSpace + "ProductVersion").GetValue(),
                                version.GetElement(TargetNameSpace + "DevelopmentVersion").GetValue(),
                                version.GetElement(TargetNameSpace + "DownloadLocation").GetValue(),
                                version.GetElement(TargetNameSpace + "DirectDownloadLocation").GetValue()));

                    List<Tuple<Version, Version, string, string>> version2TupleList = new List<Tuple<Version, Version, string, string>>();
                    foreach (Tuple<string, string, string, string> versionTupleDecimal in twoTuples)
                    {
                        Version productVersion;
                        Version developmentVersion;
                        // A Version element whose product or development version fails to parse is
                        // dropped. If every element is dropped, the method falls through to the
                        // error path.
                        if (Version.TryParse(versionTupleDecimal.Item1, out productVersion) && Version.TryParse(versionTupleDecimal.Item2, out developmentVersion))
                        {
                            version2TupleList.Add(Tuple.Create(productVersion, developmentVersion, versionTupleDecimal.Item3, versionTupleDecimal.Item4));
                        }
                    }

                    if (version2TupleList.Count > 0)
                    {
                        return version2TupleList;
                    }
                }
            }

            // Reached for a null document, a missing powerconfig product or no parsable version.
            // The user has already been shown an error box and a trace entry when null comes back,
            // so callers only log and cancel.
            s_SeverityFeedbackHandler.Show(Severity.Errors, Resource.PcfgUpdate_Error_ErrorDeterminingIfUpdateIsAvailable_CAT_MESSAGE, "", PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Error, PmcFeedbackBoxAcceptButton.OK);
            s_SeverityFeedbackHandler.Trace(Severity.Errors, () => Resource.PcfgUpdate_Error_ErrorDeterminingIfUpdateIsAvailable_CAT_MESSAGE, () => TraceMessageType.Error);
            s_Logger.ErrorFormat("UpdateChecker.ParseLatestVersionFromInventory: could not parse latest version from inventory.");

            return null;
        }

        public static void QueryLatestFirmwares()
        {
            LatestFirmwareList = GetProductVersionsFromInventory(InventoryDownloader.InventoryInternal);
        }

        /// <summary>
        /// Determine if newer PowerConfig version is available and show feedback box to user otherwise when CheckBox is set
        /// </summary>
        /// <returns>If cancel is return when no update is avaliable or error occured</returns>
        protected override DialogResult IsUpdateAvailable()
        {
            // NewVersionCheck in OptionsDialog is set only when RegKey is true: InternalUpdate = true
            InventoryDownloader.SeverityFeedbackHandler = s_SeverityFeedbackHandler;
            XDocument xDocument = InventoryDownloader.InventoryInternal;

            // A null result here means GetVersionsFromInventory has already reported the error to
            // the user.
            var avaliablePCfgReleases = GetVersionsFromInventory(xDocument);

            if (avaliablePCfgReleases == null)
            {
                s_Logger.ErrorFormat("UpdateChecker.IsUpdateAvailable: error determining latest pcfg version");
                return DialogResult.Cancel;
            }

            var avaliablePCfgRelease = GetVersionsFromAssembly();

            // GetVersionsFromAssembly may return null versions when a built string fails to parse,
            // so both parts are checked before any comparison.
            if (avaliablePCfgRelease == null || avaliablePCfgRelease.Item1 == null || avaliablePCfgRelease.Item2 == null)
            {
                s_Logger.ErrorFormat("UpdateChecker.IsUpdateAvailable: error determining current pcfg version");
                return DialogResult.Cancel;
            }

            var matchingSalesVersion = avaliablePCfgReleases.Where((x) => { return x.Item1.CompareTo(avaliablePCfgRelease.Item1) == 0; }).ToList();
            if (matchingSalesVersion.Any())
            {
                // Only the first matching release is used. Its development version is passed to
                // the base two-argument overload together with the running development version.
                if (IsUpdateAvailable(matchingSalesVersion.First().Item2, avaliablePCfgRelease.Item2))
                {
                    // Remember download value
                    s_DownloadLocationInternal = matchingSalesVersion.First().Item3;
                    // In case of direct download set it to null to provide download page
                    DirectDownloadAddress = matchingSalesVersion.First().Item4;

                    m_FileName = "Powerconfig_" + matchingSalesVersion.First().Item1 + "_" + matchingSalesVersion.First().Item2 + ".exe";

                    if (KernelSettings.Default.PcfgVersionCheck)
                    {
                        s_SeverityFeedbackHandler.Trace(Severity.Result, () => string.Format(Resource.NewPowerconfigVersionIsAvaliable_CAT_MESSAGE, matchingSalesVersion.First().Item1 + "/" + matchingSalesVersion.First().Item2, s_DownloadLocationInternal), null, () => RunUpdateCheckSync(false), () => TraceMessageType.Information);
                    }

                    var pmcFeedbackBoxButton = PmcFeedbackBoxButton.OpenlinkCancel;
                    // A non-empty direct download address adds an install choice next to opening
                    // the link.
                    if (DirectDownloadAddress.IsNotNullOrEmpty())
                    {
                        pmcFeedbackBoxButton = PmcFeedbackBoxButton.InstallOpenlinkCancel;
                    }

                    // With the version check setting off, the download fields above are still
                    // updated, but nothing is traced or shown and Cancel is returned.
                    if (!KernelSettings.Default.PcfgVersionCheck)
                    {
                        return DialogResult.Cancel;
                    }

                    // Returns the button the user picked in the feedback box.
                    return s_SeverityFeedbackHandler.Show(Severity.Result,
                        string.Format(Resource.PcfgUpdate_Success_NewInternalUpdateAvailable_CAT_MESSAGE, matchingSalesVersion.First().Item1 + "/" + matchingSalesVersion.First().Item2, s_DownloadLocationInternal, Environment.NewLine), "",
                        pmcFeedbackBoxButton, PmcFeedbackBoxIcon.Info, PmcFeedbackBoxAcceptButton.OK);
                }
                else
                {
                    // Being up to date produces an info box and trace only when the version check
                    // setting is on; either way the method ends with Cancel.
                    if (KernelSettings.Default.PcfgVersionCheck)
                    {
                        s_SeverityFeedbackHandler.Show(Severity.Info, string.Format(Resource.PcfgUpdate_Success_PcfgUpToDate_CAT_MESSAGE, matchingSalesVersion.First().Item1 + "/" + matchingSalesVersion.First().Item2), "", PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Info, PmcFeedbackBoxAcceptButton.OK);
                        s_SeverityFeedbackHandler.Trace(Severity.Info, () => string.Format(Resource.PcfgUpdate_Success_PcfgUpToDate_CAT_MESSAGE, matchingSalesVersion.First().Item1 + "/" + matchingSalesVersion.First().Item2), () => TraceMessageType.Information);
                    }
                }
            }
            else
            {
                // New or lower version
                var maxSalesVersion = avaliablePCfgReleases.Max(y => y.Item1);
                string maxSalesVersionString = maxSalesVersion.ToString();
                // In case of exact SalesVersion(also development version), download link
                var exactVersion = avaliablePCfgReleases.FirstOrDefault(z => z.Item1.CompareTo(maxSalesVersion) == 0);
                m_FileName = "Powerconfig_" + maxSalesVersionString;

                if (exactVersion != null)
                {
                    maxSalesVersionString = maxSalesVersion + "/" + exactVersion.Item2;
                    m_FileName += "_" + exactVersion.Item2;
                    // Remember download value
                    s_DownloadLocationInternal = exactVersion.Item3;
                    // In case of direct download set it to null to provide download page
                    DirectDownloadAddress = exactVersion.Item4;
                }

                // The trace entry carries a callback that reruns the check synchronously with
                // tracing disabled.
                if (KernelSettings.Default.PcfgVersionCheck)
                {
                    s_SeverityFeedbackHandler.Trace(Severity.Result, () => string.Format(Resource.NewPowerconfigVersionIsAvaliable_CAT_MESSAGE, maxSalesVersionString, s_DownloadLocationInternal), null, () => RunUpdateCheckSync(false), () => TraceMessageType.Information);
                }

                if (KernelSettings.Default.PcfgVersionCheck)
                {
                    // Only an OK button is offered here, with a warning icon, since the running
                    // build matches no listed product version.
                    return s_SeverityFeedbackHandler.Show(Severity.Result,
                            string.Format(Resource.PcfgUpdate_Success_NewInternalUpdateAvailable_CAT_MESSAGE, maxSalesVersionString, s_DownloadLocationInternal, Environment.NewLine), "",
                            PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK);
                }
            }

            // Reached when the running build is up to date, or when no matching release exists and
            // the version check setting is off.
            return DialogResult.Cancel;
        }

        /// <summary> Get POWERCONFIG most recent version (four part Version e.g.: 3.0.6.0 to 03.00.06.00)
        /// </summary>
        /// <returns>POWERCONFIG version (first) and designated version(second) or null if invalid</returns>
        private static Tuple<Version, Version> GetVersionsFromAssembly()
        {
            Version developmentVersion;
            Version productVersion;

            // Each dot-separated part of the file version is parsed. A part that fails to parse
            // keeps its default of 0.
            string[] versions = PowerManagement.GetCurrentFileVersion().Split('.');
            int[] versionNumbers = new int[versions.Length];

            for (int nr = 0; nr < versionNumbers.Length; nr++)
            {
                int.TryParse(versions[nr], out versionNumbers[nr]); // versionNumbers default:0
            }
            var  productBuilderVersion = versionNumbers[0].ToString("D4").Substring(0, 2) + "." +
                versionNumbers[0].ToString("D4").Substring(2, 2) + "." +
                versionNumbers[1].ToString("D4").Substring(0, 2) + "." +
                versionNumbers[1].ToString("D4").Substring(2, 2);

            var developmentBuilderVersion = versionNumbers[2].ToString("D4").Substring(0, 2) + "." +
                versionNumbers[2].ToString("D4").Substring(2, 2) + "." +
                versionNumbers[3].ToString("D4").Substring(0, 2) + "." +
                versionNumbers[3].ToString("D4").Substring(2, 2);

            // A failed parse leaves the out value null, which IsUpdateAvailable detects and treats
            // as an error.
            Version.TryParse(productBuilderVersion, out productVersion);
            Version.TryParse(developmentBuilderVersion, out developmentVersion);

            return Tuple.Create(productVersion, developmentVersion);
        }
    }
}
