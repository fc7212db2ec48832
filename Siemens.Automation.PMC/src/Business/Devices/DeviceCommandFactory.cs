/*
 * Builds the pair a caller needs to send one device command: the address of a named command and
 * the ActionCommand payload to write there. Most creators look up a command by name through the
 * CreateCommandTuple overloads and supply a payload. Many payloads are the single trigger word
 * m_CommandData; others are order and serial numbers packed two characters per word by ToUShorts,
 * bit masks, enum values or password words. The Device overloads take the Modbus address from the
 * device's communication settings, and the slaveID/TypeId overloads take it from the caller. The
 * 3WL10 helpers and CreateResetstatusMaintenanceWarning instead use the device's "COMMAND"
 * parameter-set item. The class keeps no mutable state, so calls need no particular order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.PMC.Business.Devices.PAC4200.Modbus;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using Siemens.Automation.PMC.Protocols;
using Address = Siemens.Automation.PMC.Protocols.Address;

namespace Siemens.Automation.PMC.Business.Devices
{
    public static class DeviceCommandFactory
    {
        /// <summary>
        /// The numeric value is written unchanged as the payload by CreateSwitchSeo.
        /// CreateSwitchCommand3WL10 accepts only On and Off from this enum.
        /// </summary>
        public enum SwitchSeoParameter
        {
            On = 2069,
            Off = 2070,
            Reset = 2071,
            Undefined = 0
        }

        /// <summary>
        /// Cast to ushort and written as the first word of the LEAVE_UPDATE_MODE payload.
        /// </summary>
        public enum LeaveUpdateModeHandover
        {
            Confirm = 0,
            Abort = 1
        }

        /// <summary>
        /// Each output in CreateSetRemoteOutput gets two bits: Activate sets the lower one,
        /// Deactivate the upper one, and NoChange sets neither.
        /// </summary>
        public enum RemoteOutputCommands
        {
            NoChange = 0,
            Activate = 1,
            Deactivate = 2
        }

        /// <summary>
        /// The single-word payload shared by every trigger-style command below that has no data of
        /// its own.
        /// </summary>
        private const UInt16 m_CommandData = 0x815;

        /// <summary>
        /// Assigns the ModBus address.
        /// </summary>
        /// <returns>The ModBus address command.</returns>
        internal static Tuple<IAddress, ActionCommand> CreateAssignUnitAddress(Device device, string mlfbComCan, string snComCan, byte modbusAddress)
        {
            // The order number is padded with zero words to 10 words (20 characters), and the
            // serial number to 8 words. A string longer than that throws IndexOutOfRangeException
            // inside ToUShorts.
            var mlfbComCanData = ToUShorts(mlfbComCan, 10);
            var serialNumberComCanData = ToUShorts(snComCan, 8);
            // The byte is widened to one word, so the final payload is 10 + 8 + 1 = 19 words.
            var mb_address = new ushort[] { modbusAddress };
            return CreateCommandTuple(device, "ASSIGN_UNIT_ADDRESS",
                mlfbComCanData.Concat(serialNumberComCanData).Concat(mb_address));
        }

        /// <summary>
        /// erase inactive breaker of the EAM
        /// </summary>
        internal static Tuple<IAddress, ActionCommand> CreateEraseInactiveBreaker(Device device, string mlfbComCan, string snComCan)
        {
            // Same 18-word order/serial layout as ASSIGN_UNIT_ADDRESS, but without the trailing
            // address word.
            var mlfbComCanData = ToUShorts(mlfbComCan, 10);
            var serialNumberComCanData = ToUShorts(snComCan, 8);

            return CreateCommandTuple(device, "ERASE_INACTIVE_BREAKER", mlfbComCanData.Concat(serialNumberComCanData));
        }

        /// <summary>
        /// reply a ping to the EAM
        /// </summary>
        internal static Tuple<IAddress, ActionCommand> CreatePingBreaker(Device device, string mlfbComCan, string snComCan)
        {
            var mlfbComCanData = ToUShorts(mlfbComCan, 10);
            var serialNumberComCanData = ToUShorts(snComCan, 8);

            return CreateCommandTuple(device, "PING_BREAKER", mlfbComCanData.Concat(serialNumberComCanData));
        }

        /// <summary>
        /// Update pc data in scratchpad
        /// </summary>
        internal static Tuple<IAddress, ActionCommand> CreateUpdateScratchpad(Device device, byte slotNumber = 0)
        {
            // The byte converts implicitly to ushort, so this uses the single-word overload. The
            // default slot 0 writes a payload of 0.
            return CreateCommandTuple(device, "CTRL_SLOT_SCRATCHPAD", slotNumber);
        }

        /// <summary>
        /// Resets/deletes the device extrema values.
        /// </summary>
        /// <returns>The device extrema command.</returns>
        internal static Tuple<IAddress, ActionCommand> CreateResetExtrema(UInt16 slaveID, TypeId typeId, UInt16 datapointId = 0)
        {
            // The slaveID becomes the Modbus address as given; unlike the Device overloads, there
            // is no UDC gateway substitution. The datapointId defaults to 0.
            return CreateCommandTuple(slaveID, typeId, "RESET_EXTREMA", new ActionCommand(datapointId));
        }

        /// <summary>
        /// Deletes the device load profile.
        /// </summary>
        /// <returns>The device load profile command.</returns>
        internal static Tuple<IAddress, ActionCommand> CreateDeleteLoadProfile(UInt16 slaveID, TypeId typeId)
        {
            // This command writes a single zero word.
            return CreateCommandTuple(slaveID, typeId, "DELETE_LOAD_PROFILE", new ActionCommand(0x00));
        }

        /// <summary>
        /// Confirms the configured settings by writing 0x815.
        /// </summary>
        internal static Tuple<IAddress, ActionCommand> CreateConfirmConfiguration(Device device)
        {
            return CreateCommandTuple(device, "CONFIRM_CONFIGURATION", m_CommandData);
        }

        /// <summary>
        /// mark a breaker as excluded
        /// </summary>
        /// <param name="device">PMAC device.</param>
        /// <param name="orderNumber">The orderNumber of the EAM to be excluded.</param>
        /// <param name="serialNumber">The serialNumber of the EAM to be excluded.</param>
        internal static Tuple<IAddress, ActionCommand> CreateExcludeBreaker(Device device, string orderNumber,
            string serialNumber)
        {
            // The order number is padded to 10 words and the serial number to 8, giving the same
            // 18-word identification block used by the other breaker commands.
            var mlfbComCanData = ToUShorts(orderNumber, 10);
            var serialNumberComCanData = ToUShorts(serialNumber, 8);
            return CreateCommandTuple(device, "EXCLUDE_BREAKER",
                mlfbComCanData.Concat(serialNumberComCanData));
        }

        /// <summary>
        /// mark a brealer as included
        /// </summary>
        /// <param name="device">PMAC device.</param>
        /// <param name="orderNumber">The orderNumber of the EAM to be included.</param>
        /// <param name="serialNumber">The serialNumber of the EAM to be included.</param>
        internal static Tuple<IAddress, ActionCommand> CreateIncludeBreaker(Device device, string orderNumber,
            string serialNumber)
        {
            var mlfbComCanData = ToUShorts(orderNumber, 10);
            var serialNumberComCanData = ToUShorts(serialNumber, 8);
            return CreateCommandTuple(device, "INCLUDE_BREAKER",
                mlfbComCanData.Concat(serialNumberComCanData));
        }

        /// <summary>
        /// Pings the PMAC Boot image by writing 0x815.
        /// </summary>
        internal static Tuple<IAddress, ActionCommand> CreatePing(Device device)
        {
            return CreateCommandTuple(device, "PING", m_CommandData);
        }

        /// <summary>
        /// Instructs the device to perform a relay test by writing 0x815.
        /// </summary>
        internal static Tuple<IAddress, ActionCommand> CreateStartRCDTest(Device device)
        {
            return CreateCommandTuple(device, "START_RCD_TEST", m_CommandData);
        }

        /// <summary>
        /// Informs the device to perform a firmware download.
        /// </summary>
        internal static Tuple<IAddress, ActionCommand> CreateEnterUpdateMode(Device device)
        {
            return CreateCommandTuple(device, "ENTER_UPDATE_MODE", m_CommandData);
        }

        /// <summary>
        /// Initiates a firmware or image update by writing a file ID and the number of bytes.
        /// </summary>
        internal static Tuple<IAddress, ActionCommand> CreatePrepareUpdate(Device device, SystemFileFileId fileId,
            UInt32 payloadSize)
        {
            // The file ID takes the first word. The words that UInt32ToTransportValue produces for
            // payloadSize follow it in the order that method returns.
            var fileNumber = new[] { fileId.ToUShort() };
            var sizeData = payloadSize.UInt32ToTransportValue();
            return CreateCommandTuple(device, "PREPARE_UPDATE", fileNumber.Concat(sizeData));
        }

        /// <summary>
        /// Informs the device that is should verify the integrity of new firmware or image.
        /// </summary>
        internal static Tuple<IAddress, ActionCommand> CreateVerifyUpdate(Device device)
        {
            return CreateCommandTuple(device, "VERIFY_UPDATE", m_CommandData);
        }

        /// <summary>
        /// Determines how to leave the FW update mode and if an active firmware shall be overwritten.
        /// </summary>
        internal static Tuple<IAddress, ActionCommand> CreateLeaveUpdateMode(Device device,
            LeaveUpdateModeHandover handover, byte[] version)
        {
            // Three words: the handover choice, then the four version bytes packed big-endian in
            // pairs. For example, version {1, 2, 3, 4} gives 0x0102 and 0x0304. The array must
            // hold at least four bytes, or this throws IndexOutOfRangeException; any bytes after
            // the fourth are ignored.
            var data = new[] { (ushort)handover, (ushort)(version[0] * 256 + version[1]), (ushort)(version[2] * 256 + version[3]) };
            return CreateCommandTuple(device, "LEAVE_UPDATE_MODE", data);
        }

        /// <summary>
        /// Writes the trigger word to ACTIVATE_ETU.
        /// </summary>
        internal static Tuple<IAddress, ActionCommand> CreateActivateEtu(Device device)
        {
            return CreateCommandTuple(device, "ACTIVATE_ETU", m_CommandData);
        }

        /// <summary>
        /// Writes the trigger word to BLE_DELETE_SECURITY_DB.
        /// </summary>
        internal static Tuple<IAddress, ActionCommand> CreateDeleteSecurityDatabase(Device device)
        {
            return CreateCommandTuple(device, "BLE_DELETE_SECURITY_DB", m_CommandData);
        }

        internal static Tuple<IAddress, ActionCommand> CreateLockControl(Device device)
        {
            return CreateCommandTuple(device, "BLE_LOCK_CTRL", m_CommandData);
        }

        internal static Tuple<IAddress, ActionCommand> CreateFunctionControl(Device device)
        {
            return CreateCommandTuple(device, "BLE_FUNCTION_CTRL", m_CommandData);
        }

        internal static Tuple<IAddress, ActionCommand> CreateDeactivateEtu(Device device)
        {
            return CreateCommandTuple(device, "DEACTIVATE_ETU", m_CommandData);
        }

        /// <summary>
        /// Writes the trigger word to TRIP_TEST.
        /// </summary>
        internal static Tuple<IAddress, ActionCommand> CreateTripTest(Device device)
        {
            return CreateCommandTuple(device, "TRIP_TEST", m_CommandData);
        }
        
        internal static Tuple<IAddress, ActionCommand> CreateAbortTest(Device device)
        {
            return CreateCommandTuple(device, "ABORT_TEST_SEQUENCE", m_CommandData);
        }

        /// <summary>
        /// Stops a test through the Etu_STOP_SELFTEST command, while CreateAbortTest uses
        /// ABORT_TEST_SEQUENCE.
        /// </summary>
        internal static Tuple<IAddress, ActionCommand> CreateAbortTest3WA(Device device)
        {
            return CreateCommandTuple(device, "Etu_STOP_SELFTEST", m_CommandData);
        }

        /// <summary>
        /// Writes the trigger word to GET_LAST_OID.
        /// </summary>
        internal static Tuple<IAddress, ActionCommand> CreateGetLastTestOid(Device device)
        {
            return CreateCommandTuple(device, "GET_LAST_OID", m_CommandData);
        }

        /// <summary>
        /// The caller's slave ID is used as the Modbus address, and the payload is a single zero
        /// word.
        /// </summary>
        internal static Tuple<IAddress, ActionCommand> CreateResetEvents(UInt16 slaveId, TypeId typeId)
        {
            return CreateCommandTuple(slaveId, typeId, "RESET_EVENTS", new ActionCommand(0x00));
        }

        /// <summary>
        /// Sets the remote output commands.
        /// </summary>
        internal static Tuple<IAddress, ActionCommand> CreateSetRemoteOutput(Device device, RemoteOutputCommands[] outs)
        {
            // Output n controls bit 2n for Activate and bit 2n+1 for Deactivate. For example,
            // {Activate, NoChange, Deactivate, Activate} gives 0x0001 | 0x0020 | 0x0040 = 0x0061.
            // The array needs at least four entries, or this throws IndexOutOfRangeException;
            // entries after the fourth are ignored.
            UInt16 actionValue = 0;
            actionValue |= (UInt16)(outs[0] == RemoteOutputCommands.Activate ? 0x0001 : 0);
            actionValue |= (UInt16)(outs[0] == RemoteOutputCommands.Deactivate ? 0x0002 : 0);
            actionValue |= (UInt16)(outs[1] == RemoteOutputCommands.Activate ? 0x0004 : 0);
            actionValue |= (UInt16)(outs[1] == RemoteOutputCommands.Deactivate ? 0x0008 : 0);
            actionValue |= (UInt16)(outs[2] == RemoteOutputCommands.Activate ? 0x0010 : 0);
            actionValue |= (UInt16)(outs[2] == RemoteOutputCommands.Deactivate ? 0x0020 : 0);
            actionValue |= (UInt16)(outs[3] == RemoteOutputCommands.Activate ? 0x0040 : 0);
            actionValue |= (UInt16)(outs[3] == RemoteOutputCommands.Deactivate ? 0x0080 : 0);
            return CreateCommandTuple(device, "EFB_MMB_OUT_REMOTE", new ActionCommand(actionValue));
        }

        /// <summary>
        /// Resets the last trip message.
        /// </summary>
        /// <returns>The Reset Last Trip Message.</returns>
        internal static Tuple<IAddress, ActionCommand, ActionCommand> CreateResetLastTripMessage(UInt16 slaveId, TypeId typeId)
        {
            // Returns two payloads for one BREAKER_CONTROL address: first the 0x0400 word, then a
            // zero word. The caller decides how to write them.
            var breakerCommand = CreateCommandTuple(slaveId, typeId, "BREAKER_CONTROL", new ActionCommand(0x0400));
            return Tuple.Create(breakerCommand.Item1, breakerCommand.Item2, new ActionCommand(0x00));
        }

        /// <summary>
        /// Starts the test.
        /// </summary>
        /// <returns>The device test command.</returns>
        internal static Tuple<IAddress, ActionCommand> CreateStartTest(Device device, Business.Devices.TD.Action.TestType testType)
        {
            // The test type's underlying enum value is written as the single payload word.
            return CreateCommandTuple(device, "START_TEST_SEQUENCE", (UInt16)testType);
        }

        /// <summary>
        /// Starts the test.
        /// </summary>
        /// <returns>The device test command.</returns>
        internal static Tuple<IAddress, ActionCommand> CreateStartTestfor3WA(Device device, Business.Devices.Sentron3WA.Action.TestType testType)
        {
            // Only SelfTestWithoutTrip selects the WO_TRIP command. Every other test type falls
            // through to the WITH_TRIP command.
            if (testType == Business.Devices.Sentron3WA.Action.TestType.SelfTestWithoutTrip)
                return CreateCommandTuple(device, "Etu_START_SELFTEST_WO_TRIP", m_CommandData);

            return CreateCommandTuple(device, "Etu_START_SELFTEST_WITH_TRIP", m_CommandData);
        }

        /// <summary>
        /// The caller's words are copied unchanged into the payload through the IEnumerable
        /// overload.
        /// </summary>
        internal static Tuple<IAddress, ActionCommand> LedTestfor3WA(Device device, UInt16[] data)
        {
            return CreateCommandTuple(device, "Etu_LED_TEST", data);
        }

        /// <summary>
        /// The five IoModule identify creators and the two ComRole identify creators differ only in
        /// the command name. Each passes the caller's data through unchanged.
        /// </summary>
        internal static Tuple<IAddress, ActionCommand> IdentifyIoModule0(Device device, UInt16[] data)
        {
            return CreateCommandTuple(device, "IoModule_0_IDENTIFY", data);
        }

        internal static Tuple<IAddress, ActionCommand> IdentifyIoModule1(Device device, UInt16[] data)
        {
            return CreateCommandTuple(device, "IoModule_1_IDENTIFY", data);
        }

        internal static Tuple<IAddress, ActionCommand> IdentifyIoModule2(Device device, UInt16[] data)
        {
            return CreateCommandTuple(device, "IoModule_2_IDENTIFY", data);
        }

        internal static Tuple<IAddress, ActionCommand> IdentifyIoModule3(Device device, UInt16[] data)
        {
            return CreateCommandTuple(device, "IoModule_3_IDENTIFY", data);
        }

        internal static Tuple<IAddress, ActionCommand> IdentifyIoModule4(Device device, UInt16[] data)
        {
            return CreateCommandTuple(device, "IoModule_4_IDENTIFY", data);
        }
        internal static Tuple<IAddress, ActionCommand> IdentifyComRoleA(Device device, UInt16[] data)
        {
            return CreateCommandTuple(device, "ComRoleA_IDENTIFY", data);
        }
        internal static Tuple<IAddress, ActionCommand> IdentifyComRoleB(Device device, UInt16[] data)
        {
            return CreateCommandTuple(device, "ComRoleB_IDENTIFY", data);
        }

        /// <summary>
        /// The five set-output creators each target the IoModule slot named in the command and pass
        /// the caller's words through.
        /// </summary>
        internal static Tuple<IAddress, ActionCommand> SetOutputIoModule0(Device device, UInt16[] data)
        {
            return CreateCommandTuple(device, "IoModule_0_SET_OUTPUT", data);
        }

        internal static Tuple<IAddress, ActionCommand> SetOutputIoModule1(Device device, UInt16[] data)
        {
            return CreateCommandTuple(device, "IoModule_1_SET_OUTPUT", data);
        }

        internal static Tuple<IAddress, ActionCommand> SetOutputIoModule2(Device device, UInt16[] data)
        {
            return CreateCommandTuple(device, "IoModule_2_SET_OUTPUT", data);
        }

        internal static Tuple<IAddress, ActionCommand> SetOutputIoModule3(Device device, UInt16[] data)
        {
            return CreateCommandTuple(device, "IoModule_3_SET_OUTPUT", data);
        }

        internal static Tuple<IAddress, ActionCommand> SetOutputIoModule4(Device device, UInt16[] data)
        {
            return CreateCommandTuple(device, "IoModule_4_SET_OUTPUT", data);
        }

        #region PF124

        /// <summary>
        /// Command to activate the external PF124 board test
        /// </summary>
        internal static Tuple<IAddress, ActionCommand> CreateEFBTestActivate(Device device)
        {
            // Writes the trigger word to EFB_OUT_TEST_ACTIVATE.
            return CreateCommandTuple(device, "EFB_OUT_TEST_ACTIVATE", m_CommandData);
        }

        /// <summary>
        /// Command to deactivate the external PF124 board test
        /// </summary>
        internal static Tuple<IAddress, ActionCommand> CreateEFBTestDeactivate(Device device)
        {
            // Writes the trigger word to EFB_OUT_TEST_DEACTIVATE.
            return CreateCommandTuple(device, "EFB_OUT_TEST_DEACTIVATE", m_CommandData);
        }

        #endregion PF124

        /// <summary>
        /// Command to acknowledge the test results
        /// </summary>
        internal static Tuple<IAddress, ActionCommand> CreateAcknowledgeTestResult(Device device)
        {
            // Writes the trigger word to ACKNOWLEDGE_TEST_RESULT.
            return CreateCommandTuple(device, "ACKNOWLEDGE_TEST_RESULT", m_CommandData);
        }

        /// <summary>
        /// Instructs the device to leave remote mode by writing 0x815.
        /// </summary>
        internal static Tuple<IAddress, ActionCommand> CreateLeaveRemoteMode(Device device)
        {
            return CreateCommandTuple(device, "LEAVE_REMOTE_MODE", m_CommandData);
        }

        /// <summary>
        /// The TestLog will be deleted and reset.
        /// </summary>
        /// <returns>The test log reset command.</returns>
        internal static Tuple<IAddress, ActionCommand> CreateResetTestLog(Device device)
        {
            // The constant fits in a ushort, so it binds to the single-word overload and is
            // written to RESET_DATAPOINT.
            return CreateCommandTuple(device, "RESET_DATAPOINT", 0x8F47);
        }

        internal static Tuple<IAddress, ActionCommand> CreateSwitchSeo(Device device, SwitchSeoParameter parameter)
        {
            // Every enum value is accepted here, including Reset, and Undefined writes 0.
            return CreateCommandTuple(device, "SWITCH_SEO", (ushort)parameter);
        }

        internal static Tuple<IAddress, ActionCommand> CreateSwitchCommand3WL10(Device device, SwitchSeoParameter parameter)
        {
            // Each 3WL10 command is two words, a command code followed by a parameter word.
            ushort[] data;
            switch (parameter)
            {
                case SwitchSeoParameter.On:
                    data = new ushort[] { 0x0008, 0x0000 };
                    break;
                case SwitchSeoParameter.Off:
                    data = new ushort[] { 0x0007, 0x0000 };
                    break;
                // Reset and Undefined have no 3WL10 code, so they throw
                // ArgumentOutOfRangeException instead of sending anything.
                default:
                    throw new ArgumentOutOfRangeException("SwitchSeoParameter: ", parameter, null);
            }
            // The address is the device's "COMMAND" parameter-set item. No Modbus address is
            // assigned here, unlike in CreateCommandTuple.
            var address = (IAddress)device.ParameterSetDeviceCommands.Get<ParameterSetItemInstanceDeviceCommand>("COMMAND");
            return new Tuple<IAddress, ActionCommand>(address, new ActionCommand(data.ToArray()));
        }

        internal static Tuple<IAddress, ActionCommand> CreateResetTrip3WL10(Device device)
        {
            // Same two-word layout as CreateSwitchCommand3WL10 with code 0x0001, written to the
            // same "COMMAND" item.
            var data = new ushort[] { 0x0001, 0x0000 };
            var address = (IAddress)device.ParameterSetDeviceCommands.Get<ParameterSetItemInstanceDeviceCommand>("COMMAND");
            return new Tuple<IAddress, ActionCommand>(address, new ActionCommand(data.ToArray()));
        }

        internal static Tuple<IAddress, ActionCommand> CreateResetSignal3WL10(Device device)
        {
            // Same two-word layout with code 0x0002.
            var data = new ushort[] { 0x0002, 0x0000 };
            var address = (IAddress)device.ParameterSetDeviceCommands.Get<ParameterSetItemInstanceDeviceCommand>("COMMAND");
            return new Tuple<IAddress, ActionCommand>(address, new ActionCommand(data.ToArray()));
        }

        internal static Tuple<IAddress, ActionCommand> CreateResetCounter3WL10(Device device)
        {
            // Same two-word layout with code 0x000F.
            var data = new ushort[] { 0x000F, 0x0000 };
            var address = (IAddress)device.ParameterSetDeviceCommands.Get<ParameterSetItemInstanceDeviceCommand>("COMMAND");
            return new Tuple<IAddress, ActionCommand>(address, new ActionCommand(data.ToArray()));
        }

        internal static Tuple<IAddress, ActionCommand> CreateSwitchBlinkingModus3WL10(Device device)
        {
            // Same two-word layout with code 0x000A.
            var data = new ushort[] { 0x000A, 0x0000 };
            var address = (IAddress)device.ParameterSetDeviceCommands.Get<ParameterSetItemInstanceDeviceCommand>("COMMAND");
            return new Tuple<IAddress, ActionCommand>(address, new ActionCommand(data.ToArray()));
        }

        internal static Tuple<IAddress, ActionCommand> CreateResetEventLog3WL10(Device device)
        {
            // Same two-word layout with code 0x801E.
            var data = new ushort[] { 0x801E, 0x0000 };
            var address = (IAddress)device.ParameterSetDeviceCommands.Get<ParameterSetItemInstanceDeviceCommand>("COMMAND");
            return new Tuple<IAddress, ActionCommand>(address, new ActionCommand(data.ToArray()));
        }

        internal static Tuple<IAddress, ActionCommand> CreateTripTest3WL10(Device device)
        {
            // Same two-word layout with code 0x8000.
            var data = new ushort[] { 0x8000, 0x0000 };
            var address = (IAddress)device.ParameterSetDeviceCommands.Get<ParameterSetItemInstanceDeviceCommand>("COMMAND");
            return new Tuple<IAddress, ActionCommand>(address, new ActionCommand(data.ToArray()));
        }

        internal static Tuple<IAddress, ActionCommand, ActionCommand> CreateResetMinMax3WL10(Device device)
        {
            // Both payloads carry code 0x001B and differ only in the second word, 0 then 1. Both
            // target the same "COMMAND" address.
            var dataA = new ushort[] { 0x001B, 0x0000 };
            var dataB = new ushort[] { 0x001B, 0x0001 };
            var address = (IAddress)device.ParameterSetDeviceCommands.Get<ParameterSetItemInstanceDeviceCommand>("COMMAND");
            return new Tuple<IAddress, ActionCommand, ActionCommand>(address, new ActionCommand(dataA.ToArray()), new ActionCommand(dataB.ToArray()));
        }

        internal static Tuple<IAddress, ActionCommand> CreateActivateIPConfiguration(Device device)
        {
            // Writes the trigger word to ACTIVATE_IP_CONFIGURATION.
            return CreateCommandTuple(device, "ACTIVATE_IP_CONFIGURATION", m_CommandData);
        }

        internal static Tuple<IAddress, ActionCommand> CreateResetDevice(Device device)
        {
            // Uses RESET_FACTORY_DEFAULT_EXCL_COMM, while CreateResetFactoryDefault uses
            // RESET_FACTORY_DEFAULT.
            return CreateCommandTuple(device, "RESET_FACTORY_DEFAULT_EXCL_COMM", m_CommandData);
        }

        internal static Tuple<IAddress, ActionCommand> CreateFinishModulFwUpdate(Device device)
        {
            // Writes the fixed value 0x2B to CTRL_SLOT_FW_UPDATE, not the trigger word.
            return CreateCommandTuple(device, "CTRL_SLOT_FW_UPDATE", 0x2B);
        }

        internal static Tuple<IAddress, ActionCommand> CreateResetFactoryDefault(Device device)
        {
            return CreateCommandTuple(device, "RESET_FACTORY_DEFAULT", m_CommandData);
        }

        internal static Tuple<IAddress, ActionCommand> CreatePasswordTest(DeviceAction deviceAction, ushort password)
        {
            // The password occupies the second word, after a leading zero word.
            return CreateCommandTuple(deviceAction.Device, "ACT_PASSWORD_TEST", new ushort[] { 0, password });
        }

        internal static Tuple<IAddress, ActionCommand> CreateEnableDisablePassword(DeviceAction deviceAction, bool passwordProtected)
        {
            if (passwordProtected)
            {
                // The cast throws InvalidCastException unless the action's processor is a
                // PAC4200ModbusRequestProcessor. The six words carry the current password twice
                // and end with a zero status word.
                var password = ((PAC4200ModbusRequestProcessor)deviceAction.ModbusRequestProcessor).CurrentPassword;
                return CreateCommandTuple(deviceAction.Device, "ACT_PASSWORD_TEST",
                    new ushort[] { 0, password, 0, password, 0, 0 });
            }
            else
            {
                // When protection is not requested, ACT_PASSWORD_PROTECTION gets {0, 1} instead of
                // a password test.
                return CreateCommandTuple(deviceAction.Device, "ACT_PASSWORD_PROTECTION",
                    new ushort[] { 0, 1 });
            }
        }

        internal static Tuple<IAddress, ActionCommand> CreateSetPassword(DeviceAction deviceAction, bool passwordProtected, string newPassword)
        {
            // The payload has six words: {0, current password, 0, new password, 0, status}.
            // Convert.ToUInt16 parses newPassword as a decimal string, so non-numeric text throws
            // FormatException and a value above 65535 throws OverflowException.
            var passwordStatus = (ushort)(passwordProtected ? 1 : 0);
            var password = ((PAC4200ModbusRequestProcessor)deviceAction.ModbusRequestProcessor).CurrentPassword;
            return CreateCommandTuple(deviceAction.Device, "ACT_PASSWORD_TEST",
                new ushort[] { 0, password, 0, Convert.ToUInt16(newPassword), 0, passwordStatus });
        }

        /// <summary>
        /// Checking Password for pass only case
        /// </summary>
        internal static Tuple<IAddress, ActionCommand> CreateCheckPassword(DeviceAction deviceAction, string newPassword)
        {
            // The same two-word layout as CreatePasswordTest, but with the password parsed from a
            // decimal string.
            return CreateCommandTuple(deviceAction.Device, "ACT_PASSWORD_TEST", new ushort[] { 0, Convert.ToUInt16(newPassword) });
        }

        /// <summary>
        /// Packs two characters big-endian: c1 fills the high byte and c2 is added as the low byte.
        /// For example, 'A','B' gives 0x4142.
        /// </summary>
        internal static UInt16 ToUShort(char c1, char c2)
        {
            UInt16 u = (UInt16)(Convert.ToUInt16(c1) << 8);
            u += Convert.ToUInt16(c2);
            return u;
        }

        /// <summary>
        /// Each word holds two characters, so the word count is the length divided by 2, rounded
        /// up. For example, "ABC" gives {0x4142, 0x4300}. An arrayLength larger than that leaves
        /// zero words at the end, and a smaller one throws IndexOutOfRangeException. An empty
        /// string yields an empty array, or arrayLength zero words.
        /// </summary>
        internal static ushort[] ToUShorts(string s, int arrayLength = -1)
        {
            var length = s.Length / 2 + s.Length % 2;
            var usArray = new ushort[arrayLength == -1 ? length : arrayLength];
            var charIndex = 0;
            for (var i = 0; i < length; i++)
            {
                // For an odd-length string, the last character is paired with '\0', so it lands in
                // the high byte and the low byte is 0.
                if (charIndex != s.Length - 1)
                    usArray[i] = ToUShort(s[charIndex], s[charIndex + 1]);
                else
                    usArray[i] = ToUShort(s[charIndex], '\0');
                charIndex += 2;
            }
            return usArray;
        }

        /// <summary>
        /// Commands for PAC1500 devices, which address settings by mixed-case names.
        /// </summary>
        internal static class PAC1500
        {
            internal static Tuple<IAddress, ActionCommand> CreateCommitChanges(Device device)
            {
                // SaveRestoreSettings takes 1 to commit; CreateDiscardChanges writes 0 to the same
                // command.
                return CreateCommandTuple(device, "SaveRestoreSettings", 1);
            }

            internal static Tuple<IAddress, ActionCommand> CreateDiscardChanges(Device device)
            {
                return CreateCommandTuple(device, "SaveRestoreSettings", 0);
            }

            public static Tuple<IAddress, ActionCommand> CreateRestoreEnergyCounters(Device device, ushort value)
            {
                // The caller's value is written unchanged as the single payload word.
                return CreateCommandTuple(device, "RestoreEnergyCounters_", value);
            }
        }

        /// <summary>
        /// The public entry point for single-word payloads. It wraps the word in an ActionCommand
        /// and defers to the Device overload.
        /// </summary>
        public static Tuple<IAddress, ActionCommand> CreateCommandTuple(Device device, string deviceCommandName, ushort data)
        {
            return CreateCommandTuple(device, deviceCommandName, new ActionCommand(data));
        }

        /// <summary>
        /// Materializes the sequence into an array, so lazy Concat chains are evaluated once, here.
        /// </summary>
        private static Tuple<IAddress, ActionCommand> CreateCommandTuple(Device device, string deviceCommandName, IEnumerable<ushort> data)
        {
            return CreateCommandTuple(device, deviceCommandName, new ActionCommand(data.ToArray()));
        }

        private static Tuple<IAddress, ActionCommand> CreateCommandTuple(Device device, string deviceCommandName, ActionCommand data)
        {

            // Looks up the command by name in the device's parameter set and first takes the
            // Modbus address from the device's communication settings.
            var address = new Address((DeviceCommand)device.GetParameterSet().DictionaryDeviceCommands[deviceCommandName]) { ModbusAddress = device.Handle.Communication.ModbusAddress };
            // For a UDC gateway, the communication's ExternalIdentifier replaces the Modbus
            // address set just above.
            if (device.Handle.IsUDCGateway)
            {
                address.ModbusAddress = device.Handle.Communication.ExternalIdentifier;
            }
            return new Tuple<IAddress, ActionCommand>(address, data);
        }

        private static Tuple<IAddress, ActionCommand> CreateCommandTuple(UInt16 slaveID, Device device, string deviceCommandName, ActionCommand data)
        {
            // Resolves the TypeId from the device handle. The caller's slaveID still becomes the
            // Modbus address, with no gateway substitution.
            return CreateCommandTuple(slaveID, device.Handle.TypeId, deviceCommandName, data);
        }

        private static Tuple<IAddress, ActionCommand> CreateCommandTuple(UInt16 slaveID, TypeId typeId, string deviceCommandName, ActionCommand data)
        {
            // The command is looked up in the parameter set of the type, not of a device instance.
            var address = new Address((DeviceCommand)typeId.GetParameterSet().DictionaryDeviceCommands[deviceCommandName]) { ModbusAddress = slaveID };
            return new Tuple<IAddress, ActionCommand>(address, data);
        }

        internal static Tuple<IAddress, ActionCommand> CreateResetstatusMaintenanceWarning(Device device)
        {
            // Uses the same "COMMAND" item and two-word layout as the 3WL10 helpers, with the
            // second word set to 1.
            var data = new ushort[] { 0x8031, 0x0001 };
            var address =
                (IAddress)device.ParameterSetDeviceCommands.Get<ParameterSetItemInstanceDeviceCommand>("COMMAND");
            return new Tuple<IAddress, ActionCommand>(address, new ActionCommand(data.ToArray()));
        }

        internal static Tuple<IAddress, ActionCommand> SetInstallationDate(DeviceAction deviceAction)
        {
            // The current UTC time is converted by DateTimeToEpoch, narrowed to UInt32, and split
            // into transport words by UInt32ToTransportValue.
            var epoch = DateTime.UtcNow.DateTimeToEpoch();
            return CreateCommandTuple(deviceAction.Device, "SET_INSTALLATION_TIMESTAMP", Convert.ToUInt32(epoch).UInt32ToTransportValue());
        }

        internal static Tuple<IAddress, ActionCommand> OpenCircuitBreaker(Device device, ushort data)
        {
            // The caller's word is written as the single payload to Bss_BREAKER_OFF.
            return CreateCommandTuple(device, "Bss_BREAKER_OFF", data);
        }

        internal static Tuple<IAddress, ActionCommand> CloseCircuitBreaker(Device device, ushort data)
        {
            // The caller's word is written as the single payload to Bss_BREAKER_ON.
            return CreateCommandTuple(device, "Bss_BREAKER_ON", data);
        }
    }
}
