/*
 * Request lifecycle states: Init (0), Sent, Success and Failed.
 */
namespace Siemens.Automation.PMC.Controls.Cockpits.Security
{
    internal enum RequestState
    {
        Init = 0,
        Sent,
        Success,
        Failed
    }
}
