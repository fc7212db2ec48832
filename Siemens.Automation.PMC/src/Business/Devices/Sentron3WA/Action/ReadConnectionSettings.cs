/*
 * Reads the device's communication settings through a ReadCommunicationPropertiesStrategy. The
 * strategy is given this action, the class logger and the property grid returned by
 * ConnectionProperties.
 */
using System;
using System.Reflection;
using log4net;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WA.Action
{
    public class ReadConnectionSettings : Sentron3WADeviceAction, IConnectionProperties
    {
        #region Fields

        private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        #region Properties

        /// <summary>
        /// Must be set before Execute, which invokes the delegate once per run; if it is null,
        /// Execute throws.
        /// </summary>
        public Func<PropertyGridProperties> ConnectionProperties { get; set; }

        #endregion

        #region Constructors

        public ReadConnectionSettings(Device device, string actionText)
            : base(device, actionText)
        {
            // Keeps IP-collision validation enabled for this action.
            m_DontValidateOnIPCollision = false;
        }

        #endregion

        public override void Execute()
        {
            // A new strategy is created on each Execute, so nothing is carried over between runs.
            var writeStrategy = new ReadCommunicationPropertiesStrategy(this, s_Logger, ConnectionProperties());
            writeStrategy.Execute();
        }
    }
}
