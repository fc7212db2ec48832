using System;
using System.Reflection;
using log4net;
using Siemens.Automation.PMC.Base.Datatypes.Enums.DeviceActions;

namespace Siemens.Automation.PMC.Driver.PAC4200.Actions
{
    /// <summary>
    /// This action resets the maximum values: the command register of the maxima takes a zero word.
    /// </summary>
    internal class ResetMaxValuesAction : PAC4200DeviceAction
    {
        public static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public ResetMaxValuesAction(string name, string localizedName, string menuName, DeviceActionTypeEnum type)
            : base(name, localizedName, menuName, type)
        {
        }

        public ResetMaxValuesAction(string name, string localizedName, string menuName, DeviceActionTypeEnum type, TimeSpan timeout)
            : base(name, localizedName, menuName, type, timeout)
        {
        }

        public override bool Execute()
        {
            return SendToDevice(60002, 0);
        }
    }
}
