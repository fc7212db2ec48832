using System;

namespace Siemens.Automation.PMC.Business.Notification {
    /// <summary>
    /// Wraps a single item with no null check.
    /// </summary>
    public class ItemEventArgs : EventArgs {
        /// <summary>
        /// Item which either was added or is being created
        /// </summary>
        public Item Item { get; private set; }

        public ItemEventArgs(Item item) {
            Item = item;
        }
    }
}
