/*
 * Initialises an Item and gets or sets its string key, with access to a notification handler.
 */
using Siemens.Automation.PMC.Business.Notification;

namespace Siemens.Automation.PMC.Business
{
    public interface IItemTreeStrategy
    {
        INotificationHandler NotificationHandler { get; }

        void InitializeItem(Item item);

        string GetKey(Item item);

        void SetKey(Item item, string key);

    }
}
