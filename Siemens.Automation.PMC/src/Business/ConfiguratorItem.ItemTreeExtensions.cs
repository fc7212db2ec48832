/*
 * Helpers that hand an item tree's notification handler to a caller-supplied delegate. Subscribe,
 * Unsubscribe and Trigger have identical bodies, so what happens to the handler depends only on
 * the delegate passed in. The call does nothing when the tree is null or its strategy has no
 * notification handler.
 */
using Siemens.Automation.PMC.Business.Notification;

namespace Siemens.Automation.PMC.Business
{
    public static class ItemTreeExtensions
    {
        public static void Subscribe(this ItemTree tree, System.Action<INotificationHandler> handler)
        {
            if (tree != null && tree.Strategy.NotificationHandler != null)
            {
                handler(tree.Strategy.NotificationHandler);
            }
        }

        public static void Unsubscribe(this ItemTree tree, System.Action<INotificationHandler> handler)
        {
            if (tree != null && tree.Strategy.NotificationHandler != null)
            {
                handler(tree.Strategy.NotificationHandler);
            }
        }

        public static void Trigger(this ItemTree tree, System.Action<INotificationHandler> handler)
        {
            if (tree != null && tree.Strategy.NotificationHandler != null)
            {
                handler(tree.Strategy.NotificationHandler);
            }
        }
    }
}
