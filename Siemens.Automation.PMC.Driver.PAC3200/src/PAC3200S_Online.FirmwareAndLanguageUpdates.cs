/*
 * Runs the device actions that push new code and data to a PAC3200 meter: main firmware,
 * bootloader, the firmware of the I/O module in slot 1, and a language package, plus a password
 * reset. Firmware and bootloader updates start a local TFTP server in the file's directory and
 * write the server address, file name, a control word and the file length into register 260. They
 * then trigger the device through register 335 and wait for register 253 to report the version
 * that getVersion gave for the file. Module firmware and language data are instead sliced into
 * blocks and written one by one through registers 257 and 258, with the protocol timeout Ta
 * dropped to 0 during the transfer and set back to 100 on every exit after that. Each failure path
 * writes a resource message into the action's FeedbackInfoFail parameter and returns false.
 */
using System;
using log4net;
using System.Threading;
using System.Reflection;
using System.IO;
using System.Net;
using System.Text;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using Siemens.Automation.PMC.Base.Datatypes;
using Siemens.Automation.PMC.Base.Datatypes.Drivers;
using Siemens.Automation.PMC.Base.Driver.Util;
using Siemens.Automation.PMC.Base.Driver.Util.DeviceActions;
using Siemens.Automation.PMC.Base.Util;
using Siemens.Automation.PMC.Driver.PAC3200.Enums;
using Siemens.Automation.PMC.Driver.SEA;
using Siemens.Automation.PMC.Base.Util.TFTP;
 
namespace Siemens.Automation.PMC.Driver.PAC3200
{
	public partial class PAC3200S_Online : OnlineDevice
	{
		#region DeviceActions

		/// <summary>
		/// Update the Firmware
		/// </summary>
		/// <param name="deviceAction">Update Firmware DeviceAction</param>
		/// <returns></returns>
		public bool UpdateFirmware(DeviceAction deviceAction)
		{
			if (logger.IsDebugEnabled)
				logger.Debug("UpdateFirmware called");
			
			// Without a device interface, this returns false without setting any FeedbackInfoFail
			// text.
			if (ddi == null)
				return false;

			byte[] macAddress = ((PhysicalAddress)deviceConfig.ParameterProvider.GetParameter(PAC3200SParameterEnum.ParamMacAddress.ToString()).Value).GetAddressBytes();

			if (logger.IsDebugEnabled)
				logger.Debug("UpdateFirmware using MAC Address: " + ((PhysicalAddress)deviceConfig.ParameterProvider.GetParameter(PAC3200SParameterEnum.ParamMacAddress.ToString()).Value).ToString());

			// The device IP address and netmask read here are what later decide which local
			// address the TFTP server is announced under.
			byte[] ipAddress = ((IPAddress)deviceConfig.ParameterProvider.GetParameter(PAC3200SParameterEnum.ParamIpAddress.ToString()).Value).GetAddressBytes();

			if (logger.IsDebugEnabled)
				logger.Debug("UpdateFirmware using IP Address: " + ((IPAddress)deviceConfig.ParameterProvider.GetParameter(PAC3200SParameterEnum.ParamIpAddress.ToString()).Value).ToString());

			byte[] netmask = ((IPAddress)deviceConfig.ParameterProvider.GetParameter(PAC3200SParameterEnum.ParamSubnet.ToString()).Value).GetAddressBytes();

			if (logger.IsDebugEnabled)
				logger.Debug("UpdateFirmware using Netmask: " + ((IPAddress)deviceConfig.ParameterProvider.GetParameter(PAC3200SParameterEnum.ParamSubnet.ToString()).Value).ToString());

			byte[] gateway = ((IPAddress)deviceConfig.ParameterProvider.GetParameter(PAC3200SParameterEnum.ParamGateway.ToString()).Value).GetAddressBytes();

			if (logger.IsDebugEnabled)
				logger.Debug("UpdateFirmware using Gateway: " + ((IPAddress)deviceConfig.ParameterProvider.GetParameter(PAC3200SParameterEnum.ParamGateway.ToString()).Value).ToString());

			DeviceActionParameter path = null;
			deviceAction.Parameters.TryGetValue("NewFilePath", out path);

			// A missing NewFilePath entry and an entry whose value is null are both reported as a
			// wrong file path.
			if (path == null || deviceAction.Parameters["NewFilePath"].Value == null)
			{
				deviceAction.Parameters["FeedbackInfoFail"].Value = Siemens.Automation.PMC.Properties.Resources.strWrongFirmwareFilePath;
				return false;
			}
			
			string strPath = deviceAction.Parameters["NewFilePath"].Value.ToString();
			string versionPath = strPath;

			// version regs:
			int[] v_addresses_cpu = new int[2] { 245748, 245751 };

			// get version in cpu before firmware update:
			byte[] ver = getVersion(versionPath, v_addresses_cpu);

			// The file must exist and pass the CRC check in PmcCrc32 before anything is sent to
			// the device; each check has its own feedback message.
			if (!File.Exists(strPath))
			{
				deviceAction.Parameters["FeedbackInfoFail"].Value = Siemens.Automation.PMC.Properties.Resources.strFirmwareFileNotFound;
				return false;
			}

			if (!PmcCrc32.IsFirmwareFileValid(strPath))
			{
				deviceAction.Parameters["FeedbackInfoFail"].Value = Siemens.Automation.PMC.Properties.Resources.strFirmwareFileIsNotValid;
				return false;
			}

			FileInfo fi = new FileInfo(strPath);
			// The length is sent to the device as a 32-bit value, so the cast keeps only the low
			// 32 bits of the file size.
			uint fileLength = (uint)(fi.Length);

			//Start TFTP Server
			if (!StartTFTPServer(Path.GetDirectoryName(strPath)))
			{
				deviceAction.Parameters["FeedbackInfoFail"].Value = Siemens.Automation.PMC.Properties.Resources.strCommandFailed;
				return false;
			}

			// Only the bare file name goes to the device, because the TFTP server already serves
			// the file's directory. The 32-character limit matches the name field at bytes 4 to 35
			// of register 260.
			strPath = Path.GetFileName(strPath);

			if (strPath.Length > 32)
			{
				deviceAction.Parameters["FeedbackInfoFail"].Value = Siemens.Automation.PMC.Properties.Resources.strFirmwareFilePathTooLong;
				return false;
			}

			if (logger.IsDebugEnabled)
				logger.Debug("UpdateFirmware using Filename: " + strPath);

			// A null result means no local address was found for the device's segment, and the
			// update stops before anything is written to register 260.
			IPAddress serverIp = GetSegmentIPAddress(new IPAddress(ipAddress), new IPAddress(netmask));
			byte[] serverSegmentIp = null;

			if (serverIp != null)
				serverSegmentIp = serverIp.GetAddressBytes();
			else
			{
				if (logger.IsDebugEnabled)
					logger.Debug("UpdateFirmware TFTP Server IP Address not found");

				deviceAction.Parameters["FeedbackInfoFail"].Value = Siemens.Automation.PMC.Properties.Resources.strTFTPServerNotFound;
				return false;
			}

			if (logger.IsDebugEnabled)
				logger.Debug("UpdateFirmware using TFTP Server: " + new IPAddress(serverSegmentIp).ToString());

			//Destination IP address
			Array.Copy(serverSegmentIp, ddi.Regs[260].OutValue, 4);
			//Filename
			Array.Copy(StringToByteArray(strPath, 32), 0, ddi.Regs[260].OutValue, 4, 32);
			//Updatecontrol 
			ddi.Regs[260].OutValueSetUIntSwapped(36, 0x00004000);
			//Filelength
			ddi.Regs[260].OutValueSetUIntSwapped(40, fileLength);

			// The request frame in register 260 is now complete: server IP at bytes 0 to 3, name
			// at 4 to 35, control word at 36 and length at 40. It is flagged for writing and then
			// polled, before the trigger value goes to register 335.
			ddi.Regs[260].SetRequest = true;
			ddi.Poll();
			
			//send setd
			ddi.Regs[335].Setd(42422);
			// The device restarts its communication after the trigger, so the code pauses for five
			// seconds before it starts asking for the version.
			ddi.Poll();

			//Wait 5 seconds for ddi communication restart
			Thread.Sleep(5000);

			// The wait for the new version lasts up to 420 seconds after that pause, so about 425
			// seconds in all.
			DateTime dataexpiredate = DateTime.Now.AddSeconds(420);
			DateTime repollCompletedDate = DateTime.Now;

			//get version
			ddi.Regs[253].ValueSet = false;
			// ValueSet is cleared before the read is requested, so the loop below waits for a
			// fresh reply from register 253.
			ddi.Regs[253].GetRequest = true;

			// Each second the loop reconnects the protocol if the device dropped the link during
			// the update. It ends at the deadline or when register 253 holds a valid value.
			while (DateTime.Now < dataexpiredate && !ddi.Regs[253].ValueValid())
			{
				if (!ddi.P.IsConnected())
					ddi.P.Connect();

				Thread.Sleep(1000);
			}

			// check version in cpu after firmware update:
			if (ddi.Regs[253].ValueValid())
			{
				// Bytes 3 to 6 of register 253 hold the firmware version bytes that are compared
				// here.
				byte[] newver = new byte[4];
				newver[0] = ddi.Regs[253].Value[3];
				newver[1] = ddi.Regs[253].Value[4];
				newver[2] = ddi.Regs[253].Value[5];
				newver[3] = ddi.Regs[253].Value[6];
				
				// Success requires all four bytes to equal the version that getVersion returned
				// for the file path and address pair. A null or wrong-length result from
				// getVersion also counts as failure.
				if (newver == null || newver.Length != 4 || ver == null || ver.Length != 4
					|| newver[0] != ver[0] || newver[1] != ver[1] || newver[2] != ver[2] || newver[3] != ver[3])
				{
					deviceAction.Parameters["FeedbackInfoFail"].Value = Siemens.Automation.PMC.Properties.Resources.strCommandFailed;
					return false;
				}
			}
			else
			{
				deviceAction.Parameters["FeedbackInfoFail"].Value = Siemens.Automation.PMC.Properties.Resources.strActionTimedout;
				return false;
			}

			return true;
		}

		/// <summary>
		/// Update the Bootloader
		/// </summary>
		/// <param name="deviceAction">Update Bootloader DeviceAction</param>
		/// <returns></returns>
		public bool UpdateBootloader(DeviceAction deviceAction)
		{
			// Follows the same sequence as UpdateFirmware, but with its own address pair for
			// getVersion, the bootloader CRC check, control word 0, trigger value 50087, a
			// 300-second wait, and version bytes 13 to 16 of register 253.
			if (logger.IsDebugEnabled)
				logger.Debug("UpdateBootloader called");

			if (ddi == null)
				return false;

			byte[] macAddress = ((PhysicalAddress)deviceConfig.ParameterProvider.GetParameter(PAC3200SParameterEnum.ParamMacAddress.ToString()).Value).GetAddressBytes();

			if (logger.IsDebugEnabled)
				logger.Debug("UpdateBootloader using MAC Address: " + ((PhysicalAddress)deviceConfig.ParameterProvider.GetParameter(PAC3200SParameterEnum.ParamMacAddress.ToString()).Value).ToString());

			byte[] ipAddress = ((IPAddress)deviceConfig.ParameterProvider.GetParameter(PAC3200SParameterEnum.ParamIpAddress.ToString()).Value).GetAddressBytes();

			if (logger.IsDebugEnabled)
				logger.Debug("UpdateBootloader using IP Address: " + ((IPAddress)deviceConfig.ParameterProvider.GetParameter(PAC3200SParameterEnum.ParamIpAddress.ToString()).Value).ToString());

			byte[] netmask = ((IPAddress)deviceConfig.ParameterProvider.GetParameter(PAC3200SParameterEnum.ParamSubnet.ToString()).Value).GetAddressBytes();

			if (logger.IsDebugEnabled)
				logger.Debug("UpdateBootloader using Netmask: " + ((IPAddress)deviceConfig.ParameterProvider.GetParameter(PAC3200SParameterEnum.ParamSubnet.ToString()).Value).ToString());

			byte[] gateway = ((IPAddress)deviceConfig.ParameterProvider.GetParameter(PAC3200SParameterEnum.ParamGateway.ToString()).Value).GetAddressBytes();

			if (logger.IsDebugEnabled)
				logger.Debug("UpdateBootloader using Gateway: " + ((IPAddress)deviceConfig.ParameterProvider.GetParameter(PAC3200SParameterEnum.ParamGateway.ToString()).Value).ToString());

			DeviceActionParameter path = null;
			deviceAction.Parameters.TryGetValue("NewFilePath", out path);

			if (path == null || deviceAction.Parameters["NewFilePath"].Value == null)
			{
				deviceAction.Parameters["FeedbackInfoFail"].Value = Siemens.Automation.PMC.Properties.Resources.strWrongBootloaderFilePath;
				return false;
			}

			string strPath = deviceAction.Parameters["NewFilePath"].Value.ToString();
			string versionPath = strPath;

			// version regs:
			int[] v_addresses_cpu = new int[2] { 1052, 1055 };

			// get version in cpu before firmware update:
			byte[] ver = getVersion(versionPath, v_addresses_cpu);

			if (!File.Exists(strPath))
			{
				deviceAction.Parameters["FeedbackInfoFail"].Value = Siemens.Automation.PMC.Properties.Resources.strBootloaderFileNotFound;
				return false;
			}

			if (!PmcCrc32.IsBootloaderFileValid(strPath))
			{
				deviceAction.Parameters["FeedbackInfoFail"].Value = Siemens.Automation.PMC.Properties.Resources.strBootloaderCIsNotValid;
				return false;
			}
			
			FileInfo fi = new FileInfo(strPath);
			uint fileLength = (uint)(fi.Length);

			//Start TFTP Server
			if (!StartTFTPServer(Path.GetDirectoryName(strPath)))
			{
				deviceAction.Parameters["FeedbackInfoFail"].Value = Siemens.Automation.PMC.Properties.Resources.strCommandFailed;
				return false;
			}

			strPath = Path.GetFileName(strPath);

			// Names longer than 32 characters are rejected because they would not fit the name
			// field in register 260.
			if (strPath.Length > 32)
			{
				deviceAction.Parameters["FeedbackInfoFail"].Value = Siemens.Automation.PMC.Properties.Resources.strBootloaderFilePathTooLong;
				return false;
			}

			if (logger.IsDebugEnabled)
				logger.Debug("UpdateBootloader using Filename: " + strPath);

			IPAddress serverIp = GetSegmentIPAddress(new IPAddress(ipAddress), new IPAddress(netmask));
			byte[] serverSegmentIp = null;

			if (serverIp != null)
				serverSegmentIp = serverIp.GetAddressBytes();
			else
			{
				if (logger.IsDebugEnabled)
					logger.Debug("UpdateBootloader TFTP Server IP Address not found");

				deviceAction.Parameters["FeedbackInfoFail"].Value = Siemens.Automation.PMC.Properties.Resources.strTFTPServerNotFound;
				return false;
			}

			if (logger.IsDebugEnabled)
				logger.Debug("UpdateBootloader using TFTP Server: " + new IPAddress(serverSegmentIp).ToString());

			//Destination IP address
			Array.Copy(serverSegmentIp, ddi.Regs[260].OutValue, 4);
			//Filename
			Array.Copy(StringToByteArray(strPath, 32), 0, ddi.Regs[260].OutValue, 4, 32);
			//Updatecontrol 
			ddi.Regs[260].OutValueSetUIntSwapped(36, 0x00000000);
			//Filelength
			ddi.Regs[260].OutValueSetUIntSwapped(40, fileLength);

			// The register 260 frame has the same layout as for the firmware update; only the
			// control word at offset 36 differs.
			ddi.Regs[260].SetRequest = true;
			ddi.Poll();

			ddi.Regs[335].Setd(50087);
			ddi.Poll();

			//Wait 5 seconds for ddi communication restart
			Thread.Sleep(5000);

			// 300 seconds plus the five-second pause gives a wait of up to about 305 seconds.
			DateTime dataexpiredate = DateTime.Now.AddSeconds(300);
			DateTime repollCompletedDate = DateTime.Now;

			//get version
			ddi.Regs[253].ValueSet = false;
			ddi.Regs[253].GetRequest = true;

			while (DateTime.Now < dataexpiredate && !ddi.Regs[253].ValueValid())
			{
				if (!ddi.P.IsConnected())
					ddi.P.Connect();

				Thread.Sleep(1000);
			}

			// check bootloader version in cpu after firmware update:
			if (ddi.Regs[253].ValueValid())
			{
				byte[] newver = new byte[4];
				// For the bootloader, the version is taken from bytes 13 to 16 of register 253,
				// not from bytes 3 to 6.
				newver[0] = ddi.Regs[253].Value[13];
				newver[1] = ddi.Regs[253].Value[14];
				newver[2] = ddi.Regs[253].Value[15];
				newver[3] = ddi.Regs[253].Value[16];
				
				if (newver == null || newver.Length != 4 || ver == null || ver.Length != 4
					|| newver[0] != ver[0] || newver[1] != ver[1] || newver[2] != ver[2] || newver[3] != ver[3])
				{
					deviceAction.Parameters["FeedbackInfoFail"].Value = Siemens.Automation.PMC.Properties.Resources.strCommandFailed;
					return false;
				}
			}
			else
			{
				deviceAction.Parameters["FeedbackInfoFail"].Value = Siemens.Automation.PMC.Properties.Resources.strActionTimedout;
				return false;
			}

			return true;
		}

		#region firmware update PAC2200
		/// <summary>
		/// Update the firmware of the I/O-Module in Slot 1
		/// </summary>
		/// <param name="deviceAction">Update the PAC2200 Firmware DeviceAction</param>
		/// <returns></returns>
		public bool UpdateModuleFirmware(DeviceAction deviceAction)
		{
			// Announces the update through register 336, streams the file in 239-byte blocks
			// through register 257, and confirms each block through registers 140 to 142. It then
			// waits for register 154 to report the module as updated.
			if (logger.IsDebugEnabled)
				logger.Debug("UpdateModuleFirmware: called");

			if (ddi == null)
				return false;

			DeviceActionParameter path = null;
			deviceAction.Parameters.TryGetValue("NewFilePath", out path);

			if (path == null || deviceAction.Parameters["NewFilePath"].Value == null)
			{
				deviceAction.Parameters["FeedbackInfoFail"].Value = Siemens.Automation.PMC.Properties.Resources.strWrongLanguageUpdateFilePath;
				return false;
			}

			// Unlike the TFTP updates, no CRC check is run here; the file is only tested for
			// existence.
			string strPath = path.Value.ToString();

			if (! File.Exists(strPath))
			{
				deviceAction.Parameters["FeedbackInfoFail"].Value = Siemens.Automation.PMC.Properties.Resources.strFirmwareFileNotFound;
				return false;
			}

			// The whole file is loaded into memory, because the blocks are sliced from this array
			// by position.
			byte[] fwData = System.IO.File.ReadAllBytes(strPath);
			DateTime expireDate = DateTime.Now;
			Register regControlUpdate = this.ddi.Regs[336];
			Register regUpdateData = this.ddi.Regs[257];
			Register regFirmwareUpd = this.ddi.Regs[140];
			Register regFirmwareDBAvail = this.ddi.Regs[141];
			Register regFirmwareStatus = this.ddi.Regs[142];

			// start Module firmware update
			regControlUpdate.OutValueSetUShortSwapped(0, 41);
			// Writing 41 to register 336 announces the module update; the data blocks are only
			// sent after this write is confirmed.
			regControlUpdate.SetRequest = true;

			if (logger.IsDebugEnabled)
				logger.Debug("UpdateModuleFirmware: ControlSlot1SoftwareUpdate set to 41");

			// wait for success
			bool loop = true;
			// The loop checks every 100 ms. It keeps waiting while the set request is still
			// pending or the status is Write_NotSetYet. It leaves on Write_Success and returns
			// false on Write_Failure.
			while (loop)
			{
				Thread.Sleep(100);
				if (regControlUpdate.SetRequest)
				{
					if (logger.IsDebugEnabled)
						logger.Debug("UpdateModuleFirmware: ControlSlot1SoftwareUpdate SetRequest not confirmed");
				}
				else
				{
					switch (regControlUpdate.WriteStatus)
					{
						case WriteStatuses.Write_NotSetYet:
							// yet not set: next loop
							if (logger.IsDebugEnabled)
								logger.Debug("UpdateModuleFirmware: ControlSlot1SoftwareUpdate value Write_NotSetYet");
							break;
						case WriteStatuses.Write_Success:
							if (logger.IsDebugEnabled)
								logger.Debug("UpdateModuleFirmware: ControlSlot1SoftwareUpdate value Write_Success");
							loop = false;
							break;
						case WriteStatuses.Write_Failure:
							logger.Error("UpdateModuleFirmware: ControlSlot1SoftwareUpdate value Write_Failure");
							deviceAction.Parameters["FeedbackInfoFail"].Value = Siemens.Automation.PMC.Properties.Resources.strCommandFailed;
							return false;
					}
				}
			}

			// Use reduced Communication timeout while sending becuse slow communication can make all this stuff very slowly
			ddi.P.Config.Ta = 0;

			// set initial vars:
			int reqMaxSize = 16384; // defined in PAC 2200 firmware
			int reqDefaultSlice = 239; // Size of Payload (without Header)
			// 16384 % 239 is 132, so the last slice of each 16 KiB chunk carries 132 bytes instead
			// of 239.
			int payloadRest = reqMaxSize % reqDefaultSlice; // Last Payload
			// Only whole 16 KiB chunks are counted. For a 40000-byte file this is 2, and a file
			// under 16384 bytes gives 0, so no block is sent at all.
			int chunkCount = fwData.Length / reqMaxSize; // full 16K chunks
			int chunkStart = 1;
			// 16384 / 239 is 68, plus one for the 132-byte rest, gives 69 slices per chunk. Two
			// chunks give blockCount 138.
			int blockCount = (16384 / reqDefaultSlice + 1) * chunkCount; // slices per 16K chunk
			int blockNumber = 0;
			int chunkPos = 0;
			int unsuccessfulWrites = 0;
			int payloadCurrent = 0;

			// The transfer stops when every block has been sent or after four failed writes in a
			// row.
			while (blockNumber < blockCount && unsuccessfulWrites < 4)
			{

				/* Which payload size? */
				int filePos = fwData.Length - (chunkStart * reqMaxSize) + chunkPos;
				// filePos counts chunks back from the end of the file. With chunkStart 1 the chunk
				// covers the last 16384 bytes, and with chunkStart 2 it covers the 16384 bytes
				// before those. A slice is 239 bytes while more than 239 bytes of the chunk
				// remain, otherwise it is the 132-byte rest.
				if ((reqMaxSize - chunkPos) > reqDefaultSlice)
				{
					payloadCurrent = reqDefaultSlice;
				} else {
					payloadCurrent = payloadRest;
				}
				if (logger.IsDebugEnabled)
				{
					StringBuilder msg = new StringBuilder();
					msg.AppendFormat("UpdateModuleFirmware: chunkCount: {0} ## blocknumber: {1} ## offset: {2} ## filepos: {3} ## blocklength: {4}", chunkStart, (blockNumber + 1), chunkPos, filePos, payloadCurrent);
					logger.Debug(msg.ToString());
				}

				//Put firmware chunk to the device
				regUpdateData.OutValueSetUShort(0, (ushort)(blockNumber));
				// Each frame carries the block number at offset 0, the total block count at 2, the
				// payload length in one byte at 4, and the data from offset 5. A length of at most
				// 239 fits that byte.
				regUpdateData.OutValueSetUShort(2, (ushort)(blockCount));
				regUpdateData.OutValue[4] = (byte)(payloadCurrent);
				regUpdateData.OutValuememcpy(5, fwData, filePos, payloadCurrent);
				regUpdateData.SetRequest = true;

				if (logger.IsDebugEnabled)
				{
					logger.Debug("UpdateModuleFirmware: Slot1FirmwareUpdData: SetRequest.");
				}

				// wait for SetRequest ok
				bool write_once_loop = false;
				loop = true;
				// Each block gets up to 120 seconds to be confirmed. A timeout leaves
				// write_once_loop false and counts as a failed write.
				expireDate = DateTime.Now.AddSeconds(120);

				while ((loop) && (DateTime.Now < (expireDate)))
				{
					Thread.Sleep(5);
					// SetRequest going back to false marks the write as handled; WriteStatus then
					// tells whether it succeeded.
					if (!regUpdateData.SetRequest)
					{
						if (logger.IsDebugEnabled)
						{
							logger.Debug("UpdateModuleFirmware: Slot1FirmwareUpdData: Request confirmed.");
						}
						switch (regUpdateData.WriteStatus)
						{
							case WriteStatuses.Write_NotSetYet:
								// yet not set: next loop
								if (logger.IsDebugEnabled)
								{
									logger.Debug("UpdateModuleFirmware: Slot1FirmwareUpdData: Write_NotSetYet.");
								}
								break;
							case WriteStatuses.Write_Success:
								unsuccessfulWrites = 0;
								write_once_loop = true;
								loop = false;
								if (logger.IsDebugEnabled)
								{
									logger.Debug("UpdateModuleFirmware: Slot1FirmwareUpdData: Write_Success.");
								}
								break;
							case WriteStatuses.Write_Failure:
								write_once_loop = false;
								loop = false;
								logger.Error("UpdateModuleFirmware: Slot1FirmwareUpdData: Write_Failure.");
								break;
						}
					}
				}
				// send failed:
				if (! write_once_loop)
				{
					// blockNumber and chunkPos are not advanced on failure, so the next pass
					// resends the same block. A success resets the counter to 0.
					unsuccessfulWrites ++;
					logger.Error("UpdateModuleFirmware: Slot1FirmwareUpdData: unsuccessfulWrites: " + unsuccessfulWrites);
				}
				else
				{
					// initiate data fetch:
					DateTime startExpireDate = DateTime.Now.AddSeconds(450);
					bool fetch = false;

					// get update status data
					regFirmwareUpd.GetRequest = true;
					// All three status registers are requested with ValueSet cleared, so only
					// replies that arrive after this block was written are evaluated.
					regFirmwareUpd.ValueSet = false;
					regFirmwareDBAvail.GetRequest = true;
					regFirmwareDBAvail.ValueSet = false;
					regFirmwareStatus.GetRequest = true;
					regFirmwareStatus.ValueSet = false;

					if (logger.IsDebugEnabled)
					{
						logger.Debug("UpdateModuleFirmware: BitXSlot1Firmware status: GetRequest");
					}

					// wait for success
					while ((!fetch) && ((DateTime.Now) < startExpireDate))
					{
						Thread.Sleep(5);
						// The status is evaluated only once all three registers have answered.
						if ((regFirmwareUpd.ValueSet) && (regFirmwareDBAvail.ValueSet) && (regFirmwareStatus.ValueSet))
						{
							if (logger.IsDebugEnabled)
							{
								logger.Debug("UpdateModuleFirmware: BitXSlot1Firmware status: Request confirmed.");
							}
							// A cleared DB-available byte means the module has taken the block, so
							// the next block may be sent.
							if (regFirmwareDBAvail.Value[0] == 0)
							{
								// next block requested
								if (logger.IsDebugEnabled)
								{
									logger.Debug("UpdateModuleFirmware: Bit3Slot1FirmwareDBAvail: cleared. --> Data fetched.");
								}
								fetch = true;
							}
							// A cleared update byte means the module ended the update. Ta is
							// restored before returning false.
							if (regFirmwareUpd.Value[0] == 0)
							{
								ddi.P.Config.Ta = 100;
								// aborted
								if (logger.IsDebugEnabled)
								{
									logger.Debug("UpdateModuleFirmware: Bit2Slot1FirmwareUpd: cleared. --> cancel by module.");
								}
								deviceAction.Parameters["FeedbackInfoFail"].Value = Siemens.Automation.PMC.Properties.Resources.strCommandFailed;
								return false;
							}
							// When the block is not yet fetched, all three reads are requested
							// again, and the loop keeps polling until the 450-second deadline.
							if (!fetch)
							{
								regFirmwareUpd.GetRequest = true;
								regFirmwareUpd.ValueSet = false;
								regFirmwareDBAvail.GetRequest = true;
								regFirmwareDBAvail.ValueSet = false;
								regFirmwareStatus.GetRequest = true;
								regFirmwareStatus.ValueSet = false;
								if (logger.IsDebugEnabled)
								{
									logger.Debug("UpdateModuleFirmware: BitXSlot1Firmware status: Still not fetched. GetRequest renewed.");
								}
							}
						}
					}
					// If no fetch was seen within 450 seconds, the whole update is aborted rather
					// than the block being retried.
					if (! fetch)
					{
						ddi.P.Config.Ta = 100;
						if (logger.IsDebugEnabled)
						{
							logger.Debug("UpdateModuleFirmware: BitXSlot1Firmware status: Timeout. Data not fetched. --> Abort.");
						}
						deviceAction.Parameters["FeedbackInfoFail"].Value = Siemens.Automation.PMC.Properties.Resources.strActionTimedout;
						return false;
					}

					// Following the next block:
					chunkPos += reqDefaultSlice;
					// After the 69th slice chunkPos reaches 16252 + 239 = 16491, which is over
					// 16384, so it wraps to 0 and the next chunk, one further back in the file,
					// begins.
					if (chunkPos > reqMaxSize)
					{
						chunkPos = 0;
						chunkStart++;

						if (logger.IsDebugEnabled)
						{
							logger.Debug("UpdateModuleFirmware: next chunk.");
						}
					}
					blockNumber++;
				}
			}

			// Ta goes back to 100 here for both the finished and the failed transfer.
			ddi.P.Config.Ta = 100;

			// This case is reached only when the loop stopped after four failed writes in a row.
			if ((blockNumber < blockCount) && (unsuccessfulWrites >= 4))
			{
				logger.Error("UpdateModuleFirmware: cancelled update because of " + unsuccessfulWrites + " unsuccessfulWrites");
				deviceAction.Parameters["FeedbackInfoFail"].Value = Siemens.Automation.PMC.Properties.Resources.strActionTimedout;
				return false;
			}

			if (logger.IsDebugEnabled)
			{
				logger.Debug("UpdateModuleFirmware: All data send. Trying to get slot 1 IM data...");
			}

			// Wait for successfull firmware update in Slot1.
			// depending on the speed of the module, blockCount rounds can take some time.
			// So, let's wait until blockCount * 500ms have passed.
			Thread.Sleep(5000);
			// Register 154 signals that the module update succeeded. Register 282 is requested
			// alongside it, and both must have answered before register 154 is checked.
			Register regFWUpdOk = this.ddi.Regs[154];
			Register regM7Slot1DevFound = this.ddi.Regs[282];
			
			// get expected module data
			regFWUpdOk.GetRequest = true;
			regFWUpdOk.ValueSet = false;
			regM7Slot1DevFound.GetRequest = true;
			regM7Slot1DevFound.ValueSet = false;

			// The deadline is blockCount / 2 seconds, with integer division. For 138 blocks that
			// is 69 seconds after the five-second pause.
			expireDate = DateTime.Now.AddSeconds(blockCount/2);

			while (DateTime.Now < expireDate)
			{
				if (regFWUpdOk.ValueSet && regM7Slot1DevFound.ValueSet)
				{
					// A non-zero first byte in register 154 means success. Otherwise both reads
					// are renewed and checked again every 100 ms.
					if (regFWUpdOk.Value[0] > 0)
					{
						// hurray!
						if (logger.IsDebugEnabled)
						{
							logger.Debug("UpdateModuleFirmware: Slot 1 occupied.");
						}

						return true;
					}
					else
					{
						regFWUpdOk.GetRequest = true;
						regFWUpdOk.ValueSet = false;
						regM7Slot1DevFound.GetRequest = true;
						regM7Slot1DevFound.ValueSet = false;
					}
				}
				Thread.Sleep(100);
			}

			if (logger.IsDebugEnabled)
			{
				logger.Debug("UpdateModuleFirmware: Slot 1 IM data request timeout.");
			}
			deviceAction.Parameters["FeedbackInfoFail"].Value = Siemens.Automation.PMC.Properties.Resources.strActionTimedout;
			// On timeout a fresh read of register 282 is requested before returning.
			ddi.Regs[282].GetRequest = true;
			return false;

		}
		#endregion

		/// <summary>
		/// Starts the TFTP Server in the given directory
		/// </summary>
		/// <param name="path">Directory of the TFTP Server</param>
		/// <returns></returns>
		private bool StartTFTPServer(string path)
		{
			// A running server is stopped first; a new one serves the new directory.
			if (tftpServer != null && tftpServer.IsRunning)
				tftpServer.Stop();

			//Use c:\temp if the given path is empty
			if (path == String.Empty) path = "c:\\temp";

			// The new server serves only the given directory, so the file name sent to the device
			// must be relative to it. Path.GetDirectoryName returns an empty string for a bare
			// file name, which leads to the fallback above.
			tftpServer = new TFTPServer(path);
			tftpServer.Start();

			if (logger.IsDebugEnabled)
				logger.Debug("TFTP Server is started and watch on directory " + path);

			//Wait for connection
			Thread.Sleep(500);

			// The result reflects whether the server is running after a 500 ms pause, not whether
			// a client has connected.
			return tftpServer.IsRunning;
		}

		/// <summary>
		/// Stop the TFTP Server
		/// </summary>
		/// <returns></returns>
		private bool StopTFTPServer()
		{
			// With no server there is nothing to stop, and the method returns true.
			if (tftpServer != null)
			{
				if (tftpServer.IsRunning)
					tftpServer.Stop();

				if (logger.IsDebugEnabled)
					logger.Debug("TFTP Server is stopped");

				//Return the tftp server status
				bool result = !tftpServer.IsRunning;

				// The field is cleared even when the stop did not succeed, so the false result is
				// the only trace of that case.
				tftpServer = null;

				return result;
			}

			return true;
		}

		/// <summary>
		/// Update the Language
		/// </summary>
		/// <param name="deviceAction">Update Language DeviceAction</param>
		/// <returns></returns>
		public bool UpdateLanguage(DeviceAction deviceAction)
		{
			int blocks;
			int remainder;
			int complete;
			
			if (logger.IsDebugEnabled)
				logger.Debug("Language Update called");

			// A missing device interface, and further down a missing file, return false without a
			// feedback message.
			if (ddi == null)
				return false;

			DeviceActionParameter path = null;
			deviceAction.Parameters.TryGetValue("NewFilePath", out path);

			if (path == null || deviceAction.Parameters["NewFilePath"].Value == null)
			{
				deviceAction.Parameters["FeedbackInfoFail"].Value = Siemens.Automation.PMC.Properties.Resources.strWrongLanguageUpdateFilePath;
				return false;
			}

			// A missing NewFilePath entry or a null value is reported with the language path
			// message before the file is read.
			string strPath = path.Value.ToString();
			
			if (! File.Exists(strPath))
			{
				return false;
			}

			byte[] fwData = System.IO.File.ReadAllBytes(strPath);
			// One block per started 64 bytes: 130 bytes gives 3 blocks, 128 bytes gives 2.
			blocks = (fwData.Length + 63) / 64;
			
			// The total block count goes to offset 2 of the outgoing frame once, and stays there
			// for every block sent in the loop.
			ddi.Regs[258].OutValueSetUShortSwapped(2, (ushort)blocks);
			// The first four bytes of the register's read value are zeroed. The wait loop after
			// the transfer reads the block number and count from offsets 0 and 2.
			ddi.Regs[258].Value[0] = 0;
			ddi.Regs[258].Value[1] = 0;
			ddi.Regs[258].Value[2] = 0;
			ddi.Regs[258].Value[3] = 0;

			// Use reduced Communication timeout while sending becuse slow communication can make all this stuff very slowly
			ddi.P.Config.Ta = 0;

			// Pause to give the communication a chance since if big
			// firmware is written this seems to be a problem
			ddi.P.Pause();
			// The wait for the pause to take effect lasts up to five seconds, checking every 100
			// ms. The transfer starts after that time even if Paused never became true.
			DateTime pauseExpireDate = DateTime.Now.AddSeconds(5);
			while (DateTime.Now < (pauseExpireDate))
			{
				if (ddi.P.Paused) break;
				Thread.Sleep(100);
			}

			complete = 0;
			// For 130 bytes, the loop sends blocks 0, 1 and 2 carrying 64, 64 and 2 bytes.
			for (int i = 0; i < fwData.Length; i += 64)
			{
				remainder = fwData.Length - i;
				if (remainder > 64)
					remainder = 64;

				// Each frame carries the running block index at offset 0, the payload length at 4
				// and up to 64 data bytes from offset 6.
				ddi.Regs[258].OutValueSetUShortSwapped(0, (ushort)(complete++));
				ddi.Regs[258].OutValueSetUShortSwapped(4, (ushort)remainder);
				ddi.Regs[258].OutValuememcpy(6, fwData, i, remainder);
				// A short last block is padded with zeros to 64 bytes, so no bytes from the
				// previous block remain in the frame. For the 2-byte block, bytes 8 to 69 are
				// zeroed.
				if (remainder < 64)
				{
					for (int j = remainder; j < 64; j++)
						ddi.Regs[258].OutValue[6+j] = 0;
				}
				ddi.Regs[258].SetRequest = true;
				
				//send language chunk and no poll!
				ddi.UpdateLanguagePackage();
			}

			//go back to default and Poll
			ddi.P.Resume();
			
			
			// The wait allows blocks / 2 seconds with integer division, checking every 500 ms. For
			// 3 blocks that is 1 second.
			DateTime languageUpdateExpiredate = DateTime.Now.AddSeconds(blocks/2);
			while (DateTime.Now < languageUpdateExpiredate)
			{
				int blockNum = ddi.Regs[258].ushortValue(0);
				int blockCnt = ddi.Regs[258].ushortValue(2);

				// The loop treats a non-zero count at offset 2 of the read value as an error reply
				// from the device.
				if (blockCnt > 0)
				{
					// error
					deviceAction.Parameters["FeedbackInfoFail"].Value = Siemens.Automation.PMC.Properties.Resources.strCommandFailed;
					ddi.P.Config.Ta = 100;
					return false;
				}

				// The update counts as done when the block number the device reports equals the
				// number of blocks sent. Register 275 is then re-read.
				if (blockNum == blocks)
				{
					// hurray!
					ddi.Regs[275].GetRequest = true;

					ddi.P.Config.Ta = 100;
					return true;
				}

				Thread.Sleep(500);
			}

			// timeout
			deviceAction.Parameters["FeedbackInfoFail"].Value = Siemens.Automation.PMC.Properties.Resources.strActionTimedout;
			// Register 275 is re-read and Ta restored on timeout as well as on success.
			ddi.Regs[275].GetRequest = true;
			ddi.P.Config.Ta = 100;
			return false;
		}

		/// <summary>
		/// Reset the Password
		/// </summary>
		/// <param name="deviceAction">PasswordReset DeviceAction</param>
		/// <returns></returns>
		private bool ResetPassword(DeviceAction deviceAction)
		{
			if (ddi == null)
				return false;

			// Returns false when ConfigMenuIsActive reports true, before any password register is
			// written.
			if (ConfigMenuIsActive(deviceAction))
				return false;

			// Chech only role password.
			if (deviceAction.Parameters["Password"].Value == null)
			{
				deviceAction.Parameters["FeedbackInfoFail"].Value = Siemens.Automation.PMC.Properties.Resources.strWrongPassword;
				return false;
			}

			// Convert.ToUInt16 throws for values outside 0 to 65535 or for text that is not a
			// number. NewPassword is not checked for null before conversion.
			ddi.Regs[327].Setd(Convert.ToUInt16(deviceAction.Parameters["Password"].Value));
			ddi.Regs[328].Setd(Convert.ToUInt16(deviceAction.Parameters["NewPassword"].Value));
			//For Password update the old Pw is optional - new password has to be set if optional is not used
			if (ddi.Regs[266].ValueValid())
				ddi.Regs[329].Setd(ddi.Regs[266].dValue());
			else
				ddi.Regs[329].Setd(0);
			
			// The result and any feedback text come from CommandAwaitFeedback, which is given
			// register 328, the new-password register.
			return CommandAwaitFeedback(deviceAction, ddi.Regs[328]);
		}

		#endregion
	}
}
