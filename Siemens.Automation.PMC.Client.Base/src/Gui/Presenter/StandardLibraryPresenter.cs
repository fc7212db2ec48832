/*
 * Sets up a library tree that accepts no drops and offers only a small fixed set of node
 * reactions.
 */
using System.Windows.Forms;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.Framework.Tree;


namespace Siemens.Automation.PMC.Client.Base.Gui.Presenter
{
    public class StandardLibraryPresenter : TreePresenter
    {
        public StandardLibraryPresenter(ProjectContainer activeProjectContainer, TreeModel treeModelParam, bool suspendTreePresenter)
            : base(activeProjectContainer, treeModelParam, suspendTreePresenter)
        {
            treePadView.AllowDrop = false;
            treeViewControl.AllowDrop = false; 
            this.treeViewControl.Name = "StandardLibrary";
            // Reactions are cleared for both flag values first, so only those switched on below
            // remain.
            this.ClearAllTreeNodeReactions(false);
            this.ClearAllTreeNodeReactions(true);

            // Tree reactions that are avaiable 
            this.SetTreeNodeReactions(TreePresenter.TreeNodeReactions.ExpandCollapsAll, false);
            // Copy and DragCopy are enabled only for the false flag value, while ExpandCollapsAll
            // is enabled for both.
            this.SetTreeNodeReactions(TreePresenter.TreeNodeReactions.Copy, false);
            this.SetTreeNodeReactions(TreePresenter.TreeNodeReactions.DragCopy, false);
            this.SetTreeNodeReactions(TreePresenter.TreeNodeReactions.ExpandCollapsAll, true);
        }

    }
}
