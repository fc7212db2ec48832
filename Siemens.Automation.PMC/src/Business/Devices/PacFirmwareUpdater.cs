/*
 * Guides a module firmware update. SelectUpdateFile picks a .bin or .fwp file, LoadFirmwareFileFWP
 * and CheckFirmwareFWP extract and verify a package's PROFINET application stream, and
 * ConfirmationDialog shows the old and new versions. ExecuteDeviceFirmwareUpdate sends the image
 * in numbered blocks of up to 239 bytes, requests a module restart and waits for a TCP reconnect.
 * FinalizeAction then polls slot occupancy on a worker thread behind a modal progress dialog until
 * the updated slot shows its pre-update module type, and reports success or timeout. Setup must
 * capture the before snapshot first, and virtual members let derived classes supply the file
 * check, device code and slot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using log4net;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus.Functions;
using Siemens.Automation.PMC.Utils;
using Resource = Siemens.Automation.PMC.Properties.Resource;
using String = System.String;


namespace Siemens.Automation.PMC.Business.Devices
{
    /// <seealso cref="IFirmwareFileProvider" />
    /// <seealso cref="IFirmwareFilePath" />
    abstract class PacFirmwareUpdater: IFirmwareFileProvider, IFirmwareFilePath
    {
        /// <summary>
        /// Package loaded by LoadFirmwareFileFWP; GetDeviceFirmwareFile picks the target stream
        /// from its modules.
        /// </summary>
        private SnGFirmwareZipFile m_UpdateFile;
        /// <summary>
        /// Supplies the device, status, progress dialogs and transport; most members dereference it
        /// without a null check, so it must be set before use.
        /// </summary>
        protected PacDeviceAction m_Action;
        /// <summary>
        /// Set by LoadFirmwareFileFWP; CheckFirmwareFWP reads it without a null check, so a
        /// successful load must come first.
        /// </summary>
        protected FirmwareFile m_TargetFirmware;

        //Data for the firmware update of the PROFINET module
        protected  const ushort FW_DATA_ADDRESS = 61202;
        /// <summary>
        /// This unit id and PROFINET_RESTART_COMMAND below are used only to build the request that
        /// RestartModule sends; FW_DATA_ADDRESS above is the target of each firmware block write.
        /// </summary>
        protected  const byte PROFINET_SLAVE_ID = 255;
        protected const ushort PROFINET_RESTART_COMMAND = 65009;

        /// <summary>
        /// Captured by Setup; ConfirmationText and DoFinalizeAction index it by IndexOfUpdatedSlot,
        /// so Setup must run before either of them.
        /// </summary>
        protected Dictionary<int, PacDeviceAction.SlotInfo> m_SlotInfosBeforeUpdate;
        /// <summary>
        /// Refilled on every poll in DoFinalizeAction and set to null on timeout. It is also null
        /// until the first poll.
        /// </summary>
        protected Dictionary<int, PacDeviceAction.SlotInfo> m_SlotInfosAfterUpdate;

        /// <summary>
        /// Expected initialization times, chosen in WaitForModulInit from ExpectedDeviceCode and
        /// counted down by one per polling pass; a value of zero skips the wait entirely.
        /// </summary>
        protected const ushort DIDO_MODUL_INIT_TIME = 60;
        protected const ushort PROFIBUS_MODUL_INIT_TIME = 12;
        protected const ushort PROFINET_MODUL_INIT_TIME = 0;      

        /// <summary>
        /// Written by WaitForModulInit and read on the worker thread. It is also the divisor for
        /// progress, so only non-zero values may start the poll.
        /// </summary>
        private int mApproxModulInitTime;
        /// <summary>
        /// Set when DoFinalizeAction or RestartModule gives up; ShowResultDialog then shows the
        /// timeout message instead of the success message.
        /// </summary>
        protected bool mTimeout;

        /// <summary>
        /// Gets defines the index of the slot which contains the module after the update.
        /// This index is required to identify the target module.
        /// </summary>
        /// <value>
        /// The index of the updated slot.
        /// </value>
        public int IndexOfUpdatedSlot { get; protected set; }

        /// <summary>
        /// Gets the device.
        /// </summary>
        protected Device Device
        {
            // Resolved from the current action on each access, so it throws NullReferenceException
            // while Action is null.
            get { return m_Action.Device; }
        }

        /// <summary>
        /// Gets or sets the file path.
        /// </summary>
        /// <value>
        /// The file path.
        /// </value>
        public string FilePath { get; set; }

        /// <summary>
        /// Files the check.
        /// </summary>
        /// <param name="path">The path.</param>
        public bool FileCheck(string path = "")
        {
            // Delegates to the virtual ValidateSelectedFile; unless a derived class overrides that
            // method, every file is rejected.
            return ValidateSelectedFile(path);
        }

        /// <summary>
        /// Gets or sets the action.
        /// </summary>
        /// <value>
        /// The action.
        /// </value>
        public PacDeviceAction Action
        {
            get { return m_Action; }
            set { m_Action = value; }
        }

        /// <summary>
        /// Gets the slot infos after update.
        /// </summary>
        /// <value>
        /// The slot infos after update.
        /// </value>
        public Dictionary<int, PacDeviceAction.SlotInfo> SlotInfosAfterUpdate
        {
            // Null before DoFinalizeAction has polled, and null again after a timeout.
            get { return m_SlotInfosAfterUpdate; }
        }

        /// <summary>
        /// Starts as Invalid and is filled by LoadFirmwareFileFWP; ConfirmationText shows it for
        /// the second order number it checks.
        /// </summary>
        private PmcVersion NEW_VERSION = PmcVersion.Invalid;

        /// <summary>
        /// ConfirmationText reads its SalesVersion when the device has the first order number it
        /// checks.
        /// </summary>
        protected readonly ModuleFirmwareFile m_ModuleFirmwareFile = new ModuleFirmwareFile();
        /// <summary>
        /// Passed to SnGFirmwareZipFile when a package is loaded.
        /// </summary>
        private readonly SystemFileDeviceId m_DeviceType = SystemFileDeviceIds.PROFINET;
        /// <summary>
        /// Keeps the last value ConfirmationText chose; for an order number that matches neither
        /// case, the earlier text is shown, which starts out empty.
        /// </summary>
        private string salesVerString = String.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="PacFirmwareUpdater"/> class.
        /// </summary>
        /// <param name="action">The action.</param>
        public PacFirmwareUpdater(PacDeviceAction action)
        {
            // Only the action is stored here; Setup must still be called to capture the slot state
            // before the update.
            m_Action = action;
        }

        /// <summary>
        /// Setups this instance.
        /// </summary>
        protected void Setup()
        {           
            // This snapshot is the reference that DoFinalizeAction compares against after the
            // restart.
            m_SlotInfosBeforeUpdate = m_Action.GetSlotOccupancy();
        }


        /// <summary>
        /// Finalizes the action.
        /// </summary>
        public void FinalizeAction()
        {
            // When the action status is problematic, neither the initialization wait nor the
            // result dialog happens.
            if (!m_Action.Status.IsProblematic)
            {
                WaitForModulInit();
                ShowResultDialog();
            }
        }

        /// <summary>
        /// Blocks the caller on a modal progress dialog while a worker thread polls the slot. With
        /// a zero expected time it returns at once and leaves SlotInfosAfterUpdate unchanged.
        /// </summary>
        public void WaitForModulInit()
        {
            // The base ExpectedDeviceCode is empty and falls to the default branch. MODULE_DIDO,
            // for example, gives 60, which DoFinalizeAction turns into a budget of 30 + 120 = 150
            // passes.
            switch (ExpectedDeviceCode)
            {
                case "MODULE_DIDO": mApproxModulInitTime = DIDO_MODUL_INIT_TIME; break;
                case "MODULE_PROFIBUS": mApproxModulInitTime = PROFIBUS_MODUL_INIT_TIME; break;
                case "MODULE_PROFINET": mApproxModulInitTime = PROFINET_MODUL_INIT_TIME; break;
                default: mApproxModulInitTime = 0; break;
            }

            if (mApproxModulInitTime > 0)
            {
                var progressBar = new PercentageProgressBar(Resource.ActUpdModulStillInitializingDialog, ProgressBarUpdateMode.Manual, 0, 100, m_Action);
                progressBar.SetCurrentProgress(0, Resource.ActUpdModulStillInitializing);
                progressBar.ShowControlBox(false);

                // The thread copies the UI cultures so its resource strings match the dialog;
                // IsBackground means it does not keep the process alive.
                var finalizeModuleInitTask = new Thread(this.DoFinalizeAction)
                {
                    CurrentCulture = System.Windows.Forms.Application.CurrentCulture,
                    CurrentUICulture = Thread.CurrentThread.CurrentUICulture,
                    IsBackground = true
                };
                // Started before ShowDialog so that polling runs while the modal dialog blocks
                // this thread; the worker releases the dialog by closing it with OK or Abort.
                finalizeModuleInitTask.Start(progressBar);

                progressBar.ShowDialog();
            }
        }

        /// <summary>
        /// Runs on the worker thread; the context must be the progress bar passed to Thread.Start.
        /// </summary>
        protected void DoFinalizeAction(object context)
        {
            var progressBar = (IPercentageProgressBar)context;
            var slot_initDone = false;
            var approxModulInitTimeCountDown = mApproxModulInitTime;
            // The budget is 30 passes plus twice the expected init time; for example, 12 gives 54
            // passes.
            var timeout = 30 + (mApproxModulInitTime * 2);

            while (!slot_initDone)
            {
                // Each pass waits first, so the module gets one interval before the first slot
                // query.
                Sleep.Instance.Wait(1000);
                if (approxModulInitTimeCountDown > 0)
                {
                    approxModulInitTimeCountDown--;
                }
                timeout--;
                // On timeout the after snapshot is cleared and the dialog is closed with Abort, so
                // ShowResultDialog reports the timeout.
                if (timeout <= 0)
                {
                    mTimeout = true;
                    m_SlotInfosAfterUpdate = null;
                    progressBar.Close(DialogResult.Abort);
                    return;
                }
                // Progress is the elapsed share of the expected time: with 60 and a countdown of
                // 45, (60 - 45) * 100 / 60 = 25 percent. Once the countdown reaches 0, progress
                // stays at 100 while polling goes on until the timeout.
                progressBar.SetCurrentProgress((double)((mApproxModulInitTime - approxModulInitTimeCountDown) * 100) / mApproxModulInitTime, Resource.ActUpdModulStillInitializing);
                // The cast requires GetSlotOccupancy to return a Dictionary at runtime.
                m_SlotInfosAfterUpdate = (Dictionary<int, PacDeviceAction.SlotInfo>)m_Action.GetSlotOccupancy();
                // Initialization counts as done once the updated slot reports the same module type
                // as before; a key missing from either snapshot throws KeyNotFoundException.
                slot_initDone = (m_SlotInfosAfterUpdate[this.IndexOfUpdatedSlot].ModuleType == m_SlotInfosBeforeUpdate[this.IndexOfUpdatedSlot].ModuleType);
            }
            progressBar.SetCurrentProgress(100, Resource.ActUpdModulStillInitializing);
            progressBar.Close(DialogResult.OK);
        }


        /// <summary>
        /// Shows the result dialog.
        /// </summary>
        public void ShowResultDialog()
        {
            // Only the flag decides the message, so a reconnect timeout in RestartModule also
            // leads to the warning.
            if (mTimeout)
            {
                FeedbackHandler.Show(TimeoutFinishedMessage, "", PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK);
            }
            else
            {
                FeedbackHandler.Show(SuccessfullyFinishedMessage, "", PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Info, PmcFeedbackBoxAcceptButton.OK);
            }
        }

        /// <summary>
        /// Selects the update file.
        /// </summary>
        /// <param name="filterType">Type of the filter.</param>
        /// <param name="selectedPath">The selected path.</param>
        public bool SelectUpdateFile(string filterType, string selectedPath="")
        {

            // Reads the order number from the device's IM0 data; one specific order number
            // switches the filter from .bin to .fwp files.
            var orderNumber = this.Device.ParameterSetProperties.Get<ICompoundElement>("BDS_ACC_IM0_DATA_MODULE_0_OrderNumber").Value;
            string defaultExt = "bin";
            string filter = " (*.bin) | *.bin";

            if(orderNumber.ToString().Trim() == "7KM9300-0AE02-0AA0")
            {
                defaultExt = "fwp";
                filter = " (*.fwp) | *.fwp";
            }

            // Build and initialize dialog.
            var options = new FileDialogOptions
                              {
                                  Title = Resource.TitleOpenFile,
                                  DefaultExt = defaultExt,
                                  Filter = filterType + filter
                              };

            // Check if actual location is provided and use it if true
            string actualFilePath = FeedbackHandler.ValidatePath(selectedPath);
            // The validated path becomes the starting folder only when it is non-empty.
            if (actualFilePath.IsNotNullOrEmpty())
            {
                options.InitialDirectory = actualFilePath;
            }

            // Open dialog
            string fileName;
            DialogResult result = FeedbackHandler.ShowOpenFileDialog(options, out fileName);
            // Any result other than OK marks the action cancelled (when there is an action) and
            // leaves FilePath unchanged.
            if (result != DialogResult.OK)
            {
                if (m_Action != null)
                {
                    m_Action.Status.IsCancelled = true; 
                }
                return false;
            }

            FilePath = fileName;

            return true;
        }

        /// <summary>
        /// Gets the confirmation text.
        /// </summary>
        protected string ConfirmationText
        {
            get
            {               
                var orderNumber = this.Device.ParameterSetProperties.Get<ICompoundElement>("BDS_ACC_IM0_DATA_MODULE_0_OrderNumber").Value;

                // Picks the source of the new version: the module firmware file for one order
                // number, or the version parsed by LoadFirmwareFileFWP for the other.
                if(orderNumber.ToString().Trim() == "7KM9300-0AE01-0AA0")
                {
                    salesVerString = m_ModuleFirmwareFile.SalesVersion.SalesVersionString;
                }
                else if(orderNumber.ToString().Trim() == "7KM9300-0AE02-0AA0")
                {
                    salesVerString = NEW_VERSION.SalesVersionString;
                }

                // The old version comes from the before snapshot at IndexOfUpdatedSlot, so Setup
                // must have run and that slot must be present. Otherwise the lookup throws
                // NullReferenceException or KeyNotFoundException.
                return string.Format(Resource.ActUpdModule_Confirm_Format_CAT_MESSAGE, this.m_SlotInfosBeforeUpdate[this.IndexOfUpdatedSlot].Im0Data.SoftwareRevision.SalesVersionString, salesVerString);
            }
        }

        /// <summary>
        /// Confirmations the dialog.
        /// </summary>
        protected bool ConfirmationDialog()
        {         
            // The action text is the caption; any answer other than Yes marks the action cancelled
            // and returns false.
            var result = FeedbackHandler.Show(ConfirmationText,
                m_Action.Text, 
                PmcFeedbackBoxButton.YesNo, 
                PmcFeedbackBoxIcon.Question, 
                PmcFeedbackBoxAcceptButton.OK);              

            if (result != DialogResult.Yes)
            {
                m_Action.Status.IsCancelled = true;
            }

            return result == DialogResult.Yes;
        }

        /// <summary>
        /// Validates the selected file.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns>File accepted if identical</returns>
        protected virtual bool ValidateSelectedFile(string path = "")
        {
            // The base implementation rejects every file; FileCheck relies on an override.
            return false;
        }

        /// <summary>
        /// Gets the successfully finished message.
        /// </summary>
        protected virtual string SuccessfullyFinishedMessage
        {
            get { return Resource.ErrorMsgUpdateFinishedSuccess_CAT_MESSAGE;  }
        }

        /// <summary>
        /// Gets the timeout finished message.
        /// </summary>
        protected virtual string TimeoutFinishedMessage
        {
            get { return Resource.ErrorMsgUpdateFinishedTimeout_CAT_MESSAGE; }
        }

        /// <summary>
        /// Gets the expected device code.
        /// </summary>
        protected virtual string ExpectedDeviceCode
        {
            // An empty code falls to the default branch in WaitForModulInit, so no init wait
            // happens unless this is overridden.
            get { return ""; }
        }

        /// <summary>
        /// Detects the update slot.
        /// </summary>
        protected virtual bool DetectUpdateSlot()
        {
            // Setting up the default indexOfUpdatedslot
            IndexOfUpdatedSlot = 1;
            return true;          
        }

        public bool LoadFirmwareFileFWP()
        {
            // Load reads FilePath, so SelectUpdateFile or a direct assignment must come first; a
            // failed load returns false before the target stream is chosen.
            m_UpdateFile = new SnGFirmwareZipFile(m_DeviceType);
            if (m_UpdateFile.Load(FilePath, "") == false)
            {
                return false;
            }
            // May be null if the package has no PROFINET application stream; the load is then
            // rejected.
            m_TargetFirmware = GetDeviceFirmwareFile();
            if (m_TargetFirmware == null)
            {
                return false;
            }
            // The new version shown for the package comes from this stream.
            NEW_VERSION = GetSalesVersion(m_TargetFirmware);
            return true;
        }

        private SnGFirmwareFile GetDeviceFirmwareFile()
        {
            if (m_UpdateFile == null || m_UpdateFile.Modules == null)
            {
                return null;
            }
            // Returns the first module whose stream id is the PROFINET application, or null when
            // there is none.
            return m_UpdateFile.Modules.FirstOrDefault(x => x.FileId.StreamId == SystemFileStreamIds.PROFINET_APPLICATION);
        }

        private PmcVersion GetSalesVersion(FirmwareFile fwFile)
        {
            // Package streams carry a developer version string that is parsed here; other firmware
            // files supply SalesVersion directly.
            if (fwFile is SnGFirmwareFile)
            {
                return PmcVersion.Parse((fwFile as SnGFirmwareFile).DeveloperVersionShortString);
            }
            else
            {
                return fwFile.SalesVersion;
            }
        }

        public bool CheckFirmwareFWP()
        {
            // The selected stream's device code must match exactly, or the package is rejected as
            // the wrong package.
            if (m_TargetFirmware.MDeviceCode != "E024-PNIO")
            {
                m_Action.Status.SetError<DeviceActionError.WrongUpdatePackageError>();
                return false;
            }

            // With an empty FilePath the extension check is skipped, and the device code alone
            // decides.
            if (FilePath.IsNotNullOrEmpty())
            {
                var extension = System.IO.Path.GetExtension(FilePath);
                // The comparison ignores case, so ".FWP" is accepted.
                if (!string.Equals(extension, ".fwp", StringComparison.OrdinalIgnoreCase))
                {
                    m_Action.Status.SetError<DeviceActionError.WrongUpdatePackageNoDowngradeError>();
                    return false;
                }
            }

            return true;
        }

        protected void ExecuteDeviceFirmwareUpdate(FirmwareFile fwFile)
        {
            byte[] firmBin = fwFile.Data;
            m_Action.ProgressBarDialog.SetCurrentProgress(0, Resource.ActUpdDev_TransferFw);
            m_Action.ProgressBarDialog.ShowControlBox(false);

            // For example, 1000 bytes give 1000 / 239 = 4 full blocks plus one block of 44 bytes,
            // so 5 blocks.
            var fullDataBlockCount = GetNumberOfFwBlDataBlocks(firmBin.Length);
            ushort currentFwBlBlockNumber = 0;
            var langBinOffset = 0;

            var fwBlBlock = new ushort[122];

            for (; currentFwBlBlockNumber < fullDataBlockCount; ++currentFwBlBlockNumber)
            {
                Array.Clear(fwBlBlock, 0, fwBlBlock.Length);

                fwBlBlock = CreateFirmwareDataBlock(fullDataBlockCount, currentFwBlBlockNumber, langBinOffset, firmBin);
                if (logger.IsInfoEnabled)
                {
                    var sb = new StringBuilder("Device Firmware Update: writing block #");
                    sb.Append(currentFwBlBlockNumber + 1);
                    sb.Append(" of ");
                    sb.Append(fullDataBlockCount);
                    sb.Append(" blocks.");
                    logger.Info(sb.ToString());
                }

                // A failed send ends the transfer at once, without restarting the module or
                // reaching 100 percent.
                if (!m_Action.SendToDevice(new Address(FW_DATA_ADDRESS), new ActionCommand(fwBlBlock)))
                {
                    if (logger.IsErrorEnabled) { logger.Error(new StringBuilder("Failed to send FW_DATA_ADDRESS." + m_Action.Status)); }
                    return;                   
                }

                //calculate 95% of all packages (100% will be reached in next step)
                var currentProgress = 95d * currentFwBlBlockNumber / fullDataBlockCount;

                // With 5 blocks the loop reports 0, 19, 38, 57 and 76 percent, so the jump to 97
                // comes next.
                m_Action.ProgressBarDialog.SetCurrentProgress(currentProgress, Resource.ActUpdDev_TransferFw);

                if (logger.IsInfoEnabled)
                {
                    var sb = new StringBuilder("Device Firmware Update: Current block #");
                    sb.Append(currentFwBlBlockNumber + 1);
                    sb.Append(m_Action.Status);
                    logger.Info(sb.ToString());
                }

                // The offset moves on by the 239 bytes that one block carries, which matches the
                // count from GetNumberOfFwBlDataBlocks.
                langBinOffset = langBinOffset + 239;
            }

            //reboot device
            // The last 3% are used for the reboot phase.
            m_Action.ProgressBarDialog.SetCurrentProgress(97, Resource.ActUpdDev_RebootDev);
            // Returns after the module accepts a TCP connection again or the retries run out.
            RestartModule();
            m_Action.ProgressBarDialog.SetCurrentProgress(100, Resource.ActUpdDev_Finished);
        }

        private ushort GetNumberOfFwBlDataBlocks(int fileLength)
        {
            int countFillingBlock = 0;

            // Any remainder adds one partial block; for example, 478 bytes give exactly 2 blocks
            // and 479 bytes give 3.
            if ((fileLength % 239) > 0)
            {
                countFillingBlock = 1; //for data who doesnt fit
            }

            // The cast to ushort wraps for images larger than 65535 blocks, which is 15,662,865
            // bytes.
            return (ushort)((fileLength / 239) + countFillingBlock);
        }

        private ushort[] CreateFirmwareDataBlock(ushort numberOfBlocks, ushort currentBlockNum, int langBinOffset, byte[] firmBin)
        {
            // Block layout: block number, block count, a word with the data length in the high
            // byte and the first data byte in the low byte, then up to 119 words of two big-endian
            // bytes each, 239 data bytes in all.
            ushort[] fwBlBlock = new ushort[122];
            bool lastBlock = false;

            // Only the last block can hold fewer than 239 bytes, which needs the tail handling
            // below.
            if (currentBlockNum == (numberOfBlocks - 1))
            {
                lastBlock = true;
            }

            // The block number on the wire counts from one, although the loop counts from zero.
            fwBlBlock[0] = (ushort)(currentBlockNum + 1);    // Block-Nr.
            fwBlBlock[1] = numberOfBlocks;      // Anzahl Datenblöcke

            // The remaining bytes from the offset, capped at 239; for example, the fifth block of
            // a 1000-byte image starts at 956 and carries 44 bytes.
            int actFwDataLen = firmBin.Length - langBinOffset;
            if (actFwDataLen > 239)
            {
                actFwDataLen = 239;
            }

            // The length is at most 239, so 239 * 256 + 255 still fits in a ushort.
            fwBlBlock[2] = (ushort)((actFwDataLen * 256) + firmBin[langBinOffset]);

            if (!lastBlock)
            {
                // Full blocks have a length of 239, so i runs 1, 3, ... 237, filling words 3
                // through 121 and reading up to offset + 238.
                for (int i = 1, j = 3; j < fwBlBlock.Length && i < actFwDataLen; j++, i = i + 2)
                {
                    int offset = langBinOffset + i;
                    fwBlBlock[j] = (ushort)((firmBin[offset] * 256) | firmBin[offset + 1]);
                }
            }
            else
            {
                for (int i = 1, j = 3; j < fwBlBlock.Length && i < actFwDataLen; j++, i = i + 2)
                {
                    // An odd length leaves an even number of bytes after the first byte, so every
                    // pair is complete.
                    if ((actFwDataLen % 2) != 0)
                    {
                        int offset = langBinOffset + i;
                        fwBlBlock[j] = (ushort)((firmBin[offset] * 256) | firmBin[offset + 1]);
                    }
                    else
                    {
                        // With an even length the final byte has no partner. For a length of 44, i
                        // = 1 to 41 read full pairs, and i = 43 puts the lone byte in the high
                        // half with a zero low half, then stops.
                        if ((actFwDataLen - i) > 1)
                        {
                            int offset = langBinOffset + i;
                            fwBlBlock[j] = (ushort)((firmBin[offset] * 256) | firmBin[offset + 1]);
                        }
                        else
                        {
                            int offset = langBinOffset + i;
                            fwBlBlock[j] = (ushort)((firmBin[offset] * 256) | 0);
                            break;
                        }
                    }
                }
            }

            return fwBlBlock;
        }

        private void RestartModule()
        {
             // The restart is started through BeginRequest with a null callback, and no reply is
             // awaited; a 5-second pause follows before reconnecting.
             m_Action.Master.Transport.BeginRequest(new ReadInputRegistersRequest(PROFINET_SLAVE_ID, 4000, PROFINET_RESTART_COMMAND, 2, 4), null);
            System.Threading.Thread.Sleep(5000);
            // Reconnects to the address and port configured on the device's Ethernet interface.
            var ethernetInterface = this.Device.GetEthernetInterface();           
            var remoteEndPoint = new IPEndPoint(ethernetInterface.HostAddress.GetIpAddress(), ethernetInterface.Port);
            bool connected = false;
            // Up to 10 failed connects about a second apart; if the module does not come back,
            // the result is reported as a timeout.
            int timeout = 10;

            // Connect is retried on the same socket; each failure waits 1 second and uses one of
            // 10 attempts.
            using (var transport = new Socket(remoteEndPoint.AddressFamily, SocketType.Stream, ProtocolType.Tcp))
            {
                while (!connected && timeout > 0)
                {
                    try
                    {
                        transport.Connect(remoteEndPoint);
                        if (transport.Connected)
                        {
                            // The connection only proves that the module is reachable again, so it
                            // is closed right away.
                            transport.Disconnect(false);
                            connected = true;
                            break;
                        }
                    }
                    catch
                    {
                        System.Threading.Thread.Sleep(1000);
                        timeout--;
                    }
                }
            }
            // The shared timeout flag makes ShowResultDialog warn, even if the later slot check
            // succeeds.
            if (!connected)
            {
                mTimeout = true;
            }
        }

        /// <summary>
        /// Shared by all updater instances; the calls above check IsInfoEnabled or IsErrorEnabled
        /// so messages are built only when that level is enabled.
        /// </summary>
        protected static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType); 
    }
}
