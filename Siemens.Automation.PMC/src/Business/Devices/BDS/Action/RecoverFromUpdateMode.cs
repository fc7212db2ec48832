/*
 * Takes a device out of firmware update mode through an UpdateSnGDeviceFirmwareZip updater set up
 * for COM800 with BDS state objects. Validation succeeds only when IsUpdateMode reports update
 * mode, and that answer is kept in m_UpdateMode.
 */
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices.BDS.Action
{
    public class RecoverFromUpdateMode : BDSDeviceAction
    {
        private readonly UpdateSnGDeviceFirmwareZip m_Updater;

        private bool m_UpdateMode;

        public RecoverFromUpdateMode(Device device, string actionText) : base(device, actionText)
        {
            m_Updater = new UpdateSnGDeviceFirmwareZip(SystemFileDeviceIds.COM800, this, new BDSGlobalState(), new BDSFirmwareUpdateState(), new BDSFwVersion(this));
        }

        public override bool DeviceValidation()
        {
            m_UpdateMode = IsUpdateMode();
            return m_UpdateMode;
        }

        public override void Execute()
        {
            m_Updater.RecoverFromUpdateMode();
        }
    }
}
