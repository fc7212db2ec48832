/*
 * Runs a firmware update of a Profinet module plugged into a BDS device through a
 * PacProfinetModuleFirmwareUpdater, choosing the path from the module's order number. Execute
 * first requires the DeviceInterface property to be "2". A module matching
 * MLFB_PROFINETMODULE_V1_1 is updated over the current connection. A V1_2 module instead gets its
 * own Modbus TCP master for unit 255, built from the device's Ethernet interface and disposed
 * afterwards. Validation needs a ready updater, the base validation and a consistency pre-check.
 * Finalization runs the base step only when the status is problematic or the post-check passes.
 */
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using System;
using System.Linq;
using System.Net;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;

namespace Siemens.Automation.PMC.Business.Devices.BDS.Action
{
    internal class UpdateModulePACProfinetFirmware : BDSDeviceAction, IFirmwareFileProvider, IFirmwareFilePath
    {
        private PacProfinetModuleFirmwareUpdater m_Updater;
        public UpdateModulePACProfinetFirmware(Device device, string text) : base(device, text)
        {
            IsOtherCommunicationAllowedOnMaster = false;
            m_Updater = new PacProfinetModuleFirmwareUpdater(this);
        }

        public override bool IsStoppable
        {
            get { return false; }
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
            // The cast throws for any provider that is not a PacProfinetModuleFirmwareUpdater; the
            // current Action is carried over to the new updater.
            var firmwareInfos = (PacProfinetModuleFirmwareUpdater)provider;
            firmwareInfos.Action = m_Updater.Action;
            m_Updater = firmwareInfos;
        }

        protected override bool Confirmation()
        {
            // Write protection cancels the action before the updater is asked to confirm.
            return !CancelActionBecauseOfWriteProtection() && m_Updater.Confirmation();
        }

        protected override bool IsModuleConfigurationValid()
        {
            var module = m_SlotInfo[1].ModuleType;
            return module == ModuleTypeEnum.ProfinetModule;
        }

        public override bool DeviceValidation()
        {
            // Evaluated left to right, so the device is neither validated nor pre-checked while
            // the updater is not ready.
            return m_Updater.IsDeviceReadyForUpdate && base.DeviceValidation() && ConsistencyChecker.PreCheck();
        }

        public override bool IsInternalNetwork()
        {
            IResult result = null;
            // ByteOffset and ByteCount are halved before slicing the result content: an 8-byte
            // offset and a 4-byte length give Skip(4).Take(2).
            var propStart = Device.ParameterSetProperties.Get<ICompoundElement>("SCRATCHPAD_MODULE_0_PROFINET_PowerConfig_SCRATCHPAD_PROFINET_IP_ADDRESS_IPV4_ADDR").ByteOffset / 2;
            var propStop = Device.ParameterSetProperties.Get<ICompoundElement>("SCRATCHPAD_MODULE_0_PROFINET_PowerConfig_SCRATCHPAD_PROFINET_IP_ADDRESS_IPV4_ADDR").ByteCount / 2;

            // The read runs as a separate device action with device validation switched off; the
            // closure copies that action's Result into result for use after the call.
            Device.CmdDeviceAction((Command)Device.GetParameterSet().DictionaryCommands["ReadSingleDeviceProperty"],
                                                x =>
                                                {
                                                    var action = (IReadSingleDeviceProperty)x;
                                                    action.DeviceProperty = Device.ParameterSetProperties.Get<IDeviceProperty>("SCRATCHPAD_MODULE_0_PROFINET_PowerConfig");
                                                    result = action.Result;
                                                    x.ValidateDevice = false;
                                                });

            // A failed read counts as not internal.
            if (!Device.CmdDeviceActionSucceed)
            {
                return false;
            }

            var ip = new IPAddress(TransportValueConverter.TransportValueToCrumbs(result.Content.Skip(propStart).Take(propStop).ToArray()));

            return ip.Equals(new IPAddress(new byte[4])) || Device.Handle.Communication.Tcp.HostAddress.GetIpAddress().Equals(ip);
        }

        public override void ProcessAction()
        {
            base.ProcessAction();
        }

        public override void Execute()
        {
            // When this check fails, the status already holds
            // CommandViaDeviceEthernetInterfaceError.
            if (!CommandEnabledViaCurrentInterface())
            {
                return;
            }

            var orderNumber = Device.ParameterSetProperties.Get<ICompoundElement>("BDS_ACC_IM0_DATA_MODULE_0_OrderNumber").Value;

            // Order numbers are trimmed before comparison; a module matching neither constant gets
            // no update, and Execute returns without setting an error.
            if (orderNumber.ToString().Trim() == MLFB_PROFINETMODULE_V1_1)
            {
                // UpdateFirmwareOfModuleV11
                m_Updater.Execute();
                return;
            }
            if (orderNumber.ToString().Trim() == MLFB_PROFINETMODULE_V1_2)
            {
                // UpdateFirmwareOfModuleV12
                ProcessFirmwareUpdateAction();
            }
        }

        private void ProcessFirmwareUpdateAction()
        {
            // Replaces the inherited EthernetInterface, Transport, Master and
            // ModbusRequestProcessor before the updater runs.
            EthernetInterface = Device.GetEthernetInterface();

            Transport = CreateModbusTcpTransport(EthernetInterface.HostAddress.GetIpAddress(), EthernetInterface.Port, KernelSettings.Default.TimeoutForModbusTcp);
            Master = CreateTcpMaster(255, Transport);
            ModbusRequestProcessor = CreateModbusRequestProcessor(Master);
            
            // UpdateFirmwareOfModuleV12
            m_Updater.Execute();
                
            // Only Master is disposed and cleared; Transport and ModbusRequestProcessor keep the
            // objects created above.
            Master.Dispose();
            Master = null;
        }

        public override bool CommandEnabledViaCurrentInterface()
        {
            var commanderInterface = Device.ParameterSetProperties.Get<IProperty>("DeviceInterface").Value.ToString();
            // Only the DeviceInterface value "2" enables the command; any other value sets the
            // error.
            const string CommandVia = "2";

            if (commanderInterface != CommandVia)
            {
                Status.SetError<CommandViaDeviceEthernetInterfaceError>();

                return false;
            }
            return true;
        }

        protected override void FinalizeAction()
        {
            // Updater finalization always runs; the base finalization only when the status is
            // problematic or the post-check passes.
            m_Updater.FinalizeAction();
            if (Status.IsProblematic || ConsistencyChecker.PostCheck())
            {
                base.FinalizeAction();
            }
        }
    }
}
