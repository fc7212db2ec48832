/*
 * Writes the device's pending configuration to a BDS device with single-write requests after a
 * write-protection check. The device's edit status is then set according to whether the action
 * status reports a problem.
 */
using log4net;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Protocols.Parameter;
using System.Reflection;

namespace Siemens.Automation.PMC.Business.Devices.BDS.Action
{
    public class DownloadConfiguration : BDSDeviceAction
    {
        private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private readonly DeviceActionStrategy m_DownloadConfigurationStrategy;

        public DownloadConfiguration(Device device, string actionText) : base(device, actionText)
        {
            m_DownloadConfigurationStrategy = new DownloadConfigurationStrategy(this, s_Logger, RequestTypeEnum.SingleWrite);
        }

        protected override bool Confirmation()
        {
            return StandardConfirmation();
        }

        public override void Execute()
        {
            // When write protection blocks the download, nothing is sent and EditStatus is left as
            // it was.
            if (!CheckWriteProtection())
            {
                return;
            }

            var trackableDeviceProperties = new TrackableDeviceProperties(GetDevicePropertiesToBeWritten(), s_Logger);

            m_DownloadConfigurationStrategy.DoLoad(RequestTypeEnum.SingleWrite, trackableDeviceProperties);

            // A problematic status leaves the device Modified, so the unwritten changes stay
            // flagged; otherwise it is marked Synchron.
            Device.EditStatus = Status.IsProblematic ? EditStatusEnum.Modified : EditStatusEnum.Synchron;
        }
    }
}
