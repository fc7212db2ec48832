/*
 * Option enums for reports: six property placements, three protection modes, date formats and page
 * info formats. Most members carry a LocalizedName attribute.
 */
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraVerticalGrid.Rows;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Controls.Reports
{
    public enum ReportPropertyPlacement
    {
        [LocalizedName("TopLeft")]
        TopLeft,
        [LocalizedName("TopMiddle")]
        TopMiddle,
        [LocalizedName("TopRight")]
        TopRight,
        [LocalizedName("BottomLeft")]
        BottomLeft,
        [LocalizedName("BottomMiddle")]
        BottomMiddle,
        [LocalizedName("BottomRight")]
        BottomRight
    }

    public enum ProtectionModeEnum
    {
        LineProtection,
        MotorTpProtection,
        MotorTcProtection
    }

    /// <summary>
    /// Each Description holds a composite format string with one placeholder. For example,
    /// "{0:dd.MM.yy}" renders day, month and two-digit year separated by dots.
    /// </summary>
    public enum ReportDateFormat
    {
        [Description("{0:dd.MM.yy}"), LocalizedName("TT_MM_JJ")]
        TT_MM_JJ,
        [Description("{0:dd.MM.yyyy}"), LocalizedName("TT_MM_JJJJ")]
        TT_MM_JJJJ,
        [Description("{0:dd.MMM.yyyy}"), LocalizedName("TT_MMM_JJJJ")]
        TT_MMM_JJJJ,
        [Description("{0:yyyy-MM-dd}"), LocalizedName("JJJJ_MM_TT")]
        JJJJ_MM_TT,
        /// <summary>
        /// dddd gives the full weekday name and MMMM the full month name, both following the
        /// formatting culture.
        /// </summary>
        [Description("{0:dddd, d.MMMM yyyy}"), LocalizedName("TTTT__T_MMMM_JJJJ")]
        TTTT__T_MMMM_JJJJ
    }

    public enum ReportPageInfoFormat
    {
        /// <summary>
        /// Default has an empty Description, while Page carries a LocalizedDescription instead.
        /// </summary>
        [Description(""), LocalizedName("ReportPageInfoFormat_Default")]
        Default,
        [LocalizedDescription("ReportPageInfoFormat_PageFormat"), LocalizedName("ReportPageInfoFormat_Page")]
        Page
    }
}
