/*
 * Reads the device's communication settings by passing itself, its logger and the grid properties
 * from ConnectionProperties to a ReadCommunicationPropertiesStrategy. ConnectionProperties must be
 * assigned before Execute, because the delegate is invoked with no null check.
 */
namespace Siemens.Automation.PMC.Business.Devices.PAC3200.Action {
    using System;
    using System.Reflection;
    using log4net;
    using Siemens.Automation.PMC.Controls;

    public class ReadConnectionSettings : PAC3200DeviceAction, IConnectionProperties {
        private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public Func<PropertyGridProperties> ConnectionProperties { get; set; }

        public ReadConnectionSettings(Device device, string actionText) : base(device, actionText) {
            // Sets the inherited IP-collision flag to false for this read action.
            m_DontValidateOnIPCollision = false;
        }

        public override void Execute() {
            new ReadCommunicationPropertiesStrategy(this, s_Logger, ConnectionProperties()).Execute();
        }
    }
}
