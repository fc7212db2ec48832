/*
 * Origin of measure history data; Undefined is the default value.
 */
namespace Siemens.Automation.PMC.Business.MeasureHistory
{
    public enum SourceType
    {
        Undefined,

        Device,

        File,
    }
}
