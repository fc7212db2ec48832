/*
 * Device action whose Execute passes 0xEA64 and 0x0000 to the inherited SendToDevice and returns
 * that call's result unchanged, so success depends wholly on the base class send.
 */
using System;
using System.Reflection;
using Siemens.Automation.PMC.Base.Driver;
using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus;
using Siemens.Automation.PMC.Base.Driver.Util.DeviceActions;
using Siemens.Automation.PMC.Base.Datatypes.Enums.DeviceActions;
using Siemens.Automation.PMC.Driver.PAC3200;
using log4net;

namespace Siemens.Automation.PMC.Driver.PAC3200.Actions
{
    class ResetEnergyCounterAction : PAC3200DeviceAction
    {
        /// <summary>
        /// Class-specific log4net logger, named by reflection on the declaring type.
        /// </summary>
        public static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod()
        .DeclaringType);

        public ResetEnergyCounterAction(string name, string localizedName, string menuName, DeviceActionTypeEnum type)
            : base(name, localizedName, menuName, type)
        {
            // empty
        }

        /// <summary>
        /// Same as the first constructor, but also hands an explicit timeout to the base class.
        /// </summary>
        public ResetEnergyCounterAction(string name, string localizedName, string menuName, DeviceActionTypeEnum type, TimeSpan timeout)
            : base(name, localizedName, menuName, type, timeout)
        {
            // empty
        }

        public override bool Execute()
        {
            bool retVal = false;
            retVal = this.SendToDevice(0xEA64, 0x0000);
            return retVal;
        }
    }

}
