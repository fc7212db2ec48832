/*
 * Base action for PAC4200 updates, providing two block-transfer routines for derived actions.
 * UploadLanguagePack can first compare an acceptance code with the device's value, then writes the
 * language pack in blocks to one OID, sending the last block without waiting for a response.
 * UpdateBootLoader writes bootloader blocks, sends a reset command, polls device identification
 * for up to ten minutes and compares the reported bootloader version with the expected one. Both
 * routines report progress through ProgressBarDialog and return at the first failed send.
 */
using System;
using System.Threading;
using System.Text;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices.PAC4200.Action
{
    public class UpdateFirmwares : PAC4200UpdateDeviceAction
    {
        #region defines

        /// <summary>
        /// Derived actions override this; the base supplies no confirmation text.
        /// </summary>
        protected override string ConfirmationText => "";

        public UpdateFirmwares(Device device, string actionText)
            : base(device, actionText)
        {
            IsOtherCommunicationAllowedOnMaster = false;
        }
        #endregion

        #region other handler functions

        protected void UploadLanguagePack(byte[] languagePackData, int length, byte? lpAcceptanceCode = null)
        {
            const ushort transferLanguagePackOid = 61802;

            Thread.Sleep(300);
            ProgressBarDialog.SetCurrentProgress(0, Resource.ActUpdDev_TransferLp);
            ProgressBarDialog.ShowControlBox(false);

            var blocks = GetNumberOfLpDataBlocks(length);

            // When a code is given, the device's LanguageAcceptanceCode parameter is read and its
            // second word must equal that code. A read failure or a mismatch ends the upload
            // before any block is sent.
            if (lpAcceptanceCode != null)
            {
                ushort[] acceptanceCodeBlock;
                var lpAcceptCodeParam = Device.ParameterSetProperties.Get<IDeviceProperty>("LanguageAcceptanceCode");
                if (!ReceiveFromDevice(lpAcceptCodeParam, out acceptanceCodeBlock))
                {
                    return;
                }
                if (lpAcceptanceCode != acceptanceCodeBlock[1])
                {
                    Status.SetError<WrongUpdatePackageError>();
                    return;
                }
            }

            if (logger.IsInfoEnabled)
            {
                StringBuilder builder = new StringBuilder("LanguageUpdate: blocks to write: ");
                builder.Append(blocks);
                logger.Info(builder.ToString());
            }

            // startVal is the offset passed to CreateLpDataBlock and grows by 64 per block, so
            // block i starts at 64*i; for example, the fourth block (i = 3) starts at 192.
            int startVal = 0;
            for (ushort i = 0; i < blocks; i++)
            {
                var fwData = CreateLpDataBlock(blocks, i, startVal, languagePackData);

                if (logger.IsInfoEnabled)
                {
                    StringBuilder builder = new StringBuilder("LanguageUpdate: writing block #");
                    builder.Append(i + 1);
                    builder.Append(" of ");
                    builder.Append(blocks);
                    builder.Append(" blocks.");
                    logger.Info(builder.ToString());
                }

                // Only the final block is sent with SendToDeviceNoResponse. Every earlier block
                // must succeed through SendToDevice, or the upload stops.
                if (i == blocks - 1)
                {
                    if (!SendToDeviceNoResponse(new Address(transferLanguagePackOid),
                        new ActionCommand(fwData)))
                    {
                        return;
                    }
                }
                else if (!SendToDevice(new Address(transferLanguagePackOid),
                    new ActionCommand(fwData)))
                {
                    return;
                }

                // Progress is computed before counting the block just sent. With 10 blocks the
                // loop shows 0, 10, up to 90 percent, and 100 is set only after the loop.
                var progress = 100 * ((double)i / (double)blocks);
                ProgressBarDialog.SetCurrentProgress(progress, Resource.ActUpdDev_TransferLp);

                if (logger.IsInfoEnabled)
                {
                    StringBuilder builder = new StringBuilder("LanguageUpdate: Current block #");
                    builder.Append(i + 1);
                    builder.Append(Status);
                    logger.Info(builder.ToString());
                }

                startVal += 64;
            }

            Status.Reset();

            ProgressBarDialog.SetCurrentProgress(100, Resource.ActUpdDev_Finished);
        }

        protected void UpdateBootLoader(byte[] bootLoaderData, int length, PmcVersion version)
        {
            const ushort transferBootloaderOid = 61202;
            const ushort resetOid = 65306;

            ProgressBarDialog.SetCurrentProgress(0, Resource.ActUpdDev_TransferBl);

            // Returns before any transfer when the command is not enabled on the current
            // interface.
            if (!CommandEnabledViaCurrentInterface())
            {
                return;
            }

            Thread.Sleep(300);
            ProgressBarDialog.ShowControlBox(false);
            var blocks = GetNumberOfFwBlDataBlocks(length);

            ushort i = 0;
            int startVal = 0;
            ushort[] fwData = new ushort[122];
            for (; i < blocks; i++)
            {
                Array.Clear(fwData, 0, fwData.Length);
                fwData = CreateFwBlDataBlock(blocks, i, startVal, bootLoaderData);

                if (logger.IsInfoEnabled)
                {
                    StringBuilder builder = new StringBuilder("Device Bootloader Update: writing block #");
                    builder.Append(i + 1);
                    builder.Append(" of ");
                    builder.Append(blocks);
                    builder.Append(" blocks.");
                    logger.Info(builder.ToString());
                }

                if (!SendToDevice(new Address(transferBootloaderOid),
                    new ActionCommand(fwData)))
                {
                    return;
                }

                // The transfer fills progress only up to 95 percent, leaving 97 for the reboot
                // step and 100 for the result. For example, block i = 5 of 20 shows 23.75.
                var progress = 95*((double)i/(double)blocks);
                ProgressBarDialog.SetCurrentProgress(progress, Resource.ActUpdDev_TransferBl);

                if (logger.IsInfoEnabled)
                {
                    StringBuilder builder = new StringBuilder("Device Bootloader Update: Current block #");
                    builder.Append(i + 1);
                    builder.Append(Status);
                    logger.Info(builder.ToString());
                }

                // Bootloader blocks advance the offset by 239 per block, so block i starts at
                // 239*i.
                startVal += 239;
            }

            ProgressBarDialog.SetCurrentProgress(97, Resource.ActUpdDev_RebootDev);
            Thread.Sleep(1500);

            if (!SendToDevice(new Address(resetOid), new ActionCommand(new ushort[] { 0xC3A7 })))
            {
                return;
            }

            // Polling starts 3 seconds after the reset command and repeats every 2 seconds until
            // identification finishes or ten minutes pass. sw stays true only when the ten minutes
            // run out.
            var endTime = DateTime.Now + TimeSpan.FromMinutes(10);
            var sw = true;
            Thread.Sleep(3000);
            var connect = Master.ReadDeviceIdentification(0, 0);
            while (sw && DateTime.Now < endTime)
            {
                if (connect.CallState == Protocols.Modbus.CallStateEnum.Finished)
                {
                    sw = false;
                    continue;
                }
                Thread.Sleep(2000);
                connect = Master.ReadDeviceIdentification(0, 0);
            }

            // On timeout the routine ends with the interrupted message and no version check.
            if (sw)
            {
                ProgressBarDialog.SetCurrentProgress(100, Resource.ActUpdDev_Interrupted);
                return;
            }

            // Identification is read again after the device answered, and its result is used for
            // the version check when that read finishes; otherwise the polled result is used.
            var reread = Master.ReadDeviceIdentification(0, 0);
            if (reread.CallState == Protocols.Modbus.CallStateEnum.Finished)
            {
                connect = reread;
            }
            // The third element of the identification result is parsed into the bootloader
            // version. A match with the expected sales version string counts as success; anything
            // else sets WrongUpdatePackageError and shows the version-mismatch message.
            var newBlVersion = GetBlVersionFromDeviceIdentification(connect.Result[2]);
            if (newBlVersion.SalesVersionString == version.SalesVersionString)
            {
                ProgressBarDialog.SetCurrentProgress(100, Resource.ActUpdDev_Finished);
                return;
            }

            Status.SetError<WrongUpdatePackageError>();
            Thread.Sleep(3000);
            ProgressBarDialog.SetCurrentProgress(100, Resource.ActUpdDev_VersionMismatch);
        }
        #endregion
    }
}
