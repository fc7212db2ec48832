/*
 * Holds the bundle settings read from the bootstrapper's data XML and the choices gathered during
 * setup, such as install and log folders, culture, and the reboot and silent flags. The
 * constructor passes the XDocument to BootstrapperConfigurationBundle, which reads it back through
 * this object's Resolver while this constructor is still running. Package lookups all go through
 * GetPackage, a linear search of Bundle.Packages by id, and the per-package getters keep the first
 * non-null result in a field. The class also searches the user's local app-data folder for an
 * earlier PasswordSafe.xml and copies the first one found into a newer version folder.
 */
namespace Siemens.Automation.PMC.SetupWixBootstrapperApplication
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Xml;
    using System.Xml.Linq;

    using log4net;

    internal class BootstrapperApplicationData
    {
        #region Static Fields
        private static readonly ILog s_Logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// If USERPROFILE is unset, the empty fallback makes Path.Combine return the second part
        /// alone, so every password-safe path becomes relative to the process's current directory.
        /// </summary>
        private static readonly string s_UserProfilePath = Path.Combine(
                                                               Environment.GetEnvironmentVariable(
                                                                   "USERPROFILE") ?? "", 
                                                               "AppData\\Local\\Siemens_AG\\Siemens.Automation.PMC.Po_StrongName_52txjy5jdgrj2qpxbyqclkpa2ppyzzml");
        #endregion

        #region Fields
        /// <summary>
        /// Created lazily by Resolver and then reused for every XPath query against the data XML.
        /// </summary>
        private IXmlNamespaceResolver m_Resolver;
        private BootstrapperConfigurationPackage m_PackagePowerConfigX64;
        private BootstrapperConfigurationPackage m_PackagePowerConfigX86;
        private BootstrapperConfigurationPackage m_PackageS7DosX64;
        private BootstrapperConfigurationPackage m_PackageS7DosX86;
        private BootstrapperConfigurationPackage m_PackageNPCap;
        private BootstrapperConfigurationPackage m_PackageAlm;
        #endregion

        #region Properties
        internal BootstrapperConfigurationBundle Bundle { get; private set; }

        internal bool FeatureCopyPasswordSafe { get; set; }

        internal string InstallCulture { get; set; }

        internal string InstallFolder { get; set; }

        internal string LogFolder { get; set; }

        internal bool IsRebootRequired { get; set; }

        internal bool IsSilentInstall { get; set; }

        /// <summary>
        /// Gets the resolver used to deal with namespaces when selecting XML nodes.
        /// </summary>
        internal IXmlNamespaceResolver Resolver
        {
            get
            {
                // Built on first use. BootstrapperConfigurationBundle's constructor asks for it
                // while this object is still being constructed, so the getter must not depend on
                // any other field. The "ns" prefix is bound to the WiX BootstrapperApplicationData
                // namespace because the elements in that file live in that namespace, and XPath
                // names without a prefix would match nothing.
                if (m_Resolver == null)
                {
                    NameTable nameTable = new NameTable();
                    XmlNamespaceManager resolver = new XmlNamespaceManager(nameTable);
                    resolver.AddNamespace("ns", "http://schemas.microsoft.com/wix/2010/BootstrapperApplicationData");
                    m_Resolver = resolver;
                }

                return m_Resolver;
            }
        }
        #endregion

        #region Constructors and Destructors
        /// <summary>
        /// Initializes a new instance of the <see cref="BootstrapperApplicationData"/> class.
        /// </summary>
        /// <param name="config">The container for the BootstrapperApplicationData.xml file.</param>
        internal BootstrapperApplicationData(XDocument config)
        {
            // Bundle is assigned only after BootstrapperConfigurationBundle's constructor returns,
            // so anything reached from that constructor sees Bundle as null.
            this.Bundle = new BootstrapperConfigurationBundle(this, config);
        }
        #endregion

        #region Methods
        internal void CopyPasswordSafe()
        {
            string target = Path.Combine(s_UserProfilePath, "3.10.0.0", "PasswordSafe.xml");
            string source = GetPasswordSafe();
            // When no earlier file exists, the method returns without creating the target folder
            // or copying anything.
            if (string.IsNullOrEmpty(source))
            {
                return;
            }

            // File.Copy does not create missing folders, so the version folder is created first;
            // the call does nothing if the folder already exists.
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            // The overwrite flag replaces a PasswordSafe.xml that is already in the target folder.
            File.Copy(source, target, true);
        }

        internal bool ExistsPasswordSafe()
        {
            // Runs the same probe as CopyPasswordSafe, so each call checks and logs every
            // candidate path again.
            return !string.IsNullOrEmpty(GetPasswordSafe());
        }

        internal BootstrapperConfigurationPackage GetPackage(string packageId)
        {
            // Ids are compared with case-sensitive string equality. If two packages share an id,
            // the first in document order wins, and the result is null when no package has that
            // id.
            BootstrapperConfigurationPackage package = this.Bundle.Packages.FirstOrDefault(x => x.Package == packageId);

            if (package == null)
            {
                // A missing package is logged at info level together with every known id, for
                // example "Package 'x' not found in: a,b", and null is returned to the caller.
                s_Logger.InfoFormat(
                    "Package '{0}' not found in: {1}", 
                    packageId, 
                    string.Join(",", this.Bundle.Packages.Select(x => x.Package)));
            }

            return package;
        }

        internal BootstrapperConfigurationPackage GetPackagePowerConfigX64()
        {
            // Only a non-null result is kept, so a package that is absent is searched for, and
            // logged, again on every call.
            if (m_PackagePowerConfigX64 == null)
            {
                m_PackagePowerConfigX64 = this.GetPackage("x64_powerconfig");
            }

            return m_PackagePowerConfigX64;
        }

        internal BootstrapperConfigurationPackage GetPackagePowerConfigX86()
        {
            if (m_PackagePowerConfigX86 == null)
            {
                m_PackagePowerConfigX86 = this.GetPackage("x86_powerconfig");
            }

            return m_PackagePowerConfigX86;
        }

        internal BootstrapperConfigurationPackage GetPackageS7Dos()
        {
            // The choice follows the operating system's bitness, not the process's, so a 32-bit
            // process on 64-bit Windows still gets the x64 package.
            return Environment.Is64BitOperatingSystem ? this.GetPackageS7DosX64() : this.GetPackageS7DosX86();
        }

        internal BootstrapperConfigurationPackage GetPackageS7DosX64()
        {
            if (m_PackageS7DosX64 == null)
            {
                m_PackageS7DosX64 = this.GetPackage("Siemens.Automation.PMC.SetupS7Dos.exe_x64");
            }

            return m_PackageS7DosX64;
        }

        internal BootstrapperConfigurationPackage GetPackageS7DosX86()
        {
            if (m_PackageS7DosX86 == null)
            {
                m_PackageS7DosX86 = this.GetPackage("Siemens.Automation.PMC.SetupS7Dos.exe_x86");
            }

            return m_PackageS7DosX86;
        }

        internal BootstrapperConfigurationPackage GetPackageNPCap()
        {
            if (m_PackageNPCap == null)
            {
                m_PackageNPCap = this.GetPackage("NPCap");
            }

            return m_PackageNPCap;
        }

        private string GetPasswordSafe()
        {
            // Candidates are probed in the order listed and the first existing file is returned.
            // If several folders contain the file, the one listed earlier wins.
            string[] origins =
            {
                Path.Combine(s_UserProfilePath, "3.8.0.0", "PasswordSafe.xml"), 
                Path.Combine(s_UserProfilePath, "3.7.0.0", "PasswordSafe.xml"), 
                Path.Combine(s_UserProfilePath, "3.6.0.0", "PasswordSafe.xml"), 
                Path.Combine(s_UserProfilePath, "3.5.0.0", "PasswordSafe.xml"), 
                Path.Combine(s_UserProfilePath, "3.4.0.0", "PasswordSafe.xml")
            };

            foreach (string origin in origins)
            {
                s_Logger.InfoFormat("Checking PasswordSafe.xml in '{0}'", origin);
                if (File.Exists(origin))
                {
                    return origin;
                }
            }

            // An empty string, not null, signals that nothing was found; callers test for it with
            // IsNullOrEmpty.
            return "";
        }

        public BootstrapperConfigurationPackage GetPackageAlm()
        {
            if (m_PackageAlm == null)
            {
                // The bitness branch is evaluated only until a package is found; after that, the
                // cached package is returned.
                m_PackageAlm = Environment.Is64BitOperatingSystem ? GetPackage("Alm_x64") : GetPackage("Alm_x86");
            }

            return m_PackageAlm;
        }
        #endregion
    }
}
