/*
 * Flags for items added (1) and removed (2); All combines both as 3, and Deleted is an alias for
 * removed.
 */
namespace Siemens.Automation.PMC.Business.Notification
{
    using System;

    [Flags]
    public enum TypeNotification
    {
        None          = 0,
        AfterItemAdded   = 1 << 0,
        AfterItemRemoved   = 1 << 1,
        All = AfterItemAdded | AfterItemRemoved,
        Deleted = AfterItemRemoved,
    }
}
