using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Framework.Tree;
using Siemens.Automation.PMC.Client.Base.Gui.Workbench;
using Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews;
using System;

namespace Siemens.Automation.PMC.Client.Base.Gui.Presenter
{
  /// <summary>
  /// Presenter for the mediums and units tree
  /// </summary>
  public class MediumsAndUnitsPresenter : TreePresenter
  {
    /// <summary>
    /// Public constructor
    /// </summary>
    /// <param name="activeProjectContainer">The active project container</param>
    /// <param name="suspendTreePresenter">Determines whether to suspend the handling of events caused by all user actions.</param>
    public MediumsAndUnitsPresenter(ProjectContainer activeProjectContainer, Boolean suspendTreePresenter)
      : base(activeProjectContainer, activeProjectContainer.Project.MediumTree, suspendTreePresenter)
    {
      this.treeViewControl.AllowDrop = true;
      this.treeViewControl.Name = "MediumsAndUnits";
      // The pad view name ends with "(MediumsAndUnits)", so renaming the tree view changes the
      // name the panel layout is built from.
      this.treePadView.Name += "(" + this.treeViewControl.Name + ")"; // concatenate the name of the pad view and the name of the treeview for creating the layout of the panel
      // Activate actions
      SetTreeNodeReactions(TreeNodeReactions.UpDown, false);
      // The call with true runs last, so its setting for UpDown is the one left in place.
      SetTreeNodeReactions(TreeNodeReactions.UpDown, true);
    }
  }
}
