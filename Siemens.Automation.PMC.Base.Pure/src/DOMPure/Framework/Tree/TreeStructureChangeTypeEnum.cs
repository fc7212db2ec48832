/*
 * Kinds of tree structure change: add, remove, move, or a general structure change.
 */
namespace Siemens.Automation.PMC.Base.DOMPure.Framework.Tree
{
    public enum TreeStructureChangeTypeEnum
    {
        Add, 
        Remove, 
        Move, 
        Structure
    }
}
