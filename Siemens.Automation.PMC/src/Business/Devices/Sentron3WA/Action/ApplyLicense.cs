/*
 * Applies a license file to a 3WA device over Modbus and then follows the device until it reports
 * that it is done. Execute first reads the feature bitmask register that the feature's license
 * type selects, and stops if the requested bits are already set. Otherwise it slices the container
 * into fixed 237-byte blocks. It writes each block with a combined write/read request, whose
 * read-back carries the echoed block index and a status code. It then polls the gateway and target
 * status registers until both activity bytes return to zero, and finally reconnects and waits for
 * the device to answer pings again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraEditors;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Controls.Cockpits.Features;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Bluetooth;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Protocols.Modbus.Functions;
using Siemens.Automation.PMC.Protocols.Modbus.Tcp;
using Siemens.Automation.PMC.Utils;
using System.Windows.Forms;
using Device = Siemens.Automation.PMC.Business.Devices.Device;
using Resource = Siemens.Automation.PMC.Properties.Resource;
using Siemens.Automation.PMC.Utils.Converter;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WA.Action
{
	public class ApplyLicense : Sentron3WADeviceAction
	{
		/// <summary>
		/// Set only at the end of a full run, to the finished resource text; it stays empty when
		/// Execute returns early.
		/// </summary>
		public string StatusMsg { get; private set; } = string.Empty;

		/// <summary>
		/// Comes from KernelSettings.TimeoutForModbusRtu and is passed to every block write
		/// request.
		/// </summary>
		protected int ResponseTimeout;

		public const ushort UpdateGatewayStatus = 0xF43B;
		public const ushort UpdateEtuUploadTargetStatus = 0x61E9;
		public const ushort SecureFileWriteAreaStartingWriteAdr = 0xEF8B;
		public const ushort SecureFileWriteAreaStartingReadAdr = 0xF07D;

		/// <summary>
		/// Unit id given to each block write request; the status register reads go through Master
		/// and do not use it.
		/// </summary>
		protected byte SlaveId = 0x01;
		/// <summary>
		/// Must be assigned before Execute, which copies it with ToList; its bytes are sent after
		/// one leading zero byte.
		/// </summary>
		public byte[] LicenseSecureFileContainer { get; set; }
		/// <summary>
		/// Must be assigned before Execute. LicenseType picks which bitmask compound is read, and
		/// LicenseBitInt holds the bits that must all be set.
		/// </summary>
		public FeatureValue Feature { get; set; }
		/// <summary>
		/// True when the bitmask read showed every requested bit already set; a failed read leaves
		/// it false, so the transfer is attempted.
		/// </summary>
		public bool IsLicenseAlreadyApplied { get; private set; }


		public ApplyLicense(Device device, string actionText) : base(device, actionText)
		{
			this.ResponseTimeout = KernelSettings.Default.TimeoutForModbusRtu;
		}

		public override void Execute()
		{
			var licenseBitMask = this.Feature.LicenseType == FeatureLicenseType.Protection ? "Etu_AVAILABLE_PROTECTION_FUNCTIONS" : "Etu_AVAILABLE_APPLICATION_FUNCTIONS";
			this.ProgressBarDialog.SetCurrentProgress(10);
			DeviceAction.logger.Info("Apply license initiated..");
			this.IsLicenseAlreadyApplied = this.IsFeatureBitsEnabled(licenseBitMask, this.Feature.LicenseBitInt);
			// In this case only a feedback box is shown, and Status is left unchanged.
			if (this.IsLicenseAlreadyApplied)
			{
				DeviceAction.logger.Error("Selected license feature is already enabled");
				FeedbackHandler.Show(Siemens.Automation.PMC.Properties.Resource.ErrorMsgLicenseAlreadyUpdated_CAT_MESSAGE, "", PmcFeedbackBoxButton.OK,
										PmcFeedbackBoxIcon.Error, PmcFeedbackBoxAcceptButton.OK);
				return;
			}
			if (!this.WriteFileBlocks(this.LicenseSecureFileContainer.ToList()))
			{
				DeviceAction.logger.Error("Error while writing blocks in apply license!!!");

				this.Status.SetError<ErrorTransferLicense>();
				return;
			}

			// Reached only after every block was acknowledged with status 0; this polling step
			// decides whether the device accepted the file.
			if (!this.CheckStateAfterTransfer())
			{
				DeviceAction.logger.Error("Error in apply license!!!");
				this.Status.SetError<ErrorUpdateLicense>();
				return;
			}
			// The device is expected to restart after installing the license, so the connection is
			// rebuilt before pinging.
			this.WaitForFlashing();
			this.ProgressBarDialog.SetCurrentProgress(50);

			this.ProgressBarDialog.SetCurrentProgress(80);

			this.StatusMsg = Resource.ActApplyLicenseToTheDevice_Finished;
			this.Status.SetFromCallStateEnum(CallStateEnum.Finished);
			this.ProgressBarDialog.SetCurrentProgress(100);
		}

		private void WaitForFlashing()
		{
			// Waits 2 s, then closes, prepares and establishes communication in that order so the
			// pings go over a fresh connection; the reboot wait allows 120000 ms instead of the
			// 90000 ms default.
			DeviceAction.Wait(2000);
			this.CloseCommunication();
			this.PrepareCommunication();
			this.EstablishCommunication();
			if (!this.WaitForDevicetoReboot(120000))
			{
				DeviceAction.logger.Error("Error: Device reboot after apply license!!!");
				this.Status.SetError<TimeoutError>();
			}
		}
		protected bool WaitForDevicetoReboot(int timeout = 90000)
		{
			// Resets the bar to 5 % with the reboot text and waits 2 s, then hands PingDevice and
			// the timeout to PingWithFunction and returns its result.
			this.ProgressBarDialog.SetCurrentProgress(5, Siemens.Automation.PMC.Properties.Resource.ActUpdDev_RebootDev);
			DeviceAction.Wait(2000);
			return PingWithFunction(() => PingDevice(), 5, 100, timeout, 500);
		}

		private bool IsFeatureBitsEnabled(string compoundName, int activatedLicenseBitsInInteger)
		{
			var licenseBitsInInt = Device.ParameterSetChannels.Get<ICompound>(compoundName);
			if (!this.ReceiveFromDevice(licenseBitsInInt, out ushort[] currentActivatedLicenseInInteger))
			{
				return false;
			}

			// The two registers are joined into a 32-bit value and masked with the feature bits,
			// so the result is true only when every requested bit is set. For example, device
			// value 0b0111 with mask 0b0110 gives 0b0110, which equals the mask, while mask 0b1000
			// gives 0 and false.
			return ((long)TransportValueConverter.TransportValueToUInt32(currentActivatedLicenseInInteger) & activatedLicenseBitsInInteger) == activatedLicenseBitsInInteger;
		}

		private bool WriteFileBlocks(List<byte> file)
		{
			// The block size of 237 is also written out in PrepareFileWriteRequest and
			// SliceFileInBlocks, and all three must stay equal.
			byte blockSize = 237;
			ushort indexOfCurrentBlock = 0;
			// A zero byte is placed in front of the file and counted in the slicing. A 500-byte
			// file therefore becomes 501 bytes: three blocks, with 27 valid bytes in the last.
			byte[] consolidatedFileWithWriteUserID = new byte[file.Count + 1];
			consolidatedFileWithWriteUserID[0] = 0;
			Array.Copy(file.ToArray(), 0, consolidatedFileWithWriteUserID, 1, file.Count);
			FileSlicingStatistics fileSlicingStatistics = this.SliceFileInBlocks(consolidatedFileWithWriteUserID.Length);

			lock (new object())
			{
				// Every block except the last is sent full, and the loop stops at the first block
				// whose status is not 0. Progress is 95*index/total, so block 1 of 3 gives 31.67.
				while (indexOfCurrentBlock < fileSlicingStatistics.TotalNrOfBlocks - 1)
				{
					var regularBlock = this.PrepareFileWriteRequest(consolidatedFileWithWriteUserID.ToList(), indexOfCurrentBlock, fileSlicingStatistics.TotalNrOfBlocks, blockSize);
					if (this.WriteBlock(indexOfCurrentBlock, regularBlock))
					{
						double progressPercentage = 95d * indexOfCurrentBlock / fileSlicingStatistics.TotalNrOfBlocks;
						this.ProgressBarDialog.SetCurrentProgress(progressPercentage);
						indexOfCurrentBlock++;
					}
					else
					{
						return false;
					}
				}
				// The last block carries LastBlockSize valid bytes; for an empty file the padded
				// input is one byte, the loop is skipped, and this is the only block.
				var lastBlock = this.PrepareFileWriteRequest(consolidatedFileWithWriteUserID.ToList(), indexOfCurrentBlock, fileSlicingStatistics.TotalNrOfBlocks, fileSlicingStatistics.LastBlockSize);
				if (this.WriteBlock(indexOfCurrentBlock, lastBlock))
				{
					this.ProgressBarDialog.SetCurrentProgress(100);
					return true;
				}
				return false;
			}
		}

		/// <summary>
		/// Builds the payload as a two-byte big-endian block index, a two-byte big-endian total
		/// count, and one byte with the count of valid bytes. The data slice starting at index*237
		/// follows, and a short slice is padded with 0xFF up to 237 bytes, so every request is 242
		/// bytes long.
		/// </summary>
		private byte[] PrepareFileWriteRequest(List<byte> file, ushort indexOfCurrentBlock, ushort totalCountOfBlocksToTransfer, byte countOfValidBytesInBlock)
		{
			byte blockSize = 237;
			var request = new List<byte>();
			int startIndex = Convert.ToInt32(indexOfCurrentBlock * blockSize);
			var indexBytes = ModbusUtilities.ConvertToBigEndianBytes(indexOfCurrentBlock);
			var totalCountBytes = ModbusUtilities.ConvertToBigEndianBytes(totalCountOfBlocksToTransfer);
			request.AddRange(indexBytes);
			request.AddRange(totalCountBytes);
			request.Add(countOfValidBytesInBlock);
			request.AddRange(file.GetRange(startIndex, countOfValidBytesInBlock));
			if (countOfValidBytesInBlock < blockSize)
			{
				var padding = Enumerable.Repeat((byte)0xFF, blockSize - countOfValidBytesInBlock).ToArray();
				request.AddRange(padding);
			}
			return request.ToArray();
		}

		private FileSlicingStatistics SliceFileInBlocks(int fileSize)
		{
			byte blockSize = 237;
			// The total is the ceiling of size/237, and the last block holds the remainder, or a
			// full 237 bytes when the size divides evenly. For example, 474 bytes gives 2 blocks
			// with 237 in the last; the remainder is under 237, so the byte cast cannot overflow.
			ushort totalNrOfBlocks = Convert.ToUInt16(Math.Ceiling((double)fileSize / blockSize));
			byte lastBlockSize = (byte)(fileSize % blockSize);
			lastBlockSize = lastBlockSize == 0 ? blockSize : lastBlockSize;
			return new FileSlicingStatistics { TotalNrOfBlocks = totalNrOfBlocks, LastBlockSize = lastBlockSize };
		}

		private bool WriteBlock(uint indexOfCurrentBlock, byte[] block)
		{
			// Writes the block registers from SecureFileWriteAreaStartingWriteAdr and, in the same
			// request, reads two registers from SecureFileWriteAreaStartingReadAdr. Result[0]
			// holds the index the device echoes and Result[1] the transfer status.
			IModbusRequest writeRequest = new ReadWriteMultipleRegistersRequest(this.SlaveId, this.ResponseTimeout, SecureFileWriteAreaStartingWriteAdr,
				ModbusUtilities.ConvertToRegisterValues(block), SecureFileWriteAreaStartingReadAdr, 2);
			var response = this.HandleRequest(writeRequest);
			// A mismatched echo is only logged; success is decided by the status word below.
			if (response.Result[0] != indexOfCurrentBlock)
			{
				DeviceAction.logger.Info($"Unexpected index of current block. Current block index: {indexOfCurrentBlock} - Received index: {response.Result[0]}." + " File transaction aborted.");
			}

			// Status 0 is the only success. Codes 1 to 8 and any other value log their reason and
			// return false, which makes WriteFileBlocks stop.
			switch (response.Result[1])
			{
				case 0:
					return true;

				case 1:
					DeviceAction.logger.Info($"Apply License: Sequence Failure: The sequence of blocks is not correct. File transaction aborted.");
					return false;

				case 2:
					DeviceAction.logger.Info($"Apply License: Timeout Failure: No Response from Modbus Slave. File transaction aborted.");
					return false;

				case 3:
					DeviceAction.logger.Info($"Apply License: Locked file Failure: The file to write is locked due to another pending data transfer. File transaction aborted.");
					return false;

				case 4:
					DeviceAction.logger.Info($"Apply License: Protected file Failure: The file to write is locked due to an active write protection mechanism. File transaction aborted.");
					return false;

				case 5:
					DeviceAction.logger.Info($"Apply License: Unknown File Failure: The type of the file to transfer is unknown by the device. File transaction aborted.");
					return false;

				case 6:
					DeviceAction.logger.Info($"Apply License: Prohibited transfer Failure: It is not allowed to transfer this kind of file via this interface. File transaction aborted.");
					return false;

				case 7:
					DeviceAction.logger.Info($"Apply License: Target Failure: The target of the data transfer is not available. File transaction aborted.");
					return false;

				case 8:
					DeviceAction.logger.Info($"Apply License: Processing Failure: File transaction aborted.");
					return false;

				default:
					DeviceAction.logger.Info($"Apply License: Unknown File Transfer Failure. File transaction aborted.");
					return false;
			}
		}

		private IModbusResponseWithData<ushort[]> HandleRequest(IModbusRequest request)
		{
			IModbusResponse response;
			lock (new object())
			{
				var asyncResult = this.Transport.BeginRequest(request, null);
				response = this.Transport.EndRequest(asyncResult);
			}

			// A Finished response is cast to the typed response; any other call state is wrapped
			// in a response with null data.
			return response.CallState == CallStateEnum.Finished ? (IModbusResponseWithData<ushort[]>)response : new ModbusResponseWithData<ushort[]>(response, null);
		}

		/// <summary>
		/// Only logs the name for the error byte taken from the gateway status; code 0x05 and
		/// unlisted codes log UNKNOWN_ERROR.
		/// </summary>
		public void GetGatewayStatusErrorMessage(uint error)
		{
			switch (error)
			{
				case 0x01:
					DeviceAction.logger.Info("3WA gateway status Error : INTEGRITY_CHECK_FAIL");
					break;

				case 0x02:
					DeviceAction.logger.Info("3WA gateway status Error : KEY_FAIL");
					break;

				case 0x03:
					DeviceAction.logger.Info("3WA gateway status Error : AUTHENTICATION_FAIL");
					break;

				case 0x04:
					DeviceAction.logger.Info("3WA gateway status Error : TARGET_UPLOAD_FAIL");
					break;

				case 0x06:
					DeviceAction.logger.Info("3WA gateway status Error : SECURITY_TOKEN_REJECT");
					break;

				case 0x07:
					DeviceAction.logger.Info("3WA gateway status Error : UNKNOWN_ARTIFACT");
					break;

				case 0x08:
					DeviceAction.logger.Info("3WA gateway status Error : ILLEGAL_FILE_SIZE");
					break;

				case 0x09:
					DeviceAction.logger.Info("3WA gateway status Error : TARGET_UPLOAD_SESSION_LOCKED");
					break;

				case 0x0A:
					DeviceAction.logger.Info("3WA gateway status Error : HOST_UPLOAD_FAIL");
					break;

				case 0x0B:
					DeviceAction.logger.Info("3WA gateway status Error : PROCESS_ERROR");
					break;
				default:
					DeviceAction.logger.Info("3WA gateway status Error : UNKNOWN_ERROR");
					break;
			}
		}

		/// <summary>
		/// Works like the gateway mapping, but its codes run to 0x0C, with other names from 0x09
		/// up; 0x05 is unlisted here too.
		/// </summary>
		private void GetTargetStatusErrorMessage(uint error)
		{
			switch (error)
			{
				case 0x01:
					DeviceAction.logger.Info("3WA target status Error : INTEGRITY_CHECK_FAIL");
					break;

				case 0x02:
					DeviceAction.logger.Info("3WA target status Error : KEY_FAIL");
					break;

				case 0x03:
					DeviceAction.logger.Info("3WA target status Error : AUTHENTICATION_FAIL");
					break;

				case 0x04:
					DeviceAction.logger.Info("3WA target status Error : TARGET_UPLOAD_FAIL");
					break;

				case 0x06:
					DeviceAction.logger.Info("3WA target status Error : SECURITY_TOKEN_REJECT");
					break;

				case 0x07:
					DeviceAction.logger.Info("3WA target status Error : UNKNOWN_ARTIFACT");
					break;

				case 0x08:
					DeviceAction.logger.Info("3WA target status Error : ILLEGAL_FILE_SIZE");
					break;

				case 0x09:
					DeviceAction.logger.Info("3WA target status Error : INSTALLATION_FAIL");
					break;

				case 0x0A:
					DeviceAction.logger.Info("3WA target status Error : FINALIZING_FAIL");
					break;

				case 0x0B:
					DeviceAction.logger.Info("3WA target status Error : VIP_SERIAL_NUMBER_MISMATCH");
					break;

				case 0x0C:
					DeviceAction.logger.Info("3WA target status Error : PROCESS_ERROR");
					break;
				default:
					DeviceAction.logger.Info("3WA target status Error : UNKNOWN_ERROR");
					break;
			}
		}

		private bool CheckStateAfterTransfer()
		{
			// The previous raw readings start at uint.MaxValue, so each register's first reading
			// is evaluated unless it equals that value. Both activities start at 0xFF, so the loop
			// cannot end before they are read.
			uint tempTargetActivity = uint.MaxValue;
			uint tempgwActivity = uint.MaxValue;
			uint gwActivity = 0xFF;
			uint gwErrorcode;
			uint tvActivity = 0xFF;
			uint tvProgress;
			// Polls once a second and re-evaluates a register only when its raw value has changed.
			// It returns false as soon as either activity reads 1, and ends when both last-seen
			// activity bytes are 0.
			do
			{
				System.Threading.Thread.Sleep(1000);
				var gatewayStatus = this.ReadGatewayStatusRegister();
				if (gatewayStatus != tempTargetActivity)
				{
					// The low byte is the activity and the top byte the error code. For example,
					// 0x03000001 gives activity 1 and error 3, which is logged as
					// AUTHENTICATION_FAIL before returning false.
					gwActivity = gatewayStatus & 0xFF;
					gwErrorcode = (gatewayStatus & 0xFF000000) >> 24;

					if (gwActivity == 1)
					{
						GetGatewayStatusErrorMessage(gwErrorcode);
						return false;
					}

					if (gwActivity == 0)
					{
						ProgressBarDialog.SetCurrentProgress(40, Resource.MsgValidatingLicense);
					}
					else if (gwActivity == 2)
					{
						ProgressBarDialog.SetCurrentProgress(50, Resource.MsgValidatingLicense);
					}
					else if (gwActivity == 3)
					{
						ProgressBarDialog.SetCurrentProgress(60, Resource.MsgValidatingLicense);
					}
					else if (gwActivity == 4)
					{
						ProgressBarDialog.SetCurrentProgress(70, Resource.MsgValidatingLicense);
					}
					else if (gwActivity == 5)
					{
						ProgressBarDialog.SetCurrentProgress(80, Resource.MsgValidatingLicense);
					}
					tempTargetActivity = gatewayStatus;
				}

				var targetStatus = this.ReadTargetStatusRegister();

				if (targetStatus != tempgwActivity)
				{
					tvActivity = targetStatus & 0xFF;
					// Bits 8 to 15 hold a progress byte. In activity 4 it is scaled to a
					// percentage: 0x80 = 128 gives 128*100/255 = 50 in integer math. In activity 6
					// the raw byte is shown unscaled.
					tvProgress = ((targetStatus & 0x00FF00) >> 8);
					gwErrorcode = (targetStatus & 0xFF000000) >> 24;

					if (tvActivity == 1)
					{
						GetTargetStatusErrorMessage(gwErrorcode);
						return false;
					}

					if (tvActivity == 0)
					{
						ProgressBarDialog.SetCurrentProgress(10, Resource.MsgValidatingLicense);
					}
					else if (tvActivity == 2)
					{
						ProgressBarDialog.SetCurrentProgress(30, Resource.MsgValidatingLicense);
					}
					else if (tvActivity == 3)
					{
						ProgressBarDialog.SetCurrentProgress(49, Resource.MsgValidatingLicense);
					}
					else if (tvActivity == 4)
					{
						ProgressBarDialog.SetCurrentProgress((tvProgress * 100 / 255), Resource.MsgInitializingLicense);
					}
					else if (tvActivity == 5)
					{
						ProgressBarDialog.SetCurrentProgress(78, Resource.MsgInitializingLicense);
					}
					else if (tvActivity == 6)
					{
						ProgressBarDialog.SetCurrentProgress(tvProgress, Resource.MsgInitializingLicense);
					}
					else if (tvActivity == 7)
					{
						ProgressBarDialog.SetCurrentProgress(99, Resource.MsgInitializingLicense);
					}
					tempgwActivity = targetStatus;
				}

			} while (tvActivity != 0 || gwActivity != 0);
			return true;
		}

		private uint ReadGatewayStatusRegister()
		{
			ushort gatewayStatus = UpdateGatewayStatus; // UPDATE_GATEWAY_STATUS
			var gatewayStatusValue = new HoldingRegistersFormatter(this.Master.ReadHoldingRegisters(
			 new Address(gatewayStatus, 2)).Result.ToList());
			var gatewayStatusList = gatewayStatusValue.SwapByteOrder(DeviceValueType.UINT_32);
			// Reads two holding registers and applies SwapByteOrder for UINT_32, then joins them
			// with the first entry as the high 16 bits, so [0x0300, 0x0001] becomes 0x03000001.
			return ((uint)gatewayStatusList[0] << 16) | (uint)gatewayStatusList[1];
		}

		private uint ReadTargetStatusRegister()
		{
			ushort targetStatus = UpdateEtuUploadTargetStatus; //UPDATE_E_TU_UPLOAD_TARGET_STATUS
			var targetStatusValue = new HoldingRegistersFormatter(Master.ReadHoldingRegisters(new Address(targetStatus, 2)).Result.ToList());
			var targetStatusList = targetStatusValue.SwapByteOrder(DeviceValueType.UINT_32);
			// Uses the same layout as the gateway read, taken from UpdateEtuUploadTargetStatus.
			return ((uint)targetStatusList[0] << 16) | (uint)targetStatusList[1];
		}

	}
}
