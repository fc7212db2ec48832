// Stands in for Windows.Devices.Bluetooth and Windows.Devices.Bluetooth.GenericAttributeProfile (WinRT): with no radio
// present no device is reached, so FromIdAsync gives null.
using System;
using System.Collections.Generic;
using Windows.Devices.Bluetooth.GenericAttributeProfile;
using Windows.Devices.Enumeration;
using Windows.Foundation;
using Windows.Storage.Streams;

namespace Windows.Devices.Bluetooth
{
    public enum BluetoothCacheMode
    {
        Cached,
        Uncached
    }

    public class BluetoothLEDevice : IDisposable
    {
        public DeviceInformation DeviceInformation { get; } = new DeviceInformation();

        public static IAsyncOperation<BluetoothLEDevice> FromIdAsync(string deviceId)
        {
            return new CompletedAsyncOperation<BluetoothLEDevice>(null);
        }

        public IAsyncOperation<GattDeviceServicesResult> GetGattServicesForUuidAsync(Guid serviceUuid, BluetoothCacheMode cacheMode)
        {
            return new CompletedAsyncOperation<GattDeviceServicesResult>(new GattDeviceServicesResult());
        }

        public void Dispose()
        {
        }
    }
}

namespace Windows.Devices.Bluetooth.GenericAttributeProfile
{
    public enum GattCommunicationStatus
    {
        Success,
        Unreachable,
        ProtocolError,
        AccessDenied
    }

    [Flags]
    public enum GattCharacteristicProperties : uint
    {
        None = 0,
        Write = 8,
        Notify = 16,
        Indicate = 32
    }

    public enum GattClientCharacteristicConfigurationDescriptorValue
    {
        None,
        Notify,
        Indicate
    }

    public class GattDeviceServicesResult
    {
        public GattCommunicationStatus Status { get; internal set; } = GattCommunicationStatus.Unreachable;

        public IReadOnlyList<GattDeviceService> Services { get; internal set; } = new GattDeviceService[0];
    }

    public class GattCharacteristicsResult
    {
        public GattCommunicationStatus Status { get; internal set; } = GattCommunicationStatus.Unreachable;

        public IReadOnlyList<GattCharacteristic> Characteristics { get; internal set; } = new GattCharacteristic[0];
    }

    public class GattWriteResult
    {
        public GattCommunicationStatus Status { get; internal set; } = GattCommunicationStatus.Unreachable;
    }

    public class GattReadResult
    {
        public GattCommunicationStatus Status { get; internal set; } = GattCommunicationStatus.Unreachable;

        public byte? ProtocolError { get; internal set; }

        public IBuffer Value { get; internal set; }
    }

    public class GattValueChangedEventArgs
    {
        public IBuffer CharacteristicValue { get; internal set; }
    }

    public class GattDeviceService : IDisposable
    {
        public IAsyncOperation<GattCharacteristicsResult> GetCharacteristicsAsync(BluetoothCacheMode cacheMode)
        {
            return new CompletedAsyncOperation<GattCharacteristicsResult>(new GattCharacteristicsResult());
        }

        public void Dispose()
        {
        }
    }

    public class GattCharacteristic
    {
        public event TypedEventHandler<GattCharacteristic, GattValueChangedEventArgs> ValueChanged;

        public Guid Uuid { get; internal set; }

        public GattCharacteristicProperties CharacteristicProperties { get; internal set; }

        public IAsyncOperation<GattWriteResult> WriteClientCharacteristicConfigurationDescriptorWithResultAsync(GattClientCharacteristicConfigurationDescriptorValue clientCharacteristicConfigurationDescriptorValue)
        {
            return new CompletedAsyncOperation<GattWriteResult>(new GattWriteResult());
        }

        public IAsyncOperation<GattReadResult> ReadValueAsync(BluetoothCacheMode cacheMode)
        {
            return new CompletedAsyncOperation<GattReadResult>(new GattReadResult());
        }

        public IAsyncOperation<GattWriteResult> WriteValueWithResultAsync(IBuffer value)
        {
            return new CompletedAsyncOperation<GattWriteResult>(new GattWriteResult());
        }
    }
}
