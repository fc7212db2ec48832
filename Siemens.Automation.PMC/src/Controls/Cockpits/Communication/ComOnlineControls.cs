/*
 * Declares the kinds of device interface a connection can use and the states a ping result can
 * take.
 */
using System.Runtime.Remoting.Services;
using System.Windows.Forms;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Controls.Cockpits.BreakerStatus;
using Siemens.Automation.PMC.Controls.Utils;
using Siemens.Automation.PMC.Runtime;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Controls.Cockpits.Communication
{
    /// <summary>
    /// Undefined is 0, so a default InterfaceKind field reads as Undefined until it is set.
    /// </summary>
    public enum InterfaceKind
    {
        Undefined = 0,           
        SerialUndefined,
        Ethernet,
        Profibus,
        Step7,
        Serial,
        SerialTD500,
        IrUsbCx01,
        SerialTD400,
        Bluetooth,
        Profinet,
        Fsb,
        Com060
    }

    /// <summary>
    /// Visible only inside this assembly; Hide is 0, so a default-initialised PingResult is the
    /// hidden case.
    /// </summary>
    internal enum PingResult
    {
        Hide=0,         // do not show ping result (always success)
        Success,        // pinging successful
        Failed          // pinging not successful

    }
}
