/*
 * Declares the contract for items that carry their own time limit in milliseconds.
 */
namespace Siemens.Automation.PMC.Base.Util.Collections
{
    public interface IItemWithTimeLimit
    {
        int TimeLimitInMS { get; }
    }
}
