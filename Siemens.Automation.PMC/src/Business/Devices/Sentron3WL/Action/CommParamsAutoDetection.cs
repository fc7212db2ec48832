/*
 * Assigns a new Modbus address to a device on a direct RS-485 COM port, then confirms that the
 * device answers at that address. Prepare accepts only a serial RS-485 interface that has a COM
 * port and no gateway. Confirmation shows a dialog that supplies the Modbus RTU timeout and the
 * target address. Execute calls SetModbusAddressViaBroadCast, which writes the address through a
 * master created with slave id 241 and checks it with a diagnostics echo. On success, Execute
 * builds a fresh master for the new address, reads data set 160, and only then records the address
 * on the interface and the device handle.
 */
using System;
using System.Threading;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Controls;

using System.Windows.Forms;
using Siemens.Automation.PMC.Business.Devices.Sentron3WL;
using Siemens.Automation.PMC.Protocols.Modbus.Serial;
using System.IO.Ports;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WL.Action
{
    /// <summary>
    /// Communication parameters auto detection.
    /// </summary>
    public class CommParamsAutoDetection: Action3WL
    {
        public CommParamsAutoDetection(Device device, string text)
            : base(device, text)
        {
        }

        /// <summary>
        /// This holds the target address from the confirmation dialog and is read by Execute and
        /// SetModbusAddressViaBroadCast, so Confirmation must run first. The casts to byte keep
        /// only the low 8 bits; for example, 300 becomes 44.
        /// </summary>
        private int m_ModbusAddress;

        public override bool Prepare()
        {
            ComInterfaceEnum commInterface = this.Device.GetCommunicationType();
            if(commInterface == ComInterfaceEnum.SerialRS485)
            {
                RSxxxInterface rsInterface = this.Device.GetRSxxxInterface();
                // A gateway on the serial line, a missing COM port, or any non-RS-485 interface
                // all set the same hardware-configuration error.
                if(rsInterface.GatewayInterface != null)
                {
                    this.Status.SetError<DeviceActionError.WrongHardwareConfigurationError>();
                    return false;
                }
                if(rsInterface.ComPort != null)
                {
                    return true;
                }
            }
            this.Status.SetError<DeviceActionError.WrongHardwareConfigurationError>();
            return false;
        }
        protected override bool Confirmation()
        {
            AutoDetectComParamForm autoDetectComParamForm = new AutoDetectComParamForm(Resource.QueryAutodetectionCommParamsInclCommMod_CAT_MESSAGE);
            DialogResult result = autoDetectComParamForm.ShowDialog();
            // Any answer other than Yes marks the action cancelled, and no setting is changed.
            if(result != DialogResult.Yes)
            {
                this.Status.IsCancelled = true;
                return false;
            }
            // The timeout goes into the shared KernelSettings.Default, not into a field of this
            // action.
            KernelSettings.Default.TimeoutForModbusRtu = (int)autoDetectComParamForm.Value;
            this.m_ModbusAddress = (int)autoDetectComParamForm.ModbusAddressToSet;
            return true;
        }

        protected override void FinalizeAction()
        {
            Device.AdjustParameter();
            base.FinalizeAction();
        }

        public override void Execute()
        {
            // The interface's current baud rate, parity, data bits and stop bits are reused
            // unchanged for both the write master and the new master. Only the slave address
            // changes.
            string portName = this.RSxxxInterface.ComPort;

            // --- Getting the Baudrate/Parity/Dataformat setting - To actually set the RsxxxInterface is done at the end of this function!

            bool broadCastOk = this.SetModbusAddressViaBroadCast(portName,
                                                                 this.RSxxxInterface.BaudRate.ToValue(),
                                                                 this.RSxxxInterface.Format.Parity,
                                                                 this.RSxxxInterface.Format.DataBits,
                                                                 this.RSxxxInterface.Format.StopBits,
                                                                 this.m_ModbusAddress);
            // If the write or its check fails, Execute ends with whatever Status
            // SetModbusAddressViaBroadCast recorded.
            if(broadCastOk)
            {
                Thread.Sleep(3000); // Wait 3 seconds before communicating with slave again after changing modbus IF parameters.

                // The master left behind by SetModbusAddressViaBroadCast is disposed and replaced
                // with one addressed to the new slave id before the verification read.
                this.Master.Dispose();
                ModbusSerialTransport transport = ModbusFactory.CreateModbusRtuTransport(portName, this.RSxxxInterface.BaudRate.ToValue(), this.RSxxxInterface.Format.Parity, this.RSxxxInterface.Format.DataBits, this.RSxxxInterface.Format.StopBits);
                this.Master = ModbusFactory.CreateSerialMaster((byte)this.m_ModbusAddress, transport);

                // Checking communication with new modbus address
                IModbusResponseWithData<ushort[]> readHoldingRegistersResult = this.Master.ReadHoldingRegisters(this.Device.ParameterSetChannels.Get<IAddress>("Internal/DataSetData/DS160DataChannel"));
                // Status mirrors the read's call state. The address is stored on the interface and
                // handle only if that read is not problematic; otherwise a COM-port-access error
                // is set.
                this.Status.SetFromCallStateEnum(readHoldingRegistersResult.CallState);
                if(!this.Status.IsProblematic)
                {
                    this.RSxxxInterface.Address = (byte)this.m_ModbusAddress;
                    this.Device.Handle.Communication.ModbusAddress = this.m_ModbusAddress;
                    ProgressBarDialog.SetCurrentProgress(100, "Autodetection was successful");
                }
                else
                {
                    this.Status.SetError<DeviceActionError.ComPortAccessDeniedError>();
                }


            }
        }

        /// <summary>
        /// Returns true only when the device echoes the diagnostics value at the new address. A
        /// null port throws ArgumentNullException. Without established communication, the method
        /// returns false before touching Master. Otherwise Master is replaced, and that replacement
        /// is disposed on every exit.
        /// </summary>
        private bool SetModbusAddressViaBroadCast(string portName,
                                                  int baudRate,
                                                  Parity parity,
                                                  int databits,
                                                  StopBits stopBits,
                                                  int newAddress)
        {
            if(portName == null)
            {
                throw new ArgumentNullException("portName");
            }
            if(!this.CommunicationEstablished)
            {
                return false;
            }

            if(logger.IsDebugEnabled)
            {
                logger.Debug("SetModbusAddressViaBroadCast: SetParameter broadCastAddress.");
            }
            // The master created here sits inside the using block, so it is disposed on every path
            // out of this method. Callers therefore need to create a new master before their next
            // request.
            this.Master.Dispose();
            ModbusSerialTransport transport = ModbusFactory.CreateModbusRtuTransport(portName, baudRate, parity, databits, stopBits);
            byte dataBaseIdentifier = 241;
            this.Master = ModbusFactory.CreateSerialMaster(dataBaseIdentifier, transport);
            using(this.Master)
            {
                if(logger.IsDebugEnabled)
                {
                    logger.Debug("SetModbusAddressViaBroadCast: write broadCastAddress start. ");
                }
                // The new address is written to register 40963 without waiting for a reply, and
                // OneWayCall is the state such a write is expected to report.
                IModbusResponse writeResult = this.Master.WriteMultipleRegistersNoResponse(new Address((ushort)40963), new Protocols.ActionCommand(Convert.ToUInt16(newAddress)));
                if(writeResult.CallState == CallStateEnum.OneWayCall)
                {
                    if(logger.IsDebugEnabled)
                    {
                        logger.Debug("SetModbusAddressViaBroadCast: write broadCastAddress end: NoResponseExpected. ");
                    }
                    this.Status.SetFromCallStateEnum(writeResult.CallState);
                }
                else if(writeResult.CallState == CallStateEnum.ComPortAccessDenied)
                {
                    if(logger.IsDebugEnabled)
                    {
                        logger.Debug("SetModbusAddressViaBroadCast: write broadCastAddress end: Access Denied! ");
                    }
                    this.Status.SetError<DeviceActionError.ComPortAccessDeniedError>();
                    return false;
                }
                else
                {
                    // Only ComPortAccessDenied returns early. Any other unexpected state is logged
                    // as a warning and copied into Status, and the diagnostics check still runs.
                    if(logger.IsWarnEnabled)
                    {
                        logger.Warn("SetModbusAddressViaBroadCast: write broadCastAddress didn't end with status OneWayCall.");
                    }
                    this.Status.SetFromCallStateEnum(writeResult.CallState);
                }
                // Checking communication
                ((ModbusSerialMaster)this.Master).SlaveId = (byte)newAddress;
                if(logger.IsDebugEnabled)
                {
                    logger.Debug("SetModbusAddressViaBroadCast: Diagnostics start.");
                }
                // With SlaveId switched to the new address, a ReturnQueryData request must echo
                // 4660 back for the address change to count as successful.
                IModbusResponseWithData<ushort> returnData = ((ModbusSerialMaster)this.Master).Diagnostics(Protocols.Modbus.Functions.DiagnosticsSubFuncCodeEnum.ReturnQueryData, 4660);   // 4660 = 0x1234
                CallStateEnum callState = returnData.CallState;
                if(callState == CallStateEnum.Finished)
                {
                    if(logger.IsDebugEnabled)
                    {
                        logger.Debug("SetModbusAddressViaBroadCast: Diagnostics Finished.");
                    }
                    if(returnData.Result == 4660)
                    {
                        if(logger.IsDebugEnabled)
                        {
                            logger.Debug("SetModbusAddressViaBroadCast: Diagnostics finished and OK.");
                        }
                        this.Status.SetFromCallStateEnum(returnData.CallState);
                        return true;   // Broadcast was okay!
                    }
                }
                else
                {
                    if(logger.IsDebugEnabled)
                    {
                        logger.Debug("SetModbusAddressViaBroadCast: Diagnostics didn't finish.");
                    }
                    this.Status.SetFromCallStateEnum(returnData.CallState);
                }
                // A diagnostics call that finishes with a wrong echo ends with a COM-port-access
                // error. A call that does not finish keeps the call-state status set above.
                if(callState == CallStateEnum.Finished)
                {
                    this.Status.SetError<DeviceActionError.ComPortAccessDeniedError>();
                }
                return false;
            }
        }
    }
}
