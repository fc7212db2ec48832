/*
 * Watches for Bluetooth LE association endpoints through a Windows DeviceWatcher and collects each
 * newly seen device into lstBleDevices as a BleDevice of display strings. The constructor creates
 * the watcher and wires its events, but discovery begins only when StartFindingBleDevices is
 * called. An Added event records the DeviceInformation in knownDevices and, once per id, reads its
 * properties into the shared text fields and appends a row. Updated and Removed events touch only
 * knownDevices. The four text fields and IsBleConnectedError are shared, so the property reads and
 * the row append must run back to back, as AddDisplayedIfNotPresent does.
 */
using System.Collections.Generic;
using Windows.Devices.Enumeration;
using Windows.Foundation;

namespace Siemens.Automation.PMC.Protocols.Bluetooth
{
    public partial class BluetoothLeDevicesFounder
    {
        #region public

        public DeviceInformation SelectedBleDevice { get; private set; }

        /// <summary>
        /// Set by every GetBoolOutOfDeviceProperty call, so it reflects only the most recent
        /// property lookup and not the device as a whole.
        /// </summary>
        public bool IsBleConnectedError { get; private set; }

        #endregion

        #region private

        private const string DEVICE_ADDRESS_PROPERTY_ID = "System.Devices.Aep.DeviceAddress";
        private const string IS_PRESENT_PROPERTY_ID = "System.Devices.Aep.IsPresent";
        private const string IS_CONNECTED_PROPERTY_ID = "System.Devices.Aep.IsConnected";
        private const string IS_CONNECTABLE_PROPERTY_ID = "System.Devices.Aep.Bluetooth.Le.IsConnectable";
        private const string IS_PAIRED_PROPERTY_ID = "System.Devices.Aep.IsPaired";
        /// <summary>
        /// Scratch fields written by CreateRowValuesFromDeviceInformation and read straight
        /// afterwards by AddDisplayedIfNotPresent; they hold the strings of the last device
        /// processed.
        /// </summary>
        private string IsConnectableText { get; set; }
        private string IsConnectedText { get; set; }
        private string IsPresentText { get; set; }
        private string IsPairedText { get; set; }
        private readonly string notAvailableText = "N/A";
        private DeviceWatcher watcher;
        private readonly Dictionary<string, DeviceInformation> knownDevices;
        /// <summary>
        /// Ids that already have a row in lstBleDevices. Entries are never removed, so a device
        /// that disappears and returns with the same id is not appended a second time.
        /// </summary>
        private readonly Dictionary<string, string> displayedItems;
        internal readonly List<BleDevice> lstBleDevices = new List<BleDevice>();

        #endregion
    
        public BluetoothLeDevicesFounder()
        {
            knownDevices = new Dictionary<string, DeviceInformation>();
            displayedItems = new Dictionary<string, string>();
            lstBleDevices.Add(new BleDevice("---", "", "", "", "", ""));
            Initialize();
        }

        /// <summary>
        /// Appends at most one row per device id. The text fields must be refreshed by
        /// CreateRowValuesFromDeviceInformation before the BleDevice is constructed, because the
        /// constructor arguments are read from those shared fields.
        /// </summary>
        private void AddDisplayedIfNotPresent(DeviceInformation info)
        {
            if (displayedItems.ContainsKey(info.Id))
            {
                return;
            }

            CreateRowValuesFromDeviceInformation(info);
            displayedItems.Add(info.Id, "TD400");
            lstBleDevices.Add(new BleDevice(info.Name, info.Id, IsConnectableText, IsConnectedText, IsPresentText,
                IsPairedText));
        }

        public static string BuildBleDeviceString(string name, string id)
        {
            return name + " (" + id + ")";
        }

        /// <summary>
        /// Each ternary tests IsBleConnectedError right after its own lookup, so a failure marks
        /// only that field. For example, a missing IsConnectable key gives "N/A", and a following
        /// successful IsConnected lookup clears the flag and gives "True" or "False". Pairing comes
        /// from info.Pairing rather than the property bag and never becomes "N/A". The returned
        /// array lists connected before connectable.
        /// </summary>
        private object[] CreateRowValuesFromDeviceInformation(DeviceInformation info)
        {
            bool isConnectable = GetBoolOutOfDeviceProperty(info, IS_CONNECTABLE_PROPERTY_ID);
            IsConnectableText = (IsBleConnectedError) ? notAvailableText : isConnectable.ToString();

            bool isConnected = GetBoolOutOfDeviceProperty(info, IS_CONNECTED_PROPERTY_ID);
            IsConnectedText = (IsBleConnectedError) ? notAvailableText : isConnected.ToString();

            bool isActive = GetBoolOutOfDeviceProperty(info, IS_PRESENT_PROPERTY_ID);
            IsPresentText = (IsBleConnectedError) ? notAvailableText : isActive.ToString();

            IsPairedText = (info.Pairing.IsPaired).ToString();
          
            return new object[] { BuildBleDeviceString(info.Name, info.Id), IsConnectedText, IsConnectableText, IsPresentText, IsPairedText };
        }        

        /// <summary>
        /// Reads a boolean from the watcher-supplied property bag. A missing key, or a value that
        /// is not a bool (null included), sets IsBleConnectedError and yields false; only a real
        /// bool clears the flag.
        /// </summary>
        private bool GetBoolOutOfDeviceProperty(DeviceInformation info, string propertyId)
        {
            object propertyValue;
            if (!info.Properties.TryGetValue(propertyId, out propertyValue))
            {
                IsBleConnectedError = true;
                return false;
            }
            bool? boolObj = propertyValue as bool?;
            if (boolObj == null)
            {
                IsBleConnectedError = true;
                return false;
            }
            IsBleConnectedError = false;
            return (bool)boolObj;
        }

        private void Initialize()
        {
            InitializeBeforeSearching();
        }

        private void InitializeBeforeSearching()
        {
            InitializeDeviceWatcher();
        }

        #region Watcher

        private void InitializeDeviceWatcher()
        {
            // Request additional properties
            string[] requestedProperties = new string[] {
                DEVICE_ADDRESS_PROPERTY_ID,
                IS_CONNECTED_PROPERTY_ID,
                IS_CONNECTABLE_PROPERTY_ID,
                IS_PAIRED_PROPERTY_ID,
                IS_PRESENT_PROPERTY_ID
            };

            // BT_Code: Example showing paired and non-paired in a single query.
            string aqsAllBluetoothLEDevices = "(System.Devices.Aep.ProtocolId:=\"{bb7bb05e-5972-42b5-94fc-76eaa7084d49}\")";

            watcher =
                    DeviceInformation.CreateWatcher(
                        aqsAllBluetoothLEDevices,
                            requestedProperties,
                            DeviceInformationKind.AssociationEndpoint);

            // Hook up handlers for the watcher events before starting the watcher
            watcher.Added += WatcherAdded;
            watcher.Updated += WatcherUpdated;
            watcher.Removed += WatcherRemoved;
            watcher.Stopped += WatcherStopped;
        }

        public void StartFindingBleDevices()
        {
            watcher.Start();
        }

        public void StopFindingBleDevices()
        {
            watcher.Stop();
        }

        /// <summary>
        /// Ignores ids already in knownDevices, so a repeated Added event for the same endpoint
        /// neither replaces the stored DeviceInformation nor reaches the row logic.
        /// </summary>
        private void WatcherAdded(DeviceWatcher sender, DeviceInformation args)
        {
            if (knownDevices.ContainsKey(args.Id))
            {
                return;
            }
            
            knownDevices.Add(args.Id, args);
            // Make sure device isn't already present in the list.
            // Must be done after adding the device to the known device list.

            AddDisplayedIfNotPresent(args);
        }

        /// <summary>
        /// Applies the change only to the stored DeviceInformation. The BleDevice row already in
        /// lstBleDevices keeps the strings captured when it was added, and updates for ids that
        /// were never added are dropped.
        /// </summary>
        private void WatcherUpdated(DeviceWatcher sender, DeviceInformationUpdate args)
        {
            DeviceInformation info;
            if (!knownDevices.TryGetValue(args.Id, out info))
            {
                return;
            }
            info.Update(args);
        }

        /// <summary>
        /// Forgets the device only in knownDevices. Its row and its displayedItems entry stay, so a
        /// later Added event for the same id records it again but adds no second row.
        /// </summary>
        private void WatcherRemoved(DeviceWatcher sender, DeviceInformationUpdate args)
        {
            DeviceInformation info;
            if (!knownDevices.TryGetValue(args.Id, out info))
            {
                return;
            }
            knownDevices.Remove(info.Id);
        }

        private void WatcherStopped(DeviceWatcher sender, object args)
        {
            DisposeBluetoothLeDevicesfounder();
        }

        private bool IsWatcherRunning()
        {
            return (watcher.Status == DeviceWatcherStatus.Started || watcher.Status == DeviceWatcherStatus.EnumerationCompleted);
        }
        #endregion
    }
}
