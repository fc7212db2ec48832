/*
 * Writes the device configuration over HTTP in two phases. It first reads the active properties
 * whose names end in "_UUID" through a separate strategy, then writes every property that has an
 * HTTP write URL through the strategy created at construction. Afterwards the device's edit status
 * follows the action status: Modified when the status is problematic, Synchron otherwise.
 */
namespace Siemens.Automation.PMC.Business.Devices.BCM.Action
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using log4net;
    using Siemens.Automation.PMC.Business.Properties;
    using Siemens.Automation.PMC.Protocols.Parameter;
    using Siemens.Automation.PMC.Protocols;

    /// <summary>
    /// DeviceActionButton: Download Configuration
    /// </summary>
    public class DownloadConfiguration : BCMDeviceAction
    {
        private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly DeviceActionStrategy m_DownloadConfigurationStrategy;

        /// <summary>
        /// Initializes a new instance of the <see cref="DownloadConfiguration" /> class.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="actionText">The action text.</param>
        public DownloadConfiguration(Device device, string actionText)
            : base(device, actionText)
        {
            // Created once and reused on every Execute call, whereas the UUID read creates a fresh
            // strategy each time.
            m_DownloadConfigurationStrategy = new DownloadConfigurationStrategy(this, s_Logger, RequestTypeEnum.SingleWrite);
        }

        /// <summary>
        /// Inquires the confirmation from the user
        /// </summary>
        /// <returns>
        /// boolean - depends on user response
        /// </returns>
        protected override bool Confirmation()
        {
            return StandardConfirmation();
        }

        protected override bool PrepareCommunication()
        {
            ComInterfaceEnum = ComInterfaceEnum.Http;
            return true;
        }

        public override List<IDeviceProperty> GetDevicePropertiesToBeWritten()
        {
            // Drops properties without an HTTP write URL, because PrepareCommunication selects
            // HTTP as the only interface for this action.
            return base.GetDevicePropertiesToBeWritten().Where(x => !string.IsNullOrEmpty(x.HttpWriteUrl)).ToList();
        }

        public override void Execute()
        {
            var uuidProperties = new TrackableDeviceProperties(GetUUIDsToRead(), s_Logger);
            var trackableDeviceProperties = new TrackableDeviceProperties(GetDevicePropertiesToBeWritten(), s_Logger);

            var uuidStrategy = new DownloadConfigurationStrategy(this, s_Logger, RequestTypeEnum.SingleWrite);
            // The UUID read runs on its own strategy instance and finishes before the write phase
            // starts.
            uuidStrategy.DoLoad(RequestTypeEnum.Read, uuidProperties);

            m_DownloadConfigurationStrategy.DoLoad(RequestTypeEnum.SingleWrite, trackableDeviceProperties);

            // is needed to validate correct device configuration for file comparison when uploading.
            Device.EditStatus = Status.IsProblematic ? EditStatusEnum.Modified : EditStatusEnum.Synchron;
        }

        public virtual List<IDeviceProperty> GetUUIDsToRead()
        {
            // Selects by name suffix, so an active property named, for example, "Sensor1_UUID" is
            // read, while inactive ones are skipped.
            return Device.ParameterSetProperties.GetAll<IDeviceProperty>().Cast<IDeviceProperty>().Where(item => item.Name.EndsWith("_UUID") && item.Active).ToList();
        }
    }
}
