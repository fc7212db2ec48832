/*
 * Holds the gateway interface settings for several device types. The base GatewaySettings records
 * an InterfaceKind and writes a chosen module slot to the handle's communication data. Each
 * subclass sets that kind in its constructor, and most delegate GetProperties to a matching
 * DeviceInterfaceSettings object. PAC4200 turns the slot flags back into the same string keys that
 * SetGatewayInterface accepts, so a selection read back can be written again. NewGatewayDevice
 * supplies display text for a device-type entry, OfflineChecker decides whether the PC-to-gateway
 * path fits a device, and an int extension maps numeric interface codes to InterfaceKind.
 */
namespace Siemens.Automation.PMC.Controls.Cockpits.Communication
{
    using System;
    using System.Collections.Generic;

    using Siemens.Automation.PMC.Business;
    using Siemens.Automation.PMC.Business.Devices;
    using Siemens.Automation.PMC.Properties;

    public class GatewaySettings : InterfaceSettings
    {
        /// <summary>
        /// Starts as SerialUndefined in the base constructor; every subclass shown overwrites it in
        /// its own constructor.
        /// </summary>
        internal InterfaceKind InterfaceKind { get; set; }

        internal GatewaySettings(IProjectItemHandle handle) : base(handle)
        {
            InterfaceKind = InterfaceKind.SerialUndefined;
        }

        /// <summary>
        /// The base reports no selected module interface as an empty string; only PAC4200 overrides
        /// this by reading the slot flags.
        /// </summary>
        internal virtual string GetModuleInterface() { return ""; }

        /// <summary>
        /// The base yields nothing, so a caller gets an empty list unless the subclass (PAC4200,
        /// UDC) overrides it with pairs of display text and key.
        /// </summary>
        internal virtual IEnumerable<Tuple<string, string>> GetModuleInterfaces() { yield break; }

        /// <summary>
        /// Accepts only the keys "RS485Slot1" and "RS485Slot2": it sets the chosen slot to 1 and
        /// calls the reset for the other slot. When Handle.IsNotNull() is false, the method returns
        /// without looking at value, so even an unknown key raises no exception.
        /// </summary>
        internal void SetGatewayInterface(string value)
        {
            if (Handle.IsNotNull())
            {
                switch (value)
                {
                    case "RS485Slot1":
                        Handle.Communication.Slot1 = 1;
                        ResetSlot2();
                        break;
                    case "RS485Slot2":
                        Handle.Communication.Slot2 = 1;
                        ResetSlot1();
                        break;
                    default:
                        // Any other key throws, including the empty string that GetModuleInterface
                        // returns when no slot is set.
                        throw new System.ArgumentOutOfRangeException("value");
                }
            }
        }
    }

    public class GatewaySettingsCOMx00 : GatewaySettings
    {
        public GatewaySettingsCOMx00(IProjectItemHandle handle, InterfaceKind pcInterface) : base(handle)
        {
            // The passed kind is stored, but GetProperties below builds its settings with Ethernet
            // whatever this value is.
            InterfaceKind = pcInterface;
        }

        internal override IEnumerable<Tuple<string, SerialProtocolType>> GetProtocols(bool overModule = false)
        {
            return GetDropDownEntries<SerialProtocolType>("SerialProtocol", default(SerialProtocolType));
        }

        internal override object GetProperties()
        {
            // Ethernet is fixed here rather than taken from the stored InterfaceKind.
            var settings = new DeviceInterfaceSettingsCOMx00(Handle, InterfaceKind.Ethernet);

            return settings.GetProperties();
        }
    }

    public class GatewaySettingsPAC4200 : GatewaySettings
    {
        public GatewaySettingsPAC4200(IProjectItemHandle handle) : base(handle)
        {
            InterfaceKind = InterfaceKind.Ethernet;
        }

        internal override object GetProperties()
        {
            var settings = new DeviceInterfaceSettingsPAC4200(Handle, InterfaceKind.Ethernet);

            return settings.GetProperties();
        }

        internal override string GetModuleInterface()
        {
            // Slot1 is checked first, so if both slots are 1 the result is "RS485Slot1"; if
            // neither is 1 the result is "".
            if (Handle.Communication.Slot1 == 1)
            {
                return "RS485Slot1";
            }
            if (Handle.Communication.Slot2 == 1)
            {
                return "RS485Slot2";
            }

            return "";
        }

        internal override IEnumerable<Tuple<string, string>> GetModuleInterfaces()
        {
            // These keys match the cases in SetGatewayInterface, so a value picked from this list
            // can be passed straight back to it.
            yield return Tuple.Create(Resource.ModuleInterface_RS485_Slot1, "RS485Slot1");
            yield return Tuple.Create(Resource.ModuleInterface_RS485_Slot2, "RS485Slot2");
        }

        internal override IEnumerable<Tuple<string, SerialProtocolType>> GetProtocols(bool overModule = false)
        {
            // With overModule true, four protocol types are passed to GetDropDownEntries;
            // otherwise only the two gateway types are.
            if (overModule)
            {
                return GetDropDownEntries<SerialProtocolType>("SerialProtocol", SerialProtocolType.ModbusRTU,
                    SerialProtocolType.SeabusSerial, SerialProtocolType.GatewaySerial, SerialProtocolType.GatewayModbus);
            }

            return GetDropDownEntries<SerialProtocolType>("SerialProtocol", SerialProtocolType.GatewaySerial,
                SerialProtocolType.GatewayModbus);
        }
    }

    public class GatewaySettingsCDC : GatewaySettings
    {
        public GatewaySettingsCDC(IProjectItemHandle handle, InterfaceKind interfaceKind) : base(handle)
        {
            InterfaceKind = interfaceKind;
        }

        internal override object GetProperties()
        {

            var settings = new DeviceInterfaceSettingsCDC(Handle);

            return settings.GetProperties();

        }

    }

    public class GatewaySettingsUMG : GatewaySettings
    {
        public GatewaySettingsUMG(IProjectItemHandle handle) : base(handle)
        {
            InterfaceKind = InterfaceKind.Ethernet;
        }

        internal override object GetProperties()
        {
            var settings = new DeviceInterfaceSettingsUMG(Handle);

            return settings.GetProperties();
        }
    }

    /// <summary>
    /// Only sets the interface kind; every other member comes from GatewaySettings and its base.
    /// </summary>
    public class GatewaySettingsTD500 : GatewaySettings
    {
        public GatewaySettingsTD500(IProjectItemHandle handle, InterfaceKind interfaceKind) : base(handle)
        {
            InterfaceKind = interfaceKind;
        }
    }

    public class GatewaySettingsTD400 : GatewaySettings
    {
        public GatewaySettingsTD400(IProjectItemHandle handle, InterfaceKind interfaceKind) : base(handle)
        {
            InterfaceKind = interfaceKind;
        }

        internal override object GetProperties()
        {
            // Unlike the COMx00 and PAC4200 variants, this passes the stored InterfaceKind through
            // instead of a fixed Ethernet.
            var settings = new DeviceInterfaceSettingsTD400(Handle, InterfaceKind);

            return settings.GetProperties();
        }
    }

    public class GatewaySettingsUDC : GatewaySettings
    {
        public GatewaySettingsUDC(IProjectItemHandle handle, InterfaceKind interfaceKind) : base(handle)
        {
            InterfaceKind = interfaceKind;
        }

        internal override IEnumerable<Tuple<string, string>> GetModuleInterfaces()
        {
            // The keys here are "COM1" and "COM2", though the display texts are the same RS485
            // slot labels that PAC4200 uses.
            yield return Tuple.Create(Resource.ModuleInterface_RS485_Slot1, "COM1");
            yield return Tuple.Create(Resource.ModuleInterface_RS485_Slot2, "COM2");
        }

        internal override object GetProperties()
        {
            var settings = new DeviceInterfaceSettingsUDC(Handle);

            return settings.GetProperties();
        }
    }

    /// <summary>
    /// Wraps a TypeId so that a list entry can show readable text through ToString.
    /// </summary>
    public class NewGatewayDevice
    {
        public TypeId TypeId { get; private set; }

        public NewGatewayDevice(TypeId typeId)
        {
            TypeId = typeId;
        }

        public override string ToString()
        {
            // TypeId.Empty yields the no-gateway text; UDC and CDC put a fixed product name into
            // the format; any other type puts its own TypeId string into the format.
            if (TypeId == TypeId.Empty)
            {
                return Resource.NewGatewayDeviceNoGateway;
            }
            if (TypeId == TypeId.UDC)
            {
                return string.Format(Resource.NewGatewayDeviceAddNewDevice, "POWERCENTER 3000");
            }
            if (TypeId == TypeId.CDC)
            {
                return string.Format(Resource.NewGatewayDeviceAddNewDevice, "POWERCENTER 1000");
            }

            return string.Format(Resource.NewGatewayDeviceAddNewDevice, TypeId);
        }
    }

    internal class OfflineChecker
    {
        /// <summary>
        /// Carries a single flag, whether the PC-to-gateway path is acceptable.
        /// </summary>
        internal class Result
        {
            internal bool IsPcToGwOk { get; set; }
        }

        /// <summary>
        /// Works in two stages. Five device types first need a gateway parent, meaning a
        /// non-default GatewayParentId; if that fails, the result is false. Otherwise, when the PC
        /// interface kind is not SerialUndefined, the kind decides. Example: PAC4200 with a PC on
        /// Ethernet and interfaceKind SerialUndefined gives true, and Sentron3WL in the same case
        /// gives false.
        /// </summary>
        internal Result Run(IProjectItemHandle selectedHandle, InterfaceKind interfaceKind,
            PcInterface pcInterface)
        {
            var pcToGwOk = true;
            if (selectedHandle.TypeId == TypeId.Sentron3VA || selectedHandle.TypeId == TypeId.AUXCOM ||
                selectedHandle.TypeId == TypeId.MCBEM || selectedHandle.TypeId == TypeId.MCBAFDDEM ||
                selectedHandle.TypeId == TypeId.SMARTFUSE)
            {
                pcToGwOk = selectedHandle.GatewayParentId != default(ObjectId);
            }

            // A PC interface of SerialUndefined skips the type checks and keeps the result of the
            // gateway-parent test.
            if (pcToGwOk && pcInterface.InterfaceKind != InterfaceKind.SerialUndefined)
            {

                // Without a given interface kind, the PC's kind selects which device types may be
                // reached directly.
                if (interfaceKind == InterfaceKind.SerialUndefined)
                {
                    switch (pcInterface.InterfaceKind)
                    {
                        case InterfaceKind.Ethernet:
                            pcToGwOk = selectedHandle.TypeId == TypeId.COM100 || selectedHandle.TypeId == TypeId.COM800 ||
                                       selectedHandle.TypeId == TypeId.DSP800 ||
                                       selectedHandle.TypeId == TypeId.PAC3200 ||
                                       selectedHandle.TypeId == TypeId.PAC4200 || selectedHandle.TypeId == TypeId.UMG ||
                                       selectedHandle.TypeId == TypeId.ThirdPartyDevice ||
                                       selectedHandle.TypeId == TypeId.SEM3;
                            break;
                        case InterfaceKind.Profibus:
                        case InterfaceKind.Step7:
                            pcToGwOk = selectedHandle.TypeId == TypeId.COM100 || selectedHandle.TypeId == TypeId.COM800 ||
                                       selectedHandle.TypeId == TypeId.PAC3200 ||
                                       selectedHandle.TypeId == TypeId.PAC4200 ||
                                       selectedHandle.TypeId == TypeId.Sentron3VL ||
                                       selectedHandle.TypeId == TypeId.Sentron3WL;
                            break;
                        case InterfaceKind.Serial:
                            pcToGwOk = selectedHandle.TypeId == TypeId.ATC5300 ||
                                       selectedHandle.TypeId == TypeId.COM100 || selectedHandle.TypeId == TypeId.COM800 ||
                                       selectedHandle.TypeId == TypeId.PAC1020 ||
                                       selectedHandle.TypeId == TypeId.PAC1500 ||
                                       selectedHandle.TypeId == TypeId.PAC1020 ||
                                       selectedHandle.TypeId == TypeId.PAC3100 ||
                                       selectedHandle.TypeId == TypeId.PAC3120 ||
                                       selectedHandle.TypeId == TypeId.PAC3200 ||
                                       selectedHandle.TypeId == TypeId.PAC4200 ||
                                       selectedHandle.TypeId == TypeId.Sentron3VL ||
                                       selectedHandle.TypeId == TypeId.Sentron3WL ||
                                       selectedHandle.TypeId == TypeId.Sentron3WT ||
                                       selectedHandle.TypeId == TypeId.TD500 || selectedHandle.TypeId == TypeId.TD400;
                            break;
                        case InterfaceKind.SerialTD500:
                            pcToGwOk = selectedHandle.TypeId == TypeId.TD500;
                            break;
                        case InterfaceKind.SerialTD400:
                            pcToGwOk = selectedHandle.TypeId == TypeId.TD400;
                            break;
                        default:
                            // PC interface kinds without a case here, such as IrUsbCx01 or
                            // Bluetooth, throw.
                            throw new System.ArgumentOutOfRangeException();
                    }
                }
                else
                {
                    // With a given kind, only an exact match passes. For example, Serial against a
                    // PC on Ethernet gives false.
                    pcToGwOk = pcInterface.InterfaceKind == interfaceKind;
                }
            }

            return new Result {IsPcToGwOk = pcToGwOk};
        }
    }

    internal static class InterfaceKindExtensions
    {
        /// <summary>
        /// Several codes share one kind: -1, 0, 2 and 5 give Ethernet, while 1 and 6 give Serial.
        /// Any code outside -1 through 9 throws.
        /// </summary>
        internal static InterfaceKind FromDeviceInterface(this int deviceInterface)
        {
            switch (deviceInterface)
            {
                case -1:
                case 0:
                case 2:
                case 5:
                    return InterfaceKind.Ethernet;
                case 1:
                case 6:
                    return InterfaceKind.Serial;
                case 3:
                    return InterfaceKind.Profibus;
                case 4:
                    return InterfaceKind.SerialTD500;
                case 7:
                    return InterfaceKind.IrUsbCx01;
                case 8:
                    return InterfaceKind.SerialTD400;
                case 9:
                    return InterfaceKind.Bluetooth;
                default:
                    throw new System.ArgumentOutOfRangeException(nameof(deviceInterface));
            }
        }
    }
}
