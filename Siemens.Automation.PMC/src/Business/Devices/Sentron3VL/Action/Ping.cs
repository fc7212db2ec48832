/*
 * Checks that a connected device still answers and is still the expected kind. It reads two table
 * values, then the market type, and unless the environment table is 3 it reads the Type property
 * from the device and compares it with a fixed name. A failed read sets a network error and stops;
 * a name mismatch sets a device-changed error.
 */
using System;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;
using log4net;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3VL.Action
{
    public class Ping : Sentron3VLDeviceAction
    {
        public Ping(Device device, string actionText) : base(device, actionText)
        {
        }
        public override void Execute()
        {
            ProgressBarDialog.PerformStep(1.0);
            int commandtable;
            int envtable;
            if (!GetComAndEnvTripUnitName(out commandtable, out envtable))
            {
                Status.SetError<NetworkBrokenError>();
                return;
            }
            int productMarketRegister;
            if (!GetMarketType(envtable, out productMarketRegister))
            {
                Status.SetError<NetworkBrokenError>();
                return;
            }
            // An environment table value of 3 skips the type read, so the action ends after the
            // market-type read.
            if (envtable != 3)
            {
                IDeviceProperty deviceType = Device.ParameterSetProperties.Get("Type").GetShadow<IDeviceProperty>();
                ushort[] receivedValue;
                if (!this.ReceiveFromDevice((IAddress)deviceType, out receivedValue))
                {
                    Status.SetError<NetworkBrokenError>();
                    return;
                }
                // The received registers go into TransportValue before Value is read, so the
                // comparison uses what the device just returned.
                deviceType.TransportValue = receivedValue;
                if (deviceType.Value.ToString().Trim() != "SENTRON VL")
                {
                    Status.SetError<DeviceChangedError>();
                }
            }
        }
    }
}
