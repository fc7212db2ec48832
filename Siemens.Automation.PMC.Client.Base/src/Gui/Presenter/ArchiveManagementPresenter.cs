/*
 * Shows archive contents as a tree built on the base tree presenter, with an "Archive" name and
 * dropping enabled. The tree model is cleared whenever a project is closed or created, and archive
 * log nodes get their own icons.
 */
using Siemens.Automation.PMC.Base.DOM.Framework.Archive;
using Siemens.Automation.PMC.Base.DOM.Framework.Tree;

namespace Siemens.Automation.PMC.Client.Base.Gui.Presenter
{
  public class ArchiveManagementPresenter : TreePresenter
  {
    protected const int IndexOfArchiveLoaded = 46;
    protected const int IndexOfArchiveUnloaded = 47;
    protected const int IndexOfArchiveRestore = 48;

    public ArchiveManagementPresenter(ProjectContainer activeProjectContainer, bool suspendTreePresenter)
          : base(activeProjectContainer, null, suspendTreePresenter) {
      treeViewControl.AllowDrop = true;
      treeViewControl.Name = "Archive";
      // The control name is appended in parentheses, so a pad view named "Tree" becomes
      // "Tree(Archive)".
      treePadView.Name += string.Format("({0})", treeViewControl.Name);

      // Tree node reactions are cleared for both the true and the false case.
      ClearAllTreeNodeReactions(true);
      ClearAllTreeNodeReactions(false);
    }

    protected override void ProjectContainer_ProjectClosed(object sender, System.EventArgs e) {
      // The model is cleared before the base handler runs, so that handler no longer sees the
      // previous project's tree.
      TreeModel = null;
      base.ProjectContainer_ProjectClosed(sender, e);
    }

    protected override void ProjectContainer_ProjectCreated(object sender, System.EventArgs e) {
      TreeModel = null;
      base.ProjectContainer_ProjectCreated(sender, e);
    }

    protected override int GetImageListIndex(BaseNode baseNode) {
      if(baseNode == null) {
        return base.GetImageListIndex(baseNode);
      }
      // An ArchiveLog node whose Direction is true gets index 46, and one whose Direction is false
      // gets 47. Null and all other nodes use the base index.
      if(baseNode.Data is ArchiveLog) {
        if(((ArchiveLog)baseNode.Data).Direction) {
          return IndexOfArchiveLoaded;          
        }
        return IndexOfArchiveUnloaded;    
      }
      return base.GetImageListIndex(baseNode);
    }
  }
}
