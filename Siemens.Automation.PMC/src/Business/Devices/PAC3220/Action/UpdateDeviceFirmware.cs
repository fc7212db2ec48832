/*
 * A firmware-update action that adds nothing to UpdateFirmware except a static factory of the same
 * name for its parameter control.
 */
using System.Windows.Forms;
using Siemens.Automation.PMC.Annotations;

namespace Siemens.Automation.PMC.Business.Devices.PAC3220.Action
{
    public class UpdateDeviceFirmware : UpdateFirmware
    {
        #region Construction and Destruction

        /// <summary>
        /// Forwards straight to the base factory; the attribute marks the method as used even
        /// though nothing calls it directly.
        /// </summary>
        [UsedImplicitly]
        public static Control CreateParameterControl(TypeId typeId)
        {
            return UpdateFirmware.CreateParameterControl(typeId);
        }

        public UpdateDeviceFirmware(Device device, string actionText)
            : base(device, actionText)
        {
        }

        #endregion
    }
}
