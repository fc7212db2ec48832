/*
 * Load option kinds; None and NotSet are separate values, not aliases.
 */
namespace Siemens.Automation.PMC.Business
{
    public enum LoadOptionsType
    {
        Internal,
        Copy,
        Import,
        None,
        NotSet
    }
}
