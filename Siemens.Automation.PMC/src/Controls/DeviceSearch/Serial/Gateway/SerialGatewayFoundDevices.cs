/*
 * Records gateway name and Modbus address pairs so that a device reached through a gateway can be
 * recognised once it has been seen. Each pair is wrapped in a FoundDeviceEntry whose value
 * equality lets the HashSet ignore repeats and lets Contains match a freshly built entry.
 */
using System.Collections.Generic;

namespace Siemens.Automation.PMC.Controls.DeviceSearch.Serial.Gateway
{
    internal class SerialGatewayFoundDevices
    {
        internal class FoundDeviceEntry
        {
            internal string DeviceName { get; private set; }
            internal int ModbusAddress { get; private set; }

            public FoundDeviceEntry(string deviceName, int modbusAddress)
            {
                DeviceName = deviceName;
                ModbusAddress = modbusAddress;
            }

            protected bool Equals(FoundDeviceEntry other)
            {
                // Names are compared ordinally, and two null names count as equal.
                return string.Equals(DeviceName, other.DeviceName) && ModbusAddress == other.ModbusAddress;
            }

            public override int GetHashCode()
            {
                unchecked
                {
                    // Combines the name hash times 397 with the address; unchecked lets the
                    // product wrap instead of throwing, and a null name counts as 0.
                    return ((DeviceName != null ? DeviceName.GetHashCode() : 0) * 397) ^ ModbusAddress;
                }
            }

            public override bool Equals(object obj)
            {
                if (ReferenceEquals(null, obj)) return false;
                if (ReferenceEquals(this, obj)) return true;
                // Requires an exact type match, so an entry of a derived type never equals a base
                // entry.
                if (obj.GetType() != GetType()) return false;
                return Equals((FoundDeviceEntry) obj);
            }
        }

        private readonly HashSet<FoundDeviceEntry> m_FoundDevices = new HashSet<FoundDeviceEntry>();

        internal void AddDevice(string gatewayDeviceName, int modbusAddress)
        {
            // Adding a pair that is already present leaves the set unchanged.
            m_FoundDevices.Add(new FoundDeviceEntry(gatewayDeviceName, modbusAddress));
        }

        internal bool Contains(string gatewayDeviceName, int modbusAddress)
        {
            return m_FoundDevices.Contains(new FoundDeviceEntry(gatewayDeviceName, modbusAddress));
        }

    }

}
