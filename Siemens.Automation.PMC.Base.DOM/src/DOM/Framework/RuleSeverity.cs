/*
 * Severity levels for rules; Enforce, value 0, is the default.
 */
namespace Siemens.Automation.PMC.Base.DOM.Framework
{
    public enum RuleSeverity
    {
        Enforce = 0,
        Error = 1,
        Ignore = 2,
        Warn = 3
    }
}
