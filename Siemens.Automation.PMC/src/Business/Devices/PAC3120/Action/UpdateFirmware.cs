/*
 * Updates the device firmware through UpdateSnGDeviceFirmwareZip, wrapped in password handling and
 * consistency checks. DeviceValidation runs the base and password checks and then a pre-check.
 * Confirmation loads the IM0 data, checks write protection and lets the updater confirm. Execute
 * lifts password protection if it is on, remembering its level, runs the update and writes the
 * saved level back. FinalizeAction reports an error if the protection state did not return to what
 * it was before.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Controls.MassOperations;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Utils;

using Siemens.Automation.PMC.Business.Devices.PAC2200_3200TActionHelpers;

namespace Siemens.Automation.PMC.Business.Devices.PAC3120.Action
{
    [UpdateFirmwareFeedbackComposerUser]
    public class UpdateFirmware : PAC3120DeviceAction, IFirmwareFilePath
    {
        private const ushort PasswordRegNumber = 65295;

        /// <summary>
        /// Built in the constructor with the PAC3120 device id and the helper state objects;
        /// FilePath passes straight through to it.
        /// </summary>
        internal UpdateSnGDeviceFirmwareZip m_Updater;

        /// <summary>
        /// Protection state recorded before the update; FinalizeAction compares it with
        /// PasswordProtected.
        /// </summary>
        private bool m_PasswordProtectedBeforeFWUpgrade;
        private UInt16 m_PasswordProtectionLevelBeforeFWUpgrade;

        public override bool IsStoppable { get { return false; } }

        protected IMData m_ImData = IMData.NullData;

        public UpdateFirmware(Device device, string actionText) : base(device, actionText)
        {
            IsOtherCommunicationAllowedOnMaster = false;
            m_PasswordProtectedBeforeFWUpgrade = PasswordProtected;
            m_Updater = new UpdateSnGDeviceFirmwareZip(SystemFileDeviceIds.PAC3120, this, new PAC2200_3200TGlobalState(), new PAC2200_3200TFirmwareUpdateState(), new PAC2200_3200TFwVersion(this));
        }

        [UsedImplicitly]
        public static Control CreateParameterControl(TypeId typeId)
        {
            return new UpdateDeviceFirmwareControl(typeId, new UpdateSnGDeviceFirmwareZip(SystemFileDeviceIds.PAC3120, null, null, null, null), null);
        }

        public override bool DeviceValidation()
        {
            if (!base.DeviceValidation())
                return false;
            if (!CheckPasswordRequirement())
                return false;

            if (PasswordProtected)
            {
                m_PasswordProtectedBeforeFWUpgrade = PasswordProtected;
            }

            // Validation ends with the consistency pre-check, whose result decides whether the
            // update may go on.
            return ConsistencyChecker.PreCheck();

        }


        protected override ICommunicationMaster CreateTcpMaster(byte modbusAddress, IModbusTransport transport)
        {
            // Ignores the given Modbus address and always connects with unit address 255.
            return base.CreateTcpMaster(255, transport);
        }

        protected override bool Confirmation()
        {
            m_ImData = GetIM0Data(this.Device.ParameterSetProperties.Get<IDeviceProperty>("IM0Data"));
            m_Updater.ImData = m_ImData;

            if (!CheckWriteProtection(WriteProtectionScopes.General))
            {
                Status.SetError<FirmwareWriteProtectionError>();
                return false;
            }

            // Lets the updater go ahead even when the device is password protected, since Execute
            // lifts the protection itself.
            m_Updater.IsFwUpdAllowedInPasswordProtected = true;
            return m_Updater.Confirmation();
        }

        public override void Execute()
        {
            m_PasswordProtectedBeforeFWUpgrade = PasswordProtected;

            System.Threading.Thread.Sleep(300);

            if (m_PasswordProtectedBeforeFWUpgrade)
            {
                // Saves the current level from the "PasswordProtection" property; the cast keeps
                // only the low 16 bits of the 32-bit value.
                m_PasswordProtectionLevelBeforeFWUpgrade = (ushort) Siemens.Automation.PMC.Business.Properties.TypeConverters.TransportValueConverter.TransportValueToInt32(Device.ParameterSetProperties.Get<IDeviceProperty>("PasswordProtection").TransportValue);
                // If protection cannot be lifted, the action sets
                // CouldNotDisablePasswordForFWUpdateError, logs, and returns before the updater
                // runs.
                if (!DisableAccessProtection())
                {
                    Status.SetError<CouldNotDisablePasswordForFWUpdateError>();
                    var sb = new StringBuilder("Disabling password failed.");
                    if (logger.IsErrorEnabled)
                        logger.Error(sb.ToString());
                    return;
                }
            }

            if (MassOperationParameter != null)
            {
                // In a mass operation the firmware file comes from the first parameter value
                // instead of FilePath.
                m_Updater.LoadFirmwareFile(MassOperationParameter.GetValueAt<IFirmwareFileProvider>(0).FilePath);
            }

            m_Updater.Execute(false);

            // Runs after the update whatever its outcome, and restores the saved level only if
            // protection was on before.
            ReEnableAccessProtectionWithLog(m_PasswordProtectedBeforeFWUpgrade,
                m_PasswordProtectionLevelBeforeFWUpgrade, "");
        }

        protected override void FinalizeAction()
        {
            // Example: protection on before, lifted, then re-enabled leaves PasswordProtected true
            // again, so it matches. If re-enabling failed, it stays false and the error is set.
            if (PasswordProtected != m_PasswordProtectedBeforeFWUpgrade)
            {
                Status.SetError<CouldNotReenableAccessProtectionError>();
            }
            // The base finalization runs when the status already shows a problem or the post-check
            // passes.
            if (Status.IsProblematic || ConsistencyChecker.PostCheck())
                base.FinalizeAction();
        }

        #region IFirmwareFilePath Members

        public string FilePath {
            get { return m_Updater.FilePath; }
            set { m_Updater.FilePath = value; }
        }
        #endregion

        /// <summary>
        /// Writes the six-word password block with the given level; only a successful send sets
        /// PasswordProtected to true.
        /// </summary>
        private bool EnableAccessProtection(ushort passwordProtectedState)
        {
            ushort passwordValue = string.IsNullOrEmpty(Device.Password)
                ? (ushort) 0
                : Convert.ToUInt16(Device.Password);
            if (SendToDevice(new Address(PasswordRegNumber),
                new ActionCommand(new ushort[] {0, passwordValue, 0, passwordValue, 0, passwordProtectedState})))
            {
                PasswordProtected = true;
                return true;
            }
            return false;
        }

        protected bool DisableAccessProtection()
        {
            ushort passwordValue = string.IsNullOrEmpty(Device.Password)
                ? (ushort) 0
                : Convert.ToUInt16(Device.Password);
            // Same block as EnableAccessProtection but with a level word of 0, which turns
            // protection off; success clears PasswordProtected.
            ushort[] protectionModificationValues = {0, passwordValue, 0, passwordValue, 0, 0};
            if (SendToDevice(new Address(PasswordRegNumber),
                new ActionCommand(protectionModificationValues)))
            {
                PasswordProtected = false;
                return true;
            }
            return false;
        }


        private bool ReEnableAccessProtection(bool passwordProtectedBefore, ushort passwordProtectionLevel)
        {            
            if (passwordProtectedBefore)
            {
                // Waits one second after the update before writing the password block again.
                System.Threading.Thread.Sleep(1000);
                if (!EnableAccessProtection(passwordProtectionLevel))
                {
                    return false;
                }
            }
            return true;
        }


        private void ReEnableAccessProtectionWithLog(bool passwordProtectedBefore, ushort passwordProtectionLevel, string errorMsg)
        {
            if (passwordProtectedBefore && !ReEnableAccessProtection(passwordProtectedBefore, passwordProtectionLevel))
            {
                // A failed re-enable appends the resource message; the log entry is written only
                // when the resulting message is not empty.
                errorMsg += Resource.ErrorMsgReenablingAccessProtectionFailed_CAT_MESSAGE;
            }
            if (logger.IsErrorEnabled && errorMsg.IsNotNullOrEmpty())
            {
                logger.Error(new StringBuilder(errorMsg));
            }
        }

    }
}
