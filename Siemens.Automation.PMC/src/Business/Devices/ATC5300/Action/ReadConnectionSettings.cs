/*
 * Reads the device's communication settings by passing itself, its logger and the property grid
 * from ConnectionProperties to a ReadCommunicationPropertiesStrategy, which does the work.
 */
using System;

using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols.Modbus;
using log4net;


namespace Siemens.Automation.PMC.Business.Devices.ATC5300.Action
{
    public class ReadConnectionSettings : ATC5300DeviceAction, IConnectionProperties
    {
        private static readonly ILog s_Logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        public Func<PropertyGridProperties> ConnectionProperties { get; set; }

        public ReadConnectionSettings(Device device, string actionText) : base(device, actionText)
        {
        }

        public override void Execute()
        {
            // ConnectionProperties must be assigned before Execute runs, because the delegate is
            // invoked here without a null check.
            var strategy = new ReadCommunicationPropertiesStrategy(this, s_Logger, ConnectionProperties());
            strategy.Execute();
        }
    }
}
