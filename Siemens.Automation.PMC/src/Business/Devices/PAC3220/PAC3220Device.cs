/*
 * Models the PAC3220 meter on top of the shared Device base. The static constructor starts loading
 * the parameter set and its dependencies on a background task and registers a factory with
 * DeviceFactory. The static accessors and each factory-created device block on that task's result.
 * Instance members read the plugged module values of slots 1 and 2 to detect PROFINET, filter
 * drop-down lists and pair modules under the Step7 tag when a slot changes. The measuring values
 * cockpit reads N-conductor unit texts from the device when the runtime is running, and Ethernet
 * setup probes two TCP ports to pick a protocol.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using log4net;
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business.Communication;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using Siemens.Automation.PMC.Runtime;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices.PAC3220
{
    /// <summary>
    /// Each instance works on the single static parameter set, so every PAC3220 device shares the
    /// same definitions and dependencies.
    /// </summary>
    public class PAC3220Device : Device, IPacFirmwareCheckerProvider, ICloudDataProvider
    {
        /// <summary>
        /// Reading this property waits on the loading task; if the task faulted, Task.Result throws
        /// an AggregateException instead of returning.
        /// </summary>
        internal new static ParameterDependencies ParameterDependencies => m_ParameterTask.Result.Item2;
        /// <summary>
        /// Gets the shared parameter set.
        /// </summary>
        /// <value>The parameter set.</value>
        public new static ParameterSet ParameterSet => m_ParameterTask.Result.Item1;

        /// <summary>
        /// Created once in the static constructor, and never replaced. Item1 holds the parameter
        /// set and Item2 its dependencies.
        /// </summary>
        private static readonly Task<Tuple<ParameterSet, ParameterDependencies>> m_ParameterTask;

        /// <summary>
        /// Used only by SetAndTryEthernetInterface to record failed probe connections.
        /// </summary>
        private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Lets callers check readiness without blocking. IsCompleted is also true when the task
        /// faulted or was cancelled, so true does not guarantee that ParameterSet can be read.
        /// </summary>
        [UsedImplicitly]
        public new static bool IsParameterSetLoaded => m_ParameterTask.IsCompleted;

        /// <summary>
        /// The "Slot1" item of this device's properties is reported as the last configuration
        /// property.
        /// </summary>
        internal override IParameterSetItem LastConfigProperty => ParameterSetProperties.Get("Slot1");

        /// <summary>
        /// Each read returns a new checker, so no state carries over between calls.
        /// </summary>
        public PacFirmwareChecker FirmwareChecker => new PacFirmwareChecker();

        static PAC3220Device()
        {
            // The language is read here, on the thread running the static constructor, and passed
            // into the task as a value rather than being read inside the lambda.
            var currentLanguage = Languages.GetCurrentLanguage();
            // The load is started without waiting, so type initialization returns at once and the
            // first read of ParameterSet or ParameterDependencies pays the wait.
            m_ParameterTask = Task.Factory.StartNew(() => InitializeParameterData(currentLanguage, "PAC3220"));

            // Registers creation under TypeId.PAC3220. The factory lambda runs later, for each new
            // device, and not during registration.
            DeviceFactory.Add(TypeId.PAC3220, () =>
                                              {
                                                  var item = new PAC3220Device();
                                                  // Reading ParameterSet here blocks until the
                                                  // background load finishes, so creating a device
                                                  // right after startup may wait.
                                                  item.InitializeNewDevice(ParameterSet);
                                                  return item;
                                              });
        }

        [UsedImplicitly]
        public new static void Initialize()
        {
            // Empty: For loading the assembly and call static constructor
        }

        /// <summary>
        /// Erzeugt ein neue <see cref="PAC3220Device"/> und setzt die Referenz im internen Factory-Store.
        /// </summary>
        /// <returns></returns>
        public new static PAC3220Device NewItem() => DeviceFactory.GetNewItem<PAC3220Device>();

        #region Device

        /// <summary>
        /// Returns the standard device action.
        /// </summary>
        /// <returns></returns>
        public override DeviceAction GetStandardDeviceAction() =>
            DependencyLookup.Get("StandardDeviceActionPac3220", this) as DeviceAction ??
            new PAC3220DeviceAction(this, "Standard");

        /// <summary>
        /// Module value 4 in either slot counts as PROFINET. For example, Slot1 = 3 and Slot2 = 4
        /// gives true, and Slot1 = 5 and Slot2 = 2 gives false.
        /// </summary>
        public override bool HasPROFINETInterface()
        {
            return ParameterSetProperties.Get<IProperty>("Slot1_PluggedModule").Value.ToInt() == 4 ||
                   ParameterSetProperties.Get<IProperty>("Slot2_PluggedModule").Value.ToInt() == 4;
        }

        public override EthernetInterface GetEthernetInterface()
        {
            // Builds a new snapshot from Handle.Communication.Tcp on each call. Gateway and subnet
            // mask are stored as their string forms, so later edits to the interface object do not
            // write back.
            var ethernetInterface = new EthernetInterfaceWithDhcp
                                     {
                                         DeviceName = Handle.Name,
                                         HostAddress = Handle.Communication.Tcp.HostAddress,
                                         Port = Handle.Communication.Tcp.Port,
                                         Gateway = Handle.Communication.Tcp.Gateway.ToString(),
                                         SubnetMask = Handle.Communication.Tcp.SubnetMask.ToString(),
                                         Protocol = Handle.Communication.Tcp.Protocol,
                                         Dhcp = Handle.Communication.Tcp.Dhcp
                                     };

            return ethernetInterface;
        }

        public override Step7Interface GetStep7Interface()
        {
            // Reads the reference with an empty string as the default passed to GetString.
            // Flexible access is always enabled.
            var deviceReference = this.PropertiesAccess.GetString("TpfDeviceCommReference", "");
            return new Step7Interface {DeviceReference = deviceReference, FlexibleAccess = true, CommServerProgId = Project.CommServerProgId};
        }

        /// <summary>
        /// When the runtime is already running, units are read at once. The handler is added on
        /// every call, so each call must be matched by LeaveMeasuringValuesCockpit, or UpdateUnits
        /// runs once per extra subscription.
        /// </summary>
        public override void EnterMeasuringValuesCockpit()
        {
            if (Runtime.Runtime.Running)
            {
                UpdateUnits();
            }
            
            Runtime.Runtime.Instance.AfterRuntimeModeChanged += OnAfterRuntimeModeChanged;
        }

        /// <summary>
        /// Removes exactly one subscription added by EnterMeasuringValuesCockpit.
        /// </summary>
        public override void LeaveMeasuringValuesCockpit() => Runtime.Runtime.Instance.AfterRuntimeModeChanged -= OnAfterRuntimeModeChanged;

        /// <summary>
        /// Updates the units for each NCONDUCTOR.adc
        /// </summary>
        private void UpdateUnits()
        {
            // Module value 5 marks the slot carrying N-conductor data. If both slots hold 5, slot
            // 1 is chosen by the check below.
            if (Handle.Communication.Slot1 == 5 || Handle.Communication.Slot2 == 5)
            {
                // When Connect returns anything other than Connected, the method ends without an
                // exception and channel units stay as they were.
                if (CommunicationChannel.Connect() == CommunicationState.Connected)
                {
                    try
                    {
                        // Example: Slot1 = 3 and Slot2 = 5 gives "Slot2", so the compound read is
                        // "Slot2_NConductorData".
                        var slotName = "Slot{0}".FormatString(Handle.Communication.Slot1 == 5 ? "1" : "2");
                        var nconductorDataName = slotName + "_NConductorData";

                        // The shadow compound is passed as the target layout of the register read.
                        var compound = ParameterSetProperties.Get(nconductorDataName).GetShadow<ICompound>();
                        IRequest request;
                        // If Process returns false, no unit is updated. The connection is still
                        // closed by the finally block.
                        if (CommunicationChannel.Process(out request, "ReadHoldingRegisters", compound))
                        {
                            // The unit elements' byte offsets index into this byte array, so both
                            // channel groups are filled from a single read.
                            var data = ((ReadHoldingRegistersRequest)request).Data.TransportValueToCrumbs();
                            UpdateUnitOnChannels(slotName, "2", data);
                            UpdateUnitOnChannels(slotName, "3", data);
                        }
                    }
                    finally 
                    {
                        // Runs on success and on exception alike, once a connection was made. The
                        // connection is not held open between updates.
                        CommunicationChannel.Disconnect();
                    }
                }
            }
        }

        /// <summary>
        /// Looks up the unit element for the given adc, decodes its bytes, and writes that text to
        /// the matching channels. For slotName "Slot2" and adc "2", it reads
        /// "Slot2_NCONDUCTOR_adc2Unit" and updates the channels whose names start with
        /// "Slot2_NCONDUCTOR_Adc2" and end with "20mA".
        /// </summary>
        private void UpdateUnitOnChannels(string slotName, string adc, byte[] bytes)
        {
            var unitCompoundElement = ParameterSetProperties.Get<ICompoundElement>(slotName + "_NCONDUCTOR_adc" + adc + "Unit");
            var byteOffset = unitCompoundElement.ByteOffset;
            var byteCount = unitCompoundElement.ByteCount;

            // Skip and Take do not throw when the range runs past the array; a short array gives a
            // shorter or empty string. Any padding bytes inside the range are kept as characters.
            var unitValue = Encoding.ASCII.GetString(bytes.Skip(byteOffset).Take(byteCount).ToArray());
            // Channels matching no name pattern are left unchanged; with no match, the decoded
            // text is simply not used.
            foreach (var channel in ParameterSetChannels.GetAll<IChannel>().Where(x => x.Name.StartsWith(slotName + "_NCONDUCTOR_Adc" + adc) && x.Name.EndsWith("20mA")))
            {
                channel.Unit = unitValue;
            }
        }
        
        /// <summary>
        /// Events for other devices, and changes into a non-running mode, are ignored.
        /// </summary>
        private void OnAfterRuntimeModeChanged(object sender, RuntimeEventArgs e)
        {
            // Aktualisiert die Units der Channels falls sich das Gerät im Running befindet
            if (e.Device == this && e.Running)
            {
                UpdateUnits();
            }
        }

        /// <summary>
        /// Handles the Language, PluggedModule and PulseDividerList lists. Any other list, and any
        /// pulse divider name not listed below, falls through to the base implementation.
        /// </summary>
        internal override IDropDownList GetFilteredDropDownCollection(IProperty property)
        {
            switch (property.DropDownListName)
            {
                case "Language":
                    var items = new List<string>();
                    // int.Parse throws if the text is not a whole number. A count of 3 adds the
                    // values of Language_LanguageId_0, _1 and _2, in that order. A count of 0
                    // gives an empty list.
                    var numberOfLanguages = int.Parse(ParameterSetProperties.GetByCompareId<IProperty>("Language_NumberOfLanguages").ToString());
                    for (var i = 0; i < numberOfLanguages; i++)
                        items.Add(ParameterSetProperties.GetByCompareId<IProperty>($"Language_LanguageId_{i}").Value.ToString());
                    return DropDownListInstance.Create(property, items);

                case "PluggedModule":
                {
                    // Starts from the value members of the items that the generic filter lets
                    // through. The removals below narrow this list further.
                    var all = property.DropDownCollection.Items.Cast<DropDownListItem>().Where(x => !x.IsFiltered(property, property.DropDownListName)).Select(x => x.ValueMember).ToList();
                    // Under Step7, a slot holding 2 loses the option 4 and a slot holding 4 loses
                    // 2, so it cannot switch directly between those two values.
                    if (Tags.Contains("Step7"))
                    {
                        if (property.Value.ToString() == "2") all.Remove("4");
                        if (property.Value.ToString() == "4") all.Remove("2");
                    }

                    // If the other slot holds 1, 2 or 4, those three values are removed here.
                    // Example: Slot2 = 4 leaves Slot1 without 1, 2 and 4, even if Slot1 currently
                    // holds one of them.
                    if (property.Name == "Slot1_PluggedModule")
                    {
                        var slot2Val =  ParameterSetProperties.Get<IProperty>("Slot2_PluggedModule").Value.ToString();
                        if ((slot2Val == "1") || (slot2Val == "2") || (slot2Val == "4"))
                        {
                            all.Remove("1");
                            all.Remove("2");
                            all.Remove("4");
                        }
                    }
                    if (property.Name == "Slot2_PluggedModule")
                    {
                        var slot1Val = ParameterSetProperties.Get<IProperty>("Slot1_PluggedModule").Value.ToString();
                        if ((slot1Val == "1") || (slot1Val == "2") || (slot1Val == "4"))
                        {
                            all.Remove("1");
                            all.Remove("2");
                            all.Remove("4");
                        }
                    }

                    return DropDownListInstance.Create(property, all);
                }

                // Picks an energy unit from the input or output that belongs to this divider, then
                // keeps only the divider items whose names contain that unit text.
                case "PulseDividerList":
                {
                    var unitText = (string)null;
                    switch (property.Name)
                    {
                        case "DigitalInputPulseDivider0.0":
                            {
                                // For each digital input, a pulse unit of 0 selects "kwh" and any
                                // other value selects "kvarh".
                                var unitProperty = GetProperty<IDeviceProperty>("DigitalInputPulseUnit0.0");
                                unitText = unitProperty.Value.ToInt() == 0 ? "kwh" : "kvarh";
                                break;
                            }

                        case "DigitalInputPulseDivider0.1":
                            {
                                var unitProperty = GetProperty<IDeviceProperty>("DigitalInputPulseUnit0.1");
                                unitText = unitProperty.Value.ToInt() == 0 ? "kwh" : "kvarh";
                                break;
                            }

                        case "DigitalInputPulseDivider4.0":
                            {
                                var unitProperty = GetProperty<IDeviceProperty>("DigitalInputPulseUnit4.0");
                                unitText = unitProperty.Value.ToInt() == 0 ? "kwh" : "kvarh";
                                break;
                            }

                        case "DigitalInputPulseDivider4.1":
                            {
                                var unitProperty = GetProperty<IDeviceProperty>("DigitalInputPulseUnit4.1");
                                unitText = unitProperty.Value.ToInt() == 0 ? "kwh" : "kvarh";
                                break;
                            }

                        case "DigitalInputPulseDivider4.2":
                            {
                                var unitProperty = GetProperty<IDeviceProperty>("DigitalInputPulseUnit4.2");
                                unitText = unitProperty.Value.ToInt() == 0 ? "kwh" : "kvarh";
                                break;
                            }

                        case "DigitalInputPulseDivider4.3":
                            {
                                var unitProperty = GetProperty<IDeviceProperty>("DigitalInputPulseUnit4.3");
                                unitText = unitProperty.Value.ToInt() == 0 ? "kwh" : "kvarh";
                                break;
                            }

                        case "DigitalInputPulseDivider8.0":
                            {
                                var unitProperty = GetProperty<IDeviceProperty>("DigitalInputPulseUnit8.0");
                                unitText = unitProperty.Value.ToInt() == 0 ? "kwh" : "kvarh";
                                break;
                            }

                        case "DigitalInputPulseDivider8.1":
                            {
                                var unitProperty = GetProperty<IDeviceProperty>("DigitalInputPulseUnit8.1");
                                unitText = unitProperty.Value.ToInt() == 0 ? "kwh" : "kvarh";
                                break;
                            }

                        case "DigitalInputPulseDivider8.2":
                            {
                                var unitProperty = GetProperty<IDeviceProperty>("DigitalInputPulseUnit8.2");
                                unitText = unitProperty.Value.ToInt() == 0 ? "kwh" : "kvarh";
                                break;
                            }

                        case "DigitalInputPulseDivider8.3":
                            {
                                var unitProperty = GetProperty<IDeviceProperty>("DigitalInputPulseUnit8.3");
                                unitText = unitProperty.Value.ToInt() == 0 ? "kwh" : "kvarh";
                                break;
                            }

                        case "DigitalOutputPulseDivider0.0":
                            {
                                // For each digital output, a counter source of 0 or 1 selects
                                // "kwh", and 2 or higher selects "kvarh".
                                var counterSourceProperty = GetProperty<IDeviceProperty>("DigitalOutputCounterSource0.0");
                                unitText = counterSourceProperty.Value.ToInt() < 2 ? "kwh" : "kvarh";
                                break;
                            }

                        case "DigitalOutputPulseDivider0.1":
                            {
                                var counterSourceProperty = GetProperty<IDeviceProperty>("DigitalOutputCounterSource0.1");
                                unitText = counterSourceProperty.Value.ToInt() < 2 ? "kwh" : "kvarh";
                                break;
                            }

                        case "DigitalOutputPulseDivider4.0":
                            {
                                var counterSourceProperty = GetProperty<IDeviceProperty>("DigitalOutputCounterSource4.0");
                                unitText = counterSourceProperty.Value.ToInt() < 2 ? "kwh" : "kvarh";
                                break;
                            }

                        case "DigitalOutputPulseDivider4.1":
                            {
                                var counterSourceProperty = GetProperty<IDeviceProperty>("DigitalOutputCounterSource4.1");
                                unitText = counterSourceProperty.Value.ToInt() < 2 ? "kwh" : "kvarh";
                                break;
                            }

                        case "DigitalOutputPulseDivider8.0":
                            {
                                var counterSourceProperty = GetProperty<IDeviceProperty>("DigitalOutputCounterSource8.0");
                                unitText = counterSourceProperty.Value.ToInt() < 2 ? "kwh" : "kvarh";
                                break;
                            }

                        case "DigitalOutputPulseDivider8.1":
                            {
                                var counterSourceProperty = GetProperty<IDeviceProperty>("DigitalOutputCounterSource8.1");
                                unitText = counterSourceProperty.Value.ToInt() < 2 ? "kwh" : "kvarh";
                                break;
                            }
                    }

                    // unitText stays null when the property name matched no case, so the break
                    // below hands the list to the base class.
                    if (!unitText.IsNullOrEmpty())
                    {
                        // The match is a case-sensitive substring test on item names. "kvarh" does
                        // not contain "kwh", so the two units split the items cleanly.
                        var itemsByPreferedEnergyUnit = property.DropDownCollection.GetAllItems().Where(x => x.Name.Contains(unitText));
                        return DropDownListInstance.Create(property, itemsByPreferedEnergyUnit.Cast<DropDownListItem>(), new string[0]);
                    }

                    break;
                }
            }

            return base.GetFilteredDropDownCollection(property);
        }

        /// <summary>
        /// Returns the shared static dependencies and blocks until the background load ends.
        /// </summary>
        internal override ParameterDependencies GetParameterDependencies()
            => ParameterDependencies;

        /// <summary>
        /// Returns the shared static set, with the same blocking behavior as the dependencies.
        /// </summary>
        public override ParameterSet GetParameterSet()
            => ParameterSet;

        /// <summary>
        /// A plugged module value counts as filtered when the current value is absent from the
        /// filtered list. This can happen to a slot's own value after the other slot takes 1, 2 or
        /// 4.
        /// </summary>
        internal override bool IsDropDownListItemFiltered(IProperty property)
        {
            if (property.DropDownListName == "PluggedModule")
                return GetFilteredDropDownCollection(property).All(x => x.ValueMember != property.Value.ToString());

            return base.IsDropDownListItemFiltered(property);
        }

        /// <summary>
        /// The whole change runs inside one update scope. A return inside the using block still
        /// disposes the scope.
        /// </summary>
        internal override void SetValue(IProperty property, object value)
        {
            using (this.BeginUpdate())
            {
                // The Profibus tag is read before the base assignment, so the pairing below uses
                // the tag state from the start of the call.
                bool isCommunicationThroughProfibus = this.Tags.Contains("CommunicationThroughProfibus");

                base.SetValue(property, value);
                switch (property.Name)
                {
                    case "Slot1_PluggedModule":
                        {
                            // If PROFINET (value 4) is chosen while the slot's PROFINET data is
                            // filtered by the current firmware, the Firmware drop-down is set to
                            // the "FW_1.4" item.
                            if (property.Value.ToInt() == 4 && ParameterSetProperties.Get<IProperty>("Slot1_ProfinetData").FilteredBySupportedFirmware())
                            {
                                var firmwareProperty = ParameterSetProperties.Get<IProperty>("Firmware");
                                firmwareProperty.SetDropDownValue(firmwareProperty.DropDownCollection.FindItemByName("FW_1.4").Name);
                            }

                            // Without the Step7 tag, nothing is paired after the firmware step.
                            if (!this.Tags.Contains("Step7")) return;

                            // Values 2 and 4 need no partner. Any other value sets the other slot
                            // to the communication module below.
                            switch (property.Value.ToInt())
                            {
                                case 2: case 4: return;
                            }

                            if (isCommunicationThroughProfibus)
                            {
                                // Example: Step7 with the Profibus tag and Slot1 set to 1 gives
                                // Slot2 = 2, PCInterface "OverStep7" and DeviceInterface 3.
                                // Without the tag, Slot2 becomes 4 and DeviceInterface 2.
                                ParameterSetProperties.Get<IProperty>("Slot2_PluggedModule").SetValue(2);
                                Handle.Communication.PCInterface = "OverStep7";
                                Handle.Communication.DeviceInterface = 3;
                            }
                            else
                            {
                                ParameterSetProperties.Get<IProperty>("Slot2_PluggedModule").SetValue(4);
                                Handle.Communication.PCInterface = "OverStep7";
                                Handle.Communication.DeviceInterface = 2;
                            }

                            break;
                        }

                    case "Slot2_PluggedModule":
                        {
                            // Same firmware step as for Slot1, checked against Slot2's PROFINET
                            // data.
                            if (property.Value.ToInt() == 4 && ParameterSetProperties.Get<IProperty>("Slot2_ProfinetData").FilteredBySupportedFirmware())
                            {
                                var firmwareProperty = ParameterSetProperties.Get<IProperty>("Firmware");
                                firmwareProperty.SetDropDownValue(firmwareProperty.DropDownCollection.FindItemByName("FW_1.4").Name);
                            }

                            // Mirrors the Slot1 pairing: a value other than 2 or 4 sets Slot1 to 2
                            // under Profibus and to 4 otherwise.
                            if (this.Tags.Contains("Step7"))
                            {
                                switch (property.Value.ToInt())
                                {
                                    case 2: case 4: return;
                                }

                                if (isCommunicationThroughProfibus)
                                {
                                    ParameterSetProperties.Get<IProperty>("Slot1_PluggedModule").SetValue(2);
                                    Handle.Communication.PCInterface = "OverStep7";
                                    Handle.Communication.DeviceInterface = 3;
                                }
                                else
                                {
                                    ParameterSetProperties.Get<IProperty>("Slot1_PluggedModule").SetValue(4);
                                    Handle.Communication.PCInterface = "OverStep7";
                                    Handle.Communication.DeviceInterface = 2;
                                }
                            }

                            break;
                        }
                }
            }
        }
        /// <summary>
        /// A new descriptor is built on each call and bound to this device.
        /// </summary>
        public override IChannelDescriptor GetChannelDescriptor(IChannel channel) => new PacChannelDescriptor(channel, this);

        /// <summary>
        /// Modbus TCP on port 502 is tried first, then Seabus TCP on port 17001. If both probes
        /// fail, the configured port and protocol stay unchanged.
        /// </summary>
        public void SetEthernetInterfaceAndProtocol()
        {
            if (SetAndTryEthernetInterface(502, EthernetProtocol.ModbusTcp))
                return;

            SetAndTryEthernetInterface(17001, EthernetProtocol.SeabusTcp);
        }

        /// <summary>
        /// Opens a TCP connection to the configured host on the given port. Port and protocol are
        /// written to Handle only when the connection succeeds. Connect blocks until it succeeds or
        /// the socket times out.
        /// </summary>
        private bool SetAndTryEthernetInterface(ushort port, EthernetProtocol protocol)
        {
            // The address conversion runs outside the try block, so its exceptions reach the
            // caller instead of being logged.
            var testEndpoint = new IPEndPoint(GetEthernetInterface().HostAddress.GetIpAddress(), port);

            using (var testSocket = new Socket(testEndpoint.AddressFamily, SocketType.Stream, ProtocolType.Tcp))
            {
                try
                {
                    testSocket.Connect(testEndpoint);
                    if (testSocket.Connected)
                    {
                        Handle.Communication.Tcp.Port = port;
                        Handle.Communication.Tcp.Protocol = protocol;
                        // Closes the probe connection gracefully; the using block then releases
                        // the socket.
                        testSocket.Disconnect(false);
                        return true;
                    }
                }
                catch(Exception e)
                {
                    // Any failure of the connection attempt is logged with its port and protocol,
                    // and the method returns false.
                    s_Logger.ErrorFormat("Failed to connect to port {0} with {1}: {2}", port, protocol, e.Message);
                }
            }

            return false;
        }

        private ICloudData m_CloudData;
        /// <summary>
        /// Created on first read and reused on later reads of the same device.
        /// </summary>
        public ICloudData CloudData => m_CloudData ?? (m_CloudData = new CloudData());

        #endregion
    }
}
