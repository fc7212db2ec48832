using System;

namespace Siemens.Automation.PMC.Business.Notification {
    /// <summary>
    /// Holds the handles of the items to open; the array is stored as passed, not copied.
    /// </summary>
    public class OpenItemEventArgs : EventArgs {
        /// <summary>
        /// Handles of the items to be opened
        /// </summary>
        public IProjectItemHandle[] Handles { get; private set; }

        public OpenItemEventArgs(IProjectItemHandle[] handles) {
            Handles = handles;
        }
    }
}
