/*
 * Assigns a Modbus address to a device on a directly attached RS485 port by broadcasting the
 * address and then checking that the device answers under it. Prepare rejects any setup other than
 * serial RS485 with a COM port and no gateway. Confirmation shows a dialog that supplies both the
 * Modbus RTU timeout and the address, and Execute reads that address from m_ModbusAddress, so
 * Confirmation must run first. Execute calls the broadcast helper. On success it rebuilds the
 * serial master for the new address, reads the parameter data set as a check, and records the
 * address on the interface and the device handle.
 */
using System;
using System.Threading;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;
using System.IO.Ports;
using Siemens.Automation.PMC.Protocols.Modbus.Functions;
using Siemens.Automation.PMC.Protocols.Modbus.Serial;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3VL.Action
{
    public class CommParamsAutoDetection : Action3VL
    {
        /// <summary>
        /// Holds the address chosen in the dialog. It stays zero until Confirmation succeeds.
        /// </summary>
        private int m_ModbusAddress;

        public CommParamsAutoDetection(Device device, string text)
            : base(device, text)
        {
        }


        public override bool Prepare()
        {
            var communicationType = Device.GetCommunicationType();


            if (
                communicationType
                ==
                ComInterfaceEnum.SerialRS485
            )
            {
                // Gateway-connected interfaces are rejected. A direct interface without a COM port
                // falls through to the error below.
                var rs485Interface = Device.GetRSxxxInterface();

                if (rs485Interface.GatewayInterface != null)
                {
                    Status.SetError<WrongHardwareConfigurationError>();
                    return false;
                }

                if (rs485Interface.ComPort != null)
                {
                    return true;
                }
            }


            Status.SetError<WrongHardwareConfigurationError>();
            return false;
        }

        protected override bool Confirmation()
        {
            var formitem = new AutoDetectComParamForm(Resource.QueryAutodetectionCommParamsInclCommMod_CAT_MESSAGE);
            
            var result = formitem.ShowDialog();
            
            if  (result != System.Windows.Forms.DialogResult.Yes)
            {
                Status.IsCancelled = true;
                return false;  // user canceled
            }

            // The timeout is stored in the shared settings object, so it also applies to Modbus
            // RTU transports created after this point.
            KernelSettings.Default.TimeoutForModbusRtu = (int)formitem.Value;
            m_ModbusAddress = (int)formitem.ModbusAddressToSet;
            return true;
        }

        protected override void FinalizeAction()
        {
            Device.AdjustParameter();
            base.FinalizeAction();
        }

        public override void Execute()
        {
            string portName = RSxxxInterface.ComPort;

            if (SetModbusAddressViaBroadCast(portName, RSxxxInterface.BaudRate.ToValue(), RSxxxInterface.Format.Parity, RSxxxInterface.Format.DataBits, RSxxxInterface.Format.StopBits, Device.Tags.Contains("COM21"), m_ModbusAddress))
            {
                Thread.Sleep(3000);
                // A new transport and master with slave id m_ModbusAddress are built here because
                // the helper disposed the master it used.
                Master.Dispose();
                var modbusSerialTransport = ModbusFactory.CreateModbusRtuTransport(portName, RSxxxInterface.BaudRate.ToValue(), RSxxxInterface.Format.Parity, RSxxxInterface.Format.DataBits, RSxxxInterface.Format.StopBits);
                Master = ModbusFactory.CreateSerialMaster((Byte)m_ModbusAddress, modbusSerialTransport);
                var readResponse = Device.Tags.Contains("COM21") 
                    ? Master.ReadHoldingRegisters(Device.ParameterSetChannels.Get<IAddress>("Internal/DataSetData/DS160DataChannel_COM21"))
                    : Master.ReadHoldingRegisters(Device.ParameterSetChannels.Get<IAddress>("Internal/DataSetData/DS160DataChannel"));

                // Only the read's call state decides success. The register content is not compared
                // here.
                Status.SetFromCallStateEnum(readResponse.CallState);

                if (!Status.IsProblematic)
                {
                    RSxxxInterface.Address = (Byte)m_ModbusAddress;
                    Device.Handle.Communication.ModbusAddress = m_ModbusAddress;

                    ProgressBarDialog.SetCurrentProgress(100.0, "Autodetection was successful");
                }
                else
                {
                    // A problematic read is reported as a port access error.
                    Status.SetError<ComPortAccessDeniedError>();
                }
            }
        }


        private bool SetModbusAddressViaBroadCast(
            string portName, 
            Int32 baudRate,
            Parity parity,
            Int32 databits,
            StopBits stopBits,
            bool  useCOM21,
            int newAddress)
        {
            // A null port name throws. A missing connection just returns false with no exception.
            if (portName == null)
                throw new ArgumentNullException("portName");

            if (!CommunicationEstablished)
                return false;

            if (logger.IsDebugEnabled) logger.Debug("SetModbusAddressViaBroadCast: SetParameter broadCastAddress.");
            
            Master.Dispose();
            var modbusSerialTransport = ModbusFactory.CreateModbusRtuTransport(portName, baudRate, parity, databits, stopBits);

            // The current master is disposed and replaced by one addressed to 0xF1, using the same
            // port settings. The broadcast write below goes through this master.
            Master = ModbusFactory.CreateSerialMaster((Byte)0xF1, modbusSerialTransport);

            using (Master)
            {
                if (logger.IsDebugEnabled) logger.Debug("SetModbusAddressViaBroadCast: write broadCastAddress start. ");
                IModbusResponse writeResponse;
                if (useCOM21)
                {
                    // Example: address 5 is sent as 0x0500. Convert.ToUInt16 throws
                    // OverflowException for addresses of 256 or more, because the shifted value
                    // then exceeds 65535.
                    writeResponse = Master.WriteMultipleRegistersNoResponse(
                          new Address(0x1429), // 5161 for COM21
                          new ActionCommand(Convert.ToUInt16(newAddress << 8))); // higher byte
                }
                else
                {
                    // Example: address 5 is sent as 0x0005.
                    writeResponse = Master.WriteMultipleRegistersNoResponse(
                        new Address(0xA003), // 40963 for COM11 
                        new ActionCommand(Convert.ToUInt16(newAddress)));  // lower byte
                }

                // No reply is expected to this write, so OneWayCall is the normal outcome. Only
                // denied port access stops the procedure; any other state is logged and the check
                // still runs.
                switch (writeResponse.CallState)
                {
                    case CallStateEnum.OneWayCall:
                        if (logger.IsDebugEnabled) logger.Debug("SetModbusAddressViaBroadCast: write broadCastAddress end: NoResponseExpected. ");
                        Status.SetFromCallStateEnum(writeResponse.CallState);
                        break;

                    case CallStateEnum.ComPortAccessDenied:
                        if (logger.IsDebugEnabled) logger.Debug("SetModbusAddressViaBroadCast: write broadCastAddress end: Access Denied! ");
                        Status.SetError<ComPortAccessDeniedError>();
                        return false;
                        

                    default:
                        if (logger.IsWarnEnabled) logger.Warn("SetModbusAddressViaBroadCast: write broadCastAddress didn't end with status OneWayCall.");
                        Status.SetFromCallStateEnum(writeResponse.CallState);
                        break;
                }

                ((ModbusSerialMaster) Master).SlaveId = (Byte) newAddress;
                if (logger.IsDebugEnabled) logger.Debug("SetModbusAddressViaBroadCast: Diagnostics start.");

                // From here on the master addresses the new slave id, so a valid reply below comes
                // from a device that accepted the broadcast address.
                CallStateEnum result;
                if (useCOM21)
                {
                    var diagResponse3 = Master.ReadHoldingRegisters(Device.ParameterSetChannels.Get<IAddress>("Internal/DataSetData/DS160DataChannel_COM21")); 
                    result = diagResponse3.CallState;
                    if (result == CallStateEnum.Finished)
                    {
                        // The packing matches the COM21 layout used when changing the connection.
                        // Example: with address 5, word 0x0512 passes because 0x0512 >> 8 is 5.
                        if (logger.IsDebugEnabled) logger.Debug("SetModbusAddressViaBroadCast: Diagnostics Finished.");
                        // Higher byte of Modbus address is checked.
                        if ((diagResponse3.Result[0] >> 8) == newAddress)
                        {
                            if (logger.IsDebugEnabled) logger.Debug("SetModbusAddressViaBroadCast: Diagnostics finished and OK.");
                            Status.SetFromCallStateEnum(diagResponse3.CallState);
                            return true;
                        }
                    }
                    else
                    {
                        if (logger.IsDebugEnabled) logger.Debug("SetModbusAddressViaBroadCast: Diagnostics didn't finish.");
                        Status.SetFromCallStateEnum(diagResponse3.CallState);
                    }
                }
                else
                {
                    // The Modbus diagnostics sub-function Return Query Data echoes the value sent,
                    // so an answer of 0x1234 shows the device responds at the new address.
                    var diagResponse = ((ModbusSerialMaster)Master).Diagnostics(DiagnosticsSubFuncCodeEnum.ReturnQueryData, 0x1234);

                    result = diagResponse.CallState;

                    if (result == CallStateEnum.Finished)
                    {
                        if (logger.IsDebugEnabled) logger.Debug("SetModbusAddressViaBroadCast: Diagnostics Finished.");
                        if (diagResponse.Result == 0x1234)
                        {
                            if (logger.IsDebugEnabled) logger.Debug("SetModbusAddressViaBroadCast: Diagnostics finished and OK.");
                            Status.SetFromCallStateEnum(diagResponse.CallState);
                            return true;
                        }
                    }
                    else
                    {
                        if (logger.IsDebugEnabled) logger.Debug("SetModbusAddressViaBroadCast: Diagnostics didn't finish.");
                        Status.SetFromCallStateEnum(diagResponse.CallState);
                    }
                }

                // A finished request whose answer did not match is reported as a port access
                // error. An unfinished one keeps the state already set from its call state.
                if (result == CallStateEnum.Finished)
                    Status.SetError<ComPortAccessDeniedError>();
                return false;
            }
        }
    }
}
