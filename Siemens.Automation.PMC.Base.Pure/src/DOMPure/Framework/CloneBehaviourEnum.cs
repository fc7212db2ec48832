/*
 * Names three ways of cloning: none, deep or shallow.
 */
namespace Siemens.Automation.PMC.Base.DOMPure.Framework
{
    public enum CloneBehaviourEnum
    {
        None,
        Deep,
        Shallow
    }
}
