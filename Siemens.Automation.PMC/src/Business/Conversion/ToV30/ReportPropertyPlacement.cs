/*
 * Six placements for report properties, the top row first and then the bottom row.
 */
namespace Siemens.Automation.PMC.Business.Conversion.ToV30
{
    public enum ReportPropertyPlacement
    {
        TopLeft,
        TopMiddle,
        TopRight,
        BottomLeft,
        BottomMiddle,
        BottomRight
    }
}
