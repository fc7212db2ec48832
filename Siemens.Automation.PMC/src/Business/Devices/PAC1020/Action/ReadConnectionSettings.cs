/*
 * Reads the device's communication settings by passing this action, a class-level logger and the
 * grid properties built by the ConnectionProperties callback to a
 * ReadCommunicationPropertiesStrategy.
 */
using log4net;
using System;
using System.Reflection;
using Siemens.Automation.PMC.Controls;

namespace Siemens.Automation.PMC.Business.Devices.PAC1020.Action
{
    public class ReadConnectionSettings : PAC1020DeviceAction, IConnectionProperties
    {
        private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public ReadConnectionSettings(Device device, string actionText) : base(device, actionText)
        {
        }

        public override void Execute()
        {
            // ConnectionProperties must be set before Execute runs, because the delegate is
            // invoked here.
            new ReadCommunicationPropertiesStrategy(this, s_Logger, ConnectionProperties()).Execute();
        }

        public Func<PropertyGridProperties> ConnectionProperties { get; set; }
    }
}
