/*
 * Date format choices start at 1, so 0 has no name.
 */
namespace Siemens.Automation.PMC.Controls
{
    public enum DateFormat
    {
        Long = 1,
        Short = 2,
        Custom = 3
    }
}
