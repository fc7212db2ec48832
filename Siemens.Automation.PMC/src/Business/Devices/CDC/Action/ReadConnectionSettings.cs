using System;
using Protocol = Siemens.Automation.PMC.Protocols.Parameter;

namespace Siemens.Automation.PMC.Business.Devices.CDC.Action
{
    /// <summary>
    ///  Action that read comunnication setting of device
    /// </summary>
    public class ReadConnectionSettings : CDCDeviceAction, IConnectionProperties
    {
        /// <summary>
        /// One logger is shared by all instances and named after this class, and it is handed to
        /// the read strategy.
        /// </summary>
        private static readonly log4net.ILog s_Logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        #region IConnectionProperties members
        /// <summary>
        /// Set this delegate in order to substitute the default PropertyGridProperties.
        /// </summary>
        public Func<Controls.PropertyGridProperties> ConnectionProperties { get; set; }
        #endregion


        public ReadConnectionSettings(Device device, string actionText)
            : base(device, actionText)
        { }


        #region Threaded DeviceAction
        /// <summary>
        /// Reads the communication properties of the device.
        /// </summary>
        public override void Execute()
        {
            // ConnectionProperties is invoked here without a check, so it has to be set before
            // Execute or this call throws.
            new ReadCommunicationPropertiesStrategy(this, s_Logger, ConnectionProperties()).Execute();
        }
        #endregion
    }
}
