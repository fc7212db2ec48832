/*
 * Reads the data XML into the bundle's log-path variable name and one
 * BootstrapperConfigurationPackage for each WixPackageProperties element, kept in document order.
 * Both queries use the owning data object's Resolver for the "ns" prefix, so Data must be assigned
 * before them.
 */
namespace Siemens.Automation.PMC.SetupWixBootstrapperApplication
{
    using System.Linq;
    using System.Xml.Linq;
    using System.Xml.XPath;

    internal class BootstrapperConfigurationBundle
    {
        #region Properties
        internal BootstrapperApplicationData Data { get; set; }

        internal string LogPathVariable { get; private set; }

        internal BootstrapperConfigurationPackage[] Packages { get; private set; }
        #endregion

        #region Constructors and Destructors
        internal BootstrapperConfigurationBundle(BootstrapperApplicationData data, XDocument config)
        {
            this.Data = data;
            // If WixBundleProperties or its LogPathVariable attribute is missing, a
            // NullReferenceException is thrown here, and Run's catch turns it into a quit.
            this.LogPathVariable = config.XPathSelectElement("/ns:BootstrapperApplicationData/ns:WixBundleProperties", this.Data.Resolver)
                .Attribute("LogPathVariable").Value;
            // The query is materialized once into an array. A file with no package elements yields
            // an empty array, not null.
            this.Packages =
                config.XPathSelectElements("/ns:BootstrapperApplicationData/ns:WixPackageProperties", this.Data.Resolver).Select(
                    x => new BootstrapperConfigurationPackage(this, x)).ToArray();
        }
        #endregion
    }
}
