// Stands in for the event arguments of the WiX 3 BootstrapperCore that the engine passes to the bootstrapper
// application's On* methods: only the properties the application reads or sets.
using System;

namespace Microsoft.Tools.WindowsInstallerXml.Bootstrapper
{
    public abstract class ResultEventArgs : EventArgs { public Result Result { get; set; } }
    public abstract class StatusEventArgs : EventArgs { public int Status { get; set; } }
    public abstract class ResultStatusEventArgs : ResultEventArgs { public int Status { get; set; } }

    public class DetectBeginEventArgs : ResultEventArgs { public bool Installed { get; set; } public int PackageCount { get; set; } }
    public class DetectPriorBundleEventArgs : ResultEventArgs { public string BundleId { get; set; } }
    public class DetectForwardCompatibleBundleEventArgs : ResultEventArgs
    {
        public string BundleId { get; set; } public string BundleTag { get; set; } public bool PerMachine { get; set; }
        public RelationType RelationType { get; set; } public Version Version { get; set; }
    }
    public class DetectRelatedBundleEventArgs : ResultEventArgs
    {
        public string BundleTag { get; set; } public RelatedOperation Operation { get; set; } public bool PerMachine { get; set; }
        public string ProductCode { get; set; } public RelationType RelationType { get; set; } public Version Version { get; set; }
    }
    public class DetectMsiFeatureEventArgs : ResultEventArgs { public string FeatureId { get; set; } public string PackageId { get; set; } public FeatureState State { get; set; } }
    public class DetectRelatedMsiPackageEventArgs : ResultEventArgs
    {
        public RelatedOperation Operation { get; set; } public string PackageId { get; set; } public bool PerMachine { get; set; }
        public string ProductCode { get; set; } public Version Version { get; set; }
    }
    public class DetectTargetMsiPackageEventArgs : ResultEventArgs { public string PackageId { get; set; } public string ProductCode { get; set; } public PackageState State { get; set; } }
    public class DetectPackageBeginEventArgs : ResultEventArgs { public string PackageId { get; set; } }
    public class DetectCompatiblePackageEventArgs : ResultEventArgs { public string CompatiblePackageId { get; set; } public string PackageId { get; set; } }
    public class DetectPackageCompleteEventArgs : StatusEventArgs { public string PackageId { get; set; } public PackageState State { get; set; } }
    public class DetectCompleteEventArgs : StatusEventArgs { }

    public class PlanBeginEventArgs : ResultEventArgs { public int PackageCount { get; set; } }
    public class PlanCompatiblePackageEventArgs : ResultEventArgs { public string PackageId { get; set; } public RequestState State { get; set; } }
    public class PlanRelatedBundleEventArgs : ResultEventArgs { public string BundleId { get; set; } public RequestState State { get; set; } }
    public class PlanTargetMsiPackageEventArgs : ResultEventArgs { public string PackageId { get; set; } public string ProductCode { get; set; } public RequestState State { get; set; } }
    public class PlanMsiFeatureEventArgs : ResultEventArgs { public string FeatureId { get; set; } public string PackageId { get; set; } public FeatureState State { get; set; } }
    public class PlanPackageBeginEventArgs : ResultEventArgs { public string PackageId { get; set; } public RequestState State { get; set; } }
    public class PlanPackageCompleteEventArgs : StatusEventArgs
    {
        public ActionState Execute { get; set; } public string PackageId { get; set; } public RequestState Requested { get; set; }
        public ActionState Rollback { get; set; } public PackageState State { get; set; }
    }
    public class PlanCompleteEventArgs : StatusEventArgs { }

    public class CacheBeginEventArgs : ResultEventArgs { }
    public class CachePackageBeginEventArgs : ResultEventArgs { public int CachePayloads { get; set; } public long PackageCacheSize { get; set; } public string PackageId { get; set; } }
    public class CacheAcquireBeginEventArgs : ResultEventArgs
    {
        public CacheOperation Operation { get; set; } public string PackageOrContainerId { get; set; } public string PayloadId { get; set; } public string Source { get; set; }
    }
    public class CacheAcquireProgressEventArgs : ResultEventArgs
    {
        public int OverallPercentage { get; set; } public string PackageOrContainerId { get; set; } public string PayloadId { get; set; }
        public long Progress { get; set; } public long Total { get; set; }
    }
    public class CacheAcquireCompleteEventArgs : ResultStatusEventArgs { public string PackageOrContainerId { get; set; } public string PayloadId { get; set; } }
    public class CachePackageCompleteEventArgs : ResultStatusEventArgs { public string PackageId { get; set; } }
    public class CacheCompleteEventArgs : StatusEventArgs { }

    public class ExecuteProgressEventArgs : ResultEventArgs { public int OverallPercentage { get; set; } public string PackageId { get; set; } public int ProgressPercentage { get; set; } }
    public class ExecutePackageCompleteEventArgs : ResultStatusEventArgs { public string PackageId { get; set; } public ApplyRestart Restart { get; set; } }
    public class ApplyCompleteEventArgs : ResultStatusEventArgs { public ApplyRestart Restart { get; set; } }
    public class ResolveSourceEventArgs : ResultEventArgs
    {
        public string DownloadSource { get; set; } public string LocalSource { get; set; } public string PackageOrContainerId { get; set; } public string PayloadId { get; set; }
    }
    public class ShutdownEventArgs : ResultEventArgs { }
}
