/*
 * Updates the firmware of a PROFIBUS module plugged into slot 1 or 2 of a PAC4200.
 * DeviceValidation picks the slot together with its start and end commands and its sync flag.
 * Confirmation selects the file and checks that its device code matches. Execute sends the start
 * command and streams the file in frames, pacing each frame on device diagnostic bits.
 * FinalizeAction then holds a modal progress dialog open while DoFinalizeAction, on a background
 * thread, waits for the sync flag to clear, sends the end command and compares the module's new
 * version with the file's; mTimeout, mFailed and mNewSlotInfo carry its result to the result
 * dialog.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using Siemens.Automation.PMC.Business.PasswordHandling;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Utils;
using Siemens.Automation.PMC.Utils.Converter;

namespace Siemens.Automation.PMC.Business.Devices.PAC4200.Action
{
	public class UpdateModulePACProfibusFirmware : PAC4200UpdateDeviceAction
	{
		/// <summary>
		/// Diagnostic bit path polled during the transfer and after it; DetectUpdateSlot chooses it
		/// per slot.
		/// </summary>
		protected string UpdateActiveSyncFlagAddress;

		private int mApproxModulInitTime;

		/// <summary>
		/// A single file object reused for validation, the confirmation text and the transfer; it
		/// is never null, so FWVersionInFWFile always reads its sales version.
		/// </summary>
		protected readonly ModuleFirmwareFile MODULE_FIRMWARE = new ModuleFirmwareFile();

		protected override string FWVersionInFWFile
		{
			get
			{
				if (MODULE_FIRMWARE != null)
				{
					return MODULE_FIRMWARE.SalesVersion.SalesVersionString;
				}
				return "";
			}
		}

		protected override string ExpectedDeviceCode
		{
			get
			{
				return "MODULE_PROFIBUS";
			}
		}

		protected override string ConfirmationText
		{
			get
			{
				// Shows the slot's current version next to the file's, so mUpdateAtSlot and the
				// loaded file must be set first.
				return string.Format(Resource.ActUpdModule_Confirm_Format_CAT_MESSAGE, base.SlotInfos[mUpdateAtSlot].Im0Data.SoftwareRevision.SalesVersionString, MODULE_FIRMWARE.SalesVersion.SalesVersionString);
			}
		}

		public UpdateModulePACProfibusFirmware(Device device, string actionText)
			: base(device, actionText)
		{
			IsOtherCommunicationAllowedOnMaster = false;
		}

		/// <summary>
		/// Takes the path from another provider and loads it at once; the check result is not
		/// returned and appears only as an error in Status.
		/// </summary>
		public void SetFirmwareFile(IFirmwareFileProvider provider)
		{
			mUpdateFilePath = provider.FilePath;
			LoadFirmwareFile();
		}

		protected override void FinalizeAction()
		{
			if (!base.Status.IsProblematic)
			{
				// ExpectedDeviceCode is MODULE_PROFIBUS here, which gives 30 seconds; an override
				// returning MODULE_DIDO would get 80.
				switch (ExpectedDeviceCode)
				{
				case "MODULE_DIDO":
					mApproxModulInitTime = 80;
					break;
				case "MODULE_PROFIBUS":
					mApproxModulInitTime = 30;
					break;
				default:
					mApproxModulInitTime = 0;
					break;
				}
				if (mApproxModulInitTime > 0)
				{
					// mFailed is cleared so that only this run's polling can mark a failure.
					mFailed = false;
					WaitForModulInit();
					GetUpdatedFWVersion();
				}
				// A timeout, a failure or a passing post-check shows the dialog; otherwise nothing
				// is shown here.
				if (mTimeout || mFailed || base.ConsistencyChecker.PostCheck())
				{
					ShowResultDialog();
				}
			}
			base.FinalizeAction();
		}

		/// <summary>
		/// Base validation runs first, then slot detection, which also sets the commands and flag
		/// that Execute and the polling read.
		/// </summary>
		public override bool DeviceValidation()
		{
			if (!base.DeviceValidation())
			{
				return false;
			}
			if (!DetectUpdateSlot())
			{
				return false;
			}
			if (!IsInternalNetwork())
			{
				base.Status.SetError<DeviceActionError.WriteRejectedError>();
				return false;
			}
			CheckPasswordRequirement();
			if (PasswordProtected && !new PasswordProtectionHandler(this, true).PrepareExecute())
			{
				if (!base.Status.IsCancelled)
				{
					base.FeedbackComposer.ShowCommunicationError();
				}
				base.Status.SetError<DeviceActionError.WriteRejectedError>();
				return false;
			}
			return base.ConsistencyChecker.PreCheck();
		}

		protected override bool Confirmation()
		{
			if (!SelectUpdateFile(Resource.FileFilterFirmware, ""))
			{
				return false;
			}
			if (!ValidateSelectedFile())
			{
				return false;
			}
			return ConfirmationDialog();
		}

		public override void Execute()
		{
			if (!CommandEnabledViaCurrentInterface())
			{
				return;
			}
			ProgressBarDialog.ShowControlBox(showCancelButton: false);
			// The file is cut into 16384-byte blocks of 69 frames each; a 32768-byte file gives 2
			// blocks and 138 frames.
			int blockCount = MODULE_FIRMWARE.Length / 16384;
			ushort blockNumber = 1;
			int frameCount = 69 * blockCount;
			int frameIndex;
			int blockOffset = frameIndex = 0;
			// The start command goes to address 65307 before any data, and a failed send ends
			// Execute before any frame is sent.
			if (!SendToDevice(new Address(65307), new ActionCommand(new ushort[] { UpdateCommand })))
			{
				return;
			}
			while (true)
			{
				if (frameIndex >= frameCount)
				{
					break;
				}
				// Blocks are taken from the end of the file backwards: for 32768 bytes the first
				// frame reads from offset 32768 - 16384 + 0 = 16384, and the second block starts
				// at offset 0.
				int dataOffset = MODULE_FIRMWARE.Length - blockNumber * 16384 + blockOffset;
				// Sixty-eight frames of 239 bytes cover 16252 bytes. The 69th frame has 16384 -
				// 16252 = 132 left, which is not above 239, so it carries 132 bytes.
				byte dataLength = (byte)((16384 - blockOffset > 239) ? 239 : 132);
				byte[] data = new byte[244];
				// Frame layout: the index and the count take two bytes each, low byte first, then
				// one length byte, then up to 239 payload bytes from offset 5, for 244 bytes in
				// all.
				data[1] = (byte)(frameIndex / 256);
				data[0] = (byte)(frameIndex % 256);
				data[3] = (byte)(frameCount / 256);
				data[2] = (byte)(frameCount % 256);
				data[4] = dataLength;
				Array.Copy(MODULE_FIRMWARE.Data, dataOffset, data, 5, dataLength);
				// The 244 bytes become 122 big-endian words for the write to address 61502.
				BigEndianUShortArray bigEndianUShortArray = BigEndianConverter.ToBigEndianUShortArray(new BigEndianByteArray(data));
				if (!SendToDevice(new Address(61502), new ActionCommand(bigEndianUShortArray.UShorts)))
				{
					return;
				}
				// Waits in 100 ms steps while diagnostic bit 3 is set. If the slot's sync flag
				// drops before the last frame, the transfer is abandoned and the action is marked
				// cancelled.
				while (GetBitCrumbValue("Local_Device_Diagnostics/LDD_Bit3_"))
				{
					if (frameIndex < frameCount - 1 && !GetBitCrumbValue(UpdateActiveSyncFlagAddress))
					{
						base.Status.IsCancelled = true;
						return;
					}
					Thread.Sleep(100);
				}
				blockOffset += 239;
				// After the 69th frame blockOffset is 16252 + 239 = 16491, which is above 16384,
				// so it wraps to 0 and the next block begins.
				if (blockOffset > 16384)
				{
					blockOffset = 0;
					blockNumber = (ushort)(blockNumber + 1);
				}
				frameIndex++;
				// The transfer fills 98 percent; the last 2 come with the finished message.
				double stepPercentage = 98.0 * (double)frameIndex / (double)frameCount;
				ProgressBarDialog.SetCurrentProgress(stepPercentage, Resource.ActUpdDev_TransferFw);
			}
			ProgressBarDialog.SetCurrentProgress(100.0, Resource.ActUpdDev_Finished);
		}

		protected override bool DetectUpdateSlot()
		{
			// Slot 2 is checked after slot 1, so a PROFIBUS module in both slots means slot 2 is
			// updated. If neither slot matches, mUpdateAtSlot keeps its earlier value, and only a
			// value other than 1 or 2 leads to WrongHardwareConfigurationError.
			if (base.SlotInfos[1].Im0Data.OrderID == MLFB_PROFIBUSMODULE || base.SlotInfos[1].Im0Data.OrderID == MLFB_PROFIBUSMODULE_V4_0)
			{
				mUpdateAtSlot = 1;
			}
			if (base.SlotInfos[2].Im0Data.OrderID == MLFB_PROFIBUSMODULE || base.SlotInfos[2].Im0Data.OrderID == MLFB_PROFIBUSMODULE_V4_0)
			{
				mUpdateAtSlot = 2;
			}
			switch (mUpdateAtSlot)
			{
			case 1:
				UpdateCommand = 41;
				UpdateCommandEnd = 43;
				UpdateActiveSyncFlagAddress = "Local_Device_Diagnostics/LDD_Bit2_";
				return true;
			case 2:
				UpdateCommand = 44;
				UpdateCommandEnd = 46;
				UpdateActiveSyncFlagAddress = "Local_Device_Diagnostics/LDD_Bit5_";
				return true;
			default:
				base.Status.SetError<DeviceActionError.WrongHardwareConfigurationError>();
				return false;
			}
		}

		/// <summary>
		/// Module updates accept every module type here, and CheckFirmware below accepts every
		/// firmware.
		/// </summary>
		protected override bool IsModuleSupportedByThisVersion(PacDeviceAction.ModuleTypeEnum slotType, string deviceSWVersion)
		{
			return true;
		}

		protected override bool CheckFirmware(string currentFwVersion, DeviceValidationQuestion question)
		{
			return true;
		}

		protected override bool LoadFirmwareFile()
		{
			return ValidateSelectedFile();
		}

		/// <summary>
		/// Rejects a file that fails validation or whose device code differs from
		/// ExpectedDeviceCode, both as WrongUpdatePackageError.
		/// </summary>
		protected bool ValidateSelectedFile()
		{
			if (!MODULE_FIRMWARE.Validate(mUpdateFilePath, null))
			{
				base.Status.SetError<DeviceActionError.WrongUpdatePackageError>();
				return false;
			}
			if (MODULE_FIRMWARE.MDeviceCode != ExpectedDeviceCode)
			{
				base.Status.SetError<DeviceActionError.WrongUpdatePackageError>();
				return false;
			}
			return true;
		}

		/// <summary>
		/// Shows the modal progress dialog without a control box and blocks until the background
		/// polling thread closes it; the thread takes over the caller's application and UI
		/// cultures.
		/// </summary>
		protected virtual void WaitForModulInit()
		{
			PercentageProgressBar percentageProgressBar = new PercentageProgressBar(Resource.ActUpdModulStillInitializingDialog, ProgressBarUpdateMode.Manual, 0, 100, this);
			percentageProgressBar.SetCurrentProgress(0.0, Resource.ActUpdModulStillInitializing);
			percentageProgressBar.ShowControlBox(false);
			new Thread(DoFinalizeAction)
			{
				CurrentCulture = Application.CurrentCulture,
				CurrentUICulture = Thread.CurrentThread.CurrentUICulture,
				IsBackground = true
			}.Start(percentageProgressBar);
			percentageProgressBar.ShowDialog();
		}

		/// <summary>
		/// Polls once per second, with no initial pause, until the slot's sync flag clears; the
		/// timeout is 30 + 2 * 30 = 90 seconds for PROFIBUS. Progress uses integer division: after
		/// 10 polls it is (30 - 20) * 100 / 30 = 33.
		/// </summary>
		protected void DoFinalizeAction(object context)
		{
			IPercentageProgressBar progressBar = (IPercentageProgressBar)context;
			bool initialized = false;
			int remainingInitTime = mApproxModulInitTime;
			int remainingTimeout = 30 + mApproxModulInitTime * 2;
			while (!initialized)
			{
				Sleep.Instance.Wait(1000);
				if (remainingInitTime > 0)
				{
					remainingInitTime--;
				}
				remainingTimeout--;
				// A timeout closes the dialog and ends the polling.
				if (remainingTimeout <= 0)
				{
					mTimeout = true;
					mNewSlotInfo = null;
					progressBar.Close(DialogResult.Abort);
					return;
				}
				progressBar.SetCurrentProgress((mApproxModulInitTime - remainingInitTime) * 100 / mApproxModulInitTime, Resource.ActUpdModulStillInitializing);
				initialized = !GetBitCrumbValue(UpdateActiveSyncFlagAddress);
			}
			// Slot occupancy is read once the flag clears. The end command goes out only if the
			// slot shows a DIDO or PROFIBUS module, and the occupancy is then read again so the
			// version check sees the state after that command.
			mNewSlotInfo = GetSlotOccupancy();
			if (mNewSlotInfo[mUpdateAtSlot].ModuleType == PacDeviceAction.ModuleTypeEnum.Didomodul || mNewSlotInfo[mUpdateAtSlot].ModuleType == PacDeviceAction.ModuleTypeEnum.ProfibusModule)
			{
				if (!SendToDevice(new Address(65307), new ActionCommand(new ushort[] { UpdateCommandEnd })))
				{
					mFailed = true;
					progressBar.Close(DialogResult.Abort);
					return;
				}
				mNewSlotInfo = GetSlotOccupancy();
			}
			// The run counts as failed when the file has no version or the module's new sales
			// version differs from it; the dialog still closes with OK, and the result dialog
			// reports the failure.
			if (string.IsNullOrEmpty(FWVersionInFWFile) || mNewSlotInfo[mUpdateAtSlot].Im0Data.SoftwareRevision.SalesVersionString != FWVersionInFWFile)
			{
				mFailed = true;
			}
			progressBar.SetCurrentProgress(100.0, Resource.ActUpdModulStillInitializing);
			progressBar.Close(DialogResult.OK);
		}
	}
}
