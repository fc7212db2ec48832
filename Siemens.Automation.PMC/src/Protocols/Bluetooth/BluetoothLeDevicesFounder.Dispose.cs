namespace Siemens.Automation.PMC.Protocols.Bluetooth
{
    public partial class BluetoothLeDevicesFounder
    {
        /// <summary>
        /// Unhooks the watcher once it has stopped; the devices found so far stay in lstBleDevices.
        /// </summary>
        private void DisposeBluetoothLeDevicesfounder()
        {
            watcher.Added -= WatcherAdded;
            watcher.Updated -= WatcherUpdated;
            watcher.Removed -= WatcherRemoved;
            watcher.Stopped -= WatcherStopped;
            knownDevices.Clear();
        }
    }
}
