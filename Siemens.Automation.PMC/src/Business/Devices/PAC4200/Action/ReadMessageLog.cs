/*
 * Reads a device's event log over Modbus and turns each raw event record into a Message carrying
 * timestamp, time zone, OID, severity and text parts for localized output. Execute reads the
 * global event counter and the oldest stored event, picks a start OID, then pulls records in
 * chunks of ten from event memory and appends each decoded entry to m_Messages.
 * GetEventBoilerPlates maps the event identifier to a resource key plus arguments, using the
 * GetInstance helpers to name the record's instance field. A going event finds its coming
 * counterpart through IQueryMessage among entries already in m_Messages, and m_Messages is never
 * cleared here, so entries collected by earlier Execute calls on the same instance are searched
 * too.
 */
using log4net;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Devices.PAC4200.Modbus;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Controls.Cockpits.MessageLog;
using Siemens.Automation.PMC.Data;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Utils.Converter;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using System.Globalization;

namespace Siemens.Automation.PMC.Business.Devices.PAC4200.Action
{
    public class ReadMessageLog : PAC4200DeviceAction, IQueryMessage, IReadMessageLog
    {
        /// <summary>
        /// Indexed by event identifier, for example index 10 is LimitOverrun. GetMessageType turns
        /// a name into a warning-level property key, and an empty string marks an identifier that
        /// has no such key (0, 13, 14 and 30). There are 41 entries, covering identifiers 0 to 40,
        /// the same range the switch in GetEventBoilerPlates handles.
        /// </summary>
        private readonly string[] c_EventNames =
        {
            "", "DeviceStart", "DeviceFault", "NetworkFault", "UpdateFault", "ClockSet", "SyncFault", "VoltageInterrupt", "VoltageOverload",
            "CurrentOverload", "LimitOverrun", "LimitUnderflow", "LogicOutput", "", "", "TariffSwitch", "StatusDigitalInput", "DigitalOutputOn",
            "PulseFault", "TimeSet", "FactorySetting", "BasicSettingsChanged", "SettingsChanged", "ComSettingsChanged", "ExtremValuesReset",
            "WorkHourCounterReset", "EnergyDayCounterReset", "RecordingDeleted", "LoadProfileDeleted", "EnergyCounterReset", "", "UniversalCounterReset",
            "PasswordProtectionOn", "PasswordSet", "FirmwareUpdate", "PopupReceipt", "BatteryChange", "AuxPowerFault", "VoltageSag", "VoltageSwell",
            "VoltageInterruption"
        };

        /// <summary>
        /// Oldest OID the device has reported as still stored. It only ever grows across Execute
        /// calls on the same instance, so a start point is never moved back to older records.
        /// </summary>
        private uint m_FirstOID;
        /// <summary>
        /// OID of the most recently decoded entry, overwritten for every record.
        /// </summary>
        private uint m_LastOID;
        /// <summary>
        /// Turns the byte and register arrays read from the device into uint and ushort values.
        /// </summary>
        private readonly BigEndianConverter m_Converter = new BigEndianConverter();

        /// <summary>
        /// Collects every decoded entry across all Execute calls on this instance. It serves the
        /// Messages and LastEntry properties and the GetMessage lookups that going events and popup
        /// receipts depend on.
        /// </summary>
        private readonly MessageLogEntries m_Messages;

        /// <summary>
        /// Explicit interface members are reachable only through an IReadMessageLog reference,
        /// which is why the constructor and Execute cast this to that interface.
        /// </summary>
        IMessageLogEntries IReadMessageLog.Messages
        {
            get { return m_Messages; }
        }

        uint IReadMessageLog.StartOID { get; set; }
        bool IReadMessageLog.Update { get; set; }
        IMessageLogEntries IReadMessageLog.OldMessages { get; set; }

        /// <summary>
        /// Returns the entry added last, or null when no entry has been read yet.
        /// </summary>
        IMessageLogEntry IReadMessageLog.LastEntry
        {
            get { return m_Messages.LastOrDefault(); }
        }

        public ReadMessageLog(Device device, string actionText)
            : base(device, actionText)
        {
            m_FirstOID = 0;
            m_Messages = new MessageLogEntries();
            ((IReadMessageLog)this).StartOID = 0;
        }

        /// <summary>
        /// Reads all messages from the device.
        /// </summary>
        public override void Execute()
        {
            // ReadEventMemory exists only on the custom master, hence the cast. The cast sits
            // before the try block, so a failing cast propagates to the caller instead of becoming
            // a status error.
            IPAC4200CustomMaster pAC4200Master = (IPAC4200CustomMaster)this.Master;

            // Any exception during reading or decoding is turned into CorruptedDataReceivedError
            // below, for example an IndexOutOfRangeException from a record that is too short.
            // Entries added before the failure stay in m_Messages.
            try
            {
                // Read general count of messages
                IModbusResponseWithData<ushort[]> response = Master.ReadHoldingRegisters(Device.ParameterSetChannels.Get<IAddress>("Counter/Internal/event counter"));
                // Any call state other than Finished is copied into Status and the action stops.
                // Progress is not completed on this path, and no entries are added.
                if (response.CallState != CallStateEnum.Finished)
                {
                    this.Status.SetFromCallStateEnum(response.CallState);
                    return;
                }

                BigEndianUShortArray globalOIDArray = new BigEndianUShortArray(response.Result);
                object globalOidArrayConverted = this.m_Converter.ConvertFrom(globalOIDArray);
                // The counter registers become one uint: the global event counter, which serves as
                // the upper OID bound when counting events to read.
                uint globalOID = (uint)this.m_Converter.ConvertTo(globalOidArrayConverted, typeof(uint));

                // For loop control variable to read message log entries from device
                uint startOID = globalOID;

                // Try to read first OID from device
                IModbusResponseWithData<IList<byte[]>> firstOIDResponse = pAC4200Master.ReadEventMemory(0, 1);
                // Only one record is requested. Its first four bytes are taken as the oldest OID
                // the device still holds, and an empty result list throws below and ends up as
                // CorruptedDataReceivedError.
                if (firstOIDResponse.CallState != CallStateEnum.Finished)
                {
                    this.Status.SetFromCallStateEnum(firstOIDResponse.CallState);
                    return;
                }

                // Check if old first OID is smaller than actual first OID
                byte[] firstOIDResponseArray = new byte[4] { firstOIDResponse.Result[0][0], firstOIDResponse.Result[0][1], firstOIDResponse.Result[0][2], firstOIDResponse.Result[0][3] };
                BigEndianByteArray byteArray = new BigEndianByteArray(firstOIDResponseArray);
                object unconvertedObj = this.m_Converter.ConvertFrom(byteArray);
                uint firstOID = (uint)this.m_Converter.ConvertTo(unconvertedObj, typeof(uint));
                // Keeps the larger of the stored and reported values. With 100 stored, a report of
                // 120 moves it to 120, while a report of 90 leaves it at 100.
                if (this.m_FirstOID < firstOID)
                {
                    this.m_FirstOID = firstOID;
                }

                // check for update entries. We need all event data from device
                if (m_FirstOID != uint.MaxValue)
                {
                    // Reading normally starts at the oldest OID rather than the counter. If
                    // m_FirstOID were uint.MaxValue, startOID would stay at globalOID and the
                    // event count below would be zero.
                    startOID = m_FirstOID;
                }

                if (((IReadMessageLog)this).Update)
                {
                    // In update mode the caller's StartOID overrides both choices above, so
                    // reading resumes where the caller asks.
                    startOID = ((IReadMessageLog)this).StartOID;
                }

                // The time zone is read once per Execute and attached unchanged to every message
                // created in this run.
                TimeZoneInfo timeZoneInfo = TimeZoneReaderFactory.CreateTimeZoneReader(this).ReadTimeZoneInfo();

                // Calculate the number of events
                uint numberOfEvents = startOID > globalOID ? 0 : (globalOID - startOID);
                // The conditional above prevents uint underflow. With globalOID 250 and startOID
                // 200 there are 50 events, while startOID 300 gives 0 instead of a value near
                // uint.MaxValue.
                ProgressBarDialog.SetMaximum((int)numberOfEvents);

                // Read events in chunks of 10 events
                for (uint i = 0; i <= numberOfEvents; )
                {
                    // The loop counts decoded records in i and keeps going while i is at most
                    // numberOfEvents. For numberOfEvents 25 with full chunks, i goes 0, 10, 20,
                    // 30, so requests start at startOID, +10 and +20. A count of zero still makes
                    // one request.
                    logger.DebugFormat("PAC4200.ReadMessageLog.Execute (currentOid = {0})", startOID);

                    // Asks for up to ten records starting at startOID; the returned list may hold
                    // fewer.
                    IModbusResponseWithData<IList<byte[]>> response1 = pAC4200Master.ReadEventMemory(startOID, 10);
                    if (response1.CallState != CallStateEnum.Finished)
                    {
                        this.Status.SetFromCallStateEnum(response1.CallState);
                        return;
                    }

                    // An empty chunk leaves i and startOID unchanged, so without this break the
                    // same request would repeat while the counter condition still holds.
                    if (response1.Result.Count == 0)
                    {
                        break;
                    }

                    // Evaluate messages
                    foreach (byte[] resultArray in response1.Result)
                    {
                        // Get EventID
                        // 8 Event identifier
                        byte[] eventIdArray = new byte[2] { resultArray[8], resultArray[9] };
                        // Bytes 8 and 9 hold the event identifier. It selects the switch case in
                        // GetEventBoilerPlates and the severity lookup in GetMessageType.
                        BigEndianByteArray byteArray0 = new BigEndianByteArray(eventIdArray);
                        unconvertedObj = this.m_Converter.ConvertFrom(byteArray0);
                        ushort eventId = (ushort)this.m_Converter.ConvertTo(unconvertedObj, typeof(ushort));

                        // Get OID
                        // 0 Event index (global) 1. LSB ... 
                        byte[] oidArray = new byte[4] { resultArray[0], resultArray[1], resultArray[2], resultArray[3] };
                        // Bytes 0 to 3 hold the entry's own OID. This becomes the key that later
                        // going events and popup receipts use to find this entry through
                        // GetMessage.
                        BigEndianByteArray byteArray1 = new BigEndianByteArray(oidArray);
                        unconvertedObj = this.m_Converter.ConvertFrom(byteArray1);
                        uint oid = (uint)this.m_Converter.ConvertTo(unconvertedObj, typeof(uint));

                        // Get Timestamp
                        // 4 timestamp 1. LSB ...
                        byte[] timestampArray = new byte[4]
                        {
                            resultArray[4], resultArray[5], resultArray[6], resultArray[7]
                        };

                        // Bytes 4 to 7 hold the time the event occurred.
                        DateTime time = TransportValueConverter.CrumbsToDateTime(timestampArray);
                        // Rebuilding from the ticks labels the device time as UTC without shifting
                        // it. The device's zone is carried separately in the message's
                        // TimeZoneInfo.
                        time = new DateTime(time.Ticks, DateTimeKind.Utc);

                        // Get event boilerplates for each type of event
                        string[] eventBoilerPlates = this.GetEventBoilerPlates(eventId, resultArray, this);

                        // Create event message
                        Message messageEvent = new Message
                        {
                            Timestamp = time,
                            TimeZoneInfo = timeZoneInfo,
                            OID = new OID(oid),
                            BoilerPlates = eventBoilerPlates,
                            MessageType = GetMessageType(eventId),
                            EventID = eventId
                        };

                        messageEvent.ApplyResources(this.Device);
                        // Each entry is added before the next record is decoded, so a going event
                        // later in the same chunk can find its coming entry through GetMessage.
                        // The current record is not yet in the list while its own text parts are
                        // built.
                        m_Messages.Add(messageEvent);

                        m_LastOID = oid;
                        // Advances the progress bar by one step for each decoded entry, matching
                        // the maximum set from numberOfEvents.
                        ProgressBarDialog.PerformStep(1);
                    }                   

                    // Advancing by the returned count, not 10, keeps the OIDs contiguous when the
                    // device returns a short chunk. An empty chunk ends the loop above.
                    i += (uint)response1.Result.Count;
                    logger.DebugFormat("PAC4200.ReadMessages.Execute Excute numberOfRecords = {0}", i);
                    // Moves the read position past the records just returned, so the next request
                    // starts at the following OID.
                    startOID += (uint)response1.Result.Count;
                }
            }
            catch (Exception e)
            {
                // Only the exception message is logged at debug level; the exception is not
                // rethrown.
                logger.Debug(e.Message);
                // Reports the failure to the caller through Status rather than as an exception.
                this.Status.SetError<CorruptedDataReceivedError>();
            }

            // Runs after a completed loop and after a caught exception, but not after the early
            // returns for a failed call state.
            ProgressBarDialog.PerformStep(100);
        }

        /// <summary>
        /// Returns an array whose first element is a resource key or pattern and whose other
        /// elements are its arguments as strings. Coming events use _UpMsg keys and going events
        /// use _DownMsg keys. For a coming limit overrun with trigger value 230.5 on limit 3, the
        /// result is the LimitOverrun_UpMsg key, the channel text, "230.5", the unit and the limit
        /// 3 token.
        /// </summary>
        private string[] GetEventBoilerPlates(ushort eventNo, byte[] resultArray, IQueryMessage queryMessage)
        {
            // Timestamp is used in most messages
            byte[] timestampArray = new byte[4]
            {
                    resultArray[4], resultArray[5], resultArray[6], resultArray[7]
            };

            // Coming == true; Leaving == false
            BitArray arrayBool = new BitArray(new byte[] { resultArray[14] });
            // BitArray index 0 is the least significant bit, so index 7 is the top bit of byte 14.
            // A byte of 0x80 means coming and 0x7F means going.
            bool isComing = arrayBool.Get(7);
            // This localized word is used only in the default case.
            string comeOrGone = isComing ? Siemens.Automation.PMC.Properties.Resource.Coming : Siemens.Automation.PMC.Properties.Resource.Leaving;
            string[] eventLogMessagePearls;
            // Record layout used below: bytes 10 to 13 hold the coming OID for going events, bytes
            // 12 and 13 the instance, and bytes from 16 on hold event-specific data. The instance
            // bytes overlap the last two bytes of the coming OID field.
            switch (eventNo)
            {
                case 0x1:
                    {
                        eventLogMessagePearls = FormatBoilerPlates("DeviceStart_UpMsg");
                        break;
                    }
                case 0x2: //2			Device fault
                    {
                        // The fault source is passed as a plain decimal instance number, with no
                        // name lookup.
                        eventLogMessagePearls = FormatBoilerPlates("DeviceFault_UpMsg", GetInstanceDeviceFaultSource(resultArray));
                        break;
                    }
                case 0x3: //3			Network fault
                    {
                        eventLogMessagePearls = FormatBoilerPlates("NetworkFault_UpMsg", GetInstanceModuleSlot(resultArray));
                        break;
                    }
                case 0x4:
                    {
                        eventLogMessagePearls = FormatBoilerPlates("UpdateFault_UpMsg");
                        break;
                    }
                case 0x5: //5			Clock set
                    {
                        // Bytes 16 to 19 hold the newly set clock time. They replace the default
                        // timestamp bytes before conversion.
                        timestampArray[0] = resultArray[16];
                        timestampArray[1] = resultArray[17];
                        timestampArray[2] = resultArray[18];
                        timestampArray[3] = resultArray[19];
                        DateTime convertedTimestampe = TransportValueConverter.CrumbsToDateTime(timestampArray);
                        string timestamp5 = Device.DeviceTimestampToString(convertedTimestampe);
                        eventLogMessagePearls = FormatBoilerPlates("ClockSet_UpMsg", timestamp5);
                        break;
                    }
                case 0x6: //6			Sync fault
                    {
                        eventLogMessagePearls = FormatBoilerPlates("SyncFault_UpMsg");
                        break;
                    }
                case 0x7:
                    {
                        if (isComing)
                        {
                            string instMeasuerSignal = GetInstanceMeasureSignal(resultArray);
                            eventLogMessagePearls = FormatBoilerPlates("VoltageInterrupt_UpMsg", instMeasuerSignal);
                        }
                        else
                        {
                            // Going events reuse the arguments of the matching coming entry. The
                            // count of 1 supplies one unknown placeholder, matching the single
                            // argument of the coming message, if that entry is not found.
                            eventLogMessagePearls = GetBoilerPlatesFromComing(resultArray, queryMessage, "VoltageInterrupt_DownMsg", 1);
                        }
                        break;
                    }
                case 0x8: //8			Voltage overload	Instance specifies the voltage measurement signal causing the fault
                    {
                        if (isComing)
                        {
                            string instMeasuerSignal = GetInstanceMeasureSignal(resultArray);
                            float measuredValueOld = TransportValueConverter.CrumbsToFloat(new[] { resultArray[16], resultArray[17], resultArray[18], resultArray[19] });
                            float measuredValueNew = TransportValueConverter.CrumbsToFloat(new[] { resultArray[20], resultArray[21], resultArray[22], resultArray[23] });
                            // The value read from bytes 20 to 23 is passed before the value from
                            // bytes 16 to 19, so argument order differs from byte order.
                            eventLogMessagePearls = FormatBoilerPlates("VoltageOverload_UpMsg", instMeasuerSignal, measuredValueNew, measuredValueOld);
                        }
                        else
                        {
                            // Three placeholders replace the coming message's signal, new value
                            // and old value when the coming entry is missing.
                            eventLogMessagePearls = GetBoilerPlatesFromComing(resultArray, queryMessage, "VoltageOverload_DownMsg", 3);
                        }

                        break;
                    }
                case 0x9: //9			Current overload	Instance specifies the current measurement signal causing the fault
                    {
                        if (isComing)
                        {
                            string instMeasuerSignal = GetInstanceMeasureSignal(resultArray);
                            float measuredValueOld = TransportValueConverter.CrumbsToFloat(new[] { resultArray[16], resultArray[17], resultArray[18], resultArray[19] });
                            float measuredValueNew = TransportValueConverter.CrumbsToFloat(new[] { resultArray[20], resultArray[21], resultArray[22], resultArray[23] });

                            eventLogMessagePearls = FormatBoilerPlates("CurrentOverload_UpMsg", instMeasuerSignal, measuredValueNew, measuredValueOld);
                        }
                        else
                        {
                            eventLogMessagePearls = GetBoilerPlatesFromComing(resultArray, queryMessage, "CurrentOverload_DownMsg", 3);
                        }
                        break;
                    }
                case 0xA: //10		Limit overrun		Instance specifies the limit value identifier
                    {
                        if (isComing)
                        {
                            string limitName = GetInstanceLimit(resultArray);
                            ushort soType = TransportValueConverter.CrumbsToUShort(new[] { resultArray[16], resultArray[17] });
                            float triggerValue = TransportValueConverter.CrumbsToFloat(new[] { resultArray[18], resultArray[19], resultArray[20], resultArray[21] });
                            // Bytes 16 and 17 hold a source identifier that is looked up in the
                            // device's channel set. An unmatched identifier yields the Unknown
                            // text and an empty unit.
                            IChannel signal = Device.ParameterSetChannels.GetBySourceId<IChannel>(Convert.ToInt32(soType));
                            string soName = signal != null ? signal.Text : Siemens.Automation.PMC.Properties.Resource.Unknown;
                            string soUnit = signal != null ? signal.Unit : "";
                            eventLogMessagePearls = FormatBoilerPlates("LimitOverrun_UpMsg", soName, triggerValue, soUnit, limitName);
                        }
                        else
                        {
                            // Four placeholders match the four arguments of the coming limit
                            // message.
                            eventLogMessagePearls = GetBoilerPlatesFromComing(resultArray, queryMessage, "LimitOverrun_DownMsg", 4);
                        }
                        break;
                    }
                case 0xB: //11		Limit	underflow	Instance specifies the limit value identifier
                    {
                        if (isComing)
                        {
                            string instLimit = GetInstanceLimit(resultArray);
                            ushort soType = TransportValueConverter.CrumbsToUShort(new[] { resultArray[16], resultArray[17] });
                            float triggerValue = TransportValueConverter.CrumbsToFloat(new[] { resultArray[18], resultArray[19], resultArray[20], resultArray[21] });
                            IChannel signal = Device.ParameterSetChannels.GetBySourceId<IChannel>(Convert.ToInt32(soType));
                            string soName = signal != null ? signal.Text : Siemens.Automation.PMC.Properties.Resource.Unknown;
                            string soUnit = signal != null ? signal.Unit : "";
                            eventLogMessagePearls = FormatBoilerPlates("LimitUnderflow_UpMsg", soName, triggerValue, soUnit, instLimit);
                        }
                        else
                        {
                            eventLogMessagePearls = GetBoilerPlatesFromComing(resultArray, queryMessage, "LimitUnderflow_DownMsg", 4);
                        }
                        break;
                    }
                case 0xC: //12		Logic output	
                    {
                        // Logic output events take no arguments in either direction, so no coming
                        // entry is looked up.
                        if (isComing)
                        {
                            eventLogMessagePearls = FormatBoilerPlates("LogicOutput_UpMsg");
                        }
                        else
                        {
                            eventLogMessagePearls = FormatBoilerPlates("LogicOutput_DownMsg");
                        }
                        break;
                    }
                case 0xF: //15		Tariff switch
                    {
                        byte[] input0 = new byte[] { resultArray[16], resultArray[17] };
                        BigEndianByteArray byteArray0 = new BigEndianByteArray(input0);
                        object unconvertedObj = this.m_Converter.ConvertFrom(byteArray0);
                        ushort tariff = (ushort)this.m_Converter.ConvertTo(unconvertedObj, typeof(ushort));
                        byte[] input1 = new byte[] { resultArray[18], resultArray[19] };
                        BigEndianByteArray byteArray1 = new BigEndianByteArray(input1);
                        unconvertedObj = this.m_Converter.ConvertFrom(byteArray1);
                        ushort register = (ushort)this.m_Converter.ConvertTo(unconvertedObj, typeof(ushort));
                        // One is added to both numbers, so raw values 0 and 1 appear as 1 and 2.
                        // The int sums are boxed and turned into strings by FormatBoilerPlates.
                        eventLogMessagePearls = FormatBoilerPlates("TariffSwitch_UpMsg", tariff + 1, register + 1);
                        break;
                    }
                case 0x10: //16		Status digital input
                    {
                        if (isComing)
                        {
                            // The instance is shown as two decimal bytes joined by a dot; for
                            // example, bytes 1 and 2 give "1.2".
                            eventLogMessagePearls = FormatBoilerPlates("StatusDigitalInput_UpMsg", GetInstanceBinaryIo(resultArray));
                        }
                        else
                        {
                            eventLogMessagePearls = GetBoilerPlatesFromComing(resultArray, queryMessage, "StatusDigitalInput_DownMsg", 1);
                        }
                        break;
                    }
                case 0x11: //17		Digital output On
                    {
                        if (isComing)
                        {
                            eventLogMessagePearls = FormatBoilerPlates("DigitalOutputOn_UpMsg", GetInstanceBinaryIo(resultArray));
                        }
                        else
                        {
                            eventLogMessagePearls = GetBoilerPlatesFromComing(resultArray, queryMessage, "DigitalOutputOn_DownMsg", 1);
                        }
                        break;
                    }
                case 0x12: //18		Pulse output fault
                    {
                        if (isComing)
                        {
                            eventLogMessagePearls = FormatBoilerPlates("PulseFault_UpMsg", GetInstanceBinaryIo(resultArray));
                        }
                        else
                        {
                            eventLogMessagePearls = GetBoilerPlatesFromComing(resultArray, queryMessage, "PulseFault_DownMsg", 1);
                        }
                        break;
                    }
                case 0x13: //19 Time set
                    {
                        timestampArray[0] = resultArray[16];
                        timestampArray[1] = resultArray[17];
                        timestampArray[2] = resultArray[18];
                        timestampArray[3] = resultArray[19];
                        DateTime convertedDate = TransportValueConverter.CrumbsToDateTime(timestampArray);
                        string timestamp19 = Device.DeviceTimestampToString(convertedDate);
                        // Like the clock set case, this reads the new time from bytes 16 to 19,
                        // and it also names the interface that caused the change.
                        eventLogMessagePearls = FormatBoilerPlates("TimeSet_UpMsg", timestamp19, GetInstanceInterfaceSource(resultArray));
                        break;
                    }
                case 0x14: //20 Factory setting
                    {
                        eventLogMessagePearls = FormatBoilerPlates("FactorySetting_UpMsg", GetInstanceInterfaceSource(resultArray));
                        break;
                    }
                case 0x15: //21 Basic
                    {
                        eventLogMessagePearls = FormatBoilerPlates("BasicSettingsChanged_UpMsg", GetInstanceInterfaceSource(resultArray));
                        break;
                    }
                case 0x16: //22 Settings Changed
                    {
                        eventLogMessagePearls = FormatBoilerPlates("SettingsChanged_UpMsg", GetInstanceInterfaceSource(resultArray));
                        break;
                    }
                case 0x17: //23 ComSettingsChanged
                    {
                        eventLogMessagePearls = FormatBoilerPlates("ComSettingsChanged_UpMsg", GetInstanceInterfaceSource(resultArray));
                        break;
                    }
                case 0x18: //24 ExtremValuesReset
                    {
                        // This device seems to produce two different data outputs.
                        byte[] input = new byte[] { resultArray[16], resultArray[17] };
                        // A zero in bytes 16 and 17 selects the first message and any other value
                        // selects the second. The value itself is not passed as an argument.
                        BigEndianByteArray byteArray = new BigEndianByteArray(input);
                        object unconvertedObj = this.m_Converter.ConvertFrom(byteArray);
                        ushort value = (ushort)this.m_Converter.ConvertTo(unconvertedObj, typeof(ushort));

                        if (value == 0)
                        {
                            eventLogMessagePearls = FormatBoilerPlates("ExtremValuesReset_UpMsg", GetInstanceInterfaceSource(resultArray));
                        }
                        else
                        {
                            eventLogMessagePearls = FormatBoilerPlates("ExtremValuesReset_UpMsg2", GetInstanceInterfaceSource(resultArray));
                        }
                        break;
                    }
                case 0x19: //25 WorkHourCounterReset
                    {
                        // The four bytes from 16 on are passed as a uint counter value.
                        byte[] input = new byte[] { resultArray[16], resultArray[17], resultArray[18], resultArray[19] };
                        BigEndianByteArray byteArray = new BigEndianByteArray(input);
                        object unconvertedObj = this.m_Converter.ConvertFrom(byteArray);
                        uint result = (uint)this.m_Converter.ConvertTo(unconvertedObj, typeof(uint));
                        eventLogMessagePearls = FormatBoilerPlates("WorkHourCounterReset_UpMsg", result, GetInstanceInterfaceSource(resultArray));
                        break;
                    }
                case 0x1A: //26 EnergyDayCounterReset
                    {
                        eventLogMessagePearls = FormatBoilerPlates("EnergyDayCounterReset_UpMsg", GetInstanceInterfaceSource(resultArray));
                        break;
                    }
                case 0x1B: //27 RecordingDeleted
                    {
                        eventLogMessagePearls = FormatBoilerPlates("RecordingDeleted_UpMsg", GetInstanceInterfaceSource(resultArray));
                        break;
                    }
                case 0x1C: //28 LoadProfileDeleted
                    {
                        eventLogMessagePearls = FormatBoilerPlates("LoadProfileDeleted_UpMsg", GetInstanceInterfaceSource(resultArray));
                        break;
                    }
                case 0x1D: //29 EnergyCounterReset
                    {
                        // The length check guards the read of bytes 16 and 17. Shorter records get
                        // the message without a value, yet they still need at least 15 bytes for
                        // the instance and direction reads above.
                        if (resultArray.Length >= 18)
                        {
                            // This device seems to produce two different data outputs.
                            byte[] input = new byte[] { resultArray[16], resultArray[17] };
                            BigEndianByteArray byteArray = new BigEndianByteArray(input);
                            object unconvertedObj = this.m_Converter.ConvertFrom(byteArray);
                            ushort value = (ushort)this.m_Converter.ConvertTo(unconvertedObj, typeof(ushort));
                            eventLogMessagePearls = FormatBoilerPlates("EnergyCounterReset_UpMsg2", value, GetInstanceInterfaceSource(resultArray));
                        }
                        else
                        {
                            eventLogMessagePearls = FormatBoilerPlates("EnergyCounterReset_UpMsg", GetInstanceInterfaceSource(resultArray));
                        }

                        break;
                    }
                case 0x1F: //31 UniversalCounterReset
                    {
                        if (resultArray.Length >= 18)
                        {
                            // This device seems to produce two different data outputs.
                            byte[] input = new byte[] { resultArray[16], resultArray[17] };
                            // Only a non-zero value in bytes 16 and 17 selects the variant that
                            // shows the value. A zero value, or a record too short to hold it,
                            // gives the plain message.
                            BigEndianByteArray byteArray = new BigEndianByteArray(input);
                            object unconvertedObj = this.m_Converter.ConvertFrom(byteArray);
                            ushort value = (ushort)this.m_Converter.ConvertTo(unconvertedObj, typeof(ushort));

                            if (value != 0)
                            {
                                eventLogMessagePearls = FormatBoilerPlates("UniversalCounterReset_UpMsg2", value, GetInstanceInterfaceSource(resultArray));
                            }
                            else
                            {
                                eventLogMessagePearls = FormatBoilerPlates("UniversalCounterReset_UpMsg", GetInstanceInterfaceSource(resultArray));
                            }
                        }
                        else
                        {
                            eventLogMessagePearls = FormatBoilerPlates("UniversalCounterReset_UpMsg", GetInstanceInterfaceSource(resultArray));
                        }
                        break;
                    }
                case 0x20: //32 PasswordProtectionOn
                    {
                        eventLogMessagePearls = FormatBoilerPlates("PasswordProtectionOn_UpMsg", GetInstanceInterfaceSource(resultArray));
                        break;
                    }
                case 0x21: //33 PasswordSet
                    {
                        eventLogMessagePearls = FormatBoilerPlates("PasswordSet_UpMsg", GetInstanceInterfaceSource(resultArray));
                        break;
                    }
                case 0x22: //34 FirmwareUpdate
                    {
                        // Byte 16 becomes a character and bytes 17 to 19 become decimal numbers.
                        // For example, 'V', 3, 1 and 2 produce "V3.1.2".
                        string firmware = Convert.ToString((char)resultArray[16], CultureInfo.InvariantCulture) + resultArray[17].ToString(CultureInfo.InvariantCulture) + "." + resultArray[18] + "." + resultArray[19];
                        eventLogMessagePearls = FormatBoilerPlates("FirmwareUpdate_UpMsg", firmware, GetInstanceInterfaceSource(resultArray));
                        break;
                    }
                case 0x23: //35 PopupReceipt
                    {
                        // Bytes 16 to 19 hold the OID of the acknowledged entry.
                        byte[] input = new byte[] { resultArray[16], resultArray[17], resultArray[18], resultArray[19] };
                        BigEndianByteArray byteArray = new BigEndianByteArray(input);
                        object unconvertedObj = this.m_Converter.ConvertFrom(byteArray);
                        uint result = (uint)this.m_Converter.ConvertTo(unconvertedObj, typeof(uint));
                        Message msg = queryMessage.GetMessage(result);

                        if (msg != null)
                        {
                            // The found entry's complete text parts, including its own key, follow
                            // the receipt key, so the receipt text can embed the acknowledged
                            // message.
                            object[] msgObjects = new[] { "PopupReceipt_UpMsg" }.Concat(msg.BoilerPlates).ToArray();
                            eventLogMessagePearls = FormatBoilerPlates(msgObjects);
                        }
                        else
                        {
                            // If the acknowledged entry has not been read, only its raw OID number
                            // is shown.
                            eventLogMessagePearls = FormatBoilerPlates("PopupReceipt_UpMsg", result);
                        }
                        break;
                    }
                case 0x24: //36 BatteryChange
                    {
                        eventLogMessagePearls = FormatBoilerPlates("BatteryChange_UpMsg");
                        break;
                    }
                case 0x25: //37 AuxPowerFault
                    {
                        eventLogMessagePearls = FormatBoilerPlates("AuxPowerFault_UpMsg");
                        break;
                    }
                case 0x26: //38 VoltageSag
                    {
                        eventLogMessagePearls = FormatBoilerPlates("VoltageSag_UpMsg");
                        break;
                    }
                case 0x27: //39 VoltageSwell
                    {
                        eventLogMessagePearls = FormatBoilerPlates("VoltageSwell_UpMsg");
                        break;
                    }
                case 0x28: //40 VoltageInterruption
                    {
                        eventLogMessagePearls = FormatBoilerPlates("VoltageInterruption_UpMsg");
                        break;
                    }
                default:
                    {
                        // Unlisted identifiers, including 0, 13, 14 and 30, return the pattern and
                        // its two arguments as separate elements; nothing is formatted into the
                        // pattern here.
                        eventLogMessagePearls = FormatBoilerPlates("unknown eventID={0} {1}", eventNo, comeOrGone);
                        break;
                    }
            }

            return eventLogMessagePearls;
        }

        Message IQueryMessage.GetMessage(uint oid)
        {
            // A linear search that returns the first entry with the given OID, or null if none
            // matches. The cast expects every stored entry to be a Message.
            return (Message)m_Messages.FirstOrDefault(x => x.OID.Value == oid);
        }

        /// <summary>
        /// Turns each argument into a string with ToString, so float values follow the current
        /// culture, for example "230,5" under a German culture. A null element throws
        /// NullReferenceException.
        /// </summary>
        private string[] FormatBoilerPlates(params Object[] pearls)
        {
            string[] boilerPlates = new string[pearls.Length];
            for (int i = 0; i < pearls.Length; i++)
            {
                boilerPlates[i] = pearls[i].ToString();
            }

            return boilerPlates;
        }

        private string[] GetBoilerPlatesFromComing(byte[] resultArray, IQueryMessage queryMessage, string eventMessage, int parameterCount)
        {
            // The coming OID is read from bytes 10 to 13 of the going record.
            uint comingOid = GetComingOid(resultArray);
            Message comingMsg = queryMessage.GetMessage(comingOid);

            List<object> messages = new List<object> { eventMessage };
            if (comingMsg != null)
            {
                // Skip(1) drops the coming entry's own key and keeps its arguments. A coming entry
                // holding the key, "{L1-N}", "250" and "240" yields the going key followed by
                // "{L1-N}", "250" and "240".
                messages.AddRange(comingMsg.BoilerPlates.Skip(1));
            }
            else
            {
                for (int i = 0; i < parameterCount; i++)
                {
                    // One unknown placeholder per expected argument keeps the going message's
                    // argument count stable when the coming entry is missing.
                    messages.Add("{PAC4200_Unknown}");
                }
            }

            object[] messagesObjArr = messages.ToArray();
            return FormatBoilerPlates(messagesObjArr);
        }

        private static UInt32 GetComingOid(IList<Byte> a)
        {
            // Reads bytes 10 to 13 as a uint.
            return TransportValueConverter.CrumbsToUInt32(new[] { a[10], a[11], a[12], a[13] });
        }

        private static ushort GetInstance(IList<Byte> a)
        {
            // Reads bytes 12 and 13 as a ushort. The GetInstance helpers below either show this
            // number directly or map it to a token.
            return TransportValueConverter.CrumbsToUShort(new[] { a[12], a[13], });
        }

        private static string GetInstanceDeviceFaultSource(IList<Byte> a)
        {
            return GetInstance(a).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Instance values 0 to 12 map to limit tokens, and any other value gives an empty string.
        /// </summary>
        private static string GetInstanceLimit(IList<Byte> a)
        {
            switch (GetInstance(a))
            {
                case 0x0:
                    return "{PAC4200_LM0}";
                case 0x1: //1 LM1
                    return "{PAC4200_LM1}";
                case 0x2: //2 LM2
                    return "{PAC4200_LM2}";
                case 0x3: //3 LM3
                    return "{PAC4200_LM3}";
                case 0x4: //4 LM4     
                    return "{PAC4200_LM4}";
                case 0x5: //5 LM5 
                    return "{PAC4200_LM5}";
                case 0x6: //6 LM6 
                    return "{PAC4200_LM6}";
                case 0x7: //7 LM7
                    return "{PAC4200_LM7}";
                case 0x8: //8 LM8
                    return "{PAC4200_LM8}";
                case 0x9: //9  LM9
                    return "{PAC4200_LM9}";
                case 0xA: //10 LM10
                    return "{PAC4200_LM10}";
                case 0xB: //11 LM11
                    return "{PAC4200_LM11}";
                case 0xC: //12 LM12
                    return "{PAC4200_LM12}";
            }

            return "";
        }

        /// <summary>
        /// Instance values 0 to 5 map to the three phase-to-neutral and three phase-to-phase
        /// voltage tokens, and other values give an empty string.
        /// </summary>
        private static string GetInstanceMeasureSignal(IList<Byte> a)
        {
            switch (GetInstance(a))
            {
                case 0x0:
                    return "{L1-N}";
                case 0x1:
                    return "{L2-N}";
                case 0x2:
                    return "{L3-N}";
                case 0x3:
                    return "{L1-L2}";
                case 0x4:
                    return "{L2-L3}";
                case 0x5:
                    return "{L3-L1}";
            }

            return "";
        }

        /// <summary>
        /// Instance values 0 to 2 map to the base unit and the two slots, and other values give an
        /// empty string.
        /// </summary>
        private static string GetInstanceModuleSlot(IList<Byte> a)
        {
            switch (GetInstance(a))
            {
                case 0x0:
                    return "{PAC4200_PMD}";
                case 0x1:
                    return "{PAC4200_SLOT1}";
                case 0x2:
                    return "{PAC4200_SLOT2}";
            }

            return "";
        }

        /// <summary>
        /// Instance values 0 to 4 name the interface that triggered the event, and other values
        /// give an empty string.
        /// </summary>
        private static string GetInstanceInterfaceSource(IList<Byte> a)
        {
            switch (GetInstance(a))
            {
                case 0x0:
                    return "{PAC4200_Interface_PMD}";
                case 0x1:
                    return "{PAC4200_Interface_HMI}";
                case 0x2:
                    return "{PAC4200_Interface_ETHERNET}";
                case 0x3:
                    return "{PAC4200_Interface_SLOT1}";
                case 0x4:
                    return "{PAC4200_Interface_SLOT2}";
            }

            return "";
        }

        private static string GetInstanceBinaryIo(IList<Byte> a)
        {
            // Uses the two raw bytes rather than the combined GetInstance value; bytes 1 and 2
            // give "1.2".
            return String.Format("{0}.{1}", a[12], a[13]);
        }

        /// <summary>
        /// Looks up the severity configured in the device's property set for an event identifier.
        /// </summary>
        private MessageType GetMessageType(ushort eventId)
        {
            // Identifiers beyond the table, such as 41 or higher, fall back to Alert.
            if (eventId >= this.c_EventNames.Length)
            {
                return MessageType.Alert;
            }

            string eventTypeWithoutPrefix = this.c_EventNames[eventId];

            // Identifiers without a table name fall back to Alert as well.
            if (eventTypeWithoutPrefix == "")
            {
                return MessageType.Alert;
            }

            // For example, identifier 8 gives the key VoltageOverload_WarningLevel.
            string eventTypeWithPrefix = eventTypeWithoutPrefix + "_WarningLevel";

            // The property's value is converted to an int and cast to MessageType.
            return (MessageType)this.Device.ParameterSetProperties.Get<IProperty>(eventTypeWithPrefix).Value.ToInt();
        }
    }
}
