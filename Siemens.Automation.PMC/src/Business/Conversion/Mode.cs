/*
 * Read or write direction; the enum has no access modifier, so it is internal.
 */
namespace Siemens.Automation.PMC.Business.Conversion
{
    enum Mode
    {
        Read,
        Write
    }
}
