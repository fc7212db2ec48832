using System;
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;

namespace Siemens.Automation.PMC.Business.Devices.PAC1500.Action
{
    /// <summary>
    /// Writes the RS485 settings of the Communication view (baud rate, the bit settings' parity and
    /// stop bits, address, protocol) to the meter, which then takes them.
    /// </summary>
    [UsedImplicitly]
    public class ChangeConnection : PAC1500DeviceAction, IConnectionProperties
    {
        public Func<PropertyGridProperties> ConnectionProperties { get; set; }

        public ChangeConnection(Device device, string actionText)
            : base(device, actionText)
        {
        }

        protected override bool Confirmation()
        {
            return StandardConfirmation();
        }

        public override void Execute()
        {
            var parameterProperties = Device.ParameterSetProperties;
            ushort[] bitSettings = parameterProperties.Get<IDeviceProperty>("Slot1_PacRS485_BitSettings").TransportValue;

            SetConnectionParameters((ushort)parameterProperties.Get<IProperty>("Slot1_PacRS485_BaudRate").Value.ToBaudRate().ToValue(), bitSettings[0], bitSettings[1],
                                    (ushort)parameterProperties.Get<IProperty>("Slot1_PacRS485_Address").Value.ToInt(),
                                    (ushort)parameterProperties.Get<IProperty>("Slot1_PacRS485_Protocol").Value.ToInt());
        }
    }
}
