using System.Collections.Generic;
using System.Globalization;
using Siemens.Automation.PMC.Base.Datatypes.Drivers;
using Siemens.Automation.PMC.Base.Datatypes.Enums.DeviceActions;
using Siemens.Automation.PMC.Base.Driver.Util.DeviceActions;
using Siemens.Automation.PMC.Base.Interfaces;
using Siemens.Automation.PMC.Base.Driver.Util;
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
        /// The actions PAC3200S_Online prepares and executes, each under the name the workbench's
        /// device menu and strategies know it by, with the parameters they read and set.
        /// </summary>
        public void GenerateAllActions()
        {
            deviceActions.Clear();
            Add("Connect", "Connect", "Connect", DeviceActionTypeEnum.Connect, DeviceActionParamNames.CalibrationMode);
            Add("Disconnect", "Disconnect", "Disconnect", DeviceActionTypeEnum.Disconnect);
            Add("UploadConfiguration", Resources.strUploadConfigurationAction, Resources.strUploadConfigurationMenu, DeviceActionTypeEnum.UploadConfiguration, DeviceActionParamNames.AddedModules, DeviceActionParamNames.RemovedModules);
            Add("DownloadConfiguration", Resources.strDownloadConfigurationAction, Resources.strDownloadConfigurationMenu, DeviceActionTypeEnum.DownloadConfiguration);
            Add("DeviceInfo", Resources.strDeviceInfoAction, Resources.strDeviceInfoAction, DeviceActionTypeEnum.Simple, DeviceActionParamNames.DeviceInfoParameters);
            Add("DeviceStateAndDiagnostics", Resources.strDeviceStateAndDiagnosticsAction, Resources.strDeviceStateAndDiagnosticsAction, DeviceActionTypeEnum.Simple, DeviceActionParamNames.DeviceInfoParameters);
            Add("ResetMaximums", Resources.strResetMaximaAction, Resources.strResetMaximaMenu, DeviceActionTypeEnum.ResetValues);
            Add("ResetMinimums", Resources.strResetMinimaAction, Resources.strResetMinimaMenu, DeviceActionTypeEnum.ResetValues);
            Add("ResetCounters", Resources.strResetEnergyCountersAction, Resources.strResetEnergyCountersMenu, DeviceActionTypeEnum.ResetValues);
            Add("ResetPassword", Resources.strChangePasswordAction, Resources.strChangePasswordMenu, DeviceActionTypeEnum.Set, DeviceActionParamNames.NewPassword);
            Add("FirmwareUpdate", Resources.strFirmwareUpdateAction, Resources.strFirmwareUpdateMenu, DeviceActionTypeEnum.FileDownload, DeviceActionParamNames.NewFilePath, DeviceActionParamNames.DeviceFirmwareBootloderVersion, DeviceActionParamNames.CurrentDeviceConfig);
            Add("BootloaderUpdate", Resources.strBootloaderUpdateAction, Resources.strBootloaderUpdateMenu, DeviceActionTypeEnum.BootloaderDownload, DeviceActionParamNames.NewFilePath, DeviceActionParamNames.DeviceFirmwareBootloderVersion, DeviceActionParamNames.CurrentDeviceConfig);
        }

        private void Add(string name, string localizedName, string menuName, DeviceActionTypeEnum type, params string[] parameters)
        {
            DeviceAction action = new DeviceAction(name, localizedName, menuName, type);
            foreach (string parameter in parameters)
                action.Parameters.Add(parameter, new DeviceActionParameter(parameter, null));
            deviceActions.Add(action);
        }

        /// <summary>
        /// Each action is prepared and executed by the config's online device.
        /// </summary>
        public IEnumerator<IDeviceAction> GetActions()
        {
            foreach (DeviceAction action in deviceActions)
                action.OnlineDevice = (OnlineDevice)config.OnlineDevice;
            return deviceActions.GetEnumerator();
        }

        public IEnumerator<IDeviceAction> GetActionsByType(DeviceActionTypeEnum type)
        {
            GetActions();
            return deviceActions.FindAll(a => a.Type == type).GetEnumerator();
        }

        public CultureInfo CultureInfo
        {
            get { return cultureInfo; }
            set { cultureInfo = value; }
        }
    }
}
