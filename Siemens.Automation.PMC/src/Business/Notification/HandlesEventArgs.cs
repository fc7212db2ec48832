using System;

namespace Siemens.Automation.PMC.Business.Notification {
    /// <summary>
    /// The array is stored as passed, not copied, so changes to it are visible to every handler.
    /// </summary>
    public class HandlesEventArgs : EventArgs {
        /// <summary>
        /// Handles of the project item(s)
        /// </summary>
        public IProjectItemHandle[] Handles { get; private set; }

        public HandlesEventArgs(IProjectItemHandle[] handles) {
            Handles = handles;
        }
    }
}
