using System;
using System.Reflection;
using log4net;
using Siemens.Automation.PMC.Controls;

namespace Siemens.Automation.PMC.Business.Devices.PAC2200.Action
{
    /// <summary>
    /// Reads the parameters the Communication view's grid shows from the device (its Upload).
    /// </summary>
    public class ReadConnectionSettings : PAC2200DeviceAction, IConnectionProperties
    {
        private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public Func<PropertyGridProperties> ConnectionProperties { get; set; }

        public ReadConnectionSettings(Device device, string actionText)
            : base(device, actionText)
        {
        }

        public override void Execute()
        {
            new ReadCommunicationPropertiesStrategy(this, s_Logger, ConnectionProperties()).Execute();
        }
    }
}
