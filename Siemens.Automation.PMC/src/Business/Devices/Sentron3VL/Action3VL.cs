using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using NodaTime;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using System.IO.Ports;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3VL
{
    /// <summary>
    /// Class Action3VL.
    /// </summary>
    public abstract class Action3VL : DeviceAction
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Action3VL" /> class.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="text">The text.</param>
        protected Action3VL(Device device, string text)
            : base(device, text)
        {
        }
    }
}
