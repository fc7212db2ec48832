/*
 * Reads the device's event log and writes it as localized text to a file. Execute takes the
 * current position from holding registers 223 and 224 and steps 4096 positions back from it. It
 * then reads records through IPAC4200CustomMaster.ReadEventMemory in batches of up to ten,
 * continuing after the last record of each full batch. GetEventText turns each record into one
 * line, using the event ID in bytes 8-9, the timestamp in bytes 4-7, a direction flag in byte 14
 * and event-specific values from byte 16 on. WriteToFile stores the collected lines at the path in
 * the NewFilePath parameter, and one shared converter does all big-endian decoding.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using log4net;
using Siemens.Automation.PMC.Base.Driver.Helpers.Converter;
using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.Functions;
using Siemens.Automation.PMC.Base.Datatypes.Enums.DeviceActions;
using Siemens.Automation.PMC.Driver.PAC4200.Actions.CustomModbusFunctions;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Driver.PAC4200.Actions
{
    class MessagesAction : PAC4200DeviceAction
    {
        /// <summary>
        /// Shared by Execute and GetEventText; every numeric field is decoded in two steps,
        /// ConvertFrom on a big-endian wrapper and then ConvertTo the wanted type.
        /// </summary>
        Base.Driver.Helpers.Converter.BigEndianConverter converter = new Base.Driver.Helpers.Converter.BigEndianConverter();

        /// <summary>
        /// One logger for the whole class, used for per-record decoding errors and, at debug level,
        /// for the message of an exception that stops reading.
        /// </summary>
        public static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
      
        /// <summary>
        /// Constructor for a new DeviceAction
        /// </summary>
        /// <param name="name">Name of the action</param>
        /// <param name="localizedName">Localized action name</param>
        /// <param name="menuName">Displayed action name in context menu</param>
        /// <param name="type">Action type</param>
        public MessagesAction(string name, string localizedName, string menuName, DeviceActionTypeEnum type) :
            base(name, localizedName, menuName, type)
        {
        }

        /// <summary>
        /// Constructor for a new DeviceAction
        /// </summary>
        /// <param name="name">Name of the action</param>
        /// <param name="localizedName">Localized action name</param>
        /// <param name="menuName">Displayed action name in context menu</param>
        /// <param name="type">Action type</param>
        /// <param name="timeout">Action timeout</param>
        public MessagesAction(string name, string localizedName, string menuName, DeviceActionTypeEnum type, TimeSpan timeout) :
            base(name, localizedName, menuName, type, timeout)
        {
        }

        /// <summary>
        /// Returns false, with CommunicationState set to the failing call state, when a read does
        /// not finish. Otherwise it returns true and sets Finished, also after an exception, in
        /// which case only the lines gathered before it are written.
        /// </summary>
        public override bool Execute()
        {
            StringBuilder resultText = new StringBuilder();
            // The cast is outside the try block, so a master without the custom interface makes
            // Execute throw instead of returning false.
            IPAC4200CustomMaster iMaster = (IPAC4200CustomMaster)Master;

            try
            {
                //Read Event Memory Position
                Base.Driver.Protocols.Modbus.IModbusResponseWithData<System.UInt16[]> position = 
                    Master.ReadHoldingRegisters(223, 2);
                
                // If the position read fails, nothing more is read and no file is written.
                if (position.CallState != Base.Driver.Protocols.Modbus.CallStateEnum.Finished)
                {
                    CommunicationState = position.CallState;
                    return false;
                }

                // The two 16-bit registers are joined through the big-endian converter into one
                // 32-bit unsigned position.
                BigEndianUShortArray beuArray = new BigEndianUShortArray(position.Result);
                object tmp = converter.ConvertFrom(beuArray);
                // The start position is then set 4096 below top. For top = 5000 it becomes 904;
                // for top = 100, which is below 4096, it becomes (4294967295 - 4096) + 100 =
                // 4294963299 instead of going negative.
                uint top = (uint)converter.ConvertTo(tmp, typeof(uint));

                //set first event pos
                top = (top >= 4096) ? top - 4096 : (UInt32.MaxValue - 4096) + top;

                // Ten is both the batch size requested and the loop test. A batch that returns
                // exactly ten records leads to another read, and any other count ends the loop
                // after that batch is processed.
                uint resultSize = 10;

                while (resultSize == 10)
                {
                    //Read Event Memory
                    Base.Driver.Protocols.Modbus.IModbusResponseWithData<IList<byte[]>> messages = iMaster.ReadEventMemory(
                        top, (byte)resultSize);

                    // A failed batch read returns false at once, and the lines from earlier
                    // batches are not written to the file.
                    if (messages.CallState != Base.Driver.Protocols.Modbus.CallStateEnum.Finished)
                    {
                        CommunicationState = messages.CallState;
                        return false;
                    }

                    // With zero records the for loop does nothing, top stays the same and the
                    // while loop ends.
                    resultSize = (uint)messages.Result.Count;

                    for (int i = 0; i < resultSize; i++)
                    {
                        // Bytes 8 and 9 of each record hold the event ID as a big-endian 16-bit
                        // value.
                        byte[] therealID = new byte[2];
                        therealID[0] = messages.Result[i][8];
                        therealID[1] = messages.Result[i][9];
                        // therealtime refers to the same two-byte array as therealID; no copy is
                        // made.
                        byte[] therealtime = therealID;
                        BigEndianByteArray beTheRealTime = new BigEndianByteArray(therealtime);
                        tmp = converter.ConvertFrom(beTheRealTime);

                        ushort eventID = (ushort)converter.ConvertTo(tmp, typeof(ushort));
                        string messageText = string.Empty;

                        // Decoding errors are caught per record, so a short or unexpected record
                        // yields a placeholder line and the remaining records are still processed.
                        try
                        {
                            //Build Event Text and append it to the result string to be displayed
                            messageText = GetEventText(eventID, messages.Result[i]);
                        }
                        catch (Exception ex1)
                        {
                            logger.Error("Error building event text with ID: " + eventID.ToString() + ex1.Message);
                            // The placeholder line keeps the event ID so the failed record can
                            // still be found in the file.
                            messageText = "---------- Error building event text with event ID: " + eventID.ToString() + " ----------";
                        }

                        //Write to result string
                        resultText.Append(messageText);
                        // Each record gives exactly one line in the output.
                        resultText.AppendLine();

                        //Read Timestamp
                        if (i == resultSize - 1)
                        {
                            // Only the last record of a batch is used here. Its bytes 0-3 form a
                            // 32-bit value, and the next batch starts one past it, so records
                            // already read are not requested again.
                            byte[] mostRecentID = new byte[4];
                            mostRecentID[0] = messages.Result[i][0];
                            mostRecentID[1] = messages.Result[i][1];
                            mostRecentID[2] = messages.Result[i][2];
                            mostRecentID[3] = messages.Result[i][3];
                            byte[] mostRecentTime = mostRecentID;
                            BigEndianByteArray beMostRecentTime = new BigEndianByteArray(mostRecentTime);
                            tmp = converter.ConvertFrom(beMostRecentTime);
                            uint mostRecentTop = (uint)converter.ConvertTo(tmp, typeof(uint));

                            //Get new Bottom Position
                            top = mostRecentTop + 1;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Reading stops at the first exception outside the per-record handler; the text
                // gathered so far is still written below.
                if (logger.IsDebugEnabled) logger.Debug(ex.Message);
                CommunicationState = Base.Driver.Protocols.Modbus.CallStateEnum.CorruptedDataReceived;
            }
                
            // Reached after the loop completes or after an exception; the earlier false returns
            // skip it.
            WriteToFile(resultText);

            CommunicationState = Base.Driver.Protocols.Modbus.CallStateEnum.Finished;
            return true;
        }

        /// <summary>
        /// Builds one line for a record from a resource format string chosen by eventID. Every
        /// known ID passes the timestamp from bytes 4-7 as the first argument, and unknown IDs give
        /// the UnknownEvent text. A record too short for the bytes an event reads throws
        /// IndexOutOfRangeException, which Execute catches per record.
        /// </summary>
        private string GetEventText(ushort eventID, byte[] resultArray)
        {
            byte[] TimestampByteArray = new byte[4];
            TimestampByteArray[0] = resultArray[4];
            TimestampByteArray[1] = resultArray[5];
            TimestampByteArray[2] = resultArray[6];
            TimestampByteArray[3] = resultArray[7];

            // The timestamp string is made before the switch, so cases 5 and 19 can reuse
            // TimestampByteArray for a second timestamp without changing this one.
            string deviceTimeStamp = ParameterSet.DeviceTimestampToString(TimestampByteArray);

            byte[] infoByte = new byte[1];
            infoByte[0] = resultArray[14];
            // BitArray numbers the bits of a byte from the least significant, so bit 7 is the top
            // bit. An info byte of 0x80 gives true (up), and 0x7F gives false (down).
            BitArray info = new BitArray(infoByte);
            bool direction = info.Get(7); //true = "up"

            string messageText = string.Empty;
            // Events that do not test direction use their up text whatever byte 14 holds.
            switch (eventID)
            {
                //>case << 1
                case 1:
                    // Events 1 to 4 and 6 report only the timestamp.
                    messageText = string.Format(Resources.DeviceStart_UpMsg, deviceTimeStamp);
                    break;

                //>case << 2
                case 2:
                    messageText = string.Format(Resources.DeviceFault_UpMsg, deviceTimeStamp);
                    break;

                //>case << 3
                case 3:
                    messageText = string.Format(Resources.NetworkFault_UpMsg, deviceTimeStamp);
                    break;

                //>case << 4
                case 4:
                    messageText = string.Format(Resources.UpdateFault_UpMsg, deviceTimeStamp);
                    break;

                //>case << 5
                case 5:
                    // Bytes 16-19 hold a second timestamp, formatted the same way as the record
                    // time and passed as the second argument.
                    TimestampByteArray[0] = resultArray[16];
                    TimestampByteArray[1] = resultArray[17];
                    TimestampByteArray[2] = resultArray[18];
                    TimestampByteArray[3] = resultArray[19];

                    string deviceSetTimestamp = ParameterSet.DeviceTimestampToString(TimestampByteArray);

                    messageText = string.Format(Resources.ClockSet_UpMsg, deviceTimeStamp, deviceSetTimestamp);
                    break;
                    
                //>case << 6
                case 6:
                    messageText = string.Format(Resources.SyncFault_UpMsg, deviceTimeStamp);
                    break;
                    
                //>case << 7
                case 7:
                    // Only the direction flag selects the text; no payload bytes are read for this
                    // event.
                    if (direction)
                    {
                        messageText = string.Format(Resources.VoltageInterrupt_UpMsg, deviceTimeStamp);
                    }
                    else
                    {
                        messageText = string.Format(Resources.VoltageInterrupt_DownMsg, deviceTimeStamp);
                    }

                    break;
                    
                //>case << 8
                case 8:
                    if (direction)
                    {
                        //[16-19] voltage value
                        byte[] valueByteArray = new byte[4];
                        // In the up case the payload holds two big-endian floats: the measured
                        // voltage in bytes 16-19 and its limit in bytes 20-23. The down text
                        // carries only the timestamp.
                        valueByteArray[0] = resultArray[16];
                        valueByteArray[1] = resultArray[17];
                        valueByteArray[2] = resultArray[18];
                        valueByteArray[3] = resultArray[19];
                        byte[] value = valueByteArray;
                        BigEndianByteArray bevalue = new BigEndianByteArray(value);
                        object tmp1 = converter.ConvertFrom(bevalue);
                        float voltageValue = (float)converter.ConvertTo(tmp1, typeof(float));

                        //[20-23] voltage limit
                        byte[] limitByteArray = new byte[4];
                        limitByteArray[0] = resultArray[20];
                        limitByteArray[1] = resultArray[21];
                        limitByteArray[2] = resultArray[22];
                        limitByteArray[3] = resultArray[23];
                        byte[] limit = limitByteArray;
                        BigEndianByteArray belimit = new BigEndianByteArray(limit);
                        object tmp11 = converter.ConvertFrom(belimit);
                        float voltageLimit = (float)converter.ConvertTo(tmp11, typeof(float));

                        messageText = string.Format(Resources.VoltageOverload_UpMsg, deviceTimeStamp, voltageValue,
                            voltageLimit);
                    }
                    else
                    {
                        messageText = string.Format(Resources.VoltageOverload_DownMsg, deviceTimeStamp);
                    }

                    break;
                    
                //>case << 9
                case 9:
                    if (direction)
                    {
                        //[16-19] current value
                        byte[] valueByteArray = new byte[4];
                        // Same layout as event 8, with current value and limit in place of
                        // voltage.
                        valueByteArray[0] = resultArray[16];
                        valueByteArray[1] = resultArray[17];
                        valueByteArray[2] = resultArray[18];
                        valueByteArray[3] = resultArray[19];
                        byte[] value = valueByteArray;
                        BigEndianByteArray bevalue = new BigEndianByteArray(value);
                        object tmp1 = converter.ConvertFrom(bevalue);
                        float currentValue = (float)converter.ConvertTo(tmp1, typeof(float));

                        //[20-23] current limit
                        byte[] limitByteArray = new byte[4];
                        limitByteArray[0] = resultArray[20];
                        limitByteArray[1] = resultArray[21];
                        limitByteArray[2] = resultArray[22];
                        limitByteArray[3] = resultArray[23];
                        byte[] limit = limitByteArray;
                        BigEndianByteArray belimit = new BigEndianByteArray(limit);
                        object tmp11 = converter.ConvertFrom(belimit);
                        float currentLimit = (float)converter.ConvertTo(tmp11, typeof(float));

                        messageText = string.Format(Resources.CurrentOverload_UpMsg, deviceTimeStamp, currentValue,
                            currentLimit);
                    }
                    else
                    {
                        messageText = string.Format(Resources.CurrentOverload_DownMsg, deviceTimeStamp);
                    }
                    break;
                    
                //>case 10
                case 10:
                    if (direction)
                    {
                        //[16-17] limit number
                        byte[] limitByteArray = new byte[2];
                        // Bytes 16-17 give a limit number, which ParameterSet.GetChannelDescriptor
                        // turns into a channel description, and bytes 18-21 give the measured
                        // float. These fields sit two bytes earlier than the float in events 8 and
                        // 9.
                        limitByteArray[0] = resultArray[16];
                        limitByteArray[1] = resultArray[17];
                        byte[] climit = limitByteArray;
                        BigEndianByteArray beclimit = new BigEndianByteArray(climit);
                        object tmp1 = converter.ConvertFrom(beclimit);
                        UInt16 limitNumber = (ushort)converter.ConvertTo(tmp1, typeof(ushort));

                        //[18-21] measured measures
                        byte[] measuredByteArray = new byte[4];
                        measuredByteArray[0] = resultArray[18];
                        measuredByteArray[1] = resultArray[19];
                        measuredByteArray[2] = resultArray[20];
                        measuredByteArray[3] = resultArray[21];
                        byte[] measured = measuredByteArray;
                        BigEndianByteArray bemeasured = new BigEndianByteArray(measured);
                        object tmp11 = converter.ConvertFrom(bemeasured);
                        float measuredValue = (float)converter.ConvertTo(tmp11, typeof(float));

                        messageText = string.Format(Resources.LimitOverrun_UpMsg, deviceTimeStamp, 
                            ParameterSet.GetChannelDescriptor(limitNumber), measuredValue);
                    }
                    else
                    {
                        // In the down direction, limit events report only the timestamp, without
                        // limit number or measured value.
                        messageText = string.Format(Resources.LimitOverrun_DownMsg, deviceTimeStamp);
                    }

                    break;
                    
                //>case << 11
                case 11:
                    if (direction)
                    {
                        //[16-17] limit number
                        byte[] limitByteArray = new byte[2];
                        // Reads the same fields as event 10 and differs only in the resource texts
                        // used.
                        limitByteArray[0] = resultArray[16];
                        limitByteArray[1] = resultArray[17];
                        byte[] climit = limitByteArray;
                        BigEndianByteArray beclimit = new BigEndianByteArray(climit);
                        object tmp1 = converter.ConvertFrom(beclimit);
                        UInt16 limitNumber = (ushort)converter.ConvertTo(tmp1, typeof(ushort));

                        //[18-21] measured measures
                        byte[] measuredByteArray = new byte[4];
                        measuredByteArray[0] = resultArray[18];
                        measuredByteArray[1] = resultArray[19];
                        measuredByteArray[2] = resultArray[20];
                        measuredByteArray[3] = resultArray[21];
                        byte[] measured = measuredByteArray;
                        BigEndianByteArray bemeasured = new BigEndianByteArray(measured);
                        object tmp11 = converter.ConvertFrom(bemeasured);
                        float measuredValue = (float)converter.ConvertTo(tmp11, typeof(float));

                        messageText = string.Format(Resources.LimitUnderflow_UpMsg, deviceTimeStamp, 
                            ParameterSet.GetChannelDescriptor(limitNumber), measuredValue);
                    }
                    else
                    {
                        messageText = string.Format(Resources.LimitUnderflow_DownMsg, deviceTimeStamp);
                    }
                    break;
                    
                //>case << 12
                case 12:
                    if (direction)
                    {
                        messageText = string.Format(Resources.LogicOutput_UpMsg, deviceTimeStamp);
                    }
                    else
                    {
                        messageText = string.Format(Resources.LogicOutput_DownMsg, deviceTimeStamp);
                    }
                    break;

                //>case << 15
                case 15:
                    //[16-17] digital output
                    byte[] doByteArray = new byte[2];
                    // This event has no direction check. Bytes 16-17 give a digital output number
                    // and bytes 18-19 the current tariff, both as 16-bit values.
                    doByteArray[0] = resultArray[16];
                    doByteArray[1] = resultArray[17];
                    byte[] doValues = doByteArray;
                    BigEndianByteArray bedoValues = new BigEndianByteArray(doValues);
                    object tmp = converter.ConvertFrom(bedoValues);
                    UInt16 digitalOutputNumber = (ushort)converter.ConvertTo(tmp, typeof(ushort));

                    //[18-19] current tariff
                    byte[] ctByteArray3 = new byte[2];
                    ctByteArray3[0] = resultArray[18];
                    ctByteArray3[1] = resultArray[19];
                    byte[] current = ctByteArray3;
                    BigEndianByteArray becurrent = new BigEndianByteArray(current);
                    object tmp3 = converter.ConvertFrom(becurrent);
                    UInt16 currentTariff = (ushort)converter.ConvertTo(tmp3, typeof(ushort));

                    messageText = string.Format(Resources.TariffSwitch_UpMsg, deviceTimeStamp, 
                        digitalOutputNumber, currentTariff);
                    break;

                //>case << 16
                case 16:
                    if (direction)
                    {
                        // Events 16, 17 and 18 choose up or down text by direction and read no
                        // payload.
                        messageText = string.Format(Resources.StatusDigitalInput_UpMsg, deviceTimeStamp);
                    }
                    else
                    {
                        messageText = string.Format(Resources.StatusDigitalInput_DownMsg, deviceTimeStamp);
                    }
                    break;
                    
                //>case << 17
                case 17:
                    if (direction)
                    {
                        messageText = string.Format(Resources.DigitalOutputOn_UpMsg, deviceTimeStamp);
                    }
                    else
                    {
                        messageText = string.Format(Resources.DigitalOutputOn_DownMsg, deviceTimeStamp);
                    }
                    break;
                    
                //>case << 18
                case 18:
                    if (direction)
                    {
                        messageText = string.Format(Resources.PulseFault_UpMsg, deviceTimeStamp);

                    }
                    else
                    {
                        messageText = string.Format(Resources.PulseFault_DownMsg, deviceTimeStamp);
                    }
                    break;
                    
                //>case << 19
                case 19:
                    // As in event 5, bytes 16-19 carry the time that was set, formatted as a
                    // second timestamp.
                    TimestampByteArray[0] = resultArray[16];
                    TimestampByteArray[1] = resultArray[17];
                    TimestampByteArray[2] = resultArray[18];
                    TimestampByteArray[3] = resultArray[19];

                    string deviceSetTime = ParameterSet.DeviceTimestampToString(TimestampByteArray);

                    messageText = string.Format(Resources.TimeSet_UpMsg, deviceTimeStamp, deviceSetTime);
                    break;

                //>case << 20
                case 20:
                    // This event and events 21-23, 26-29 and 31-33 format only the timestamp into
                    // their resource text.
                    messageText = string.Format(Resources.FactorySetting_UpMsg, deviceTimeStamp);
                    break;

                //>case << 21
                case 21:
                    messageText = string.Format(Resources.BasicSettingsChanged_UpMsg, deviceTimeStamp);
                    break;

                //>case << 22
                case 22:
                    messageText = string.Format(Resources.SettingsChanged_UpMsg, deviceTimeStamp);
                    break;

                //>case << 23
                case 23:
                    messageText = string.Format(Resources.ComSettingsChanged_UpMsg, deviceTimeStamp);
                    break;

                //>case << 24
                case 24:
                    //[16-17] min max data
                    byte[] hmByteArray = new byte[2];
                    hmByteArray[0] = resultArray[16];
                    hmByteArray[1] = resultArray[17];
                    byte[] hm = hmByteArray;
                    BigEndianByteArray behm = new BigEndianByteArray(hm);
                    object tmp4 = converter.ConvertFrom(behm);
                    UInt16 highestMark = (ushort)converter.ConvertTo(tmp4, typeof(ushort));

                    // A value of 0 in bytes 16-17 selects the minimum-values text; any other value
                    // selects the maximum-values text.
                    if (highestMark == 0)
                    {
                        messageText = string.Format(Resources.MinimumValuesReset_UpMsg, 
                            deviceTimeStamp);     
                    }
                    else
                    {   
                        messageText = string.Format(Resources.MaximumValuesReset_UpMsg, 
                            deviceTimeStamp);
                    }
                    break;

                //>case << 25
                case 25:
                    //[16-19] work hour value
                    byte[] whByteArray = new byte[4];
                    whByteArray[0] = resultArray[16];
                    whByteArray[1] = resultArray[17];
                    whByteArray[2] = resultArray[18];
                    whByteArray[3] = resultArray[19];
                    byte[] wh = whByteArray;
                    BigEndianByteArray bewh = new BigEndianByteArray(wh);
                    object tmp5 = converter.ConvertFrom(bewh);
                    // Bytes 16-19 are read as an unsigned 32-bit work hour count and passed as the
                    // second argument.
                    UInt32 workhourValue = (uint)converter.ConvertTo(tmp5, typeof(uint));
                    messageText = string.Format(Resources.WorkHourCounterReset_UpMsg, 
                        deviceTimeStamp, workhourValue);
                    break;

                //>case << 26
                case 26:
                    messageText = string.Format(Resources.EnergyDayCounterReset_UpMsg, deviceTimeStamp);
                    break;

                //>case << 27
                case 27:
                    messageText = string.Format(Resources.RecordingDeleted_UpMsg, deviceTimeStamp);
                    break;
                //>case << 28
                case 28:
                    messageText = string.Format(Resources.LoadProfileDeleted_UpMsg, deviceTimeStamp);
                    break;

                //>case << 29
                case 29:
                    messageText = string.Format(Resources.EnergyCounterReset_UpMsg, deviceTimeStamp);
                    break;

                //>case << 31
                case 31:
                    messageText = string.Format(Resources.UniverslCounterReset_UpMsg, deviceTimeStamp);
                    break;

                //>case << 32
                case 32:
                    messageText = string.Format(Resources.PasswordProtectionOn_UpMsg, deviceTimeStamp);
                    break;

                //>case << 33
                case 33:
                    messageText = string.Format(Resources.PasswordSet_UpMsg, deviceTimeStamp);
                    break;

                //>case << 34
                case 34:                   
                    //[16] major version
                    //[17] minor version
                    //[18] build number
                    string fwVersion = Convert.ToChar(resultArray[16]).ToString() + resultArray[17].ToString() + '.' +
                        resultArray[18].ToString() + '.' + resultArray[19].ToString();
                    // fwVersion, built just above, puts byte 16 as a character directly before
                    // byte 17 as a number, then bytes 18 and 19 after dots. If byte 16 holds the
                    // code of 'V' and bytes 17-19 hold 2, 1 and 5, it reads V2.1.5.
                    messageText = string.Format(Resources.FirmwareUpdate_UpMsg, deviceTimeStamp, fwVersion);
                    break;

                //>case << 35
                case 35:
                    //[16-19] receipt number
                    byte[] rnByteArray = new byte[4];
                    rnByteArray[0] = resultArray[16];
                    rnByteArray[1] = resultArray[17];
                    rnByteArray[2] = resultArray[18];
                    rnByteArray[3] = resultArray[19];
                    byte[] rn = rnByteArray;
                    BigEndianByteArray bern = new BigEndianByteArray(rn);
                    object tmp8 = converter.ConvertFrom(bern);
                    // Bytes 16-19 are read as an unsigned 32-bit receipt number.
                    UInt32 receiptNumber = (UInt32)converter.ConvertTo(tmp8, typeof(uint));
                    messageText = string.Format(Resources.PopupReceipt_UpMsg, deviceTimeStamp, receiptNumber);
                    break;

                //>case << 36
                case 36:
                    messageText = string.Format(Resources.BatteryChange_UpMsg, deviceTimeStamp);
                    break;

                default:
                    // Unknown IDs give the resource text unchanged, without timestamp or payload.
                    messageText = string.Format(Resources.UnknownEvent);
                    break;

            }

            return messageText;
        }


        /// <summary>
        /// Writes whole memory to file
        /// </summary>
        /// <param name="resultString">Content that will be written to file</param>
        private void WriteToFile(StringBuilder resultString)
        {
            // The target path comes from the NewFilePath parameter; a null or empty path means no
            // file is written and the text is dropped.
            string filePath = Parameters["NewFilePath"].Value.ToString();
            
            if ((filePath == null) || (filePath == String.Empty))
            {
                return;
            }
            // Opening with append set to false replaces any existing file, so each run keeps only
            // the latest read.
            using (StreamWriter sw = new StreamWriter(filePath, false))
            {
                sw.Write(resultString.ToString());
            }
        }
    }
}
