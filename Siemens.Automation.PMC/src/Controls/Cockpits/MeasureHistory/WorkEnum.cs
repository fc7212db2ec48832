/*
 * Work kinds DoRemove, DoAdd and DoJoin, numbered 0 to 2 in this namespace.
 */
namespace Siemens.Automation.PMC.Controls.Cockpits.MeasureHistory
{
    internal enum WorkEnum
    {
        DoRemove = 0,
        DoAdd,
        DoJoin
    }
}
