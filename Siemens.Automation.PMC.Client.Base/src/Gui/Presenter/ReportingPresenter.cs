/*
 * Shows the project's task tree in the reporting panel and opens a task dialog when a supported
 * task node is double-clicked.
 */
using System;
using System.Security.Policy;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Framework.Tree;
using Siemens.Automation.PMC.Base.DOM.Tasks;
using Siemens.Automation.PMC.Client.Base.Gui.Workbench;

namespace Siemens.Automation.PMC.Client.Base.Gui.Presenter
{
	public class ReportingPresenter : TreePresenter
	{
		public ReportingPresenter(ProjectContainer activeProjectContainer, bool suspendTreePresenter) : base(activeProjectContainer, activeProjectContainer.Project.TaskTree, suspendTreePresenter)
		{
			treeViewControl.AllowDrop = true;
			treeViewControl.Name = "Reporting";
			treePadView.Name = treePadView.Name + "(" + treeViewControl.Name + ")";

			// The up/down reaction is switched off before it is switched on again.
			SetTreeNodeReactions(TreeNodeReactions.UpDown, false);
			SetTreeNodeReactions(TreeNodeReactions.UpDown, true); //Do registration of events
		}

		protected override void treeView_DoubleClick (object sender, EventArgs e)
		{
			// A double-click with no node, or on a node whose data TaskSelector does not support,
			// does nothing.
			BaseNode node = GetBaseNodeOfTreeNode(SelectedNode);
			if ((node != null) && (TaskSelector.IsSupported(node.Data))) //Check, if it is Task
			{
				TaskSelector.ShowTaskDlg(node.Data as Task);
			}
		}
	}
}
