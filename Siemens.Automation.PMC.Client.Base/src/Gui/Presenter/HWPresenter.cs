/*
 * Presents the project's hardware tree in a tree pad by handing HWTree to the base TreePresenter
 * and then adjusting its view. Drops are allowed, the control is named Hardware,
 * keep-measuring-points checking is switched on, and the UpDown reaction is set for both values of
 * its flag.
 */
using System.Windows.Forms;

using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.DOM.Framework.Tree;

using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.Datatypes.Enums.Tree;
using Siemens.Automation.PMC.Client.Base;
using Siemens.Automation.PMC.Client.Base.Gui;

namespace Siemens.Automation.PMC.Client.Base.Gui.Presenter
{
    public class HWPresenter : TreePresenter
    {
        public HWPresenter(ProjectContainer activeProjectContainer, bool suspendTreePresenter)
            : base(activeProjectContainer, activeProjectContainer.Project.HWTree, suspendTreePresenter)
        {
            treeViewControl.AllowDrop = true;

            treeViewControl.Name = "Hardware";
            // Example: a pad view named Tree becomes Tree(Hardware).
            this.treePadView.Name += "(" + this.treeViewControl.Name + ")";

            checkKeepMeasuringPoints = true;

            SetTreeNodeReactions(TreePresenter.TreeNodeReactions.UpDown, false);
            SetTreeNodeReactions(TreePresenter.TreeNodeReactions.UpDown, true);
        }
    }
}
