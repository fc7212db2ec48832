/*
 * Runs online actions against a PAC3200 device through a DDI register interface. Prepare decides
 * for each named action whether a password is needed and, for update actions, reads the current
 * version and configuration; Execute checks that flag and the communication register, then
 * dispatches on the action name. State is taken from the DDI port's socket, and the port's
 * BufferEmpty event is relayed to StateChanged subscribers. Every register read uses the same
 * handshake: clear ValueSet, set GetRequest, then poll every 100 ms until the value arrives or a
 * timeout passes. Upload fills device parameters, detects the slot-1 module, reconciles the module
 * list through the AddedModules and RemovedModules parameters, and then waits for fresh traffic.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using Siemens.Automation.PMC.Base.Datatypes;
using Siemens.Automation.PMC.Base.Datatypes.Drivers;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Events;
using Siemens.Automation.PMC.Base.Driver.Util;
using Siemens.Automation.PMC.Base.Interfaces;
using Siemens.Automation.PMC.Base.Util;
using Siemens.Automation.PMC.Comm;
using Siemens.Automation.PMC.Driver.PAC3200.Enums;
using Siemens.Automation.PMC.Driver.SEA;
using Siemens.Automation.PMC.Base.Util.TFTP;
using Siemens.Automation.PMC.Properties;
using IDeviceRuntime = Siemens.Automation.PMC.Base.Interfaces.IDeviceRuntime;
using DeviceActions = Siemens.Automation.PMC.Base.Driver.Util.DeviceActions;

namespace Siemens.Automation.PMC.Driver.PAC3200
{
    /// <summary>
    /// Class to handle DeviceActions for PAC3200 device.
    /// </summary>
    public partial class PAC3200S_Online : OnlineDevice
    {
        /// <summary>
        /// Reflection yields the declaring type, so the log4net logger is named after this class
        /// without repeating the type name.
        /// </summary>
        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private PAC3200S_Online()
        {
        }
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="deviceConfigModel">The device configuration.</param>
        public PAC3200S_Online(IDeviceConfig deviceConfigModel)
            : base(deviceConfigModel)
        {
            // This constructor leaves ddi null, so State reports Offline and Execute skips the
            // communication check while it stays null; every configuration property change
            // triggers CheckConnectionType.
            deviceConfigModel.PropertyChanged += PropertyChangedEventHandler;
        }

        /// <summary>
        /// Stores the DDI and relays its port's BufferEmpty event through StateChangedInDDI; unlike
        /// the other constructor, it does not subscribe to configuration changes.
        /// </summary>
        public PAC3200S_Online(IDeviceConfig deviceConfigModel, SEA.DDI3200S d)
            : base(deviceConfigModel)
        {
            this.ddi = d;
            d.P.BufferEmpty += StateChangedInDDI;
        }

        private Port port;
        private TFTPServer tftpServer;

        #region Members

        /// <summary>
        /// While null, State is Offline and OnShutdown does nothing; OnShutdown sets it back to
        /// null after closing.
        /// </summary>
        private SEA.DDI ddi;
        private IDeviceRuntime s7dev;
        private bool connectState;

        /// <summary>
        /// Backing delegate for the StateChanged event; StateChangedInDDI invokes it.
        /// </summary>
        private EventHandler<DeviceOnlineStateChangedEventArgs> h;  // event handler
        private object StateReadLock = new object();

        private int UploadCountdown;
        private UploadCallback i;
        /// <summary>
        /// Restarted by ResetAutoDisconnectTimer at the start of every Execute that passes the
        /// password and communication checks.
        /// </summary>
        private System.Timers.Timer autoDisconnectTimer;
        private int StateReadCountdown;
        private int TariffReadCountdown;
        private TariffCallback j;
        private bool FirmwareBootloaderReadFlag;
        private Socket Sock;
        /// <summary>
        /// Defaults to SEABUS until changed.
        /// </summary>
        private PAC3200ProtocolTypeEnum PACProt = PAC3200ProtocolTypeEnum.SEABUS;
        private bool AutodetectDone;
        /// <summary>
        /// Cached slot-1 module type, starting as Unknown; UploadSlot1Module overwrites it on every
        /// upload and IsSlot1ProfibusModulePresent reads it.
        /// </summary>
        private Slot1ModuleType moduleType = Slot1ModuleType.Unknown;
        #endregion Members

        /// <summary>
        /// Executes a device action.
        /// </summary>
        /// <param name="deviceAction">The device command to be executed.</param>
        /// <returns><c>true</c> if successful; <c>false</c> otherwise.</returns>
        public override bool Execute(DeviceActions.DeviceAction deviceAction)
        {
            #region Password
            // Execute reads the PasswordRequired value that Prepare writes, so Prepare must run
            // first on the same action object. A missing password fails with the same message as a
            // wrong one.
            if ((Boolean)deviceAction.Parameters["PasswordRequired"].Value)
            {
                if (deviceAction.Parameters["Password"].Value == null)
                {
                    deviceAction.Parameters["FeedbackInfoFail"].Value = Resources.strWrongPassword;
                    return false;
                }
                else
                {
                    if (!CheckPassword(deviceAction.Parameters["Password"].Value.ToString()))
                    {
                        deviceAction.Parameters["FeedbackInfoFail"].Value = Resources.strWrongPassword;
                        return false;
                    }
                }
            }
            #endregion

            // check if device is online before executing action
            if (ddi != null)
            {
                // Connect and Disconnect stay allowed during a communication failure, so the link
                // can be rebuilt or dropped.
                if (deviceAction.Name != "Connect" && deviceAction.Name != "Disconnect")
                {
                    // Register 343 (CommF) is 0 ("FAIL") on a communication failure, so every action
                    // except connecting and disconnecting is refused until the link recovers.
                    if (ddi.Regs[343].dValue() == 0)
                    {
                        deviceAction.Parameters["FeedbackInfoFail"].Value = Resources.strCommunicationFailure;
                        return false;
                    }
                }
            }

            // The auto-disconnect timer reset and Resume run for every action that got this far,
            // including Disconnect.
            ResetAutoDisconnectTimer();

            Resume();

            // Stays false for an action whose helper reports failure; an unknown name throws
            // before a result is returned.
            Boolean r = false;
            switch (deviceAction.Name)
            {
                case "Connect":
                    // Connect is given a 15 second timeout.
                    r = Connect(deviceAction, new TimeSpan(0, 0, 15));
                    break;

                case "Disconnect":
                    r = Disconnect();
                    break;

                case "UploadConfiguration":
                    r = Upload(deviceAction, this.deviceConfig.ParameterProvider);
                    break;

                case "DownloadConfiguration":
                    r = Download(deviceAction);
                    break;

                case "FirmwareUpdate":
                    #region DeviceAction.FirmwareUpdate

                    if (logger.IsDebugEnabled)
                        logger.Debug("Execute FirmwareUpdate");

                    // The finally block stops the TFTP server even when UpdateFirmware throws; the
                    // exception still propagates after the stop, and the result is not logged in
                    // that case.
                    try
                    {
                        r = UpdateFirmware(deviceAction);
                    }
                    finally
                    {
                        StopTFTPServer();
                    }

                    if (logger.IsDebugEnabled)
                        logger.Debug("Execute FirmwareUpdate result: " + r.ToString());
                    #endregion
                    break;
                case "BootloaderUpdate":

                    #region DeviceAction.BootloaderUpdate

                    if (logger.IsDebugEnabled)
                        logger.Debug("Execute BootloaderUpdate");

                    // As with the firmware update, the TFTP server is stopped whatever the outcome
                    // of the bootloader update.
                    try
                    {
                        r = UpdateBootloader(deviceAction);
                    }
                    finally
                    {
                        StopTFTPServer();
                    }

                    if (logger.IsDebugEnabled)
                        logger.Debug("Execute BootloaderUpdate result: " + r.ToString());

                    #endregion
                    break;
                case "FirmwareUpdateSlot1":

                    #region DeviceAction.FirmwareUpdateSlot1

                    if (logger.IsDebugEnabled)
                        logger.Debug("Execute FirmwareUpdateSlot1");

                    // This slot-1 path has no TFTP cleanup around it.
                    r = UpdateModuleFirmware(deviceAction);

                    if (logger.IsDebugEnabled)
                        logger.Debug("Execute FirmwareUpdateSlot1 result: " + r.ToString());

                    #endregion
                    break;

                case "DeviceInfo":
                    // Success is judged only by whether ReadDeviceInfo returned a non-null object.
                    deviceAction.Parameters["DeviceInfoParameters"].Value = this.ReadDeviceInfo();
                    r = deviceAction.Parameters["DeviceInfoParameters"].Value != null;
                    break;
                case "DeviceStateAndDiagnostics":
                    // Device state is read with a 2 second timeout; a null result means failure.
                    deviceAction.Parameters["DeviceInfoParameters"].Value = this.ReadDeviceState(new TimeSpan(0, 0, 2));
                    r = deviceAction.Parameters["DeviceInfoParameters"].Value != null;
                    break;

                #region reset functions
                case "ResetMaximums":
                    r = ResetMaximums(deviceAction);
                    break;

                case "ResetMinimums":
                    r = ResetMinimums(deviceAction);
                    break;

                case "ResetCounters":
                    r = ResetCounters(deviceAction);
                    break;

                case "ResetDevice":
                    r = ResetDevice(deviceAction);
                    break;

                case "DeviceResetToFactoryDefaults":
                    r = ResetDeviceToFactoryDefaults(deviceAction);
                    break;

                case "ResetPassword":
                    r = ResetPassword(deviceAction);
                    break;
                #endregion

                case "LanguageModuleUpdate":
                    r = UpdateLanguage(deviceAction);
                    break;

                default:
                    // An unrecognised action name raises ArgumentException instead of returning
                    // false.
                    throw new ArgumentException("Unknown device action!", "deviceAction.Name");
            }

            return r;
        }

        /// <summary>
        /// Prepares a DeviceAction.
        /// </summary>
        /// <remarks>To be called by the client prior to executing a DeviceAction.</remarks>
        /// <param name="deviceAction">The device action.</param>
        /// <returns><c>true</c> on success; <c>false</c> otherwise.</returns>
        public override bool Prepare(DeviceActions.DeviceAction deviceAction)
        {
            PAC3200Config devconfig = null;
            switch (deviceAction.Name)
            {
                case "Connect":
                case "DeviceInfo":
                case "DeviceStateAndDiagnostics":
                case "Disconnect":
                case "UploadConfiguration":
                    // Connection and read-only actions never ask for a password.
                    deviceAction.Parameters["PasswordRequired"].Value = false;
                    break;

                case "DownloadConfiguration":
                case "ResetMaximums":
                case "ResetMinimums":
                case "ResetCounters":
                case "ResetDevice":
                case "DeviceResetToFactoryDefaults":
                    // Actions that change the device need a password only when PasswordProtOn
                    // reports protection as enabled.
                    deviceAction.Parameters["PasswordRequired"].Value = PasswordProtOn();
                    break;

                case "LanguageModuleUpdate":
                    deviceAction.Parameters["PasswordRequired"].Value = PasswordProtOn();
                    break;

                case "ResetPassword":
                    // ResetPassword always requires a password, whatever the protection setting.
                    deviceAction.Parameters["PasswordRequired"].Value = true;
                    break;

                case "FirmwareUpdate":
                    #region DevAct.FirmwareUpdate parameterizing
                    deviceAction.Parameters["PasswordRequired"].Value = PasswordProtOn();
                    // The firmware version is read with a 2 second timeout so the client can
                    // compare it with the update image.
                    deviceAction.Parameters["DeviceFirmwareBootloderVersion"].Value = GetFirmwareVersion(new System.TimeSpan(0, 0, 2));
                    devconfig = new PAC3200Config();
                    // The device parameters go into a fresh PAC3200Config rather than this
                    // driver's configuration, but the slot-1 step inside Upload still works on
                    // this.deviceConfig's module list and writes AddedModules and RemovedModules
                    // on this action. The Upload result is not checked.
                    this.Upload(deviceAction, devconfig.ParameterProvider);
                    deviceAction.Parameters["CurrentDeviceConfig"].Value = devconfig;
                    #endregion
                    break;

                case "BootloaderUpdate":

                    #region DevAct.BootloaderUpdate parameterizing
                    deviceAction.Parameters["PasswordRequired"].Value = PasswordProtOn();
                    // Same preparation as the firmware update, except that the bootloader version
                    // is reported.
                    deviceAction.Parameters["DeviceFirmwareBootloderVersion"].Value = GetBootloaderVersion(new System.TimeSpan(0, 0, 2));
                    devconfig = new PAC3200Config();
                    this.Upload(deviceAction, devconfig.ParameterProvider);
                    deviceAction.Parameters["CurrentDeviceConfig"].Value = devconfig;
                    #endregion
                    break;

                case "FirmwareUpdateSlot1":

                    #region DevAct.FirmwareUpdateSlot1 parameterizing
                    deviceAction.Parameters["PasswordRequired"].Value = PasswordProtOn();
                    // Same preparation again, reporting the slot-1 module's firmware version.
                    deviceAction.Parameters["DeviceFirmwareBootloderVersion"].Value = GetModuleFirmwareVersion(new TimeSpan(0, 0, 2));
                    devconfig = new PAC3200Config();
                    this.Upload(deviceAction, devconfig.ParameterProvider);
                    deviceAction.Parameters["CurrentDeviceConfig"].Value = devconfig;
                    #endregion
                    break;
                default:
                    throw new ArgumentException("Unknown device action!", "deviceAction.Name");
            }
            // Every known action name leads to true; only an unknown name throws.
            return true;
        }

        /// <summary>
        /// Returns the device state.
        /// </summary>
        public override DeviceOnlineStateEnum State
        {
            get
            {
                // Online only when a DDI exists and its port configuration's socket reports
                // Connected; every other case is Offline.
                if (ddi != null)
                {
                    Siemens.Automation.PMC.Comm.PortConfig pconfig;
                    pconfig = ddi.P.PConfig;
                    if (pconfig.Sock.Connected)
                    {
                        return DeviceOnlineStateEnum.Online;
                    }
                    else
                    {
                        return DeviceOnlineStateEnum.Offline;
                    }
                }
                else
                {
                    return DeviceOnlineStateEnum.Offline;
                }
            }
        }

        public override event EventHandler<DeviceOnlineStateChangedEventArgs> StateChanged
        {
            // Synchronized makes add and remove take a lock on this instance, so concurrent
            // subscriptions cannot lose a handler.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { h += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { h -= value; }
        }

        /// <summary>
        /// To be called when driver is removed from the system.
        /// </summary>
        public override void OnShutdown()
        {
            // Guarded by ddi, so a second call does nothing.
            if (ddi != null)
            {
                DevMgr dm;
                dm = DevMgr.GetInstance();
                // The runtime is deleted before the DevMgr instance is closed, and ddi is cleared
                // afterwards so State drops to Offline.
                this.runtime.Delete();
                dm.Close();
                this.ddi = null;
            }
        }

        public override Slot1ModuleType GetSlot1ModuleType()
        {
            // Queries the device on every call without reading or updating the moduleType cache,
            // and can block for up to 10 seconds.
            return Slot1ModulePresent();
        }

        /// <summary>
        /// handles DDI's state change
        /// </summary>
        /// <param name="NotUsed"></param>
        /// <param name="ea"></param>
        private void StateChangedInDDI(Object NotUsed, EventArgs ea)
        {

            // Without subscribers nothing happens, and connectState is not updated either.
            if (h != null)
            {
                DeviceOnlineStateChangedEventArgs e = new DeviceOnlineStateChangedEventArgs(State);
                try
                {

                    logger.Info("StateChangedInDDI(): State=" + e.State.ToString());
                    // connectState mirrors the computed state: true only for Online.
                    this.connectState = (e.State == DeviceOnlineStateEnum.Online ? true : false);
                    h(this, e);
                }
                catch (Exception ex)
                {
                    // An exception thrown by a subscriber is caught and dropped here, so it does
                    // not propagate into the code that raised BufferEmpty.
                    ex.ToString();
                }
            }
        }
        private void PropertyChangedEventHandler(Object Sender, DeviceConfigurationChangedEventArgs ea)
        {
            CheckConnectionType();
        }

        #region Upload
        /// <summary>
        /// Uploads device's configuration and sets device_config.
        /// </summary>
        /// <returns><c>true</c> on success; <c>false</c> otherwise.</returns>
        public bool Upload(DeviceActions.DeviceAction deviceAction, IDeviceParameterProvider paramProvider)
        {
            // Stops before anything is read while the device's configuration menu is open.
            if (ConfigMenuIsActive(deviceAction))
                return false; // FeedbackInfoFail is set to Error in ConfigMenuIsActive()

            // Device parameters are filled first; the slot-1 detection and module reconciliation
            // follow, then the traffic check.
            UploadFromDeviceParameters(paramProvider, deviceAction);
            UploadSlot1Module(deviceAction);

            {
                // Starts as true and is cleared only when newer traffic is seen; if it is still
                // true after the loop, the 6 second window expired and the upload is reported as
                // timed out.
                bool ResponseReceived = true;
                DateTime starttime_timeout = System.DateTime.Now.AddMilliseconds(6000); //no response within 6s -> operation timed out 
                DateTime starttime = System.DateTime.Now;

                // Requests register 173 so that a new exchange with the device is expected; the
                // loop only watches LastValidCommunication, not this register's value.
                this.ddi.Regs[173].GetRequest = true;


                while (System.DateTime.Now < starttime_timeout)
                {
                    DateTime currentReception = System.DateTime.Now;

                    // For a DDI that is neither a 3200S nor a 3200M, currentReception stays
                    // DateTime.Now, which passes starttime almost at once, so the wait ends
                    // without checking traffic.
                    if (ddi.Type == DeviceTypes.PAC3200S)
                    {
                        SEA.DDI3200S ddi3200s = (SEA.DDI3200S)ddi;
                        currentReception = ddi3200s.LastValidCommunication;
                    }
                    if (ddi.Type == DeviceTypes.PAC3200M)
                    {
                        SEA.DDI3200M ddi3200m = (SEA.DDI3200M)ddi;
                        currentReception = ddi3200m.LastValidCommunication;
                    }
                    // Example: starttime 10:00:00.000 and a valid frame at 10:00:00.250; the next
                    // poll sees a later time, breaks, and Upload returns true. With no frame by
                    // 10:00:06.000, the loop exits with the flag still true.
                    if (currentReception > starttime)
                    {
                        ResponseReceived = false;
                        break;
                    }
                    System.Threading.Thread.Sleep(100);
                }
                if (ResponseReceived == true)
                {
                    deviceAction.Parameters["FeedbackInfoFail"].Value = Resources.strActionTimedout;
                    return false;
                }
            }
            return true;
        }

        public override bool IsSlot1ProfibusModulePresent()
        {
            // Only Unknown (not yet detected) triggers a new query; a cached NotPresent, Profibus or RS485
            // result is reused until the next upload refreshes it.
            if (moduleType == Slot1ModuleType.Unknown)
            {
                // An Unknown result, such as an unanswered query, is stored again, so the next
                // call queries the device once more.
                moduleType = Slot1ModulePresent();
            }

            if (moduleType == Slot1ModuleType.Profibus)
            {
                return true;
            }
            return false;
        }

        private Slot1ModuleType Slot1ModulePresent()
        {
            Register deviceType_Reg = ddi.Regs[154]; //Device Type Register
            Register Module_Type_Reg = ddi.Regs[299]; //Module Type

            // Clearing ValueSet before the request ensures the loop below waits for a new answer
            // rather than a value already held.
            deviceType_Reg.ValueSet = false;
            deviceType_Reg.GetRequest = true; // Request Device Type

            Module_Type_Reg.ValueSet = false;
            Module_Type_Reg.GetRequest = true;

            DateTime timeout = System.DateTime.Now.AddSeconds(10);

            // Polls at most about 100 times over 10 seconds and continues with whatever has
            // arrived when time runs out.
            while (System.DateTime.Now < timeout)
            {
                if (deviceType_Reg.ValueSet && Module_Type_Reg.ValueSet)
                    break;
                System.Threading.Thread.Sleep(100);
            }
            // Bit 0 of the first device-type byte marks a fitted module: for example 0x03 means
            // fitted and 0x02 means NotPresent. With no module, the module-type register is never
            // examined.
            if ((deviceType_Reg.Value[0] & 0x01) == 0x00)
            {
                return Slot1ModuleType.NotPresent;
            }
            else
            {
                // A fitted module whose type register never arrived is reported as
                // Unknown rather than NotPresent, so callers can tell "not answered" from
                // "no module".
                if (Module_Type_Reg.ValueSet == false)
                {
                    return Slot1ModuleType.Unknown;
                }

                // The module kind is taken from byte 12 of the module-type register.
                if (Module_Type_Reg.Value[12] == 0x42) //if ASCII "B"
                {
                    return Slot1ModuleType.Profibus;
                }
                else if (Module_Type_Reg.Value[12] == 0x4D) //if ASCII "M"
                {
                    return Slot1ModuleType.RS485;
                }
                // Any other byte value is reported as Unknown, which UploadSlot1Module treats as
                // neither adding nor removing a module.
                return Slot1ModuleType.Unknown;
            }
        }

        /// <summary>
        /// Upload the current profibus configuration
        /// </summary>
        private void UploadProfibusConfiguration(IDeviceModuleConfig mod)
        {
            Register AKZ_Reg = ddi.Regs[255];
            Register Softwarerevision_Reg = ddi.Regs[302];
            // This is register 299, the same one Slot1ModulePresent reads for the module type;
            // here its text is stored as the order ID.
            Register Order_ID_Reg = ddi.Regs[299];
            Register Serialnumber_Reg = ddi.Regs[300];
            Register hardware_revision_Reg = ddi.Regs[301];
            Register revision_counter_Reg = ddi.Regs[303];
            Register profile_ID_Reg = ddi.Regs[304];
            Register profile_specific_type_Reg = ddi.Regs[305];
            Register IM_version_Reg = ddi.Regs[306];
            Register IM_support_Reg = ddi.Regs[307];

            // These output-buffer registers are not requested here; their current values are read
            // as held.
            Register outputbufferOKZ_Reg = ddi.Regs[294];
            Register outputbufferAKZ_Reg = ddi.Regs[293];
            Register outputbufferDate_Reg = ddi.Regs[295];
            Register outputbufferDescriptor_Reg = ddi.Regs[296];
            Register outputbufferSignature_Reg = ddi.Regs[297];

            AKZ_Reg.ValueSet = false;
            AKZ_Reg.GetRequest = true;
            Softwarerevision_Reg.ValueSet = false;
            Softwarerevision_Reg.GetRequest = true;
            Order_ID_Reg.ValueSet = false;
            Order_ID_Reg.GetRequest = true;
            Serialnumber_Reg.ValueSet = false;
            Serialnumber_Reg.GetRequest = true;
            hardware_revision_Reg.ValueSet = false;
            hardware_revision_Reg.GetRequest = true;
            revision_counter_Reg.ValueSet = false;
            revision_counter_Reg.GetRequest = true;
            profile_ID_Reg.ValueSet = false;
            profile_ID_Reg.GetRequest = true;
            profile_specific_type_Reg.ValueSet = false;
            profile_specific_type_Reg.GetRequest = true;
            IM_version_Reg.ValueSet = false;
            IM_version_Reg.GetRequest = true;
            IM_support_Reg.ValueSet = false;
            IM_support_Reg.GetRequest = true;
            // After 10 seconds the method continues with whatever values the registers hold,
            // answered or not.
            DateTime timeout = System.DateTime.Now.AddSeconds(10);

            while (System.DateTime.Now < timeout)
            {
                if (AKZ_Reg.ValueSet && Softwarerevision_Reg.ValueSet &&
                     Order_ID_Reg.ValueSet && Serialnumber_Reg.ValueSet &&
                     hardware_revision_Reg.ValueSet && revision_counter_Reg.ValueSet &&
                     profile_ID_Reg.ValueSet && profile_specific_type_Reg.ValueSet &&
                     IM_version_Reg.ValueSet && IM_support_Reg.ValueSet)
                    break;
                System.Threading.Thread.Sleep(100);
            }
            // The revision string is compared exactly, so only "V1.0.1" selects the other byte
            // index.
            string softwareRevision = Softwarerevision_Reg.ToString();
            mod.ParameterProvider.GetParameter(ProfibusModuleParameterEnum.Im0SoftwareRevision.ToString()).Value = softwareRevision;

            uint responsetime = 0;
            // The byte read from AKZ_Reg depends on the module's software revision: index 175 for
            // V1.0.1 and 193 for every other revision.
            if (softwareRevision == "V1.0.1")
            {
                responsetime = AKZ_Reg.Value[175];
            }
            else
            {
                responsetime = AKZ_Reg.Value[193];
            }
            // The byte held in responsetime is stored under the ProfibusAddress parameter.
            mod.ParameterProvider.GetParameter(ProfibusModuleParameterEnum.ProfibusAddress.ToString()).Value = responsetime;

            mod.ParameterProvider.GetParameter(ProfibusModuleParameterEnum.Im0OrderId.ToString()).Value = Order_ID_Reg.ToString();
            mod.ParameterProvider.GetParameter(ProfibusModuleParameterEnum.Im0SerialNumber.ToString()).Value = Serialnumber_Reg.ToString();
            mod.ParameterProvider.GetParameter(ProfibusModuleParameterEnum.Im0HardwareRevision.ToString()).Value = hardware_revision_Reg.ToString();
            mod.ParameterProvider.GetParameter(ProfibusModuleParameterEnum.Im0RevisionCounter.ToString()).Value = revision_counter_Reg.ToString();
            mod.ParameterProvider.GetParameter(ProfibusModuleParameterEnum.Im0ProfileId.ToString()).Value = profile_ID_Reg.ToString();
            mod.ParameterProvider.GetParameter(ProfibusModuleParameterEnum.Im0ProfileSpecificType.ToString()).Value = profile_specific_type_Reg.ToString();
            mod.ParameterProvider.GetParameter(ProfibusModuleParameterEnum.Im0ImVersion.ToString()).Value = IM_version_Reg.ToString();
            mod.ParameterProvider.GetParameter(ProfibusModuleParameterEnum.Im0ImSupported.ToString()).Value = IM_support_Reg.ToString();

            mod.ParameterProvider.GetParameter(ProfibusModuleParameterEnum.Im1AKZ.ToString()).Value = outputbufferAKZ_Reg.ToString();
            mod.ParameterProvider.GetParameter(ProfibusModuleParameterEnum.Im1OKZ.ToString()).Value = outputbufferOKZ_Reg.ToString();
            mod.ParameterProvider.GetParameter(ProfibusModuleParameterEnum.Im2InstallationDate.ToString()).Value = outputbufferDate_Reg.ToString();
            mod.ParameterProvider.GetParameter(ProfibusModuleParameterEnum.Im3Descriptor.ToString()).Value = outputbufferDescriptor_Reg.ToString();
            mod.ParameterProvider.GetParameter(ProfibusModuleParameterEnum.Im4Signature.ToString()).Value = outputbufferSignature_Reg.ToString();

            var profimod = mod.ParameterProvider as ProfibusModuleParameterProvider;
            if (profimod != null)
            {
                // Subscribers are notified only when the provider is a
                // ProfibusModuleParameterProvider; other provider types are filled without notice.
                profimod.FireChangedConfiguration(new ParameterProviderChangedEventArgs(false));
            }
        }

        /// <summary>
        /// Upload the current RS485 configuration
        /// </summary>
        private void UploadRS485Configuration(IDeviceModuleConfig mod)
        {
            Register outputbufferOKZ_Reg = ddi.Regs[294];
            Register outputbufferAKZ_Reg = ddi.Regs[293];
            Register outputbufferDate_Reg = ddi.Regs[295];
            Register outputbufferDescriptor_Reg = ddi.Regs[296];
            Register outputbufferSignature_Reg = ddi.Regs[297];

            // Registers 270 to 274 are not requested here; their current values are read through
            // uintValueSwap.
            mod.ParameterProvider.GetParameter(RS485ModuleParameterEnum.Protocol.ToString()).Value = ddi.Regs[270].uintValueSwap();
            mod.ParameterProvider.GetParameter(RS485ModuleParameterEnum.Address.ToString()).Value = ddi.Regs[271].uintValueSwap();
            mod.ParameterProvider.GetParameter(RS485ModuleParameterEnum.BaudRate.ToString()).Value = ddi.Regs[272].uintValueSwap();
            mod.ParameterProvider.GetParameter(RS485ModuleParameterEnum.DatabitsParityStopbits.ToString()).Value = ddi.Regs[273].uintValueSwap();
            mod.ParameterProvider.GetParameter(RS485ModuleParameterEnum.ResponseTime.ToString()).Value = ddi.Regs[274].uintValueSwap();

            mod.ParameterProvider.GetParameter(RS485ModuleParameterEnum.Im1AKZ.ToString()).Value = outputbufferAKZ_Reg.ToString();
            mod.ParameterProvider.GetParameter(RS485ModuleParameterEnum.Im1OKZ.ToString()).Value = outputbufferOKZ_Reg.ToString();
            mod.ParameterProvider.GetParameter(RS485ModuleParameterEnum.Im2InstallationDate.ToString()).Value = outputbufferDate_Reg.ToString();
            mod.ParameterProvider.GetParameter(RS485ModuleParameterEnum.Im3Descriptor.ToString()).Value = outputbufferDescriptor_Reg.ToString();
            mod.ParameterProvider.GetParameter(RS485ModuleParameterEnum.Im4Signature.ToString()).Value = outputbufferSignature_Reg.ToString();

            var rs485mod = mod.ParameterProvider as RS485ModuleParameterProvider;
            if (rs485mod != null)
            {
                // As with Profibus, the change event fires only for an
                // RS485ModuleParameterProvider.
                rs485mod.FireChangedConfiguration(new ParameterProviderChangedEventArgs(false));
            }
        }


        /// <summary>
        /// Uploads device's slot 1 module configuration.
        /// </summary>
        private void UploadSlot1Module(DeviceActions.DeviceAction deviceAction)
        {
            // Clearing both lists first means a reused action object does not carry lists from an
            // earlier upload.
            if (deviceAction.Parameters.ContainsKey("AddedModules"))
            {
                deviceAction.Parameters["AddedModules"].Value = null;
            }
            if (deviceAction.Parameters.ContainsKey("RemovedModules"))
            {
                deviceAction.Parameters["RemovedModules"].Value = null;
            }

            IDeviceParameter domParam;
            // The detection result also refreshes the cache that IsSlot1ProfibusModulePresent
            // reads.
            Slot1ModuleType mod = Slot1ModulePresent();
            moduleType = mod;

            List<IDeviceModuleConfig> removeList = new List<IDeviceModuleConfig>();
            foreach (IDeviceModuleConfig md in deviceConfig.DeviceModules.Values)
            {
                // With no module every configured module is queued for removal; an unanswered or
                // unrecognised type (Unknown) matches neither test below and removes nothing.
                if (mod == Slot1ModuleType.NotPresent)
                {
                    removeList.Add(md); // Remove module from configuration
                }
                else
                {
                    // Remove module if configuration holds the other module type than the device
                    if ((mod == Slot1ModuleType.Profibus && md.DriverInfo.DriverInfoGuid == PAC3200DeviceDriver.DeviceModuleInfoGuidRS485) ||
                        (mod == Slot1ModuleType.RS485 && md.DriverInfo.DriverInfoGuid == PAC3200DeviceDriver.DeviceModuleInfoGuidProfibus)
                        )
                    {
                        removeList.Add(md); // Remove module from configuration
                    }
                }
            }
            // Modules are only listed in RemovedModules; this method leaves
            // deviceConfig.DeviceModules unchanged. An empty list keeps the parameter at null.
            if (removeList.Count != 0)
            {
                deviceAction.Parameters["RemovedModules"].Value = removeList;
            }

            // For each module found on device: check if is already in configuration. If not, add to configuration.
            if (mod == Slot1ModuleType.Profibus)
            {
                bool ProfibusModuleFound = false;
                foreach (IDeviceModuleConfig md in deviceConfig.DeviceModules.Values)
                {
                    // The first module exposing a ProfibusAddress parameter is treated as the
                    // Profibus module and refreshed in place; the break leaves any others
                    // untouched.
                    if (md.ParameterProvider.TryGetParameter(ProfibusModuleParameterEnum.ProfibusAddress.ToString(), out domParam))
                    {
                        ProfibusModuleFound = true;
                        this.UploadProfibusConfiguration(md);
                        break;
                    }
                }
                if (!ProfibusModuleFound)
                {
                    List<IDeviceModuleConfig> addList = new List<IDeviceModuleConfig>();
                    // A new module is built only when no configured module matched, and its
                    // parameters are filled from the device before it is reported.
                    ProfibusModuleConfig profimod = new ProfibusModuleConfig(new DriverInfo(
                            PAC3200DeviceDriver.DeviceDriverGuidPAC3200,
                            PAC3200DeviceDriver.DeviceModuleInfoGuidProfibus, // Module identifier
                            Resources.strProfibusDPModuleName, // Module Name
                            Resources.strProfibusDPModuleDescription, // Module Description
                            Resources.strPAC3200DeviceManufacturer, // Device Manufacturer
                            Resources.strPAC3200DriverManufacturer, // Driver Manufacturer
                            new Version("0.0.0.1"), // Module Version
                            null, // Icon
                            DeviceEntityTypeEnum.DeviceModule));
                    UploadProfibusConfiguration(profimod);
                    addList.Add(profimod);

                    if (deviceAction.Parameters.ContainsKey("AddedModules"))
                    {
                        // The new module is reported only if the action has an AddedModules
                        // parameter; otherwise it is built and then dropped.
                        deviceAction.Parameters["AddedModules"].Value = addList;
                    }
                }
            }
            if (mod == Slot1ModuleType.RS485)
            {
                bool RS485ModuleFound = false;
                foreach (IDeviceModuleConfig md in deviceConfig.DeviceModules.Values)
                {
                    // Unlike the Profibus search there is no break, so every module exposing
                    // DatabitsParityStopbits is refreshed from the same registers.
                    if (md.ParameterProvider.TryGetParameter(RS485ModuleParameterEnum.DatabitsParityStopbits.ToString(), out domParam))
                    {
                        RS485ModuleFound = true;
                        this.UploadRS485Configuration(md);
                    }
                }
                if (!RS485ModuleFound)
                {
                    List<IDeviceModuleConfig> addList = new List<IDeviceModuleConfig>();
                    RS485ModuleConfig rs485mod = new RS485ModuleConfig(new DriverInfo(
                            PAC3200DeviceDriver.DeviceDriverGuidPAC3200,
                            PAC3200DeviceDriver.DeviceModuleInfoGuidRS485, // Module identifier
                            Resources.strRS485ModuleName, // Module Name
                            Resources.strRS485ModuleDescription, // Module Description
                            Resources.strPAC3200DeviceManufacturer, // Device Manufacturer
                            Resources.strPAC3200DriverManufacturer, // Driver Manufacturer
                            new Version("0.0.0.1"), // Module Version
                            null, // Icon
                            DeviceEntityTypeEnum.DeviceModule));
                    UploadRS485Configuration(rs485mod);
                    addList.Add(rs485mod);
                    if (deviceAction.Parameters.ContainsKey("AddedModules"))
                    {
                        // As above, the new RS485 module reaches the caller only through an
                        // existing AddedModules parameter.
                        deviceAction.Parameters["AddedModules"].Value = addList;
                    }
                }
            }
        }
        #endregion
    }
}
