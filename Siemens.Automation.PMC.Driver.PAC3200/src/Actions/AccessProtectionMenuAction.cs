/*
 * Declares a device action with no behaviour of its own. Both constructors pass their arguments
 * unchanged to DeviceAction, so the name, menu placement, action type and the optional timeout are
 * all handled there.
 */
using log4net;
using Siemens.Automation.PMC.Base.Datatypes.Enums.DeviceActions;
using Siemens.Automation.PMC.Base.Driver.Util.DeviceActions;

namespace Siemens.Automation.PMC.Driver.PAC3200.Actions
{
    class AccessProtectionMenuAction : DeviceAction
    {
        /// <summary>
        /// logger for log4net
        /// </summary>
        public static readonly ILog logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        #region Konstruktoren

        public AccessProtectionMenuAction(string name, string localizedName, string menuName, DeviceActionTypeEnum type)
            : base(name, localizedName, menuName, type)
        {
        }

        /// <summary>
        /// Same as the first constructor, but also hands an explicit timeout to the base class.
        /// </summary>
        public AccessProtectionMenuAction(string name, string localizedName, string menuName,
                            DeviceActionTypeEnum type, System.TimeSpan timeout)
            : base(name, localizedName, menuName, type, timeout)
        {
        }
        #endregion

    }
}
