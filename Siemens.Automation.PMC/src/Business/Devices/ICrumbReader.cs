/*
 * Reads crumb elements as text or as a ushort, after bootloader or normal mode is set.
 */
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Business.Devices
{
    public interface ICrumbReader
    {
        void SetBootloaderMode(bool isBootloaderMode);
        string GetCrumbAsText(ICompoundElement crumb);
        ushort GetCrumbAsUshort(ICompoundElement crumb);
    }
}
