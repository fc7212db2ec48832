/*
 * Probes a device over Modbus by reading the value at the ProductID parameter address and
 * comparing its first word with a fixed identifier, setting a NetworkBrokenError when Modbus is
 * off or the read fails and a WrongHardwareConfigurationError on a mismatch.
 */
using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices.BCM.Action {
    internal class Ping : BCMDeviceAction {
        public Ping(Device device, string text) : base(device, text) {
        }

        public override void Execute() {
            if (!CheckModbusEnabled(true)) {
                Status.SetError<NetworkBrokenError>();
                return;
            }

            var addresses = new List<IAddress> {
                Device.ParameterSetProperties.Get<IAddress>("ProductID")
            };

            List<ushort[]> data;
            if (!TryReadConfigValues(addresses, out data)) {
                Status.SetError<NetworkBrokenError>();
                return;
            }

            ushort expectedProductIdentifier = 0x4842;
            // Only the first word is compared; when every check passes, Status is left unchanged.
            if (data[0][0] != expectedProductIdentifier) {
                Status.SetError<WrongHardwareConfigurationError>();
                return;
            }
        }
    }
}
