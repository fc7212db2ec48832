/*
 * Exposes one read-only MLFB string.
 */
namespace Siemens.Automation.PMC.Business.Devices
{
    public interface IMLFB
    {
        string MLFB { get; }
    }
}
