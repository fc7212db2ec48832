/*
 * Updates device firmware from a zip file by wrapping an UpdateSnGDeviceFirmwareZip updater, which
 * handles file checks, confirmation, recovery and transfer while this class adds device
 * validation. DeviceValidation reads IM0 data and hands it to the updater. Under temporary address
 * 247 it checks slot 1, asks the user about the configuration, rejects non-internal networks and
 * runs base validation, and ConsistencyChecker.PreCheck must also pass. Execute picks the update
 * procedure from the software revision, and in a mass operation loads the file named by the first
 * parameter. RecoverFromUpdateMode can set m_BootloaderMode, which makes a later validation skip
 * the write-protection check and the IM0 read.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Controls.MassOperations;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices.BDS.Action
{
    [UsedImplicitly]
    [UpdateFirmwareFeedbackComposerUser]
    public class UpdateDeviceFirmware : BDSDeviceAction, IFirmwareFileProvider, IFirmwareFilePath
    {
        private readonly UpdateSnGDeviceFirmwareZip m_Updater;

        #region Constructors

        public UpdateDeviceFirmware(Device device, string actionText) : base(device, actionText)
        {
            IsOtherCommunicationAllowedOnMaster = false;
            FeedbackComposer.ButtonsOfShowCommunicationError = PmcFeedbackBoxButton.OnlineWizardRetryCancelDetails;
            m_Updater = new UpdateSnGDeviceFirmwareZip(SystemFileDeviceIds.COM800, this, new BDSGlobalState(), new BDSFirmwareUpdateState(), new BDSFwVersion(this));
        }

        #endregion //Constructors

        #region Properties

        public string FilePath
        {
            get { return m_Updater.FilePath; }
            set { m_Updater.FilePath = value; }
        }

        public PacDeviceAction Action
        {
            set { /* Do nothing as this implemenation has no action */ }
        }

        public bool FileCheck(string path = "") { return m_Updater.FileCheck(path); }

        public bool SelectUpdateFile(string filterType, string selectedPath)
        {
            return m_Updater.SelectUpdateFile(filterType, selectedPath);
        }

        public bool CriticalError { get { return Status.IsCritical; } }

        public override bool IsStoppable { get { return false; } }

        #endregion //Properties

        #region Public methods

        [UsedImplicitly]
        public static Control CreateParameterControl(TypeId typeId)
        {
            // This updater has no action or state objects, unlike the one the constructor builds.
            return new UpdateDeviceFirmwareControl(typeId, new UpdateSnGDeviceFirmwareZip(SystemFileDeviceIds.COM800, null, null, null, null));
        }

        #endregion // Public methods

        #region Overrides of BdsDeviceAction

        private bool m_BootloaderMode;

        public override bool DeviceValidation()
        {
            // A device already in update mode passes at once, skipping the slot, configuration,
            // network and consistency checks.
            if (IsUpdateMode())
            {
                m_DeviceIm0Data = GetIM0Data(Device.ParameterSetProperties.Get<IDeviceProperty>("IM0Data"));
                m_Updater.ImData = m_DeviceIm0Data;
                return true;
            }
            else
            {
                // In bootloader mode m_DeviceIm0Data is left as it was rather than read again.
                if (!m_BootloaderMode)
                {
                    // Check if device is Write-Protected!
                    if (CancelActionBecauseOfWriteProtection())
                        return false;

                    m_DeviceIm0Data = GetIM0Data(Device.ParameterSetProperties.Get<IDeviceProperty>("IM0Data"));
                }
            }
            bool returnValue = false;
            RunActionWithTemporaryAddress(247, () =>
            {
                m_Updater.ImData = m_DeviceIm0Data;
                // Calls the base version explicitly, because this class's override returns only a
                // fixed empty slot 1.
                m_SlotInfo = base.GetSlotOccupancy();
                int newDeviceInterface = -1;
                var question = new ProfinetModuleCapableDeviceValidationQuestion(Device.Text, Text, Device.ParameterSetProperties, null);
                // newDeviceInterface stays -1 unless slot 1 holds a Profinet module.
                if (m_SlotInfo[1].ModuleType == ModuleTypeEnum.ProfinetModule)
                {
                    CheckModuleDeviceEthernetInterface(question, "SCRATCHPAD_MODULE_0_PROFINET_PowerConfig", out newDeviceInterface);
                }
                DoInMainThread(() =>
                {
                    returnValue = AskForConfigUpdate(question, m_SlotInfo, m_DeviceIm0Data, newDeviceInterface);
                });
                // A non-internal network overrides a Yes from the user with WriteRejectedError.
                if (!IsInternalNetwork())
                {
                    Status.SetError<DeviceActionError.WriteRejectedError>();
                    returnValue = false;
                }

                if (returnValue)
                {
                    returnValue = base.DeviceValidation();
                }
            });
            // PreCheck runs only when returnValue is true, because && short-circuits.
            return returnValue && ConsistencyChecker.PreCheck();
        }
                

        public override void Execute()
        {
            if (!CommandEnabledViaCurrentInterface()) return;

            // Revisions that compare below V3.1.0 select the other update procedure.
            bool otherUpdateProcedure = m_Updater.ImData.SoftwareRevision.CompareTo(new PmcVersion('V', 3, 1, 0)) < 0;

            if (MassOperationParameter != null)
            {
                // In a mass operation the firmware is loaded from the path of the first
                // parameter's provider.
                m_Updater.LoadFirmwareFile(MassOperationParameter.GetValueAt<IFirmwareFileProvider>(0).FilePath);
            }

            m_Updater.Execute(otherUpdateProcedure);
        }


        protected override bool RecoverFromUpdateMode()
        {
            // If recovery ends in a timeout error, the device is waited for with
            // WaitForDeviceToReboot(90000) before the status checks below.
            if (m_Updater.IsUpdateMode())
            {
                m_Updater.RecoverFromUpdateMode();
                if (Status.Error.Is<DeviceActionError.TimeoutError>())
                    WaitForDeviceToReboot(90000);
            }

            // A bootloader-mode error is not treated as a failure: Status is cleared,
            // m_BootloaderMode is set and recovery is reported as done.
            if (Status.Error.Is<DeviceActionError.DeviceIsInBootloaderModeError>())
            {
                Status.Reset();
                m_BootloaderMode = true;
                return true;
            }

            return !Status.IsProblematic;
        }

        /// <summary>
        /// Resets Status and reports slot 1 as empty with NullData without reading the device.
        /// DeviceValidation bypasses this with base.GetSlotOccupancy.
        /// </summary>
        protected internal override Dictionary<int, SlotInfo> GetSlotOccupancy()
        {
            Status.Reset();
            return new Dictionary<int, SlotInfo>
                       {
                           {1, new SlotInfo(ModuleTypeEnum.None, IMData.NullData) }
                       };
        }

        /// <summary>
        /// Module configuration checks always pass for this action.
        /// </summary>
        protected override bool IsModuleConfigurationValid()
        {
            return true;
        }

        protected override bool CheckModuleConfiguration(ProfinetModuleCapableDeviceValidationQuestion question, ref int newDeviceInterface)
        {
            return true;
        }

        /// <summary>
        /// Checks the variant against the IM0 data kept from DeviceValidation.
        /// </summary>
        protected override bool CheckDeviceTypeParameters(DeviceValidationQuestion question)
        {
            return question.CheckVariant(this, m_DeviceIm0Data);
        }

        protected override ICommunicationMaster CreateTcpMaster(byte modbusAddress, IModbusTransport transport)
        {
            // the android app queries the address 247 to get the slave information ('/node_activity' command)
            // so we may not use 247 as modbus addess for CoM100i
            return base.CreateTcpMaster(255, transport);
        }

        protected override bool Confirmation()
        {
            return m_Updater.Confirmation();
        }

        protected override void FinalizeAction()
        {
            // Base finalization runs when the action already failed or when PostCheck passes. A
            // run without problems whose PostCheck fails skips it.
            if (Status.IsProblematic || ConsistencyChecker.PostCheck())
            {
                base.FinalizeAction();
            }
        }
        #endregion
    }
}
