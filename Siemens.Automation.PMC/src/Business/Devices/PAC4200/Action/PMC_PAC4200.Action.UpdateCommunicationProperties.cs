/*
 * Refreshes the device's communication data: the module types in slots 1 and 2 and, on devices
 * with a PROFINET interface, each listed communication parameter read from the device. Afterwards
 * the interface setting becomes 2 when the device MAC address equals the PROFINET MAC of either
 * slot.
 */
using System;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Business.Devices.PAC4200.Action
{

    public class UpdateCommunicationProperties : PAC4200DeviceAction
    {

        /// <summary>
        /// Parameter names read one after another in Execute; each successful read replaces the
        /// property's transport value.
        /// </summary>
        string[] mCommParameters = {
            "IPAddress",
            "SubnetMask",
            "Gateway",
            "Protocol",
            "MACAddress",
            "Slot1_ProfinetData1",
            "Slot1_ProfinetData2",
            "Slot2_ProfinetData1",
            "Slot2_ProfinetData2"
            
        };

        public UpdateCommunicationProperties(Device device, string actionText)
            : base(device, actionText)
        {
        }
        
        public override void Execute()
        {

            IProperty slot1 = Device.ParameterSetProperties.Get<IProperty>("Slot1_PluggedModule");
            IProperty slot2 = Device.ParameterSetProperties.Get<IProperty>("Slot2_PluggedModule");

            // The returned occupancy is indexed by slot number, so entries 1 and 2 are used.
            var occupiedSlots = GetSlotOccupancy();
            SetModuleProperty(occupiedSlots[1], slot1);
            SetModuleProperty(occupiedSlots[2], slot2);

            if (Device.HasPROFINETInterface())
            {
                // Captured before the loop below refreshes MACAddress, so the comparison further
                // down uses the earlier value.
                String currentMAC = Device.ParameterSetProperties.Get<IProperty>("MACAddress").Value.ToString();

                foreach (String s in mCommParameters)
                {
                    IDeviceProperty property = Device.ParameterSetProperties.Get<IDeviceProperty>(s);
                    if (ReceiveFromDevice(property, out ushort[] receiveFromAddr))
                    {
                        property.TransportValue = receiveFromAddr;
                    }
                    else
                    {
                        // A failed read skips only that parameter, but a broken network ends the
                        // loop and leaves the later parameters unread.
                        if (Status.Error.Is<NetworkBrokenError>())
                        {
                            break;
                        }
                    }
                }

                var slot1PnMac = Device.ParameterSetProperties.Get<IProperty>("Slot1_PROFINET_MACAddress");
                var slot2PnMac = Device.ParameterSetProperties.Get<IProperty>("Slot2_PROFINET_MACAddress");
                if (currentMAC == slot1PnMac.Value.ToString() || currentMAC == slot2PnMac.Value.ToString())
                {
                    Device.ParameterSetProperties.Get<IProperty>("DeviceInterface").SetValueRaw(2);
                }
            }
        }
    }
}
