using System;
using Siemens.Automation.PMC.Base.Datatypes.Enums.DeviceActions;
using Siemens.Automation.PMC.Base.Util;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Driver.PAC4200.Actions
{
    /// <summary>
    /// This action updates the device firmware: the file goes in the blocks of the bootloader update,
    /// the update command that follows them starts the firmware.
    /// </summary>
    internal class UpdateDeviceFirmwareAction : UpdateBootloaderFirmwareAction
    {
        public UpdateDeviceFirmwareAction(string name, string localizedName, string menuName, DeviceActionTypeEnum type)
            : base(name, localizedName, menuName, type)
        {
            updateCommand = 42422;
        }

        public UpdateDeviceFirmwareAction(string name, string localizedName, string menuName, DeviceActionTypeEnum type, TimeSpan timeout)
            : base(name, localizedName, menuName, type, timeout)
        {
            updateCommand = 42422;
        }

        protected override bool IsFileValid(string fileSource)
        {
            if (PmcCrc32.IsPAC4200FirmwareFileValid(fileSource))
                return true;
            Parameters["FeedbackInfoFail"].Value = Resources.strFirmewareIsNotValid;
            return false;
        }
    }
}
