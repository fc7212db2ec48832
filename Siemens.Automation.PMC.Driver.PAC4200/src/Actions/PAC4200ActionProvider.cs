/*
 * Declares the PAC4200 driver's device actions as a two-level tree and gives each entry a menu
 * position. The constructor first fills the inherited deviceActions dictionary through
 * GenerateAllActions, then calls AssignMenuPositions. That method walks the dictionary and every
 * non-empty SubActions dictionary and numbers entries by name in SetMenuItemPosition. The top
 * level holds upload, download, four single actions, two separators and three submenu parents
 * (Reset, AccessProtection, Update), whose children live in the parent's SubActions. One
 * OnlineHelpInfo, built at the start, becomes the PasswordHelp value of every non-separator
 * action.
 */
using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Base.Driver.Util;
using Siemens.Automation.PMC.Base.Driver;
using Siemens.Automation.PMC.Base.Driver.Util.DeviceActions;
using Siemens.Automation.PMC.Base.Datatypes.Drivers;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Enums.DeviceActions;
using Siemens.Automation.PMC.Base.InterfacesPure;
using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus;
using Siemens.Automation.PMC.Base.Util;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Driver.PAC4200.Actions
{
    /// <summary>
	/// Class which provides the actions for the PAC4200 driver.
	/// </summary>
	public class PAC4200ActionProvider : DeviceActionProvider
    {
        #region c'tors

        /// <summary>
        /// Initializes a new instance of the <see cref="PAC4200ActionProvider"/> class.
        /// </summary>
        public PAC4200ActionProvider()
        {
            // Must run before AssignMenuPositions, which only numbers actions already present in
            // deviceActions.
            GenerateAllActions();
            // Starts at the top-level dictionary; the method recurses into submenus itself.
            AssignMenuPositions(deviceActions);
        }

        #endregion //c'tors

        #region private methods

        /// <summary>
        /// Generates all actions.
        /// Action hierarchy:
        ///     UploadConfiguration
        ///     DownloadConfiguration
        ///     --------------------------------------
        ///     Messages
        ///     LoadProfile
        ///     ChangeActiveConn
        ///     SetDateTime
        ///     --------------------------------------
        ///     Reset
        ///         + Reset device (to factory default)
        ///         + Reset device
        ///         + Reset max values
        ///         + Reset min values
        ///         + Reset energy counters
        ///         + Reset load profile
        ///         + Reset event memory
        ///     Access protection
        ///        + Enable / Disable password
        ///        + Change password (with new password as param)
        ///     Update
        ///         + Firmware Update
        ///         + Bootloader Update
        ///         + Profibus module firmware update
        ///         + Language Update
        /// </summary>
        private void GenerateAllActions()
        {
            // ds is reused for each leaf action. rst, acp and upd hold the three submenu parents
            // while their children are added.
            IDeviceAction ds = null;
            IDeviceAction rst = null;
            IDeviceAction upd = null;
            IDeviceAction acp = null;
            DeviceActionParameter parm;

            // Built once here and assigned to the PasswordHelp parameter of each non-separator
            // action below.
            OnlineHelpInfo help = new OnlineHelpInfo();
            help.Url = Resources.strHelpFileName;
            help.Keyword = Resources.strDefaultHelpKey;

            // Upload Configuration
            ds = new PAC4200.Actions.UploadConfigurationAction(
                "UploadConfiguration",
                Resources.strUploadConfigurationAction, 
                Resources.strUploadConfigurationMenu, 
                DeviceActionTypeEnum.UploadConfiguration,
                new TimeSpan(0, 1, 0));
            // PasswordHelp is set through the indexer, while AddedModules and RemovedModules are
            // registered with Add and a null value. Upload gets a one-minute timeout, TimeSpan(0,
            // 1, 0), and no PasswordRequired assignment.
            ds.Parameters["PasswordHelp"].Value = help;
            parm = new DeviceActionParameter("AddedModules", null);
            ds.Parameters.Add("AddedModules", parm);
            parm = new DeviceActionParameter("RemovedModules", null);
            ds.Parameters.Add("RemovedModules", parm);
            // Keyed by the action's Name. Add on an IDictionary throws ArgumentException for an
            // existing key, so each name must be unique at its level.
            deviceActions.Add(ds.Name, ds);

            // Download Configuration
            ds = new PAC4200.Actions.DownloadConfigurationAction(
                "DownloadConfiguration",
                Resources.strDownloadConfigurationAction, 
                Resources.strDownloadConfigurationMenu,
                DeviceActionTypeEnum.DownloadConfiguration,
                new TimeSpan(0, 1, 0));
            // Also one minute, TimeSpan(0, 1, 0), but unlike upload the download sets
            // PasswordRequired to true.
            ds.Parameters["PasswordHelp"].Value = help;
            ds.Parameters["PasswordRequired"].Value = true;
            deviceActions.Add(ds.Name, ds);

            // Separator 1
            ds = new DeviceAction(
                "Separator1",
                string.Empty,
                string.Empty,
                DeviceActionTypeEnum.Separator);
            // Separators have empty action and menu texts, no help value, and PasswordRequired
            // false.
            ds.Parameters["PasswordRequired"].Value = false;
            deviceActions.Add(ds.Name, ds);
            ds.Parameters["PasswordRequired"].Value = false;

            // Messages
            ds = new PAC4200.Actions.MessagesAction(
                "Messages", 
                Resources.strMessagesAction, 
                Resources.strMessagesMenu, 
                DeviceActionTypeEnum.Set,
                new TimeSpan(0, 10, 0));
            // Messages has the top level's longest timeout, TimeSpan(0, 10, 0), ten minutes, plus
            // a NewFilePath parameter that starts as null.
            ds.Parameters["PasswordHelp"].Value = help;
            parm = new DeviceActionParameter("NewFilePath", null);
            ds.Parameters.Add("NewFilePath", parm);
            ds.Parameters["PasswordRequired"].Value = true;
            deviceActions.Add(ds.Name, ds);

            // Load profile
            ds = new PAC4200.Actions.LoadProfileAction(
                "LoadProfile", 
                Resources.strLoadProfileAction, 
                Resources.strLoadProfileMenu, 
                DeviceActionTypeEnum.Set);
            // Same NewFilePath parameter as Messages, but the constructor is called without a
            // timeout argument.
            ds.Parameters["PasswordHelp"].Value = help;
            parm = new DeviceActionParameter("NewFilePath", null);
            ds.Parameters.Add("NewFilePath", parm);
            ds.Parameters["PasswordRequired"].Value = true;
            deviceActions.Add(ds.Name, ds);

            // Change active connection
            ds = new PAC4200.Actions.ChangeActiveConnAction(
                "ChangeActiveConn", 
                Resources.strChangeActiveConnAction, 
                Resources.strChangeActiveConnMenu, 
                DeviceActionTypeEnum.Set);
            ds.Parameters["PasswordHelp"].Value = help;
            // Password settings are made before the interface parameters are added; the action is
            // stored only after both.
            ds.Parameters["PasswordRequired"].Value = true;
            
            // RS-485 & Ethernet interface as params
            parm = new DeviceActionParameter("EthernetInterface", null);
            // Each interface is a separate parameter with a null starting value, looked up by its
            // exact key string.
            ds.Parameters.Add("EthernetInterface", parm);
            parm = new DeviceActionParameter("RS485Interface", null);
            ds.Parameters.Add("RS485Interface", parm);
            deviceActions.Add(ds.Name, ds);

            // Set clock action
            ds = new DateTimeSettingAction(
                "SetDateTime",
                Resources.strDateTimeSettingAction,
                Resources.strDateTimeSettingMenu,
                DeviceActionTypeEnum.Set);
            // Gets help and a required password like the other Set actions, and no timeout
            // argument.
            ds.Parameters["PasswordHelp"].Value = help;
            ds.Parameters["PasswordRequired"].Value = true;
            deviceActions.Add(ds.Name, ds);

            // Separator 2
            ds = new DeviceAction(
                "Separator2",
                string.Empty,
                string.Empty,
                DeviceActionTypeEnum.Separator);
            // Second separator; it takes position 10 later, between SetDateTime and Reset.
            ds.Parameters["PasswordRequired"].Value = false;
            deviceActions.Add(ds.Name, ds);

            // Main menu item "Reset"
            rst = new ResetAction(
                "Reset",
                Resources.strResetAction,
                Resources.strResetAction,
                DeviceActionTypeEnum.Set);
            // The Reset parent gets help but no PasswordRequired assignment, and uses
            // strResetAction for both action and menu text. Its children go into rst.SubActions,
            // not deviceActions.
            rst.Parameters["PasswordHelp"].Value = help;

            // Every reset child uses DeviceActionTypeEnum.ResetValues and sets PasswordRequired to
            // true.
            ds = new ResetFactoryDefaultsAction(
                "DeviceResetToFactoryDefaults",
                Resources.strDeviceResetToFactoryDefaultsAction,
                Resources.strDeviceResetToFactoryDefaultsMenu,
                DeviceActionTypeEnum.ResetValues);
            ds.Parameters["PasswordHelp"].Value = help;
            ds.Parameters["PasswordRequired"].Value = true;
            rst.SubActions.Add(ds.Name, ds);

            // ResetDevice is the only reset child given a timeout, one minute.
            ds = new ResetDeviceAction(
                "ResetDevice",
                Resources.strDeviceResetAction,
                Resources.strDeviceResetMenu,
                DeviceActionTypeEnum.ResetValues,
                new TimeSpan(0, 1, 0));
            ds.Parameters["PasswordHelp"].Value = help;
            ds.Parameters["PasswordRequired"].Value = true;
            rst.SubActions.Add(ds.Name, ds);

            ds = new ResetMaxValuesAction(
                "ResetMaximums",
                Resources.strResetMaximaAction,
                Resources.strResetMaximaMenu,
                DeviceActionTypeEnum.ResetValues);
            ds.Parameters["PasswordHelp"].Value = help;
            ds.Parameters["PasswordRequired"].Value = true;
            rst.SubActions.Add(ds.Name, ds);

            ds = new ResetMinValuesAction(
                "ResetMinimums",
                Resources.strResetMinimaAction,
                Resources.strResetMinimaMenu,
                DeviceActionTypeEnum.ResetValues);
            ds.Parameters["PasswordHelp"].Value = help;
            ds.Parameters["PasswordRequired"].Value = true;
            rst.SubActions.Add(ds.Name, ds);

            // Reset Energy Counters
            ds = new ResetEnergyCounterAction(
                "ResetEnergyCounters",
                Resources.strResetEnergyCountersAction,
                Resources.strResetEnergyCountersMenu,
                DeviceActionTypeEnum.ResetValues);
            ds.Parameters["PasswordHelp"].Value = help;
            ds.Parameters["PasswordRequired"].Value = true;
            rst.SubActions.Add(ds.Name, ds);


            // Reset Load Profile
            ds = new ResetLoadProfile(
                "ResetLoadProfile",
                Resources.strResetLoadProfileAction,
                Resources.strResetLoadProfileMenu,
                DeviceActionTypeEnum.ResetValues);
            ds.Parameters["PasswordHelp"].Value = help;
            ds.Parameters["PasswordRequired"].Value = true;
            // Reset Load Profile and Reset Event Memory go into the same SubActions dictionary, so
            // their names must differ from the other reset children.
            rst.SubActions.Add(ds.Name, ds);

            // RESET EVENT MEMORY
            ds = new ResetEventMemory(
                "ResetEventMemory",
                Resources.strResetEventMemoryAction,
                Resources.strResetEventMemoryMenu,
                DeviceActionTypeEnum.ResetValues);
            ds.Parameters["PasswordHelp"].Value = help;
            ds.Parameters["PasswordRequired"].Value = true;
            rst.SubActions.Add(ds.Name, ds);

            // Stored after all seven children. AssignMenuPositions later numbers them 1 to 7
            // inside this submenu.
            deviceActions.Add(rst.Name, rst);

            // Main menu item "Access Protection"
            acp = new AccessProtectionMenuAction(
                "AccessProtection",
                Resources.strAccessProtectionMenuAction,
                Resources.strAccessProtectionMenuAction,
                DeviceActionTypeEnum.Set);
            // Like Reset, the AccessProtection parent gets help but no PasswordRequired
            // assignment.
            acp.Parameters["PasswordHelp"].Value = help;

            // Both access protection children use DeviceActionTypeEnum.ResetValues and require a
            // password.
            ds = new EnableDisablePasswordAction(
                "EnableDisablePassword",
                Resources.strEnableDisablePasswordAction,
                Resources.strEnableDisablePasswordMenu,
                DeviceActionTypeEnum.ResetValues);
            ds.Parameters["PasswordHelp"].Value = help;
            ds.Parameters["PasswordRequired"].Value = true;
            acp.SubActions.Add(ds.Name, ds);

            ds = new ChangePasswordAction(
                "ChangePassword",
                Resources.strResetPasswordAction,
                Resources.strResetPasswordMenu,
                DeviceActionTypeEnum.ResetValues);
            ds.Parameters["PasswordHelp"].Value = help;
            
            // NewPassword starts as null; it is added after PasswordHelp is set and before
            // PasswordRequired.
            parm = new DeviceActionParameter("NewPassword", null);
            ds.Parameters.Add("NewPassword", parm);
            
            ds.Parameters["PasswordRequired"].Value = true;
            acp.SubActions.Add(ds.Name, ds);

            // Stored after its two children, which are numbered 1 and 2 inside this submenu.
            deviceActions.Add(acp.Name, acp);

            // Main menu item "Update"
            upd = new DeviceAction(
                "Update",
                Resources.strUpdateAction,
                Resources.strUpdateAction,
                DeviceActionTypeEnum.Set);
            // Update is a plain DeviceAction that serves as the parent of the four update entries.
            upd.Parameters["PasswordHelp"].Value = help;

            // The Firmware Update menu item
            ds = new PAC4200.Actions.UpdateDeviceFirmwareAction(
                "FirmwareUpdate", 
                Resources.strFirmwareUpdateAction, 
                Resources.strFirmwareUpdateMenu, 
                DeviceActionTypeEnum.FileDownload,
                new TimeSpan(0, 10, 0));
            // Firmware update has a ten-minute timeout and three null parameters (NewFilePath,
            // DeviceFirmwareBootloderVersion and CurrentDeviceConfig), matched by these exact key
            // strings.
            ds.Parameters["PasswordHelp"].Value = help;
            parm = new DeviceActionParameter("NewFilePath", null);
            ds.Parameters.Add("NewFilePath", parm);
            parm = new DeviceActionParameter("DeviceFirmwareBootloderVersion", null);
            ds.Parameters.Add("DeviceFirmwareBootloderVersion", parm);
            parm = new DeviceActionParameter("CurrentDeviceConfig", null);
            ds.Parameters.Add("CurrentDeviceConfig", parm);
            ds.Parameters["PasswordRequired"].Value = true;
            upd.SubActions.Add(ds.Name, ds);

             // The Bootloader Update menu item
            ds = new UpdateBootloaderFirmwareAction(
                "BootloaderUpdate", 
                Resources.strBootloaderUpdateAction, 
                Resources.strBootloaderUpdateMenu, 
                DeviceActionTypeEnum.BootloaderDownload,
                new TimeSpan(0, 10, 0));
            // Bootloader update uses DeviceActionTypeEnum.BootloaderDownload with the same three
            // parameters and ten-minute timeout as the firmware update.
            ds.Parameters["PasswordHelp"].Value = help;
            parm = new DeviceActionParameter("NewFilePath", null);
            ds.Parameters.Add("NewFilePath", parm);
            parm = new DeviceActionParameter("DeviceFirmwareBootloderVersion", null);
            ds.Parameters.Add("DeviceFirmwareBootloderVersion", parm);
            parm = new DeviceActionParameter("CurrentDeviceConfig", null);
            ds.Parameters.Add("CurrentDeviceConfig", parm);
            ds.Parameters["PasswordRequired"].Value = true;
            upd.SubActions.Add(ds.Name, ds);

            // The Profibus Module Update menu item
            ds = new UpdateProfibusModuleFirmwareAction(
                "FirmwareUpdateSlot1", 
                Resources.strFirmwareUpdateSlot1Action, 
                Resources.strFirmwareUpdateSlot1Menu, 
                DeviceActionTypeEnum.FileDownload,
                new TimeSpan(0, 30, 0));
            // The Profibus module update allows TimeSpan(0, 30, 0), thirty minutes, the longest
            // timeout here. It also carries AddedModules and RemovedModules, as
            // UploadConfiguration does.
            ds.Parameters["PasswordHelp"].Value = help;
            parm = new DeviceActionParameter("NewFilePath", null);
            ds.Parameters.Add("NewFilePath", parm);
            parm = new DeviceActionParameter("DeviceFirmwareBootloderVersion", null);
            ds.Parameters.Add("DeviceFirmwareBootloderVersion", parm);
            parm = new DeviceActionParameter("AddedModules", null);
            ds.Parameters.Add("AddedModules", parm);
            parm = new DeviceActionParameter("RemovedModules", null);
            ds.Parameters.Add("RemovedModules", parm);
            parm = new DeviceActionParameter("CurrentDeviceConfig", null);
            ds.Parameters.Add("CurrentDeviceConfig", parm);
            ds.Parameters["PasswordRequired"].Value = true;
            upd.SubActions.Add(ds.Name, ds);

            // The New Language Update menu item
            ds = new UpdateLanguageAction(
                "LanguageModuleUpdate", 
                Resources.strLanguageUpdateAction, 
                Resources.strLanguageUpdateMenu, 
                DeviceActionTypeEnum.LanguageDownload,
                new TimeSpan(0, 10, 0));
            // Language update carries the same three parameters and ten-minute timeout, but
            // PasswordRequired is not assigned for it.
            ds.Parameters["PasswordHelp"].Value = help;
            parm = new DeviceActionParameter("NewFilePath", null);
            ds.Parameters.Add("NewFilePath", parm);
            parm = new DeviceActionParameter("DeviceFirmwareBootloderVersion", null);
            ds.Parameters.Add("DeviceFirmwareBootloderVersion", parm);
            parm = new DeviceActionParameter("CurrentDeviceConfig", null);
            ds.Parameters.Add("CurrentDeviceConfig", parm);
            upd.SubActions.Add(ds.Name, ds);

            // Update is stored last, so it is the final top-level entry added; it is numbered 13.
            deviceActions.Add(upd.Name, upd);

        }

        /// <summary>
        /// Assigns the menu positions to the actions and their sub actions.
        /// </summary>
        /// <param name="parent">Action dictionary</param>
        private void AssignMenuPositions(IDictionary<string, IDeviceAction> parent)
        {
            // Recurses into each SubActions dictionary that has entries. For this tree the depth
            // is two: the top level and one submenu level.
            foreach (IDeviceAction act in parent.Values)
            {
                // The position depends only on the name, not on the order in which the dictionary
                // yields its values.
                this.SetMenuItemPosition(act, act.Name);

                if (act.SubActions.Count > 0)
                    this.AssignMenuPositions(act.SubActions);
            }
        }

        /// <summary>
        /// Converts the action name into a menu position.
        /// </summary>
        /// <param name="action">the action</param>
        /// <param name="currName">the name of the action</param>
        private void SetMenuItemPosition(IDeviceAction action, string currName)
        {
            // One flat chain serves every level, and positions restart at 1 in each submenu, so
            // names must be distinct across the whole tree to reach their own branch. A name with
            // no branch keeps its MenuPosition unchanged. DeviceInfo and DeviceStateAndDiagnostics
            // take 4 and 5, although GenerateAllActions creates neither, so the generated top
            // level is numbered 1 to 3 and 6 to 13. Example: ResetMinimums, a child of Reset (11),
            // gets 4.
            if (currName == "UploadConfiguration")
                action.MenuPosition = 1;

            else if (currName == "DownloadConfiguration")
                action.MenuPosition = 2;

            else if (currName == "Separator1")
                action.MenuPosition = 3;

            else if (currName == "DeviceInfo")
                action.MenuPosition = 4;

            else if (currName == "DeviceStateAndDiagnostics")
                action.MenuPosition = 5;

            else if (currName == "Messages")
                action.MenuPosition = 6;

            else if (currName == "LoadProfile")
                action.MenuPosition = 7;

            else if (currName == "ChangeActiveConn")
                action.MenuPosition = 8;

            else if (currName == "SetDateTime")
                action.MenuPosition = 9;

            else if (currName == "Separator2")
                action.MenuPosition = 10;

            else if (currName == "Reset")
                action.MenuPosition = 11;

            else if (currName == "AccessProtection")
                action.MenuPosition = 12;

            else if (currName == "Update")
                action.MenuPosition = 13;

            else if (currName == "DeviceResetToFactoryDefaults")
                action.MenuPosition = 1;

            else if (currName == "ResetDevice")
                action.MenuPosition = 2;

            else if (currName == "ResetMaximums")
                action.MenuPosition = 3;

            else if (currName == "ResetMinimums")
                action.MenuPosition = 4;

            else if (currName == "ResetEnergyCounters")
                action.MenuPosition = 5;

            else if (currName == "ResetLoadProfile")
                action.MenuPosition = 6;

            else if (currName == "ResetEventMemory")
                action.MenuPosition = 7;

            else if (currName == "EnableDisablePassword")
                action.MenuPosition = 1;

            else if (currName == "ChangePassword")
                action.MenuPosition = 2;

            else if (currName == "FirmwareUpdate")
                action.MenuPosition = 1;

            else if (currName == "BootloaderUpdate")
                action.MenuPosition = 2;

            else if (currName == "FirmwareUpdateSlot1")
                action.MenuPosition = 3;

            else if (currName == "LanguageModuleUpdate")
                action.MenuPosition = 4;
        }

        #endregion //private methods
    }
}
