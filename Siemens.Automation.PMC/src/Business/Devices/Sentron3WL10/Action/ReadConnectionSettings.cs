using Siemens.Automation.PMC.Controls;
using System;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WL10.Action
{
    /// <summary>
    /// Read out the connections setting via the device interface.
    /// </summary>
    public class ReadConnectionSettings : Sentron3WL10DeviceAction, IConnectionProperties
    {
        /// <summary>
        /// The logger is shared by all instances and passed to the read strategy.
        /// </summary>
        private static readonly log4net.ILog s_Logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Provides the connection properties to be read.
        /// </summary>
        public Func<PropertyGridProperties> ConnectionProperties
        {
            get;
            set;
        }

        /// <summary>
        /// Construct the action.
        /// </summary>
        /// <param name="device">Device class to use the action for.</param>
        /// <param name="actionText">Descriptive name for the action.</param>
        public ReadConnectionSettings(Device device, string actionText) : base(device, actionText)
        {
        }

        /// <summary>
        /// Implement / override action execution to perform the real action.
        /// </summary>
        public override void Execute()
        {
            // An empty property set means nothing is read and no strategy runs; a null delegate
            // throws here.
            if (this.ConnectionProperties.Invoke().Count == 0)
            {
                return;
            }
            // The delegate is invoked a second time, so the strategy receives a fresh set that may
            // differ from the one counted above.
            new ReadCommunicationPropertiesStrategy(this, s_Logger, this.ConnectionProperties.Invoke()).Execute();
        }
    }
}
