/*
 * Shows the project's cost center tree in a tree pad and draws supply agreement links and
 * measuring point links in italic gray text so they stand apart from ordinary nodes. The styling
 * is applied both when nodes are created and each time they are updated.
 */
using Siemens.Automation.PMC.Base.DOM;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.CostCenters;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.Framework.Tree;
using System.Drawing;
using System.Windows.Forms;
using Siemens.Automation.PMC.Base.DOM.MeasuringPoints;

namespace Siemens.Automation.PMC.Client.Base.Gui.Presenter
{
    public class CostCenterPresenter : TreePresenter
    {
        public CostCenterPresenter(ProjectContainer activeProjectContainer,
                                   bool suspendTreePresenter)
            : base(activeProjectContainer, activeProjectContainer.Project.CostcenterTree,
                   suspendTreePresenter)
        {
            treeViewControl.AllowDrop = true;
            treeViewControl.Name = "CostCenter";
            // Appends the control name to the pad view's name, so a pad named Tree becomes
            // Tree(CostCenter).
            treePadView.Name += "(" + treeViewControl.Name + ")";

            SetTreeNodeReactions(TreeNodeReactions.UpDown, false);
            SetTreeNodeReactions(TreeNodeReactions.UpDown, true);
        }

        protected override TreeNode CreateTreeNode(BaseNode baseNode)
        {
            TreeNode treeNode = base.CreateTreeNode(baseNode);
            // Link nodes get an italic copy of the control's font and gray text when they are
            // created.
            if ((baseNode.Data is SupplyAgreementLink) || (baseNode.Data is MeasuringPointBaseLink))
            {
                treeNode.NodeFont = new Font(treeViewControl.Font, FontStyle.Italic);
                treeNode.ForeColor = SystemColors.GrayText;
            }
            return treeNode;
        }

        protected override void UpdateTreeNode(TreeNode treeNode, bool sort)
        {
            base.UpdateTreeNode(treeNode, sort);

            BaseNode baseNode = GetBaseNodeOfTreeNode(treeNode);
            if ((baseNode.Data is SupplyAgreementLink) || (baseNode.Data is MeasuringPointBaseLink))
            {
                // A new Font is created only when the node has none or a non-italic one, while the
                // gray color is set again on every update after the base update.
                if (treeNode.NodeFont == null || !treeNode.NodeFont.Italic)
                    treeNode.NodeFont = new Font(treeViewControl.Font, FontStyle.Italic);
                treeNode.ForeColor = SystemColors.GrayText;
            }
        }
    }
}
