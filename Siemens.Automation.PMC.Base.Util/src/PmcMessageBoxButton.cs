/*
 * Defines message box buttons as single-bit flags, so several buttons combine into one value with
 * bitwise OR.
 */
namespace Siemens.Automation.PMC.Base.Util
{
    using System;
    using System.Windows.Forms;

    [Flags]
    public enum PmcMessageBoxButton
    {
        OK                      = 1,
        Cancel                  = 2,
        Yes                     = 4,
        No                      = 8,
        Detail                  = 16
    }
}
