/*
 * Writes new connection settings to a 3WL device and, when the device accepts them, copies them
 * into the device handle's communication settings. Execute chooses one branch from the entries
 * that the ConnectionProperties callback supplies. It checks for a Modbus address first, then a
 * Profibus address, then an IP address. The Modbus and IP branches read a data set over the Modbus
 * master, patch some registers in place and write the whole array back through SendToDevice. The
 * Profibus branch sets the slave address through S7DosConnection instead. ConnectionProperties
 * must be assigned before Execute runs, because every branch calls it repeatedly.
 */
#region using Directives

#region using Directives

using System;
using System.Linq;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Protocols.Modbus;
using System.Text.RegularExpressions;
using Siemens.Automation.PMC.S7DosApi;
using Siemens.Automation.PMC.Business.Properties;

#endregion

#endregion

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WL.Action
{
    internal class ChangeConnection : Action3WL, IConnectionProperties
    {
        /// <summary>
        /// Each lookup invokes the callback again, so every First call searches the list returned
        /// at that moment. If a requested name is missing, First throws InvalidOperationException.
        /// </summary>
        public Func<PropertyGridProperties> ConnectionProperties { get; set; }
        public ChangeConnection(Device device, string text)
            : base(device, text)
        {
        }

        /// <summary>
        /// The standard prompt appears only after CheckWriteProtection passes.
        /// </summary>
        protected override bool Confirmation()
        {
            if(!CheckWriteProtection())
            {
                return false;
            }
            return StandardConfirmation();
        }

        protected override void FinalizeAction()
        {
            // The device's AdjustParameter runs before the base finalization, in that order.
            Device.AdjustParameter();
            base.FinalizeAction();
        }

        public override void Execute()
        {
            // Only the first name found, in the order Modbus, Profibus, IP, decides the branch. If
            // none of the three names is present, Execute does nothing.
            if(this.ConnectionProperties().Any(x => x.Name == "__ModbusAddress"))
            {
                // This reads the live write-enable flag. A protected device gets a firmware
                // write-protection error, and no register is read or written.
                if(this.IsDeviceModbusWriteProtected())
                {
                    this.Status.SetError<DeviceActionError.FirmwareWriteProtectionError>();
                    return;
                }

                // Any problem status already recorded, such as one left by the protection read,
                // ends the branch before data set 160 is read.
                if(this.Status.IsProblematic)
                {
                    return;
                }

                // The whole of data set 160 is read so that the write below sends every register
                // back as read, except the two that are patched.
                IModbusResponseWithData<ushort[]> readHoldingRegistersResult = this.Master.ReadHoldingRegisters(this.Device.ParameterSetChannels.Get<Protocols.IAddress>("Internal/DataSetData/DS160DataChannel"));

                // Any call state other than Finished is copied into Status, and nothing is
                // written.
                if(readHoldingRegistersResult.CallState != CallStateEnum.Finished)
                {
                    if(logger.IsDebugEnabled) logger.Debug(Siemens.Automation.PMC.Properties.Resource.strNewRS485ConnFailed);
                    this.Status.SetFromCallStateEnum(readHoldingRegistersResult.CallState);
                    return;
                }

                ushort[] dataSet160 = readHoldingRegistersResult.Result;

                // Integer division by 256 keeps the high byte of register 2, and the low byte is
                // then replaced with the new address. For example, 0x1F05 with address 7 gives
                // 0x1F00 + 7 = 0x1F07. byte.Parse throws OverflowException for an address outside
                // 0–255. Register 24 is built the same way, with the baud-rate code in its high
                // byte and the bit-settings code in its low byte.
                byte passwordHigh = (byte)(dataSet160[2] / 256);

                // 2nd Byte: Modbus address change
                dataSet160[2] = (ushort)((short)(passwordHigh * 256) + byte.Parse(this.ConnectionProperties().First(x => x.Name == "__ModbusAddress").Value.ToString()));

                // Baud Rate and Communication bit settings in data channel
                dataSet160[24] = (ushort)((short)Device.BaudrateToByte((BaudRate)this.ConnectionProperties().First(x => x.Name == "__CommunicationBaudRate").Value) * (short)256 +
                                                    Device.BitSettingsToByte((Format)this.ConnectionProperties().First(x => x.Name == "__CommunicationBitSettings").Value));
                // This pauses 200 ms between the read and the write of data set 160.
                System.Threading.Thread.Sleep(200);

                // The handle's Modbus address, baud rate and format are updated only when
                // SendToDevice reports success. A failed write therefore leaves the stored
                // connection as it was.
                if(SendToDevice(this.Device.ParameterSetChannels.Get<Protocols.IAddress>("Internal/DataSetData/DS160DataChannel"), new Protocols.ActionCommand((dataSet160))))
                {
                    this.Device.Handle.Communication.ModbusAddress = ushort.Parse(this.ConnectionProperties().First(x => x.Name.Equals("__ModbusAddress")).Value.ToString());
                    this.Device.Handle.Communication.Rs485.BaudRate = (BaudRate)this.ConnectionProperties().First(x => x.Name.Equals("__CommunicationBaudRate")).Value;
                    this.Device.Handle.Communication.Rs485.Format = (Format)this.ConnectionProperties().First(x => x.Name.Equals("__CommunicationBitSettings")).Value;
                }
            }
            else if(this.ConnectionProperties().Any(x => x.Name == "__ProfibusAddress"))
            {
                // Progress is set to 50, 80 and 100 as the Profibus steps run. This branch makes
                // no write-protection check and reads no data set.
                ProgressBarDialog.SetCurrentProgress(50);
                try
                {
                    // int.Parse throws FormatException on non-numeric text. Only S7DosException is
                    // caught below, so a parse failure propagates out of Execute.
                    int slaveAddressToSet = int.Parse(this.ConnectionProperties().First(x => x.Name == "__ProfibusAddress").Value.ToString());
                   
                    // The old address identifies the slave that SetSlaveAddress re-addresses, so
                    // it must be read before the handle is overwritten.
                    int oldSlaveAddress = this.Device.Handle.Communication.Profibus.Address;
                    
                    ProgressBarDialog.SetCurrentProgress(80);
                   
                    S7DosConnection.SetSlaveAddress(oldSlaveAddress, slaveAddressToSet);
                    // The handle takes the new address only after SetSlaveAddress returns without
                    // an exception.
                    this.Device.Handle.Communication.Profibus.Address = slaveAddressToSet;

                    ProgressBarDialog.SetCurrentProgress(100);
                }
                catch(S7DosException s7DosException)
                {
                    // An S7Dos failure is logged and turned into a Status error, and the handle
                    // keeps the old address.
                    logger.ErrorFormat("Could not write profibus address: {0}", s7DosException);
                    this.Status.SetError<DeviceActionError.S7DosPlcConnectedError>();
                }
            }
            else if(this.ConnectionProperties().Any(x => x.Name == "__IPAddress"))
            {
                // This is the same write-protection and status gate as in the Modbus branch.
                if(this.IsDeviceModbusWriteProtected())
                {
                    this.Status.SetError<DeviceActionError.FirmwareWriteProtectionError>();
                    return;
                }

                if(this.Status.IsProblematic)
                {
                    return;
                }

                // Data set 161 is read before the station name is handled, so a failed read stops
                // the branch before anything is written.
                IModbusResponseWithData<ushort[]> readHoldingRegistersResult = this.Master.ReadHoldingRegisters(this.Device.ParameterSetChannels.Get<Protocols.IAddress>("Internal/DataSetData/DS161DataChannel"));

                if(readHoldingRegistersResult.CallState != CallStateEnum.Finished)
                {
                    if(logger.IsDebugEnabled)
                    {
                        logger.Debug(Siemens.Automation.PMC.Properties.Resource.strNewRS485ConnFailed);
                    }
                    this.Status.SetFromCallStateEnum(readHoldingRegistersResult.CallState);
                    return;
                }

                ushort[] dataSet161 = readHoldingRegistersResult.Result;

                // The station name is optional. When it is present, it is written before the IP
                // settings, and any error it records prevents the IP write.
                if(this.ConnectionProperties().Any(x => x.Name == "__StationName"))
                {
                    IModbusResponseWithData<ushort[]> returnData = this.Master.ReadHoldingRegisters(this.Device.ParameterSetChannels.Get<Protocols.IAddress>("Internal/DataSetData/DS163DataChannel"));

                    if(returnData.CallState != CallStateEnum.Finished)
                    {
                        if(logger.IsDebugEnabled)
                        {
                            logger.Debug(Siemens.Automation.PMC.Properties.Resource.strNewRS485ConnFailed);
                        }
                        this.Status.SetFromCallStateEnum(returnData.CallState);
                        return;
                    }

                    // Registers 2 to 121 of data set 163 form the 120-register buffer that
                    // IsStationNameValid measures and DownloadProfinetParametersStationName
                    // overwrites.
                    ushort[] values = returnData.Result.Skip(2).Take(120).ToArray();
                    // An invalid name records its error in Status inside IsStationNameValid, and
                    // the IsProblematic check below then ends the branch.
                    if(this.IsStationNameValid(values))
                    {
                        this.DownloadProfinetParametersStationName(values);
                    }
                    if(this.Status.IsProblematic)
                    {
                        return;
                    }
                }
                this.DownloadProfinetParameters(dataSet161);
            }
        }

        /// <summary>
        /// Patches data set 161 in place. Register 13 takes the port, and registers 3–4, 5–6 and
        /// 7–8 take the two transport words of the IP address, subnet mask and gateway. All other
        /// registers go back as read, and the handle's TCP settings change only when SendToDevice
        /// succeeds.
        /// </summary>
        private void DownloadProfinetParameters(ushort[] values)
        {
            values[13] = (ushort)int.Parse(this.ConnectionProperties().First(x => x.Name == "__Port").Value.ToString());
            ushort[] valuesIPHigh = this.Device.IpAddressToTransportValue(this.ConnectionProperties().First(x => x.Name == "__IPAddress").Value.ToString());
            values[3] = valuesIPHigh[0];
            values[4] = valuesIPHigh[1];
            ushort[] valuesSubHigh = this.Device.IpAddressToTransportValue(this.ConnectionProperties().First(x => x.Name == "__SubnetMask").Value.ToString());
            values[5] = valuesSubHigh[0];
            values[6] = valuesSubHigh[1];
            ushort[] valuesGatewayHigh = this.Device.IpAddressToTransportValue(this.ConnectionProperties().First(x => x.Name == "__Gateway").Value.ToString());
            values[7] = valuesGatewayHigh[0];
            values[8] = valuesGatewayHigh[1];
            if(SendToDevice(this.Device.ParameterSetChannels.Get<Protocols.IAddress>("Internal/DataSetData/DS161DataChannel"), new Protocols.ActionCommand((values))))
            {
                this.Device.Handle.Communication.Tcp.Port = ushort.Parse(this.ConnectionProperties().First(x => x.Name.Equals("__Port")).Value.ToString());
                this.Device.Handle.Communication.Tcp.HostAddress = this.Device.HostAddressFromString(this.ConnectionProperties().First(x => x.Name.Equals("__IPAddress")).Value.ToString());
                this.Device.Handle.Communication.Tcp.SubnetMask = this.Device.IpAddressFromString(this.ConnectionProperties().First(x => x.Name.Equals("__SubnetMask")).Value.ToString());
                this.Device.Handle.Communication.Tcp.Gateway = this.Device.IpAddressFromString(this.ConnectionProperties().First(x => x.Name.Equals("__Gateway")).Value.ToString());
            }
        }

        /// <summary>
        /// Packs two characters per register, the first in the high byte. Example: "ab" becomes
        /// 0x6162. An odd length leaves the last low byte as 0. Names longer than 240 characters,
        /// which would overflow the 120-register array, are rejected by IsStationNameValid.
        /// </summary>
        private void DownloadProfinetParametersStationName(ushort[] values)
        {
            string stationName = this.ConnectionProperties().First(x => x.Name == "__StationName").Value.ToString();
            // valueToConvert refers to the same array as values, so the packed words are exactly
            // what SendToDevice sends.
            ushort[] valueToConvert = values;
            Array.Clear(values, 0, 120);
            int i = 0;
            Array.Clear(valueToConvert, 0, 120);
            // The index advances twice per pass, once in stationName[j++] and once in the for
            // header. For "abc", pass one packs 'a','b' into 0x6162; pass two reads 'c', finds j =
            // 3 is not below 3, and packs 0x6300.
            for(int j = 0; j < stationName.Length; j++)
            {
                valueToConvert[i++] = (ushort)(stationName[j++] * 256 + (j < stationName.Length ? stationName[j] : 0));
            }
            // The write goes to the address of the StationName parameter, not to data set 163.
            // Execute checks Status after this call to decide whether the IP write follows.
            SendToDevice(new Protocols.Address(this.Device.ParameterSetProperties.Get<Siemens.Automation.PMC.Protocols.IAddress>("StationName")), new Protocols.ActionCommand(values));
        }

        /// <summary>
        /// Reads ControlEnableDPWrite from the device into its shadow element and reports the
        /// device as protected when the enable value decodes to false.
        /// </summary>
        private bool IsDeviceModbusWriteProtected()
        {
            ICompoundElement controlEnableDPWrite = (ICompoundElement)this.Device.ParameterSetProperties.Get("ControlEnableDPWrite").GetShadow();
            ushort[] actualValue;
            if(!this.ReceiveFromDevice(controlEnableDPWrite.Compound, out actualValue) || actualValue == null)
            {
                return false;
            }
            // Storing the raw registers into the compound's TransportValue is what lets Value
            // decode them on the next line, so this assignment must come first.
            controlEnableDPWrite.Compound.TransportValue = actualValue;
            return !controlEnableDPWrite.Value.ToBool();
        }

        /// <summary>
        /// An empty name gets ErrorMsgEmptyStationName. A pattern mismatch, any uppercase letter,
        /// or more than two characters per buffer register (over 240 for 120 registers) gets
        /// ErrorMsgIncorrectStationName.
        /// </summary>
        private bool IsStationNameValid(ushort[] values)
        {
            string stationName = this.ConnectionProperties().First(x => x.Name == "__StationName").Value.ToString();
            // The pattern fails names that start with "port-", three digits and a hyphen. It also
            // fails names that start with a digit, dot or hyphen, that end with a dot or hyphen,
            // or that contain any character other than letters, digits, dot and hyphen. For
            // example, "ab-1" passes, while "1ab" and "port-001-x" fail.
            Match erg = Regex.Match(stationName, "^((?!(((^port-[0-9]{3}-)|(^[0-9.-])|([.-]$))|(^((?!(^[a-zA-Z0-9.-]*$)).)*$))).)*$");
            bool isUpperCase = stationName.Any(char.IsUpper);
            if(stationName == string.Empty)
            {
                this.Status.SetError<DeviceActionError.ErrorMsgEmptyStationName>();
                return false;
            }
            if(!erg.Success || isUpperCase || stationName.Length > values.Length * 2)
            {
                this.Status.SetError<DeviceActionError.ErrorMsgIncorrectStationName>();
                return false;
            }
            return true;
        }
    }
}
