/*
 * Message severity for updates; Result is the default value.
 */
namespace Siemens.Automation.PMC.Business.Update
{
    public enum Severity
    {
        Result,

        Info,

        Errors,
    }
}
