/*
 * Reads the device's "Type" parameter to confirm the connected device still answers and still
 * reports one of two accepted type names. A failed read sets a network error. A successful read
 * whose trimmed type text matches neither name sets a device-changed error, and a match leaves the
 * status untouched.
 */
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WL.Action
{
    public class Ping : Sentron3WLDeviceAction
    {
        public Ping(Device device, string actionText)
            : base(device, actionText)
        {
        }

        public override void Execute()
        {
            IDeviceProperty property = this.Device.ParameterSetProperties.Get<IDeviceProperty>("Type");
            ProgressBarDialog.PerformStep(1);
            ushort[] transportValues;
            if (!ReceiveFromDevice(property, out transportValues))
            {
                Status.SetError<NetworkBrokenError>();
            }
            else
            {
                // The received words are stored in the property before its Value is read and
                // converted to text.
                property.TransportValue = transportValues;
                string typeName = property.Value.ToString();
                // Trimming lets padded text such as "SENTRON WT   " still match.
                if ((typeName.Trim() != "SENTRON WL") && (typeName.Trim() != "SENTRON WT"))
                {
                    Status.SetError<DeviceChangedError>();
                }

            }
        }
    }
}
