/*
 * Writes a new bus address and new serial settings to the device, choosing the path by which
 * connection properties the delegate returns. A Modbus address entry leads to a read-modify-write
 * of the parameter data set, using one register layout for devices tagged COM21 and another for
 * the rest. The address, baud rate and bit format are copied into the device handle only when that
 * write succeeds. A Profibus address entry instead sends the change through SetSlaveAddress and
 * then updates the stored Profibus address. FinalizeAction has the device adjust its parameters
 * before the base finalization runs.
 */
using System;
using Siemens.Automation.PMC.Protocols.Modbus;
using System.IO.Ports;
using System.Linq;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus.Serial;
using Siemens.Automation.PMC.S7DosApi;
using System.Threading;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3VL.Action
{
    internal class ChangeConnection : Action3VL, IConnectionProperties
    {
        /// <summary>
        /// Each lookup invokes this again to get the current grid entries. First throws if a named
        /// entry is absent, so every branch assumes the entries it reads exist.
        /// </summary>
        public Func<PropertyGridProperties> ConnectionProperties { get; set; }

        public ChangeConnection(Device device, string text) :
            base(device, text)
        { }

        protected override bool Confirmation()
        {
            return StandardConfirmation();
        }

        protected override void FinalizeAction()
        {
            Device.AdjustParameter();
            base.FinalizeAction();
        }

        public override void Execute()
        {
            // Modbus takes precedence: if both address entries are present, only the Modbus branch
            // runs. If neither is present, Execute does nothing.
            if (ConnectionProperties.Invoke().Any(x => x.Name == "__ModbusAddress"))
            {
                // for "__ModbusAddress" and "__CommunicationBaudRate" tag
                if (Device.Tags.Contains("COM21"))
                {
                    // newer devices using different data structure
                    UseCOM21Execute();
                }
                else
                {
                    // for old devices: old data structure but new field for modbus address
                    UseCOM11Execute();
                }
            }
            else if (ConnectionProperties.Invoke().Any(x => x.Name == "__ProfibusAddress"))
            {
                ProgressBarDialog.SetCurrentProgress(50);

                try
                {
                    // Only S7DosException is caught below, so a non-numeric address makes
                    // Int32.Parse throw out of Execute.
                    var newAddress =
                        Int32.Parse(
                            ConnectionProperties.Invoke().First(x => x.Name == "__ProfibusAddress").Value.ToString()
                        );
                    // SetSlaveAddress takes both the current and the new address. The stored
                    // address is replaced only if that call returns without throwing.
                    var oldAddress = Device.Handle.Communication.Profibus.Address;

                    ProgressBarDialog.SetCurrentProgress(80);

                    S7DosConnection.SetSlaveAddress(oldAddress, newAddress);
                    Device.Handle.Communication.Profibus.Address = newAddress;

                    ProgressBarDialog.SetCurrentProgress(100);
                }
                catch (S7DosException e)
                {
                    logger.ErrorFormat("Could not write profibus address: {0}", e);
                    Status.SetError<S7DosPlcConnectedError>();
                }
            }
        }

        private void UseCOM11Execute()
        {
            // The whole data set is read so that every field other than the address and serial
            // settings is written back unchanged.
            var response = Master.ReadHoldingRegisters(Device.ParameterSetChannels.Get<IAddress>("Internal/DataSetData/DS160DataChannel"));

            if (response.CallState != CallStateEnum.Finished)
            {
                if (logger.IsDebugEnabled)
                {
                    logger.Debug(PMC.Properties.Resource.strNewRS485ConnFailed);
                }

                Status.SetFromCallStateEnum(response.CallState);

                return;
            }

            var dataSet = response.Result;


            var valueToModify1 = (byte)(dataSet[2] / 256); // keep high byte, modbus addr. at index 2 (low byte):
            // Example: word 0x1203 with address 7 keeps high byte 0x12 and becomes 0x1207.
            // byte.Parse throws for values above 255 or for non-numeric text.
            dataSet[2] = (ushort)(valueToModify1 * 256 + byte.Parse(ConnectionProperties.Invoke().First(x => x.Name == "__ModbusAddress").Value.ToString()));
            // Word 24 packs the baud-rate byte into the high byte and the bit-settings byte into
            // the low byte.
            dataSet[24] = (ushort)(Device.BaudrateToByte((BaudRate)ConnectionProperties.Invoke().First(x => x.Name == "__CommunicationBaudRate").Value) * 256 + Device.BitSettingsToByte((Format)ConnectionProperties.Invoke().First(x => x.Name == "__CommunicationBitSettings").Value)); 
            Thread.Sleep(200);

            // The handle is updated only when the write reports success, so a failed write leaves
            // the old connection settings recorded.
            if (SendToDevice(Device.ParameterSetChannels.Get<IAddress>("Internal/DataSetData/DS160DataChannel"), new ActionCommand(dataSet)))
            {
                ApplyNewParameters();
            }
        }


        private void UseCOM21Execute()
        {
            var response = Master.ReadHoldingRegisters(Device.ParameterSetChannels.Get<IAddress>("Internal/DataSetData/DS160DataChannel_COM21"));
            if (response.CallState != CallStateEnum.Finished)
            {
                if (logger.IsDebugEnabled)
                {
                    logger.Debug(PMC.Properties.Resource.strNewRS485ConnFailed);
                }
                Status.SetFromCallStateEnum(response.CallState);
                return;
            }
            var dataSet = response.Result;

            var valueToModify1 = (byte)(dataSet[0] & 0xFF); // keep low byte, modbus addr. at index 0 (high byte)
            // Here the address goes into the high byte instead. Example: word 0x0312 with address
            // 7 keeps low byte 0x12 and becomes 0x0712.
            dataSet[0] = (ushort)((byte.Parse(ConnectionProperties.Invoke().First(x => x.Name == "__ModbusAddress").Value.ToString()) << 8) + valueToModify1);
            // Word 1 in this layout uses the same baud-rate and bit-settings packing as word 24 in
            // the older layout.
            dataSet[1] =
                (ushort)(
                    Device.BaudrateToByte(
                        (BaudRate)
                            ConnectionProperties
                                .Invoke()
                                .First(x => x.Name == "__CommunicationBaudRate")
                                .Value) * 256
                    + Device.BitSettingsToByte(
                        (Format)
                            ConnectionProperties
                                .Invoke()
                                .First(x => x.Name == "__CommunicationBitSettings")
                                .Value));
            Thread.Sleep(200);

            if (SendToDevice(Device.ParameterSetChannels.Get<IAddress>("Internal/DataSetData/DS160DataChannel_COM21"),
                 new ActionCommand(dataSet)))
            {
                ApplyNewParameters();
            }
        }

        private void ApplyNewParameters()
        {
            // The same grid entries that were written to the device are read again here, so the
            // handle matches what was sent.
            Device.Handle.Communication.ModbusAddress = ushort.Parse(ConnectionProperties.Invoke().
                     First(x => x.Name.Equals("__ModbusAddress")).Value.ToString());

            Device.Handle.Communication.Rs485.BaudRate =
                (BaudRate)ConnectionProperties
                    .Invoke()
                    .First(x => x.Name.Equals("__CommunicationBaudRate"))
                    .Value;

            Device.Handle.Communication.Rs485.Format =
                (Format)ConnectionProperties
                    .Invoke()
                    .First(x => x.Name.Equals("__CommunicationBitSettings"))
                    .Value;
        }
    }
}
