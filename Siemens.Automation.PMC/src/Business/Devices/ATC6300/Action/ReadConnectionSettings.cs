/*
 * Reads the device's communication settings by handing this action, the class logger and the
 * properties returned by the ConnectionProperties callback to ReadCommunicationPropertiesStrategy.
 */
using log4net;
using Siemens.Automation.PMC.Controls;
using System;
using System.Reflection;

namespace Siemens.Automation.PMC.Business.Devices.ATC6300.Action
{
    public class ReadConnectionSettings : ATC6300DeviceAction, IConnectionProperties
    {
        #region Variables
        private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #endregion Variables

        #region Public Functions
        /// <summary>
        /// Must be assigned before Execute, which invokes it directly, so a null delegate there
        /// throws a NullReferenceException.
        /// </summary>
        public Func<PropertyGridProperties> ConnectionProperties { get; set; }

        public ReadConnectionSettings(Device device, string actionText)
            : base(device, actionText)
        {
        }

        public override void Execute()
        {            
            // The callback runs once per Execute, so each run works on whatever it returns at that
            // moment.
            ReadCommunicationPropertiesStrategy strategy = new ReadCommunicationPropertiesStrategy(this, s_Logger, ConnectionProperties());
            strategy.Execute();
        }

        #endregion
    }
}
