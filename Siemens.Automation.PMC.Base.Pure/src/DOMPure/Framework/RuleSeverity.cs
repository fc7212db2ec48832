/*
 * Lists four severity levels a rule can carry: enforce, error, ignore and warn.
 */
namespace Siemens.Automation.PMC.Base.DOMPure.Framework
{
    public enum RuleSeverity
    {
        Enforce,
        Error,
        Ignore,
        Warn
    }
}
