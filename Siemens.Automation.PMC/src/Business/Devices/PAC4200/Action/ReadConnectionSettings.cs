/*
 * Device action that reads a device's communication settings. Execute calls the
 * ConnectionProperties delegate to get property grid data. It then passes that data, the action
 * itself and the class logger to ReadCommunicationPropertiesStrategy, which does the reading.
 */
using log4net;
using Siemens.Automation.PMC.Controls;
using System;
using System.Reflection;

namespace Siemens.Automation.PMC.Business.Devices.PAC4200.Action
{
    public class ReadConnectionSettings : PAC4200DeviceAction, IConnectionProperties
    {
        private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public Func<PropertyGridProperties> ConnectionProperties { get; set; }

        public ReadConnectionSettings(Device device, string actionText)
            : base(device, actionText)
        {
            m_DontValidateOnIPCollision = false;
        }

        public override void Execute()
        {
            // ConnectionProperties is invoked here, so it must be assigned before Execute runs; an
            // unassigned delegate throws NullReferenceException.
            new ReadCommunicationPropertiesStrategy(this, s_Logger, ConnectionProperties()).Execute();
        }
    }
}
