/*
 * Reads the device's communication settings by passing this action, a class-wide logger and a
 * caller-supplied property set to ReadCommunicationPropertiesStrategy.
 */
using System.Reflection;
using log4net;
using Siemens.Automation.PMC.Controls;

namespace Siemens.Automation.PMC.Business.Devices.PAC3120.Action
{
    public class ReadConnectionSettings : PAC3120DeviceAction, IConnectionProperties
    {
        private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Must be assigned before Execute runs, because Execute calls it on every run to get the
        /// property set.
        /// </summary>
        public System.Func<PropertyGridProperties> ConnectionProperties { get; set; }


        public ReadConnectionSettings(Device device, string actionText) : base(device, actionText)
        { }

        public override void Execute()
        {
            new ReadCommunicationPropertiesStrategy(this, s_Logger, ConnectionProperties()).Execute();
        }
    }
}
