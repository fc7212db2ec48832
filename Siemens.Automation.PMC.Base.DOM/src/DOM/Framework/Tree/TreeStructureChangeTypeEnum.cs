/*
 * Kinds of tree structure change; Add, value 0, is the default.
 */
namespace Siemens.Automation.PMC.Base.DOM.Framework.Tree
{
	public enum  TreeStructureChangeTypeEnum
	{
		Add = 0,
		Remove = 1,
		Move = 2,
		Structure = 3
	}
}
