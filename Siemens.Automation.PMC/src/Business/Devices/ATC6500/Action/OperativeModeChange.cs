using log4net;
using Siemens.Automation.PMC.Business.Devices.ATC6300;
using Siemens.Automation.PMC.Protocols.Modbus;
using System;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices.ATC6500.Action
{
    /// <summary>
    /// Switches the device operating mode to the value set in OperativeMode before Execute.
    /// </summary>
    public class OperativeModeChange : ATC6500DeviceAction, IATC6x00OperativeModeChange
    {
        #region Public members
        public OperativeModeType OperativeMode { get; set; }

        public OperativeModeChange(Device device, string actionText)
            : base(device, actionText)
        { }

        /// <summary>
        /// The operator must confirm before the mode change is sent to the device.
        /// </summary>
        protected override bool Confirmation()
        {
            return StandardConfirmation();
        }

        public override void Execute()
        {
           SetOperativeMode(OperativeMode);        
        }

        #endregion
    }
}
