/*
 * Abstract base for devices that can carry a Profinet module. Its TCP protocol list depends on the
 * current interface: with direct Ethernet it offers the normal list, and with any other interface
 * it offers only the Profinet entry from the module list.
 */
using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Controls.Cockpits.Communication
{
    public abstract class ProfinetModuleCapableDeviceInterfaceSettings : DeviceInterfaceSettings
    {
        internal ProfinetModuleCapableDeviceInterfaceSettings(IProjectItemHandle handle)
            : base(handle)
        {
        }

        internal override IEnumerable<Tuple<string, EthernetProtocol>> GetAvailableTcpProtocols(bool forParameterSection = true)
        {
            // forParameterSection only affects the direct Ethernet branch.
            return Handle.Communication.DeviceInterface == DeviceInterfaceProtocol.Ethernet ? GetTcpProtocols(forParameterSection) : GetModuleTcpProtocols();
        }

        internal IEnumerable<Tuple<string, EthernetProtocol>> GetModuleTcpProtocols()
        {
            return GetDropDownEntries<EthernetProtocol>("TcpProtocol", EthernetProtocol.Profinet);
        }
    }
}
