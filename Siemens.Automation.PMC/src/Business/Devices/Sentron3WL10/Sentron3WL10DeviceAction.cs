/*
 * Checks that the connected breaker device is the expected type and reads its setup before the
 * project configuration is loaded. It then offers to write any differences into the project's
 * parameter set. DeviceValidation runs a fixed sequence: probe the interface, check the type,
 * check local/remote mode for write actions, read the device setup, modules and identifiers, check
 * for hardware/software alarms, and finally ask about the update on the UI thread. Each read step
 * stores its result in a member field and registers it with one shared DeviceValidationQuestion
 * under a property name; ConfigUpdate copies those same fields into the parameter set. Failures
 * are recorded in the inherited Status with a specific error type, and most steps stop the
 * sequence by returning false. The programming-access, login/logout and configuration-error
 * helpers are not part of that sequence.
 */
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Devices.Sentron3WL10.Protocols;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Runtime;
using Siemens.Automation.PMC.Utils;
using System;
using System.Text;
using Siemens.Automation.PMC.Properties;
using System.Windows.Forms;
using Siemens.Automation.PMC.Business.Commands;
using Siemens.Automation.PMC.Controls.Navigation;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WL10
{
    /// <summary>
    /// Specializes PacDeviceAction for this device family: the validation sequence, the choice of
    /// Modbus master and the register reads all go through the base action's Master and Status.
    /// </summary>
    public class Sentron3WL10DeviceAction : PacDeviceAction
    {

        #region Properties

        /// <summary>
        /// Command entry looked up by the name COMMAND in the device's command parameter set at
        /// construction; Login and Logout pass it to the communication master.
        /// </summary>
        protected ParameterSetItemInstanceDeviceCommand COMMAND;

        #endregion

        #region Members

        /// <summary>
        /// Set by ReadModuleSetup only when m_EtuType is 3 or 4; otherwise it keeps its previous
        /// value, which ConfigUpdate still writes to RS485Slot.
        /// </summary>
        internal bool m_RS485Available;
        /// <summary>
        /// Slot code, not a flag: 0x06 when the Modbus TCP accessory bit is set and 0x00 when it is
        /// not; written as an int into ModbusSlot.
        /// </summary>
        internal int m_ModbusAvailable;

        // Profibus-related
        internal int m_ProfibusAvailable;

        // COM61850 Related
        internal bool m_COM61850Available;

        /// <summary>
        /// IO module flags: the first comes from accessories status register 1, the second from
        /// register 2; they are written to IOModuleSlot and IOModuleExtSlot.
        /// </summary>
        internal bool m_IOM040Available;
        internal bool m_IOM300Available;
        /// <summary>
        /// Type read from InstalledMeasuringModuleType only when the accessories bit reports a
        /// measuring module; None otherwise or when the read fails.
        /// </summary>
        internal MeasuringModuleType m_MeasuringModuleType;

        // 3WL10 specific rating plug type
        internal RatingPlugType m_RatingPlugType;

        /// <summary>
        /// Pole count from the NrOfPoles register; ReadDrawOutAndPolesOrder reads it to decide
        /// whether to decode the pole order, so ReadPoles must run first.
        /// </summary>
        internal int m_NrOfPoles;
        /// <summary>
        /// Trip-unit code derived in ReadETUType from SlaveID and ProductExecution, -1 when the
        /// pair is not recognized; codes 3 and 4 enable the communication-module checks.
        /// </summary>
        internal int m_EtuType;
        internal int m_DrawOut;
        /// <summary>
        /// Only refreshed for single-pole devices; for other pole counts it keeps its previous
        /// value and ConfigUpdate writes it regardless.
        /// </summary>
        internal int m_PolesOrder;
        internal int m_In;
        internal int m_InMax;
        /// <summary>
        /// -1 is the "not found" result from the MLFB provider; the fallback parser never leaves -1
        /// behind on success.
        /// </summary>
        internal int m_Aic;

        /// <summary>
        /// When true, IsRemote requires the device's local/remote bit to match the interface in
        /// use; when false that check passes without any read.
        /// </summary>
        protected bool WriteAction
        {
            get;
            set;
        }

        /// <summary>
        /// Selects how a detected hardware/software alarm is reported: a modal warning box when
        /// true, a trace entry with navigation actions when false.
        /// </summary>
        protected bool DetectHwSwAlaram
        {
            get;
            set;
        }

        #endregion


        #region Constructor

        /// <summary>
        /// Starts with both flags off, so a plain instance skips the local/remote check and reports
        /// alarms as trace entries.
        /// </summary>
        public Sentron3WL10DeviceAction(Device device, String text)
            : base(device, text)
        {
            WriteAction = false;
            DetectHwSwAlaram = false;
            COMMAND = Device.ParameterSetDeviceCommands.Get<ParameterSetItemInstanceDeviceCommand>("COMMAND");
        }

        /// <summary>
        /// Text-only construction: COMMAND is not looked up and both flags keep their default
        /// false.
        /// </summary>
        public Sentron3WL10DeviceAction(string dummyText) : base(dummyText)
        {
        }


        #endregion


        #region Device validation

        /// <summary>
        /// Returns true only when every step passes and the user, if asked, accepts the update. A
        /// false result leaves the reason in Status, or sets IsCancelled when the update is
        /// declined.
        /// </summary>
        public override bool DeviceValidation()
        {
            // Only Com and Ethernet connections are probed; on a timeout CheckSerialInterface can
            // switch the interface to Com, and IsRemote later evaluates that new value.
            if ((Device.Handle.Communication.DeviceInterface == DeviceInterfaceEnum.Com) ||
                (Device.Handle.Communication.DeviceInterface == DeviceInterfaceEnum.Ethernet))
            {
                CheckSerialInterface();
            }

            // if not CheckDeviceType => the device is not a 3WL10, the Load is canceled
            if (!CheckDeviceType())
            {
                // A name that does not start with the expected prefix has already set
                // DeviceChangedError in CheckDeviceType.
                return false;
            }

            // One question object collects every value read below; ConfigUpdate uses it to decide
            // whether to ask and what to show.
            DeviceValidationQuestion question = new DeviceValidationQuestion(Device.Text, Text, Device.ParameterSetProperties, null);
            if (!IsRemote())
            {
                return false;
            }

            // Must run before ReadModuleSetup, which reads m_EtuType to decide whether to check
            // the communication slots.
            if (!ReadDeviceSetup(question))
            {
                return false;
            }

            if (!ReadModuleSetup(question))
            {
                return false;
            }

            // Unlike the setup reads, this writes SerialNumber and CBName into the properties
            // themselves rather than their shadows, before the user has answered the update
            // question.
            if (!ReadIdentifiers())
            {
                return false;
            }
            // Only reports; whatever it finds, validation continues.
            CheckHwSwProblem();

            // if a difference is detected, the question is displayed to know if the readOut is updated
            bool askForConfigUpdate = true;
            // ConfigUpdate may open a dialog, so it runs through DoInMainThread; the local starts
            // as true, so the result stays true unless ConfigUpdate returns false.
            DoInMainThread(() => { askForConfigUpdate = ConfigUpdate(question); });

            if (!askForConfigUpdate)
            {
                return false;
            }

            return true;
        }


        #endregion


        #region Communication

        protected override ICommunicationMaster CreateSerialMaster(byte modbusAddress, IModbusTransport transport)
        {
            // Serial connections keep the configured Modbus address.
            return new Sentron3WL10SerialMaster(modbusAddress, transport);
        }

        protected override ICommunicationMaster CreateTcpMaster(byte modbusAddress, IModbusTransport transport)
        {
            // A direct TCP connection always talks to unit address 1; any other interface reaching
            // here uses the configured address.
            if (Device.Handle.Communication.DeviceInterface == DeviceInterfaceEnum.Tcp)
            {
                return new Sentron3WL10TcpMaster(1, transport);
            }

            return new Sentron3WL10TcpMaster(modbusAddress, transport);
        }

        /// <summary>
        /// Reads the registers described by address with function code 4 (read input registers).
        /// Status is updated from the call state on every read; data is only filled when that
        /// status is not problematic.
        /// </summary>
        public override bool ReceiveFromDevice(IAddress address, out ushort[] data)
        {
            data = null;

            if (Master != null)
            {
                IModbusResponseWithData<ushort[]> response = FunctionCaller.Read<ushort[]>(Master, address, ModbusFunctionCodes.ReadInputRegisters4);

                Status.SetFromCallStateEnum(response.CallState);
                if (Status.IsProblematic)
                {
                    return false;
                }

                data = response.Result;

                return true;
            }

            // Without a master, data stays null and the result is the IgnoreReadWriteFailures
            // setting.
            return IgnoreReadWriteFailures;
        }
        #endregion

        #region Device Check Alarm
        /// <summary>
        /// Does nothing when Status already holds a problem, so an earlier communication failure is
        /// not followed by another read.
        /// </summary>
        protected void CheckConfigurationErrorOnDevice()
        {
            if (Status.IsProblematic)
            {
                return;
            }
            // Refreshes the warnings/alarms register 5 channel, then evaluates its
            // configuration-error bit from that fresh value.
            IRuntimeInfo powerOnStatusInfo = Device.ParameterSetChannels.Get<IRuntimeInfo>("STATUS_WARNINGS_ALARMS_5_DLOG");
            ChannelValueEventArgs statusWarnings5StatusInfo = powerOnStatusInfo.GetChannelValue();
            powerOnStatusInfo.UpdateData(statusWarnings5StatusInfo);
            // Any raw value other than "0" raises a warning trace. Its deferred actions mark the
            // device in the project and navigate to its Properties topic.
            if (Device.ParameterSetChannels.Get<IRuntimeInfo>("STATUS_WARNINGS_ALARMS_5_DLOG/STATUS_WARNINGS_ALARMS_5_DLOG_BITFIELD_STATUS_WARNINGS_ALARMS_5_DLOG_CONFIGURATION_ERROR").ToOnlineValue(powerOnStatusInfo.LastValueEventArgs, RuntimeDisplayValue.RawValue) != "0")
            {
                FeedbackHandler.Trace(() => { return string.Format(Resource.ErrorMsgConfigurationErrorDetected_CAT_MESSAGE, Device.Name); },
                    () => CommandProcessor.Instance.Do(new CommandMarkItems(new IProjectItemHandle[] { Device.Handle })),
                    () => CommandProcessor.Instance.Do(new CommandSetCurrentItem(new NavigationContext() { Handle = Device.Handle, Topic = "Properties" }, NavigationCommand.Default)),
                    () => TraceMessageType.Warning);
            }
        }

        #region HW/SW Problem
        /// <summary>
        /// Constant value of Alarm Condition in status warnings and alarms register 1.
        /// </summary>
        const int RegisterOneHwSwWarningAlarm = 0x0340;

        /// <summary>
        /// Constant value of Alarm Condition in status warnings and alarms register 2.
        /// </summary>
        const int RegisterTwoHwSwWarningAlarm = 0x0280;

        /// <summary>
        /// Constant value of Alarm Condition in status warnings and alarms register 3.
        /// </summary>
        const int RegisterThreeHwSwWarningAlarm = 0xA9;

        /// <summary>
        /// Constant value of Alarm Condition in status warnings and alarms register 4.
        /// </summary>
        const int RegisterFourHwSwWarningAlarm = 0x2108;

        /// <summary>
        /// Constant value of Alarm Condition in status warnings and alarms register 5.
        /// </summary>
        const int RegisterFiveHwSwWarningAlarm = 0x354F;

        /// <summary>
        /// DetectHwSwProblem returns true when none of the masked alarm bits are set, in which case
        /// nothing is reported.
        /// </summary>
        protected void CheckHwSwProblem()
        {
            if (DetectHwSwProblem())
            {
                return;
            }

            if (DetectHwSwAlaram)
            {
                // Modal path: blocks on an OK-only warning box with no details text.
                FeedbackHandler.Show(GetHwSwAlramText(), "", PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK);
                return;
            }

            // Non-modal path: a warning trace whose actions mark the device and open its Message
            // topic.
            FeedbackHandler.Trace(() => { return string.Format(GetHwSwAlramText(), Device.Name); },
                () => CommandProcessor.Instance.Do(new CommandMarkItems(new IProjectItemHandle[] { Device.Handle })),
                () => CommandProcessor.Instance.Do(new CommandSetCurrentItem(new NavigationContext() { Handle = Device.Handle, Topic = "Message" }, NavigationCommand.Default)),
                () => TraceMessageType.Warning);
        }

        /// <summary>
        /// Returns the resource message text unchanged; the trace path in CheckHwSwProblem formats
        /// it with the device name.
        /// </summary>
        private string GetHwSwAlramText()
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.AppendFormat(Resource.ErrorMsgDeviceHwSwIssue_CAT_MESSAGE);
            return stringBuilder.ToString();
        }

        #endregion
        #endregion

        #region Test Device Protection
        /// <summary>
        /// Returns false when the programming-source bit of status flags register 1 is nonzero
        /// after a fresh read, meaning write access is held elsewhere.
        /// </summary>
        protected bool IsDeviceProgrammingEnabled()
        {
            IRuntimeInfo statusFlags1Info = Device.ParameterSetChannels.Get<IRuntimeInfo>("STATUS_FLAGS_1_DLOG");
            ChannelValueEventArgs statusFlags1StatusInfo = statusFlags1Info.GetChannelValue();
            statusFlags1Info.UpdateData(statusFlags1StatusInfo);


            IRuntimeInfo WriteAccessInfo = Device.ParameterSetChannels.Get<IRuntimeInfo>("STATUS_FLAGS_1_DLOG/STATUS_FLAGS_1_DLOG_BITFIELD_STATUS_FLAGS_1_DLOG_PROGRAMMING_SOURCE");
            if (WriteAccessInfo.ToOnlineValue(statusFlags1Info.LastValueEventArgs, RuntimeDisplayValue.RawValue) != "0")
            {
                // The error text shown to the user is the same bit rendered with the default
                // display conversion rather than the raw value. The cast requires FeedbackComposer
                // to implement the device-specific composer interface.
                Status.SetError<AccessDeniedError>();
                ((ISentron3WL10DeviceActionFeedbackComposer)FeedbackComposer).ErrorMessage = WriteAccessInfo.ToOnlineValue(statusFlags1Info.LastValueEventArgs, RuntimeDisplayValue.Default);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Any call state other than Finished is copied into Status and login counts as failed.
        /// </summary>
        protected bool Login()
        {
            CallStateEnum state = ((ISentron3WL10CommunicationMaster)Master).Login(COMMAND);

            if (state != CallStateEnum.Finished)
            {
                Status.SetFromCallStateEnum(state);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Only Finished counts as success; the other outcomes set Status and return false.
        /// </summary>
        protected bool Logout()
        {
            CallStateEnum state = ((ISentron3WL10CommunicationMaster)Master).Logout(COMMAND);

            switch (state)
            {
                case CallStateEnum.Finished:
                    return true;
                case CallStateEnum.ModbusException:
                // For these two states the device's ProgrammingError channel is read and shown as
                // the reason, under WriteRejectedError instead of the raw call state.
                case CallStateEnum.NetworkBroken:
                    {
                        IRuntimeInfo programmingErrorInfo = Device.ParameterSetChannels.Get<IRuntimeInfo>("ProgrammingError");
                        ChannelValueEventArgs programmingErrorStatusInfo = programmingErrorInfo.GetChannelValue();
                        programmingErrorInfo.UpdateData(programmingErrorStatusInfo);
                        Status.SetError<WriteRejectedError>();
                        ((ISentron3WL10DeviceActionFeedbackComposer)FeedbackComposer).ErrorMessage = programmingErrorInfo.ToOnlineValue(programmingErrorInfo.LastValueEventArgs, RuntimeDisplayValue.Default);
                        return false;
                    }
                default:
                    break;
            }

            // Every other state, including a timeout, is mapped directly into Status.
            Status.SetFromCallStateEnum(state);
            return false;
        }
        #endregion

        #region Private

        /// <summary>
        /// Decides whether the device is reached through a serial gateway, recorded in the
        /// breaker's OverSerialGateway flag; it can also switch the connection interface to Com.
        /// </summary>
        protected void CheckSerialInterface()
        {
            //If the connection was alreay established, don't repeat the identification since it would lead to a Protocol Error
            if (((BreakerDevice)Device).OverSerialGateway)
            {
                ((BreakerDevice)Device).OverSerialGateway = CheckDeviceType() && Device.Handle.Communication.DeviceInterface == DeviceInterfaceEnum.Com;
                // When already marked as a gateway, the flag stays set only if the type check
                // passes and the interface is Com.
                return;
            }

            // The Report Slave ID request tells a directly reachable device apart from one that
            // does not answer it in time.
            IModbusResponseWithData<byte[]> response = Master.ReportSlaveID();


            if ((response.CallState != CallStateEnum.Finished) || (response.Result == null) || (response.Result.Length == 0))
            {
                // Failures other than a timeout, and empty answers, leave the interface and
                // gateway flag unchanged.
                if (response.CallState != CallStateEnum.Timeout)
                {
                    return;
                }

                // A timeout is treated as a serial connection: the interface becomes Com, and the
                // gateway flag is set when the type check then succeeds.
                Device.Handle.Communication.DeviceInterface = DeviceInterfaceEnum.Com;

                if (CheckDeviceType())
                {
                    ((BreakerDevice)Device).OverSerialGateway = true;
                }
            }
            else
            {
                // The type check result is not used here, but a mismatch still leaves
                // DeviceChangedError in Status.
                CheckDeviceType();

            }
        }

        /// <summary>
        /// Reads the CBName register into its shadow property and decodes it through
        /// TransportValue. It checks that the resulting string starts with the device's MLFB
        /// prefix. A failed read returns false with Status set by ReceiveFromDevice.
        /// </summary>
        protected bool CheckDeviceType()
        {
            IDeviceProperty cbNameIdent = (IDeviceProperty)Device.ParameterSetProperties.Get<IDeviceProperty>("CBName").GetShadow();
            ushort[] inDataCBNameconst;
            if (!ReceiveFromDevice(cbNameIdent, out inDataCBNameconst))
            {
                return false;
            }
            cbNameIdent.TransportValue = inDataCBNameconst;
            string cbNameContent = cbNameIdent.Value.ToString();
            if (!cbNameContent.StartsWith(((Sentron3WL10Device)Device).MLFBStartString))
            {
                Status.SetError<DeviceChangedError>();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Only write actions are checked; read-only validation always passes this step.
        /// </summary>
        private bool IsRemote()
        {
            if (!WriteAction)
            {
                return true;
            }
            // Expected raw value of the local/remote bit: "1" for Tcp or Com, "0" for any other
            // interface such as Ethernet. Example: a Tcp connection with the device reporting "0"
            // is rejected.
            string deviceInterfaceValue = Device.Handle.Communication.DeviceInterface == DeviceInterfaceEnum.Tcp || Device.Handle.Communication.DeviceInterface == DeviceInterfaceEnum.Com ? "1" : "0";
            IRuntimeInfo statusGlobalInfo = Device.ParameterSetChannels.Get<IRuntimeInfo>("STATUS_GLOBAL_1_DLOG");
            ChannelValueEventArgs statusGlobalStatusInfo = statusGlobalInfo.GetChannelValue();
            statusGlobalInfo.UpdateData(statusGlobalStatusInfo);
            IRuntimeInfo localRemoteInfo = Device.ParameterSetChannels.Get<IRuntimeInfo>("STATUS_GLOBAL_1_DLOG/STATUS_GLOBAL_1_DLOG_BITFIELD_STATUS_GLOBAL_1_DLOG_LOCAL_REMOTE");
            string localRemoteValue = localRemoteInfo.ToOnlineValue(statusGlobalInfo.LastValueEventArgs, RuntimeDisplayValue.RawValue);

            if (localRemoteValue != deviceInterfaceValue)
            {
                // The bus operating mode drop-down turns the device's raw value into the text used
                // in the local-mode error message.
                DropDownCollection cmbBuff = (DropDownCollection)Device.ParameterSet.DictionaryDropDown["BUS_OPERATING_MODE_ENUM"];
                Status.SetError<WriteRejectedError>();
                ((ISentron3WL10DeviceActionFeedbackComposer)FeedbackComposer).SetDeviceIsInLocalModeErrorMessage(cmbBuff.FindItemByValueMember(localRemoteValue).Text);

                return false;
            }

            return true;
        }
        /// <summary>
        /// Order matters: ReadPoles must precede ReadDrawOutAndPolesOrder, which reads m_NrOfPoles.
        /// The first failing step stops the chain, leaving later fields unchanged.
        /// </summary>
        private bool ReadDeviceSetup(DeviceValidationQuestion question)
        {
            if (!ReadETUType(question)) return false;
            if (!ReadPoles(question)) return false;
            if (!ReadAicAndInMax(question)) return false;
            if (!ReadDrawOutAndPolesOrder(question)) return false;
            if (!ReadIn(question)) return false;
            if (!ReadRatedPlugType(question)) return false;

            return true;
        }

        private bool ReadAicAndInMax(DeviceValidationQuestion question)
        {
            // Reads CBName again instead of reusing the result from CheckDeviceType.
            IDeviceProperty cbNameIdent = (IDeviceProperty)Device.ParameterSetProperties.Get<IDeviceProperty>("CBName").GetShadow();
            ushort[] inDataCBNameconst;
            if (!ReceiveFromDevice(cbNameIdent, out inDataCBNameconst))
            {
                return false;
            }
            cbNameIdent.TransportValue = inDataCBNameconst;
            string cbNameContent = cbNameIdent.Value.ToString();
            // Fewer than 9 characters is treated as a communication failure; 9 or more also
            // guarantees the fixed-position Substring(6, 2) checks in the fallback parser are in
            // range.
            if (cbNameContent.Length < 9)
            {

                logger.Error("Not valid MLFB: " + cbNameContent);
                Status.SetError<NetworkBrokenError>();
                return false;
            }
            // The MLFB provider is tried first; the string parser is used only when the provider
            // returns -1 for either value. DeviceChangedError is set only when both fail.
            if (!ReadAicAndInMaxFromMlfB(question, cbNameContent))
            {
                if (!ReadAicAndInMaxFromCBNameContent(question, cbNameContent))
                {
                    Status.SetError<DeviceChangedError>();
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Derives InMax from the first matching rating, either as text ("630" to "1600") or as the
        /// two characters at index 6, checked pairwise in ascending order. Aic then comes from
        /// letters after the rating text or, failing that, from a trailing "-digit". Example
        /// "ABCDEF08-2": no rating text, chars 6–7 are "08", so InMax is 800 and the detail stays
        /// empty. The string has no "3VA27", so the '-' at index 8 and '2' at index 9 give Aic 1.
        /// </summary>
        private bool ReadAicAndInMaxFromCBNameContent(DeviceValidationQuestion question, string cbNameContent)
        {
            String detailContentInMLFBNumber = "";

            //for devices with MLFB number 630A - 1600A
            if (cbNameContent.Contains("630"))
            {
                //to get in max (630)
                m_InMax = 630;
                //get the sub String to read the characteristic mark(M/H/C) and Power System(SE) 
                detailContentInMLFBNumber = cbNameContent.Substring(cbNameContent.IndexOf("630"));
            }
            //check the reference number part
            else if (cbNameContent.Substring(6, 2).Equals("06"))
            {
                // A match by the two-character code leaves detailContentInMLFBNumber empty, so Aic
                // can only come from the "-digit" suffix.
                m_InMax = 630;
            }
            else if (cbNameContent.Contains("800"))
            {

                m_InMax = 800;
                detailContentInMLFBNumber = cbNameContent.Substring(cbNameContent.IndexOf("800"));
            }
            else if (cbNameContent.Substring(6, 2).Equals("08"))
            {
                m_InMax = 800;
            }
            else if (cbNameContent.Contains("1000"))
            {
                m_InMax = 1000;
                detailContentInMLFBNumber = cbNameContent.Substring(cbNameContent.IndexOf("1000"));
            }
            else if (cbNameContent.Substring(6, 2).Equals("10"))
            {
                m_InMax = 1000;
            }
            else if (cbNameContent.Contains("1250"))
            {
                m_InMax = 1250;
                detailContentInMLFBNumber = cbNameContent.Substring(cbNameContent.IndexOf("1250"));
            }
            else if (cbNameContent.Substring(6, 2).Equals("12"))
            {
                m_InMax = 1250;

            }
            else if (cbNameContent.Contains("1600"))
            {
                m_InMax = 1600;
                detailContentInMLFBNumber = cbNameContent.Substring(cbNameContent.IndexOf("1600"));
            }
            else if (cbNameContent.Substring(6, 2).Equals("16"))
            {
                m_InMax = 1600;
            }
            // neither 630 - 1600 nor 06-16 appears in the MLFB number. Can't read the InMax from Such MLFB number
            else
            {
                return false;
            }

            // InMax is recorded in the question even if the Aic parse below fails.
            question.CheckDifference(m_InMax, "InMax");

            // "SE" is searched in the whole name, not just the part after the rating, and switches
            // M/H/C to the lower Aic codes.
            bool IsPowerSys = cbNameContent.ToUpper().Contains("SE");
            bool Is3VA27 = cbNameContent.ToUpper().Contains("3VA27");

            // for devices with only Char-Mark and PowerSystem
            if (detailContentInMLFBNumber.ToUpper().Contains("M"))
            {
                // The letters are tested in the order M, H, C, B, N, S anywhere in the uppercased
                // tail. The first letter in this list that appears wins, not the first letter of
                // the tail; for example a tail "800H" gives 8, or 5 with "SE".
                m_Aic = IsPowerSys ? 4 : 7;
            }
            else if (detailContentInMLFBNumber.ToUpper().Contains("H"))
            {
                m_Aic = IsPowerSys ? 5 : 8;
            }
            else if (detailContentInMLFBNumber.ToUpper().Contains("C"))
            {
                m_Aic = IsPowerSys ? 6 : 9;
            }
            else if (detailContentInMLFBNumber.ToUpper().Contains("B"))
            {
                m_Aic = 0;
            }
            else if (detailContentInMLFBNumber.ToUpper().Contains("N"))
            {
                m_Aic = 1;
            }
            else if (detailContentInMLFBNumber.ToUpper().Contains("S"))
            {
                m_Aic = 2;
            }
            // for devices only with reference number part, but service not available
            else
            {
                // Suffix form needs exactly 10 characters with '-' at index 8 and a digit at index
                // 9; digits 5 to 7 are valid only for 3VA27 names, and other digits fail.
                if (cbNameContent.Length == 10)
                {
                    char sc = cbNameContent[8];
                    if (sc.Equals('-'))
                    {
                        if (char.IsNumber(cbNameContent[9]))
                        {
                            sc = cbNameContent[9];

                            switch (sc)
                            {
                                case '1':
                                    m_Aic = Is3VA27 ? 4 : 0;
                                    break;
                                case '2':
                                    m_Aic = Is3VA27 ? 5 : 1;
                                    break;
                                case '3':
                                    m_Aic = Is3VA27 ? 6 : 2;
                                    break;
                                case '5':
                                    m_Aic = Is3VA27 ? 7 : -1;
                                    break;
                                case '6':
                                    m_Aic = Is3VA27 ? 8 : -1;
                                    break;
                                case '7':
                                    m_Aic = Is3VA27 ? 9 : -1;
                                    break;
                                default:
                                    return false;
                            }
                            // -1 marks a digit that is valid only for 3VA27 names, so a non-3VA27
                            // name with digit 5, 6 or 7 fails here.
                            if (m_Aic == -1)
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            question.CheckDifference(m_Aic, "Aic");
            return true;
        }
        private bool ReadAicAndInMaxFromMlfB(DeviceValidationQuestion question, String mlfb)
        {
            // The provider signals an unknown value with -1; InMax is only looked up once Aic is
            // known.
            m_Aic = ((Sentron3WL10Device)Device).MLFBProvider.GetAicFromMlfb(mlfb);
            if (m_Aic == -1)
            {
                return false;
            }
            m_InMax = ((Sentron3WL10Device)Device).MLFBProvider.GetInFromMlfb(mlfb);
            if (m_InMax == -1)
            {
                return false;
            }
            // Both values are registered only after both lookups succeed, so a provider miss adds
            // nothing to the question.
            question.CheckDifference(m_Aic, "Aic");
            question.CheckDifference(m_InMax, "InMax");
            return true;
        }
        /// <summary>
        /// Reads NominalCurrent into its shadow and compares it as an unsigned 16-bit value against
        /// the In property.
        /// </summary>
        private bool ReadIn(DeviceValidationQuestion question)
        {
            IDeviceProperty nominalCurrent = (IDeviceProperty)Device.ParameterSetProperties.Get<IDeviceProperty>("NominalCurrent").GetShadow();
            ushort[] nominalCurrentData;
            if (!ReceiveFromDevice(nominalCurrent, out nominalCurrentData))
            {
                return false;
            }
            nominalCurrent.TransportValue = nominalCurrentData;
            m_In = nominalCurrent.Value.ToUShort();
            question.CheckDifference(m_In, "In");
            return true;
        }

        /// <summary>
        /// Reads each identifier into the property itself; the first failed read stops the loop,
        /// leaving later identifiers unread.
        /// </summary>
        private bool ReadIdentifiers()
        {
            ushort[] inDataSerialNumberConst;
            foreach (string propertyName in new[] { "SerialNumber", "CBName" })
            {
                IDeviceProperty serialNumberConst = Device.ParameterSetProperties.Get<IDeviceProperty>(propertyName);
                if (!ReceiveFromDevice(serialNumberConst, out inDataSerialNumberConst))
                {
                    return false;
                }
                serialNumberConst.TransportValue = inDataSerialNumberConst;
            }
            return true;
        }
        /// <summary>
        /// Uses one fresh read of the DrawOutAvailable channel for two bits: bit 0 is the draw-out
        /// flag and bit 1 the pole order. Example: raw 0x3 gives DrawOut 1 and, for one pole,
        /// PolesOrder (0x3 &amp; 0x2) &gt;&gt; 1 = 1.
        /// </summary>
        private bool ReadDrawOutAndPolesOrder(DeviceValidationQuestion question)
        {
            IRuntimeInfo drawOutAvailable = Device.ParameterSetChannels.Get<IRuntimeInfo>("DrawOutAvailable");
            ChannelValueEventArgs drawOutAvailableStatusInfo = drawOutAvailable.GetChannelValue();
            drawOutAvailable.UpdateData(drawOutAvailableStatusInfo);
            // Data that is not valid is reported as a broken network connection, not as a device
            // mismatch.
            if (drawOutAvailableStatusInfo.DataTransfer != DataTransfer.ValidData)
            {
                Status.SetError<NetworkBrokenError>();
                return false;
            }
            m_DrawOut = (drawOutAvailableStatusInfo.RawData[0] & 0x1);
            question.CheckDifference(m_DrawOut, "DrawOut");
            // The pole-order bit is only meaningful for single-pole devices, and m_NrOfPoles must
            // already have been read.
            if (m_NrOfPoles == 1)
            {
                m_PolesOrder = (drawOutAvailableStatusInfo.RawData[0] & 0x2) >> 1;
                question.CheckDifference(m_PolesOrder, "PolesOrder");
            }
            return true;
        }
        /// <summary>
        /// Reads the pole count into the NrOfPoles shadow but compares it under the property name
        /// UsedPoleNumber, which ConfigUpdate writes.
        /// </summary>
        private bool ReadPoles(DeviceValidationQuestion question)
        {
            IDeviceProperty nrOfPolesConst = (IDeviceProperty)Device.ParameterSetProperties.Get<IDeviceProperty>("NrOfPoles").GetShadow();
            ushort[] inDataNrOfPolesConst;
            if (!ReceiveFromDevice(nrOfPolesConst, out inDataNrOfPolesConst))
            {
                return false;
            }
            nrOfPolesConst.TransportValue = inDataNrOfPolesConst;
            m_NrOfPoles = nrOfPolesConst.Value.ToUShort();
            question.CheckDifference(m_NrOfPoles, "UsedPoleNumber");
            return true;
        }
        /// <summary>
        /// Combines two register reads into one trip-unit code. SlaveID 141 or 144 maps
        /// ProductExecution 0/1/2 to codes 0/1/2, and SlaveID 142 or 145 maps ProductExecution 1/2
        /// to codes 3/4. Any other pair leaves -1.
        /// </summary>
        private bool ReadETUType(DeviceValidationQuestion question)
        {
            IDeviceProperty slaveIDConst = (IDeviceProperty)Device.ParameterSetProperties.Get<IDeviceProperty>("SlaveID").GetShadow();
            ushort[] inDataSlaveIDConst;
            if (!ReceiveFromDevice(slaveIDConst, out inDataSlaveIDConst))
            {
                return false;
            }
            slaveIDConst.TransportValue = inDataSlaveIDConst;
            ushort slaveID = slaveIDConst.Value.ToUShort();
            IDeviceProperty productExecutionConst = (IDeviceProperty)Device.ParameterSetProperties.Get<IDeviceProperty>("ProductExecution").GetShadow();
            ushort[] inDataProductExecutionConst;
            if (!ReceiveFromDevice(productExecutionConst, out inDataProductExecutionConst))
            {
                return false;
            }
            productExecutionConst.TransportValue = inDataProductExecutionConst;

            ushort productExecution = productExecutionConst.Value.ToUShort();
            m_EtuType = -1;
            if (slaveID == 141 || slaveID == 144)
            {
                if (productExecution == 0)
                {
                    m_EtuType = 0;
                }
                else if (productExecution == 1)
                {
                    m_EtuType = 1;
                }
                else if (productExecution == 2)
                {
                    m_EtuType = 2;
                }
            }
            else if (slaveID == 142 || slaveID == 145)
            {
                if (productExecution == 1)
                {
                    m_EtuType = 3;
                }
                else if (productExecution == 2)
                {
                    m_EtuType = 4;
                }
            }
            // An unrecognized pair is still recorded as -1 and the step succeeds; only a failed
            // read stops validation.
            question.CheckDifference(m_EtuType, "EtuType");
            return true;
        }
        /// <summary>
        /// Returns None without any read when the module is absent, and None when the read fails,
        /// with Status set by ReceiveFromDevice.
        /// </summary>
        private MeasuringModuleType ReadMeasuringModuleSetup(bool available)
        {
            if (available)
            {
                IDeviceProperty installedMeteringModuleType = (IDeviceProperty)Device.ParameterSetProperties.Get<IDeviceProperty>("InstalledMeasuringModuleType").GetShadow();
                ushort[] inDataMeteringModuleType;
                if (!ReceiveFromDevice(installedMeteringModuleType, out inDataMeteringModuleType))
                {
                    return MeasuringModuleType.None;
                }
                installedMeteringModuleType.TransportValue = inDataMeteringModuleType;
                // The register's integer is cast directly, so values outside 0 to 2 produce an
                // unnamed enum value.
                return (MeasuringModuleType)installedMeteringModuleType.Value.ToInt();
            }
            return MeasuringModuleType.None;
        }

        /// <summary>
        /// Reads accessories status register 1 once and decodes every module bit from that one
        /// snapshot; register 2 is read only for the extended IO module. Invalid data from either
        /// read fails the step with NetworkBrokenError.
        /// </summary>
        private bool ReadModuleSetup(DeviceValidationQuestion question)
        {
            IRuntimeInfo status1Info = Device.ParameterSetChannels.Get<IRuntimeInfo>("STATUS_ACCESSORIES_1");
            ChannelValueEventArgs status1StatusInfo = status1Info.GetChannelValue();
            status1Info.UpdateData(status1StatusInfo);
            if (status1StatusInfo.DataTransfer != DataTransfer.ValidData)
            {
                Status.SetError<NetworkBrokenError>();
                return false;
            }

            #region Read Measuring Module

            bool isAvailable = ReadOneModuleSetup("STATUS_ACCESSORIES_1/STATUS_ACCESSORIES_1_BITFIELD_STATUS_ACCESSORIES_1_MEASURING_MODULE", status1StatusInfo);
            m_MeasuringModuleType = ReadMeasuringModuleSetup(isAvailable);
            question.CheckDifference((int)m_MeasuringModuleType, "MeteringModule");

            #endregion

            #region Read Modules depending on EtuType
            // Communication module slots are only checked for trip-unit codes 3 and 4; for other
            // codes their fields and question entries are not updated.
            if (m_EtuType == 3 || m_EtuType == 4)
            {
                #region Expansion

                m_RS485Available = ReadOneModuleSetup("STATUS_ACCESSORIES_1/STATUS_ACCESSORIES_1_BITFIELD_STATUS_ACCESSORIES_1_EKIP_COM_MODBUS_RS_485", status1StatusInfo);
                question.CheckDifference(m_RS485Available, "RS485Slot");

                isAvailable = ReadOneModuleSetup("STATUS_ACCESSORIES_1/STATUS_ACCESSORIES_1_BITFIELD_STATUS_ACCESSORIES_1_EKIP_COM_MODBUS_TCP", status1StatusInfo);
                // The slot code for Modbus TCP is 0x06 when present, 0x00 otherwise.
                m_ModbusAvailable = isAvailable ? 0x06 : 0x00;
                question.CheckDifference(m_ModbusAvailable, "ModbusSlot");

                // The Profibus slot is read only while this feature toggle is active; otherwise
                // m_ProfibusAvailable keeps its value and is still written by ConfigUpdate.
                if (Siemens.Automation.PMC.Utils.FeatureToggle.Enable3WL10ProfibusModule.IsActive)
                {
                    // Profibus related
                    isAvailable = ReadOneModuleSetup("STATUS_ACCESSORIES_1/STATUS_ACCESSORIES_1_BITFIELD_STATUS_ACCESSORIES_1_EKIP_COM_PROFIBUS", status1StatusInfo);
                    m_ProfibusAvailable = isAvailable ? 0x02 : 0x00;
                    question.CheckDifference(m_ProfibusAvailable, "ProfibusSlot");
                }

                #endregion
            }

            #endregion

            #region IO

            // We have installed one of the two IOModule M040 or M300?
            m_IOM040Available = ReadOneModuleSetup("STATUS_ACCESSORIES_1/STATUS_ACCESSORIES_1_BITFIELD_STATUS_ACCESSORIES_1_EKIP_SIGNALLING_2K_1", status1StatusInfo);
            // The M040 result is compared with IOModuleSlot before the second register is read, so
            // a later read failure still leaves this entry in the question.
            question.CheckDifference(m_IOM040Available, "IOModuleSlot");

            IRuntimeInfo status2Info = Device.ParameterSetChannels.Get<IRuntimeInfo>("STATUS_ACCESSORIES_2");
            ChannelValueEventArgs status2StatusInfo = status2Info.GetChannelValue();
            status2Info.UpdateData(status2StatusInfo);
            if (status2StatusInfo.DataTransfer != DataTransfer.ValidData)
            {
                Status.SetError<NetworkBrokenError>();
                return false;
            }
            // Check if we have installed an IOModule M300
            m_IOM300Available = ReadOneModuleSetup("STATUS_ACCESSORIES_2/STATUS_ACCESSORIES_2_BITFIELD_STATUS_ACCESSORIES_2_EKIP_SIGNALLING_10K_1", status2StatusInfo);
            // The M300 flag from register 2 is compared with the separate IOModuleExtSlot
            // property.
            question.CheckDifference(m_IOM300Available, "IOModuleExtSlot");


            #endregion

            return true;
        }
        /// <summary>
        /// Decodes one bitfield from an already-read snapshot without another device access; true
        /// only when its raw value is exactly "1".
        /// </summary>
        private bool ReadOneModuleSetup(string propertyName, ChannelValueEventArgs e)
        {
            return (Device
                .ParameterSetChannels.Get<IRuntimeInfo>(propertyName)
                .ToOnlineValue(e, RuntimeDisplayValue.RawValue) == "1");
        }


        #region Device check

        #region HW/SW Problem
        /// <summary>
        /// Returns true only when none of the five warnings/alarms registers has a masked bit set,
        /// checking them in order. It stops at the first register with a hit and logs once through
        /// CheckHwSwAlarms. These reads use GetChannelValue without UpdateData.
        /// </summary>
        private bool DetectHwSwProblem()
        {
            ChannelValueEventArgs info = Device.ParameterSetChannels.Get<IRuntimeInfo>("STATUS_WARNINGS_ALARMS_1_DLOG").GetChannelValue();

            if (!CheckHwSwAlarms(info.Value, RegisterOneHwSwWarningAlarm))
            {
                return false;
            }

            info = Device.ParameterSetChannels.Get<IRuntimeInfo>("STATUS_WARNINGS_ALARMS_2_DLOG").GetChannelValue();

            if (!CheckHwSwAlarms(info.Value, RegisterTwoHwSwWarningAlarm))
            {
                return false;
            }

            info = Device.ParameterSetChannels.Get<IRuntimeInfo>("STATUS_WARNINGS_ALARMS_3_DLOG").GetChannelValue();

            if (!CheckHwSwAlarms(info.Value, RegisterThreeHwSwWarningAlarm))
            {
                return false;
            }

            info = Device.ParameterSetChannels.Get<IRuntimeInfo>("STATUS_WARNINGS_ALARMS_4_DLOG").GetChannelValue();

            if (!CheckHwSwAlarms(info.Value, RegisterFourHwSwWarningAlarm))
            {
                return false;
            }

            info = Device.ParameterSetChannels.Get<IRuntimeInfo>("STATUS_WARNINGS_ALARMS_5_DLOG").GetChannelValue();

            return CheckHwSwAlarms(info.Value, RegisterFiveHwSwWarningAlarm);
        }
        /// <summary>
        /// Returns false and logs when any bit of the mask is set. Example: value 0x0100 with mask
        /// 0x0340 gives 0x0100, so false; value 0x0001 gives 0, so true. Convert.ToUInt16 rounds
        /// the double and throws OverflowException outside 0 to 65535.
        /// </summary>
        public bool CheckHwSwAlarms(double value, int alarmCondition)
        {
            if ((Convert.ToUInt16(value) & alarmCondition) > 0)
            {
                logger.Error(string.Format(Siemens.Automation.PMC.Properties.Resource.ErrorMsgDeviceHwSwIssue_CAT_MESSAGE, "Load to PC"));
                return false;
            }

            return true;

        }

        /// <summary>
        /// Runs on the UI thread. It returns true when nothing differs or the update is applied,
        /// and false with IsCancelled set when the user declines.
        /// </summary>
        private bool ConfigUpdate(DeviceValidationQuestion question)
        {
            // determine if a difference is detected
            if (question.IsDifferent)
            {
                // Defaults to Yes, so with CheckConfiguration off the differences are applied
                // without asking.
                DialogResult doUpdate = DialogResult.Yes;
                
                // if the tree check for difference is active the question about the upload is asked
                if (CheckConfiguration)
                {
                    doUpdate = FeedbackHandler.Show(question.GetText(), question.GetDetailsText(),
                                                    PmcFeedbackBoxButton.YesNoDetails, PmcFeedbackBoxIcon.Warning,
                                                    PmcFeedbackBoxAcceptButton.OK);
                }

                // Any answer other than Yes cancels the load.
                if (doUpdate == DialogResult.Yes)
                {
                    // Every cached field is written, including ones a skipped step left at their
                    // previous value, such as the communication slots for trip-unit codes other
                    // than 3 or 4.
                    Device.ParameterSetProperties.Get<IProperty>("In").SetValue(m_In);
                    Device.ParameterSetProperties.Get<IProperty>("InMax").SetValue(m_InMax);
                    Device.ParameterSetProperties.Get<IProperty>("EtuType").SetValue(m_EtuType);
                    Device.ParameterSetProperties.Get<IProperty>("Aic").SetValue(m_Aic);
                    Device.ParameterSetProperties.Get<IProperty>("UsedPoleNumber").SetValue(m_NrOfPoles);
                    Device.ParameterSetProperties.Get<IProperty>("DrawOut").SetValue(m_DrawOut);
                    Device.ParameterSetProperties.Get<IProperty>("PolesOrder").SetValue(m_PolesOrder);
                    Device.ParameterSetProperties.Get<IProperty>("MeteringModule").SetValue(m_MeasuringModuleType);
                    Device.ParameterSetProperties.Get<IProperty>("InType").SetValue(m_RatingPlugType);

                    Device.ParameterSetProperties.Get<IProperty>("RS485Slot").SetValue((bool)m_RS485Available);
                    Device.ParameterSetProperties.Get<IProperty>("ModbusSlot").SetValue((int)m_ModbusAvailable);
                    Device.ParameterSetProperties.Get<IProperty>("ProfibusSlot").SetValue((int)m_ProfibusAvailable);

                    // COM61850 Related.
                    Device.ParameterSetProperties.Get<IProperty>("COM61850Slot").SetValue(m_COM61850Available);
                    Device.ParameterSetProperties.Get<IProperty>("IOModuleSlot").SetValue(m_IOM040Available);
                    Device.ParameterSetProperties.Get<IProperty>("IOModuleExtSlot").SetValue(m_IOM300Available);

                    ((Sentron3WL10Device)Device).SetMLFBFromParameterSet();

                    // Runs last, after the MLFB has been rebuilt from the updated parameter set.
                    Device.AdjustParameter();
                }
                else
                {
                    Status.IsCancelled = true;
                    return false;
                }
            }

            return true;
        }
        #endregion

        /// <summary>
        /// Numeric values match the raw integer read from InstalledMeasuringModuleType and the
        /// value compared under MeteringModule.
        /// </summary>
        internal enum MeasuringModuleType
        {
            None = 0x00,
            Basic = 0x01,
            Advanced = 0x02
        }

        /// <summary>
        /// Stored in the InType property; ReadRatedPlugType compares it as an int.
        /// </summary>
        internal enum RatingPlugType
        {
            Standard = 0x00,

            LOff = 0x01,

            RC = 0x02
        }

        /// <summary>
        /// Distinguishes LOff, RC and Standard from the L-trip protection flag, the external toroid
        /// setting and the rating-plug error bit. The protection-enabled fields of both
        /// L_CONFIGURATION sets are made read-only on the properties themselves even if the reads
        /// below fail.
        /// </summary>
        private bool ReadRatedPlugType(DeviceValidationQuestion question)
        {
            //set Protectionenabled as readonly
            foreach (string protectionSet in new string[] { "A", "B" })
            {
                string name = "L_CONFIGURATION_" + protectionSet + "/L_CONFIGURATION_BITFIELD_L_CONFIGURATION_PROTECTION_ENABLED_READ_ONLY";
                ((ICompoundElement)Device.ParameterSetProperties.Get(name)).ReadOnly = true;
            }

            // Read Device information : LTripProt.Status = true?
            // to distinguish Standard or LTripOff(also StandardIECorUL)
            //Receive the Properties of LPro Tripping -> InternalProtectionEnabled3_LTrip


            string detectedPropertyName = "InternalProtectionEnabled3_LTrip";

            // The flag lives inside a compound property, so the whole compound is read and decoded
            // before the element's value is checked.
            ICompoundElement protectionEnabled = (ICompoundElement)Device.ParameterSetProperties.Get(detectedPropertyName).GetShadow();
            ICompound compt = protectionEnabled.Compound;
            ushort[] receivedArray;
            // A failed read returns false with Status set by ReceiveFromDevice; m_RatingPlugType
            // is left unchanged.
            if (!ReceiveFromDevice(compt, out receivedArray))
            {
                return false;
            }
            compt.TransportValue = receivedArray;

            // part for StandardIECorUL respectively LOff
            if (!protectionEnabled.Value.ToBool())
            {
                // Standard or LOff
                m_RatingPlugType = RatingPlugType.LOff;
            }
            else
            {
                //Define Device type: StandardIECorUL or Standard
                detectedPropertyName = "ExternalToroidConfiguration";
                IDeviceProperty detectedProperty = (IDeviceProperty)Device.ParameterSetProperties.Get(detectedPropertyName).GetShadow();
                if (!ReceiveFromDevice(detectedProperty, out receivedArray))
                {
                    return false;
                }
                detectedProperty.TransportValue = receivedArray;

                IRuntimeInfo statusWarningsAlarms2 = Device.ParameterSetChannels.Get<IRuntimeInfo>("STATUS_WARNINGS_ALARMS_2_DLOG");
                ChannelValueEventArgs statusWarningsAlarms2statusInfo = statusWarningsAlarms2.GetChannelValue();
                statusWarningsAlarms2.UpdateData(statusWarningsAlarms2statusInfo);
                IRuntimeInfo ratingPlugError = Device.ParameterSetChannels.Get<IRuntimeInfo>("STATUS_WARNINGS_ALARMS_2_DLOG/STATUS_WARNINGS_ALARMS_2_DLOG_BITFIELD_STATUS_WARNINGS_ALARMS_2_DLOG_RATING_PLUG_ERROR");

                // RC requires both a clear rating-plug error bit and a toroid configuration of
                // exactly 2; any other combination with L protection enabled is Standard.
                if ((ratingPlugError.ToOnlineValue(statusWarningsAlarms2.LastValueEventArgs, RuntimeDisplayValue.RawValue) == "0") && detectedProperty.Value.ToUInt() == 2)
                {
                    //StandardIECorUL
                    m_RatingPlugType = RatingPlugType.RC;
                }
                else
                {
                    //Standard
                    m_RatingPlugType = RatingPlugType.Standard;
                }


            }
            // Only the type reached in the branches above is recorded, as its integer value under
            // InType.
            question.CheckDifference((int)m_RatingPlugType, "InType");
            return true;
        }
        #endregion
        #endregion
    }
}
