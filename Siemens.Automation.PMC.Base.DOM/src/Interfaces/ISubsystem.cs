/*
 * Lifecycle of a server subsystem. Start takes both a configuration project and a runtime project,
 * Stop ends it, and a download is bracketed by DownloadStart and DownloadEnd, which receives the
 * new RuntimeProject. Three change callbacks report device, measuring point and switch runtime
 * changes as a ChangeTypeEnum plus the old and new runtime objects.
 */
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Runtime.Entities;
using Siemens.Automation.PMC.Base.Datatypes.Enums;

namespace Siemens.Automation.PMC.Base.Interfaces
{
    public interface ISubsystem
    {
        // general server subsystem stuff
        #region serversubsystem
        bool IsRunning { get; }

        void Start(ProjectBase cfgProject, RuntimeProject rtProject);

        void Stop();

        void DownloadStart();

        void DownloadEnd(RuntimeProject runtimeProject);

        void DeviceRuntimeChanged(ChangeTypeEnum changeType, IDeviceRuntime oldDeviceRuntime,
                                  IDeviceRuntime newDeviceRuntime);

        void MeasuringPointRuntimeChanged(ChangeTypeEnum changeType, IMeasuringPointRuntime oldMeasuringPointRuntime,
                                         IMeasuringPointRuntime newMeasuringPointRuntime);

        void SwitchRuntimeChanged(ChangeTypeEnum changeType, ISwitchRuntime oldSwitchRuntime,
                                  ISwitchRuntime newSwitchRuntime);
        #endregion
    }
}
