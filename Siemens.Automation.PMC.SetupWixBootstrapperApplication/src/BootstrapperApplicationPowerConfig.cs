/*
 * Serves as the WiX Burn bootstrapper application. Run loads the data XML beside the assembly,
 * builds BootstrapperApplicationData, points log4net at a file next to the engine's log, starts
 * detection, and hands control to UserInterfaceHandler together with the version matcher, the data
 * and the command. The remaining methods are engine callbacks: all of them log their arguments,
 * and some also forward to UserInterfaceHandler or change the engine's decision in place. During
 * detection, each related bundle's version goes to the version matcher, which is stopped when
 * detection completes, and each package's detected state is recorded on its configuration package.
 * Most forwards to the handler sit inside a try/catch that only logs, so a handler failure is
 * written to the log instead of leaving the callback.
 */
namespace Siemens.Automation.PMC.SetupWixBootstrapperApplication
{
    using System;
    using System.IO;
    using System.Xml.Linq;

    using log4net;
    using log4net.Config;

    using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;


    public class BootstrapperApplicationPowerConfig : Microsoft.Tools.WindowsInstallerXml.Bootstrapper.BootstrapperApplication
    {
        #region Static Fields
        private static readonly ILog s_Logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        #endregion
        #region Fields
        /// <summary>
        /// Created by the field initializer, so it exists before Run and is available to every
        /// callback, including OnShutdown.
        /// </summary>
        private UserInterfaceHandler m_UserInterfaceHandler = new UserInterfaceHandler();
        /// <summary>
        /// Shared with UserInterfaceHandler through Run. OnDetectRelatedBundle feeds it each
        /// related bundle's version, and OnDetectComplete stops it.
        /// </summary>
        private IVersionMatcher m_VersionMatcher = new VersionMatcher(new Version(3, 17), 2, 2000, 200);
        /// <summary>
        /// Assigned in Run before Engine.Detect, so the detection callbacks that read it find it
        /// set.
        /// </summary>
        private BootstrapperApplicationData m_ApplicationData;
        #endregion

        /// <summary>
        /// Called by the engine once the application is loaded. Any exception in setup or in the UI
        /// handler's Run is logged to the engine and ends the setup through Engine.Quit.
        /// </summary>
        protected override void Run()
        {
            this.Engine.Log(LogLevel.Standard, "BootstrapperApplicationPowerConfig.Run()");

            try
            {
                // CodeBase is a file URI; LocalPath turns it into a file-system path so that the
                // Path methods below work on it.
                string location = new Uri(this.GetType().Assembly.CodeBase).LocalPath;
                // GetDirectoryName returns null for a root path. The empty fallback then makes the
                // XML path relative to the current directory.
                string directory = Path.GetDirectoryName(location) ?? "";
                // Burn extracts BootstrapperApplicationData.xml beside the application assembly;
                // if it is missing, Load throws and the catch below writes it to the engine log
                // and ends the setup.
                XDocument config = XDocument.Load(Path.Combine(directory, "BootstrapperApplicationData.xml"));
                // Written to the engine log because log4net is not configured yet; the same
                // contents are logged again to log4net once it is set up.
                this.Engine.Log(LogLevel.Standard, string.Format("BootstrapperApplicationData.xml contents:{0}{1}", Environment.NewLine, config));

                m_ApplicationData = new BootstrapperApplicationData(config);
                // LogPathVariable holds the name of the Burn string variable, and the engine
                // supplies that variable's value, which is the setup log's full path.
                string setupLogFile = this.Engine.StringVariables[m_ApplicationData.Bundle.LogPathVariable];
                // If the log path has no directory part, the temporary folder is used instead.
                m_ApplicationData.LogFolder = Path.GetDirectoryName(setupLogFile) ?? Path.GetTempPath();

                // The application's own log sits beside the engine's, with "_BA" inserted before
                // the extension; for example, C:\Temp\Setup.log gives C:\Temp\Setup_BA.log.
                string logFile = Path.Combine(m_ApplicationData.LogFolder 
                                              , $"{Path.GetFileNameWithoutExtension(setupLogFile)}_BA{Path.GetExtension(setupLogFile)}");
                // Set before log4net is configured, so a configuration that refers to the
                // LogFileName global property resolves it to this path.
                GlobalContext.Properties["LogFileName"] = logFile;
                // Reads log4net settings from "<assembly path>.config" and reloads them whenever
                // that file changes.
                XmlConfigurator.ConfigureAndWatch(new FileInfo(location + ".config"));

                s_Logger.InfoFormat(
                    "Command: Action={0}, Display={1}, Relation={2}, Resume={3}, OtherArgs={4}", 
                    this.Command.Action, 
                    this.Command.Display, 
                    this.Command.Relation, 
                    this.Command.Resume, 
                    string.Join(" ", this.Command.GetCommandLineArgs()));

                s_Logger.InfoFormat("BootstrapperApplicationData.xml contents:{0}{1}", Environment.NewLine, config);

                // Both handlers only log the exception. They are registered after log4net is
                // configured so that their output reaches the log file.
                AppDomain.CurrentDomain.UnhandledException += OnUnhandledException;
                global::System.Windows.Forms.Application.ThreadException += OnGuiUnhandedException;

                // Starts the engine's detection, whose results arrive through the OnDetect
                // callbacks below.
                this.Engine.Detect();
                m_UserInterfaceHandler.Run(this.Engine, m_VersionMatcher, m_ApplicationData, this.Command);
            }
            catch (Exception ex)
            {
                this.Engine.Log(LogLevel.Error, "Caught Run exception: " + ex);
                // The exception is converted to an HRESULT, which the engine receives as the
                // status for quitting.
                this.Engine.Quit(System.Runtime.InteropServices.Marshal.GetHRForException(ex));
            }
        }

        private static void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            HandleUnhandledException(e.ExceptionObject);
        }

        private static void OnGuiUnhandedException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            HandleUnhandledException(e.Exception);
        }

        private static void HandleUnhandledException(object o)
        {
            // ExceptionObject is typed as object and need not be an Exception, so anything else is
            // logged by its type and its string form.
            var ex = o as Exception;
            if (ex != null)
            {
                s_Logger.Error(ex.Message, ex);
            }
            else
            {
                s_Logger.Error("Caught unhandled exception = " + o.GetType() + " FullText = " + o);
            }
        }

        protected override void OnDetectBegin(DetectBeginEventArgs args)
        {
            try
            {
                s_Logger.InfoFormat(
                    "OnDetectBegin: Installed={0}, PackageCount={1}, Result={2}", 
                    args.Installed, 
                    args.PackageCount, 
                    args.Result);
            }
            catch (Exception ex)
            {
                s_Logger.ErrorFormat("Caught exception: {0}", ex);
            }
        }

        protected override void OnDetectPriorBundle(DetectPriorBundleEventArgs args)
        {
            try
            {
                s_Logger.InfoFormat("OnDetectPriorBundle: BundleId={0}, Result={1}", args.BundleId, args.Result);
            }
            catch (Exception ex)
            {
                s_Logger.ErrorFormat("Caught exception: {0}", ex);
            }
        }

        protected override void OnDetectForwardCompatibleBundle(DetectForwardCompatibleBundleEventArgs args)
        {
            s_Logger.InfoFormat(
                "OnDetectForwardCompatibleBundle: BundleId={0}, BundleTag={1}, PerMachine={2}, RelationType={3}, Version={4}", 
                args.BundleId, 
                args.BundleTag, 
                args.PerMachine, 
                args.RelationType, 
                args.Version);
        }

        protected override void OnDetectRelatedBundle(DetectRelatedBundleEventArgs args)
        {
            // Every related bundle's version is passed to the matcher before the event is logged.
            this.m_VersionMatcher.Match(args.Version);
            s_Logger.InfoFormat(
                "OnDetectRelatedBundle:BundleTag={0}, Operation={1}, PerMachine={2}, ProductCode={3}, RelationType={4}, Result={5}, Version={6}", 
                args.BundleTag, 
                args.Operation, 
                args.PerMachine, 
                args.ProductCode, 
                args.RelationType, 
                args.Result, 
                args.Version);
        }

        protected override void OnDetectMsiFeature(DetectMsiFeatureEventArgs args)
        {
            s_Logger.InfoFormat(
                "OnDetectMsiFeature: FeatureId={0}, PackageId={1}, Result={2}, State={3}",
                args.FeatureId,
                args.PackageId,
                args.Result,
                args.State);
        }

        protected override void OnDetectRelatedMsiPackage(DetectRelatedMsiPackageEventArgs args)
        {
            s_Logger.InfoFormat(
                "OnDetectRelatedMsiPackage: Operation={0}, PackageId={1}, PerMachine={2}, ProductCode={3}, Result={4}, Version={5}",
                args.Operation,
                args.PackageId,
                args.PerMachine,
                args.ProductCode,
                args.Result,
                args.Version);
        }

        protected override void OnDetectTargetMsiPackage(DetectTargetMsiPackageEventArgs args)
        {
            s_Logger.InfoFormat(
                "OnDetectTargetMsiPackage: PackageId={0}, ProductCode={1}, Result={2}, State={3}",
                args.PackageId,
                args.ProductCode,
                args.Result,
                args.State);
        }

        protected override void OnDetectPackageBegin(DetectPackageBeginEventArgs args)
        {
            s_Logger.InfoFormat("OnDetectPackageBegin: PackageId={0}, Result={1}", args.PackageId, args.Result);
        }

        protected override void OnDetectCompatiblePackage(DetectCompatiblePackageEventArgs args)
        {
            s_Logger.InfoFormat(
                "OnDetectCompatiblePackage: CompatiblePackageId={0}, PackageId={1}, Result={2}", 
                args.CompatiblePackageId, 
                args.PackageId, 
                args.Result);
        }

        protected override void OnDetectPackageComplete(DetectPackageCompleteEventArgs args)
        {
            s_Logger.InfoFormat(
                "OnDetectPackageComplete: PackageId={0}, State={1}, Status={2}", 
                args.PackageId, 
                args.State, 
                args.Status);
            // Fills in the state that UserInterfaceHandler and other users of the data object
            // later read from the configuration package.
            try
            {
                // For an id that is not in the data XML, GetPackage logs the miss and returns
                // null, and no state is recorded.
                BootstrapperConfigurationPackage package = this.m_ApplicationData.GetPackage(args.PackageId);
                if (package != null)
                {
                    package.DetectedInstallState = args.State;
                }
            }
            catch (Exception ex)
            {
                s_Logger.ErrorFormat("Caught exception: {0}", ex);
            }
        }

        protected override void OnDetectComplete(DetectCompleteEventArgs args)
        {
            // Matching is stopped before the UI handler is told that detection has finished.
            this.m_VersionMatcher.StopMatching();
            s_Logger.InfoFormat("OnDetectComplete: Status={0}", args.Status);
            try
            {
                this.m_UserInterfaceHandler.OnDetectComplete();
            }
            catch (Exception ex)
            {
                s_Logger.ErrorFormat("Caught exception: {0}", ex);
            }
        }

        protected override void OnPlanBegin(PlanBeginEventArgs args)
        {
            s_Logger.InfoFormat("OnPlanBegin: PackageCount={0}, Result={1}", args.PackageCount, args.Result);
        }

        protected override void OnPlanCompatiblePackage(PlanCompatiblePackageEventArgs args)
        {
            s_Logger.InfoFormat("OnPlanCompatiblePackage: PackageId={0}, Result={1}, State={2}", args.PackageId, args.Result, args.State);
        }

        protected override void OnPlanRelatedBundle(PlanRelatedBundleEventArgs args)
        {
            s_Logger.InfoFormat("OnPlanRelatedBundle: BundleId={0}, Result={1}, State={2}", args.BundleId, args.Result, args.State);
            try
            {
                // Every related bundle is given RequestState.None, so the engine plans no action
                // for any of them, whatever state it proposed. The state is logged before and
                // after the change.
                args.State = RequestState.None;
            }
            catch (Exception ex)
            {
                s_Logger.ErrorFormat("Caught exception: {0}", ex);
            }
            s_Logger.InfoFormat("OnPlanRelatedBundle_: BundleId={0}, Result={1}, State={2}", args.BundleId, args.Result, args.State);
        }

        protected override void OnPlanTargetMsiPackage(PlanTargetMsiPackageEventArgs args)
        {
            s_Logger.InfoFormat(
                "OnPlanTargetMsiPackage: PackageId={0}, ProductCode={1}, Result={2}, State={3}",
                args.PackageId,
                args.ProductCode,
                args.Result,
                args.State);
        }

        protected override void OnPlanMsiFeature(PlanMsiFeatureEventArgs args)
        {
            s_Logger.InfoFormat(
                "OnPlanMsiFeature: FeatureId={0}, PackageId={1}, Result={2}, State={3}",
                args.FeatureId,
                args.PackageId,
                args.Result,
                args.State);
            try
            {
                // The handler may change the feature's requested state in args. The log lines
                // before and after show what was proposed and what was kept.
                this.m_UserInterfaceHandler.OnPlanMsiFeature(args);
            }
            catch (Exception ex)
            {
                s_Logger.ErrorFormat("Caught exception: {0}", ex);
            }
            s_Logger.InfoFormat(
                "OnPlanMsiFeature_: FeatureId={0}, PackageId={1}, Result={2}, State={3}", 
                args.FeatureId, 
                args.PackageId, 
                args.Result, 
                args.State);
        }

        protected override void OnPlanPackageBegin(PlanPackageBeginEventArgs args)
        {
            s_Logger.InfoFormat("OnPlanPackageBegin: PackageId={0}, Result={1}, State={2}", args.PackageId, args.Result, args.State);
            try
            {
                // The handler may change the package's requested state in args; the second log
                // line records the result.
                this.m_UserInterfaceHandler.OnPlanPackageBegin(args);
            }
            catch (Exception ex)
            {
                s_Logger.ErrorFormat("Caught exception: {0}", ex);
            }
            s_Logger.InfoFormat("OnPlanPackageBegin_: PackageId={0}, Result={1}, State={2}", args.PackageId, args.Result, args.State);
        }

        protected override void OnPlanPackageComplete(PlanPackageCompleteEventArgs args)
        {
            s_Logger.InfoFormat(
                "OnPlanPackageComplete: Execute={0}, PackageId={1}, Requested={2}, Rollback={3}, State={4}. Status={5}",
                args.Execute,
                args.PackageId,
                args.Requested,
                args.Rollback,
                args.State,
                args.Status);
        }

        protected override void OnPlanComplete(PlanCompleteEventArgs args)
        {
            s_Logger.InfoFormat("OnPlanComplete: Status={0}", args.Status);
            try
            {
                // Passes the plan outcome to the UI handler; an exception from the handler is only
                // logged.
                this.m_UserInterfaceHandler.OnPlanComplete(args);
            }
            catch (Exception ex)
            {
                s_Logger.ErrorFormat("Caught exception: {0}", ex);
            }
        }

        protected override void OnCacheBegin(CacheBeginEventArgs args)
        {
            s_Logger.InfoFormat("OnCacheBegin: Result={0}", args.Result);
        }

        protected override void OnCachePackageBegin(CachePackageBeginEventArgs args)
        {
            s_Logger.InfoFormat(
                "OnCachePackageBegin: CachePayloads={0}, PackageCacheSize={1}, PackageId={2}, Result={3}",
                args.CachePayloads,
                args.PackageCacheSize,
                args.PackageId,
                args.Result);
        }

        protected override void OnCacheAcquireBegin(CacheAcquireBeginEventArgs args)
        {
            s_Logger.InfoFormat(
                "OnCacheAcquireBegin: Operation={0}, PackageOrContainerId={1}, PayloadId={2}, Result={3}, Source={4}",
                args.Operation,
                args.PackageOrContainerId,
                args.PayloadId,
                args.Result,
                args.Source);
        }

        protected override void OnCacheAcquireProgress(CacheAcquireProgressEventArgs args)
        {
            s_Logger.InfoFormat(
                "OnCacheAcquireProgress: OverallPercentage={0}, PackageOrContainerId={1}, PayloadId={2}, Progress={3}, Result={4}, Total={5}",
                args.OverallPercentage,
                args.PackageOrContainerId,
                args.PayloadId,
                args.Progress,
                args.Result,
                args.Total);
            // Each progress report is forwarded to the UI handler after it is logged.
            this.m_UserInterfaceHandler.OnCacheAcquireProgress(args);
        }

        protected override void OnCacheAcquireComplete(CacheAcquireCompleteEventArgs args)
        {
            s_Logger.InfoFormat(
                "OnCacheAcquireComplete: PackageOrContainerId={0}, PayloadId={1}, Result={2}, Status={3}",
                args.PackageOrContainerId,
                args.PayloadId,
                args.Result,
                args.Status);
        }

        protected override void OnCachePackageComplete(CachePackageCompleteEventArgs args)
        {
            s_Logger.InfoFormat("OnCachePackageComplete: PackageId={0}, Result={1}, Status={2}", args.PackageId, args.Result, args.Status);
        }

        protected override void OnCacheComplete(CacheCompleteEventArgs args)
        {
            s_Logger.InfoFormat("OnCacheComplete: Status={0}", args.Status);
        }

        protected override void OnExecuteProgress(ExecuteProgressEventArgs args)
        {
            s_Logger.InfoFormat(
                "OnExecuteProgress: OverallPercentage={0}, PackageId={1}, ProgressPercentage={2}, Result={3}",
                args.OverallPercentage,
                args.PackageId,
                args.ProgressPercentage,
                args.Result);
            try
            {
                // Passes execution progress to the UI handler so it can report overall progress.
                this.m_UserInterfaceHandler.OnExecuteProgress(args);
            }
            catch (Exception ex)
            {
                s_Logger.ErrorFormat("Caught exception: {0}", ex);
            }
        }

        protected override void OnExecutePackageComplete(ExecutePackageCompleteEventArgs args)
        {
            s_Logger.InfoFormat(
                "OnExecutePackageComplete: PackageId={0}, Restart={1}, Result={2}, Status={3}",
                args.PackageId,
                args.Restart,
                args.Result,
                args.Status);
            try
            {
                // Passes each finished package, including its status and restart request, to the
                // UI handler.
                this.m_UserInterfaceHandler.OnExecutePackageComplete(args);
            }
            catch (Exception ex)
            {
                s_Logger.ErrorFormat("Caught exception: {0}", ex);
            }
        }

        protected override void OnApplyComplete(ApplyCompleteEventArgs args)
        {
            s_Logger.InfoFormat(
                "OnApplyComplete: Restart={0}, Result={1}, Status={2}",
                args.Restart,
                args.Result,
                (Microsoft.Deployment.WindowsInstaller.ActionResult)args.Status);
            try
            {
                // The UI handler receives the final apply result, including whether a restart is
                // needed.
                this.m_UserInterfaceHandler.OnApplyComplete(args);
            }
            catch (Exception ex)
            {
                s_Logger.ErrorFormat("Caught exception: {0}", ex);
            }
        }

        protected override void OnResolveSource(ResolveSourceEventArgs args)
        {
            s_Logger.InfoFormat(
                "OnResolveSource: DownloadSource={0}, LocalSource={1}, PackageOrContainerId={2}, PayloadId={3}, Result={4}",
                args.DownloadSource,
                args.LocalSource,
                args.PackageOrContainerId,
                args.PayloadId,
                args.Result);
            // Every source that cannot be resolved is answered with Ignore instead of a retry or
            // download. The result is logged before and after the change.
            args.Result = Result.Ignore;
            s_Logger.InfoFormat(
                "OnResolveSource_: DownloadSource={0}, LocalSource={1}, PackageOrContainerId={2}, PayloadId={3}, Result={4}",
                args.DownloadSource,
                args.LocalSource,
                args.PackageOrContainerId,
                args.PayloadId,
                args.Result);
        }

        protected override void OnShutdown(ShutdownEventArgs args)
        {
            s_Logger.InfoFormat("OnShutdown: Result={0}", args.Result);
            try
            {
                if (this.m_UserInterfaceHandler != null)
                {
                    // The handler may change args.Result, which is why the value is logged again
                    // afterwards.
                    this.m_UserInterfaceHandler.OnShutdown(args);
                }
            }
            catch (Exception ex)
            {
                s_Logger.ErrorFormat("Caught exception: {0}", ex);
            }
            s_Logger.InfoFormat("OnShutdown_: Result={0}", args.Result);
        }
    }
}
