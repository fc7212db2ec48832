/*
 * Presents the active project's EDT tree through the base tree presenter; the constructor allows
 * dropping onto the tree view, names it "Project", appends that name to the pad view's name and
 * sets UpDown node reactions.
 */
using System.Resources;

using Siemens.Automation.PMC.Base.Util;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Framework.Tree;

namespace Siemens.Automation.PMC.Client.Base.Gui.Presenter
{
    public class EDTPresenter : TreePresenter
    {

        public EDTPresenter(ProjectContainer activeProjectContainer, bool suspendTreePresenter)
            : base(activeProjectContainer, activeProjectContainer.Project.EDTTree, suspendTreePresenter)
        {
            treeViewControl.AllowDrop = true;
            treeViewControl.Name = "Project";

            // A pad view named "Tree" becomes "Tree(Project)".
            treePadView.Name = treePadView.Name + @"(" + treeViewControl.Name + @")";

            this.checkKeepMeasuringPoints = true;

            // UpDown is set once with false and once with true, so it applies under both values of
            // the flag.
            SetTreeNodeReactions(Siemens.Automation.PMC.Client.Base.Gui.Presenter.TreePresenter.TreeNodeReactions.UpDown, false);
            SetTreeNodeReactions(Siemens.Automation.PMC.Client.Base.Gui.Presenter.TreePresenter.TreeNodeReactions.UpDown, true);
        }

        ~EDTPresenter()
        {
        }
    }
}
