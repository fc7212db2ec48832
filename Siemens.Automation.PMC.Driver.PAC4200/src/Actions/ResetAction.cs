/*
 * Declares a device action type that has no logic of its own. It only forwards the name, localized
 * name, menu name, action type and optional timeout to the DeviceAction base. It overrides
 * nothing, so running it relies entirely on DeviceAction's behaviour.
 */
using System.Reflection;
using Siemens.Automation.PMC.Base.Datatypes.Enums.DeviceActions;
using Siemens.Automation.PMC.Base.Driver.Util.DeviceActions;
using log4net;
using Siemens.Automation.PMC.Base.Driver;
using System;

namespace Siemens.Automation.PMC.Driver.PAC4200.Actions
{
    /// <summary>
    /// This action is used to reset the device according to the value
    /// written into parameter Command.
    /// </summary>
    internal class ResetAction : DeviceAction
    {
        #region Members

        #region Log
        /// <summary>
        /// Logging utility
        /// </summary>
        public static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #endregion      // Log
        #endregion		// Members


        #region Constructors
        /// <summary>
        /// Passes all four values unchanged to the base, and leaves the timeout to whatever the
        /// base constructor sets.
        /// </summary>
        public ResetAction(string name, string localizedName, string menuName, DeviceActionTypeEnum type) : base(name, localizedName, menuName, type)
        {
        }


        /// <summary>
        /// Use this form when the action needs an explicit timeout instead of the base setting.
        /// </summary>
        public ResetAction(string name, string localizedName, string menuName, DeviceActionTypeEnum type, TimeSpan timeout) 
            : base(name, localizedName, menuName, type, timeout)
        {
        }
        #endregion		// Constructors
    }
}
