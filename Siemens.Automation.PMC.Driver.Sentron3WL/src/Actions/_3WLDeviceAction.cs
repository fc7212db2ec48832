/*
 * Common base for the 3WL device actions in this driver. It passes name, localized name, menu
 * name, type and optional timeout straight to DeviceAction.
 */
using Siemens.Automation.PMC.Base.Datatypes.Enums.DeviceActions;
using Siemens.Automation.PMC.Base.Datatypes.Drivers;
using System;
using log4net;
using Siemens.Automation.PMC.Base.Driver;
using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus;
using Siemens.Automation.PMC.Base.Driver.Util.DeviceActions;
using Siemens.Automation.PMC.Base.InterfacesPure;
using Siemens.Automation.PMC.Base.Properties;
using Siemens.Automation.PMC.Driver.Sentron3WL.Configuration;

namespace Siemens.Automation.PMC.Driver.Sentron3WL.Actions
{
    public class _3WLDeviceAction: DeviceAction
    {
        public _3WLDeviceAction(string name, string localizedName, string menuName, DeviceActionTypeEnum type,
            TimeSpan timeout) : base(name, localizedName, menuName, type, timeout)
        {
        }

        public _3WLDeviceAction(string name, string localizedName, string menuName, DeviceActionTypeEnum type)
            : base(name, localizedName, menuName, type)
        {
        }

        /// <summary>
        /// Returns true for every device without checking anything, so validation never blocks a
        /// 3WL action.
        /// </summary>
        public override bool DeviceValidation()
        {
            return true;
        }
    }
}
