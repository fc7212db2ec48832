namespace Siemens.Automation.PMC.SetupWixBootstrapperApplication
{
    using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

    /// <summary>
    /// Opens the setup form that fits the command (uninstall or install) and passes the engine
    /// events on to it; events that arrive before the form exists are dropped.
    /// </summary>
    internal class UserInterfaceHandler
    {
        #region Fields
        private BootstrapperApplicationData m_ApplicationData;
        private IUserInterface m_UserInterface;
        #endregion

        #region Methods
        internal void Run(Engine engine, IVersionMatcher versionMatcher, BootstrapperApplicationData applicationData, Command command)
        {
            m_ApplicationData = applicationData;
            m_ApplicationData.IsSilentInstall = command.Display != Display.Full;
            m_UserInterface = command.Action == LaunchAction.Uninstall
                                  ? (IUserInterface)new FormSetupUninstall(engine, applicationData)
                                  : new FormSetup(engine, versionMatcher, applicationData);
            m_UserInterface.ShowDialog();
        }

        internal void OnDetectComplete()
        {
            m_UserInterface?.OnDetectComplete();
        }

        internal void OnPlanMsiFeature(PlanMsiFeatureEventArgs args)
        {
            m_UserInterface?.OnPlanMsiFeature(args);
        }

        /// <summary>
        /// The state the form requested for a package of the bundle description replaces the
        /// engine's default.
        /// </summary>
        internal void OnPlanPackageBegin(PlanPackageBeginEventArgs args)
        {
            BootstrapperConfigurationPackage package = m_ApplicationData?.GetPackage(args.PackageId);
            if (package != null)
            {
                args.State = package.RequestedInstallState;
            }
        }

        internal void OnPlanComplete(PlanCompleteEventArgs args)
        {
            m_UserInterface?.OnPlanComplete(args);
        }

        internal void OnCacheAcquireProgress(CacheAcquireProgressEventArgs args)
        {
            m_UserInterface?.OnCacheAcquireProgress(args);
        }

        internal void OnExecuteProgress(ExecuteProgressEventArgs args)
        {
            BootstrapperConfigurationPackage package = m_ApplicationData.GetPackage(args.PackageId);
            if (package != null)
            {
                m_UserInterface?.OnExecuteProgress(package, args);
            }
        }

        internal void OnExecutePackageComplete(ExecutePackageCompleteEventArgs args)
        {
            m_UserInterface?.OnExecutePackageComplete(args);
        }

        internal void OnApplyComplete(ApplyCompleteEventArgs args)
        {
            m_UserInterface?.OnApplyComplete(args);
        }

        /// <summary>
        /// Asks the engine to restart the computer when applying required a reboot.
        /// </summary>
        internal void OnShutdown(ShutdownEventArgs args)
        {
            m_UserInterface?.OnShutdown(args);
            if (m_ApplicationData != null && m_ApplicationData.IsRebootRequired)
            {
                args.Result = Result.Restart;
            }
        }
        #endregion
    }
}
