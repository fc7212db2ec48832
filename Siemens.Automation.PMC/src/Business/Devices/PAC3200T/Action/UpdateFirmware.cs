/*
 * Updates the device firmware through m_Updater and puts the device's password protection back
 * afterwards. Confirmation reads the IM0 data and passes it to the updater, whose own confirmation
 * gives the result. When the device is password protected, Execute first saves the protection
 * level and turns protection off by writing to address 0xFF0F. It then runs the update under the
 * temporary address 0xff and finally writes the saved level back. FinalizeAction compares the
 * protection state with the saved snapshot and raises an error if they differ.
 */
using System;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business.Devices.PAC2200_3200TActionHelpers;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using Siemens.Automation.PMC.Controls.MassOperations;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Utils;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Devices.PAC3200T.Action {
    [UpdateFirmwareFeedbackComposerUser]
    public class UpdateFirmware : PAC3200TDeviceAction, IFirmwareFilePath {
        #region Fields (2)

        /// <summary>
        /// Shared by Confirmation, Execute and the FilePath property, so the file path and IM0 data
        /// set here are the ones Execute uses.
        /// </summary>
        internal UpdateSnGDeviceFirmwareZip m_Updater;

        /// <summary>
        /// Snapshot of PasswordProtected, refreshed in the constructor, in DeviceValidation (only
        /// when true) and at the start of Execute, and compared in FinalizeAction.
        /// </summary>
        private bool m_PasswordProtectedBeforeFWUpgrade;
        /// <summary>
        /// Only assigned when the device was protected; it becomes the last word of the re-enable
        /// command.
        /// </summary>
        private ushort m_PasswordProtectionLevelBeforeFWUpgrade;

        #endregion Fields

        #region Constructors (1) 

        public UpdateFirmware(Device device, string actionText)
            : base(device, actionText) {
                IsOtherCommunicationAllowedOnMaster = false;
            m_PasswordProtectedBeforeFWUpgrade = PasswordProtected;
            m_Updater = new UpdateSnGDeviceFirmwareZip(SystemFileDeviceIds.PAC3200T, this, new PAC2200_3200TGlobalState(),
                new PAC2200_3200TFirmwareUpdateState(), new PAC2200_3200TFwVersion(this));
        }

        /// <summary>
        /// Get the parameter ui control for mass operation. 
        /// 
        /// This method has a special identity to get accessed by reflection from the application layer.
        /// </summary>
        /// <param name="typeId">the device TypeId.</param>
        /// <returns>A fully composed mass operations ui control.</returns>
        [UsedImplicitly]
        public static Control CreateParameterControl(TypeId typeId) {
            // Built without an action or state helpers; it is used only to compose the
            // mass-operation control.
            var updateFw = new UpdateSnGDeviceFirmwareZip(SystemFileDeviceIds.PAC3200T, null, null, null, null);
            return new UpdateDeviceFirmwareControl(typeId, updateFw, null);
        }

        public override bool DeviceValidation()
        {
            if (!base.DeviceValidation())
            {
                return false;
            }
            // Validation stops here when the password requirement check fails, before the
            // consistency pre-check runs.
            if (!CheckPasswordRequirement())
            {
                return false;
            }
            if (PasswordProtected)
            {
                m_PasswordProtectedBeforeFWUpgrade = PasswordProtected;
            }
            return ConsistencyChecker.PreCheck();
        }

        protected override ICommunicationMaster CreateTcpMaster(byte modbusAddress, IModbusTransport transport)
        {
            // Ignores the given modbusAddress, so the TCP master always talks to unit 255.
            return base.CreateTcpMaster(255, transport);
        }
        #endregion Constructors 

        #region Properties (2)

        public override bool IsStoppable
        {
            get { return false; }
        }

        protected IMData m_ImData = IMData.NullData;

        #endregion Properties

        #region Methods (4)

        // Protected Methods (1) 

        protected override bool Confirmation() {
            m_ImData = GetIM0Data(Device.ParameterSetProperties.Get<IDeviceProperty>("IM0Data"));
            m_Updater.ImData = m_ImData;
            return m_Updater.Confirmation();
        }

        // Public Methods (1) 

        public override void Execute() {
            m_PasswordProtectedBeforeFWUpgrade = PasswordProtected;

            Thread.Sleep(300);
            if (m_PasswordProtectedBeforeFWUpgrade) {
                // The level comes from the cached TransportValue of the PasswordProtection
                // property, cast to ushort. For example, a value of 2 is later sent back as the
                // command {0, pw, 0, pw, 0, 2}.
                m_PasswordProtectionLevelBeforeFWUpgrade =
                    (ushort)
                    TransportValueConverter.TransportValueToInt32(
                        Device.ParameterSetProperties.Get<IDeviceProperty>("PasswordProtection").TransportValue);
                // If disabling fails, Execute returns before any update with the error set, and
                // protection stays as it was.
                if (!DisableAccessProtection()) {
                    Status.SetError<DeviceActionError.CouldNotDisablePasswordForFWUpdateError>();
                    if (logger.IsErrorEnabled) {
                        logger.Error(new StringBuilder("Disabling password failed.").ToString());
                    }
                    return;
                }
            }
            // In a mass operation the firmware file is taken from the first parameter value rather
            // than from FilePath.
            if (MassOperationParameter != null) {
                m_Updater.LoadFirmwareFile(MassOperationParameter.GetValueAt<IFirmwareFileProvider>(0).FilePath);
            }
            RunActionWithTemporaryAddress(0xff, () => m_Updater.Execute(false));
            // Runs whether or not the update succeeded. The empty message means a log entry is
            // written only if re-enabling fails.
            ReEnableAccessProtectionWithLog(m_PasswordProtectedBeforeFWUpgrade, m_PasswordProtectionLevelBeforeFWUpgrade,
                                            String.Empty);
        }

        protected override void FinalizeAction() {
            // A failed re-enable leaves PasswordProtected false while the snapshot is true, which
            // triggers this error.
            if (PasswordProtected != m_PasswordProtectedBeforeFWUpgrade){
                Status.SetError<DeviceActionError.CouldNotReenableAccessProtectionError>();
            }
            
            // Because of short-circuiting, PostCheck is not called when the status is already
            // problematic, and base finalization then runs unconditionally.
            if (Status.IsProblematic || ConsistencyChecker.PostCheck()) {
                base.FinalizeAction();
            }
        }
        #endregion Methods 

        #region IFirmwareUpdateFilePathAction Members

        public string FilePath
        {
            get { return m_Updater.FilePath; }
            set { m_Updater.FilePath = value; }
        }

        #endregion

        private bool EnableAccessProtection(ushort passwordProtectedState) {
            // An empty password is sent as 0. Any other value goes through Convert.ToUInt16, which
            // throws on non-numeric text or values above 65535.
            ushort pw = String.IsNullOrEmpty(Device.Password) ? (ushort)0 : Convert.ToUInt16(Device.Password);
            
            // The six-word command repeats the password twice, and its last word carries the
            // protection level.
            bool pwProtectionActivated = SendToDevice(new Address(0xFF0F),
                                                      new ActionCommand(new ushort[] {
                                                                                0, pw, 0, pw, 0, passwordProtectedState
                                                                              }));
            
            if (pwProtectionActivated) {
                PasswordProtected = true;
                return true;
            }
            return false;
        }

        protected bool DisableAccessProtection() {
            ushort pw = String.IsNullOrEmpty(Device.Password) ? (ushort)0 : Convert.ToUInt16(Device.Password);
            // The same layout as EnableAccessProtection, with level 0 in the last word, turns
            // protection off.
            ushort[] command = { 0, pw, 0, pw, 0, 0 };
            bool pwProtectionDeactivated = SendToDevice(new Address(0xFF0F), new ActionCommand(command));
            if (pwProtectionDeactivated) {
                PasswordProtected = false;
                return true;
            }
            return false;
        }

        private bool ReEnableAccessProtection(bool passwordProtectedBefore, ushort passwordProtectionLevel) {
            if (passwordProtectedBefore) {
                // the next line must remain - the device needs some time to complete previous command
                Thread.Sleep(1000);
                if (!EnableAccessProtection(passwordProtectionLevel)) { 
                    return false;
                }
            }
            return true;
        }

        private void ReEnableAccessProtectionWithLog(bool passwordProtectedBefore, ushort passwordProtectionLevel, string errorMsg) {
            if (passwordProtectedBefore && !ReEnableAccessProtection(passwordProtectedBefore, passwordProtectionLevel))
            {
                // The failure text is appended to any message passed in.
                errorMsg += Resource.ErrorMsgReenablingAccessProtectionFailed_CAT_MESSAGE;
            }
            if (logger.IsErrorEnabled && errorMsg.IsNotNullOrEmpty()) {
                logger.Error(new StringBuilder(errorMsg));
            }
        }
    }
}
