using System;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices.SEM3.Action
{
    /// <summary>
    /// A connection test that reuses the SEM3 serial-number check.
    /// </summary>
    internal class Ping : SEM3DeviceAction
    {
        /// <summary>
        /// Initializes a new instance of the Ping class.
        /// </summary>
        public Ping(Device device, string text) : base(device, text)
        {
        }

        /// <summary>
        /// Implements the execute method of a device action.
        /// </summary>
        public override void Execute()
        {
            // The result is ignored. The read of the serial number serves as the connection test,
            // and a failed read sets the error status.
            this.IsSEM3Device();
        }
    }
}
