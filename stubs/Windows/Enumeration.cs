// Stands in for Windows.Devices.Enumeration (WinRT): device information, pairing and the device watcher. No radio is
// present, so a watcher completes its enumeration without finding a device.
using System;
using System.Collections.Generic;
using Windows.Foundation;

namespace Windows.Devices.Enumeration
{
    public enum DeviceInformationKind
    {
        AssociationEndpoint = 5
    }

    public enum DeviceWatcherStatus
    {
        Created,
        Started,
        EnumerationCompleted,
        Stopping,
        Stopped,
        Aborted
    }

    [Flags]
    public enum DevicePairingKinds : uint
    {
        None = 0,
        ConfirmOnly = 1,
        ProvidePin = 4
    }

    public enum DevicePairingResultStatus
    {
        Paired = 0,
        NotReadyToPair = 1,
        AlreadyPaired = 3
    }

    public class DeviceInformationUpdate
    {
        public string Id { get; internal set; }

        public IReadOnlyDictionary<string, object> Properties { get; internal set; } = new Dictionary<string, object>();
    }

    public class DevicePairingResult
    {
        public DevicePairingResultStatus Status { get; internal set; }
    }

    public class DevicePairingRequestedEventArgs
    {
        public DevicePairingKinds PairingKind { get; internal set; }

        public void Accept()
        {
        }

        public void Accept(string pin)
        {
        }
    }

    public class DeviceInformationCustomPairing
    {
        public event TypedEventHandler<DeviceInformationCustomPairing, DevicePairingRequestedEventArgs> PairingRequested;

        /// <summary>No device answers, so pairing never gets as far as asking for a confirmation or PIN.</summary>
        public IAsyncOperation<DevicePairingResult> PairAsync(DevicePairingKinds pairingKindsSupported)
        {
            return new CompletedAsyncOperation<DevicePairingResult>(new DevicePairingResult { Status = DevicePairingResultStatus.NotReadyToPair });
        }
    }

    public class DeviceInformationPairing
    {
        public bool IsPaired { get; internal set; }

        public DeviceInformationCustomPairing Custom { get; } = new DeviceInformationCustomPairing();
    }

    public class DeviceInformation
    {
        private readonly Dictionary<string, object> m_Properties = new Dictionary<string, object>();

        public string Id { get; internal set; }

        public string Name { get; internal set; }

        public IReadOnlyDictionary<string, object> Properties => m_Properties;

        public DeviceInformationPairing Pairing { get; } = new DeviceInformationPairing();

        public void Update(DeviceInformationUpdate updateInfo)
        {
            foreach (var property in updateInfo.Properties)
            {
                m_Properties[property.Key] = property.Value;
            }
        }

        public static DeviceWatcher CreateWatcher(string aqsFilter, IEnumerable<string> additionalProperties, DeviceInformationKind kind)
        {
            return new DeviceWatcher();
        }
    }

    public class DeviceWatcher
    {
        public event TypedEventHandler<DeviceWatcher, DeviceInformation> Added;

        public event TypedEventHandler<DeviceWatcher, DeviceInformationUpdate> Updated;

        public event TypedEventHandler<DeviceWatcher, DeviceInformationUpdate> Removed;

        public event TypedEventHandler<DeviceWatcher, object> Stopped;

        public DeviceWatcherStatus Status { get; private set; } = DeviceWatcherStatus.Created;

        /// <summary>The enumeration ends at once: there is no radio to find a device with.</summary>
        public void Start()
        {
            Status = DeviceWatcherStatus.EnumerationCompleted;
        }

        public void Stop()
        {
            Status = DeviceWatcherStatus.Stopped;
            Stopped?.Invoke(this, null);
        }
    }
}
