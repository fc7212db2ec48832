/*
 * Internal list of communication module kinds, numbered from 0 in declaration order.
 */
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Runtime;
using Siemens.Automation.PMC.Utils;


namespace Siemens.Automation.PMC.Controls.Cockpits.Communication
{
    internal enum ComModule
    {
        Com15 = 0,
        Com16,
        Td400,
        Com35
    }
}
