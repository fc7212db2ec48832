/*
 * Transfers a firmware image to a module through a PacDeviceAction and then waits for the module
 * to finish initialising. Execute sends UpdateCommand and splits the first module of the update
 * file into 239-byte blocks. It writes each block with a five-byte header and polls device flags
 * until the block buffer is free. WaitForModulInit shows a modal progress dialog while
 * DoFinalizeAction runs on a background thread. That thread polls the active-sync flag, sends
 * UpdateCommandEnd and compares the slot's reported version with the file's version. Timeout,
 * Failed and NewSlotInfo carry the thread's outcome back to WaitForModulInit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.PAC4200;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Utils;
using Siemens.Automation.PMC.Utils.Converter;
using DeviceActionError = Siemens.Automation.PMC.Business.Devices.DeviceActionError;

namespace Siemens.Automation.PMC.Business
{
    class NConductorModuleFirmwareUpdater : UpdateSnGDeviceFirmwareZip
    {
        /// <summary>
        /// UpdateCommand and UpdateCommandEnd are both written to UpdateCommandAddress, and every
        /// firmware block is written to FirmwareBlockStartAddress.
        /// </summary>
        private const ushort UpdateCommandAddress = 0xFF1B;
        private const ushort FirmwareBlockStartAddress = 0xF03E;

        /// <summary>
        /// These are written by DoFinalizeAction on the background thread and read by
        /// WaitForModulInit after the dialog closes. Timeout is checked before Failed.
        /// </summary>
        internal bool Timeout { get; private set; }
        internal bool Failed { get; private set; }
        /// <summary>
        /// This is null after a timeout. Otherwise it holds the slot occupancy read after the
        /// module's active sync ended.
        /// </summary>
        internal Dictionary<int, PacDeviceAction.SlotInfo> NewSlotInfo { get; private set; }

        public string UpdateFirmwareBlockFreeAddress { get; set; }
        public string UpdateActiveSyncFlagAddress { get; set; }
        public ushort UpdateCommand { get; set; }
        public ushort UpdateCommandEnd { get; set; }

        /// <summary>
        /// DoFinalizeAction uses this value to scale the progress bar. It also allows 30 + 2 * 15 =
        /// 60 polls, each after a one-second wait, before timing out.
        /// </summary>
        private readonly ushort m_InitTime;
        /// <summary>
        /// This is 0 until SlotNr is set. It selects which slot's version DoFinalizeAction checks.
        /// </summary>
        private ushort m_Slot;
        public ushort SlotNr { set { m_Slot = value; } }

        public string Version
        {
            get { return m_UpdateFile.ProductVersion.ToString(); }
        }

        public NConductorModuleFirmwareUpdater(DeviceAction deviceAction = null)
            : base(SystemFileDeviceIds.NCONDUCTOR, deviceAction, null, null, null)
        {
            // Any DeviceAction that is not a PacDeviceAction makes this cast throw
            // InvalidCastException. All later device calls go through Action.
            Action = (PacDeviceAction)deviceAction;
            m_InitTime = 15;
            Timeout = false;
            Failed = false;
        }

        internal override void Execute(bool isResetDevice = false)
        {
            // Only the first module of the update file is transferred.
            var module = m_UpdateFile.Modules.First();

            var deviceBase = Action.Device as PAC4200Device;
            // A PAC4200 device on PROFINET skips the interface check. Any other device returns
            // silently when the current interface does not allow the command.
            var isPAC4200ProfinetDevice = deviceBase != null && deviceBase.Handle.Communication.IsProfinet;
            if (!isPAC4200ProfinetDevice && !Action.CommandEnabledViaCurrentInterface()) return;

            Action.ProgressBarDialog.ShowControlBox(false);

            // Example: a 500-byte module gives 500 % 239 = 22 trailing bytes and 2 + 1 = 3 blocks
            // of 239, 239 and 22 bytes. A length that divides evenly by 239 has no short block.
            byte bytesOfLastBlock = (byte)(module.Length % 239);
            int numberOfBlocks = (module.Length / 239) + (bytesOfLastBlock > 0 ? 1 : 0);
            int i = 0;
            // The start command must succeed before any block is sent; if it fails, nothing is
            // transferred.
            if (!Action.SendToDevice(new Address(UpdateCommandAddress), new ActionCommand(UpdateCommand)))
                return;
            while (i < numberOfBlocks)
            {
                int blockDataOffset = i * 239;
                // Every block but the last carries 239 bytes. The last carries the remainder, or a
                // full 239 when the length divides evenly.
                Byte byteCount = ((i + 1 < numberOfBlocks) || (bytesOfLastBlock == 0)) ? 
                    (byte)239 : (byte)bytesOfLastBlock;

                // The buffer is always 244 bytes: block index (low byte first), block count (low
                // byte first), byte count, then the data. A short last block leaves the tail zero.
                byte[] bytesToSend = new byte[5 + 239];
                bytesToSend[1] = (byte)(i / 0x100); //actual block
                bytesToSend[0] = (byte)(i % 0x100);
                // number of blocks
                bytesToSend[3] = (byte)(numberOfBlocks / 0x100);

                bytesToSend[2] = (byte)(numberOfBlocks % 0x100);

                // number of bytes in current block
                bytesToSend[4] = byteCount;

                // Only byteCount bytes are copied, so the read never runs past the end of
                // module.Data.
                Array.Copy(module.Data, blockDataOffset, bytesToSend, 5, byteCount);
                var bytes = new BigEndianByteArray(bytesToSend);

                // The header and data are converted to an array of 16-bit words before they are
                // written.
                if (!Action.SendToDevice(new Address(FirmwareBlockStartAddress), 
                    new ActionCommand(BigEndianConverter.ToBigEndianUShortArray(bytes).UShorts)))
                    return;

                // The loop polls up to 100 times, 200 ms apart, which is about 20 seconds per
                // block.
                int k = 100;
                while (k-- > 0)
                {
                    //timeout when no information about free block available
                    if (!Action.GetBitCrumbValue(UpdateFirmwareBlockFreeAddress))
                    {
                        // A false free-block flag ends the wait and lets the next block be sent.
                        break;
                    }
                    // While blocks remain, a false active-sync flag marks the action as cancelled
                    // and stops the transfer. This check is skipped for the last block.
                    if (i < numberOfBlocks - 1 && !Action.GetBitCrumbValue(UpdateActiveSyncFlagAddress))
                    {
                        Action.Status.IsCancelled = true;
                        return;
                    }

                    Thread.Sleep(200);
                }

                // After the loop k is -1 when all 100 polls run out, so this check is hit only
                // when the block buffer was never freed.
                if (k < 0)
                {
                    // An error is recorded on the action and the remaining blocks are not sent.
                    Action.Status.SetError<DeviceActionError.ModbusExceptionError>();
                    return;
                }

                i++;

                // The transfer fills 98 % of the bar; for example, after block 1 of 3 the bar
                // shows 98 * 1 / 3 ≈ 32.7 %.
                var progress = 98d*i/numberOfBlocks;
                Action.ProgressBarDialog.SetCurrentProgress(progress, Resource.ActUpdDev_TransferFw);
            }
            // This is reached only when every block was sent and its wait ended without error.
            Action.ProgressBarDialog.SetCurrentProgress(100, Resource.ActUpdDev_Finished);
        }

        /// <summary>
        /// Blocks the caller until DoFinalizeAction closes the dialog. It then reports the timeout,
        /// failure or success, unless the action is quiet.
        /// </summary>
        internal void WaitForModulInit()
        {
            // Module is still initializing... (progress to duration)
            // this dialog can't be canceled, don't give chance
            var progressBarDialog = new PercentageProgressBar(Resource.ActUpdModulStillInitializingDialog,
                ProgressBarUpdateMode.Manual, 0, 100, Action);
            progressBarDialog.SetCurrentProgress(0, Resource.ActUpdModulStillInitializing);
            // With no control box, the user cannot close the dialog before the thread finishes.
            progressBarDialog.ShowControlBox(false);

            //Start Thread der wartet bis Active Sync vorbei ist
            var waitThread = new Thread(DoFinalizeAction) { CurrentCulture = Application.CurrentCulture, CurrentUICulture = Thread.CurrentThread.CurrentUICulture, IsBackground = true };
            // The thread gets the dialog as its argument and copies the current cultures, so the
            // resource texts it shows match the UI.
            waitThread.Start(progressBarDialog);

            // ShowDialog returns only after DoFinalizeAction calls Close, so Timeout and Failed
            // are final by then.
            progressBarDialog.ShowDialog();

            // Quiet actions still wait and set the flags but show no message.
            if (Action.IsQuiet) return;
            if (Timeout)
            {
                FeedbackHandler.Show(Resource.ErrorMsgUpdateFinishedTimeout_CAT_MESSAGE, "",
                    PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Warning);
            }
            else if (Failed)
            {
                FeedbackHandler.Show(Resource.ActUpdDev_Finished_Failed, "",
                    PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Warning);
            }
            else
            {
                FeedbackHandler.Show(Resource.ErrorMsgUpdateFinishedSuccess_CAT_MESSAGE, "",
                    PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Info);
            }
        }

        internal void DoFinalizeAction(Object context)
        {
            var progressBar = (IPercentageProgressBar)context;

            bool isActiveSyncFinished = false;
            // progress counts down from 15 to 0. The bar shows (15 - progress) * 100 / 15, for
            // example 20 % after three polls, and stays at 100 % from the fifteenth poll on.
            int progress = m_InitTime;
            int remainingSeconds = 30 + m_InitTime * 2;
            while (!isActiveSyncFinished)
            {
                Sleep.Instance.Wait(1000);
                if (progress > 0)
                {
                    progress--;
                }
                // This counts every poll. After 60 polls with the sync flag still set, the result
                // is a timeout and the dialog closes with Abort.
                remainingSeconds--;
                if (remainingSeconds <= 0)
                {
                    Timeout = true;
                    NewSlotInfo = null;
                    progressBar.Close(DialogResult.Abort);
                    return;
                }
                progressBar.SetCurrentProgress((m_InitTime - progress) * 100d / m_InitTime, Resource.ActUpdModulStillInitializing);
                // The loop ends once the active-sync flag reads false.
                isActiveSyncFinished = !Action.GetBitCrumbValue(UpdateActiveSyncFlagAddress);
            }
            // The end command is sent only after the sync has finished. If it fails, the slot data
            // are not read.
            if (!Action.SendToDevice(new Address(UpdateCommandAddress), new ActionCommand(UpdateCommandEnd)))
            {
                Failed = true;
                progressBar.Close(DialogResult.Abort);
                return;
            }

            // The slot info is read again and indexed by m_Slot, so the slot named by SlotNr has
            // to be present in the dictionary.
            NewSlotInfo = Action.GetSlotOccupancy();

            // Success requires a non-empty file version equal to the slot's reported sales version
            // string.
            if (string.IsNullOrEmpty(Version) ||
                NewSlotInfo[m_Slot].Im0Data.SoftwareRevision.SalesVersionString != Version)
            {
                Failed = true;
            }

            progressBar.SetCurrentProgress(100, Resource.ActUpdModulStillInitializing);
            progressBar.Close(DialogResult.OK);
        }
    }
}
