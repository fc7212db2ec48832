/*
 * Action type that derives from DeviceAction directly, not from PAC3200DeviceAction, and overrides
 * nothing, so what it does when run comes entirely from the base class; the constructors only
 * forward name, labels, type and optional timeout.
 */
using System;
using System.Reflection;
using Siemens.Automation.PMC.Base.Datatypes.Enums.DeviceActions;
using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus;
using Siemens.Automation.PMC.Base.Driver.Util.DeviceActions;
using log4net;

namespace Siemens.Automation.PMC.Driver.PAC3200.Actions
{
    class UpdateMenuAction : DeviceAction
    {
        /// <summary>
        /// Per-class logger resolved by reflection.
        /// </summary>
        public static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public UpdateMenuAction(string name, string localizedName, string menuName, DeviceActionTypeEnum type)
            : base(name, localizedName, menuName, type)
        {
        }

        public UpdateMenuAction(string name, string localizedName, string menuName, DeviceActionTypeEnum type, TimeSpan timeout)
            : base(name, localizedName, menuName, type, timeout)
        {
        }
    }
}
