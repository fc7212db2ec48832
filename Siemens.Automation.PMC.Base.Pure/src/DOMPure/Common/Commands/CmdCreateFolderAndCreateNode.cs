/*
 * Creates a new Folder and attaches it to both the project and the tree as one undoable step. The
 * constructor builds two sub-commands around the same Folder instance: one adds it to the project
 * and one creates its tree node under the destination parent. Execute runs the project add and
 * then the node creation, passing each to the rollback list after it has run. UnExecute undoes
 * them in the reverse order.
 */
using System;
using Siemens.Automation.PMC.Base.DOMPure.Framework;
using Siemens.Automation.PMC.Base.DOMPure.Framework.Tree;
using Siemens.Automation.PMC.Base.DOMPure.Common.Entities;
using Siemens.Automation.PMC.Base.DOMPure.Common.Commands;


namespace Siemens.Automation.PMC.Base.DOMPure.Common.Commands
{
	public class CmdCreateFolderAndCreateNode: CmdTreeModel
	{
		protected BaseNode destinationParentNode;
		protected CmdAddElementToProjectBase cmdAddElement;
		protected CmdCreateNode cmdCreateNode;

		private static ResourceText typeName = new ResourceText("CmdCreateFolderAndCreateNodeTypeName");
		
		Siemens.Automation.PMC.Base.DOMPure.Common.Entities.ProjectBase projectBase;

		public CmdCreateFolderAndCreateNode(Siemens.Automation.PMC.Base.DOMPure.Common.Entities.ProjectBase projectBase,  TreeModel treeModel, BaseNode destinationParentNode, object navigationObject) : base(treeModel, true, navigationObject)
		{
			// Both arguments are checked before any field is set, so a rejected call leaves no
			// partly built command.
			if(destinationParentNode == null) throw new ArgumentNullException("destinationParentNode");
			if(projectBase == null) throw new ArgumentNullException("projectBase");
			this.destinationParentNode = destinationParentNode;
			this.projectBase = projectBase;

			ResourceText folderTypeName = new ResourceText("FolderTypeName");
			// The display name is resolved in the current UI culture when the command is
			// constructed, not when it is executed.
			Folder newFolder = new Folder(folderTypeName.GetText(System.Threading.Thread.CurrentThread.CurrentUICulture), "Folder");
			cmdAddElement = new CmdAddElementToProjectBase(projectBase, newFolder, navigationObject);
			// Both sub-commands get the same newFolder object, so the tree node refers to the
			// element that the other sub-command adds to the project.
			cmdCreateNode = new CmdCreateNode(treeModel, destinationParentNode, newFolder, true, navigationObject);
		}

		#region Properties
		public override ResourceText TypeName
		{
			get {return typeName;}
		}

		#endregion

		#region Methods

		#region ICommand

		protected override void Execute()
		{
			this.cmdAddElement.ExecuteCommand();
			// Each sub-command is registered only after its ExecuteCommand returns, so if node
			// creation throws, only the project add is in the rollback list.
			AddNewExecutedCommandForRollback(cmdAddElement);
			this.cmdCreateNode.ExecuteCommand();
			AddNewExecutedCommandForRollback(cmdCreateNode);
		}

		protected override void UnExecute()
		{
			// The node is removed before the folder leaves the project, which mirrors Execute in
			// reverse.
			this.cmdCreateNode.UnExecuteCommand();
			AddNewUnExecutedCommandForRollback(cmdCreateNode);
			this.cmdAddElement.UnExecuteCommand();
			AddNewUnExecutedCommandForRollback(cmdAddElement);
		}
		#endregion

		#endregion
	}
}
