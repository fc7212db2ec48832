/*
 * Alignment values start at 1, so 0 is not a named value.
 */
namespace Siemens.Automation.PMC.Controls
{
    public enum AlignmentEnum 
    {
        Left = 1,

        Center = 2,

        Right = 3
    }
}
