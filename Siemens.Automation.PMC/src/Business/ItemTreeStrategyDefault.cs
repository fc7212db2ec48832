/*
 * Default key strategy for ItemTree. The key is the item's Name, setting a key renames the item
 * through the Name setter, and item setup does nothing. Interface members are implemented
 * explicitly and forward to protected virtual methods, so subclasses override only what differs.
 */
using Siemens.Automation.PMC.Business.Notification;

namespace Siemens.Automation.PMC.Business
{
    public class ItemTreeStrategyDefault : IItemTreeStrategy
    {
        private readonly INotificationHandler m_NotificationHandler;

        /// <summary>
        /// The public constructor leaves the notification handler null; only subclasses can pass
        /// one.
        /// </summary>
        public ItemTreeStrategyDefault() : this(null)
        {
        }

        protected ItemTreeStrategyDefault(INotificationHandler notificationHandler)
        {
            m_NotificationHandler = notificationHandler;
        }

        INotificationHandler IItemTreeStrategy.NotificationHandler
        {
            get
            {
                return m_NotificationHandler;
            }
        }

        void IItemTreeStrategy.InitializeItem(Item item)
        {
            InitializeItem(item);
        }

        string IItemTreeStrategy.GetKey(Item item)
        {
            return GetKey(item);
        }

        void IItemTreeStrategy.SetKey(Item item, string key)
        {
            SetKey(item, key);
        }

        protected virtual void InitializeItem(Item item)
        {
        }

        protected virtual string GetKey(Item item)
        {
            return item.Name;
        }

        protected virtual void SetKey(Item item, string key)
        {
            item.Name = key;
        }
    }
}
