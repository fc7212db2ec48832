using System;
using System.Reflection;
using DevExpress.XtraEditors;
using log4net;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Siemens.Automation.PMC.SetupWixBootstrapperApplication.Properties;

namespace Siemens.Automation.PMC.SetupWixBootstrapperApplication
{
    /// <summary>
    /// Install form: detects, and once the user clicks install (at once when silent) plans the
    /// packages that fit the OS bitness and applies them. A newer version already installed
    /// cancels the setup.
    /// </summary>
    public partial class FormSetup : XtraForm, IUserInterface
    {
        private const int ExitCodeCanceled = 1602;
        private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private readonly Engine m_Engine;
        private readonly IVersionMatcher m_VersionMatcher;
        private readonly BootstrapperApplicationData m_ApplicationData;
        private int m_ExitCode = ExitCodeCanceled;

        internal FormSetup(Engine engine, IVersionMatcher versionMatcher, BootstrapperApplicationData applicationData)
        {
            s_Logger.InfoFormat("FormSetup()");
            m_Engine = engine;
            m_VersionMatcher = versionMatcher;
            m_ApplicationData = applicationData;
            InitializeComponent();
            Text = Resources.Title_PowerConfigSetup;
            simpleButtonInstall.Text = Resources.FormSetup_Install;
            simpleButtonCancel.Text = Resources.FormSetup_CancelText;
        }

        private void FormSetup_Shown(object sender, EventArgs e)
        {
            s_Logger.InfoFormat("FormSetup_Shown");
            m_Engine.CloseSplashScreen();
            m_Engine.Detect();
        }

        private void simpleButtonInstall_Click(object sender, EventArgs e)
        {
            simpleButtonInstall.Enabled = false;
            bool is64Bit = Environment.Is64BitOperatingSystem;
            RequestInstall(m_ApplicationData.GetPackagePowerConfigX64(), is64Bit);
            RequestInstall(m_ApplicationData.GetPackagePowerConfigX86(), !is64Bit);
            RequestInstall(m_ApplicationData.GetPackageS7DosX64(), is64Bit);
            RequestInstall(m_ApplicationData.GetPackageS7DosX86(), !is64Bit);
            RequestInstall(m_ApplicationData.GetPackageNPCap(), true);
            RequestInstall(m_ApplicationData.GetPackageAlm(), true);
            s_Logger.InfoFormat("Calling Plan({0})", LaunchAction.Install);
            m_Engine.Plan(LaunchAction.Install);
        }

        /// <summary>
        /// Before apply the button cancels the setup; after it, the button ends it with the apply
        /// result.
        /// </summary>
        private void simpleButtonCancel_Click(object sender, EventArgs e)
        {
            if (m_ExitCode == ExitCodeCanceled)
            {
                labelControlProgressText.Text = Resources.FormSetup_CanceledText;
            }
            m_Engine.Quit(m_ExitCode);
        }

        private static void RequestInstall(BootstrapperConfigurationPackage package, bool install)
        {
            if (package != null)
            {
                package.RequestedInstallState = install ? RequestState.Present : RequestState.None;
                s_Logger.InfoFormat("{0}.RequestedInstallState={1}", package.Package, package.RequestedInstallState);
            }
        }

        void IUserInterface.ShowDialog()
        {
            s_Logger.InfoFormat("ShowDialog");
            ShowDialog();
        }

        void IUserInterface.OnDetectComplete()
        {
            s_Logger.InfoFormat("OnDetectComplete");
            if (m_VersionMatcher.IsMatchFound)
            {
                s_Logger.InfoFormat("OnDetectComplete: a newer version is installed, setup canceled");
                DoUI(() => simpleButtonCancel_Click(this, EventArgs.Empty));
                return;
            }
            DoUI(() =>
            {
                simpleButtonInstall.Enabled = true;
                if (m_ApplicationData.IsSilentInstall)
                {
                    simpleButtonInstall_Click(this, EventArgs.Empty);
                }
            });
        }

        void IUserInterface.OnPlanMsiFeature(PlanMsiFeatureEventArgs args)
        {
            s_Logger.InfoFormat("OnPlanMsiFeature");
        }

        void IUserInterface.OnPlanComplete(PlanCompleteEventArgs args)
        {
            s_Logger.InfoFormat("OnPlanComplete");
            m_Engine.Apply(Handle);
        }

        void IUserInterface.OnCacheAcquireProgress(CacheAcquireProgressEventArgs args)
        {
            DoUI(() => progressBarControlOverallInstallProgress.Position = args.OverallPercentage);
        }

        void IUserInterface.OnExecuteProgress(BootstrapperConfigurationPackage package, ExecuteProgressEventArgs args)
        {
            DoUI(() =>
            {
                labelControlProgressText.Text = package.DisplayName;
                progressBarControlOverallInstallProgress.Position = args.OverallPercentage;
            });
        }

        void IUserInterface.OnExecutePackageComplete(ExecutePackageCompleteEventArgs args)
        {
        }

        void IUserInterface.OnApplyComplete(ApplyCompleteEventArgs args)
        {
            s_Logger.InfoFormat("OnApplyComplete");
            m_ExitCode = args.Status;
            m_ApplicationData.IsRebootRequired = args.Restart == ApplyRestart.RestartRequired;
            DoUI(() =>
            {
                labelControlProgressText.Text = m_ApplicationData.IsRebootRequired ? Resources.FormSetup_Reboot : "";
                simpleButtonCancel.Text = "&Close";
                if (m_ApplicationData.IsSilentInstall)
                {
                    m_Engine.Quit(m_ExitCode);
                }
            });
        }

        void IUserInterface.OnShutdown(ShutdownEventArgs args)
        {
            s_Logger.InfoFormat("OnShutdown");
        }

        private void DoUI(Action action)
        {
            if (InvokeRequired)
            {
                Invoke((Delegate)action);
                return;
            }
            action.Invoke();
        }
    }
}
