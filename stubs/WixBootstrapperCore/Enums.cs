// Stands in for the enums of the WiX 3 BootstrapperCore (Microsoft.Tools.WindowsInstallerXml.Bootstrapper).
namespace Microsoft.Tools.WindowsInstallerXml.Bootstrapper
{
    public enum LogLevel { None, Standard, Verbose, Debug, Error }

    public enum LaunchAction { Unknown, Help, Layout, Uninstall, Cache, Install, Modify, Repair, UpdateReplace, UpdateReplaceEmbedded }

    public enum Display { Unknown, Embedded, None, Passive, Full }

    public enum RelationType { None, Detect, Upgrade, Addon, Patch, Dependent, Update }

    public enum ResumeType { None, Invalid, Interrupted, RebootPending, Reboot, Suspend, Arp }

    public enum Result { Error = -1, None, Ok, Cancel, Abort, Retry, Ignore, Yes, No, Close, Help, TryAgain, Continue, Restart, Reload, Suspend }

    public enum PackageState { Unknown, Obsolete, Absent, Cached, Present, Superseded }

    public enum RequestState { None, ForceAbsent, Absent, Cache, Present, Repair }

    public enum ActionState { None, Uninstall, Install, AdminInstall, Modify, Repair, MinorUpgrade, MajorUpgrade, Patch }

    public enum FeatureState { Unknown, Absent, Advertised, Local, Source }

    public enum RelatedOperation { None, Downgrade, MinorUpdate, MajorUpgrade, Remove, Install, Repair }

    public enum CacheOperation { Copy, Download, Extract }

    public enum ApplyRestart { None, RestartRequired, RestartInitiated }
}

namespace Microsoft.Deployment.WindowsInstaller
{
    // Stands in for the WiX DTF (Microsoft.Deployment.WindowsInstaller.dll) ActionResult.
    public enum ActionResult { Success, UserExit, Failure, SkipRemainingActions, NotExecuted }
}
