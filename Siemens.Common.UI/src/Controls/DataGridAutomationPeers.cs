/*
 * Builds the UI Automation tree for DGrid. The grid peer reports the class name "ListView" and
 * creates a DGridItemAutomationPeer for each item it is asked about. Each item peer reports itself
 * as a ListViewItem of control type ListItem. An item peer finds its row container through the
 * grid's ItemContainerGenerator and adds the first UserControl inside it to its automation
 * children, so an editor inside a row can be reached by automation clients.
 */
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Siemens.Common.UI.Utilities;

namespace Siemens.Common.UI.Controls
{
    public class DGridAutomationPeer : SelectorAutomationPeer
    {
        #region Ctor...

        public DGridAutomationPeer(DGrid grid) : base(grid) {_grid = grid;}

        #endregion

        #region Implementation


        /// <summary>
        /// Read by each item peer to reach the grid's ItemContainerGenerator.
        /// </summary>
        internal DGrid _grid;

        protected override ItemAutomationPeer CreateItemAutomationPeer(object item)
        {
            // Note: we cannot call for FindContainerByInfo here as this function will caus an endless recursion!

            var itemPeer = new DGridItemAutomationPeer(item, this);

            return itemPeer;
        }

        protected override string GetClassNameCore()
        {
            return "ListView";
        }

        #endregion
    }

    public class DGridItemAutomationPeer : SelectorItemAutomationPeer
    {
        /// <summary>
        /// Set only when the selector peer is a DGridAutomationPeer, which is what
        /// CreateItemAutomationPeer passes; GetChildrenCore relies on it being set.
        /// </summary>
        private DGridAutomationPeer _gridAutomationPeer;
        private object _owner;

        public DGridItemAutomationPeer(object owner, SelectorAutomationPeer selectorAutomationPeer)
            : base(owner, selectorAutomationPeer)
        {
            _owner = owner;
            _gridAutomationPeer = selectorAutomationPeer as DGridAutomationPeer;
        }

        #region Methods

        protected override System.Collections.Generic.List<AutomationPeer> GetChildrenCore()
        {
            var baseChildren = base.GetChildrenCore();
            // Copied into a new list, with null becoming an empty list, so the extra peer below is
            // added to a list this method owns.
            var baseResult = baseChildren != null
                ? new System.Collections.Generic.List<AutomationPeer>(baseChildren)
                : new System.Collections.Generic.List<AutomationPeer>();
            // Null when no container has been generated for the item or the container is not a
            // DGridItem; in that case the base children are returned alone.
            var selectorItemContainer = _gridAutomationPeer._grid.ItemContainerGenerator.ContainerFromItem(_owner) as DGridItem;
            if (selectorItemContainer == null)
                return baseResult;
            // Depth-first search, so only the first UserControl in the row's visual tree is
            // exposed, even if the row holds several.
            var editableControl = selectorItemContainer.FindVisualChild<UserControl>();

            if (editableControl != null)
            {
                var uc = new FrameworkElementAutomationPeer(editableControl);

                baseResult.Add(uc);
            }
            return baseResult;
        }

        protected override string GetClassNameCore()
        {
            return "ListViewItem";
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.ListItem;
        }

        #endregion

    }

}
