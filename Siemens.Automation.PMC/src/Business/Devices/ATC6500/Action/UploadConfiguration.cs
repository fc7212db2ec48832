/*
 * Reads the configuration from the device into the program. Before the upload strategy runs,
 * Execute copies the version and device type values held by the action into the "Old" properties
 * and selects the expansion module entries that match the values reported for modules 1 to 3.
 * FinalizeAction lets the strategy finish before the base class finalizes.
 */
using System.Reflection;
using log4net;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Business.Devices.ATC6500.Action
{
    public class UploadConfiguration : ATC6500DeviceAction
    {
        private readonly DeviceActionStrategy m_UploadConfigurationStrategy;

        public UploadConfiguration(Device device, string actionText)
            : base(device, actionText)
        {
            m_UploadConfigurationStrategy = new UploadConfigurationStrategy(this, s_Logger);
        }

        protected override void FinalizeAction()
        {
            // The strategy finalizes first, so base finalization sees the state it leaves.
            m_UploadConfigurationStrategy.FinalizeAction();
            base.FinalizeAction();
        }

        public override void Execute()
        {
            // Written before the strategy runs, so the uploaded configuration sits next to the
            // revisions that were current when it was read.
            Device.ParameterSetProperties.Get<IProperty>("SoftwareRevisionOld").SetValueRaw(SoftwareVersion);
            Device.ParameterSetProperties.Get<IProperty>("HardwareRevisionOld").SetValueRaw(HardwareVersion);
            Device.ParameterSetProperties.Get<IProperty>("ParameterRevisionOld").SetValueRaw(ParameterVersion);
            Device.ParameterSetProperties.Get<IProperty>("TypeOfDeviceOld").SetValueRaw(TypeOfDevice);
            var expModuleProperty = Device.ParameterSetProperties.Get<IDeviceProperty>("DeviceExpansionModule1");
            // Entries are matched by the value's string form, e.g. a module value of 3 selects the
            // item whose value member is "3".
            expModuleProperty.SetDropDownValueRaw(expModuleProperty.GetFilteredDropDownCollection().FindItemByValueMember(DeviceExpansionModule1.ToString()));
            expModuleProperty = Device.ParameterSetProperties.Get<IDeviceProperty>("DeviceExpansionModule2");
            expModuleProperty.SetDropDownValueRaw(expModuleProperty.GetFilteredDropDownCollection().FindItemByValueMember(DeviceExpansionModule2.ToString()));
            expModuleProperty = Device.ParameterSetProperties.Get<IDeviceProperty>("DeviceExpansionModule3");
            expModuleProperty.SetDropDownValueRaw(expModuleProperty.GetFilteredDropDownCollection().FindItemByValueMember(DeviceExpansionModule3.ToString()));
            m_UploadConfigurationStrategy.Execute();
        }

        private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
