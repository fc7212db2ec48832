/*
 * Keeps one shared registry of Bluetooth LE GATT streams keyed by device id, and implements each
 * stream as a request/response channel over two GATT characteristics. Callers get or create a
 * stream through the static methods, then call Open, which connects, optionally pairs, locates the
 * service and its write and notify characteristics, and subscribes to notifications. Write sends
 * bytes to the write characteristic. ReadAvailable blocks until a notification reports the ready
 * state, then reads the same characteristic back. Every WinRT async call is waited on
 * synchronously, so these methods block the calling thread.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Text;
using System.Threading;
using Windows.Devices.Bluetooth;
using Windows.Devices.Bluetooth.GenericAttributeProfile;
using Windows.Devices.Enumeration;
using Windows.Foundation;
using Windows.Storage.Streams;

using Siemens.Automation.PMC.Protocols.Bluetooth.CommunicationStream;
using Siemens.Automation.PMC.Protocols.Bluetooth.Interface;

namespace Siemens.Automation.PMC.Protocols.Bluetooth
{
    public static partial class BluetoothLEStreamManager
    {
        /// <summary>
        /// Static, so one registry is shared by every caller in the process; a device id maps to at
        /// most one stream.
        /// </summary>
        private static readonly BluetoothLEConnectionRegistry s_BluetoothLEConnections = new BluetoothLEConnectionRegistry();

        /// <summary>
        /// A plain wrapper over a Dictionary with no locking of its own.
        /// </summary>
        private class BluetoothLEConnectionRegistry
        {
            /// <summary>
            /// Keyed by the device id, which is the same value the stream exposes as its Id.
            /// </summary>
            private Dictionary<string, BluetoothLEStreamManager.BluetoothLEStream> m_BluetoothLEConnections = new Dictionary<string, BluetoothLEStream>();
            /// <summary>
            /// Dictionary.Add throws ArgumentException for a device id that is already registered,
            /// so callers check FindConnection first, as GetBluetoothLEStreamAssured does.
            /// </summary>
            public void RegisterConnection(string deviceId, BluetoothLEStreamManager.BluetoothLEStream bleConnection)
            {
                m_BluetoothLEConnections.Add(deviceId, bleConnection);
            }

            public void UnregisterConnection(string deviceId)
            {
                m_BluetoothLEConnections.Remove(deviceId);
            }

            /// <summary>
            /// On a miss, TryGetValue sets connectionStream to null and the method returns false.
            /// </summary>
            public bool FindConnection(string deviceId, out BluetoothLEStreamManager.BluetoothLEStream connectionStream)
            {
                return m_BluetoothLEConnections.TryGetValue(deviceId, out connectionStream);
            }

            public void UnregisterAllConnections()
            {
                m_BluetoothLEConnections.Clear();
            }
        }

        /// <summary>
        /// Returns null when no stream is registered for the id. The lookup's bool result is
        /// ignored because the out value is already null on a miss.
        /// </summary>
        public static ICommunicationStream GetBluetoothLEStream(string deviceId)
        {
            s_BluetoothLEConnections.FindConnection(deviceId, out var stream);
            return stream;
        }

        /// <summary>
        /// Returns the registered stream for the device, or creates and registers a new one. The
        /// stream is not opened here, so the caller must still call Open.
        /// </summary>
        public static ICommunicationStream GetBluetoothLEStreamAssured(IBluetoothLEDeviceInfo bleDeviceInfo, int timeOut, Func<string> promptUserForPin)
        {
            // An id rejected by IsNotValid yields null and registers nothing.
            if (bleDeviceInfo.DeviceId.IsNotValid())
            {
                return null;
            }
            // An existing stream is returned as is; the timeOut and promptUserForPin passed on
            // this call are not applied to it.
            if (s_BluetoothLEConnections.FindConnection(bleDeviceInfo.DeviceId, out var stream))
            {
                return stream;
            }
            // The same timeOut value becomes both the read and the write timeout.
            stream = new BluetoothLEStream(bleDeviceInfo, timeOut, promptUserForPin);
            s_BluetoothLEConnections.RegisterConnection(bleDeviceInfo.DeviceId, stream);
            return stream;
        }

        /// <summary>
        /// Only removes the registry entry. The stream is not disposed here, so any open connection
        /// stays with whoever holds the reference.
        /// </summary>
        public static void RemoveBluetoothLEStream(ICommunicationStream bluetoothLEStream)
        {
            if (bluetoothLEStream?.Id.IsValid() == true)
            {
                // Removes by the stream's Id, which is the same device id it was registered under.
                s_BluetoothLEConnections.UnregisterConnection(bluetoothLEStream?.Id);
            }
        }

        /// <summary>
        /// Clears every entry without disposing the streams.
        /// </summary>
        public static void RemoveAllBluetoothLEStreams()
        {
            s_BluetoothLEConnections.UnregisterAllConnections();
        }

        private partial class BluetoothLEStream : ICommunicationStream
        {
            /// <summary>
            /// The GATT service found by FindService. FindCharacteristics requires it.
            /// </summary>
            private GattDeviceService streamService;
            /// <summary>
            /// The characteristic that Write sends to and ReadAvailable reads from.
            /// LookupAndSetCharacteristics accepts it only if it supports Write.
            /// </summary>
            private GattCharacteristic modbusCharacteristic;
            /// <summary>
            /// The characteristic whose value changes signal a response state. It must support
            /// Notify or Indicate.
            /// </summary>
            private GattCharacteristic notifyCharacteristic;
            private BluetoothLEDevice bluetoothLeDevice;

            public string Id { get; private set; }
            public bool IsOpen { get; private set; }
            public int ReadTimeout { get; private set; }
            public int WriteTimeout { get; private set; }

            private string deviceName = string.Empty;
            private Guid streamServiceUuid = Guid.Empty;
            private Guid modbusCharacteristicUuid = Guid.Empty;
            private Guid notifyCharacteristicUuid = Guid.Empty;
            /// <summary>
            /// Called from PairingRequestedHandler when the device asks for a PIN.
            /// </summary>
            private Func<string> requestPinForPairingCallback;

            /// <summary>
            /// Starts unsignalled. NotifyCharacteristicValueChanged sets it on a ready state, and
            /// WaitForData resets it after each successful wait.
            /// </summary>
            private readonly ManualResetEvent notificationEventToken = new ManualResetEvent(false);
            /// <summary>
            /// One logger per stream type. Inside this static initializer the current method
            /// belongs to BluetoothLEStream, so that type names the logger.
            /// </summary>
            protected static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

            /// <summary>
            /// Only stores its arguments. No Bluetooth call happens until Open.
            /// </summary>
            private BluetoothLEStream(string bluetoothDeviceId, int writeTimeout, int readTimeout, Guid streamServiceUuid, Guid modbusCharacteristicId, Guid stateCharacteristicUuid, Func<string> requestPinForPairingCallback)
            {
                this.Id = bluetoothDeviceId;
                this.WriteTimeout = writeTimeout;
                this.ReadTimeout = readTimeout;
                this.streamServiceUuid = streamServiceUuid;
                this.modbusCharacteristicUuid = modbusCharacteristicId;
                this.notifyCharacteristicUuid = stateCharacteristicUuid;
                this.requestPinForPairingCallback = requestPinForPairingCallback;
            }

            /// <summary>
            /// Takes the first of CommunicationCharacteristicIds as the write/read characteristic.
            /// Enumerable.First throws if that collection is empty.
            /// </summary>
            public BluetoothLEStream(IBluetoothLEDeviceInfo bluetoothDeviceInfo, int timeOut, Func<string> promptUserForPin)
                : this(bluetoothDeviceInfo.DeviceId, timeOut, timeOut, bluetoothDeviceInfo.ServiceId, bluetoothDeviceInfo.CommunicationCharacteristicIds.First(), bluetoothDeviceInfo.NotificationCharacteristicId, promptUserForPin)
            { }

            /// <summary>
            /// The public entry point always pairs before the service lookup.
            /// </summary>
            public CommunicationError Open()
            {
                return this.Open(shouldPair: true);
            }

            /// <summary>
            /// Runs ConnectToDevice and then SetupStateNotification, and sets IsOpen only after
            /// both succeed. A stream already open still re-runs the notification setup.
            /// </summary>
            private CommunicationError Open(bool shouldPair)
            {
                var connectionError = this.ConnectToDevice(shouldPair);
                if (connectionError.HasOccured)
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append("Bluetooth connection failed at ConnectToDevice");
                    logger.Error(sb);
                    return connectionError;
                }

                connectionError = this.SetupStateNotification();
                if (connectionError.HasOccured)
                {
                    return connectionError;
                }
                this.IsOpen = true;
                return CommunicationError.NoError;
            }

            /// <summary>
            /// The steps run in a fixed order: resolve the device, pair if asked, find the service,
            /// then find the characteristics. Each step relies on the fields set by the one before,
            /// and the first failure is returned without going on.
            /// </summary>
            private CommunicationError ConnectToDevice(bool shouldPair)
            {
                if (this.IsOpen)
                {
                    // No need to continue, all resources are correctly initialized.
                    return CommunicationError.NoError;
                }
                // A null Id cannot be resolved to a device, so the method fails early.
                if (this.Id == null)
                {
                    return new CommunicationError($"Failed connecting to '{this.deviceName}' device", null);
                }
                // Drops any device object from an earlier attempt before fetching a fresh one, so
                // repeated calls do not keep old handles alive.
                this.bluetoothLeDevice?.Dispose();
                // FromIdAsync yields null when no device matches the id. That case is handled just
                // below as a connection failure.
                this.bluetoothLeDevice = BluetoothLEDevice.FromIdAsync(this.Id).AsTask().GetAwaiter().GetResult();
                if (this.bluetoothLeDevice == null)
                {
                    {
                        StringBuilder sb = new StringBuilder();
                        sb.Append("Bluetooth connection is failed at Initially only");
                        logger.Info(sb);
                        return new CommunicationError($"Failed connecting to '{this.deviceName}' device", null);
                    }

                }

                var error = CommunicationError.NoError;
                // When shouldPair is set, pairing must succeed before any GATT lookup is tried.
                if (shouldPair)
                {
                    error = this.PairWithDevice();
                    if (error.HasOccured)
                    {
                        StringBuilder sb = new StringBuilder();
                        sb.Append("Bluetooth connection failed at pairing");
                        logger.Info(sb);
                        return error;
                    }
                }

                // Must run before FindCharacteristics, which throws if streamService is still
                // null.
                error = this.FindService();
                if (error.HasOccured)
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append("Bluetooth connection failed at FindService");
                    logger.Info(sb);
                    return error;
                }

                // After this succeeds, both characteristic fields are non-null; the null check
                // inside FindCharacteristics makes sure of that.
                error = this.FindCharacteristics();
                if (error.HasOccured)
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append("Bluetooth connection failed at FindCharacteristics");
                    logger.Info(sb);
                    return error;
                }
                return CommunicationError.NoError;
            }

            /// <summary>
            /// Answers pairing prompts. ConfirmOnly is accepted at once. ProvidePin accepts
            /// whatever string the PIN callback returns. Any other pairing kind is left unanswered
            /// here.
            /// </summary>
            private void PairingRequestedHandler(DeviceInformationCustomPairing sender, DevicePairingRequestedEventArgs args)
            {
                switch (args.PairingKind)
                {
                    case DevicePairingKinds.ConfirmOnly:
                        args.Accept();
                        break;
                    // The callback is invoked on the event's thread, and its result is passed to
                    // Accept as given.
                    case DevicePairingKinds.ProvidePin:
                        var pin = this.requestPinForPairingCallback();
                        args.Accept(pin);
                        break;
                }
            }

            /// <summary>
            /// Asks the device for services matching streamServiceUuid. A failed status or an empty
            /// result both become a CommunicationError.
            /// </summary>
            private CommunicationError FindService()
            {
                // Uncached forces the query to the device rather than a stored copy.
                var servicesResult = this.bluetoothLeDevice.GetGattServicesForUuidAsync(this.streamServiceUuid, BluetoothCacheMode.Uncached).AsTask().GetAwaiter().GetResult();

                if (servicesResult.Status != GattCommunicationStatus.Success)
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append("Bluetooth connection failed at GetGattServicesAsync");
                    logger.Info(sb);
                    return new CommunicationError($"Could not list bluetooth device's services. Listing status: '{servicesResult.Status}'", null);
                }

                // If several services share the UUID, only the first is used.
                this.streamService = servicesResult.Services.Count > 0 ? servicesResult.Services.First() : null;

                if (this.streamService == null)
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append("The bluetooth device does not contain the specified stream service!");
                    logger.Info(sb);
                    return new CommunicationError("The bluetooth device does not contain the specified stream service!", null);
                }

                return CommunicationError.NoError;
            }

            /// <summary>
            /// Reads every characteristic of streamService and hands them to
            /// LookupAndSetCharacteristics, then checks that both required ones were found.
            /// </summary>
            private CommunicationError FindCharacteristics()
            {
                // This is a precondition and is reported by throwing rather than by returning an
                // error. FindService must have succeeded first.
                if (this.streamService == null)
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append("Bluetooth connection failed at FindCharacteristics is null");
                    logger.Info(sb);
                    throw new NullReferenceException("'streamService' is null! The service needs to be located first using the 'FindService' method");
                }

                var characteristicsResult = this.streamService.GetCharacteristicsAsync(BluetoothCacheMode.Uncached).AsTask().GetAwaiter().GetResult();

                if (characteristicsResult.Status != GattCommunicationStatus.Success)
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append("Bluetooth connection failed at FindCharacteristics is not sucess");
                    logger.Info(sb);
                    return new CommunicationError("Could not list the bluetooth device's characteristics. " +
                                          $"Listing status: {characteristicsResult.Status}",
                                          null);
                }


                // A characteristic that matches a UUID but lacks the needed property fails here,
                // before the null check below.
                var error = this.LookupAndSetCharacteristics(characteristicsResult.Characteristics);
                if (error.HasOccured)
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append("Bluetooth connection failed at LookupAndSetCharacteristics");
                    logger.Info(sb);
                    return error;
                }

                // This catches UUIDs that matched nothing in the list, since the lookup returns
                // NoError in that case.
                if (this.modbusCharacteristic == null || this.notifyCharacteristic == null)
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append("Bluetooth connection failed because writeCharacteristic or readCharacteristic or notifyCharacteristic NULL");
                    logger.Info(sb);
                    return new CommunicationError("Bluetooth device does not have the specified write, read and/or notify characteristic!", null);
                }
                return CommunicationError.NoError;
            }

            /// <summary>
            /// Scans the list once for both UUIDs. If both UUIDs are equal, one characteristic can
            /// fill both fields. The first match that lacks the required property ends the scan
            /// with an error.
            /// </summary>
            private CommunicationError LookupAndSetCharacteristics(IReadOnlyList<GattCharacteristic> characteristics)
            {
                foreach (var characteristic in characteristics)
                {
                    if (characteristic.Uuid == this.modbusCharacteristicUuid)
                    {
                        // Only the Write property is accepted. A characteristic offering just
                        // WriteWithoutResponse is rejected, which matches Write's use of
                        // WriteValueWithResultAsync.
                        if (!characteristic.CharacteristicProperties.HasFlag(GattCharacteristicProperties.Write))
                        {
                            StringBuilder sb = new StringBuilder();
                            sb.Append("Bluetooth connection failed at writeCharacteristicUuid");
                            logger.Info(sb);
                            return new CommunicationError($"The write characteristic of the connected '{this.deviceName}' device does not support writing!", null);
                        }
                        this.modbusCharacteristic = characteristic;
                    }

                    // This is a separate if rather than else-if, so the same characteristic is
                    // also checked against the notify UUID.
                    if (characteristic.Uuid == this.notifyCharacteristicUuid)
                    {
                        // Either Indicate or Notify is enough; only a characteristic with neither
                        // is rejected.
                        if (!characteristic.CharacteristicProperties.HasFlag(GattCharacteristicProperties.Indicate)
                            && !characteristic.CharacteristicProperties.HasFlag(GattCharacteristicProperties.Notify))
                        {
                            StringBuilder sb = new StringBuilder();
                            sb.Append("Bluetooth connection failed at notifyCharacteristicUuid");
                            logger.Info(sb);
                            return new CommunicationError($"The notify characteristic of the connected '{this.deviceName}' device does not support notification!", null);
                        }
                        this.notifyCharacteristic = characteristic;
                    }
                }

                return CommunicationError.NoError;
            }

            /// <summary>
            /// Requires notifyCharacteristic to be set, so it runs only after a successful
            /// ConnectToDevice.
            /// </summary>
            private CommunicationError SetupStateNotification()
            {
                // Removing the handler before adding it keeps exactly one subscription when Open
                // runs again on the same stream.
                this.notifyCharacteristic.ValueChanged -= this.NotifyCharacteristicValueChanged;
                this.notifyCharacteristic.ValueChanged += this.NotifyCharacteristicValueChanged;

                // Writing the client configuration descriptor is what makes the device start
                // sending notices. Notify is requested when supported, otherwise Indicate.
                var descriptorValue = this.notifyCharacteristic.CharacteristicProperties.HasFlag(GattCharacteristicProperties.Notify)
                    ? GattClientCharacteristicConfigurationDescriptorValue.Notify
                    : GattClientCharacteristicConfigurationDescriptorValue.Indicate;
                var writeStatus = this.notifyCharacteristic.WriteClientCharacteristicConfigurationDescriptorWithResultAsync(descriptorValue).AsTask().GetAwaiter().GetResult();

                // If the descriptor write fails, the handler stays attached, but the device will
                // not send values, so IsOpen is not set.
                if (writeStatus.Status != GattCommunicationStatus.Success)
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append("Bluetooth connection failed at SetupStateNotification");
                    logger.Info(sb);
                    return new CommunicationError($"Failed to setup notification for characteristic changes! Error status: {writeStatus.Status}", null);
                }
               
                return CommunicationError.NoError;
            }

            /// <summary>
            /// Decodes each notification into a state and signals notificationEventToken only for
            /// the ready state. Every other state, and any unrecognised status, leaves a pending
            /// wait blocked until it times out.
            /// </summary>
            private void NotifyCharacteristicValueChanged(GattCharacteristic sender, GattValueChangedEventArgs args)
            {
                BLENotificationStatus notifyStatus = BLENotificationStatus.MB_STATE_IDLE;

                // Copies the WinRT buffer into a managed array so it can be pinned and marshalled.
                var notifyValue = new byte[args.CharacteristicValue.Length];
                DataReader.FromBuffer(args.CharacteristicValue).ReadBytes(notifyValue);

                // Payloads shorter than the marshalled struct are ignored, because reading the
                // struct from a short array would run past its end.
                if (notifyValue.Length < Marshal.SizeOf(typeof(BLENotficationState)))
                {
                    return;
                }

                GCHandle bytesHandle = default(GCHandle);

                try
                {
                    // Pinning stops the garbage collector from moving the array while
                    // PtrToStructure reads from its address.
                    bytesHandle = GCHandle.Alloc(notifyValue, GCHandleType.Pinned);

                    BLENotficationState notifyState = (BLENotficationState)Marshal.PtrToStructure(
                                                                      bytesHandle.AddrOfPinnedObject(),
                                                                      typeof(BLENotficationState));

                    // Status values 0–3, 128 and 129 map to named states. Any other value keeps
                    // the initial idle state.
                    switch (notifyState.status)
                    {
                        case 0:
                            notifyStatus = BLENotificationStatus.MB_STATE_IDLE;
                            break;                    
                        case 1:
                            notifyStatus = BLENotificationStatus.MB_STATE_BUSY_LOCAL;
                            break;                     
                        case 2:
                            notifyStatus = BLENotificationStatus.MB_STATE_BUSY_REMOTE;
                            break;                      
                        case 3:
                            notifyStatus = BLENotificationStatus.MB_STATE_READY;
                            break;                    
                        case 128:
                            notifyStatus = BLENotificationStatus.MB_STATE_ERR_TIMEOUT;
                            break;                      
                        case 129:
                            notifyStatus = BLENotificationStatus.MB_STATE_ERR;
                            break;
                    }
                }
                finally
                {
                    if (bytesHandle.IsAllocated)
                    {
                        bytesHandle.Free();
                    }
                }

                // Set stays signalled until WaitForData resets it. Several ready notices before a
                // read therefore release only one wait.
                if (notifyStatus == BLENotificationStatus.MB_STATE_READY)
                {
                    this.notificationEventToken.Set();
                }
            }

            /// <summary>
            /// Waits for a ready notification, then reads the write characteristic and returns at
            /// most maxNumberOfBytesToRead bytes. Every failure comes back as an empty Data list
            /// with an Error, never as a thrown exception.
            /// </summary>
            public CommunicationResponse ReadAvailable(int maxNumberOfBytesToRead)
            {
                // Blocks for up to ReadTimeout milliseconds before any GATT read is attempted.
                var waitError = this.WaitForData();

                if (waitError.HasOccured)
                {
                    return new CommunicationResponse()
                    {
                        Data = new List<byte>(),
                        Error = waitError
                    };
                }

                try
                {
                    // Uncached reads the current value from the device rather than a stored copy.
                    var readResult = this.modbusCharacteristic.ReadValueAsync(BluetoothCacheMode.Uncached).AsTask().GetAwaiter().GetResult();

                    if (readResult.Status != GattCommunicationStatus.Success)
                    {
                        StringBuilder sb = new StringBuilder();
                        sb.Append("Bluetooth connection failed at ReadAvailable");
                        logger.Info(sb);
                        // For a ProtocolError status, the protocol error code is included because
                        // the status alone does not say which GATT error occurred.
                        string errorMessage =
                            readResult.Status == GattCommunicationStatus.ProtocolError
                                ? $"Read Status: ProtocolError, ProtocolError Code: {readResult.ProtocolError}"
                                : $"Read Status: {readResult.Status}";

                        return new CommunicationResponse()
                        {
                            Data = new List<byte>(),
                            Error = new CommunicationError($"Could not read the value of the read GATT characteristic! {errorMessage}", null)
                        };
                    }


                    var reader = DataReader.FromBuffer(readResult.Value);

                    // The count is the smaller of the limit and the value length. For example, a
                    // limit of 10 with a 4-byte value reads 4 bytes, and a limit of 2 reads 2 and
                    // drops the other 2.
                    int numberOfBytesToRead = (maxNumberOfBytesToRead < reader.UnconsumedBufferLength)
                                                   ? maxNumberOfBytesToRead
                                                   : (int)reader.UnconsumedBufferLength;

                    // A negative maxNumberOfBytesToRead makes this allocation throw, and the catch
                    // below turns that into an error response.
                    var readValue = new byte[numberOfBytesToRead];
                    reader.ReadBytes(readValue);

                    return new CommunicationResponse()
                    {
                        Data = readValue.ToList(),
                        Error = CommunicationError.NoError
                    };
                }
                catch (Exception ex)
                {
                    // Only the stack trace goes to the log; the message is carried in the returned
                    // error.
                    logger.Error(ex.StackTrace);
                    return new CommunicationResponse()
                    {
                        Data = new List<byte>(),
                        Error = new CommunicationError($"Reading the GATT characteristic failed! {ex.Message}", null)
                    };
                }
            }

            /// <summary>
            /// Waits on notificationEventToken for ReadTimeout milliseconds. A timeout returns a
            /// TimeoutError, which the caller can tell apart from other communication errors.
            /// </summary>
            private CommunicationError WaitForData()
            {
                // For example, with a ReadTimeout of 2000, no ready notice within 2000 ms gives a
                // TimeoutError.
                if (!this.notificationEventToken.WaitOne(this.ReadTimeout))
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append("Bluetooth connection failed at WaitForData");
                    logger.Info(sb);
                    return new TimeoutError("Timeout occured while reading the value of the read GATT characteristic!", null);
                }

                // The reset makes the next read wait for a fresh ready notice instead of passing
                // straight through on the old signal.
                this.notificationEventToken.Reset();

                return CommunicationError.NoError;
            }

            /// <summary>
            /// Sends the bytes to the write characteristic and waits for the device to acknowledge
            /// the write. A failed status or any exception, including a null list, becomes a
            /// CommunicationError.
            /// </summary>
            public CommunicationError Write(List<byte> data)
            {
                try
                {

                    var packet = new DataWriter();
                    // Byte order only affects multi-byte values, so the raw bytes written below go
                    // out exactly as given.
                    packet.ByteOrder = ByteOrder.LittleEndian;
                    packet.WriteBytes(data.ToArray());

                    // DetachBuffer hands the written bytes over as one buffer for a single GATT
                    // write.
                    var writeResult = this.modbusCharacteristic.WriteValueWithResultAsync(packet.DetachBuffer()).AsTask().GetAwaiter().GetResult();

                    if (writeResult.Status != GattCommunicationStatus.Success)
                    {
                        StringBuilder sb = new StringBuilder();
                        sb.Append("Bluetooth connection failed at Write");
                        logger.Info(sb);
                        return new CommunicationError($"Writing to GATT characteristic failed! Write Status: {writeResult.Status}", null);
                    }
                }catch(Exception ex)
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append("Bluetooth connection failed at Write with exception " + ex.Message);
                    logger.Info(sb);
                    return new CommunicationError($"Writing to GATT characteristic failed! {ex.Message}", null);
                }
                return CommunicationError.NoError;
            }

            /// <summary>
            /// There is no local buffer to clear, so the method reports success at once.
            /// </summary>
            public CommunicationError ClearCommunicationBuffers()
            {
                return CommunicationError.NoError;
            }

            /// <summary>
            /// Disposing delegates to Close, so a disposed stream goes through the same teardown as
            /// a closed one.
            /// </summary>
            public void Dispose()
            {
                this.Close();
            }

        }

    }
}
