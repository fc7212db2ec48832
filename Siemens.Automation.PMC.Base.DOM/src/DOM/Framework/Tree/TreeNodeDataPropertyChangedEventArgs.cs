/*
 * Event arguments pairing a tree node with the property-change arguments raised for its data, both
 * fixed at construction and exposed as public read-only fields.
 */
namespace Siemens.Automation.PMC.Base.DOM.Framework.Tree
{
	using Siemens.Automation.PMC.Base.Datatypes.Events;
	using System;

    public class TreeNodeDataPropertyChangedEventArgs : EventArgs
    {
        public readonly BaseNode node;

        public readonly PropertyChangedEventArgs propertyChangedEventArgs;

        /// <summary>
        /// Neither argument is checked, so either field can hold null.
        /// </summary>
        public TreeNodeDataPropertyChangedEventArgs( BaseNode node, PropertyChangedEventArgs propertyChangedEventArgs )
        {
            this.node = node;
            this.propertyChangedEventArgs = propertyChangedEventArgs;
        }
    }
}
