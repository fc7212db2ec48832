using System;
using Siemens.Automation.PMC.Base.Datatypes.Events;
using Siemens.Automation.PMC.Base.Datatypes.RuntimeData;

namespace Siemens.Automation.PMC.Base.Interfaces
{
    /// <summary>
    /// The general runtime behaviour used by MS3k-Runtime.
    /// </summary>
    public interface IRuntimeBase
    {
        /// <summary>
        /// Name and ID identify the runtime object; ID is also the key used by other lookups.
        /// </summary>
        string Name { get; }
        Int32 ID { get; }
        RuntimeState RuntimeState { get; }
        IMessageProviderRuntime MessageProvider { get; }

        /// <summary>
        /// Delete and OnShutdown are separate calls, for removing one object and for shutting the
        /// whole system down.
        /// </summary>
        void Delete();

        void OnShutdown();

        /// <summary>
        /// Raised after the runtime state of the object changed.
        /// </summary>
        event EventHandler<RuntimeStateChangedEventArgs> RuntimeStateChanged;

    }
}
