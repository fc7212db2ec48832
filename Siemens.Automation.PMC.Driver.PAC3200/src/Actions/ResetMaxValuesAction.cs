/*
 * Device action whose Execute passes 0xEA62 and 0x0000 to the inherited SendToDevice; it follows
 * the same pattern as the other reset actions, and only the first argument differs.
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
    class ResetMaxValuesAction : PAC3200DeviceAction
    {
        /// <summary>
        /// Class-specific log4net logger, named by reflection on the declaring type.
        /// </summary>
        public static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod()
        .DeclaringType);

        public ResetMaxValuesAction(string name, string localizedName, string menuName, DeviceActionTypeEnum type)
            : base(name, localizedName, menuName, type)
        {
            // empty
        }

        public ResetMaxValuesAction(string name, string localizedName, string menuName, DeviceActionTypeEnum type, TimeSpan timeout)
            : base(name, localizedName, menuName, type, timeout)
        {
            // empty
        }

        public override bool Execute()
        {
            // Returns SendToDevice's result directly, so false from the send becomes false from
            // Execute.
            return this.SendToDevice(0xEA62,0x0000);
        }
    }

}
