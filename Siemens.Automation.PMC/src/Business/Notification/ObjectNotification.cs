/*
 * Bit flags for per-object change notifications, combined with bitwise or.
 */
namespace Siemens.Automation.PMC.Business.Notification
{
    using System;

    [Flags]
    public enum ObjectNotification
    {
        /// <summary>
        /// Eight single bits carry the values 1 through 128; every later member is a combination or
        /// an alias of them.
        /// </summary>
        None = 0,
        AfterItemNameChanged = 1 << 0,
        AfterItemEditStatusChanged = 1 << 1,
        AfterItemTagsChanged = 1 << 2,
        AfterItemCommunicationValueChanged = 1 << 3,
        AfterItemValueChanged = 1 << 4,
        AfterItemLinkAdded = 1 << 5,
        AfterItemLinkRemoved = 1 << 6,
        AfterItemProjectItemStateChanged = 1 << 7,
        /// <summary>
        /// Both link bits together: 32 | 64 = 96.
        /// </summary>
        AfterItemLinkChanged = AfterItemLinkAdded | AfterItemLinkRemoved,
        /// <summary>
        /// Sets all eight bits: 1 + 2 + 128 + 4 + 8 + 16 + 96 = 255.
        /// </summary>
        AfterItemChanged = AfterItemNameChanged | AfterItemEditStatusChanged | AfterItemProjectItemStateChanged | AfterItemTagsChanged | AfterItemCommunicationValueChanged | AfterItemValueChanged | AfterItemLinkChanged,
        /// <summary>
        /// The following names are aliases with the same values, so testing flags against
        /// ValueChanged is identical to testing against AfterItemValueChanged.
        /// </summary>
        All = AfterItemChanged,
        ItemChanged = AfterItemChanged,
        LinkChanged = AfterItemLinkChanged,
        LinkAdded = AfterItemLinkAdded,
        LinkRemoved = AfterItemLinkRemoved,
        TagChanged = AfterItemTagsChanged,
        ValueChanged = AfterItemValueChanged,
        CommunicationValueChanged = AfterItemCommunicationValueChanged
    }
}
