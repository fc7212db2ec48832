/*
 * Refreshes what the device reports about its slot 1 module and its communication setup. It first
 * records the module plugged in slot 1. If the device has a PROFINET interface, it reads each name
 * in mCommParameters from the device into its property. A failed read skips that parameter, and a
 * broken network stops the loop. Finally, if the device MAC matches the slot 1 PROFINET MAC, it
 * sets DeviceInterface to 2, the value that UpdateModulePACProfinetFirmware requires.
 */
using System;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using NodaTime;
using System.Net;

namespace Siemens.Automation.PMC.Business.Devices.PAC3200.Action
{
    public class UpdateCommunicationProperties : PAC3200DeviceAction
    {
        /// <summary>
        /// Read in this order; each entry is a property name in the device's parameter set.
        /// </summary>
        private readonly string[] mCommParameters =
        {
            "IPAddress",
            "SubnetMask",
            "Gateway",
            "Protocol",
            "MACAddress",
            "Slot1_ProfinetData1",
            "Slot1_ProfinetData2",
        };

        public UpdateCommunicationProperties(Device device, string actionText) : base(device, actionText) { }

        public override void Execute()
        {
            var pluggedModule = Device.ParameterSetProperties.Get<IProperty>("Slot1_PluggedModule");
            SetModuleProperty(GetSlotOccupancy()[1], pluggedModule);
            
            if (Device.HasPROFINETInterface())
            {
                // The MAC is taken before the loop reads MACAddress again, so the comparison below
                // uses the value held before this refresh.
                var devMacAddress = Device.ParameterSetProperties.Get<IProperty>("MACAddress").Value.ToString();
                foreach (var commParameter in mCommParameters)
                {
                    var property = Device.ParameterSetProperties.Get<IDeviceProperty>(commParameter);
                    ushort[] uValue;
                    if (!ReceiveFromDevice(property, out uValue))
                    {
                        // Once the network is broken, further reads would fail too, so the loop
                        // stops; other errors only skip that parameter.
                        if (Status.Error.Is<DeviceActionError.NetworkBrokenError>()) break;
                        continue;
                    }
                    property.TransportValue = uValue;
                }
                var modProfiMac = Device.ParameterSetProperties.Get<IProperty>("Slot1_PROFINET_MACAddress");
                if (devMacAddress == modProfiMac.Value.ToString())
                {
                    // Written raw, so 2 marks that communication runs through the PROFINET
                    // module's Ethernet interface.
                    Device.ParameterSetProperties.Get<IProperty>("DeviceInterface").SetValueRaw(2);
                }
            }       
        }
    }
}
