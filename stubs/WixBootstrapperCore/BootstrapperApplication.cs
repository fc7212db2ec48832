// Stands in for the WiX 3 BootstrapperCore BootstrapperApplication, BootstrapperApplicationAttribute and
// BootstrapperApplicationFactory: the engine creates the application named by the attribute of its assembly, starts
// Run and passes each engine event to the matching On* method.
using System;
using System.Reflection;

namespace Microsoft.Tools.WindowsInstallerXml.Bootstrapper
{
    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class BootstrapperApplicationAttribute : Attribute
    {
        public BootstrapperApplicationAttribute(Type bootstrapperApplicationType) { BootstrapperApplicationType = bootstrapperApplicationType; }

        public Type BootstrapperApplicationType { get; }
    }

    public interface IBootstrapperApplication
    {
        void OnStartup();
        void OnEvent(EventArgs args);
    }

    public static class BootstrapperApplicationFactory
    {
        public static IBootstrapperApplication Create(string assemblyPath, IBootstrapperEngine engine, Command command)
        {
            var attribute = Assembly.LoadFrom(assemblyPath).GetCustomAttribute<BootstrapperApplicationAttribute>();
            var application = (BootstrapperApplication)Activator.CreateInstance(attribute.BootstrapperApplicationType);
            application.Engine = new Engine(engine);
            application.Command = command;
            return application;
        }
    }

    public abstract class BootstrapperApplication : IBootstrapperApplication
    {
        public Engine Engine { get; internal set; }
        public Command Command { get; internal set; }

        protected abstract void Run();

        void IBootstrapperApplication.OnStartup() => Run();

        /// <summary>
        /// Event types not listed in this switch are silently dropped; the WiX BootstrapperCore
        /// interface instead declares a separate method for each engine callback rather than one
        /// OnEvent taking EventArgs.
        /// </summary>
        void IBootstrapperApplication.OnEvent(EventArgs args)
        {
            switch (args)
            {
                case DetectBeginEventArgs a: OnDetectBegin(a); break;
                case DetectPriorBundleEventArgs a: OnDetectPriorBundle(a); break;
                case DetectForwardCompatibleBundleEventArgs a: OnDetectForwardCompatibleBundle(a); break;
                case DetectRelatedBundleEventArgs a: OnDetectRelatedBundle(a); break;
                case DetectMsiFeatureEventArgs a: OnDetectMsiFeature(a); break;
                case DetectRelatedMsiPackageEventArgs a: OnDetectRelatedMsiPackage(a); break;
                case DetectTargetMsiPackageEventArgs a: OnDetectTargetMsiPackage(a); break;
                case DetectPackageBeginEventArgs a: OnDetectPackageBegin(a); break;
                case DetectCompatiblePackageEventArgs a: OnDetectCompatiblePackage(a); break;
                case DetectPackageCompleteEventArgs a: OnDetectPackageComplete(a); break;
                case DetectCompleteEventArgs a: OnDetectComplete(a); break;
                case PlanBeginEventArgs a: OnPlanBegin(a); break;
                case PlanCompatiblePackageEventArgs a: OnPlanCompatiblePackage(a); break;
                case PlanRelatedBundleEventArgs a: OnPlanRelatedBundle(a); break;
                case PlanTargetMsiPackageEventArgs a: OnPlanTargetMsiPackage(a); break;
                case PlanMsiFeatureEventArgs a: OnPlanMsiFeature(a); break;
                case PlanPackageBeginEventArgs a: OnPlanPackageBegin(a); break;
                case PlanPackageCompleteEventArgs a: OnPlanPackageComplete(a); break;
                case PlanCompleteEventArgs a: OnPlanComplete(a); break;
                case CacheBeginEventArgs a: OnCacheBegin(a); break;
                case CachePackageBeginEventArgs a: OnCachePackageBegin(a); break;
                case CacheAcquireBeginEventArgs a: OnCacheAcquireBegin(a); break;
                case CacheAcquireProgressEventArgs a: OnCacheAcquireProgress(a); break;
                case CacheAcquireCompleteEventArgs a: OnCacheAcquireComplete(a); break;
                case CachePackageCompleteEventArgs a: OnCachePackageComplete(a); break;
                case CacheCompleteEventArgs a: OnCacheComplete(a); break;
                case ExecuteProgressEventArgs a: OnExecuteProgress(a); break;
                case ExecutePackageCompleteEventArgs a: OnExecutePackageComplete(a); break;
                case ApplyCompleteEventArgs a: OnApplyComplete(a); break;
                case ResolveSourceEventArgs a: OnResolveSource(a); break;
                case ShutdownEventArgs a: OnShutdown(a); break;
            }
        }

        /// <summary>
        /// Each On* method in this stub has an empty body, unlike WiX, where the base method raises
        /// the matching public event (for example DetectBegin) so that subscribers are notified.
        /// This stub declares no such events, so only a subclass that overrides these methods ever
        /// receives the arguments.
        /// </summary>
        protected virtual void OnDetectBegin(DetectBeginEventArgs args) { }
        protected virtual void OnDetectPriorBundle(DetectPriorBundleEventArgs args) { }
        protected virtual void OnDetectForwardCompatibleBundle(DetectForwardCompatibleBundleEventArgs args) { }
        protected virtual void OnDetectRelatedBundle(DetectRelatedBundleEventArgs args) { }
        protected virtual void OnDetectMsiFeature(DetectMsiFeatureEventArgs args) { }
        protected virtual void OnDetectRelatedMsiPackage(DetectRelatedMsiPackageEventArgs args) { }
        protected virtual void OnDetectTargetMsiPackage(DetectTargetMsiPackageEventArgs args) { }
        protected virtual void OnDetectPackageBegin(DetectPackageBeginEventArgs args) { }
        protected virtual void OnDetectCompatiblePackage(DetectCompatiblePackageEventArgs args) { }
        protected virtual void OnDetectPackageComplete(DetectPackageCompleteEventArgs args) { }
        protected virtual void OnDetectComplete(DetectCompleteEventArgs args) { }
        protected virtual void OnPlanBegin(PlanBeginEventArgs args) { }
        protected virtual void OnPlanCompatiblePackage(PlanCompatiblePackageEventArgs args) { }
        protected virtual void OnPlanRelatedBundle(PlanRelatedBundleEventArgs args) { }
        protected virtual void OnPlanTargetMsiPackage(PlanTargetMsiPackageEventArgs args) { }
        protected virtual void OnPlanMsiFeature(PlanMsiFeatureEventArgs args) { }
        protected virtual void OnPlanPackageBegin(PlanPackageBeginEventArgs args) { }
        protected virtual void OnPlanPackageComplete(PlanPackageCompleteEventArgs args) { }
        protected virtual void OnPlanComplete(PlanCompleteEventArgs args) { }
        protected virtual void OnCacheBegin(CacheBeginEventArgs args) { }
        protected virtual void OnCachePackageBegin(CachePackageBeginEventArgs args) { }
        protected virtual void OnCacheAcquireBegin(CacheAcquireBeginEventArgs args) { }
        protected virtual void OnCacheAcquireProgress(CacheAcquireProgressEventArgs args) { }
        protected virtual void OnCacheAcquireComplete(CacheAcquireCompleteEventArgs args) { }
        protected virtual void OnCachePackageComplete(CachePackageCompleteEventArgs args) { }
        protected virtual void OnCacheComplete(CacheCompleteEventArgs args) { }
        protected virtual void OnExecuteProgress(ExecuteProgressEventArgs args) { }
        protected virtual void OnExecutePackageComplete(ExecutePackageCompleteEventArgs args) { }
        protected virtual void OnApplyComplete(ApplyCompleteEventArgs args) { }
        protected virtual void OnResolveSource(ResolveSourceEventArgs args) { }
        protected virtual void OnShutdown(ShutdownEventArgs args) { }
    }
}
