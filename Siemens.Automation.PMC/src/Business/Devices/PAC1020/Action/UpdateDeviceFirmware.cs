/*
 * Firmware update action for PAC1020 devices that reuses UpdateFirmware unchanged. It re-exposes
 * the static CreateParameterControl on this type, marked as used without a visible reference.
 */
using Siemens.Automation.PMC.Annotations;

using System.Windows.Forms;
using Siemens.Automation.PMC.Business.Devices.PAC1020.Action;

namespace Siemens.Automation.PMC.Business.Devices.PAC1020.Action
{
    public class UpdateDeviceFirmware : UpdateFirmware
    {
        [UsedImplicitly]
        public static Control CreateParameterControl(TypeId typeId)
        {
            return UpdateFirmware.CreateParameterControl(typeId);
        }

        public UpdateDeviceFirmware(Device device, string actionText) : base(device, actionText)
        {
        }
    }
}
