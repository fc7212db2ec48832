/*
 * Uploads the device's configuration into the parameter set. A read executor reads the properties
 * in steps, and the final call state is stored in Status. Depending on the device tags, the code
 * then reads extra communication registers or copies the Profibus address. FinalizeAction adjusts
 * the parameters, raises the change event, and marks the edit status from the outcome.
 */
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Business.Properties;
using System;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WL.Action
{
    public

class UploadConfiguration
     : Sentron3WLDeviceAction
    {
        public UploadConfiguration(Device device, string actionText)
            : base(device, actionText)
        {
        }
        protected override bool VerifyAction(string orderNumber, string serialNumber)
        {
            // Returns true only when the picker's Do call returns false.
            return !global::Siemens.Automation.PMC.Controls.UploadDevicePicker.VerifyUpload(this, orderNumber, serialNumber).Do();
        }
        public override void Execute()
        {
            // The property dump is built only when advanced logging is on and info-level logging
            // is enabled.
            if (PowerManagement.AdvancedLogging && logger.IsInfoEnabled) logger.Info(CreateDevicePropertyDump(GetDevicePropertiesToBeRead()));

            var executor = Master.GetExecutor(Protocols.Parameter.RequestTypeEnum.Read, this, GetDevicePropertiesToBeRead());
            // Each step moves the bar by an equal share of 100. For example, 4 steps give 25.0
            // each.
            var progressBarStep = Convert.ToDouble(100) / Convert.ToDouble(executor.NumberOfSteps);
            while (executor.Step())
            {
                ProgressBarDialog.PerformStep(progressBarStep);
            }
            // One more step is added for the final Step call, which returned false.
            ProgressBarDialog.PerformStep(progressBarStep);
            // A null result leaves Status as it was.
            if (executor.Result != null)
            {
                Status.SetFromCallStateEnum(((CallStateEnum)executor.Result));
            }

            //Read some extra information
            if (this.Device.Tags.Contains("COM16"))
            {
                var resultIntoPckComm = Master.ReadHoldingRegisters(Device.ParameterSetChannels.Get<IAddress>("Internal/DataSetData/DS160DataChannel"));
                // An error already recorded by the executor is kept, not overwritten by this
                // read's state.
                if (!Status.IsProblematic) Status.SetFromCallStateEnum(resultIntoPckComm.CallState);
                // On a problem, the method returns early, so the fields below are not set and the
                // final 100 % progress call is skipped.
                if (Status.IsProblematic) return;
                // Modulo 256 keeps the low byte of register 2. Division by 256 keeps the high
                // byte. For example, 0x1234 gives 0x34 (52) and 0x12 (18).
                Device.ParameterSetProperties.Get<Properties.IProperty>("ModbusAddress").SetValueRaw(resultIntoPckComm.Result[2] % 256);
                // The baud rate comes from the high byte of register 24, and the bit settings come
                // from its low byte.
                Device.ParameterSetProperties.Get<Properties.IProperty>("CommunicationBaudRate").SetValueRaw(this.Device.BaudrateFromInt(resultIntoPckComm.Result[24] / 256));
                Device.ParameterSetProperties.Get<Properties.IProperty>("CommunicationBitSettings").SetValueRaw(this.Device.BitSettingsFromInt(resultIntoPckComm.Result[24] % 256));
            }
            if (this.Device.Tags.Contains("COM15"))
            {
                Device.ParameterSetProperties.Get<Properties.IProperty>("ProfibusAddress").SetValueRaw(Device.Handle.Communication.Profibus.Address);
            }

            ProgressBarDialog.SetCurrentProgress(100, "");
        }

        protected override void FinalizeAction()
        {
            Device.AdjustParameter();
            Device.TriggerParameterSetChanged(); 
            base.FinalizeAction();
            // The edit status is set after base finalization: Undefined after any problem, and
            // Synchron otherwise.
            Device.EditStatus = Status.IsProblematic ? EditStatusEnum.Undefined : EditStatusEnum.Synchron;
        }
    }
}
