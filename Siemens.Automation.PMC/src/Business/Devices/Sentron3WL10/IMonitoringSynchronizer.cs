/*
 * Exposes Start, Stop and IsRunning for a device, plus an InSync event.
 */
using System;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WL10
{
    public interface IMonitoringSynchronizer
    {
        event EventHandler<EventArgs> InSync;
        
        Device Device { get; }
        bool IsRunning { get; }

        void Start();
        void Stop();
    }
}
