/*
 * Builds the 3WL's set of device actions: uploading and downloading the configuration,
 * auto-detecting RS485 settings, and changing the active connection. The constructor fills
 * deviceActions with one instance of each, keyed by the action's name. It then assigns menu
 * positions 1 to 4 by looking up those same keys, so the name strings passed to the constructors
 * and the ones in AssignMenuPositions must stay identical.
 */
using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Base.Driver.Util;
using Siemens.Automation.PMC.Base.Driver.Util.DeviceActions;
using Siemens.Automation.PMC.Base.Util;
using Siemens.Automation.PMC.Driver.Sentron3WL.Configuration;
using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.Functions;
using Siemens.Automation.PMC.Base.Datatypes.Enums.DeviceActions;
using Siemens.Automation.PMC.Base.Datatypes.Exceptions;
using Siemens.Automation.PMC.Base.Driver;
using Siemens.Automation.PMC.Base.InterfacesPure;
using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus;
using Siemens.Automation.PMC.Base.Datatypes.Drivers;
using Siemens.Automation.PMC.Base.Properties;
using log4net;
using Resources = Siemens.Automation.PMC.Properties.Resources;

namespace Siemens.Automation.PMC.Driver.Sentron3WL.Actions
{
    public class Sentron3WLActionProvider : DeviceActionProvider
    {
        public Sentron3WLActionProvider()
        {
            InitDeviceActions();
            AssignMenuPositions();
        }

        private void InitDeviceActions()
        {
            IDeviceAction _deviceAction = null;

            #region upload action
            DeviceActionParameter actionParams;
            OnlineHelpInfo onlineHelp = new OnlineHelpInfo();
            onlineHelp.Url = Siemens.Automation.PMC.Properties.Resources.strHelpFileName;
            onlineHelp.Keyword = Siemens.Automation.PMC.Properties.Resources.strDefaultHelpKey;
            _deviceAction = new ActionUploadDeviceConfig(
                                        "UploadConfiguration",
                                        Resources.cmdUploadConfiguration,
                                        Resources.menuDownloadConfiguration,
                                        DeviceActionTypeEnum.UploadConfiguration);
            // Upload gets two extra parameters, AddedModules and RemovedModules, with null values.
            // Parameters.Add creates new entries here, while the actions below set their existing
            // PasswordRequired entry through the indexer.
            actionParams = new DeviceActionParameter("AddedModules", null);
            _deviceAction.Parameters.Add("AddedModules", actionParams);
            actionParams = new DeviceActionParameter("RemovedModules", null);
            _deviceAction.Parameters.Add("RemovedModules", actionParams);
            deviceActions.Add(_deviceAction.Name, _deviceAction);
            #endregion

            #region download action
            _deviceAction = new ActionDownloadDeviceConfig("DownloadConfiguration",
                                Resources.cmdDownloadConfiguration, Resources.menuDownloadConfiguration,
                                DeviceActionTypeEnum.DownloadConfiguration);
            // Download is marked as needing a password; upload is not.
            _deviceAction.Parameters["PasswordRequired"].Value = true;
            deviceActions.Add(_deviceAction.Name, _deviceAction);
            #endregion


            #region AutoDectection of Comm.Parameters
            _deviceAction
                = new CommParamsAutoDectection("AutoDetectCommParameter",
                                          Resources.strAutoDectectCommParamsAction,
                                          Resources.strAutoDectectCommParamsMenu,
                                          DeviceActionTypeEnum.FindDevice,
                                          new TimeSpan(0, 3, 00) // timeout 3min
                                     );
            _deviceAction.Parameters["PasswordRequired"].Value = true;
            deviceActions.Add(_deviceAction.Name, _deviceAction);
            #endregion

            #region ChangeActiveConnection
            // Registered with the same FindDevice type as auto-detection, but with no timeout
            // argument.
            _deviceAction
                = new ChangeActiveConnAction("ChangeActiveConn",
                                          Resources.strChangeActiveConnAction,
                                          Resources.strChangeActiveConnMenu,
                                          DeviceActionTypeEnum.FindDevice);

            _deviceAction.Parameters["PasswordRequired"].Value = true;
            // The EthernetInterface and RS485Interface parameters start as null.
            // ChangeActiveConnAction.Execute itself reads its NewRS485Interface property.
            actionParams = new DeviceActionParameter("EthernetInterface", null);
            _deviceAction.Parameters.Add("EthernetInterface", actionParams);
            actionParams = new DeviceActionParameter("RS485Interface", null);
            _deviceAction.Parameters.Add("RS485Interface", actionParams);
            deviceActions.Add(_deviceAction.Name, _deviceAction);
            #endregion
        }


        private void AssignMenuPositions()
        {
            // Walks every registered action. Keys other than the four known names keep whatever
            // MenuPosition they already had.
            IEnumerator<KeyValuePair<string, IDeviceAction>> enumerator = deviceActions.GetEnumerator();
            while (enumerator.MoveNext())
            {
                string sKey = enumerator.Current.Key;

                if (sKey == "UploadConfiguration")
                    enumerator.Current.Value.MenuPosition = 1;
                else if (sKey == "DownloadConfiguration")
                    enumerator.Current.Value.MenuPosition = 2;
                else if (sKey == "AutoDetectCommParameter")
                    enumerator.Current.Value.MenuPosition = 3;
                else if (sKey == "ChangeActiveConn")
                    enumerator.Current.Value.MenuPosition = 4;
            }
        }
    }
}
