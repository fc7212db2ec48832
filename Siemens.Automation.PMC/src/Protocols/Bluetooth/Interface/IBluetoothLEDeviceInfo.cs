/*
 * Holds a device id together with the GATT service and characteristic GUIDs needed to reach a
 * Bluetooth LE device.
 */
using System;

namespace Siemens.Automation.PMC.Protocols.Bluetooth.Interface
{
    public interface IBluetoothLEDeviceInfo
    {
        string DeviceId { get; set; }

        Guid ServiceId { get; }
        Guid[] CommunicationCharacteristicIds { get; }
        Guid NotificationCharacteristicId { get; }
    }
}
