/*
 * Updates PAC2200 firmware by handing the transfer to a zip-based updater and wrapping it in
 * access-protection handling. DeviceValidation rejects devices tagged "MID" and runs the base
 * check, the password check and the consistency pre-check. Confirmation passes the device's IM0
 * data to the updater and lets it decide. Execute disables protection if it was on, records the
 * level, runs the updater and then tries to restore that level. FinalizeAction sets an error when
 * the protected flag no longer matches its value from before the update.
 */
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business.Devices.PAC2200_3200TActionHelpers;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Controls.MassOperations;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Utils;
using System;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Business.Devices.PAC2200.Action
{
    [UpdateFirmwareFeedbackComposerUser]
    public class UpdateFirmware : PAC2200DeviceAction, IFirmwareFilePath
    {
        /// <summary>
        /// Created in the constructor with this action as owner; Confirmation, Execute and FilePath
        /// all go through this one instance.
        /// </summary>
        internal UpdateSnGDeviceFirmwareZip m_Updater;
        /// <summary>
        /// Always false, so this action reports itself as not stoppable.
        /// </summary>
        public override bool IsStoppable
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// Captured in the constructor and refreshed in DeviceValidation when ModbusProtected is
        /// true. It decides whether Execute disables and re-enables protection, and FinalizeAction
        /// compares it with the current flag.
        /// </summary>
        private bool m_PasswordProtectedBeforeFWUpgrade;
        /// <summary>
        /// Read from the PasswordProtection property only when protection was on, and sent back
        /// unchanged when protection is re-enabled.
        /// </summary>
        private ushort m_PasswordProtectionLevelBeforeFWUpgrade;

        public UpdateFirmware(Device device, string actionText)
            : base(device, actionText)
        {
            IsOtherCommunicationAllowedOnMaster = false;
            m_PasswordProtectedBeforeFWUpgrade = PasswordProtected;
            m_Updater = new UpdateSnGDeviceFirmwareZip(SystemFileDeviceIds.PAC2200, this,
                                                       new PAC2200_3200TGlobalState(), new PAC2200_3200TFirmwareUpdateState(),
                                                       new PAC2200_3200TFwVersion(this)
                );
        }

        [UsedImplicitly]
        public static Control CreateParameterControl(TypeId typeId)
        {
            // Builds the parameter control with an updater that has no owning action and no state
            // objects.
            return new UpdateDeviceFirmwareControl(typeId, new UpdateSnGDeviceFirmwareZip(SystemFileDeviceIds.PAC2200, null, null, null, null), null);
        }

        /// <summary>
        /// A MID tag fails at once with a write-rejected error before any base check runs. The
        /// protection flag is re-read only after the password requirement passes, and the final
        /// result is the consistency pre-check.
        /// </summary>
        public override bool DeviceValidation()
        {
            if (Device.Tags.Contains("MID"))
            {
                Status.SetError<DeviceActionError.WriteRejectedError>();
                return false;
            }
            if (base.DeviceValidation() == false)
                return false;

            if (!CheckPasswordRequirement())
                return false;

            if (ModbusProtected)
                m_PasswordProtectedBeforeFWUpgrade = PasswordProtected;

            return ConsistencyChecker.PreCheck();
        }

        protected override bool Confirmation()
        {
            // The IM0 data is read at confirmation time and kept in m_ImData. The updater is told
            // that updates are allowed under password protection before it confirms.
            m_ImData = GetIM0Data(Device.ParameterSetProperties.Get<IDeviceProperty>("IM0Data"));
            m_Updater.ImData = m_ImData;
            m_Updater.IsFwUpdAllowedInPasswordProtected = true;
            return m_Updater.Confirmation();
        }

        public override void Execute()
        {
            if (m_PasswordProtectedBeforeFWUpgrade)
            {
                // The property's transport words are converted to an int and narrowed to ushort,
                // the type EnableAccessProtection later sends.
                m_PasswordProtectionLevelBeforeFWUpgrade = (ushort)TransportValueConverter.TransportValueToInt32(Device.ParameterSetProperties.Get<IDeviceProperty>("PasswordProtection").TransportValue);
                // If disabling fails the update isn't attempted and the action ends with an error;
                // protection is still on, so nothing needs restoring.
                if (DisableAccessProtection() == false)
                {
                    Status.SetError<DeviceActionError.CouldNotDisablePasswordForFWUpdateError>();
                    if (logger.IsErrorEnabled)
                    {
                        logger.Error(new StringBuilder("Disabling password failed.").ToString());
                    }
                    return;
                }
            }

            // In a mass operation the file path comes from the first parameter value, replacing
            // any FilePath set earlier.
            if (MassOperationParameter != null)
                m_Updater.LoadFirmwareFile(MassOperationParameter.GetValueAt<IFirmwareFileProvider>(0).FilePath);

            m_Updater.Execute(false);

            // Runs whatever the updater's outcome. The empty message means only a re-enable
            // failure gets logged.
            ReEnableAccessProtectionWithLog(m_PasswordProtectedBeforeFWUpgrade, m_PasswordProtectionLevelBeforeFWUpgrade, "");
        }

        protected override void FinalizeAction()
        {
            // If re-enabling failed, PasswordProtected is still false from DisableAccessProtection
            // while the saved value is true, so the mismatch becomes an error.
            if (PasswordProtected != m_PasswordProtectedBeforeFWUpgrade)
                Status.SetError<DeviceActionError.CouldNotReenableAccessProtectionError>();

            // Base finalisation runs when the status is already problematic or when the post-check
            // passes; a clean status with a failed post-check skips it.
            if (Status.IsProblematic || ConsistencyChecker.PostCheck())
                base.FinalizeAction();

        }

        /// <summary>
        /// The password goes in twice, each time after a zero word, followed by the protection
        /// level; for example, password "1234" and level 2 give {0,1234,0,1234,0,2}. An empty
        /// password is sent as 0, and a non-numeric or out-of-range one makes Convert.ToUInt16
        /// throw.
        /// </summary>
        private bool EnableAccessProtection(ushort passwordProtectedState)
        {
            ushort password = string.IsNullOrEmpty(Device.Password) ? (ushort)0 : Convert.ToUInt16(Device.Password);

            if (SendToDevice(new Address(65295),
                             new ActionCommand((ushort)0, password, (ushort)0, password, (ushort)0, passwordProtectedState)))
            {
                PasswordProtected = true;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Uses the same command layout as enabling, with 0 as the last word; PasswordProtected is
        /// cleared only when the send succeeds.
        /// </summary>
        protected bool DisableAccessProtection()
        {
            ushort password = string.IsNullOrEmpty(Device.Password) ? (ushort)0 : Convert.ToUInt16(Device.Password);

            var args = new ushort[] { (ushort)0, password, (ushort)0, password, (ushort)0, (ushort)0 };

            if (SendToDevice(new Address(65295), new ActionCommand(args)))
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
                Thread.Sleep(1000);
                if (EnableAccessProtection(passwordProtectionLevel) == false)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Appends a resource message to errorMsg when re-enabling fails, and logs the combined
        /// text when it is non-empty and error logging is enabled.
        /// </summary>
        private void ReEnableAccessProtectionWithLog(bool passwordProtectedBefore, ushort passwordProtectionLevel, string errorMsg)
        {
            if (passwordProtectedBefore)
            {
                if (ReEnableAccessProtection(passwordProtectedBefore, passwordProtectionLevel) == false)
                {
                    errorMsg += Resource.ErrorMsgReenablingAccessProtectionFailed_CAT_MESSAGE;
                }
            }
            if (logger.IsErrorEnabled && errorMsg.IsNotNullOrEmpty())
            {
                logger.Error(new StringBuilder(errorMsg));
            }
        }

        public string FilePath
        {
            get
            {
                return m_Updater.FilePath;
            }
            set
            {
                m_Updater.FilePath = value;
            }
        }

        /// <summary>
        /// Stays IMData.NullData until Confirmation reads the device's IM0 data.
        /// </summary>
        protected IMData m_ImData = IMData.NullData;
    }
}
