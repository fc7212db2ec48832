/*
 * Receives runtime pushes in batches: each data callback takes an array, so one call can carry
 * many measurements, switch states, runtime states or messages. Download start, download end and
 * server shutdown have their own parameterless hooks, and license info arrives as one object.
 */
using Siemens.Automation.PMC.Base.Datatypes.RuntimeData;
using Siemens.Automation.PMC.Base.Datatypes.Events;
using Siemens.Automation.PMC.Base.Datatypes.Common;

namespace Siemens.Automation.PMC.Base.Interfaces
{
    public interface IRuntimeDataListener
    {
        void OnBeforeDownload();
        void OnAfterDownload();
        void OnServerShutdown();
        void OnNewMeasurements(Measurement[] measurements);
        void OnNewMedianMeasurements(MedianMeasurement[] medianMeasurements);
        void OnNewSwitchStates(SwitchStateChangedEventArgs[] switchStates);
        void OnNewRuntimeState(RuntimeState[] runtimeStates);
        void OnNewMessages(MessageRuntime[] messages);
        void OnNewMostSignificantMessages(MessageRuntime[] mostSignificantMessages);
        void OnNewLicenseInfo(LicenseInfo licenseState);
    }
}
