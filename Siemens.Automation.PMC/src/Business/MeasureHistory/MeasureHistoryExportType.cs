/*
 * Export mode for measure history; Append is first, so it is the default value, not None.
 */
namespace Siemens.Automation.PMC.Business.MeasureHistory
{
    public enum MeasureHistoryExportType
    {
        Append,

        Overwrite,

        None
    }
}
