/*
 * Defines the window a setup shows and the callbacks it handles: detection done, planning, cache
 * and execute progress, apply done and shutdown. FormSetupUninstall implements it for
 * uninstalling.
 */
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace Siemens.Automation.PMC.SetupWixBootstrapperApplication
{
    internal interface IUserInterface
    {
        /// <summary>
        /// Native window handle, as a Windows Forms form exposes it.
        /// </summary>
        System.IntPtr Handle { get; }
        void ShowDialog();

        void OnDetectComplete();

        void OnPlanMsiFeature(PlanMsiFeatureEventArgs args);
        void OnPlanComplete(PlanCompleteEventArgs args);

        void OnCacheAcquireProgress(CacheAcquireProgressEventArgs args);

        void OnExecuteProgress(BootstrapperConfigurationPackage package, ExecuteProgressEventArgs args);
        void OnExecutePackageComplete(ExecutePackageCompleteEventArgs args);

        void OnApplyComplete(ApplyCompleteEventArgs args);

        void OnShutdown(ShutdownEventArgs args);
    }
}
