using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using log4net;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.PasswordHandling;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Controls.MassOperations;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Http;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Protocols.Modbus.Functions;
using Siemens.Automation.PMC.Protocols.Modbus.Parameter;
using Siemens.Automation.PMC.Protocols.Modbus.Serial;
using Siemens.Automation.PMC.Protocols.Modbus.Tcp;
using Siemens.Automation.PMC.Utils;
using Siemens.Automation.PMC.Utils.Converter;

namespace Siemens.Automation.PMC.Business.Devices
{
    /// <summary>
    /// Base of every action run on a device: opens the communication, validates the device, asks
    /// for confirmation, executes (with or without a progress bar) and reports the outcome.
    /// </summary>
    public abstract class DeviceAction : IStoppable
    {
        protected internal static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public enum PasswordValidationResult
        {
            Valid,
            Invalid,
            Cancelled,
            CommunicationError
        }

        private IDeviceActionFeedbackComposer m_FeedbackComposer;
        private ModbusFunctionCaller m_FunctionCaller;

        #region Constructor

        protected DeviceAction(Device device, string text)
        {
            Device = device;
            Text = text;
            Status = new DeviceActionStatus(this);
            CheckConfiguration = true;
            CheckPassword = true;
            ValidateDevice = true;
            DeviceValidationDifferenceIsAllowed = true;
        }

        /// <summary>
        /// Creates an action without a device, only to reach its overridable members.
        /// </summary>
        protected DeviceAction(string dummyText)
            : this(null, dummyText)
        {
        }

        #endregion

        #region Properties

        public Device Device { get; set; }

        public string Text { get; set; }

        public DeviceActionStatus Status { get; private set; }

        public IDeviceActionFeedbackComposer FeedbackComposer
        {
            get
            {
                return m_FeedbackComposer ?? (m_FeedbackComposer = new DeviceActionFeedbackComposerFactory().GetFeedbackComposer(this));
            }
        }

        public PercentageProgressBar ProgressBarDialog { get; set; }

        /// <summary>
        /// The progress the action shows, for a caller that runs it without looking at the dialog
        /// (a mass operation line): a percentage or the text of the current step.
        /// </summary>
        public event EventHandler<DeviceActionProgressEventArgs> Progress;

        public IModbusTransport Transport { get; set; }

        public ICommunicationMaster Master { get; set; }

        public ModbusRequestProcessor ModbusRequestProcessor { get; set; }

        public ModbusFunctionCaller FunctionCaller
        {
            get { return m_FunctionCaller ?? (m_FunctionCaller = new ModbusFunctionCaller()); }
        }

        public ComInterfaceEnum ComInterfaceEnum { get; set; }

        public EthernetInterface EthernetInterface { get; set; }

        public RSxxxInterface RSxxxInterface { get; set; }

        public Step7Interface Step7Interface { get; set; }

        public S7DosInterface S7DosInterface { get; set; }

        public string GatewayDeviceName
        {
            get { return EthernetInterface != null ? EthernetInterface.GatewayName : string.Empty; }
        }

        internal MassOperationParameterCollection MassOperationParameter { get; set; }

        /// <summary>
        /// Whether the device configuration is compared with the project during validation.
        /// </summary>
        public bool CheckConfiguration { get; set; }

        public bool CheckPassword { get; set; }

        public bool ValidateDevice { get; set; }

        public bool IsQuiet { get; set; }

        public bool DisableProgressBar { get; set; }

        public bool DisableConfirmation { get; set; }

        public bool DisableCommunicationError { get; set; }

        public bool IgnoreReadWriteFailures { get; set; }

        public bool ActionNeedsReactionAfterwards { get; protected set; }

        /// <summary>
        /// False while the action needs the master for itself (e.g. a firmware transfer).
        /// </summary>
        public bool IsOtherCommunicationAllowedOnMaster { get; set; } = true;

        /// <summary>
        /// Progress steps the action counts for setting up the communication.
        /// </summary>
        public int CommunicationSetupSteps { get; set; }

        /// <summary>
        /// Set by CheckPasswordRequirement when the device asks for a password.
        /// </summary>
        public bool PasswordProtected { get; set; }

        /// <summary>
        /// Whether the action may run although the device differs from the project.
        /// </summary>
        public bool DeviceValidationDifferenceIsAllowed { get; set; }

        public virtual bool IsStoppable
        {
            get { return true; }
        }

        public bool IsStopped
        {
            get { return Status.IsStopped; }
        }

        /// <summary>
        /// Compares the project with the device before and after a firmware update; one per action,
        /// so the post-check knows the answer given at the pre-check.
        /// </summary>
        public ParameterSetConsistencyCheckerStrategy ConsistencyChecker
        {
            get { return m_ConsistencyChecker ?? (m_ConsistencyChecker = new ParameterSetConsistencyCheckerStrategy(this)); }
        }

        private ParameterSetConsistencyCheckerStrategy m_ConsistencyChecker;

        #endregion

        #region Action type lookup

        /// <summary>
        /// The action class of a device type is the class named like the command in the
        /// "Action" namespace below the device type's namespace.
        /// </summary>
        public static Type GetTypeByCommandName(string commandName, TypeId typeId)
        {
            Type deviceType = typeId.ToType();
            if (deviceType == null)
            {
                return null;
            }
            string actionNamespace = deviceType.Namespace + ".Action";
            return Assembly.GetExecutingAssembly().GetLoadableTypes()
                .FirstOrDefault(type => type.IsClass && !type.IsAbstract && type.Namespace == actionNamespace
                                        && type.Name == commandName && typeof(DeviceAction).IsAssignableFrom(type));
        }

        /// <summary>
        /// Like GetTypeByCommandName, for a command compare id of the form "Group/Name": the last
        /// part names the action.
        /// </summary>
        public static Type GetTypeByCommandCompareId(string compareId, TypeId typeId)
        {
            return GetTypeByCommandName(compareId.Split('/').Last(), typeId);
        }

        #endregion

        #region Communication

        /// <summary>
        /// Prepares (which interface, which settings) and then opens the connection.
        /// </summary>
        public virtual bool StartCommunication()
        {
            Status.Reset();
            CommunicationEstablished = PrepareCommunication() && EstablishCommunication();
            return CommunicationEstablished;
        }

        /// <summary>
        /// Whether the last StartCommunication opened the connection; false again once closed.
        /// </summary>
        public bool CommunicationEstablished { get; private set; }

        /// <summary>
        /// Takes the interface the device is reached by and its settings from the project.
        /// </summary>
        protected virtual bool PrepareCommunication()
        {
            ComInterfaceEnum = Device.GetCommunicationType();
            switch (ComInterfaceEnum)
            {
                case ComInterfaceEnum.Ethernet:
                    EthernetInterface = Device.GetEthernetInterface();
                    if (EthernetInterface == null)
                    {
                        Status.SetError<EthernetInterfaceIsNotAvailableError>();
                        return false;
                    }
                    break;
                case ComInterfaceEnum.SerialRS485:
                case ComInterfaceEnum.SerialRS232:
                case ComInterfaceEnum.Cx01IrUsb:
                    RSxxxInterface = Device.GetRSxxxInterface();
                    if (RSxxxInterface == null)
                    {
                        Status.SetError<RS485InterfaceIsNotAvailableError>();
                        return false;
                    }
                    break;
                case ComInterfaceEnum.Step7:
                    Step7Interface = Device.GetStep7Interface();
                    break;
                case ComInterfaceEnum.S7Dos:
                    S7DosInterface = Device.GetS7DosInterface();
                    break;
            }
            return true;
        }

        /// <summary>
        /// Opens the transport of the prepared interface and creates the master on it.
        /// </summary>
        protected bool EstablishCommunication()
        {
            switch (ComInterfaceEnum)
            {
                case ComInterfaceEnum.Ethernet:
                    Transport = EthernetInterface.Protocol == EthernetProtocol.SeabusTcp
                        ? ModbusFactory.CreateSeabusTcpTransport(EthernetInterface.HostAddress.GetIpAddress(), EthernetInterface.Port, KernelSettings.Default.TimeoutForModbusTcp)
                        : (IModbusTransport)CreateModbusTcpTransport(EthernetInterface.HostAddress.GetIpAddress(), EthernetInterface.Port, KernelSettings.Default.TimeoutForModbusTcp);
                    Master = CreateTcpMaster(255, Transport);
                    break;
                case ComInterfaceEnum.SerialRS485:
                case ComInterfaceEnum.SerialRS232:
                    // Behind a gateway the device is reached through the gateway's Ethernet interface: a Modbus gateway
                    // passes Modbus TCP on to the device's RS485 address, a serial gateway passes the serial frames on.
                    if (RSxxxInterface.GatewayProtocol == RSxxxInterface.GatewayProtocolType.ModbusGateway)
                    {
                        Transport = CreateModbusTcpTransport(RSxxxInterface.GatewayHostAddress.GetIpAddress(), RSxxxInterface.GatewayPort, KernelSettings.Default.TimeoutForModbusTcp);
                        Master = CreateTcpMaster(RSxxxInterface.Address, Transport);
                        break;
                    }
                    if (RSxxxInterface.GatewayProtocol == RSxxxInterface.GatewayProtocolType.SerialGateway)
                    {
                        Transport = ModbusFactory.CreateModbusPac4200GatewayTransport(RSxxxInterface.GatewayHostAddress.GetIpAddress(), RSxxxInterface.GatewayPort, KernelSettings.Default.TimeoutForModbusTcp);
                        Master = CreateSerialMaster(RSxxxInterface.Address, Transport);
                        break;
                    }
                    Transport = ModbusFactory.CreateModbusRtuTransport(RSxxxInterface.ComPort, RSxxxInterface.BaudRate.ToValue(),
                        RSxxxInterface.Format.Parity, RSxxxInterface.Format.DataBits, RSxxxInterface.Format.StopBits);
                    Master = CreateSerialMaster(RSxxxInterface.Address, Transport);
                    break;
                case ComInterfaceEnum.Cx01IrUsb:
                    // the infrared adapter on USB needs no port settings
                    Transport = ModbusFactory.CreateModbusRtuTransportViaUsb();
                    Master = CreateSerialMaster(RSxxxInterface.Address, Transport);
                    break;
                case ComInterfaceEnum.Step7:
                    Master = CreateProfibusMaster(Step7Interface.DeviceReference, Step7Interface.CommServerProgId, KernelSettings.Default.TimeoutForStep7Response);
                    break;
                case ComInterfaceEnum.Http:
                    EthernetInterface = EthernetInterface ?? Device.GetEthernetInterface();
                    Master = new HttpMaster(EthernetInterface.HostAddress.GetIpAddress().ToString(), Device.Password, KernelSettings.Default.TimeoutForModbusTcp);
                    break;
                case ComInterfaceEnum.UDC:
                    Master = new UDC.Modbus.UDCCustomHttpMaster(Device.Handle.Communication.Tcp.HostAddress.ToDisplayString(), Device.Handle.Communication.Tcp.HttpPort.ToString());
                    break;
                default:
                    Master = null;
                    break;
            }

            if (Master == null)
            {
                Status.SetError<PCInterfaceIsNotSetError>();
                return false;
            }
            ModbusRequestProcessor = CreateModbusRequestProcessor(Master);
            return true;
        }

        public virtual void CloseCommunication()
        {
            CommunicationEstablished = false;
            if (Master != null)
            {
                Master.Dispose();
                Master = null;
            }
            var tcpTransport = Transport as ModbusTcpTransport;
            if (tcpTransport != null)
            {
                ModbusFactory.ReleaseTcpTransport(tcpTransport);
            }
            var serialTransport = Transport as ModbusSerialTransport;
            if (serialTransport != null)
            {
                ModbusFactory.ReleaseSerialTransport(serialTransport);
            }
            Transport = null;
        }

        protected ModbusTcpTransport CreateModbusTcpTransport(System.Net.IPAddress ipAddress, int port, int timeout)
        {
            return ModbusFactory.CreateModbusTcpTransport(ipAddress, port, timeout);
        }

        protected virtual ICommunicationMaster CreateTcpMaster(byte modbusAddress, IModbusTransport transport)
        {
            return new ModbusTcpMaster(modbusAddress, transport);
        }

        protected virtual ICommunicationMaster CreateSerialMaster(byte modbusAddress, IModbusTransport transport)
        {
            return new ModbusSerialMaster(modbusAddress, transport);
        }

        protected virtual ICommunicationMaster CreateUsbMaster(IModbusTransport transport)
        {
            return null;
        }

        /// <summary>
        /// PROFIBUS is reached only by the device types that override this.
        /// </summary>
        protected virtual ICommunicationMaster CreateProfibusMaster(string deviceReference, string commServerProgId, int timeout)
        {
            return null;
        }

        /// <summary>
        /// PROFIBUS DP-V1 through the PC's own adapter; only the device types that override this.
        /// </summary>
        protected virtual ICommunicationMaster CreateProfibusMaster(Guid deviceGuid, Protocols.Profibus.ProfibusConnectionType connectionType, int profibusAddress, ushort timeout)
        {
            return null;
        }

        protected virtual ModbusRequestProcessor CreateModbusRequestProcessor(ICommunicationMaster master)
        {
            return new ModbusRequestProcessor(master);
        }

        public virtual bool ReceiveFromDevice(IAddress address, out ushort[] data)
        {
            IModbusResponseWithData<ushort[]> response = FunctionCaller.Read<ushort[]>(Master, address, ModbusFunctionCodes.ReadHoldingRegisters3);
            // Without a master (the communication closed) the read fails and leaves the status as it is, as the device types' own reads do.
            if (response == null)
            {
                data = null;
                return false;
            }
            data = response.Result;
            Status.SetFromCallStateEnum(response.CallState);
            return response.CallState == CallStateEnum.Finished;
        }

        public virtual bool ReceiveFromDevice(IAddress address, out bool[] data)
        {
            IModbusResponseWithData<bool[]> response = FunctionCaller.Read<bool[]>(Master, address, ModbusFunctionCodes.ReadDescreteInputs2);
            if (response == null)
            {
                data = null;
                Status.SetError<ReceivedError>();
                return false;
            }
            data = response.Result;
            Status.SetFromCallStateEnum(response.CallState);
            return response.CallState == CallStateEnum.Finished;
        }

        /// <summary>
        /// Reads the named device property into the project and returns its value; null when the
        /// read fails.
        /// </summary>
        public object ReceiveFromDevice(string propertyName)
        {
            IDeviceProperty property = Device.ParameterSetProperties.Get<IDeviceProperty>(propertyName);
            ICompoundElement element = Device.ParameterSetProperties.Get<ICompoundElement>(propertyName);
            ushort[] data;
            // an element of a compound is read with its compound and keeps its project value likewise
            if (property == null && element != null && ReceiveFromDevice(element.Compound, out data))
            {
                IParameterSetItemValue keptElement = element.Value;
                element.Value = new ParameterSetItemValueInstance(null, element.Format, null);
                element.Content = Properties.TypeConverters.TransportValueConverter.TransportValueToCrumbs(data).Skip(element.ByteOffset).Take(element.ByteCount).ToArray();
                IParameterSetItemValue readElement = element.Value;
                element.Value = keptElement;
                return readElement;
            }
            if (property == null || !ReceiveFromDevice(property, out data))
            {
                return null;
            }
            // the value read is given back; the property keeps its project value (a change made in a view and not sent yet)
            IParameterSetItemValue kept = property.Value;
            property.Value = new ParameterSetItemValueInstance(null, property.Format, null);
            property.TransportValue = data;
            IParameterSetItemValue read = property.Value;
            property.Value = kept;
            return read;
        }

        public virtual bool SendToDevice(IAddress address, ActionCommand command)
        {
            IModbusResponse response = FunctionCaller.Write(Master, address, command, ModbusFunctionCodes.WriteMultipleRegisters16);
            if (response == null)
            {
                Status.SetError<SentError>();
                return false;
            }
            Status.SetFromCallStateEnum(response.CallState);
            return response.CallState == CallStateEnum.Finished;
        }

        public bool SendToDevice(Tuple<IAddress, ActionCommand> command)
        {
            return SendToDevice(command.Item1, command.Item2);
        }

        public virtual bool SendToDeviceNoResponse(IAddress address, ActionCommand command)
        {
            IModbusResponse response = FunctionCaller.Write(Master, address, command, ModbusFunctionCodes.WriteMultipleRegisters16, false);
            return response != null;
        }

        public bool SendToDeviceNoResponse(Tuple<IAddress, ActionCommand> command)
        {
            return SendToDeviceNoResponse(command.Item1, command.Item2);
        }

        /// <summary>
        /// Runs the given job with the master addressing another slave id, then restores it.
        /// </summary>
        public void RunActionWithTemporaryAddress(byte slaveId, System.Action action)
        {
            byte oldSlaveId = Master.SlaveId;
            Master.SlaveId = slaveId;
            try
            {
                action();
            }
            finally
            {
                Master.SlaveId = oldSlaveId;
            }
        }

        #endregion

        #region Action sequence

        /// <summary>
        /// Runs the action: device validation, password check, confirmation, execution and the
        /// final report. An action that throws ends with its exception, without the report.
        /// </summary>
        public virtual void ProcessAction()
        {
            ActionNeedsReactionAfterwards = false;
            RunActionSequence();
            FinalizeAction();
        }

        private void RunActionSequence()
        {
            if (ValidateDevice && !RunDeviceValidation())
            {
                return;
            }
            if (!CheckBootloaderMode())
            {
                return;
            }
            if (CheckPassword && !new PasswordProtectionHandler(this).PrepareExecute())
            {
                return;
            }
            if (!DisableConfirmation && (!Confirmation() || Status.IsCancelled))
            {
                if (!Status.IsCritical)
                {
                    Status.IsCancelled = true;
                }
                return;
            }
            if (!Prepare())
            {
                return;
            }

            if (DisableProgressBar)
            {
                if (ProgressBarDialog == null)
                {
                    ProgressBarDialog = new PercentageProgressBar(Text, ProgressBarUpdateMode.Manual, 0, 100, this);
                    ReportProgressOf(ProgressBarDialog);
                }
                Execute();
            }
            else
            {
                RunActionProgressBar();
            }
        }

        /// <summary>
        /// Runs the device validation behind a progress bar of CommunicationSetupSteps steps, the bar
        /// the validation steps report to (not shown when the action has none).
        /// </summary>
        private bool RunDeviceValidation()
        {
            if (DisableProgressBar)
            {
                if (ProgressBarDialog == null)
                {
                    ProgressBarDialog = new PercentageProgressBar(Text, ProgressBarUpdateMode.Manual, 0, 100, this);
                    ReportProgressOf(ProgressBarDialog);
                }
                return DeviceValidation();
            }
            bool valid = false;
            RunWithProgressBar(Text, Math.Max(1, CommunicationSetupSteps), () => valid = DeviceValidation(), IsStoppable);
            return valid;
        }

        /// <summary>
        /// Shows the progress bar dialog and runs Execute in the background until it is done.
        /// </summary>
        protected void RunActionProgressBar()
        {
            Exception executeException = null;
            OnWindowThread(() =>
            {
                ProgressBarDialog = new PercentageProgressBar(Text, ProgressBarUpdateMode.Manual, 0, 100, this);
                ReportProgressOf(ProgressBarDialog);
                RunWhileShown(ProgressBarDialog, Execute, ex => executeException = ex);
                ProgressBarDialog.ShowDialog();
            });
            if (executeException != null)
            {
                logger.Error("Device action " + Text + " failed", executeException);
                throw new TargetInvocationException(executeException);
            }
        }

        /// <summary>
        /// Runs a job of its own (a check before the action's progress bar is shown, a step the
        /// user waits for) behind a progress bar with the given text; the job reports to that bar.
        /// </summary>
        public void RunWithProgressBar(string text, int maximum, System.Action action, bool isStoppable)
        {
            PercentageProgressBar outerProgressBar = ProgressBarDialog;
            Exception jobException = null;
            System.Action show = () =>
            {
                var progressBar = new PercentageProgressBar(text, ProgressBarUpdateMode.Manual, 0, maximum, isStoppable ? this : null);
                ReportProgressOf(progressBar);
                ProgressBarDialog = progressBar;
                RunWhileShown(progressBar, action, ex => jobException = ex);
                progressBar.ShowDialog();
            };
            try
            {
                if (outerProgressBar != null && outerProgressBar.IsHandleCreated && outerProgressBar.InvokeRequired)
                {
                    outerProgressBar.Invoke(show);
                }
                else
                {
                    OnWindowThread(show);
                }
            }
            finally
            {
                ProgressBarDialog = outerProgressBar;
            }
            if (jobException != null)
            {
                logger.Error("Device action " + Text + ": " + text + " failed", jobException);
                throw new TargetInvocationException(jobException);
            }
        }

        /// <summary>
        /// Makes and shows a progress bar on the calling thread when it has windows (the main window's), else on the main
        /// window's thread: an action run on a thread without windows (a view's timer) shows its bar there.
        /// </summary>
        private static void OnWindowThread(System.Action show)
        {
            if (SynchronizationContext.Current is WindowsFormsSynchronizationContext)
            {
                show();
            }
            else
            {
                Commands.CommandProcessor.Instance.MainContext.Send(show);
            }
        }

        /// <summary>
        /// Once the bar is shown, runs the job in the background under the caller's cultures and
        /// closes the bar when it is done; an exception of the job is handed to failed.
        /// </summary>
        private static void RunWhileShown(PercentageProgressBar progressBar, System.Action job, Action<Exception> failed)
        {
            var worker = new BackgroundWorker();
            var culture = Thread.CurrentThread.CurrentCulture;
            var uiCulture = Thread.CurrentThread.CurrentUICulture;
            worker.DoWork += (sender, e) =>
            {
                Thread.CurrentThread.CurrentCulture = culture;
                Thread.CurrentThread.CurrentUICulture = uiCulture;
                try
                {
                    job();
                }
                catch (Exception ex)
                {
                    failed(ex);
                }
            };
            worker.RunWorkerCompleted += (sender, e) => progressBar.Close(DialogResult.OK);
            progressBar.Shown += (sender, e) => worker.RunWorkerAsync();
        }

        private void ReportProgressOf(PercentageProgressBar progressBar)
        {
            progressBar.ProgressPercentageChanged += (sender, e) => Progress?.Invoke(this, new DeviceActionProgressEventArgs(e.Percentage, null));
            progressBar.ProgressTextChanged += (sender, e) => Progress?.Invoke(this, new DeviceActionProgressEventArgs(null, e.Text));
        }

        /// <summary>
        /// Checks that the connected device is the one of the project. The default accepts it.
        /// </summary>
        public virtual bool DeviceValidation()
        {
            return true;
        }

        /// <summary>
        /// A device found in its bootloader stops the actions that need the application.
        /// The default finds no bootloader.
        /// </summary>
        protected virtual bool CheckBootloaderMode()
        {
            return true;
        }

        /// <summary>
        /// Runs after the confirmation, before Execute; false stops the action.
        /// </summary>
        public virtual bool Prepare()
        {
            return true;
        }

        /// <summary>
        /// The identification data (I&amp;M 0) the device holds in the given property; a read the device
        /// refuses with a Modbus exception (as a password-protected ATC does) gives the exception object.
        /// </summary>
        protected virtual IMData GetIM0Data(IDeviceProperty imProperty)
        {
            ushort[] data;
            if (imProperty == null || !ReceiveFromDevice(imProperty, out data))
            {
                return imProperty != null && Status.Error.Is<ModbusExceptionError>() ? IMData.ModbusExceptionData : IMData.NullData;
            }
            return IMData.Create(new BigEndianUShortArray(data));
        }

        public virtual IMData GetDeviceIM0Data()
        {
            return GetIM0Data(Device.ParameterSetProperties.Get<IDeviceProperty>("IM0Data"));
        }

        protected virtual bool VerifyAction(string orderNumber, string serialNumber)
        {
            return true;
        }

        public virtual bool CheckPasswordRequirement()
        {
            return true;
        }

        public virtual PasswordValidationResult PasswordValidation(string enteredPassword, int count = 0, int sum = 0)
        {
            return PasswordValidationResult.Valid;
        }

        /// <summary>
        /// Devices protected by a passkey instead of a password check it here.
        /// </summary>
        public virtual PasswordValidationResult PasskeyValidation(string currentPasskey, int count = 0)
        {
            return PasswordValidationResult.Valid;
        }

        public virtual bool IsInternalNetwork()
        {
            return false;
        }

        /// <summary>
        /// Asks the user whether to run the action. The default asks nothing.
        /// </summary>
        protected virtual bool Confirmation()
        {
            return true;
        }

        /// <summary>
        /// Confirmation of actions that change the device: asks the user to go on.
        /// </summary>
        protected internal bool StandardConfirmation()
        {
            if (IsQuiet)
            {
                return true;
            }
            DialogResult dlgResult = DialogResult.None;
            DoInMainThread(() => dlgResult = MessageBox.Show(string.Format(PMC.Properties.Resource.InfoActionProcessing, Text), Device.Text,
                MessageBoxButtons.OKCancel, MessageBoxIcon.Question));
            return dlgResult == DialogResult.OK;
        }

        /// <summary>
        /// The work of the action. The default does nothing: the standard action only holds the
        /// connection that requests use.
        /// </summary>
        public virtual void Execute()
        {
        }

        /// <summary>
        /// Reports the outcome; a failed action shows its communication error unless quiet.
        /// </summary>
        protected virtual void FinalizeAction()
        {
            if (IsQuiet)
            {
                return;
            }
            if (Status.IsCritical && !Status.IsCancelled && !Status.IsStopped)
            {
                FeedbackComposer.ShowCommunicationError();
            }
        }

        public void DoRetry()
        {
            Status.Reset();
            ProcessAction();
        }

        public virtual List<IDeviceProperty> GetDevicePropertiesToBeWritten()
        {
            return Device.ParameterSetProperties.GetAll<IDeviceProperty>().Where(item => item.Active && !item.FilteredBySupportedFirmware()
                && !item.FilteredBySupportedTags() && !item.FilteredBySupportedConnectionType() && item.CanSend).ToList();
        }

        public List<IDeviceProperty> GetDevicePropertiesToBeRead()
        {
            return GetDevicePropertiesToBeRead(Device);
        }

        public virtual List<IDeviceProperty> GetDevicePropertiesToBeRead(Device device)
        {
            return device.ParameterSetProperties.GetAll<IDeviceProperty>().Where(item => item.Active && !item.FilteredBySupportedFirmware()
                && !item.FilteredBySupportedTags() && !item.FilteredBySupportedConnectionType() && item.CanReceive).ToList();
        }

        public virtual Tuple<bool, string> GetWriteProtectedInputs()
        {
            return new Tuple<bool, string>(false, string.Empty);
        }

        public string CreateDevicePropertyDump(IEnumerable<IDeviceProperty> deviceProperties)
        {
            var dump = new StringBuilder();
            dump.AppendLine(Text + ":");
            foreach (IDeviceProperty deviceProperty in deviceProperties)
            {
                dump.AppendLine(deviceProperty.Name + " = " + deviceProperty.Value);
            }
            return dump.ToString();
        }

        #endregion

        #region Helpers

        public void DoInMainThread(System.Action action)
        {
            if (ProgressBarDialog != null && ProgressBarDialog.IsHandleCreated && ProgressBarDialog.InvokeRequired)
            {
                ProgressBarDialog.Invoke(action);
            }
            else
            {
                action();
            }
        }

        /// <summary>
        /// Lets the user save raw data read from the device (a log) to a file.
        /// </summary>
        public void SaveToFile(string title, string fileName, byte[] data)
        {
            string path = null;
            int selectedElement = 0;
            DialogResult result = DialogResult.None;
            DoInMainThread(() => result = FeedbackHandler.ShowSaveFileDialog(new FileDialogOptions { DefaultExt = "bin", Filter = "Binary Data (*.bin)|*.bin", Title = title },
                fileName, out path, out selectedElement));
            if (result == DialogResult.OK)
            {
                System.IO.File.WriteAllBytes(path, data);
            }
        }

        public static void Wait(int milliseconds)
        {
            Thread.Sleep(milliseconds);
        }

        /// <summary>
        /// After pingStartTimeout milliseconds, calls the check every second until it returns true, moving the
        /// progress bar from minPingInterval (the start value) to maxProgressValue; false when the timeout ends
        /// first or the user stops. The check runs at least once (a timeout of -1 or 0: a single call).
        /// </summary>
        public bool PingWithFunction(Func<bool> check, int minPingInterval = 0, int maxProgressValue = 100, int timeout = 90000, int pingStartTimeout = 0)
        {
            const int pollInterval = 1000;
            int startProgress = minPingInterval, endProgress = maxProgressValue;
            Wait(Math.Max(0, pingStartTimeout));
            DateTime end = DateTime.Now.AddMilliseconds(timeout);
            double progress = startProgress;
            double step = (endProgress - startProgress) / Math.Max(1d, (double)timeout / pollInterval);
            do
            {
                if (check())
                {
                    ProgressBarDialog?.SetCurrentProgress(endProgress);
                    return true;
                }
                progress = Math.Min(endProgress, progress + step);
                ProgressBarDialog?.SetCurrentProgress(progress);
                Wait(pollInterval);
            }
            while (DateTime.Now < end && !Status.IsStopped);
            return false;
        }

        #endregion

        #region IStoppable

        public void Stop()
        {
            StopCommunication();
        }

        public void Resume()
        {
            ResumeCommunication();
        }

        public void StopCommunication()
        {
            Status.IsStopped = true;
            Master?.StopCommunication();
        }

        public void ResumeCommunication()
        {
            Master?.ResumeCommunication();
        }

        #endregion
    }
}
