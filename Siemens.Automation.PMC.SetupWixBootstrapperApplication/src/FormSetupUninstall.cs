/*
 * Runs an uninstall as a chain of steps while a fixed-size DevExpress form shows progress. Showing
 * the form closes the splash screen and starts detection. OnDetectComplete picks which
 * power-config package to remove based on operating-system bitness and plans an uninstall, and
 * OnPlanComplete applies that plan. The progress callbacks update the bar and label.
 * OnApplyComplete warns when a restart is required and quits with the apply status, and OnShutdown
 * removes a plug-in registry subkey.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using log4net;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Microsoft.Win32;
using Siemens.Automation.PMC.SetupWixBootstrapperApplication.Properties;

namespace Siemens.Automation.PMC.SetupWixBootstrapperApplication
{
    public partial class FormSetupUninstall : XtraForm, IUserInterface
    {
        /// <summary>
        /// Drives the splash screen and the Detect, Plan, Apply and Quit calls; it stays null when
        /// the parameterless constructor is used.
        /// </summary>
        private readonly Engine m_Engine;
        /// <summary>
        /// Supplies the x86 and x64 power-config packages whose requested state OnDetectComplete
        /// sets.
        /// </summary>
        private readonly BootstrapperApplicationData m_ApplicationData;
        private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public FormSetupUninstall()
        {
            InitializeComponent();
        }

        internal FormSetupUninstall(Engine engine, BootstrapperApplicationData applicationData)
        {
            s_Logger.InfoFormat("FormSetupUninstall()");
            m_Engine = engine;
            m_ApplicationData = applicationData;
            InitializeComponent();
        }

        private void FormSetupUninstall_Shown(object sender, EventArgs e)
        {
            s_Logger.InfoFormat("FormSetupUninstall_Shown");
            // Turning TopMost on and then off raises the window above the others without leaving
            // it pinned on top.
            TopMost = true;
            TopMost = false;
            // Close the splash screen.
            m_Engine.CloseSplashScreen();

            // Detect already installed packages.
            m_Engine.Detect();
        }

        void IUserInterface.ShowDialog()
        { 
            s_Logger.InfoFormat("ShowDialog");
            ShowDialog();
        }

        void IUserInterface.OnDetectComplete()
        {
            s_Logger.InfoFormat("OnDetectComplete");
            // Execution of Power Config X86 if OS is of x86.
            BootstrapperConfigurationPackage packagePowerConfigX86 = m_ApplicationData.GetPackagePowerConfigX86();
            if (packagePowerConfigX86 != null)
            { 
                // On a 32-bit OS the x86 package is set to Absent and removed; on a 64-bit OS it
                // gets None and is left as it is.
                packagePowerConfigX86.RequestedInstallState = Environment.Is64BitOperatingSystem == false
                    ? RequestState.Absent
                    : RequestState.None;
                s_Logger.InfoFormat("OnDetectComplete: packagePowerConfigX86.RequestedInstallState={0}",packagePowerConfigX86.RequestedInstallState);
            }

            // Execution of Power Config X64 if OS is of x64.
            BootstrapperConfigurationPackage packagePowerConfigX64 = m_ApplicationData.GetPackagePowerConfigX64();
            if (packagePowerConfigX64 != null)
            {
                // Mirrors the x86 rule: Absent on a 64-bit OS and None on a 32-bit one, so when
                // both packages exist exactly one is marked for removal.
                packagePowerConfigX64.RequestedInstallState = Environment.Is64BitOperatingSystem == true
                    ? RequestState.Absent
                    : RequestState.None;
                s_Logger.InfoFormat("OnDetectComplete: packagePowerConfigX64.RequestedInstallState={0}",packagePowerConfigX64.RequestedInstallState);
            }
            // Plan the setup installation. also specifies whether we are installing or uninstalling.
            const LaunchAction launchAction = LaunchAction.Uninstall;
            s_Logger.InfoFormat("OnDetectComplete: Calling Plan({0})", launchAction);
            // The request states above are set before Plan is called, so they are already in place
            // when planning starts.
            m_Engine.Plan(launchAction);
        }

        void IUserInterface.OnPlanMsiFeature(PlanMsiFeatureEventArgs args)
        {
            s_Logger.InfoFormat("OnPlanMsiFeature");
        }

        void IUserInterface.OnPlanComplete(PlanCompleteEventArgs args)
        {
            s_Logger.InfoFormat("OnPlanComplete");
            // Apply the planned package.
            m_Engine.Apply(IntPtr.Zero);
        }

        void IUserInterface.OnCacheAcquireProgress(CacheAcquireProgressEventArgs args)
        {
            s_Logger.InfoFormat("OnCacheAcquireProgress");
            progressBarControlOverallInstallProgress.Position = args.OverallPercentage;
        }
        void IUserInterface.OnExecuteProgress(BootstrapperConfigurationPackage package, ExecuteProgressEventArgs args)
        {
            s_Logger.InfoFormat("OnExecuteProgress");
            // Label and bar are updated through DoUI, so the change runs on the form's thread
            // whichever thread reports the progress.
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
            // Only RestartRequired shows the warning, and the user must dismiss it before Quit
            // runs.
            if (args.Restart == ApplyRestart.RestartRequired)
            {
                XtraMessageBox.Show(this,
                    Resources.FormSetupUninstall_OnApplyCompleteRebootRequired,
                    Resources.Title_PowerConfigSetup,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);
            }
            // The status from Apply is handed to Quit, which ends the bootstrapper run.
            m_Engine.Quit(args.Status);
        }

        void IUserInterface.OnShutdown(ShutdownEventArgs args)
        {
           const string softwareSiemensPlugins = @"SOFTWARE\Siemens\SWS\PlugIns\ALMPlugInSCP3.ALMPlugIn";
           const RegistryHive registryHive = RegistryHive.LocalMachine;
           // Choosing the view by OS bitness opens the 64-bit registry on 64-bit Windows even when
           // this process is 32-bit.
           RegistryView registryView = Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32;
           // The key is opened writable so DeleteSubKey can remove the subkey; any failure is
           // only logged and shutdown carries on.
           try
           {
               using (RegistryKey baseKey = RegistryKey.OpenBaseKey(registryHive, registryView))
               using (RegistryKey regKey = baseKey.OpenSubKey(softwareSiemensPlugins, true))
               {
                   // A missing parent key is skipped. A missing PcfgAlmSubPlugin.ALMPlugIn subkey
                   // makes DeleteSubKey throw, and the catch logs that.
                   if (regKey != null)
                   {
                       regKey.DeleteSubKey("PcfgAlmSubPlugin.ALMPlugIn");
                   }
               }
           }
           catch (Exception ex)
           {
               s_Logger.Info("Exception is thrown while deleting the registry key PcfgAlmSubPlugin.ALMPlugIn", ex);
           }
           s_Logger.InfoFormat("OnShutdown");
        }

        private void DoUI(Action action)
        {
            // Off the UI thread, Invoke blocks until the action has run on the UI thread; on the
            // UI thread the action runs directly.
            if (InvokeRequired)
            {
                Invoke((Delegate) action);
                return;
            }
            action.Invoke();
        }
    }
}
