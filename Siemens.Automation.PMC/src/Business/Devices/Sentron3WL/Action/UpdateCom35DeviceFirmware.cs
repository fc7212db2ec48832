/*
 * Updates the firmware of a COM35 module on a 3WL device from an .fwp package. Confirmation runs
 * its checks in order (write protection, file selection, package loading, package checks, user
 * dialog) and stops at the first failure. Execute then requires the device to report firmware
 * status 0 and streams the application image in numbered 122-register blocks to the firmware data
 * address. It polls the firmware status while the device flashes, reconnects and waits for the
 * reboot, then compares the version read back with the package version. Errors are kept in Status,
 * and FinalizeAction shows a success message only when no problem was recorded.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using log4net;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.Sentron3WL.Action;
using Siemens.Automation.PMC.Business.Devices.Sentron3WL.Action._Helper;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Protocols.Parameter;
using Siemens.Automation.PMC.Utils;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WL.Action
{
    public class UpdateCom35DeviceFirmware : Sentron3WLDeviceAction, IFirmwareFileProvider, IFirmwareFilePath
    {
        /// <summary>
        /// Application module picked from the package by LoadFirmwareFile; Execute sends its Data.
        /// </summary>
        private FirmwareFile m_TargetFirmware;

        /// <summary>
        /// Device identifier passed to SnGFirmwareZipFile when the package is loaded; the
        /// constructor sets it to COM35.
        /// </summary>
        private readonly SystemFileDeviceId m_DeviceType;

        protected const ushort FW_DATA_ADDRESS = 0xDC01;

        /// <summary>
        /// Version expected after the update; LoadFirmwareFile sets it and CheckOnlineFw compares
        /// against it, so it stays Invalid until a package is loaded.
        /// </summary>
        private PmcVersion NEW_VERSION = PmcVersion.Invalid;

        /// <summary>
        /// Loaded package; ConfirmationText and CheckFirmware read its ProductVersion, so both need
        /// LoadFirmwareFile to have run first.
        /// </summary>
        private SnGFirmwareZipFile m_UpdateFile;

        protected IMData m_ImData = IMData.NullData;

        /// <summary>
        /// Checks the package's product version against the device during CheckFirmware.
        /// </summary>
        private IFwVersion FwVersion;

        public UpdateCom35DeviceFirmware(Device device, string actionText)
            : base(device, actionText)
        {
            this.IsOtherCommunicationAllowedOnMaster = false;
            this.m_DeviceType = SystemFileDeviceIds.COM35;
            this.FwVersion = new Sentron3WLFwVersion(this);
        }

        public string FilePath
        {
            get
            {
                return this.mUpdateFilePath;
            }
            set
            {
                this.mUpdateFilePath = value;
            }
        }

        /// <summary>
        /// Filled by SelectUpdateFile through an out argument, and read by LoadFirmwareFile and
        /// CheckFirmware.
        /// </summary>
        protected string mUpdateFilePath = string.Empty;

        public override bool IsStoppable
        {
            get
            {
                // The action reports itself as not stoppable in every state.
                return false;
            }
        }

        public IMData ImData
        {
            get
            {
                return this.m_ImData;
            }
        }

        protected override string ConfirmationText
        {
            get
            {
                ushort[] array;
                // A network break on this read is cleared from Status so the confirmation can
                // still proceed; other read errors stay in Status.
                if (!ReceiveFromDevice(this.Device.ParameterSetProperties.Get<IAddress>("VersionFirmwareBinary"), out array) && this.Status.Error.Is<DeviceActionError.NetworkBrokenError>())
                {
                    this.Status.Reset();
                }

                // When the read failed, the invalid version is shown.
                string salesVersionString = (array != null ? new PmcVersion(TransportValueConverter.TransportValueToCrumbs(array)) : PmcVersion.Invalid).SalesVersionString;

                // m_UpdateFile is dereferenced here, so this text needs LoadFirmwareFile to have
                // succeeded first.
                return string.Format(Resource.ConfirmMsgUpdateDevice_CAT_MESSAGE, salesVersionString, m_UpdateFile.ProductVersion.ToString());
            }

        }

        public override bool DeviceValidation()
        {
            // With this class's CheckPasswordRequirement returning true, this always reaches the
            // base validation and returns true whatever the base returns.
            if (!CheckPasswordRequirement())
            {
                return false;
            }
            base.DeviceValidation();

            return true;
        }

        public override bool CheckPasswordRequirement()
        {
            return true;
        }


        protected override bool Confirmation()
        {
            // WriteProtected returns true for any WriteProtection value other than "1", and the
            // action then stops with a firmware write protection error.
            if (WriteProtected())
            {
                this.Status.SetError<DeviceActionError.FirmwareWriteProtectionError>();
                return false;
            }

            if (!SelectUpdateFile("Firmware File", ""))
            {
                return false;
            }

            // Loading must come before CheckFirmware, which reads m_TargetFirmware and
            // m_UpdateFile.
            if (!LoadFirmwareFile())
            {
                return false;
            }

            if (!CheckFirmware())
            {
                return false;
            }

            if (!ConfirmationDialog())
            {              
                return false;
            }

            return true;
        }

        public bool WriteProtected()
        {
            // Compares the text form of the value, so only the exact string "1" counts as not
            // protected.
            if (Device.ParameterSetProperties.Get<IProperty>("WriteProtection").Value.Value.ToString() == "1")
                return false;

            return true;
        }

        public override void Execute()
        {
            // The device must report firmware status 0 before any block is sent; otherwise nothing
            // is written and the start error is set.
            if (this.IsDeviceReadyToUpdate())
            {
                // A failed block transfer leaves its error in Status and skips the flashing wait.
                if (!ExecuteDeviceFirmwareUpdate(this.m_TargetFirmware))
                {
                    return;
                }

                Wait(1000);
                // The outcome of flashing, reboot and version check reaches the caller through
                // Status.
                this.WaitForFlashing();

            }
            else
            {
                this.Status.SetError<DeviceActionError.FWUpdateCouldNotStartError>();
            }
        }

        /// <summary>
        /// Device the FinalizeAction the updates the Firmware, a feedback box the informs the user about the succses sended.
        /// </summary>
        protected override void FinalizeAction()
        {
            // The base finalization runs in both cases; the success box appears only when Status
            // holds no problem.
            if (!this.Status.IsProblematic)
            {
                Siemens.Automation.PMC.Utils.FeedbackHandler.Show(Siemens.Automation.PMC.Properties.Resource.ErrorMsgUpdateFinishedSuccess_CAT_MESSAGE, "", Siemens.Automation.PMC.Controls.PmcFeedbackBoxButton.OK, Siemens.Automation.PMC.Controls.PmcFeedbackBoxIcon.Info, Siemens.Automation.PMC.Controls.PmcFeedbackBoxAcceptButton.OK, default(Siemens.Automation.PMC.Controls.DialogId), null);
            }

            base.FinalizeAction();
        }

        private bool IsDeviceReadyToUpdate()
        {
            bool isReady = true;

            // Reads the FWStatus registers and tests only the first one, where 0 means ready.
            ushort[] transportValue = Master.ReadHoldingRegisters(this.Device.ParameterSetProperties.Get<IDeviceProperty>("FWStatus")).Result;

            if(transportValue[0] != 0)
                  isReady = false;
            
            return isReady;
        }

        public bool SelectUpdateFile(string filterType, string selectedPath)
        {
            // Shows a file selection limited to .fwp files and stores the chosen path in
            // mUpdateFilePath.
            return this.SelectUpdateFile(filterType, selectedPath, out this.mUpdateFilePath, "fwp", "(*.fwp)|*.fwp");
        }

        public PacDeviceAction Action
        {
            set { }
        }

        public bool FileCheck(string path = "")
        {
            return false;
        }

        private bool LoadFirmwareFile()
        {
            // A new package object is created on each call, so a reload replaces the previous
            // package.
            m_UpdateFile = new SnGFirmwareZipFile(m_DeviceType);
            if (!m_UpdateFile.Load(mUpdateFilePath, ""))
            {
                logger.ErrorFormat("Validation of FW file failed \"{0}\"", FilePath);
                Status.SetError<DeviceActionError.WrongUpdatePackageError>();
                return false;
            }

            // Only the module whose stream id is the COM35 application stream is flashed; a
            // package without one is rejected as a wrong package.
            m_TargetFirmware = GetDeviceFirmwareFile();
            if (m_TargetFirmware == null)
            {
                Status.SetError<DeviceActionError.WrongUpdatePackageError>();
                return false;
            }
            // The expected version is taken from the module now, before any transfer, so
            // CheckOnlineFw has it after the reboot.
            NEW_VERSION = GetSalesVersion(m_TargetFirmware);
            return true;
        }

        private bool CheckFirmware()
        {
            // The module must name the COM35 device code exactly.
            if (m_TargetFirmware.MDeviceCode != "COM35")
            {
                Status.SetError<DeviceActionError.WrongUpdatePackageError>();
                return false;
            }

            // An empty path skips the extension check.
            if (this.FilePath.IsNotNullOrEmpty())
            {
                // The extension check ignores case, so ".FWP" is accepted.
                if (!string.Equals(System.IO.Path.GetExtension(this.FilePath), ".fwp", StringComparison.OrdinalIgnoreCase))
                {
                    Status.SetError<DeviceActionError.WrongUpdatePackageNoDowngradeError>();
                    return false;
                }
            }

            // A rejected version is only logged before returning false; this method sets no Status
            // error for it.
            if (!this.FwVersion.CheckFwVersion(this.m_UpdateFile.ProductVersion))
            {
                s_Logger.ErrorFormat("Validation of FW file failed, this FW version in the FW file is not supported to the current device", new object[0]);
                return false;
            }

            return true;
        }

        private SnGFirmwareFile GetDeviceFirmwareFile()
        {
            // Null-conditional access gives null when no package is loaded or it has no modules,
            // which LoadFirmwareFile turns into a wrong package error.
            return m_UpdateFile?.Modules?.FirstOrDefault(x => x.FileId.StreamId == SystemFileStreamIds.COM35_APPLICATION);
        }

        private PmcVersion GetSalesVersion(FirmwareFile fwFile)
        {
            // For SnG modules the developer short version string is parsed; other firmware files
            // use their SalesVersion as is.
            if (fwFile is SnGFirmwareFile)
                return PmcVersion.Parse(((SnGFirmwareFile)fwFile).DeveloperVersionShortString);

            return fwFile.SalesVersion;
        }

        private bool ExecuteDeviceFirmwareUpdate(FirmwareFile fwFile)
        {
           
            byte[] array = fwFile.Data;
            ProgressBarDialog.SetCurrentProgress(0, Resource.ActUpdDev_TransferFw);
            ProgressBarDialog.ShowControlBox(false);


            // The block count comes from the image length, and each block carries up to 239 bytes,
            // matching the 239-byte advance of the offset at the end of each pass.
            var numberOfBlocks = PacDeviceAction.GetNumberOfFwBlDataBlocks(array.Length);
            ushort currentBlockNum = 0;
            int firmwareparistIndex = 0;

            ushort[] currentTVblock = new ushort[122];

            while (currentBlockNum < numberOfBlocks)
            {
                System.Array.Clear(currentTVblock, 0, currentTVblock.Length);
                // CreateFirmwareDataBlock returns a fresh array, so the cleared buffer is replaced
                // on each pass.
                currentTVblock = this.CreateFirmwareDataBlock(numberOfBlocks, currentBlockNum, firmwareparistIndex, array);

                if (logger.IsInfoEnabled)
                {
                    StringBuilder stringBuilder3 = new StringBuilder("Device Firmware Update: writing block #");
                    stringBuilder3.Append(currentBlockNum + 1);
                    stringBuilder3.Append(" of ");
                    stringBuilder3.Append(numberOfBlocks);
                    stringBuilder3.Append(" blocks.");
                    logger.Info(stringBuilder3.ToString());
                }

                // Every block goes to the same data address; the block number and total count
                // inside the block tell the blocks apart.
                if (!base.SendToDevice(new Address(0xDC01), new ActionCommand(currentTVblock)))
                {
                    if (logger.IsErrorEnabled)
                    {
                        logger.Error(new StringBuilder("Failed to send FW_DATA_ADDRESS." + this.Status));
                    }

                    // A failed send stops the transfer and returns false, so Execute stops with
                    // the error left in Status.
                    return false;
                }


                // Progress is computed from the block index before it is incremented and spans 0
                // to 95 %; with 4 blocks the bar reads 0, 23.75, 47.5 and 71.25, then 100 after
                // the loop.
                double fileTransferProgress = 95.0 * (double)currentBlockNum / ((double)numberOfBlocks);

              
                ProgressBarDialog.SetCurrentProgress(fileTransferProgress, Resource.ActUpdDev_TransferFw);
                if (logger.IsInfoEnabled)
                {
                    StringBuilder stringBuilder6 = new StringBuilder("Device Firmware Update: Current block #");
                    stringBuilder6.Append(currentBlockNum + 1);
                    stringBuilder6.Append(this.Status);
                    logger.Info(stringBuilder6.ToString());
                }

                firmwareparistIndex += 239;
                currentBlockNum += 1;
            }

            // After a complete transfer Status is reset, which clears anything the sends left
            // before flashing is polled.
            Status.Reset();
            ProgressBarDialog.SetCurrentProgress(100.0, Resource.ActUpdDev_Finished);

            return true;

        }

        /// <summary>
        /// Block layout of 122 words: word 0 is the 1-based block number, word 1 the total block
        /// count, and word 2 holds the byte count in its high byte and the first data byte in its
        /// low byte. Words 3 to 121 hold the remaining bytes as big-endian pairs, so a full block
        /// carries 1 + 119 × 2 = 239 bytes, and unused words stay 0.
        /// </summary>
        private ushort[] CreateFirmwareDataBlock(ushort numberOfBlocks, ushort currentBlockNum, int langBinOffset, byte[] firmBin)
        {
            ushort[] result = new ushort[122];
            bool lastblock = false;

            //we need this because we have to append 00 at the last byte if the block isnt completly full
            if (currentBlockNum == numberOfBlocks - 1)
                lastblock = true;

            result[0] = (ushort)(currentBlockNum + 1);
            result[1] = numberOfBlocks;

            // Bytes left from the offset, capped at 239 per block.
            int bytecount = firmBin.Length - langBinOffset;

            if (bytecount > 239)
                bytecount = 239;

            result[2] = (ushort)((bytecount * 256) + firmBin[langBinOffset]);

            if (!lastblock)
            {
                // Pairs start at byte 1 because byte 0 already sits in word 2; with 239 bytes, j
                // runs 1, 3, …, 237 and fills words 3 to 121.
                for (int j = 1, k = 3; k < (result.Length) && j < bytecount; k++, j += 2)
                {
                    int offset = langBinOffset + j;
                    result[k] = (ushort)((firmBin[offset + 0] * 256) | firmBin[offset + 1]);
                }
            }
            else
            {
                //iterate the block  
                for (int j = 1, k = 3; k < (result.Length) && j < bytecount; k++, j += 2)
                {
                    //if the isnt't even, mean less then 239 then the last byte has to be 00
                    if ((bytecount % 2) != 0)
                    {
                        // An odd count leaves an even number of bytes after byte 0, so every pair
                        // is complete; for example, 9 bytes fill words 3 to 6 with bytes 1 to 8.
                        int offset = langBinOffset + j;
                        result[k] = (ushort)((firmBin[offset + 0] * 256) | firmBin[offset + 1]);
                    }
                    else
                    {
                        //count if there are two or more bytes left other than append 00 to the last byte.
                        if ((bytecount - j) > 1)
                        {
                            int offset = langBinOffset + j;
                            result[k] = (ushort)((firmBin[offset + 0] * 256) | firmBin[offset + 1]);
                        }
                        //only one byte left and have to append 00 
                        else
                        {
                            // With an even count, for example 10 bytes, words 3 to 6 take bytes 1
                            // to 8, and word 7 takes byte 9 in its high byte with a 0 low byte.
                            int offset = langBinOffset + j;
                            result[k] = (ushort)((firmBin[offset + 0] * 256) | 0);
                            break;
                        }
                    }
                }
            }
            
            return result;
        }



        /// <summary>
        /// Firmwarestarts to flash and waits for reboot
        /// </summary>
        /// <returns>
        /// A value indicating whether WaitForFlashing.
        /// </returns>
        private bool WaitForFlashing()
        {
            // The loop ends on status 1 or 0 or when a read fails with no data, and returns early
            // on 4. Any other status repeats forever.
            bool flagForFrimwareUpdateStates = true;
            // Progress value while the status is 2, growing by 3 per poll (30 after ten polls); it
            // counts polls, not time.
            double demoTimer = 0;

            while (flagForFrimwareUpdateStates)
            {
                ushort[] firmwareUpdateStatus;
                if (!ReceiveFromDevice(this.Device.ParameterSetProperties.Get<IAddress>("FWStatus"), out firmwareUpdateStatus))
                {
                    // With no data there is nothing to test, so the bounded reboot wait takes over.
                    if (firmwareUpdateStatus == null)
                    {
                        break;
                    }

                    // A network break during flashing is cleared so polling continues, and the
                    // registers read are still tested below.
                    if (this.Status.Error.Is<DeviceActionError.NetworkBrokenError>())
                    {
                        this.Status.Reset();
                    }
                }

                s_Logger.Debug(firmwareUpdateStatus[0].ToString());

                // Status 4 ends the update with a flash error before any reconnect.
                if(firmwareUpdateStatus[0] == 4)
                {
                    Status.SetError<DeviceActionError.FlashError>();
                    return false;
                }
                else if(firmwareUpdateStatus[0] == 3)
                {
                    // Status 3 holds the bar at 100 % and polls again every 10 s.
                    ProgressBarDialog.SetCurrentProgress(100.0, Resource.ActUpdDev_FwVerify);
                    Wait(10000);
                    
                }
                else if(firmwareUpdateStatus[0] == 2)
                {

                    demoTimer = demoTimer + 3;

                    ProgressBarDialog.SetCurrentProgress(demoTimer, Resource.ActUpdDev_FwVerify);
                    Wait(3000);
                }
                else if(firmwareUpdateStatus[0] == 1) 
                {
                    flagForFrimwareUpdateStates = false;
                   
                }
                else if(firmwareUpdateStatus[0] == 0)
                {
                    flagForFrimwareUpdateStates = false;
                }
            }

            // After flashing, the connection is closed, prepared and established again in this
            // order before the reboot ping starts.
            CloseCommunication();
            PrepareCommunication();
            EstablishCommunication();

            // Gives the reboot 120 s instead of the 90 s default.
            if (!WaitForDevicetoReboot(120000))
            {
                Status.SetError<DeviceActionError.TimeoutError>();
                return false;
            }

            return CheckOnlineFw();

        }

        /// <summary>
        /// To check that the fw has been flashed sucessfully
        /// </summary>
        /// <returns></returns>
        private bool CheckOnlineFw()
        {
            // Waits 2 s after the reboot ping succeeded before reading the version.
            Wait(2000);

            ushort[] transportArray;
            // As in ConfirmationText, a network break is cleared so that a missing array is judged
            // below instead.
            if (!ReceiveFromDevice(this.Device.ParameterSetProperties.Get<IAddress>("VersionFirmwareBinary"), out transportArray) && this.Status.Error.Is<DeviceActionError.NetworkBrokenError>())
            {
                this.Status.Reset();
            }

            if (transportArray != null)
            {
                var deviceOrderNumberAndFirmwareVersion = new PmcVersion(TransportValueConverter.TransportValueToCrumbs(transportArray));

                if (logger.IsDebugEnabled)
                {
                    StringBuilder stringBuilder = new StringBuilder();
                    stringBuilder.Append("ProductCode: ");
                    stringBuilder.Append(deviceOrderNumberAndFirmwareVersion.Codeletter);
                    stringBuilder.Append("MajorMinorRevision: ");
                    stringBuilder.Append(deviceOrderNumberAndFirmwareVersion.VersionStringMajMin);
                    logger.Debug("Device Identification: " + stringBuilder);
                }

                // Matches when the device's short sales version contains the expected short
                // version taken from the package.
                if (deviceOrderNumberAndFirmwareVersion.SalesVersionShortString.Contains(NEW_VERSION.SalesVersionShortString))
                {
                    this.ProgressBarDialog.SetCurrentProgress(100.0, Resource.ActUpdDev_Finished);
                }
                else
                {
                    this.Status.SetError<DeviceActionError.WrongUpdatePackageError>();
                    this.ProgressBarDialog.SetCurrentProgress(100.0, Resource.ActUpdDev_VersionMismatch);
                }
            }
            else
            {
                // A missing version read is reported the same way as a mismatch.
                this.Status.SetError<DeviceActionError.WrongUpdatePackageError>();
                this.ProgressBarDialog.SetCurrentProgress(100.0, Resource.ActUpdDev_VersionMismatch);
            }

            // Returns true in every case; the outcome of the check is kept in Status.
            return true;
        }


        /// <summary>
        /// Waits For Devicetoreboot
        /// </summary>
        /// <param name="timeout">
        /// The timeout.
        /// </param>
        /// <returns>
        /// A value indicating whether IsRebootSuccessful
        /// </returns>
        protected bool WaitForDevicetoReboot(int timeout = 90000)
        {
            // The bar restarts at 5 % for the reboot phase, and PingDevice then adds 1 % per
            // attempt.
            ProgressBarDialog.SetCurrentProgress(5.0, Resource.ActUpdDev_RebootDev);
            Wait(2000);


            // The result is whatever PingWithFunction reports for PingDevice within the timeout.
            return this.PingWithFunction(() => PingDevice(), 5, 100, timeout, 500);
        }

        private bool PingDevice()
        {
            // A ping is a read of the FWStatus registers; only the call state matters, not the
            // value read.
            var FirmwarestateReadHoldingRegisters = Master.ReadHoldingRegisters(this.Device.ParameterSetProperties.Get<IDeviceProperty>("FWStatus"));

            if (this.ProgressBarDialog != null)
            {
                this.ProgressBarDialog.PerformStep(1.0);
            }

            // Each attempt overwrites Status with its call state, so the last attempt decides what
            // Status holds.
            this.Status.SetFromCallStateEnum(FirmwarestateReadHoldingRegisters.CallState);

            if (FirmwarestateReadHoldingRegisters.CallState == CallStateEnum.NetworkBroken)
            {
                this.Status.SetError<DeviceActionError.NetworkBrokenError>();
            }
            // Succeeds only when the read finished.
            return FirmwarestateReadHoldingRegisters.CallState == CallStateEnum.Finished;
        }

        private static readonly ILog s_Logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    }
}
