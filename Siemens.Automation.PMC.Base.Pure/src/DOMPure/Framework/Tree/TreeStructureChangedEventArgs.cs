/*
 * Event data for a tree-structure change: the affected nodes and the kind of change, as public
 * readonly fields.
 */
using System;

namespace Siemens.Automation.PMC.Base.DOMPure.Framework.Tree
{
public class TreeStructureChangedEventArgs : EventArgs
{
	public readonly BaseNode[] nodes;
	public readonly TreeStructureChangeTypeEnum changeType;

	public TreeStructureChangedEventArgs(BaseNode[] nodes, TreeStructureChangeTypeEnum changeType)
	{
		// The array is kept by reference, so later edits to its elements by the caller remain
		// visible to handlers.
		this.nodes = nodes;
		this.changeType = changeType;
	}
}

}
