/*
 * Updates a device's main firmware in the same steps as the bootloader update. The file named by
 * NewFilePath must exist, pass PmcCrc32's firmware check and have a bare name of at most 32 ASCII
 * bytes. Its folder is then served by a local TFTPServer, and the download is described to the
 * device in 22 Modbus registers. A second write, sent without a reply, drops the link;
 * identification is then polled every 5 seconds for up to ten minutes. Compared with the
 * bootloader path, this one sends a non-zero target address and a different command value, and
 * waits 40 seconds before polling.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Siemens.Automation.PMC.Base.Util;
using Siemens.Automation.PMC.Base.Util.TFTP;
using Siemens.Automation.PMC.Base.Driver.Util.DeviceActions;
using log4net;
using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus;

namespace Siemens.Automation.PMC.Driver.PAC3200.Actions
{

    class UpdateDeviceFirmwareAction : PAC3200DeviceAction
    {
        /// <summary>
        /// logger for log4net
        /// </summary>
        public static readonly ILog logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public UpdateDeviceFirmwareAction(string name, string localizedName, string menuName,
            Siemens.Automation.PMC.Base.Datatypes.Enums.DeviceActions.DeviceActionTypeEnum type)
            : base(name, localizedName, menuName, type)
        {
        }

        public UpdateDeviceFirmwareAction(string name, string localizedName, string menuName,
            Siemens.Automation.PMC.Base.Datatypes.Enums.DeviceActions.DeviceActionTypeEnum type, TimeSpan timeout)
            : base(name, localizedName, menuName, type, timeout)
        {
        }

        /// <summary>
        /// Blocks the caller for at least 40 seconds after the registers are written. It returns
        /// true only when a device identification request finishes before the ten-minute deadline.
        /// </summary>
        public override bool Execute()
        {
            if (logger.IsDebugEnabled) logger.Debug("UpdateFirmware called");
            // A null Value throws here, outside the try block, so the exception reaches the caller
            // instead of becoming a feedback message.
            string fileName = Parameters["NewFilePath"].Value.ToString();

            #region check validity of input file
            if (!System.IO.File.Exists(fileName))
            {
                Parameters["FeedbackInfoFail"].Value
                    = Siemens.Automation.PMC.Properties.Resources.strFirmwareFileNotFound;
                return false;
            }

            // The firmware check runs before any network activity, so a file that fails it never
            // reaches the device.
            if (!PmcCrc32.IsFirmwareFileValid(fileName))
            {
                Parameters["FeedbackInfoFail"].Value
                    = Siemens.Automation.PMC.Properties.Resources.strFirmwareFileIsNotValid;
                return false;
            }

            // Only the bare name is sent, because the TFTP server below serves the file's own
            // directory.
            var fileNameShort = System.IO.Path.GetFileName(fileName);
            //max length of filename string is 32 chars (in the worst case, UTF8 encoding gives 64byte).
            if (Encoding.ASCII.GetByteCount(fileNameShort) > 32)
            {
                Parameters["FeedbackInfoFail"].Value
                    = Siemens.Automation.PMC.Properties.Resources.strFirmwareFilePathTooLong;
                return false;
            }
            #endregion

            System.IO.FileInfo fileInfo = new System.IO.FileInfo(fileName);
            uint fileSize = (uint)fileInfo.Length;

            //size validity checking is performed by the device

            if (logger.IsDebugEnabled) logger.Debug("UpdateFirmware using File: " + fileName);
            try
            {
                // Disposing in using shuts the server down on every exit, including early returns
                // and exceptions, and keeps it running while the device is polled.
                using (TFTPServer tftp = new TFTPServer(System.IO.Path.GetDirectoryName(fileName)))
                {
                    //prepare local server
                    tftp.Start();
                    // The device needs this machine's address to fetch from, so without an
                    // endpoint the update cannot proceed.
                    if (tftp.LocalEndpoint == null)
                    {
                        Parameters["FeedbackInfoFail"].Value
                            = Siemens.Automation.PMC.Properties.Resources.strCommandFailed;
                        return false;
                    }
                    if (tftp.LocalEndpoint.Address == null)
                    {
                        Parameters["FeedbackInfoFail"].Value
                            = Siemens.Automation.PMC.Properties.Resources.strCommandFailed;
                        return false;
                    }
                    var ip = tftp.LocalEndpoint.Address;

                    // send setting registers
                    // [0-5]
                    if (logger.IsDebugEnabled) logger.Debug("UpdateFirmware using TFTP Server: " + tftp.LocalEndpoint);
                    // Bytes 0–3 hold the IP, 4–35 the name, 36–39 the target address and 40–43 the
                    // size. Name bytes past the name's end stay zero from array initialisation.
                    byte[] data = new byte[44];
                    var ipRaw = ip.GetAddressBytes();

                    //The IP address must be set in native endianness.
                    Array.Copy(ipRaw, data, 4);

                    //filename is a CString
                    var fileNameAscii = Encoding.ASCII.GetBytes(fileNameShort);
                    // The 32-byte check above keeps this copy inside bytes 4–35.
                    Array.Copy(fileNameAscii, 0, data, 4, fileNameAscii.Length);

                    data[36] = 0;
                    data[37] = 0;
                    data[38] = 64;
                    // Unlike the bootloader path, the target address is not zero: bytes 0, 0, 64,
                    // 0 pack into register 18 = 0x0000 and register 19 = 64*256 + 0 = 0x4000.
                    data[39] = 0;


                    // [6-7]
                    var fileSizeRaw = BitConverter.GetBytes(fileSize);
                    // Reversal yields most significant byte first on a little-endian host. For
                    // example, a size of 0x0001F400 is written as 00 01 F4 00.
                    Array.Reverse(fileSizeRaw);
                    Array.Resize(ref fileSizeRaw, 4);
                    Array.Copy(fileSizeRaw, 0, data, 40, 4);
                    

                    // a single register is UINT16 so convert the byte array to UINT16
                    ushort[] registers = new ushort[22];

                    // Combines bytes i and i+1 into register j, high byte first. i = 0, 2, …, 42
                    // covers all 44 bytes and fills registers 0–21.
                    for (int i = 0, j = 0; i < data.Length - 1 /* = 43*/; i += 2, j++)
                    {
                        registers[j] = (ushort)(data[i] * 256 + data[i + 1]);
                    }

                    // A single write covers all 22 registers from 62501. If it does not finish,
                    // the action ends before the connection-dropping command.
                    IModbusResponse response = Master.WriteMultipleRegisters(62501, registers);
                    if (response.CallState != CallStateEnum.Finished) return false;

                    //MODBUS CONNECTION LOST after this command, see us201777
                    ushort[] modbusRegisters = { 42422 };
                    // No reply is awaited; the loop below detects when the device is reachable
                    // again.
                    Master.WriteMultipleRegistersNoResponse(65305, modbusRegisters);

                    //wait until device is back
                    System.Threading.Thread.Sleep(40000);
                    // The ten-minute window starts only after the 40-second sleep, so the total
                    // wait can exceed ten and a half minutes.
                    var waitTimeout = DateTime.Now + new TimeSpan(0, 10, 0); //wait 10min

                    var status = true;

                    // Each pass probes the device once and then sleeps 5 seconds, including the
                    // pass that succeeds.
                    while (status && DateTime.Now < waitTimeout)
                    {
                        response = Master.ReadDeviceIdentification(0, 0);

                        var callResult = response.CallState;
                        if (callResult == CallStateEnum.Finished)
                            status = false;

                        //wait 5 seconds before going on..
                        System.Threading.Thread.Sleep(5000);
                    }

                    // A status still true means no identification request finished before the
                    // deadline.
                    if (status)
                    {
                        Parameters["FeedbackInfoFail"].Value
                            = Siemens.Automation.PMC.Properties.Resources.strActionTimedout;

                        return false;
                    }

                    // If the final response is not a list of byte arrays, the cast throws and the
                    // catch reports a failed command.
                    var result = (IModbusResponseWithData<System.Collections.Generic.IList<byte[]>>)response;

                    if (logger.IsDebugEnabled)
                    {
                        StringBuilder logStringBuilder = new StringBuilder("Execute: response after update: ");

                        foreach (byte[] item in result.Result)
                        {
                            logStringBuilder.Append(">>");
                            logStringBuilder.Append(Encoding.ASCII.GetString(item));
                            logStringBuilder.Append("<< ");
                        }
                        logger.Debug(logStringBuilder.ToString());
                    }
                }
                // Reached only after the server is disposed and the device has answered.
                CommunicationState = CallStateEnum.Finished;
                return true;
            }

            catch (Exception e)
            {
                // Any exception inside the try is logged at debug level and ends the action with
                // the generic command-failed message.
                logger.Debug("Exception when doing firmware update.", e);
                Parameters["FeedbackInfoFail"].Value
                    = Siemens.Automation.PMC.Properties.Resources.strCommandFailed;
                return false;
            }
        }
    }
}
