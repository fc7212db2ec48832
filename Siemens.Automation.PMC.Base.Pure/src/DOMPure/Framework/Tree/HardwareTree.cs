using System;
using System.Runtime.Serialization;
using Siemens.Automation.PMC.Base.Datatypes.Enums.Tree;
using Siemens.Automation.PMC.Base.DOMPure.Common.Commands;
using Siemens.Automation.PMC.Base.DOMPure.Common.Entities;

namespace Siemens.Automation.PMC.Base.DOMPure.Framework.Tree
{
	[DataContract(Name = "HardwareTree")]
	public abstract class HardwareTree : TreeModel
	{
		public HardwareTree(BaseNode rootNode)
			: base(rootNode)
		{
			type = TreeTypeEnum.HW;
		}

		public HardwareTree(ConfigurableElement rootData)
			: this(new BaseNode(rootData))
		{
		}

		public override bool IsAllowedAdd(BaseNode parent, BaseNode child)
		{
			if (!base.IsAllowedAdd(parent, child))
				return false;

			// A folder is accepted only if each of its children could itself be added under the same parent.
			if (child.Data.GetType().Equals(typeof(Folder)))
			{
				foreach (BaseNode childNode in child.Children)
				{
					if (!IsAllowedAdd(parent, childNode))
						return false;
				}
				return true;
			}

			// devices go below the project or its folders, modules below a device
			if (child.Data is Device)
				return parent.GetFirstAncestorOfType(typeof(Device)) == null;
			if (child.Data is DeviceModule)
				return parent.GetFirstAncestorOfType(typeof(Device)) != null;

			return false;
		}

		public override bool IsAllowedMove(BaseNode entity, BaseNode source, BaseNode destination)
		{
			if (!base.IsAllowedMove(entity, source, destination))
				return false;
			return IsAllowedAdd(destination, entity);
		}

		internal override void CreateCommandToUpdateTreeModel(CmdTreeModel command, BaseNode destinationParentNode)
		{
			EDTTree.CreateCommandToUpdateTreeModel(this, command, destinationParentNode);
		}

		public override void OnLoad(ProjectBase prj)
		{
		}
	}
}
