/*
 * Presents a project's tariff tree: the constructor hands that tree to the base tree presenter,
 * allows drag-and-drop, names the control Tariff and sets the UpDown node reaction first with
 * false, then with true.
 */
using log4net;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Client.Base;
using Siemens.Automation.PMC.Client.Base.Gui.Presenter;

namespace Siemens.Automation.PMC.Client.Base.Gui.Presenter
{
    public class TariffPresenter : TreePresenter
    {
        public TariffPresenter(ProjectContainer activeProjectContainer, bool suspendTreePresenter)
            : base(activeProjectContainer, activeProjectContainer.Project.TariffTree, suspendTreePresenter)
        {
            treeViewControl.AllowDrop = true;

            treeViewControl.Name = "Tariff";

            // The pad view name gains a (Tariff) suffix.
            treePadView.Name += "(" + treeViewControl.Name + ")";

            SetTreeNodeReactions(TreeNodeReactions.UpDown, false);
            SetTreeNodeReactions(TreeNodeReactions.UpDown, true);
        }
    }
}
