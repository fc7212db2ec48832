using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Siemens.Automation.PMC.SetupWixBootstrapperApplication;

[assembly: BootstrapperApplication(typeof(BootstrapperApplicationPowerConfig))]
