/*
 * Internal outcome of a waiting dialog: Running (0), Finished or Failed.
 */
namespace Siemens.Automation.PMC.Controls
{
    internal enum WaitingDialogResult
    {
        Running = 0,
        Finished,
        Failed
    }
}
