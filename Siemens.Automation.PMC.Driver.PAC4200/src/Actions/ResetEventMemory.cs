/*
 * Device action that issues one fixed request through the inherited SendToDevice and reports
 * whether it succeeded.
 */
using System;
using System.Drawing.Design;
using System.Reflection;

using log4net;

using Siemens.Automation.PMC.Base.Datatypes.Enums.DeviceActions;
using Siemens.Automation.PMC.Base.Properties;

namespace Siemens.Automation.PMC.Driver.PAC4200.Actions // namespace unchanged for reasons of compatibility
{
    // default action
    internal class ResetEventMemory : PAC4200DeviceAction
    {
        public static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public ResetEventMemory(string name, 
                                string localizedName, 
                                string menuName, 
                                DeviceActionTypeEnum type)
            : base(name, localizedName, menuName, type)
        {
        }

        /// <summary>
        /// Same as the other constructor, but also hands an explicit timeout to the base class.
        /// </summary>
        public ResetEventMemory(string name, 
                                string localizedName, 
                                string menuName, 
                                DeviceActionTypeEnum type, 
                                TimeSpan timeout)
            : base(name, localizedName, menuName, type, timeout)
        {
        }

        // performs action execution, returns execution result
        public override bool Execute()
        {
            // Both constants go unchanged to the base class's SendToDevice, and its boolean is
            // returned as is. No retry, logging or communication state change happens in this
            // method.
            return SendToDevice(60012, 815);
        }
    }
}
