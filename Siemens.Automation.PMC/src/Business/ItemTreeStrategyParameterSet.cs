/*
 * Tree strategy for parameter-set trees. It keeps the default name keys, and each time an item is
 * initialized in the tree it points any ParameterSetItem at the parameter set given to the
 * constructor. It passes NotificationHandler.Instance to the base.
 */
using Siemens.Automation.PMC.Business.Notification;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Business
{
    public class ItemTreeStrategyParameterSet : ItemTreeStrategyDefault
    {
        public ItemTreeStrategyParameterSet(ParameterSet parameterSet) : base(NotificationHandler.Instance)
        {
            m_ParameterSet = parameterSet;
        }

        protected override void InitializeItem(Item item)
        {
            base.InitializeItem(item);
            ParameterSetItem parameterSetItem = item as ParameterSetItem;
            if (parameterSetItem != null)
            {
                parameterSetItem.ParameterSet = m_ParameterSet;
            }
        }

        private readonly ParameterSet m_ParameterSet;
    }
}
