/*
 * Copies the bus address and serial settings currently in effect into the device's parameter
 * properties. Execute checks the connection properties returned by the ConnectionProperties
 * delegate, which must be set before the call. For a Modbus address it reads a data-set block from
 * the device, picking the COM21 or COM11 channel by device tag. For a Profibus address it copies
 * the communication module's address without reading from the device.
 */
using System;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;
using log4net;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Properties;
using System.Linq;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3VL.Action
{
    public class ReadConnectionSettings : Sentron3VLDeviceAction, IConnectionProperties
    {
        public Func<PropertyGridProperties> ConnectionProperties { get; set; }

        public ReadConnectionSettings(Device device, string actionText) : base(device, actionText)
        {
        }

        public override void Execute()
        {
            // Load new modbus connection parameter to the device's properties.
            if (ConnectionProperties().Any(x => x.Name == "__ModbusAddress"))
            {
                // Devices tagged COM21 use their own channel and register layout; all others use
                // the COM11 layout.
                if (Device.Tags.Contains("COM21"))
                {
                    UseCOM21Execute();
                    return;
                }
                UseCOM11Execute();
            }
            // Load profibus address from communication module's property into the device's properties.
            else if (ConnectionProperties().Any(x => x.Name == "__ProfibusAddress"))
            {
                Device.ParameterSetProperties.Get<IProperty>("ProfibusAddress").SetValueRaw(Device.Handle.Communication.Profibus.Address);
            }
        }

        private void UseCOM21Execute()
        {
            IModbusResponseWithData<ushort[]> response = this.Master.ReadHoldingRegisters(this.Device.ParameterSetChannels.Get<IAddress>("Internal/DataSetData/DS160DataChannel_COM21"));
            // Any state other than Finished is passed to Status, and no property is changed.
            if (response.CallState != CallStateEnum.Finished)
            {
                if (logger.IsDebugEnabled)
                {
                    logger.Debug(Siemens.Automation.PMC.Properties.Resource.strNewRS485ConnFailed);
                }
                Status.SetFromCallStateEnum(response.CallState);
                return;
            }
            // The address is the high byte of register 0; for example 0x0A01 gives 2561 / 256 =
            // 10.
            Device.ParameterSetProperties.Get<IProperty>("ModbusAddress").SetValueRaw(response.Result[0]/256);
            // Register 1 holds the baud-rate code in its high byte and the bit-settings code in
            // its low byte; for example 0x0302 gives codes 3 and 2 before the Device conversions.
            Device.ParameterSetProperties.Get<IProperty>("CommunicationBaudRate").SetValueRaw(Device.BaudrateFromInt(response.Result[1] / 256));
            Device.ParameterSetProperties.Get<IProperty>("CommunicationBitSettings").SetValueRaw(Device.BitSettingsFromInt(response.Result[1] % 256));
        }

        private void UseCOM11Execute()
        {
            // The address is in register 2 and the serial codes are in register 24, so the
            // response must hold at least 25 registers or the indexing throws.
            IModbusResponseWithData<ushort[]> response = this.Master.ReadHoldingRegisters(this.Device.ParameterSetChannels.Get<IAddress>("Internal/DataSetData/DS160DataChannel"));
            if (response.CallState != CallStateEnum.Finished)
            {
                if (logger.IsDebugEnabled)
                {
                    logger.Debug(Siemens.Automation.PMC.Properties.Resource.strNewRS485ConnFailed);
                }
                Status.SetFromCallStateEnum(response.CallState);
                return;
            }
            // Unlike COM21, the address is the low byte; for example 0x0A01 gives 2561 % 256 = 1.
            Device.ParameterSetProperties.Get<IProperty>("ModbusAddress").SetValueRaw(response.Result[2] % 256);
            Device.ParameterSetProperties.Get<IProperty>("CommunicationBaudRate").SetValueRaw(Device.BaudrateFromInt(response.Result[24] / 256));
            Device.ParameterSetProperties.Get<IProperty>("CommunicationBitSettings").SetValueRaw(Device.BitSettingsFromInt(response.Result[24] % 256));
        }
    }
}
