/*
 * Gives PAC3120 devices the firmware update behaviour of UpdateFirmware, adding only a static
 * factory for the parameter control.
 */
using System.Windows.Forms;
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Business.Devices.PAC3120.Action
{
    public class UpdateDeviceFirmware : UpdateFirmware
    {
        public UpdateDeviceFirmware(Device device, string actionText) : base(device, actionText)
        { }


        /// <summary>
        /// Passes typeId unchanged to the base class's static factory and returns the control it
        /// creates.
        /// </summary>
        [UsedImplicitly]
        public static Control CreateParameterControl(TypeId typeId)
        {
            return UpdateFirmware.CreateParameterControl(typeId);
        }
    }
}
