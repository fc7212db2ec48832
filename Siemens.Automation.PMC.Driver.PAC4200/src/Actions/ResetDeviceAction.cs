using System;
using System.Reflection;
using log4net;
using Siemens.Automation.PMC.Base.Datatypes.Enums.DeviceActions;
using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus;

namespace Siemens.Automation.PMC.Driver.PAC4200.Actions
{
    /// <summary>
    /// This action restarts the device; the command register after the one of the factory defaults takes 4711.
    /// </summary>
    internal class ResetDeviceAction : PAC4200DeviceAction
    {
        public static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public ResetDeviceAction(string name, string localizedName, string menuName, DeviceActionTypeEnum type)
            : base(name, localizedName, menuName, type)
        {
        }

        public ResetDeviceAction(string name, string localizedName, string menuName, DeviceActionTypeEnum type, TimeSpan timeout)
            : base(name, localizedName, menuName, type, timeout)
        {
        }

        public override bool Execute()
        {
            // a restarting device is not expected to answer
            SendToDevice(60001, 4711);
            CommunicationState = CallStateEnum.Finished;
            return true;
        }
    }
}
