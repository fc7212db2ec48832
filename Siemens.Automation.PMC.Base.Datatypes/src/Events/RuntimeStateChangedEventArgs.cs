using System;

using Siemens.Automation.PMC.Base.Datatypes.RuntimeData;

namespace Siemens.Automation.PMC.Base.Datatypes.Events
{
    /// <summary>
    /// Represents data for RuntimeStateChangedEventHandler.
    /// </summary>
    public class RuntimeStateChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Holds the new runtime state.
        /// </summary>
        private RuntimeState runtimeState;

        /// <summary>
        /// Initializes a new instance of RuntimeStateChangedEventArgs based on newRuntimeState.
        /// </summary>
        /// <param name="newRuntimeState">Holds the new runtime state.</param>
        public RuntimeStateChangedEventArgs(RuntimeState newRuntimeState)
        {
            // The state is captured once. The property has only a getter, so a handler cannot
            // replace it for the handlers that run after it.
            this.runtimeState = newRuntimeState;
        }

        /// <summary>
        /// Holds the new RuntimeState.
        /// </summary>
        /// <returns>The new RuntimeState.</returns>
        public RuntimeState RuntimeState
        {
            get { return runtimeState; }
        }
    }
}
