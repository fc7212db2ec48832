/*
 * Sets up a drag-and-drop enabled tree over the active project's message system tree. The tree
 * control gets a fixed name, which is also added to the pad view's name. Cut and drag-move
 * reactions are cleared, and up/down reactions are set.
 */
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Client.Base.Gui.Presenter
{
	public class MsgCategoryPresenter : TreePresenter
	{
		public MsgCategoryPresenter(ProjectContainer activeProjectContainer, bool suspendTreePresenter)
			: base(activeProjectContainer, activeProjectContainer.Project.MessageSystemTree, suspendTreePresenter)
		{
			this.treeViewControl.AllowDrop = true;
			this.treeViewControl.Name = "MsgCategory";
			// Example: a pad view named "Pad" becomes "Pad(MsgCategory)".
			this.treePadView.Name = this.treePadView.Name + "(" + this.treeViewControl.Name + ")";

			ClearTreeNodeReactions(TreeNodeReactions.Cut);
			ClearTreeNodeReactions(TreeNodeReactions.DragMove);
			SetTreeNodeReactions(TreeNodeReactions.UpDown, false);
			SetTreeNodeReactions(TreeNodeReactions.UpDown);
		}
	}
}
