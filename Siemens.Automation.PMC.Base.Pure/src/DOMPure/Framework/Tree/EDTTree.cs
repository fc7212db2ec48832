using log4net;
using Siemens.Automation.PMC.Base.Datatypes.Enums.Tree;
using Siemens.Automation.PMC.Base.DOMPure.Common.Commands;
using Siemens.Automation.PMC.Base.DOMPure.Common.Entities;
using Siemens.Automation.PMC.Base.DOMPure.Framework;
using System.Reflection;
using System.Runtime.Serialization;

namespace Siemens.Automation.PMC.Base.DOMPure.Framework.Tree
{
	[DataContract(Name = "EDTTree")]
	public class EDTTree : TreeModel
	{
		/// <summary>
		/// An instance of a Logger writing to the global logfile
		/// </summary>
		[DataMember(Name = "EDTTreeLogger")]
		private static readonly ILog logger = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

		public EDTTree(BaseNode rootNode) : base(rootNode)
		{
			this.type = TreeTypeEnum.EDT;
		}
		public EDTTree(ConfigurableElement rootData)
			: this(new BaseNode(rootData))
		{
		}

		/// <summary>
		/// A Project node is never allowed. A Folder is allowed only if every child is allowed
		/// under the same parent, checked recursively. The exact type is compared, so subclasses of
		/// Folder or Project are not matched.
		/// </summary>
		public override bool IsAllowedAdd(BaseNode parent, BaseNode child)
		{
			// Besides this rules also IsAllowedAdd from base is called internally
			if (!base.IsAllowedAdd(parent, child))
				return false;

			//if child is a folder it's necessary to iterate on all child-nodes.
			if (child.Data.GetType() == typeof(Folder))
			{
				foreach (BaseNode node in child.Children)
				{
					if (!this.IsAllowedAdd(parent, node))
						return false;
				}
			}

			if (child.Data.GetType() == typeof(Project))
				return false;

			return true;
		}
		/// <summary>
		/// A move must satisfy the base move rules and also the add rules for the destination.
		/// </summary>
		public override bool IsAllowedMove(BaseNode entity, BaseNode source, BaseNode destination)
		{
			// Besides this rules also IsAllowedMove from base is called internally
			if (!base.IsAllowedMove(entity, source, destination))
				return false;
			// check legality of movement (destination node is type)
			if (!this.IsAllowedAdd(destination, entity))
				return false;
			return true;
		}

		internal override void CreateCommandToUpdateTreeModel(CmdTreeModel command, BaseNode destinationParentNode)
		{
			CreateCommandToUpdateTreeModel(this, command, destinationParentNode);
		}

		public override void OnLoad(ProjectBase prj)
		{
		}

		#region helpful methods

		internal static void CreateCommandToUpdateTreeModel(TreeModel treeModel, CmdTreeModel command, BaseNode destinationParentNode)
		{
		}
		#endregion
	}
}
