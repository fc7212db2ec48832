/*
 * Firmware update action for DSP800 that also acts as the file provider for mass operations,
 * passing file selection and checks to the shared DSP800 zip updater. Execute reads the IM0 data
 * from the device property. It decides a reset from the software revision and runs the update with
 * the undefined slave address. Validation, recovery and the TCP master follow the same pattern as
 * UpdateDeviceFirmware, without the consistency checks.
 */
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.PasswordHandling;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Controls.MassOperations;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Utils;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Business.Devices.DSP800.Action
{
    [UsedImplicitly]
    [UpdateFirmwareFeedbackComposerUser]
    public class UpdateFirmware : DSP800DeviceAction, IFirmwareFileProvider, IFirmwareFilePath
    {
        private readonly UpdateDeviceFirmware.UpdateDSP800DeviceFirmwareZip m_Updater;
        private readonly string m_ActionText;

        public UpdateFirmware(Device device, string actionText) : base(device, actionText)
        {
            IsOtherCommunicationAllowedOnMaster = false;
            // Communication errors offer online wizard, retry, cancel and details buttons.
            FeedbackComposer.ButtonsOfShowCommunicationError = PmcFeedbackBoxButton.OnlineWizardRetryCancelDetails;
            m_ActionText = actionText;
            m_Updater = new UpdateDeviceFirmware.UpdateDSP800DeviceFirmwareZip(SystemFileDeviceIds.DSP800, this, new DSPGlobalSate(), new DSPFirmwareUpdateState(), new DSPFwVersion(this));
        }

        #region ---------------- IFirmwareFileProvider and IFirmwareFilePath -------------------

        public string FilePath
        {
            get { return m_Updater.FilePath; }
            set { m_Updater.FilePath = value; }
        }

        public PacDeviceAction Action
        {
            // The assigned value is discarded.
            set { }
        }
        public bool FileCheck(string path = "")
        {
            return m_Updater.FileCheck(path);
        }

        public bool SelectUpdateFile(string filterType, string selectedPath)
        {
            return m_Updater.SelectUpdateFile(filterType, selectedPath);
        }


        #endregion

        public override bool IsStoppable
        {
            get { return false; }
        }

        [UsedImplicitly]
        public static Control CreateParameterControl(TypeId typeId)
        {
            return new UpdateDeviceFirmwareControl(typeId, new UpdateDeviceFirmware.UpdateDSP800DeviceFirmwareZip(SystemFileDeviceIds.DSP800));
        }

        /// <summary>
        /// Same password gate as UpdateDeviceFirmware, then base validation under the undefined
        /// address, with no consistency pre-check.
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
            return returnValue;
        }

        public override void Execute()
        {
            if (MassOperationParameter != null)
            {
                // In a mass operation, the first parameter's file provider supplies the path.
                m_Updater.LoadFirmwareFile(MassOperationParameter.GetValueAt<IFirmwareFileProvider>(0).FilePath);
            }
            m_ImData = GetIM0Data(Device.ParameterSetProperties.Get<IDeviceProperty>("IM0Data"));
            m_Updater.ImData = m_ImData;
            // A reset is requested when the device software revision is below V2.0.0, for example
            // V1.5.0. The updater also forces one for packages with major version below 2.
            bool resetDevice = m_Updater.ImData.SoftwareRevision.CompareTo(new PmcVersion('V', 2, 0, 0)) < 0;
            RunActionWithTemporaryAddress(SlaveId.Undef, () => m_Updater.Execute(resetDevice));
        }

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

        internal protected override Dictionary<int, SlotInfo> GetSlotOccupancy()
        {
            // The status is reset before reporting. The result is a single slot 1 with no module
            // type and null IM data.
            Status.Reset();
            //DSP800 has only one Slot!
            return new Dictionary<int, SlotInfo>
            {
                { 1, new SlotInfo(ModuleTypeEnum.None, IMData.NullData) }
            };
        }

        protected override bool CheckDeviceTypeParameters(DeviceValidationQuestion question)
        {
            // Only the variant is checked, using whatever IM0 data was last stored in m_ImData.
            if (!question.CheckVariant(this, m_ImData))
            {
                return false;
            }

            return true;
        }

        protected override ICommunicationMaster CreateTcpMaster(byte modbusAddress, IModbusTransport transport)
        {
            // The requested address is ignored and the undefined slave ID is always used.
            return base.CreateTcpMaster((byte)SlaveId.Undef, transport);
        }

        protected override bool Confirmation()
        {
            // Unlike UpdateDeviceFirmware, the IM0 data is not loaded before the updater's
            // confirmation.
            return m_Updater.Confirmation();
        }
    }
}
