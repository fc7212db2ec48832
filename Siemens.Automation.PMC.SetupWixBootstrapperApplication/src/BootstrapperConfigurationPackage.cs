namespace Siemens.Automation.PMC.SetupWixBootstrapperApplication
{
    using System.Xml.Linq;

    using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

    /// <summary>
    /// One WixPackageProperties element of the bundle description, with the state detected for it
    /// and the state the user interface requests for the plan.
    /// </summary>
    internal class BootstrapperConfigurationPackage
    {
        #region Properties
        internal BootstrapperConfigurationBundle Bundle { get; private set; }

        internal string Package { get; private set; }

        internal string DisplayName { get; private set; }

        internal PackageState DetectedInstallState { get; set; }

        internal RequestState RequestedInstallState { get; set; }
        #endregion

        #region Constructors and Destructors
        internal BootstrapperConfigurationPackage(BootstrapperConfigurationBundle bundle, XElement element)
        {
            this.Bundle = bundle;
            this.Package = (string)element.Attribute("Package");
            this.DisplayName = (string)element.Attribute("DisplayName");
        }
        #endregion
    }
}
