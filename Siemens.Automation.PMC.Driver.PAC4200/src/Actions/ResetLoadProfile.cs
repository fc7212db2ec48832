/*
 * Clears the device's load profile records with a single fixed write. Execute calls the inherited
 * SendToDevice with two constant numbers and returns its success flag. No value is computed at run
 * time, so every execution issues the same request.
 */
using System;
using System.Reflection;
using Siemens.Automation.PMC.Base.Datatypes.Enums.DeviceActions;
using log4net;
using Siemens.Automation.PMC.Base.Driver.Helpers.Converter;
using Siemens.Automation.PMC.Base.Datatypes.Enums;

namespace Siemens.Automation.PMC.Driver.PAC4200.Actions
{
    /// <summary>
    /// This action is used to reset the load profile records.
    /// </summary>
    internal class ResetLoadProfile : PAC4200DeviceAction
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
        /// Forwards the descriptive values unchanged to PAC4200DeviceAction, so the base decides
        /// the timeout.
        /// </summary>
        public ResetLoadProfile(string name, string localizedName, string menuName, DeviceActionTypeEnum type) : base(name, localizedName, menuName, type)
        {
        }

        /// <summary>
        /// Use this form when the action needs an explicit timeout.
        /// </summary>
        public ResetLoadProfile(string name, string localizedName, string menuName, DeviceActionTypeEnum type, TimeSpan timeout)
            : base(name, localizedName, menuName, type, timeout)
        {
        }
        
        #endregion		// Constructors

        #region Methods

        public override bool Execute()
        {
            // This calls a SendToDevice overload that takes two numbers, not the
            // register-plus-word-array form used for the clock. The overload, not this class,
            // gives each argument its role, so keep their order as is.
            return SendToDevice(0xEA6B, 0x32F);
        }


  
        #endregion		 //Methods
    }
}
