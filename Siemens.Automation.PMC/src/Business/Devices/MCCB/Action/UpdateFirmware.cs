/*
 * Updates the firmware of an MCCB device by handing the work to an UpdateSnGDeviceFirmwareZip
 * built for device id COM060. Confirmation first reads COM_ACC_IM0_DATA into ImData and passes it
 * to the updater, which then makes the decision. Execute loads the firmware file from a
 * mass-operation parameter when one is present, then runs the updater. FilePath is a direct
 * pass-through to the updater. ConsistencyChecker wraps the action, with PreCheck in validation
 * and PostCheck deciding at finalization.
 */
using System;
using System.Windows.Forms;
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Controls.MassOperations;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Protocols.Modbus.Functions;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices.MCCB.Action
{
    [UsedImplicitly]
    [UpdateFirmwareFeedbackComposerUser]
    public class UpdateFirmware : MCCBDeviceAction, IFirmwareFilePath
    {
       
        
        
        private readonly UpdateSnGDeviceFirmwareZip m_Updater;

        public UpdateFirmware(Device device, string actionText)
            : base(device, actionText)
        {
            IsOtherCommunicationAllowedOnMaster = false; // for gateway ethernet device only

            m_Updater = new UpdateSnGDeviceFirmwareZip(SystemFileDeviceIds.COM060, this, new MccbGlobalState(), new MccbFirmwareUpdateState(), new ComAccCanFwVersion(this));
        }

        [UsedImplicitly]
        public static Control CreateParameterControl(TypeId typeId)
        {
            // This updater gets null for its action and state arguments and serves only to build
            // the parameter control.
            return new UpdateDeviceFirmwareControl(typeId, new UpdateSnGDeviceFirmwareZip(SystemFileDeviceIds.COM060, null, null, null, null), null);
        }

        protected override bool ConnectToGatewayBDS(Siemens.Automation.PMC.Business.Devices.Device gatewayDevice)
        {
            // Connects only to test reachability; the channel is disconnected again whether or not
            // the connection succeeded.
            gatewayDevice.CommunicationChannel.Connect(null);
            var connected = gatewayDevice.CommunicationChannel.IsAConnectedChannel();
            gatewayDevice.CommunicationChannel.Disconnect();
            return connected;
        }

        protected override bool Confirmation()
        {
            // If the IM0 data cannot be read, the updater is never asked and the action is not
            // confirmed.
            if (this.TryGetIm0Data("COM_ACC_IM0_DATA", out ImData))
            {
                m_Updater.ImData = ImData;
                return m_Updater.Confirmation();
            }
            return false;
        }

        public override void Execute()
        {
            // With a mass-operation parameter, the file path is taken from its first value. A
            // failed load sets WrongUpdatePackageError and skips the update.
            if (MassOperationParameter != null && !m_Updater.LoadFirmwareFile(MassOperationParameter.GetValueAt<IFirmwareFileProvider>(0).FilePath))
            {
                Status.SetError<WrongUpdatePackageError>();
                return;
            }

            m_Updater.Execute(false);
        }

        protected override bool IsUpdateMode()
        {
            return false; // false = normal mode, true = bootloader mode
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

        public override bool DeviceValidation()
        {
           // PreCheck runs only when the base validation passes.
           return base.DeviceValidation() && ConsistencyChecker.PreCheck();
        }

        protected override void FinalizeAction()
        {
            // Because of short-circuit evaluation, PostCheck is not called when the status is
            // already problematic. Base finalization is skipped only when the status is fine and
            // PostCheck returns false.
            if (Status.IsProblematic || ConsistencyChecker.PostCheck())
            {
                base.FinalizeAction();
            }
            
        }
    }
}
