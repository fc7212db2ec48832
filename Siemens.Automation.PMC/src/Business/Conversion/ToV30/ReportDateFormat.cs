/*
 * Report date layouts, each pinned to an explicit value from 0 to 4.
 */
namespace Siemens.Automation.PMC.Business.Conversion.ToV30
{
    public enum ReportDateFormat
    {
        TT_MM_JJ = 0,
        TT_MM_JJJJ = 1,
        TT_MMM_JJJJ = 2,
        JJJJ_MM_TT = 3,
        TTTT__T_MMMM_JJJJ = 4
    }
}
