/*
 * Runs a firmware update through a zip-based updater and takes the device's password protection
 * down for the duration, then puts it back. Confirmation reads IM0 data, checks general write
 * protection and hands over to the updater. Execute records whether protection was on and at what
 * level, disables it with the stored password, runs the updater and re-enables protection at the
 * recorded level. FinalizeAction compares the protection flag with that record and raises an error
 * when they differ. The action cannot be stopped, and it keeps other traffic off the master.
 */
using System;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Devices.PAC2200_3200TActionHelpers;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using Siemens.Automation.PMC.Controls.MassOperations;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices.PAC1020.Action
{
    [UpdateFirmwareFeedbackComposerUser]
    public class UpdateFirmware : PAC1020DeviceAction, IFirmwareFilePath
    {
        #region Properties

        /// <summary>
        /// Created in the constructor with this action as its owner; Confirmation, Execute and
        /// FilePath all delegate to it.
        /// </summary>
        internal UpdateSnGDeviceFirmwareZip m_Updater;
        /// <summary>
        /// Snapshot of PasswordProtected, taken in the constructor, in DeviceValidation when
        /// protected, and again at the start of Execute; FinalizeAction checks the current flag
        /// against it.
        /// </summary>
        private bool m_PasswordProtectedBeforeFWUpgrade;
        /// <summary>
        /// The protection level read before disabling is written back unchanged when protection is
        /// re-enabled.
        /// </summary>
        private ushort m_PasswordProtectionLevelBeforeFWUpgrade;
        #endregion

        public override bool IsStoppable
        {
            get { return false; }
        }

        protected IMData m_ImData = IMData.NullData;

        public UpdateFirmware(Device device, string actionText)
            : base(device, actionText)
        {
            IsOtherCommunicationAllowedOnMaster = false;
            m_PasswordProtectedBeforeFWUpgrade = PasswordProtected;
            m_Updater = new UpdateSnGDeviceFirmwareZip(SystemFileDeviceIds.PAC1020, this, new PAC2200_3200TGlobalState(), new PAC2200_3200TFirmwareUpdateState(), new PAC2200_3200TFwVersion(this));
        }

        [UsedImplicitly]
        public static Control CreateParameterControl(TypeId typeId)
        {
            // This updater has no owner or state helpers and serves only to feed the parameter
            // control.
            return new UpdateDeviceFirmwareControl(typeId, new UpdateSnGDeviceFirmwareZip(SystemFileDeviceIds.PAC1020, null, null, null, null), null);
        }

        public override bool DeviceValidation()
        {
            if (!base.DeviceValidation())
                return false;

            if(!CheckPasswordRequirement())
                return false;

            if (PasswordProtected)
            {
                m_PasswordProtectedBeforeFWUpgrade = PasswordProtected;
            }

            return ConsistencyChecker.PreCheck();
        }

        protected override ICommunicationMaster CreateTcpMaster(byte modbusAddress, IModbusTransport transport)
        {
            // The given address is ignored, so the TCP master is always created with 255.
            return base.CreateTcpMaster(255, transport);
        }

        /// <summary>
        /// Needs to start the setup... open the dialog...
        /// </summary>
        protected override bool Confirmation()
        {
            //read IM0 data before actions, 
            m_ImData = GetIM0Data(Device.ParameterSetProperties.Get<IDeviceProperty>("IM0Data"));
            // The updater needs the IM0 data before its own Confirmation runs, so the assignment
            // comes first.
            m_Updater.ImData = m_ImData;
            
            if (!CheckWriteProtection(WriteProtectionScopes.General))
            {
                Status.SetError<FirmwareWriteProtectionError>();
                return false;
            }
            // Set before delegating so the updater's confirmation accepts a protected device;
            // Execute removes the protection itself.
            m_Updater.IsFwUpdAllowedInPasswordProtected = true;
            return m_Updater.Confirmation();
        }


        public override void Execute()
        {
            m_PasswordProtectedBeforeFWUpgrade = PasswordProtected;
            Thread.Sleep(300); //safety measurement

            //Disable password protection if password access has been enabled.
            if (m_PasswordProtectedBeforeFWUpgrade)
            {
                // The level is taken from the PasswordProtection property's transport value and
                // kept for ReEnableAccessProtectionWithLog.
                m_PasswordProtectionLevelBeforeFWUpgrade = (ushort)TransportValueConverter.TransportValueToInt32(Device.ParameterSetProperties.Get<IDeviceProperty>("PasswordProtection").TransportValue);
                if (!DisableAccessProtection())
                {
                    //if password-protection can't be disabled, don't proceed.
                    Status.SetError<CouldNotDisablePasswordForFWUpdateError>();

                    if (logger.IsErrorEnabled)
                        logger.Error(new StringBuilder("Disabling password failed.").ToString());

                    return;
                }
            }     

            // In a mass operation the file comes from the first parameter value; otherwise the
            // updater keeps the path set through FilePath.
            if(MassOperationParameter != null)
                m_Updater.LoadFirmwareFile(MassOperationParameter.GetValueAt<IFirmwareFileProvider>(0).FilePath);
            // Protection is restored after the updater returns, whatever its outcome.
            m_Updater.Execute(false);
            //If Password was protected before, it needs to be protected afterwards
            ReEnableAccessProtectionWithLog(m_PasswordProtectedBeforeFWUpgrade, m_PasswordProtectionLevelBeforeFWUpgrade, "");
        }

        protected override void FinalizeAction()
        {
            // If re-enabling failed, PasswordProtected stays false while the snapshot is true, so
            // this error is raised.
            if (PasswordProtected != m_PasswordProtectedBeforeFWUpgrade)
            {
                Status.SetError<CouldNotReenableAccessProtectionError>();
            }
            // PostCheck is skipped when the status already has a problem; base finalization runs
            // in that case or when PostCheck passes.
            if (Status.IsProblematic || ConsistencyChecker.PostCheck())
            {
                base.FinalizeAction();
            }
        }

        public string FilePath
        {
            get { return m_Updater.FilePath; }
            set { m_Updater.FilePath = value; }
        }

        private bool EnableAccessProtection(ushort passwordProtectedState)
        {
            ushort password;

            // A null or empty password is sent as 0; other text must be a number from 0 to 65535
            // or Convert.ToUInt16 throws.
            if (string.IsNullOrEmpty(Device.Password))
                password = 0;
            else
                password = Convert.ToUInt16(Device.Password);

            // The frame has the same layout as in DisableAccessProtection, but the last word
            // carries the saved level instead of 0.
            if (SendToDevice(new Address(65295), new ActionCommand(new ushort[] { 0, password, 0, password, 0,  passwordProtectedState })))
            {
                PasswordProtected = true;
                return true;
            }
            return false;
        }

        protected bool DisableAccessProtection()
        {
            ushort password;

            if (string.IsNullOrEmpty(Device.Password))
                password = 0;
            else
                password = Convert.ToUInt16(Device.Password);

            ushort[] actionCommand = new ushort[] { 0, password, 0, password, 0, 0 };
            if (SendToDevice(new Address(65295),
                             new ActionCommand(actionCommand)))
            {
                // Only a successful send clears the flag, which FinalizeAction later compares with
                // the snapshot.
                PasswordProtected = false;
                return true;
            }
            return false;
        }


        private bool ReEnableAccessProtection(bool passwordProtectedBefore, ushort passwordProtectionLevel)
        {
            if (passwordProtectedBefore)
            {
                //Sleep time to make sure SD-card "access led" has been gone out
                Thread.Sleep(1000);

                if (!EnableAccessProtection(passwordProtectionLevel))
                {
                    return false;
                }
            }
            return true;
        }

        private void ReEnableAccessProtectionWithLog(bool passwordProtectedBefore, ushort passwordProtectionLevel, string errorMsg)
        {
            // Execute passes an empty errorMsg, so a message is logged only when re-enabling fails
            // and error logging is enabled.
            if (passwordProtectedBefore && !ReEnableAccessProtection(passwordProtectedBefore, passwordProtectionLevel))
            {
                errorMsg += Siemens.Automation.PMC.Properties.Resource.ErrorMsgReenablingAccessProtectionFailed_CAT_MESSAGE;
            }

            if (logger.IsErrorEnabled && errorMsg.IsNotNullOrEmpty())
                logger.Error(new StringBuilder(errorMsg));
        }

    }
}
