using System.Collections.Generic;
using System.Globalization;
using Siemens.Automation.PMC.Base.Datatypes.Drivers;
using Siemens.Automation.PMC.Base.Datatypes.Enums.DeviceActions;
using Siemens.Automation.PMC.Base.Driver.Util.DeviceActions;
using Siemens.Automation.PMC.Base.Interfaces;
using Siemens.Automation.PMC.Driver.PAC3200.Actions;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Driver.PAC3200
{
    /// <summary>
    /// The actions of a PAC3200, under the names PAC3200S_Online prepares and executes.
    /// </summary>
    public class PAC3200SDeviceActionProvider : IDeviceActionProvider
    {
        private readonly PAC3200Config config;
        private readonly List<IDeviceAction> deviceActions = new List<IDeviceAction>();
        private CultureInfo cultureInfo = CultureInfo.CurrentUICulture;

        public PAC3200SDeviceActionProvider(PAC3200Config config)
        {
            this.config = config;
        }

        /// <summary>
        /// Upload, download, device info and state, then the reset, access protection and update
        /// menus with their sub-actions.
        /// </summary>
        public void GenerateAllActions()
        {
            deviceActions.Clear();
            deviceActions.Add(new DeviceAction("UploadConfiguration", Resources.strUploadConfigurationAction, Resources.strUploadConfigurationMenu, DeviceActionTypeEnum.UploadConfiguration));
            deviceActions.Add(new DeviceAction("DownloadConfiguration", Resources.strDownloadConfigurationAction, Resources.strDownloadConfigurationMenu, DeviceActionTypeEnum.DownloadConfiguration));
            deviceActions.Add(new DeviceAction("DeviceInfo", Resources.strDeviceInfoAction, Resources.strDeviceInfoAction, DeviceActionTypeEnum.Simple));
            deviceActions.Add(new DeviceAction("DeviceStateAndDiagnostics", Resources.strDeviceStateAndDiagnosticsAction, Resources.strDeviceStateAndDiagnosticsAction, DeviceActionTypeEnum.Simple));

            DeviceAction reset = new ResetMenuAction("Reset", Resources.strResetMenuAction, Resources.strResetMenuAction, DeviceActionTypeEnum.Set);
            reset.SubActions.Add("ResetDevice", new ResetDeviceAction("ResetDevice", Resources.strDeviceResetAction, Resources.strDeviceResetMenu, DeviceActionTypeEnum.ResetValues));
            reset.SubActions.Add("ResetMaximums", new ResetMaxValuesAction("ResetMaximums", Resources.strResetMaximaAction, Resources.strResetMaximaMenu, DeviceActionTypeEnum.ResetValues));
            reset.SubActions.Add("ResetMinimums", new ResetMinValuesAction("ResetMinimums", Resources.strResetMinimaAction, Resources.strResetMinimaMenu, DeviceActionTypeEnum.ResetValues));
            reset.SubActions.Add("ResetCounters", new ResetEnergyCounterAction("ResetCounters", Resources.strResetEnergyCountersAction, Resources.strResetEnergyCountersMenu, DeviceActionTypeEnum.ResetValues));
            deviceActions.Add(reset);

            DeviceAction access = new AccessProtectionMenuAction("AccessProtection", Resources.strAccessProtectionMenuAction, Resources.strAccessProtectionMenuAction, DeviceActionTypeEnum.Set);
            DeviceAction password = new DeviceAction("ResetPassword", Resources.strChangePasswordAction, Resources.strChangePasswordMenu, DeviceActionTypeEnum.Set);
            password.Parameters.Add("NewPassword", new DeviceActionParameter("NewPassword", null));
            access.SubActions.Add(password.Name, password);
            deviceActions.Add(access);

            DeviceAction update = new UpdateMenuAction("Update", Resources.strUpdateMenuAction, Resources.strUpdateMenuAction, DeviceActionTypeEnum.Set);
            update.SubActions.Add("FirmwareUpdate", new UpdateDeviceFirmwareAction("FirmwareUpdate", Resources.strFirmwareUpdateAction, Resources.strFirmwareUpdateMenu, DeviceActionTypeEnum.FileDownload));
            update.SubActions.Add("BootloaderUpdate", new UpdateBootloaderFirmwareAction("BootloaderUpdate", Resources.strBootloaderUpdateAction, Resources.strBootloaderUpdateMenu, DeviceActionTypeEnum.BootloaderDownload));
            deviceActions.Add(update);
        }

        public IEnumerator<IDeviceAction> GetActions()
        {
            return deviceActions.GetEnumerator();
        }

        public IEnumerator<IDeviceAction> GetActionsByType(DeviceActionTypeEnum type)
        {
            return deviceActions.FindAll(a => a.Type == type).GetEnumerator();
        }

        public CultureInfo CultureInfo
        {
            get { return cultureInfo; }
            set { cultureInfo = value; }
        }
    }
}
