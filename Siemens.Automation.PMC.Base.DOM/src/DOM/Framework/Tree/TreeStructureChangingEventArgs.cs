using System;

namespace Siemens.Automation.PMC.Base.DOM.Framework.Tree
{
    /// <summary>
    /// This EventArg provides information about added or removed nodes including the index where the node
    /// is insert or where it was. Order of ChildNodes will effect the positions of children in the
    /// View Tree, and the behavior of inserting and selecting.
    /// </summary>
    public class TreeStructureChangingEventArgs : EventArgs
    {
        public readonly BaseNode node;
        /// <summary>
        /// Index is not readonly, unlike the other fields, because the setter lets it be corrected
        /// after construction.
        /// </summary>
        private int index;
        /// <summary>
        /// changeType is never assigned in this class, so it keeps the enum's default value.
        /// </summary>
        public readonly TreeStructureChangeTypeEnum changeType;

        public TreeStructureChangingEventArgs(BaseNode node, int index)
            : base()
        {
            if (node == null)
                throw new ArgumentNullException("node");

            this.node = node;
            this.index = index;
        }
        /// <summary>
        /// The Index will be set correct after first call.
        /// </summary>
        /// <returns></returns>
        public int Index
        {
            get
            {
                return index;
            }
            set
            {
                this.index = value;
            }
        }
    }
}
