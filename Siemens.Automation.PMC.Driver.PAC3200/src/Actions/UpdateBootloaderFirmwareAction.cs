/*
 * Updates a device's bootloader over Modbus, with the image served from this machine over TFTP.
 * Execute checks that the file named by NewFilePath exists, passes PmcCrc32's bootloader check and
 * has a bare name of at most 32 ASCII bytes. It then serves the file's folder through a local
 * TFTPServer and writes a 22-register block holding the server IP, the file name, the target
 * address and the file size. Next it sends a command that drops the Modbus link and polls device
 * identification until the device answers or ten minutes pass. Most failures return false and put
 * a localized message into FeedbackInfoFail.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Siemens.Automation.PMC.Base.Util;
using Siemens.Automation.PMC.Base.Util.TFTP;
using log4net;
using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus;

namespace Siemens.Automation.PMC.Driver.PAC3200.Actions
{

    class UpdateBootloaderFirmwareAction : PAC3200DeviceAction
    {
        /// <summary>
        /// logger for log4net
        /// </summary>
        public static readonly ILog logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public UpdateBootloaderFirmwareAction(string name, string localizedName, string menuName,
            Siemens.Automation.PMC.Base.Datatypes.Enums.DeviceActions.DeviceActionTypeEnum type)
            : base(name, localizedName, menuName, type)
        {
        }
        
        public UpdateBootloaderFirmwareAction(string name, string localizedName, string menuName,
            Siemens.Automation.PMC.Base.Datatypes.Enums.DeviceActions.DeviceActionTypeEnum type, TimeSpan timeout)
            : base(name, localizedName, menuName, type, timeout)
        {
        }

        /// <summary>
        /// Runs the whole update synchronously and blocks the calling thread for at least 30
        /// seconds once the registers are written. It returns true only if an identification
        /// request finishes before the deadline.
        /// </summary>
        public override bool Execute()
       {
            if (logger.IsDebugEnabled) logger.Debug("UpdateBootloader called");
            // A null Value makes ToString throw here, outside the try block, so that exception
            // goes to the caller.
            string fileName = Parameters["NewFilePath"].Value.ToString();

            #region check validity of input file
            if (!System.IO.File.Exists(fileName))
            {
                Parameters["FeedbackInfoFail"].Value
                    = Siemens.Automation.PMC.Properties.Resources.strBootloaderFileNotFound;
                return false;
            }

            // The file content is checked before anything is sent, so an image that fails the
            // check never reaches the device.
            if (!PmcCrc32.IsBootloaderFileValid(fileName))
            {
                Parameters["FeedbackInfoFail"].Value
                    = Siemens.Automation.PMC.Properties.Resources.strBootloaderCIsNotValid;
                return false;
            }

            // Only the bare file name is sent, because the TFTP server below is rooted at the
            // file's own directory.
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

            if (logger.IsDebugEnabled) logger.Debug("UpdateBootloader using Filename: " + fileName);
            try
            {
                // The using block keeps the server up through the polling loop and disposes it on
                // every exit path, including early returns and exceptions.
                using (TFTPServer tftp = new TFTPServer(System.IO.Path.GetDirectoryName(fileName)))
                {
                    //prepare local server
                    tftp.Start();
                    // Without a bound local endpoint there is no address to give the device, so
                    // the update stops here.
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
                    // Byte layout: bytes 0–3 hold the server IP, 4–35 the file name, 36–39 the
                    // target address and 40–43 the file size. Unused name bytes stay zero from the
                    // array initialisation, which terminates a name shorter than 32 bytes.
                    byte[] data = new byte[44];
                    var ipRaw = ip.GetAddressBytes();

                    //The IP address must be set in native endianness.
                    Array.Copy(ipRaw, data, 4);

                    //filename is a CString
                    var fileNameAscii = Encoding.ASCII.GetBytes(fileNameShort);
                    // The earlier length check limits this copy to 32 bytes, so the name never
                    // reaches the target address at byte 36.
                    Array.Copy(fileNameAscii, 0, data, 4, fileNameAscii.Length);

                    //target address (0 => load to current bank + reset)
                    data[36] = 0;
                    data[37] = 0;
                    data[38] = 0;
                    data[39] = 0;


                    // [6-7]
                    var fileSizeRaw = BitConverter.GetBytes(fileSize);
                    // On a little-endian host the reversal puts the most significant byte first.
                    // For example, 1000 bytes (0x000003E8) becomes 00 00 03 E8, so registers 20
                    // and 21 read 0x0000 and 0x03E8.
                    Array.Reverse(fileSizeRaw);
                    Array.Resize(ref fileSizeRaw, 4);
                    Array.Copy(fileSizeRaw, 0, data, 40, 4);
                    

                    // a single register is UINT16 so convert the byte array to UINT16
                    ushort[] registers = new ushort[22];

                    // Packs byte pairs high byte first: i runs 0, 2, …, 42 while j runs 0 to 21,
                    // so all 44 bytes fill 22 registers. For example, bytes 0x12 and 0x34 give
                    // 0x12*256 + 0x34 = 0x1234.
                    for (int i = 0, j = 0; i < data.Length - 1 /* = 43*/; i += 2, j++)
                    {
                        registers[j] = (ushort)(data[i]*256 + data[i + 1]);
                    }

                    // All 22 registers go out in one write starting at 62501. Any call state other
                    // than Finished ends the action here, before the command below is sent.
                    IModbusResponse response = Master.WriteMultipleRegisters(62501, registers);
                    if (response.CallState != CallStateEnum.Finished) return false;

                    //MODBUS CONNECTION LOST after this command, see us201777
                    ushort[] modbus_registers = { 0xC3A7 };
                    // Sent without waiting for a reply; the device is unreachable from here until
                    // the loop below sees it answer.
                    Master.WriteMultipleRegistersNoResponse(65305, modbus_registers);

                    //wait until device is back
                    System.Threading.Thread.Sleep(30000);
                    // The deadline starts after the fixed 30-second sleep, so the worst-case wait
                    // is roughly ten and a half minutes.
                    var waitTimeout = DateTime.Now + new TimeSpan(0, 10, 0); //wait 10min

                    var status = true;
                    // status stays true until one identification request finishes. Even after that
                    // success, the loop sleeps 5 seconds more before it exits.
                    while (status && DateTime.Now < waitTimeout)
                    {
                        response = Master.ReadDeviceIdentification(0, 0);

                        var callResult = response.CallState;
                        if (callResult == CallStateEnum.Finished)
                            status = false;

                        //wait 5 seconds before going on..
                        System.Threading.Thread.Sleep(5000);
                    }

                    // If status is still true, the deadline passed without a finished
                    // identification request.
                    if (status)
                    {
                        Parameters["FeedbackInfoFail"].Value
                            = Siemens.Automation.PMC.Properties.Resources.strActionTimedout;

                        return false;
                    }

                    // The cast needs the last response to carry a list of byte arrays. Any other
                    // type throws InvalidCastException, which the catch reports as a failure even
                    // though the device answered.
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
                // Set only after the TFTP server is disposed and the device has answered.
                CommunicationState = CallStateEnum.Finished;
                return true;
            }
            catch (Exception e)
            {
                // Any exception inside the try, including one from TFTP start-up, is logged at
                // debug level and reported with the generic command-failed message.
                logger.Debug("Exception when doing firmware update.", e);
                Parameters["FeedbackInfoFail"].Value
                    = Siemens.Automation.PMC.Properties.Resources.strCommandFailed;
                return false;
            }
        }

    }
}
