/*
 * Report page info layouts with explicit values 0 and 1.
 */
namespace Siemens.Automation.PMC.Business.Conversion.ToV30
{
    public enum ReportPageInfoFormat
    {
        Default = 0,
        Page = 1,
    }
}
