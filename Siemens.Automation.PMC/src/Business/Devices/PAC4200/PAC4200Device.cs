/*
 * Models one device type: it loads that type's parameter set and dependencies in the background
 * and registers a factory that builds initialized instances. Most logic covers the two module
 * slots. Drop-down lists are filtered so the two slots' plugged modules stay compatible. Setting
 * one slot can force the other slot and the communication path when the "Step7" tag is present.
 * While the measuring values cockpit is open and runtime is running, units for module 5 are read
 * from the device and copied onto matching channels. Boiler-plate macro keys are added to and
 * removed from Macro as a pair of calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Text;
using System.Threading.Tasks;
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business.Communication;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using Siemens.Automation.PMC.Runtime;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices.PAC4200
{
    public class PAC4200Device : Device, IPacFirmwareCheckerProvider, ICloudDataProvider
    {
        /// <summary>
        /// Shared by all instances and started once in the static constructor. ParameterSet and
        /// ParameterDependencies block on Result until loading ends, and a failed load surfaces as
        /// an exception on first access.
        /// </summary>
        private static readonly Task<Tuple<ParameterSet, ParameterDependencies>> m_ParameterTask;

        private ICloudData m_CloudData;

        internal static ParameterDependencies ParameterDependencies
        {
            get { return m_ParameterTask.Result.Item2; }
        }

        public static ParameterSet ParameterSet
        {
            get { return m_ParameterTask.Result.Item1; }
        }
        [UsedImplicitly]
        public static bool IsParameterSetLoaded
        {
            // Lets callers check for completion without blocking on Result.
            get { return m_ParameterTask.IsCompleted; }
        }

        internal override IParameterSetItem LastConfigProperty
        {
            get { return ParameterSetProperties.Get("Slot1"); }
        }

        public PacFirmwareChecker FirmwareChecker
        {
            // Each access builds a new checker; nothing is cached.
            get { return new PacFirmwareChecker(); }
        }

        static PAC4200Device()
        {
            // The language is read on the calling thread before the task starts, so the background
            // load uses the language current at type initialization.
            Language language = Languages.GetCurrentLanguage();
            m_ParameterTask =
                Task.Factory.StartNew(() => ProjectItem.InitializeParameterData(language, "PAC4200"));


            // The factory reads ParameterSet, so creating a device waits for the background load
            // to finish.
            DeviceFactory.Add(TypeId.PAC4200, () =>
            {
                var device = new PAC4200Device();
                device.InitializeNewDevice(ParameterSet);
                return device;
            });
        }

        [UsedImplicitly]
        public static void Initialize()
        {
        }

        public static PAC4200Device NewItem()
        {
            return DeviceFactory.GetNewItem<PAC4200Device>();
        }

        public override DeviceAction GetStandardDeviceAction()
        {
            // An action registered under this key for this device takes precedence; otherwise a
            // standard action named "Standard" is built.
            return DependencyLookup.Get("StandardDeviceActionPac4200", this) as DeviceAction ?? new PAC4200DeviceAction(this, "Standard");
        }

        public override bool HasPROFINETInterface()
        {
            // True when either slot holds module value 4. Both properties must exist, because
            // Value is read without a null check.
            var slot1PluggedModule = ParameterSetProperties.Get<IProperty>("Slot1_PluggedModule");
            var slot2PluggedModule = ParameterSetProperties.Get<IProperty>("Slot2_PluggedModule");
            return slot1PluggedModule.Value.ToInt() == 4 || slot2PluggedModule.Value.ToInt() == 4;
        }

        public override EthernetInterface GetEthernetInterface()
        {
            var result = new EthernetInterfaceWithDhcp
            {
                DeviceName = Handle.Name,
                HostAddress = Handle.Communication.Tcp.HostAddress,
                Port = Handle.Communication.Tcp.Port,
                Gateway = Handle.Communication.Tcp.Gateway.ToString(),
                SubnetMask = Handle.Communication.Tcp.SubnetMask.ToString(),
                Protocol = Handle.Communication.Tcp.Protocol,
                Dhcp = Handle.Communication.Tcp.Dhcp,
            };

            // if PAC4200 is router for an UDC
            if (Handle.GetGatewayParent().IsNotNull() && Handle.GetGatewayParent().TypeId == TypeId.UDC)
            {
                // The PCInterface starts as this device's own. If the UDC itself sits behind a
                // gateway, the code climbs exactly one level. For PAC -> UDC -> X, it passes the
                // UDC's PCInterface and X. Without that parent it passes this device's interface
                // and the UDC.
                string pcInterface = Handle.Communication.PCInterface;
                IProjectItemHandle gatewayParent = Handle.GetGatewayParent();
                if (gatewayParent != null && gatewayParent.GetGatewayParent() != null)
                {
                    pcInterface = gatewayParent.Communication.PCInterface;
                    gatewayParent = gatewayParent.GetGatewayParent();
                }

                result.ExternalIdentifier = Handle.Communication.ExternalIdentifier;
                return GetEthernetGatewayInterface(result, pcInterface, gatewayParent);
            }
            return result;
        }

        public override Step7Interface GetStep7Interface()
        {
            // DeviceReference falls back to an empty string when the property has no value.
            return new Step7Interface
            {
                DeviceReference = PropertiesAccess.GetString("TpfDeviceCommReference", ""),
                FlexibleAccess = true,
                CommServerProgId = Project.CommServerProgId
            };
        }

        public override IEnumerable<IRuntimeInfo> GetRegisterForLoadProfileUpdate()
        {
            // Yields exactly one entry, the internal load profile counter channel.
            yield return ParameterSetChannels.Get<IRuntimeInfo>("Counter/Internal/load profil counter");
        }

        public override void EnterMeasuringValuesCockpit()
        {
            // Setting Units for n-conductor measurement
            if (Runtime.Runtime.Running)
                UpdateUnits();
            // Every Enter adds the handler and Leave removes it, so the two calls must be paired.
            // Two Enters without a Leave would run UpdateUnits twice per mode change.
            Runtime.Runtime.Instance.AfterRuntimeModeChanged += OnAfterRuntimeModeChanged;
        }

        public override void LeaveMeasuringValuesCockpit()
        {
            Runtime.Runtime.Instance.AfterRuntimeModeChanged -= OnAfterRuntimeModeChanged;
        }

        #region Unit Update for N-Conductor

        /// <summary>
        /// Does nothing unless a slot holds module value 5. When both slots do, Slot1 wins. It
        /// connects, reads the slot's NConductorData compound as holding registers and updates the
        /// adc 2 and adc 3 channels. Disconnect runs in finally only when Connect succeeded.
        /// </summary>
        private void UpdateUnits()
        {
            if (Handle.Communication.Slot1 == 5 || Handle.Communication.Slot2 == 5)
            {
                if (CommunicationChannel.Connect() == CommunicationState.Connected)
                {
                    try
                    {
                        // With Slot1 == 5 this yields "Slot1"; otherwise "Slot2", because the
                        // outer check guarantees Slot2 == 5.
                        string slotName = "Slot{0}".FormatString(Handle.Communication.Slot1 == 5 ? "1" : "2");
                        string adc0Name = slotName + "_NConductorData";
                        ICompound proxy = ParameterSetProperties.Get(adc0Name).GetShadow<ICompound>();
                        IRequest request;
                        if (CommunicationChannel.Process(out request, "ReadHoldingRegisters", proxy))
                        {
                            // The reply data is turned into a flat byte array.
                            // UpdateUnitOnChannels indexes into it by each element's byte offset.
                            var bytes =
                                TransportValueConverter.TransportValueToCrumbs(((ReadHoldingRegistersRequest)request).Data);
                            UpdateUnitOnChannels(slotName, "2", bytes);
                            UpdateUnitOnChannels(slotName, "3", bytes);
                        }
                    }
                    finally
                    {
                        CommunicationChannel.Disconnect();
                    }
                }
            }
        }

        private void UpdateUnitOnChannels(string slotName, string adc, byte[] bytes)
        {
            // The element name uses lowercase "adc", while the channel filter below uses "Adc".
            // StartsWith here is case-sensitive.
            ICompoundElement adc2Unit = ParameterSetProperties.Get<ICompoundElement>(slotName + "_NCONDUCTOR_adc" + adc + "Unit");
            int adc2UnitBoffs = adc2Unit.ByteOffset;
            int adc2UnitBcnt = adc2Unit.ByteCount;
            // Reads the unit text at the element's position in the register bytes. For example,
            // offset 10 and count 4 take bytes 10 through 13 as ASCII. Take shortens the text if
            // the buffer ends early.
            string unit = Encoding.ASCII.GetString(bytes.Skip(adc2UnitBoffs).Take(adc2UnitBcnt).ToArray());
            
            // With slotName "Slot2" and adc "3", every channel named "Slot2_NCONDUCTOR_Adc3…20mA"
            // receives the unit.
            foreach(var channel in ParameterSetChannels.GetAll<IChannel>().Where(x => x.Name.StartsWith(slotName + "_NCONDUCTOR_Adc" + adc) && x.Name.EndsWith("20mA")))
            {
                channel.Unit = unit;
            }
        }

        private void OnAfterRuntimeModeChanged(object sender, RuntimeEventArgs e)
        {
            // Events for other devices, or for runtime stopping, are ignored.
            if (e.Device == this && e.Running)
                UpdateUnits();
        }

        #endregion

        internal override IDropDownList GetFilteredDropDownCollection(IProperty property)
        {
            switch (property.DropDownListName)
            {
                case "Language":
                    {
                        var languageCollection = new List<string>();
                        // The count comes from the property's ToString and is parsed with
                        // int.Parse, which throws on non-numeric text. IDs 0 to count-1 are then
                        // read. With a count of 3, the IDs read are Language_LanguageId_0, _1 and
                        // _2.
                        int nrOfLanguages = int.Parse(ParameterSetProperties.GetByCompareId<IProperty>("Language_NumberOfLanguages").ToString());
                        for (int i = 0; i < nrOfLanguages; i++)
                        {
                            languageCollection.Add(
                                ParameterSetProperties.GetByCompareId<IProperty>(string.Format("Language_LanguageId_{0}", i)).Value.ToString());
                        }
                        return DropDownListInstance.Create(property, languageCollection);
                    }
                case "PluggedModule":
                    {
                        // Starts from the catalogue items that the generic filter leaves visible,
                        // keeping only their ValueMember strings.
                        List<string> valueList = new List<string>(property.DropDownCollection.Items.Cast<DropDownListItem>().Where(x => !x.IsFiltered(property, property.DropDownListName)).Select(x => x.ValueMember));

                        //if PAC4200 is the top device set second plugged module directly
                        if (Tags.Contains("Step7"))
                        {
                            // Under the "Step7" tag, a slot currently holding 2 cannot switch to
                            // 4, and a slot holding 4 cannot switch to 2.
                            if (property.Value.ToString() == "2")
                            {
                                valueList.Remove("4");
                            }

                            if (property.Value.ToString() == "4")
                            {
                                valueList.Remove("2");
                            }
                        }

                        //if the other plugged module is 1, RS485 or PROFINET, only plugged module "None" is allowed
                        if (property.Name == "Slot1_PluggedModule")
                        {
                            // Compares string values, so the other slot's Value must render as
                            // "1", "2" or "4" to trigger the restriction.
                            string otherPluggedmodule = ParameterSetProperties.Get<IProperty>("Slot2_PluggedModule").Value.ToString();
                            if (otherPluggedmodule == "1" || otherPluggedmodule == "2" || otherPluggedmodule == "4")
                            {
                                valueList.Remove("1");
                                valueList.Remove("2");
                                valueList.Remove("4");
                            }
                        }
                        if (property.Name == "Slot2_PluggedModule")
                        {
                            string otherPluggedmodule = ParameterSetProperties.Get<IProperty>("Slot1_PluggedModule").Value.ToString();
                            if (otherPluggedmodule == "1" || otherPluggedmodule == "2" || otherPluggedmodule == "4")
                            {
                                valueList.Remove("1");
                                valueList.Remove("2");
                                valueList.Remove("4");
                            }
                        }
                        // filter pluggedmodules
                        return DropDownListInstance.Create(property, valueList);
                    }
                default:
                    return base.GetFilteredDropDownCollection(property);
            }
        }

        internal override ParameterDependencies GetParameterDependencies()
        {
            return ParameterDependencies;
        }

        public override ParameterSet GetParameterSet()
        {
            return ParameterSet;
        }

        internal override bool IsDropDownListItemFiltered(IProperty property)
        {
            switch (property.DropDownListName)
            {
                case "PluggedModule":
                    // filtered when the current value is not among the allowed items
                    return GetFilteredDropDownCollection(property).All(x => x.ValueMember != property.Value.ToString());
                default:
                    return base.IsDropDownListItemFiltered(property);
            }
        }

        internal override void SetValue(IProperty property, object value)
        {
            // All changes below, including writes to the other slot, the firmware and the
            // communication settings, happen inside one update scope. The scope closes when the
            // using block disposes it.
            using (BeginUpdate())
            {
                // Read before base.SetValue, so the routing decision uses the tag as it stood
                // before this change.
                bool isProfibus = Tags.Contains("CommunicationThroughProfibus");

                base.SetValue(property, value);

                string name = property.Name;
                if (name == "Slot1_PluggedModule")
                {
                    // When module 4 is chosen but its PROFINET data is hidden under the current
                    // firmware, the firmware is switched to the "FW_1.4" entry. FindItemByName
                    // must find that entry.
                    if (property.Value.ToInt() == 4 && ParameterSetProperties.Get<IProperty>("Slot1_ProfinetData").FilteredBySupportedFirmware())
                    {
                        IProperty firmware = ParameterSetProperties.Get<IProperty>("Firmware");
                        firmware.SetDropDownValue(firmware.DropDownCollection.FindItemByName("FW_1.4").Name);
                    }
                    //When a diagnostic tool connects over a top device at the pac4200,
                    //the other slot must be set to a matching pluggedmodule
                    if (Tags.Contains("Step7"))
                    {
                        // For example, with the "Step7" tag and no Profibus tag, setting Slot1 to
                        // 1 sets Slot2 to 4, PCInterface to "OverStep7" and DeviceInterface to 2.
                        // With the Profibus tag, the result is Slot2 2 and DeviceInterface 3.
                        switch (property.Value.ToInt())
                        {
                            case 2: break; //pluggedmodule RS485
                            case 4: break; //pluggedmodule PROFINET
                            default:  //other pluggedmodules
                                {
                                    if (isProfibus)
                                    {
                                        ParameterSetProperties.Get<IProperty>("Slot2_PluggedModule").SetValue(2); //RS-485
                                        Handle.Communication.PCInterface = "OverStep7";
                                        Handle.Communication.DeviceInterface = 3;
                                    }
                                    else
                                    {
                                        ParameterSetProperties.Get<IProperty>("Slot2_PluggedModule").SetValue(4); //Profinet
                                        Handle.Communication.PCInterface = "OverStep7";
                                        Handle.Communication.DeviceInterface = 2;
                                    }
                                    break;
                                }
                        }
                    }
                }
                else if (name == "Slot2_PluggedModule")
                {
                    // Mirrors the Slot1 branch with the slots swapped; a change to one branch
                    // should be made in the other as well.
                    if (property.Value.ToInt() == 4 && ParameterSetProperties.Get<IProperty>("Slot2_ProfinetData").FilteredBySupportedFirmware())
                    {
                        IProperty firmware = ParameterSetProperties.Get<IProperty>("Firmware");
                        firmware.SetDropDownValue(firmware.DropDownCollection.FindItemByName("FW_1.4").Name);
                    }
                    //When a diagnostic tool connects over a top device at the pac4200,
                    //the other slot must be set to a matching pluggedmodule
                    if (Tags.Contains("Step7"))
                    {
                        switch (property.Value.ToInt())
                        {
                            case 2: break; //pluggedmodule RS485
                            case 4: break; //pluggedmodule PROFINET
                            default:  //other pluggedmodules
                                {
                                    if (isProfibus)
                                    {
                                        ParameterSetProperties.Get<IProperty>("Slot1_PluggedModule").SetValue(2); //RS-485
                                        Handle.Communication.PCInterface = "OverStep7";
                                        Handle.Communication.DeviceInterface = 3;
                                    }
                                    else
                                    {
                                        ParameterSetProperties.Get<IProperty>("Slot1_PluggedModule").SetValue(4); //Profinet
                                        Handle.Communication.PCInterface = "OverStep7";
                                        Handle.Communication.DeviceInterface = 2;
                                    }
                                    break;
                                }
                        }
                    }
                }
            }
        }

        public override void InitializeBoilerPlates()
        {
            // One handler instance serves every key and resolves each key through
            // BoilerPlatesMacro.
            var macroHandler = new MacroHandler(BoilerPlatesMacro);
            foreach (string key in s_BoilerPlatesKeys)
                Macro.Add(key, macroHandler);
        }

        public override void DisposeBoilerPlates()
        {
            // Removes the same keys InitializeBoilerPlates added, so both methods depend on this
            // one list.
            foreach (string key in s_BoilerPlatesKeys)
                Macro.Remove(key);
        }

        private static readonly string[] s_BoilerPlatesKeys =
        {
            "PAC4200_Interface_PMD",
            "PAC4200_Interface_ETHERNET",
            "PAC4200_Interface_HMI",
            "PAC4200_Interface_SLOT1",
            "PAC4200_Interface_SLOT2",
            "PAC4200_LM0", "PAC4200_LM1", "PAC4200_LM2", "PAC4200_LM3",
            "PAC4200_LM4", "PAC4200_LM5", "PAC4200_LM6", "PAC4200_LM7",
            "PAC4200_LM8", "PAC4200_LM9", "PAC4200_LM10", "PAC4200_LM11",
            "PAC4200_LM12",
            "PAC4200_PMD", "PAC4200_HMI",
            "PAC4200_SLOT1", "PAC4200_SLOT2", "PAC4200_Unknown"
        };

        private static string BoilerPlatesMacro(string macro)
        {
            // Returns the resource text for the key, or the key itself when no resource exists, so
            // unknown macros pass through unchanged.
            string s = PAC4200Messages.ResourceManager.GetString(macro);
            if (s != null)
                return s;
            return macro;
        }

        public override IChannelDescriptor GetChannelDescriptor(IChannel channel)
        {
            // A fresh descriptor is built on every call, bound to this device.
            return new PacChannelDescriptor(channel, this);
        }

        public ICloudData CloudData
        {
            get
            {
                // Created on first access and reused afterwards; the check takes no lock.
                if (m_CloudData == null)
                {
                    m_CloudData = new CloudData();
                }
                return m_CloudData;
            }
        }
    }
}
