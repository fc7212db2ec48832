using System;
using System.Reflection;
using log4net;
using Siemens.Automation.PMC.Base.Datatypes.Enums.DeviceActions;

namespace Siemens.Automation.PMC.Driver.PAC4200.Actions
{
    /// <summary>
    /// This action sets the password given in the parameter NewPassword: the password block takes
    /// the current and the new password and keeps the protection as it is.
    /// </summary>
    internal class ChangePasswordAction : PAC4200DeviceAction
    {
        public static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public ChangePasswordAction(string name, string localizedName, string menuName, DeviceActionTypeEnum type)
            : base(name, localizedName, menuName, type)
        {
        }

        public ChangePasswordAction(string name, string localizedName, string menuName, DeviceActionTypeEnum type, TimeSpan timeout)
            : base(name, localizedName, menuName, type, timeout)
        {
        }

        public override bool Execute()
        {
            if (Parameters["NewPassword"].Value == null)
            {
                Parameters["FeedbackInfoFail"].Value = Properties.Resources.strWrongPassword;
                return false;
            }

            ushort[] block = new ushort[6];
            block[1] = ModbusRequestProcessor.CurrentPassword;
            block[3] = Convert.ToUInt16(Parameters["NewPassword"].Value);
            block[5] = (ushort)(PasswordProtected ? 1 : 0);
            return SendToDevice(65294, block);
        }
    }
}
