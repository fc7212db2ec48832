/*
 * Device action whose Execute passes 0xEA63 and 0x0000 to the inherited SendToDevice and returns
 * its result; both constructors only forward their arguments to the base class.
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
    class ResetMinValuesAction : PAC3200DeviceAction
    {
        public static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod()
        .DeclaringType);

        public ResetMinValuesAction(string name, string localizedName, string menuName, DeviceActionTypeEnum type)
            : base(name, localizedName, menuName, type)
        {
            // empty
        }

        /// <summary>
        /// Timeout overload; the timeout is handed to the base constructor unchanged.
        /// </summary>
        public ResetMinValuesAction(string name, string localizedName, string menuName, DeviceActionTypeEnum type, TimeSpan timeout)
            : base(name, localizedName, menuName, type, timeout)
        {
            // empty
        }

        public override bool Execute()
        {
            // The false initial value is always overwritten by the next line, so Execute never
            // returns it.
            bool retVal = false;
            retVal = this.SendToDevice(0xEA63, 0x0000);
            return retVal;
        }
    }

}
