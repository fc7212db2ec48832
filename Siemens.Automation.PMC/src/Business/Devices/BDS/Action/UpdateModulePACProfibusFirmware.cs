/*
 * Runs a firmware update of a Profibus module plugged into a BDS device. File selection,
 * confirmation and the transfer are delegated to a PacProfibusModuleFirmwareUpdater. After a
 * successful transfer it waits for the module to initialise, sends a finish command without
 * waiting for an answer, then waits with a 90000 ms limit for the device to reboot. FinalizeAction
 * writes the new firmware revision into the device properties. It runs the base finalization only
 * when the status is problematic or the post-update consistency check passes. Other traffic on the
 * master is blocked meanwhile, and the action cannot be stopped.
 */
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Business.Devices.BDS.Action
{
    internal class UpdateModulePACProfibusFirmware : BDSDeviceAction, IFirmwareFileProvider, IFirmwareFilePath
    {
        private PacProfibusModuleFirmwareUpdater m_Updater;
        public UpdateModulePACProfibusFirmware(Device device, string text) : base(device, text)
        {
            IsOtherCommunicationAllowedOnMaster = false;
            m_Updater = new PacProfibusModuleFirmwareUpdater(this);
        }

        public string FilePath
        {
            get { return m_Updater.FilePath; }
            set { m_Updater.FilePath = value; }
        }

        public bool FileCheck(string path = "")
        {
            return m_Updater.FileCheck(path);
        }

        public bool SelectUpdateFile(string filterType, string selectedPath)
        {
            return m_Updater.SelectUpdateFile(filterType, selectedPath);
        }

        public PacDeviceAction Action
        {
            set {}
        }

        public void SetFirmwareFile(IFirmwareFileProvider provider)
        {
            // The provider must be a PacProfibusModuleFirmwareUpdater, or the cast throws; it
            // takes over the current updater's Action before replacing it.
            var firmwareInfos = (PacProfibusModuleFirmwareUpdater)provider;
            firmwareInfos.Action = m_Updater.Action;
            m_Updater = firmwareInfos;
        }

        protected override bool Confirmation()
        {
            return m_Updater.Confirmation();
        }

        protected override bool IsModuleConfigurationValid()
        {
            // Accepted only when the slot info at index 1 reports a Profibus module.
            var module = m_SlotInfo[1].ModuleType;
            return module == ModuleTypeEnum.ProfibusModule;
        }

        public override void Execute()
        {
            m_Updater.Execute();
            if (!Status.IsProblematic)
            {
                m_Updater.WaitForModulInit();
                var actionCommand = DeviceCommandFactory.CreateFinishModulFwUpdate(Device as BDSDevice);
                SendToDeviceNoResponse(actionCommand.Item1, actionCommand.Item2);
                WaitForDeviceToReboot(90000);
            }
        }

        protected override void FinalizeAction()
        {
            var index = m_Updater.IndexOfUpdatedSlot;
            // The property name uses index - 1, while SlotInfosAfterUpdate is read at index:
            // updated slot 1 maps to BDS_ACC_IM0_DATA_MODULE_0_FirmwareRevision.
            var parameterName = $"BDS_ACC_IM0_DATA_MODULE_{index - 1}_FirmwareRevision";
            Device.ParameterSetProperties.Get<IProperty>(parameterName).SetValueRaw(m_Updater.SlotInfosAfterUpdate[index].Im0Data.SoftwareRevision.SalesVersionString);
            m_Updater.ShowResultDialog();
            if (Status.IsProblematic || ConsistencyChecker.PostCheck())
            {
                base.FinalizeAction();
            }
        }

        public override bool IsStoppable
        {
            get { return false; }
        }

        public override bool DeviceValidation()
        {
            // The consistency pre-check runs only when base validation passes.
            return base.DeviceValidation() && ConsistencyChecker.PreCheck();
        }
    }
}
