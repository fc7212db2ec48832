/*
 * Declares a device action type on top of DeviceAction that adds only two forwarding constructors.
 * It has no Execute override, so running it relies on the base class behaviour.
 */
using System.Reflection;
using Siemens.Automation.PMC.Base.Datatypes.Enums.DeviceActions;
using Siemens.Automation.PMC.Base.Driver.Util.DeviceActions;
using log4net;
using Siemens.Automation.PMC.Base.Driver;
using System;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Driver.PAC4200.Actions
{
	/// <summary>
	/// This action is used to update the firmware.
	/// </summary>
	internal class UpdateAction : DeviceAction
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
        /// Passes the names and action type unchanged to the base, which decides the timeout.
        /// </summary>
        public UpdateAction(string name, string localizedName, string menuName, DeviceActionTypeEnum type) : base(name, localizedName, menuName, type)
        {
        }


        /// <summary>
        /// Use this form when the action needs an explicit timeout.
        /// </summary>
        public UpdateAction(string name, string localizedName, string menuName, DeviceActionTypeEnum type, TimeSpan timeout) 
            : base(name, localizedName, menuName, type, timeout)
        {
        }
		#endregion		// Constructors



	}
}
