/*
 * Signature for a check that takes any entity and returns a bool.
 */
namespace Siemens.Automation.PMC.Base.DOMPure.Framework
{
    public delegate bool DelegateValidate(object entity);
}
