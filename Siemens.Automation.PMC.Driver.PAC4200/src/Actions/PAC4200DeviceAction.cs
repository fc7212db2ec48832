/*
 * Talks to a PAC4200 device over Modbus: the base action opens a TCP, RTU or serial-gateway link,
 * checks the device identity and the modules in its two slots, handles the write password and
 * writes registers, and four subclasses override Execute on top of it. EstablishCommunication has
 * to run first, because it creates the Master and the ModbusRequestProcessor that the later calls
 * use. DeviceValidation and CheckPasswordRequirement fill shared state, CommunicationState and
 * PasswordProtected, and SendToDevice reads PasswordProtected to pick a plain or a
 * password-carrying write. The subclasses send a firmware file in numbered blocks followed by a
 * start command, write single constant registers, or read slot data and then write every writable
 * parameter.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using log4net;
using Siemens.Automation.PMC.Base.Datatypes.Drivers;
using Siemens.Automation.PMC.Base.Datatypes.Enums.DeviceActions;
using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus;
using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.Tcp;
using Siemens.Automation.PMC.Base.Driver.Util.DeviceActions;
using Siemens.Automation.PMC.Base.InterfacesPure;
using Siemens.Automation.PMC.Base.Properties;
using Siemens.Automation.PMC.Base.Util;
using Siemens.Automation.PMC.Driver.PAC4200.Actions.CustomModbusFunctions;
using Siemens.Automation.PMC.Properties;
using CommunicationType = Siemens.Automation.PMC.Base.Properties.CommunicationType;
using SerialProtocol = Siemens.Automation.PMC.Base.Properties.SerialProtocolType;

namespace Siemens.Automation.PMC.Driver.PAC4200.Actions
{
    /// <summary>
    /// defines a device specific action
    /// </summary>
    public class PAC4200DeviceAction : DeviceAction
    {
        #region Plain vanilla stuff

        #region Properties
        /// <summary>
        /// Created in EstablishCommunication around the new Master; PasswordValidation stores the
        /// accepted password on it and DownloadConfigurationAction sends its requests through it,
        /// so both need EstablishCommunication to have succeeded first.
        /// </summary>
        public PAC4200ModbusRequestProcessor ModbusRequestProcessor { get; set; }
        #endregion

        // enhanced c'tors only, overriden constructors from base class
        #region Constructors 
        /// <summary>
        /// Initializes a new instance of the <see cref="PAC4200DeviceAction"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="localizedName">Name of the localized.</param>
        /// <param name="menuName">Name of the menu.</param>
        /// <param name="type">The type.</param>
        /// <param name="timeout">The timeout.</param>
        public PAC4200DeviceAction(string name, string localizedName, string menuName, DeviceActionTypeEnum type, TimeSpan timeout)
            : base(name, localizedName, menuName, type, timeout)
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PAC4200DeviceAction"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="localizedName">Name of the localized.</param>
        /// <param name="menuName">Name of the menu.</param>
        /// <param name="type">The type.</param>
        public PAC4200DeviceAction(string name, string localizedName, string menuName, DeviceActionTypeEnum type)
            : base(name, localizedName, menuName, type)
        {

        }
        #endregion

        #region Interface implementation

        /// <summary>
        /// Establishes the communication.
        /// </summary>
        /// <returns></returns>
        public override bool EstablishCommunication()
        {
            // Any interface and protocol combination not handled here returns false before
            // Transport, Master or ModbusRequestProcessor are assigned, so their previous values
            // stay in place.
            switch (CommunicationType)
            {
                case CommunicationType.Tcp:
                    switch (EthernetInterface.Protocol)
                    {
                        case EthernetProtocol.ModbusTcp:
                            // The TCP path addresses this fixed unit id, while both serial paths
                            // take the unit address from the RS485 settings.
                            byte unitId = 247;

                            Transport = ModbusFactory.CreateModbusTcpTransport(EthernetInterface.IPAddress, EthernetInterface.Port);
                            // The cast requires the factory to return a ModbusTcpTransport; any
                            // other type would throw InvalidCastException here.
                            Master = new PAC4200ModbusTcpMaster(unitId, (ModbusTcpTransport)Transport);
                            break;

                        default:
                            return false;
                    }
                    break;
                case CommunicationType.Serial:
                    switch (RS485Interface.Protocol)
                    {
                        case SerialProtocol.ModbusRTU:

                            // Only the transport differs between the two branches; both wrap it in
                            // the same serial master with the configured address cast to a byte.
                            if (RS485Interface.ComPort == null)
                            {
                                // Use Ethernet-Interface with PAC4200 serial gateway
                                Transport = ModbusFactory.CreateModbusPac4200GatewayTransport(RS485Interface.IPAddressSerialGateway, RS485Interface.PortSerialGateway);
                                Master = new PAC4200ModbusSerialMaster((byte)RS485Interface.Address, Transport);
                            }
                            else
                            {
                                // Use R5232 interface with external converter
                                Transport = ModbusFactory.CreateModbusRtuTransport(RS485Interface.ComPort, RS485Interface.BaudRate, RS485Interface.Parity, RS485Interface.DataBits, RS485Interface.StopBits);
                                Master = new PAC4200ModbusSerialMaster((byte)RS485Interface.Address, Transport);
                            }
                            break;
                        default:
                            return false;
                    }
                    break;
                default:
                    return false;
            }

            // Reached only after a supported path has assigned Master, so the processor wraps the
            // master created in this call.
            ModbusRequestProcessor = new PAC4200ModbusRequestProcessor(Master);
            

            return true;
        }

        /// <summary>
        /// check device-specific things
        /// </summary>
        /// <returns></returns>
        public override bool DeviceValidation()
        {
            // The state of this call becomes CommunicationState, and only a Finished call goes on;
            // entry 1 of the result is the code compared below.
            var response = Master.ReadDeviceIdentification(0, 0);
            CommunicationState = response.CallState;

			if (response.CallState != CallStateEnum.Finished)
            {
                return false;
            }

			var prodCodeValue = false;
			// prodCodeValue turns true on any mismatch with these expected bytes.
			var testing = new byte[] { 80, 65, 67, 52, 50, 48, 48 };

            // A code of another length than the seven bytes is another device; one of seven bytes
            // is compared byte by byte.
            if (response.Result[1].Length != testing.Length)
            {
                prodCodeValue = true;
            }
            // The !prodCodeValue guard skips the loop when the length check already failed, so a
            // shorter code is never indexed past its end.
            for (int i = 0; !prodCodeValue && i < testing.Length; i++)
			{
				if (testing[i] != (response.Result[1])[i])
				{
					prodCodeValue = true;
				    break;
				}
			}

			// A mismatch ends validation with WrongDeviceIdentification before any slot is read.
			if (prodCodeValue)
			{
				CommunicationState = CallStateEnum.WrongDeviceIdentification;
				return false;
			}

			DialogResult errorConfigurationDialog = DialogResult.Yes;

            IM0Data im0SlotOne;
            IM0Data im0SlotTwo;

            // Each slot gives 1 or 2 for the two recognised modules, 0 when its IM0 block couldn't
            // be read, and -1 for any other module; the IM0 data is kept for the message text.
            var slot1 = GetPluggedModule(1, out im0SlotOne);
            var slot2 = GetPluggedModule(2, out im0SlotTwo);

            // Both entries must be PluggedModule instances, since as yields null otherwise and the
            // comparisons below dereference them.
            PluggedModule previewValueSlotOne = ParameterSet["Slot1_PluggedModule"] as PluggedModule;
            PluggedModule previewValueSlotTwo = ParameterSet["Slot2_PluggedModule"] as PluggedModule;
            
            // Two non-zero results, -1 included, end validation; for example slot1 = 1 and slot2 =
            // -1 stops here with ErrorInConfigurationCheck.
            if (slot1 != 0 && slot2 != 0)
            {
                CommunicationState = CallStateEnum.ErrorInConfigurationCheck;
                return false;
            }
            
            StringBuilder sbErrorConfiguration = null;
            
            // The builder is created only when at least one slot differs from its configured
            // value, and its null state later decides whether the user is asked.
            if ((int)previewValueSlotOne.Value != slot1 || (int)previewValueSlotTwo.Value != slot2)
            {
                sbErrorConfiguration = new StringBuilder(2000);
            }
            
            string question = "";
            if ((int)previewValueSlotOne.Value != slot1)
            {
                // Example: configured 0 and read 2 lands here, naming the found module via
                // ConvertToString and adding its IM0 text; configured 1 and read 0 takes the next
                // branch, which adds no IM0 text because that data is null.
                if (slot1 > 0)//modul(e) is/are plugged and must not be the one expected
                {
                    sbErrorConfiguration.AppendFormat(Resources.strModulePluggedInSlot, Device.Name, previewValueSlotOne.ConvertToString(slot1), 1);
                    sbErrorConfiguration.AppendFormat("\r\n\r\n{0}\r\n", im0SlotOne.ToString());
                }
                else if (slot1 == 0)//no module plugged
                {
                    sbErrorConfiguration.AppendFormat(Resources.strModuleNotPlugged, Device.Name, 1);
                }
                else//some other module plugged
                {
                    // Here the IM0 block was read but held neither known code, so its text is
                    // shown to identify the module.
                    sbErrorConfiguration.AppendFormat(Resources.strModulePluggedUnknown, Device.Name, 1);
                    sbErrorConfiguration.AppendFormat("\r\n\r\n{0}\r\n", im0SlotOne.ToString());
                }
            }

            if ((int)previewValueSlotTwo.Value != slot2)
            {
                // Same three cases as slot 1, reported with slot number 2.
                if (slot2 > 0)//modul(e) is/are plugged and must not be the one expected
                {
                    sbErrorConfiguration.AppendFormat(Resources.strModulePluggedInSlot, Device.Name, previewValueSlotOne.ConvertToString(slot2), 2);
                    sbErrorConfiguration.AppendFormat("\r\n\r\n{0}\r\n", im0SlotTwo.ToString());
                }
                else if (slot2 == 0)//no module plugged
                {
                    sbErrorConfiguration.AppendFormat(Resources.strModuleNotPlugged, Device.Name, 2);
                }
                else//some other module plugged
                {
                    sbErrorConfiguration.AppendFormat(Resources.strModulePluggedUnknown, Device.Name, 2);
                    sbErrorConfiguration.AppendFormat("\r\n\r\n{0}\r\n", im0SlotTwo.ToString());
                }
            }

            if (sbErrorConfiguration != null)
            {
                sbErrorConfiguration.AppendFormat(Resources.strModifyConfigurationDecision, LocalizedName);
                question = string.Format(Resources.strDifferentConfigurationsQuestion, Device.Name, Name);
                // Blocks until the user answers; Yes stores the read slot values so the
                // configuration follows the device, No ends validation and leaves the
                // configuration as it was.
                errorConfigurationDialog = PmcMessageBox.Show(question, sbErrorConfiguration.ToString(), PmcMessageBoxButton.Yes | PmcMessageBoxButton.No);

			    if (errorConfigurationDialog == DialogResult.Yes)
			    {
                    // save new read values 
                    ParameterSet["Slot1_PluggedModule"].SetValue(slot1);
				    ParameterSet["Slot2_PluggedModule"].SetValue(slot2); 
			    }
			    else
			    {
                    CommunicationState = CallStateEnum.UserLetDeviceConfigurationUntouched;
				    return false;
                }
			}

            // Reached only when identity and slots passed or the user accepted the read values;
            // this read sets CommunicationState again, while validation returns true either way.
            ReadProfibusData();

			return true;
        }

		private bool ModuleIsPresent(ushort address)
		{
            //VEXT does not support the PresenceAddresses as defined in the *.dxd file, so we return always true.
            return true;
		}

		/// <summary>
		/// Reads the 27-register IM0 block at im0Address and parses it with IM0Data; a failed read
		/// sets CommunicationState to that state and returns null for both the string and the data.
		/// </summary>
		private string GetMLFB(ushort modulePresentAddress, ushort im0Address, out IM0Data data)
		{
			if (ModuleIsPresent(modulePresentAddress))
			{
				var response = Master.ReadHoldingRegisters(im0Address, 27);
				CommunicationState = response.CallState;
				if (CommunicationState != CallStateEnum.Finished)
				{
					data = null;
					return null;
				}

				data = new IM0Data(response.Result, ParameterSet);
				return data.MLFB;
			}

            data = null;
            return null;
		}

		/// <summary>
		/// return the type of the module plugged in the slot.
		/// </summary>
		/// <param name="slotNumber">slot number [1;2]</param>
		/// <returns>module type [-1; 0; 1; 2]</returns>
        private int GetPluggedModule(int slotNumber, out IM0Data data)
		{
		    // data starts null, so a slot number other than 1 or 2 skips both reads and falls
		    // through to 0.
		    data = null;
			string mlfb = null;

			if (slotNumber == 1)
			{
                // The two IM0 blocks start at 64117 and 64144, exactly 27 registers apart, the
                // length read by GetMLFB, so they lie back to back.
                mlfb = GetMLFB(117, 64117, out data);
			}
			else if (slotNumber == 2)
			{
                mlfb = GetMLFB(119, 64144, out data);
			}

			// Matches are exact string compares; a failed read leaves data null and gives 0, the
			// same result as an empty slot.
			if (mlfb == "7KM9300-0AM00-0AA0")
			{
				return 1;
			}
			else if (mlfb == "7KM9300-0AB00-0AA0")
			{
				return 2;
			}
            else if (data == null)
            {
                return 0;
            }

		    // Reached when IM0 data was read but its MLFB matched neither known code.
		    return -1;
		}
				
		public override bool PasswordValidation(string enteredPassword)
        {
		    // Null or empty input is refused without touching CommunicationState; only the parse
		    // failure below records PasswordRejected.
		    if (enteredPassword == null || enteredPassword == string.Empty) return false;

            // Only numeric passwords in 0..65535 reach the device; any other is rejected as the
            // device rejects a wrong one.
            ushort password;
            // For example "12345" parses, while "-1", "65536" or "12a" fail TryParse.
            if (!ushort.TryParse(enteredPassword, out password))
            {
                CommunicationState = CallStateEnum.PasswordRejected;
                return false;
            }
            // The write carries two registers, a zero followed by the password, and the password
            // value is also passed as the third argument.
            ushort[] value = { 0, password };
        	var amount = value[1];

            // The cast throws if Master doesn't implement IPAC4200CustomMaster; only the three
            // states below count as rejection, so any other state still accepts the password.
            var response = ((IPAC4200CustomMaster)Master).WriteMultipleRegistersWithPassword(65294, value, amount);

            if (response.CallState == CallStateEnum.ModbusException
                || response.CallState == CallStateEnum.Timeout
                || response.CallState == CallStateEnum.CorruptedDataReceived)
            {
                CommunicationState = CallStateEnum.PasswordRejected;
                return false;
            }

            // On success CommunicationState is left as it was and the password is kept on the
            // request processor.
            ModbusRequestProcessor.CurrentPassword = password;
            return true;
        }
                
        public override bool CheckPasswordRequirement()
        {
            // Reads two registers and requires exactly two back; a failed read or a wrong length
            // leaves PasswordProtected unchanged.
            var response = Master.ReadHoldingRegisters(63009, 2);
            CommunicationState = response.CallState;
		    if (CommunicationState != CallStateEnum.Finished)
		    {
		        return false;
		    }

		    if (response.Result.Length != 2)
		    {
                CommunicationState = CallStateEnum.WrongDataLength;
		        return false;
		    }
            
            // Only the second register decides: any non-zero value means protected, so [0, 1]
            // gives true and [5, 0] gives false; SendToDevice and DownloadConfigurationAction then
            // switch to password-carrying writes.
            PasswordProtected = Convert.ToBoolean(response.Result[1]);
            return true;
        }
        
        public override bool SendToDevice(ushort address, ushort value)
        {
            IModbusResponse response = null;
            // With protection on, the value is wrapped in a one-element array and sent with the
            // password-carrying write, whose third argument is Device.Password converted to
            // ushort, and Convert throws if it can't be converted; otherwise a plain
            // single-register write is used.
            if (PasswordProtected)
            {
                ushort[] data = {value};
                var length = Convert.ToUInt16(Device.Password);
                response = ((IPAC4200CustomMaster)Master).WriteMultipleRegistersWithPassword(address, data, length);
            }
            else
            {
                response = Master.WriteSingleRegister(address, value);
            }

            // The state stays in CommunicationState for callers, and only Finished counts as
            // success.
            CommunicationState = response.CallState;
            return CommunicationState == CallStateEnum.Finished;
        }

        public override bool SendToDevice(ushort address, ushort[] data)
        {
            IModbusResponse response = null;
            // Same choice as the single-value overload, but without protection the whole array
            // goes out as one multiple-register write.
            if (PasswordProtected)
            {
                var length = Convert.ToUInt16(Device.Password);
                response = ((IPAC4200CustomMaster)Master).WriteMultipleRegistersWithPassword(address, data, length);
            }
            else
            {
                response = Master.WriteMultipleRegisters(address, data);
            }

            CommunicationState = response.CallState;
            return CommunicationState == CallStateEnum.Finished;
        }

		private int ReadProfibusData()
		{
            var dpAddress = 61001;	// 0xEE49
		    var dpRelevantLength = 101;	// 202 bytes/2 = 101 registers
			var response = Master.ReadHoldingRegisters((ushort)dpAddress, (ushort)dpRelevantLength);
			CommunicationState = response.CallState;
			if (CommunicationState != CallStateEnum.Finished)
			{
				return 0;
			}

			// The register words become a byte array, and the copy takes 42 bytes from 162 - 2 =
			// 160, bytes 160 to 201, which end exactly at the last of the 202 bytes read; a
			// shorter array would make Array.Copy throw.
			var data = Property.TransportValueToCrumbs(response.Result);
			var dpStatusDataArray = new byte[42];
            const int offsetSlot1Status = 162;
            Array.Copy(data, (offsetSlot1Status - 2), dpStatusDataArray, 0, 42);
            var status = Property.CrumbsToText(dpStatusDataArray);

			return 0x7E;
		}

        #endregion

        #endregion

    }


    #region Update Bootloader Firmware Action

    /// <summary>
    /// Uploads a firmware file in numbered blocks of up to 239 data bytes, then writes
    /// updateCommand; the file check is virtual so a derived action can replace it.
    /// </summary>
    class UpdateBootloaderFirmwareAction : PAC4200DeviceAction
    {
        /// <summary>
        /// One logger per class, named after the declaring type that reflection finds while the
        /// static field is initialised.
        /// </summary>
        public static readonly ILog logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Protected so derived actions can target other registers; each address is written with
        /// one subtracted, so blocks go to 61201 and the command to 65305.
        /// </summary>
        protected int storageAddress = 61202;
        protected int commandAddress = 65306;
        protected ushort updateCommand = 50087;        

        byte[] versionBefore;
        byte[] versionAfter;
        
        public UpdateBootloaderFirmwareAction(string name, string localizedName, string menuName, DeviceActionTypeEnum type)
            : base(name, localizedName, menuName, type)
        {
        }

        public UpdateBootloaderFirmwareAction(string name, string localizedName, string menuName, DeviceActionTypeEnum type, TimeSpan timeout)
            : base(name, localizedName, menuName, type, timeout)
        {
        }

        public override bool Execute()
        {
            DeviceActionParameter dap = null;
            Parameters.TryGetValue("NewFilePath", out dap);
            
            // TryGetValue tolerates a missing key and the short circuit keeps the indexer from
            // being reached then; the FeedbackInfoFail entry must exist for every failure message.
            if (dap == null || Parameters["NewFilePath"].Value == null)
            {
                Parameters["FeedbackInfoFail"].Value = Resources.strWrongFirmwareUpdateFilePath;
                return false;
            }

            var fileSource = dap.Value.ToString();
            if (!File.Exists(fileSource))
            {
                Parameters["FeedbackInfoFail"].Value = Resources.strFirmwareFileNotFound;
                return false;
            }

            // IsFileValid sets its own failure text, so nothing is set here.
            if (!IsFileValid(fileSource))
            {
                return false;
            }

            var firmBin = File.ReadAllBytes(fileSource);
            // For example a 1000-byte file gives 5 blocks: four full ones of 239 bytes and a last
            // one of 44.
            var numberOfBlocks = GetNumberOfFirmwareFileBlocks(firmBin.Length);

            StringBuilder sbLog;
            if (logger.IsInfoEnabled)
            {
                sbLog = new StringBuilder("Device Firmware Update: blocks to write: ");
                sbLog.Append(numberOfBlocks);
                logger.Info(sbLog.ToString());
            }

            ushort currentBlockNum = 0x0000;
            // langBinOffset is the file offset where the current block's data starts; it grows by
            // 239 per block, in step with currentBlockNum.
            int langBinOffset = 0;
            var dataBlock = new ushort[122];
                        
            // An empty file that passes the check gives 0 blocks, so no block is written and only
            // the start command is sent.
            while (currentBlockNum < numberOfBlocks)
            {
                // clear the buffer from old data
                Array.Clear(dataBlock, 0, dataBlock.Length);

                dataBlock = CreateDataBlock(numberOfBlocks, currentBlockNum, langBinOffset, firmBin);

                if (logger.IsInfoEnabled)
                {
                    sbLog = new StringBuilder("Device Firmware Update: writing block #");
                    sbLog.Append(currentBlockNum+1);
                    sbLog.Append(" of ");
                    sbLog.Append(numberOfBlocks);
                    sbLog.Append(" blocks.");
                    logger.Info(sbLog.ToString());
                }
                // Blocks go out in order, and the first failed write ends the upload with false,
                // so the start command is never sent and CommunicationState keeps the failed
                // state.
                if (!SendToDevice(Convert.ToUInt16(storageAddress - 1), dataBlock)) return false;

                if (logger.IsInfoEnabled)
                {
                    sbLog = new StringBuilder("Device Firmware Update: Current block #");
                    sbLog.Append(currentBlockNum+1);
                    sbLog.Append(" call state: ");
                    logger.Info(sbLog.ToString());
                }

                langBinOffset += 239;
                currentBlockNum += 1;
            }

            // command to start the update of the device
            var dataCommand = new ushort[1] { updateCommand };
            // at this time the device is probably busy copying the data, so give it a break..
            Thread.Sleep(1500);
            // Sent only after every block succeeded and the pause has passed; its result is the
            // action's result.
            if (!SendToDevice(Convert.ToUInt16(commandAddress - 1), dataCommand)) return false;

            return true;
        }
        
        protected virtual bool IsFileValid(string fileSource)
        {
            // The default check is the CRC32-based bootloader validation; on failure it fills
            // FeedbackInfoFail so Execute only has to return false.
            if (Siemens.Automation.PMC.Base.Util.PmcCrc32.IsBootloaderFileValid(fileSource))
                return true;
            Parameters["FeedbackInfoFail"].Value = Resources.strBootloaderCIsNotValid;
            return false;
        }

        /// <summary>
        /// Get number of full data blocks transmitted to the device (size of a block approx. 240 Bytes)
        /// </summary>
        /// <param name="fileLength"></param>
        /// <returns></returns>
        private ushort GetNumberOfFirmwareFileBlocks(int fileLength)
        {
            // Ceiling division by 239: 478 bytes give 2 blocks, 479 give 3 and 0 give 0.
            var blockDataLength = 239;
            var missingBytes = 0;
            
            if ((fileLength % blockDataLength) > 0)
            {
                missingBytes = 1;
            }
            return (ushort)((fileLength / blockDataLength) + missingBytes);            
        }

        private ushort[] CreateDataBlock(ushort numberOfBlocks, ushort currentBlockNum, int langBinOffset, byte[] firmBin)
        {
            // Builds one 122-word request: word 0 is the block index, word 1 the block count, word
            // 2 holds the data length in its high byte and the first data byte in its low byte,
            // and words 3 to 121 hold the remaining bytes two per word, earlier byte high; words
            // past the data stay zero because the array is new for each call.
            var dataBlock = new ushort[122];
            bool lastBlock = false;

            // check if this is the last block (is it?)
            if (currentBlockNum == (numberOfBlocks - 1))
            {
                lastBlock = true;
            }

            //add block number and number of blocks to data block
            dataBlock[0] = currentBlockNum;
            dataBlock[1] = numberOfBlocks;

            //add binary data size to data block.
            int txLength = firmBin.Length - langBinOffset;

            // Capped at 239, so only the last block can be shorter, since every earlier block
            // still has more than 239 bytes left.
            if (txLength > 239)
            {
                txLength = 239;
            }

            // For example a full block whose first byte is 5 gives 239 * 256 + 5 = 61189; the
            // largest value, 239 * 256 + 255 = 61439, still fits a ushort.
            dataBlock[2] = Convert.ToUInt16(txLength * 256 + firmBin[langBinOffset]);       //size + first byte

            int counterBytes, binItem, nextItem;

            if (!lastBlock)
            {
                // A full block has 238 bytes after the first, taken as 119 pairs with counterBytes
                // 1, 3, ... 237, which fills words 3 to 121 exactly.
                counterBytes = 1;
                binItem = 3;    //this is the first data item

                // loop to combine the data bytes to ushort values
                while (binItem < dataBlock.Length && counterBytes < txLength)
                {

                    nextItem = langBinOffset + counterBytes;

                    dataBlock[binItem] = Convert.ToUInt16(firmBin[nextItem] * 256 | firmBin[(nextItem + 1)]);
                    binItem++;
                    counterBytes += 2;
                }

            }
            else
            {
                // last block might have an odd amount of data so we need to get all of it, first byte and last byte might not be together as
                // a UINT16 value!!
                counterBytes = 1;
                // A last block of a single byte never enters the loop and carries its data only in
                // word 2.
                binItem = 3;    //this is the first data item

                // loop to combine the data bytes to ushort values
                while (binItem < dataBlock.Length && counterBytes < txLength)
                {
                    // An odd length leaves an even count after the first byte, so the bytes pair
                    // up exactly; 45 bytes give 22 full words.
                    if (txLength % 2 != 0)  //txLength is odd
                    {
                        nextItem = langBinOffset + counterBytes;

                        dataBlock[binItem] = Convert.ToUInt16(firmBin[nextItem] * 256 | firmBin[(nextItem + 1)]);
                        binItem++;
                        counterBytes += 2;
                    }

                    else    // last block is even so we need to fill the last byte with a zero.
                    {
                        // With an even length, pairs are taken while at least two bytes remain; 44
                        // bytes give 21 pairs for bytes 1 to 42, then byte 43 alone in the high
                        // half with a zero low half, and the loop ends.
                        if (((txLength - counterBytes) > 1) ) 
                        {
                            nextItem = langBinOffset + counterBytes;

                            dataBlock[binItem] = Convert.ToUInt16(firmBin[nextItem] * 256 | firmBin[(nextItem + 1)]);                            
                            binItem++;
                            counterBytes += 2;
                        }
                        else
                        {
                            nextItem = langBinOffset + counterBytes;

                            dataBlock[binItem] = Convert.ToUInt16(firmBin[nextItem] * 256 );
                            break;
                        }
                    }
                }
            }

            return dataBlock;
        }
    }
    #endregion

    #region Reset Factory Defaults Action
    class ResetFactoryDefaultsAction : PAC4200DeviceAction
    {
        public static readonly ILog logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public ResetFactoryDefaultsAction(string name, string localizedName, string menuName, DeviceActionTypeEnum type)
            : base(name, localizedName, menuName, type)
        {
        }

        public ResetFactoryDefaultsAction(string name, string localizedName, string menuName, DeviceActionTypeEnum type, TimeSpan timeout)
            : base(name, localizedName, menuName, type, timeout)
        {
        }

        public override bool Execute()
        {
            // The write goes through SendToDevice, so the password path applies when
            // PasswordProtected is set; CommunicationState then becomes Finished and the action
            // returns true whatever the write reported.
            SendToDevice(60000, 4711);
            CommunicationState = CallStateEnum.Finished;
            return true;
        }
    }

    #endregion

    #region Download Configuration Action

    internal class DownloadConfigurationAction : PAC4200DeviceAction
    {
        public static readonly ILog logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public DownloadConfigurationAction(string name, string localizedName, string menuName, DeviceActionTypeEnum type)
            : base(name, localizedName, menuName, type)
        {
        }

        public DownloadConfigurationAction(string name, string localizedName, string menuName, DeviceActionTypeEnum type, TimeSpan timeout)
            : base(name, localizedName, menuName, type, timeout)
        {
        }

        private bool ReadProperty(Property property)
        {
            // The property's own connector builds the read request, which the processor handles
            // before returning; any state but Finished is recorded as Timeout. The connector has
            // to exist, which is why callers mark the property active first.
            var requestInfo = property.DeviceConnector.RequestInfoProvider.CreateRequestInfo(RequestTypeEnum.Read);

            ModbusRequestProcessor.ProcessSingleRequest(requestInfo);

            if (requestInfo.RequestState != RequestStateEnum.Finished)
            {
                CommunicationState = CallStateEnum.Timeout;
            }
            else
            {
                CommunicationState = CallStateEnum.Finished;
            }

            return CommunicationState == CallStateEnum.Finished;
        }        

        public override bool Execute()
        {
            // Needs an established link; PasswordProtected, as last set, picks protected or plain
            // write requests for all properties.
            if (!CommunicationEstablished) return false;

            var requestTypes = new List<IRequestInfo>();
            IRequestInfo reqInfo = null;
            RequestTypeEnum requestType;

            if (PasswordProtected)
            {
                requestType = RequestTypeEnum.ProtectedWrite;
            }
            else
            {
                requestType = RequestTypeEnum.Write;
            }

            #region Read PROFIBUS data ...
            #region Slot1 - DPS data 1 ...

            var slot1DPS1 = ParameterSet["Slot1_ProfibusData1"] as CompoundProperty;
            // Only properties not yet marked active are read from the device. Either way each
            // one is then marked active, so the write loop below treats its crumbs as set.
            if (!slot1DPS1.IsActive) // do not read data if is already has been read
            {
                slot1DPS1.IsActive = true;     // an inactive property has no device connector to read it
                if (!ReadProperty(slot1DPS1))
                {
                    slot1DPS1.IsActive = false;
                    return false;
                }
            }
            slot1DPS1.IsActive = true;     // crumbs and value are now set

            #endregion
            #region Slot1 - DPS data 2 ...
            // Same read-once pattern for the second data block of slot 1; a failed read resets the
            // flag and ends the action before anything is written.
            var slot1DPS2 = ParameterSet["Slot1_ProfibusData2"] as CompoundProperty;
            if (!slot1DPS2.IsActive) // do not read data if is already has been read
            {
                slot1DPS2.IsActive = true;     // an inactive property has no device connector to read it
                if (!ReadProperty(slot1DPS2))
                {
                    slot1DPS2.IsActive = false;
                    return false;
                }
            }
            slot1DPS2.IsActive = true;     // crumbs and value are now set
            #endregion
            #region Slot2 - DPS data 1 ...
            // Same pattern for both data blocks of slot 2.
            var slot2DPS1 = ParameterSet["Slot2_ProfibusData1"] as CompoundProperty;
            if (!slot2DPS1.IsActive) // do not read data if is already has been read
            {
                slot2DPS1.IsActive = true;     // an inactive property has no device connector to read it
                if (!ReadProperty(slot2DPS1))
                {
                    slot2DPS1.IsActive = false;
                    return false;
                }
            }
            slot2DPS1.IsActive = true;     // crumbs and value are now set
            #endregion
            #region Slot2 - DPS data 2 ...
            var slot2DPS2 = ParameterSet["Slot2_ProfibusData2"] as CompoundProperty;
            if (!slot2DPS2.IsActive) // do not read data if is already has been read
            {
                slot2DPS2.IsActive = true;     // an inactive property has no device connector to read it
                if (!ReadProperty(slot2DPS2))
                {
                    slot2DPS2.IsActive = false;
                    return false;
                }
            }
            slot2DPS2.IsActive = true;     // crumbs and value are now set
            #endregion
            #endregion
            // write data ...
            foreach (var property in ParameterSet.Parameters.Values)
            {
                // Read-only properties are skipped entirely, including the crumb completion.
                if (!property.IsReadOnly)
                {
                    //  if the "compound" property slot1_ProfibusData1 or _data2 is to be written
                    //  we must find the property DigitalInput0 or DigitalInput1 and complete the crumbs of the compound 
                    if (property is CompoundProperty)
                    {
                        foreach (var prop in ParameterSet.Parameters.Values)
                        {
                            // As && binds tighter than ||, a child qualifies when its Parameter
                            // names this compound and it isn't compound itself, and then when it
                            // is active or at Position "0", or whenever this compound is one of
                            // the four named ones; an inactive child at Position "1" of
                            // Slot1_ProfibusData1 is skipped, the same child of DigitalInput0 is
                            // copied.
                            if (string.Equals(prop.Parameter, property.Name) && !(prop is CompoundProperty) && (!prop.IsActive && prop.Position == "0"
                                || prop.IsActive
                                || string.Equals(property.Name, "DigitalOutput0")
                                || string.Equals(property.Name, "DigitalOutput1")
                                || string.Equals(property.Name, "DigitalInput0")
                                || string.Equals(property.Name, "DigitalInput1")))
                            {
                                // A failing SetCrumb is logged and the scan goes on, so the
                                // compound is still written with the crumbs that did apply.
                                try
                                {
                                    (property as CompoundProperty).SetCrumb(prop.CrumbPos, prop.Crumbs);
                                }
                                catch (Exception e)
                                {
                                    logger.Error(e.ToString());
                                }
                            }
                        }
                    }
                    // Properties without a connector, or whose provider returns no request, are
                    // neither sent nor counted.
                    if (property.DeviceConnector != null)
                    {
                        reqInfo = property.DeviceConnector.RequestInfoProvider.CreateRequestInfo(requestType);
                        if (reqInfo != null)
                        {
                            requestTypes.Add(reqInfo);
                            // The request is listed before it is processed, so a failed one is
                            // counted below; the first request not Finished sets Timeout and stops
                            // the loop, leaving later properties unwritten.
                            ModbusRequestProcessor.ProcessSingleRequest(reqInfo);

                            if (reqInfo.RequestState != RequestStateEnum.Finished)
                            {
                                CommunicationState = CallStateEnum.Timeout;
                                break;
                            }
                        }
                    }
                }
            }

            // disable both DPS read
            slot2DPS1.IsActive = false;
            // Only the slot 2 blocks are reset here; the slot 1 blocks stay active, so a later run
            // won't read them from the device again.
            slot2DPS2.IsActive = false;

            // Every enum value starts at 0, so the increment below never meets a missing key.
            var states = new Dictionary<RequestStateEnum, int>();
            foreach (RequestStateEnum stateEnum in Enum.GetValues(typeof(RequestStateEnum)))
            {
                states.Add(stateEnum, 0);
            }

            foreach (var info in requestTypes)
            {
                states[info.RequestState]++;
            }

            // Success needs every listed request Finished, and an empty list passes; on failure
            // CommunicationState keeps the last state set, such as Timeout.
            if (states[RequestStateEnum.Finished] < requestTypes.Count)
            {
                StringBuilder log = new StringBuilder("Download failed." + Environment.NewLine + Environment.NewLine);
                log.Append("Communication states are..." + Environment.NewLine);
                foreach (var stateEnum in states.Keys)
                {
                    log.Append("for state ");
                    log.Append(Enum.GetName(typeof(RequestStateEnum), stateEnum));
                    log.Append(": ");
                    log.Append(states[stateEnum]);
                    log.Append(Environment.NewLine);
                }

                log.Append(Environment.NewLine);
                foreach (var info in requestTypes)
                {
                    if (info.RequestState != RequestStateEnum.Finished)
                    {
                        log.Append(info.ToString());
                    }
                }                
                return false;
            }
            CommunicationState = CallStateEnum.Finished;
            return true;
        }
    }

    #endregion

    #region Reset Energy Counter Action
    class ResetEnergyCounterAction : PAC4200DeviceAction
    {
        public static readonly ILog logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
                
        public ResetEnergyCounterAction(string name, string localizedName, string menuName, DeviceActionTypeEnum type)
            : base(name, localizedName, menuName, type)
        {
        }

        public ResetEnergyCounterAction(string name, string localizedName, string menuName, DeviceActionTypeEnum type, TimeSpan timeout)
            : base(name, localizedName, menuName, type, timeout)
        {
        }

        public override bool Execute()
        {
            // The write goes through SendToDevice, so password handling applies and the action
            // succeeds only when the write ends Finished.
            return SendToDevice(60004, 0);            
        }
    }

    #endregion
}
