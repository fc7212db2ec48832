/*
 * Defines a DeviceAction subclass that adds no behavior of its own: both constructors pass their
 * arguments unchanged to the base class, and the class holds a shared logger.
 */
using System;
using Siemens.Automation.PMC.Base.Driver.Util.DeviceActions;
using Siemens.Automation.PMC.Base.Datatypes.Enums.DeviceActions;
using Siemens.Automation.PMC.Base.Driver.Util;

namespace Siemens.Automation.PMC.Driver.PAC3200.Actions
{
    //
    // Summary:
    //     contains all informations and methods to call a device action
    class ResetMenuAction : DeviceAction
    {
        public ResetMenuAction(string name, string localizedName, string menuName, DeviceActionTypeEnum type)
            : base(name, localizedName, menuName, type)
        {
        }

        /// <summary>
        /// Same as the other constructor, but also passes the caller's timeout to the base class.
        /// </summary>
        public ResetMenuAction(string name, string localizedName, string menuName, DeviceActionTypeEnum type, TimeSpan timeout)
            : base(name, localizedName, menuName, type, timeout)
        {
        }

        /// <summary>
        /// Reflection gives the declaring type, so the logger is named after ResetMenuAction, and
        /// all instances share it.
        /// </summary>
        public static readonly log4net.ILog logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    }
}
