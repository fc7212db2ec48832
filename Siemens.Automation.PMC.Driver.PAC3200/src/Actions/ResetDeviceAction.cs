/*
 * Device action whose Execute sends 0xEA61 with the value 4711 through the inherited SendToDevice
 * and then reports success, leaving CommunicationState set to CorruptedDataReceived.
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
    class ResetDeviceAction : PAC3200DeviceAction
    {
        /// <summary>
        /// Each class gets its own log4net logger, named after the declaring type that reflection
        /// finds on the current method.
        /// </summary>
        public static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod()
        .DeclaringType);

        public ResetDeviceAction(string name, string localizedName, string menuName, DeviceActionTypeEnum type)
            : base(name, localizedName, menuName, type)
        {
            // empty
        }

        public ResetDeviceAction(string name, string localizedName, string menuName, DeviceActionTypeEnum type, TimeSpan timeout)
            : base(name, localizedName, menuName, type, timeout)
        {
            // empty
        }

        public override bool Execute()
        {
            this.SendToDevice(0xEA61, 4711);
            // communication expected to be bad, as device is restarting   
            CommunicationState = CallStateEnum.CorruptedDataReceived;
            // The SendToDevice result is discarded, so Execute returns true whatever that call
            // returned, and the state set just above replaces any state the send recorded.
            return true;
        }
    }
}
