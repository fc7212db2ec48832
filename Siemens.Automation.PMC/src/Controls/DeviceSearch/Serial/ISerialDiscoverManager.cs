/*
 * Controls a set of serial discovery jobs. Add registers a job, and Run, Pause and Cancel drive
 * them. The inherited flags report whether a cancel or a pause was requested.
 */
using Siemens.Automation.PMC.Controls.DeviceSearch.Serial.Common;

namespace Siemens.Automation.PMC.Controls.DeviceSearch.Serial
{
    internal interface IInterruptRequestReporter
    {
        bool IsCancellationRequested { get; }
        bool IsPauseRequested { get; }
    }

    internal interface ISerialDiscoverManager : IInterruptRequestReporter
    {
        void Add(ISerialDiscover newDiscover);
        void Run();
        void Pause();
        void Cancel();
    }
}
