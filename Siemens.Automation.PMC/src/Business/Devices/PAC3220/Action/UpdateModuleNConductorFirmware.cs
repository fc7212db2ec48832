/*
 * Runs a firmware update of the neutral-conductor module in one of a device's two module slots. It
 * does this by configuring and driving an NConductorModuleFirmwareUpdater, which holds the file
 * path, the slot settings and the transfer itself. DeviceValidation checks the device, prepares
 * password handling and picks the slot, and Confirmation checks write protection and hands over to
 * the updater. Execute lifts access protection, lets the updater transfer the firmware and
 * re-enables protection. FinalizeAction waits for the module to restart, stores the new firmware
 * version and checks that the protection state came back. DetectUpdateSlot has to run before the
 * updater executes, because it sets the slot number, command codes, flag addresses and
 * identification data the updater works with.
 */
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.PasswordHandling;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Utils;
using Siemens.Automation.PMC.Business.Devices.PAC4200.Modbus;
using System;
using System.Text;
using System.Threading;

namespace Siemens.Automation.PMC.Business.Devices.PAC3220.Action
{
    public class UpdateModuleNConductorFirmware : PAC3220DeviceAction, IFirmwareFileProvider, IFirmwareFilePath
    {
        /// <summary>
        /// Created in the constructor and replaced by SetFirmwareFile, so every delegating member
        /// works on whichever instance was set last.
        /// </summary>
        NConductorModuleFirmwareUpdater m_Updater;
        /// <summary>
        /// Slot chosen by DetectUpdateSlot, 1 or 2; 0 means no neutral-conductor module was found,
        /// which DetectUpdateSlot reports as a wrong hardware configuration.
        /// </summary>
        ushort m_UpdateSlot = 0;
        /// <summary>
        /// Captured at the start of Execute and compared with PasswordProtected in FinalizeAction
        /// to detect that the protection state did not come back.
        /// </summary>
        bool m_PasswordProtectedBeforeFWUpgrade = false;
        /// <summary>
        /// Only assigned when the device was protected; passed to ReEnableAccessProtectionWithLog
        /// so the same level is restored.
        /// </summary>
        ushort m_PasswordProtectionLevelBeforeFWUpgrade;
        /// <summary>
        /// Password value that FinalizeAction validates against and, if needed, changes away from.
        /// </summary>
        const ushort m_DefaultPassword = 0;

        public UpdateModuleNConductorFirmware(Device device, string actionText)
            : base(device, actionText)
        {
            IsOtherCommunicationAllowedOnMaster = false;  // parallel communication during update intentionally disabled
            // The updater receives this action so it can reach the device through it.
            m_Updater = new NConductorModuleFirmwareUpdater(this);
        }


        #region IFirmwareFilePath Members

        public string FilePath
        {
            get
            {
                return this.m_Updater.FilePath;
            }
            set
            {
                this.m_Updater.FilePath = value;
            }
        }

        /// <summary>
        /// Select and load a firmware update file of some sort
        /// </summary>
        /// <param name="path">The firmware update file path</param>
        /// <returns>true of loading was successful, else false</returns>
        public bool FileCheck(string path = "")
        {
            return this.m_Updater.FileCheck(path);
        }

        public bool SelectUpdateFile(string filterType, string selectedPath)
        {
            return this.m_Updater.SelectUpdateFile(filterType, selectedPath);
        }

        #endregion IFirmwareFilePath Members

        /// <summary>
        /// Lets callers holding only the file-provider interface reach this action; assigning a
        /// value has no effect.
        /// </summary>
        public PacDeviceAction Action
        {
            get
            {
                return this;
            }
            set
            {
                //not used
            }
        }

        protected override void FinalizeAction()
        {
            if (!Status.IsProblematic) // updating device WILL go into problematic state - in this case finalize action only if update runs fine
            {
                // Blocks until the module reports that it has finished initializing; the updater
                // records Timeout or Failed, and only when neither is set is the new version
                // written into the parameter set.
                m_Updater.WaitForModulInit();
                if (!m_Updater.Timeout && !m_Updater.Failed)
                {
                    GetUpdatedFWVersion();
                }
            }

            if (m_PasswordProtectedBeforeFWUpgrade)
            {
                // A result other than Valid leads to changing the password from m_DefaultPassword
                // to the one the request processor currently holds; if that change fails, an
                // access-protection error is set.
                if (PasswordValidation(((PAC4200ModbusRequestProcessor)this.ModbusRequestProcessor).CurrentPassword.ToString(), m_DefaultPassword, 0)
                    != PasswordValidationResult.Valid)
                {
                    if (logger.IsErrorEnabled)
                    {
                        logger.Error(new StringBuilder("UpdateDeviceFirmware FinalizeAction: password validation failed,"
                            + " trying to set password from default password to original one..."));
                    }

                    if (!ChangePassword(m_DefaultPassword, ((PAC4200ModbusRequestProcessor)this.ModbusRequestProcessor).CurrentPassword))
                    {
                        if (logger.IsErrorEnabled)
                        {
                            logger.Error(new StringBuilder("UpdateDeviceFirmware FinalizeAction: Changing password failed."));
                        }
                        Status.SetError<CouldNotReenableAccessProtectionError>();
                    }
                }
            }

            // Separately from the step above, any difference between the current protection state
            // and the state saved in Execute is also reported as an error.
            if (PasswordProtected != m_PasswordProtectedBeforeFWUpgrade)
            {
                Status.SetError<CouldNotReenableAccessProtectionError>();
            }
            
            ConsistencyChecker.PostCheck();
            base.FinalizeAction();
        }
        
        public override bool DeviceValidation()
        {
            // standard validation of protocol and slots from base class
            if (!base.DeviceValidation())
                return false;

            //get current access protection related parameter values and save them to class variables
            CheckPasswordRequirement();

            if (PasswordProtected)
            {
                // A failed password preparation always sets the write-rejected error, but the
                // communication error is shown only when the user did not cancel.
                if (!new PasswordProtectionHandler(this, true).PrepareExecute())
                {
                    if (!Status.IsCancelled)
                        FeedbackComposer.ShowCommunicationError();
                    Status.SetError<WriteRejectedError>();
                    return false;
                }
            }

            if (!DetectUpdateSlot())   // determination of the slot to be updated also within the confirmation request
                return false;
 
            // The final result is the consistency pre-check, which PostCheck in FinalizeAction
            // follows up on.
            if (!IsInternalNetwork())
            {
                Status.SetError<WriteRejectedError>();
                return false;
            }

            return ConsistencyChecker.PreCheck();
        }


        public void SetFirmwareFile(IFirmwareFileProvider provider)
        {
            // The provider must be an NConductorModuleFirmwareUpdater or the cast throws;
            // DetectUpdateSlot then re-applies the slot settings to the new instance, and its
            // result is ignored here.
            m_Updater = (NConductorModuleFirmwareUpdater)provider;

            DetectUpdateSlot();
        }

        private void GetUpdatedFWVersion()
        {
            // Slot numbers other than 1 and 2 leave the parameter set unchanged; the version comes
            // from the slot information the updater read after the update, indexed by slot number.
            switch (m_UpdateSlot)
            {
                case 1:
                    this.Device.ParameterSetProperties.Get<IProperty>("Slot1_ModuleInfo_FirmwareRevision").SetValueRaw(m_Updater.NewSlotInfo[1].Im0Data.SoftwareRevision.SalesVersionString);
                    break;
                case 2:
                    this.Device.ParameterSetProperties.Get<IProperty>("Slot2_ModuleInfo_FirmwareRevision").SetValueRaw(m_Updater.NewSlotInfo[2].Im0Data.SoftwareRevision.SalesVersionString);
                    break;
            }
        }

        private bool DetectUpdateSlot()
        {
            // Reset first so an earlier result cannot carry over. Slot 2 is checked after slot 1,
            // so with a single module its slot wins: a module only in slot 1 gives 1, and one only
            // in slot 2 gives 2.
            m_UpdateSlot = 0;

            if (SlotInfos[1].Im0Data.OrderID == MLFB_NEUTRAL_CONDUCTOR)
            {
                m_UpdateSlot = 1;
            }

            if (SlotInfos[2].Im0Data.OrderID == MLFB_NEUTRAL_CONDUCTOR)
            {
                m_UpdateSlot = 2;
            }

            // With modules in both slots the user picks one in a dialog showing each slot's
            // current firmware version; closing it without OK marks the action cancelled and
            // returns before the updater is touched.
            if (SlotInfos[1].Im0Data.OrderID == MLFB_NEUTRAL_CONDUCTOR
                 && SlotInfos[2].Im0Data.OrderID == MLFB_NEUTRAL_CONDUCTOR)
            {
                using (SelectSlotForModuleUpdateForm dlg = new SelectSlotForModuleUpdateForm(
                string.Format(Siemens.Automation.PMC.Properties.Resource.NConductorFWVersion, SlotInfos[1].Im0Data.SoftwareRevision.SalesVersionString),
                string.Format(Siemens.Automation.PMC.Properties.Resource.NConductorFWVersion, SlotInfos[2].Im0Data.SoftwareRevision.SalesVersionString)))
                {
                if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    m_UpdateSlot = (ushort)dlg.SelectedSlotNumber;
                }
                else
                {
                    Status.IsCancelled = true;
                    return false;
                }
            }
            }

            // Both slots share the block-free flag LDD_Bit3_, while the sync flag, start and end
            // commands and identification data differ: slot 1 uses 41/43 with LDD_Bit2_, and slot
            // 2 uses 44/46 with LDD_Bit5_.
            m_Updater.SlotNr = m_UpdateSlot;
            m_Updater.UpdateFirmwareBlockFreeAddress = "Local_Device_Diagnostics/LDD_Bit3_";
            switch (m_UpdateSlot)
            {
                case 1:
                    {
                        m_Updater.UpdateActiveSyncFlagAddress = "Local_Device_Diagnostics/LDD_Bit2_";
                        m_Updater.UpdateCommand = 41;
                        m_Updater.UpdateCommandEnd = 43;
                        m_Updater.ImData = GetIM0Data(Device.ParameterSetProperties.Get<IDeviceProperty>("Slot1_ModuleInfo"));
                        return true;
                    }
                case 2:
                    {
                        m_Updater.UpdateActiveSyncFlagAddress = "Local_Device_Diagnostics/LDD_Bit5_";
                        m_Updater.UpdateCommand = 44;
                        m_Updater.UpdateCommandEnd = 46;
                        m_Updater.ImData = GetIM0Data(Device.ParameterSetProperties.Get<IDeviceProperty>("Slot2_ModuleInfo"));
                        return true;
                    }
                default:
                    {
                        Status.SetError<WrongHardwareConfigurationError>();
                        return false;
                    }
            }
        }

        protected override bool Confirmation()
        {
            // Fails before the updater's own confirmation when general write protection blocks the
            // firmware write.
            if (!CheckWriteProtection(WriteProtectionScopes.General))
                {
                    Status.SetError<FirmwareWriteProtectionError>();
                    return false;
                }

            return m_Updater.Confirmation();
        }
        
        public override void Execute()
        {
            // Protection state is read again at execution time; if it is on, the current level is
            // saved before disabling, and a failure to disable sets the error and returns before
            // any transfer starts.
            m_PasswordProtectedBeforeFWUpgrade = PasswordProtected;
            Thread.Sleep(300);
            if (m_PasswordProtectedBeforeFWUpgrade)
            {
                m_PasswordProtectionLevelBeforeFWUpgrade = (ushort)TransportValueConverter.TransportValueToInt32(
                    Device.ParameterSetProperties.Get<IDeviceProperty>("PasswordProtection").TransportValue);
                if (!DisableAccessProtection())
                {
                    Status.SetError<CouldNotDisablePasswordForFWUpdateError>();
                    if (logger.IsErrorEnabled)
                    {
                        logger.Error(new StringBuilder("Disabling password failed.").ToString());
                    }
                    return;
                }
            }

            // The outcome of the transfer is not checked here, so re-enabling protection at the
            // saved level always follows it.
            m_Updater.Execute(false);

            ReEnableAccessProtectionWithLog(m_PasswordProtectedBeforeFWUpgrade, 
                m_PasswordProtectionLevelBeforeFWUpgrade);
        }

        /// <summary>
        /// Both overrides return true, so the base class's module-version and firmware checks never
        /// reject this action.
        /// </summary>
        protected override bool IsModuleSupportedByThisVersion(ModuleTypeEnum slotType, string deviceSWVersion)
        {
            return true;
        }

        protected override bool CheckFirmware(string currentFwVersion, DeviceValidationQuestion question)
        {
            return true;
        }


    }
}
