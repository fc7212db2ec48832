/*
 * Tree strategy whose SetKey writes InternalName. Making keys unique therefore renames items
 * without the Name setter's dictionary update, ChangeName hook or notification.
 */
using Siemens.Automation.PMC.Business.Notification;

namespace Siemens.Automation.PMC.Business
{
    public class ItemTreeStrategyParameterSetPaste : ItemTreeStrategyDefault
    {
        public ItemTreeStrategyParameterSetPaste() : base(NotificationHandler.Instance)
        {
        }

        protected override void SetKey(Item item, string key)
        {
            item.InternalName = key;
        }
    }
}
