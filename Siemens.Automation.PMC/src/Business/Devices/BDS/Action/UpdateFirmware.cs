/*
 * Runs a mass-operation firmware update as a package: the device updater plus an optional Profibus
 * or Profinet module updater, one after another. The updaters are built once from
 * MassOperationParameter. Before it validates or executes, each one receives this action's text,
 * master, password flag, progress dialog and device, and becomes CurrentDeviceAction. Validation
 * runs each updater under temporary address 247 and stops at the first failure. Execution runs
 * each under address 255, copies its Status back and stops at the first problem, naming the failed
 * file. Updaters with an empty file path are skipped in both phases.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Controls.MassOperations;
using Siemens.Automation.PMC.Protocols.Modbus;

namespace Siemens.Automation.PMC.Business.Devices.BDS.Action
{
    [UpdateFirmwareFeedbackComposerUser]
    internal class UpdateFirmware : BDSDeviceAction, IPackagedDeviceAction
    {
        #region Constructors

        public UpdateFirmware(Device device, string actionText) : base(device, actionText)
        {
            IsOtherCommunicationAllowedOnMaster = false;
        }

        #endregion // Constructors

        #region Properties
        /// <summary>
        /// Built on first access and then cached, so MassOperationParameter must be set by then.
        /// Index 0 must hold a BDSDeviceAction or the cast throws, and indexes 2 and 3 hold the
        /// module files.
        /// </summary>
        private IEnumerable<BDSDeviceAction> Updaters
        {
            get
            {
                if (m_Updaters == null)
                {
                    m_Updaters = new List<BDSDeviceAction>
                                    {
                                        (BDSDeviceAction)MassOperationParameter.GetValueAt<IFirmwareFileProvider>(0)
                                    };

                    var profibusModuleUpdaterFile = MassOperationParameter.GetValueAt<IFirmwareFileProvider>(2);
                    // Slot1 cannot be both 2 and 4, so the list holds at most two updaters. For
                    // example, Slot1 2 with a file at index 2 gives device plus Profibus, and
                    // Slot1 4 with a file at index 3 gives device plus Profinet.
                    if (profibusModuleUpdaterFile != null && Device.Handle.Communication.Slot1 == 2)
                    {
                        // Module updaters start with no device, and SetUpdaterParamters supplies
                        // it later.
                        var profibusModuleUpdater = new UpdateModulePACProfibusFirmware(null, null) { IsQuiet = true, FilePath = profibusModuleUpdaterFile.FilePath };
                        profibusModuleUpdater.SetFirmwareFile(profibusModuleUpdaterFile);
                        m_Updaters.Add(profibusModuleUpdater);
                    }
                    var profinetModuleUpdaterFile = MassOperationParameter.GetValueAt<IFirmwareFileProvider>(3);
                    if (profinetModuleUpdaterFile != null && Device.Handle.Communication.Slot1 == 4)
                    {
                        var profinetModuleUpdater = new UpdateModulePACProfinetFirmware(null, null) { IsQuiet = true, FilePath = profinetModuleUpdaterFile.FilePath };
                        profinetModuleUpdater.SetFirmwareFile(profinetModuleUpdaterFile);
                        m_Updaters.Add(profinetModuleUpdater);
                    }
                }
                return m_Updaters;
            }
        }
        
        /// <summary>
        /// Null until an updater has been configured, then the last one passed to
        /// SetUpdaterParamters.
        /// </summary>
        DeviceAction IPackagedDeviceAction.CurrentDeviceAction
        {
            get { return m_CurrentDeviceAction; }
        }
        #endregion // Properties

        #region Public methods

        [UsedImplicitly]
        public static Control CreateParameterControl(TypeId typeId)
        {
            // Any type other than COM100 gets a COM800 control.
            if (typeId == TypeId.COM100)
            {
                return new UpdateDeviceFirmwareControl(TypeId.COM100, new UpdateDeviceFirmware(null, null) { IsQuiet = true });
            }

            return new UpdateDeviceFirmwareControl(TypeId.COM800, new UpdateDeviceFirmware(null, null) { IsQuiet = true });
        }

        #endregion // Public methods

        #region Overrides of PortDeviceAction
        public override bool DeviceValidation()
        {
            // All stops at the first updater that fails, so later updaters are neither configured
            // nor validated.
            return Updaters.All(ExecuteDeviceValidation);
        }

        public override void Execute()
        {
            foreach (var fwUpdater in Updaters)
            {
                if (!string.IsNullOrEmpty(((IFirmwareFileProvider)fwUpdater).FilePath))
                {
                    ExecuteUpdate(fwUpdater);

                    // Once one updater fails, the remaining ones are not run.
                    if (Status.IsProblematic)
                    {
                        ((IUpdateFirmwareFeedbackComposer) FeedbackComposer).SetMassOperationFirmwareUpdateFailedText(((IFirmwareFileProvider) fwUpdater).FilePath);
                        return;
                    }
                }
            }
        }

        protected override ICommunicationMaster CreateTcpMaster(byte modbusAddress, IModbusTransport transport)
        {
            // the android app queries the address 247 to get the slave information ('/node_activity' command)
            // so we may not use 247 as modbus addess for CoM100i
            return base.CreateTcpMaster(255, transport);
        }
        #endregion // Overrides of PortDeviceAction

        #region Overrides of BdsDeviceAction

        private void SetUpdaterParamters(BDSDeviceAction firmwareUpdater)
        {
            firmwareUpdater.Text = this.Text;
            firmwareUpdater.Master = this.Master;
            firmwareUpdater.PasswordProtected = this.PasswordProtected;
            firmwareUpdater.ProgressBarDialog = this.ProgressBarDialog;
            firmwareUpdater.DisableProgressBar = DisableProgressBar;
            firmwareUpdater.Device = Device;
            // Makes this updater the one reported through
            // IPackagedDeviceAction.CurrentDeviceAction.
            m_CurrentDeviceAction = firmwareUpdater;
        }

        private bool ExecuteDeviceValidation(BDSDeviceAction firmwareUpdater)
        {
            var ret = true;
            // A null updater counts as valid.
            if (firmwareUpdater != null)
            {
                SetUpdaterParamters(firmwareUpdater);
                // An empty file path also counts as valid, without the interface check.
                if (!string.IsNullOrEmpty(((IFirmwareFileProvider) firmwareUpdater).FilePath))
                {
                    if(!firmwareUpdater.CommandEnabledViaCurrentInterface())
                    {
                        ((IUpdateFirmwareFeedbackComposer)FeedbackComposer).SetMassOperationNotAllowedThroughCurrentInterfaceText();
                        return false;
                    }

                    RunActionWithTemporaryAddress(247, () =>
                    {
                        ret = firmwareUpdater.DeviceValidation();
                    });
                }
            }
            return ret;
        }

        private void ExecuteUpdate(BDSDeviceAction firmwareUpdater)
        {
            SetUpdaterParamters(firmwareUpdater);
            RunActionWithTemporaryAddress(255, firmwareUpdater.Execute);
            // Copying the updater's status lets Execute see its failure through
            // Status.IsProblematic.
            Status.SetFromOtherStatusObject(firmwareUpdater.Status);
        }

        #endregion

        #region private member
        private List<BDSDeviceAction> m_Updaters;
        private DeviceAction m_CurrentDeviceAction;
        #endregion // private member
    }
}
