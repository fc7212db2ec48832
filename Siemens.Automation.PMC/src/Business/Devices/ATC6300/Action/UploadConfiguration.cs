/*
 * Uploads an ATC6300 configuration through the shared UploadConfigurationStrategy, after first
 * recording what the connected device reports about itself. Execute stores the device's software,
 * hardware and parameter revisions and its device type in the Old properties. It also selects the
 * drop-down entries that match the reported expansion modules, and only then runs the strategy.
 * FinalizeAction lets the strategy finish before the base class does.
 */
using log4net;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Business.Devices.ATC6300.Action
{
    public class UploadConfiguration : ATC6300DeviceAction
    {
        private readonly DeviceActionStrategy m_UploadConfigurationStrategy;
        /// <summary>
        /// One logger for the class, named after the declaring type and handed to the strategy so
        /// that its messages appear under UploadConfiguration.
        /// </summary>
        private static readonly ILog s_Logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public UploadConfiguration(Device device, string actionText) : base(device, actionText)
        {
            m_UploadConfigurationStrategy = new UploadConfigurationStrategy(this, s_Logger);
        }

        protected override void FinalizeAction()
        {
            m_UploadConfigurationStrategy.FinalizeAction();
            base.FinalizeAction();
        }

        public override void Execute()
        {
            // Get Software, Hardware and Parameter revision of selected device and save it in properties
            Device.ParameterSetProperties.Get<IProperty>("SoftwareRevisionOld").SetValueRaw(SoftwareVersion);
            Device.ParameterSetProperties.Get<IProperty>("HardwareRevisionOld").SetValueRaw(HardwareVersion);
            Device.ParameterSetProperties.Get<IProperty>("ParameterRevisionOld").SetValueRaw(ParameterVersion);
            Device.ParameterSetProperties.Get<IProperty>("TypeOfDeviceOld").SetValueRaw(TypeOfDevice);

            IDeviceProperty devicePropertyExpansionModule1 = Device.ParameterSetProperties.Get<IDeviceProperty>("DeviceExpansionModule1");
            // The module value is matched by its string form against the value member of the
            // filtered drop-down items, and the matching item is set raw.
            devicePropertyExpansionModule1.SetDropDownValueRaw(
                devicePropertyExpansionModule1.GetFilteredDropDownCollection()
                    .FindItemByValueMember(DeviceExpansionModule1.ToString()));

            IDeviceProperty devicePropertyExpansionModule2 = Device.ParameterSetProperties.Get<IDeviceProperty>("DeviceExpansionModule2");
            devicePropertyExpansionModule2.SetDropDownValueRaw(
                devicePropertyExpansionModule2.GetFilteredDropDownCollection()
                    .FindItemByValueMember(DeviceExpansionModule2.ToString()));

            m_UploadConfigurationStrategy.Execute();
        }
    }
}
