using System;

namespace Siemens.Automation.PMC.Base.DOM.Framework.Tree
{
    /// <summary>
    /// Event args for a TreeStructureChanged event.
    /// <example>
    /// Typical useage: Any CRUD operation performed by the model upon <see cref="BaseNode"/>'s 
    /// need to fire this event. This will then inform the repective `Views` to update themselves.
    /// </example>
    /// </summary>
    public class TreeStructureChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Nodes related to the event.
        /// All the operations are performed upon only these set of nodes.
        /// This is also intuitive from the event view perspective, since when an operation 
        /// is applied to a group of nodes, they are probably at the same sub-tree (with same parent).
        /// </summary>
        public readonly BaseNode[] nodes;

        /// <summary>
        /// Stores the cause of the event.
        /// </summary>
        public readonly TreeStructureChangeTypeEnum changeType;

        /// <summary>
        /// Initializes a new instance of the <see cref="TreeStructureChangedEventArgs"/> class.
        /// </summary>
        /// <param name="nodes">The nodes.</param>
        /// <param name="changeType">Type of the change.</param>
        public TreeStructureChangedEventArgs( BaseNode[] nodes, TreeStructureChangeTypeEnum changeType )
        {
            // The array is stored as passed, not copied, so changes the caller makes later are
            // visible to event handlers.
            this.nodes = nodes;
            this.changeType = changeType;
        }
    }
}
