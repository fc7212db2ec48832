using System;
using Siemens.Automation.PMC.Base.Datatypes.Events;

namespace Siemens.Automation.PMC.Base.DOMPure.Framework.Tree
{
    /// <summary>
    /// Event argument with a reference to the node, where the property is changed 
    /// </summary>
    public class TreeNodeDataPropertyChangedEventArgs : EventArgs
    {
        /// <summary>
        /// A reference to the node that contains the changed value.
        /// </summary>
        public readonly BaseNode node;

        /// <summary>
        /// Contains the old and new value of the changed parameter.
        /// </summary>
        public readonly PropertyChangedEventArgs propertyChangedEventArgs ;
      
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="node">A reference to the node that contains the changed value.</param>
        /// <param name="propertyChangedEventArgs">The event args of te changed value..s</param>
        public TreeNodeDataPropertyChangedEventArgs(BaseNode node, PropertyChangedEventArgs propertyChangedEventArgs)
        {
                // Both references are stored as given; null is not checked.
                this.node = node;
                this.propertyChangedEventArgs = propertyChangedEventArgs;
        }
    }
}
