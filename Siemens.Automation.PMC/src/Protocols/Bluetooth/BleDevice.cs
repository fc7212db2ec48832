/*
 * Holds one row of Bluetooth LE scan results as plain strings filled in by
 * BluetoothLeDevicesFounder. The status fields carry text such as "True", "False" or "N/A" rather
 * than bools, and a "---" row with empty fields opens the list.
 */
namespace Siemens.Automation.PMC.Protocols.Bluetooth
{
    public class BleDevice
    {
        internal string DeviceName { get; set; }
        internal string DeviceID { get; set; }
        internal string IsConnectable { get; set; }
        internal string IsConnected { get; set; }
        internal string IsPresent { get; set; }
        internal string IsPaired { get; set; }
        public BleDevice(string devicename, string deviceId, string isConnectable, string isConnected, string isPresent, string isPaired)
        {
            DeviceName = devicename;
            DeviceID = deviceId;
            IsConnectable = isConnectable;
            IsConnected = isConnected;
            IsPresent = isPresent;
            IsPaired = isPaired;
        }
    }
}
