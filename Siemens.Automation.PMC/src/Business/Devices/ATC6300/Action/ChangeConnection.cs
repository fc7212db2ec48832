using System;
using Siemens.Automation.PMC.Controls;

namespace Siemens.Automation.PMC.Business.Devices.ATC6300.Action
{
    /// <summary>
    /// Writes the COM port parameters changed in the Communication view's grid to the device (its Accept).
    /// </summary>
    public class ChangeConnection : ATC6300DeviceAction, IConnectionProperties
    {
        public Func<PropertyGridProperties> ConnectionProperties { get; set; }

        public ChangeConnection(Device device, string actionText)
            : base(device, actionText)
        {
        }

        protected override bool Confirmation()
        {
            // The device is switched to Off before its ports are written.
            return OperativeModeChangeConfirmation();
        }

        public override void Execute()
        {
            new ATC6x00ChangeConnectionStrategy(this, ConnectionProperties, m_IsCOM3Supported).Execute();
        }
    }
}
