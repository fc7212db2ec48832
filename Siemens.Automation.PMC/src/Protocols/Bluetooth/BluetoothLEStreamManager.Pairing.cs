using System;
using System.Text;
using Windows.Devices.Enumeration;

using Siemens.Automation.PMC.Protocols.Bluetooth.CommunicationStream;

namespace Siemens.Automation.PMC.Protocols.Bluetooth
{
    public static partial class BluetoothLEStreamManager
    {
        private partial class BluetoothLEStream
        {
            /// <summary>
            /// A device paired before is used as it is; otherwise pairing asks the handler for a
            /// confirmation or the PIN.
            /// </summary>
            private CommunicationError PairWithDevice()
            {
                var pairing = this.bluetoothLeDevice.DeviceInformation.Pairing;
                if (pairing.IsPaired)
                {
                    return CommunicationError.NoError;
                }

                pairing.Custom.PairingRequested += this.PairingRequestedHandler;
                var pairingResult = pairing.Custom.PairAsync(DevicePairingKinds.ConfirmOnly | DevicePairingKinds.ProvidePin).AsTask().GetAwaiter().GetResult();
                pairing.Custom.PairingRequested -= this.PairingRequestedHandler;

                if (pairingResult.Status != DevicePairingResultStatus.Paired && pairingResult.Status != DevicePairingResultStatus.AlreadyPaired)
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append("Bluetooth pairing failed with status " + pairingResult.Status);
                    logger.Info(sb);
                    return new CommunicationError($"Pairing with '{this.deviceName}' device failed! Status: {pairingResult.Status}", null);
                }
                return CommunicationError.NoError;
            }

            /// <summary>
            /// Releases the device, its service and characteristics; a later Open connects again.
            /// </summary>
            public CommunicationError Close()
            {
                if (this.notifyCharacteristic != null)
                {
                    this.notifyCharacteristic.ValueChanged -= this.NotifyCharacteristicValueChanged;
                }
                this.streamService?.Dispose();
                this.bluetoothLeDevice?.Dispose();
                this.streamService = null;
                this.modbusCharacteristic = null;
                this.notifyCharacteristic = null;
                this.bluetoothLeDevice = null;
                this.IsOpen = false;
                return CommunicationError.NoError;
            }
        }
    }
}
