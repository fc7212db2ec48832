/*
 * Updates the device firmware from a zip file through an UpdateSnGDeviceFirmwareZip updater, and
 * keeps password access protection working around the update. Confirmation reads IM0 data, checks
 * write protection and asks the updater to confirm. Execute then temporarily disables password
 * protection if it is on, loads the firmware file for mass operations and runs the updater under a
 * temporary Modbus address. After that it re-enables protection with the saved level.
 * FinalizeAction reports an error if the protection state differs from before. It calls the base
 * finalization only when the status is already problematic or the post-update consistency check
 * passes.
 */
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Devices.PAC2200_3200TActionHelpers;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using Siemens.Automation.PMC.Controls.Cockpits.Security;
using Siemens.Automation.PMC.Controls.MassOperations;
using Siemens.Automation.PMC.Protocols.Modbus;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using log4net;

namespace Siemens.Automation.PMC.Business.Devices.PAC3220.Action
{
    using System;

	[UpdateFirmwareFeedbackComposerUser]
    public class UpdateFirmware : PAC3220DeviceAction, IFirmwareFilePath
    {
        /// <summary>
        /// Created once per action; the same instance receives the IM0 data, the file path and the
        /// execute call.
        /// </summary>
        internal UpdateSnGDeviceFirmwareZip m_Updater;
        /// <summary>
        /// Saved before the update so Execute and FinalizeAction can restore and compare the
        /// protection state.
        /// </summary>
        private bool m_PasswordProtectedBeforeFWUpgrade;
        /// <summary>
        /// Only set in Execute when protection was on, and then passed back when protection is
        /// re-enabled.
        /// </summary>
        private ushort m_PasswordProtectionLevelBeforeFWUpgrade;

        /// <summary>
        /// Flag indicating that it is not possible to abort this action
        /// </summary>
        public override bool IsStoppable { get { return false; } }

        /// <summary>
        /// Starts as the null object and is replaced in Confirmation, so the updater never sees an
        /// unset value.
        /// </summary>
        protected IMData m_ImData = IMData.NullData;

        public UpdateFirmware(Device device, string actionText)
            : base(device, actionText)
        {
            // Keeps other traffic off the communication master while the firmware transfer runs.
            IsOtherCommunicationAllowedOnMaster = false;
            m_PasswordProtectedBeforeFWUpgrade = PasswordProtected;
            m_Updater = new UpdateSnGDeviceFirmwareZip(
                SystemFileDeviceIds.PAC3220,
                this,
                new PAC2200_3200TGlobalState(),
                new PAC2200_3200TFirmwareUpdateState(),
                new PAC2200_3200TFwVersion(this));
        }


        /// <summary>
        /// Builds a detached updater with only the device id, just so the parameter control has
        /// something to show; it cannot run an update.
        /// </summary>
        [UsedImplicitly]
        public static Control CreateParameterControl(TypeId typeId)
        {
            return new UpdateDeviceFirmwareControl(typeId, new UpdateSnGDeviceFirmwareZip(SystemFileDeviceIds.PAC3220, null, null, null, null), null);
        }

        public override bool DeviceValidation()
        {

            if (!base.DeviceValidation())
                return false;

            if (!CheckPasswordRequirement())
                return false;

            // save status of timer protection and timer protection level in order to re-enable both after finish firmware upgrade
            if (PasswordProtected) {
                m_PasswordProtectedBeforeFWUpgrade = PasswordProtected;
            }

            // Runs the consistency pre-check last, so it only happens once the base and password
            // checks have passed.
            return ConsistencyChecker.PreCheck();
        }

        /// <summary>
        /// Uses the same addresses, 247 for Profinet and 255 otherwise, as
        /// RunActionWithTemporaryAddress in Execute, so the master and the temporary address match.
        /// </summary>
        protected override Protocols.Modbus.ICommunicationMaster CreateTcpMaster(byte modbusAddress, IModbusTransport transport)
        {
            if (Device.Handle.Communication.IsProfinet)
            {
                return base.CreateTcpMaster(247, transport);
            }
            else
            {
                return base.CreateTcpMaster(255, transport);
            }
        }

        /// <summary>
        /// PmcGui related part of execution.
        /// </summary>
        protected override bool Confirmation()
        {
            // Must run before the write protection check so that the updater has IM0 data even
            // when confirmation fails.
            m_ImData = GetIM0Data(Device.ParameterSetProperties.Get<IDeviceProperty>("IM0Data"));
            m_Updater.ImData = m_ImData;
            if (!CheckWriteProtection(WriteProtectionScopes.General))
            {
                Status.SetError<FirmwareWriteProtectionError>();
                return false;
            }
            
            // Set here because Execute disables password protection itself before updating.
            m_Updater.IsFwUpdAllowedInPasswordProtected = true;

            return m_Updater.Confirmation();
        }
        
        /// <summary>
        /// Non-PmcGui related part of execution.
        /// </summary>
        public override void Execute()
        {
            // Reads the current state again, so the value saved in the constructor or validation
            // is replaced by the state at execution time.
            m_PasswordProtectedBeforeFWUpgrade = PasswordProtected;

            Thread.Sleep(300);

            //stop "Access with password" in any case to avoid complexity.
            if (m_PasswordProtectedBeforeFWUpgrade)
            {
                // Converts the stored transport value to a level, e.g. a value of 3 becomes 3, so
                // the same level can be restored afterwards.
                m_PasswordProtectionLevelBeforeFWUpgrade = (ushort)TransportValueConverter.TransportValueToInt32(Device.ParameterSetProperties.Get<IDeviceProperty>("PasswordProtection").TransportValue);                
                // If protection cannot be turned off the update is not attempted and nothing needs
                // re-enabling.
                if (!DisableAccessProtection())
                {
                    Status.SetError<CouldNotDisablePasswordForFWUpdateError>();
                    if (logger.IsErrorEnabled) logger.Error(new StringBuilder().Append("Disabling password failed.").ToString());
                    return;
                }
            }
            // In mass operations the file comes from the first entry of the parameter list instead
            // of the FilePath property.
            if (MassOperationParameter != null)
            {
                // Extract file ine zip and load it.
                m_Updater.LoadFirmwareFile(MassOperationParameter.GetValueAt<IFirmwareFileProvider>(0).FilePath);
            }

            // Both branches run the updater without its confirmation step, since Confirmation
            // already ran it.
            if (Device.Handle.Communication.IsProfinet)
            {
                RunActionWithTemporaryAddress(247, () => m_Updater.Execute(false));
            }
            else
            {
                RunActionWithTemporaryAddress(255, () => m_Updater.Execute(false));
            }
            
            // Called whether or not the update succeeded, using the state and level saved above.
            ReEnableAccessProtectionWithLog(m_PasswordProtectedBeforeFWUpgrade, m_PasswordProtectionLevelBeforeFWUpgrade, "");
        }

        protected override void FinalizeAction()
        {
            // Compares the live protection state with the saved one, so a failed re-enable shows
            // up as an error.
            if (PasswordProtected != m_PasswordProtectedBeforeFWUpgrade)
            {
                Status.SetError<CouldNotReenableAccessProtectionError>();
            }

            // A problematic status skips the post-check, while a clean status needs the post-check
            // to pass before the base finalization runs.
            if (Status.IsProblematic || ConsistencyChecker.PostCheck())
            {
                base.FinalizeAction();
            }
        }

        /// <summary>
        /// Stores the path in the updater, so setting it here is what LoadFirmwareFile and Execute
        /// see.
        /// </summary>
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
 
    }
}
