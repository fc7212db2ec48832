/*
 * A serial discovery bound to one PC interface port. It is disposable and has a settable quick
 * search flag.
 */
using System;
using System.Net.NetworkInformation;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;

namespace Siemens.Automation.PMC.Controls.DeviceSearch.Serial
{
    public interface ISerialOverComDiscover : ISerialDiscover, IDisposable
    {
        PCInterfacePortData PcInterfacePortData { get; }
        bool IsQuickSearch { get; set; }
    }
}
