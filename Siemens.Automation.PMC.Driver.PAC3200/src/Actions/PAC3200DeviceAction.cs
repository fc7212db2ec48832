using System;
using Siemens.Automation.PMC.Base.Datatypes.Enums.DeviceActions;
using Siemens.Automation.PMC.Base.Driver.Util.DeviceActions;

namespace Siemens.Automation.PMC.Driver.PAC3200.Actions
{
    /// <summary>
    /// Base of the PAC3200's device actions: 016's device action, which reaches the device over
    /// Modbus TCP or its RS485 interface and writes through SendToDevice.
    /// </summary>
    public class PAC3200DeviceAction : DeviceAction
    {
        public PAC3200DeviceAction(string name, string localizedName, string menuName, DeviceActionTypeEnum type)
            : base(name, localizedName, menuName, type)
        {
        }

        public PAC3200DeviceAction(string name, string localizedName, string menuName, DeviceActionTypeEnum type, TimeSpan timeout)
            : base(name, localizedName, menuName, type, timeout)
        {
        }
    }
}
