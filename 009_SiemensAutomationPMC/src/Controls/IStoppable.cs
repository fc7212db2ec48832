namespace Siemens.Automation.PMC.Controls
{
    using Siemens.Automation.PMC.Controls.Cockpits.DeviceMonitoring;

    /// <summary>
    /// Supports pausing and resuming when IsStoppable is true.
    /// </summary>
    public interface IStoppable
    {
        bool IsStoppable { get; }

        bool IsStopped { get; }

        void Stop();

        void Resume();
    }
}
