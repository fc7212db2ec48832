/*
 * Updates DSP800 firmware from a zip package. The nested updater may flash a bridge firmware
 * before the main firmware, and lifts password protection for the duration of the update. The
 * action's validation, execution and recovery run against the undefined slave address.
 * FinalizeAction reports an error if protection ended in a different state than it started, and
 * finishes only when the status is already problematic or the post-update consistency check
 * passes.
 */
using log4net;
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.PasswordHandling;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Controls.MassOperations;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Utils;
using System;
using System.Reflection;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Business.Devices.DSP800.Action
{
    [UsedImplicitly]
    [UpdateFirmwareFeedbackComposerUser]
    public class UpdateDeviceFirmware : DSP800DeviceAction, IFirmwareFilePath
    {
        private readonly UpdateDSP800DeviceFirmwareZip m_Updater;

        public override bool IsStoppable
        {
            get { return false; }
        }

        public UpdateDeviceFirmware(Device device, string actionText) : base(device, actionText)
        {
            // No other communication may use the master while this action runs.
            IsOtherCommunicationAllowedOnMaster = false;
            m_Updater = new UpdateDSP800DeviceFirmwareZip(SystemFileDeviceIds.DSP800, this, new DSPGlobalSate(), new DSPFirmwareUpdateState(), new DSPFwVersion(this));
        }

        [UsedImplicitly]
        public static Control CreateParameterControl(TypeId typeId)
        {
            // This updater has no device action and serves only the parameter control.
            return new UpdateDeviceFirmwareControl(typeId, new UpdateDSP800DeviceFirmwareZip(SystemFileDeviceIds.DSP800));
        }

        /// <summary>
        /// Recovery is attempted only while the device is still in update mode; after a timeout it
        /// also waits for a reboot. The result is true unless the status is problematic.
        /// </summary>
        protected override bool RecoverFromUpdateMode()
        {
            if (m_Updater.IsUpdateMode())
            {
                m_Updater.RecoverFromUpdateMode();
                if (Status.Error.Is<TimeoutError>())
                {
                    WaitForDeviceToReboot();
                }
            }
            return !Status.IsProblematic;
        }

        /// <summary>
        /// When the device is protected, the password must be prepared first. A failure shows the
        /// communication error unless the user cancelled, and sets WriteRejectedError. Base
        /// validation then runs with the temporary undefined address, and the consistency pre-check
        /// runs only if that validation passed.
        /// </summary>
        public override bool DeviceValidation()
        {
            bool returnValue = false;
            CheckPasswordRequirement();
            if (PasswordProtected && !new PasswordProtectionHandler(this, true).PrepareExecute())
            {
                if (!Status.IsCancelled)
                {
                    FeedbackComposer.ShowCommunicationError();
                }
                Status.SetError<WriteRejectedError>();
                return false;
            }

            RunActionWithTemporaryAddress(SlaveId.Undef, () => returnValue = base.DeviceValidation());
            return returnValue && ConsistencyChecker.PreCheck();
        }

        protected override bool CheckDeviceTypeParameters(DeviceValidationQuestion question)
        {
            // Only the variant is checked, against the IM0 data that Confirmation reads.
            if (!question.CheckVariant(this, m_ImData))
            {
                return false;
            }

            return true;
        }

        protected override ICommunicationMaster CreateTcpMaster(byte modbusAddress, IModbusTransport transport)
        {
            // The requested address is ignored and the undefined slave ID is always used.
            return base.CreateTcpMaster((byte) SlaveId.Undef, transport);
        }

        protected override bool Confirmation()
        {
            // The IM0 data must reach the updater before its confirmation runs.
            m_ImData = GetIM0Data(Device.ParameterSetProperties.Get<IDeviceProperty>("IM0Data"));
            m_Updater.ImData = m_ImData;
            return m_Updater.Confirmation();
        }

        public override void Execute()
        {
            if (MassOperationParameter != null)
            {
                // In a mass operation, the firmware file comes from the first parameter's file
                // provider.
                m_Updater.LoadFirmwareFile(MassOperationParameter.GetValueAt<IFirmwareFileProvider>(0).FilePath);
            }
            RunActionWithTemporaryAddress(SlaveId.Undef, () => m_Updater.Execute());
        }

        protected override void FinalizeAction()
        {
            // The protection state differing from its start means the final restore did not
            // happen.
            if (m_Updater.ReEnablePasswordProtectionFailed())
            {
                Status.SetError<CouldNotReenableAccessProtectionError>();
            }
            if(Status.IsProblematic || ConsistencyChecker.PostCheck())
            {
                base.FinalizeAction();
            }
        }

        public string FilePath
        {
            get { return m_Updater.FilePath; }
            set { m_Updater.FilePath = value; }
        }

        /// <summary>
        /// Zip-based DSP800 updater that can apply a bridge firmware first and toggles password
        /// protection around the whole update.
        /// </summary>
        internal class UpdateDSP800DeviceFirmwareZip : UpdateSnGDeviceFirmwareZip
        {
            private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
            private bool m_PasswordProtectedBeforeFWUpgrade;

            /// <summary>
            /// Protected devices get a different confirmation text.
            /// </summary>
            protected override string ConfirmationText
            {
                get
                {
                    if (m_DeviceAction.PasswordProtected)
                    {
                        return Resource.ConfirmMsgUpdatePasswordProtectedDevice_CAT_MESSAGEDETAILS;
                    }
                    return Resource.ConfirmMsgUpdateDevice_CAT_MESSAGE;
                }
            }

            public UpdateDSP800DeviceFirmwareZip(SystemFileDeviceId deviceType,
                DeviceAction deviceAction = null,
                IGlobalState globalState = null,
                IFirmwareUpdateState firmwareUpdateState = null,
                IFwVersion fwVersion = null)
                : base(deviceType, deviceAction, globalState, firmwareUpdateState, fwVersion)
            {
            }

            /// <summary>
            /// Sends the enable/disable command built from the current state and flips
            /// PasswordProtected only if the status stays unproblematic. Example: protected true →
            /// command sent → false. On failure the flag keeps its old value and the method returns
            /// false.
            /// </summary>
            private bool ChangeAccessProtection()
            {
                bool oldProtectedState = m_DeviceAction.PasswordProtected;
                var addressCommandPair = DeviceCommandFactory.CreateEnableDisablePassword(m_DeviceAction, oldProtectedState);
                m_DeviceAction.SendToDevice(addressCommandPair.Item1, addressCommandPair.Item2);
                if (!m_DeviceAction.Status.IsProblematic)
                {
                    m_DeviceAction.PasswordProtected = !oldProtectedState;
                    return true;
                }
                return false;
            }

            internal override void Execute(bool isResetDevice = false)
            {
                // Packages with major version below 2 always force a device reset; for example 1.x
                // sets it even when the caller passed false.
                isResetDevice = isResetDevice || m_UpdateFile.ProductVersion.Version.Major < 2;
                // Remembers the starting protection state. It decides whether protection is
                // restored after the last flash and feeds ReEnablePasswordProtectionFailed.
                m_PasswordProtectedBeforeFWUpgrade = m_DeviceAction.PasswordProtected;

                // Protection is lifted before any flash; if that fails, nothing is flashed.
                if (m_PasswordProtectedBeforeFWUpgrade && !ChangeAccessProtection())
                {
                    return;
                }

                // For an unknown device whose bridge need is not yet decided, the package decides.
                // A package that cannot decide, or lacks a needed bridge for the mass operation,
                // is a WrongUpdatePackageError.
                if (m_unknownDevice && !m_needBridge)
                {
                    if (!SetBridgeFwParams(out m_actDevNeedBridge))
                    {
                        m_DeviceAction.Status.SetError<WrongUpdatePackageError>();
                        return;
                    }

                    if (m_actDevNeedBridge && !LoadBridgeAtMassOp())
                    {
                        m_DeviceAction.Status.SetError<WrongUpdatePackageError>();
                        return;
                    }
                }

                //Bridge firmware update
                if (m_needBridge || m_actDevNeedBridge)
                {
                    // The bridge is flashed first, and a bridge failure stops the main flash.
                    if (!ExecuteBridgeAndUpdateFirmware(m_BridgeFile, isResetDevice, true))
                    {
                        return;
                    }
                }

                ExecuteBridgeAndUpdateFirmware(m_UpdateFile, isResetDevice, false);
            }

            /// <summary>
            /// Loads the set, flashes it, and returns true only on success. A failed load returns
            /// before any flash or protection change.
            /// </summary>
            internal bool ExecuteBridgeAndUpdateFirmware(SnGFirmwareZipFile fwSetFile, bool isResetDevice, bool bridgeFw)
            {
                if (!LoadFile(fwSetFile))
                {
                    return false;
                }

                if (!ExecuteUpdate(m_FirmwareFilesToSend, isResetDevice, fwSetFile.ProductVersion))
                {
                    // The status is cloned before recovery and the protection restore, then put
                    // back in both outcomes, so the caller sees the flash error and not theirs.
                    DeviceActionStatus status = DeviceActionStatus.Clone(m_DeviceAction.Status);
                    RecoverFromUpdateMode(); //Recover from Updatemode, because of timeoutException or CommuncationError occur
                    // Protection was lifted before this flash, so it is restored here. No further
                    // flash follows a failure, so this also applies after a failed bridge.
                    if (m_PasswordProtectedBeforeFWUpgrade && !ChangeAccessProtection())
                    {
                        m_DeviceAction.Status.SetFromOtherStatusObject(status);
                        return false;
                    }
                    m_DeviceAction.Status.SetFromOtherStatusObject(status);
                    return false;
                }
                else
                {
                    // After a successful flash, protection is restored and the success message is
                    // shown only for the main firmware; the success message is also skipped in
                    // quiet mode. A failed restore returns false.
                    if (m_PasswordProtectedBeforeFWUpgrade && !bridgeFw && !ChangeAccessProtection())
                    {
                        return false;
                    }
                    if (!m_DeviceAction.IsQuiet && !bridgeFw)
                    {
                        FeedbackHandler.Show(Resource.ErrorMsgUpdateFinishedSuccess_CAT_MESSAGE, "", PmcFeedbackBoxButton.OK, 
                            PmcFeedbackBoxIcon.Info, PmcFeedbackBoxAcceptButton.OK);
                    }
                }
                // Only a successful flash reaches this point, so Execute may go on to the main
                // firmware.
                return true;
            }

            /// <summary>
            /// Example: started protected (true), lifted to false, restore failed → false ≠ true →
            /// true.
            /// </summary>
            public bool ReEnablePasswordProtectionFailed()
            {
                return m_PasswordProtectedBeforeFWUpgrade != m_DeviceAction.PasswordProtected;
            }
        }
    }
}
