/*
 * Carries a new password as a settable string.
 */
namespace Siemens.Automation.PMC.Base.InterfacesPure
{
    public interface IPassword
    {
        string NewPassword { get; set; }

    }
}
