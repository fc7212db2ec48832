/*
 * Collects named parameter values for one project item from a device description (a TpfDevice) or
 * a gateway module (a TpfModule), then writes them into the item's parameter set and its
 * communication settings. Each static entry point creates an instance bound to one handle and
 * fills the ordered m_Properties list through one or both InitProperties overloads. It then either
 * applies the list with SetProperties or returns only the names with GetNames. InitProperties
 * picks names and values by bus type and handle.TypeId and records a PC interface string.
 * SetProperties writes each value to a matching parameter if one exists, copies address values
 * into handle.Communication, and falls back to the station name when the host address stays
 * IPAddress.Any.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Utils;
using Siemens.Automation.PMC.Utils.Network;

namespace Siemens.Automation.PMC.Ipc
{
    /// <summary>
    /// Instances are created only inside the static entry points, and each one wraps a single
    /// handle, so collected values never leak between items.
    /// </summary>
    internal class TpfDeviceProperties
    {
        private readonly IProjectItemHandle m_Handle;
        /// <summary>
        /// Pairs of parameter name and raw value, kept in insertion order because SetProperties
        /// applies them in sequence and a later address entry overwrites an earlier one in
        /// Communication.
        /// </summary>
        private readonly List<Tuple<string, object>> m_Properties;
        /// <summary>
        /// Set only by the InitProperties branches that choose a bus or gateway path; otherwise it
        /// stays null, and SetProperties still writes it.
        /// </summary>
        private string m_PcInterface;

        /// <summary>
        /// InitProperties must run before SetProperties, since SetProperties only walks the entries
        /// that were collected.
        /// </summary>
        internal static void SetProperties(IProjectItemHandle handle, TpfDevice tpfDevice)
        {
            var properties = new TpfDeviceProperties(handle);
            properties.InitProperties(handle, tpfDevice);
            properties.SetProperties();
        }

        /// <summary>
        /// Entries are added only when the handle's TypeId is the one the three-argument
        /// InitProperties checks; for any other type the list stays empty and SetProperties just
        /// writes the null PC interface.
        /// </summary>
        internal static void SetPropertiesMccb(IProjectItemHandle handle, IProjectItemHandle gatewayHandle, TpfModule tpfModule)
        {
            var properties = new TpfDeviceProperties(handle);
            properties.InitProperties(handle, gatewayHandle, tpfModule);
            properties.SetProperties();
        }

        /// <summary>
        /// Builds names without applying anything: a device of the bus type matching
        /// DeviceInterface (Profinet for everything except Profibus) and an empty TpfModule both go
        /// through InitProperties, so the result joins the names from both paths.
        /// </summary>
        internal static IEnumerable<string> GetNames(IProjectItemHandle handle)
        {
            var properties = new TpfDeviceProperties(handle);
            var device = handle.Communication.DeviceInterface != DeviceInterface.Profibus ?
                (TpfDevice) new TpfDeviceProfinet() : new TpfDeviceProfibus();
            properties.InitProperties(handle, device);
            properties.InitProperties(handle, handle.GetGatewayParent(), new TpfModule());
            return properties.GetNames();
        }

        private TpfDeviceProperties(IProjectItemHandle handle)
        {
            m_Handle = handle;
            m_Properties = new List<Tuple<string, object>>();
        }

        private IEnumerable<string> GetNames()
        {
            // Deferred projection in insertion order; names are not deduplicated.
            return m_Properties.Select(x => x.Item1);
        }

        private void SetProperties()
        {
            var projectItem = m_Handle.GetRawBody();
            foreach (var property in m_Properties)
            {
                var prop = projectItem.ParameterSetProperties.Get<Business.Properties.IProperty>(property.Item1);
                // A name with no matching parameter is skipped here but still reaches the switch
                // below, so it can update Communication anyway.
                if (prop != null)
                {
                    prop.SetValueRaw(property.Item2);
                    m_Handle.IsAdjusted = false;
                }

                // Address-carrying names are mirrored into the communication settings; where both
                // slot names are present they carry the same value, so the order between them does
                // not change the result.
                switch (property.Item1)
                {
                    case "ModbusAddress":
                        m_Handle.Communication.ModbusAddress = Convert.ToInt32(property.Item2);
                        break;

                    case "SCRATCHPAD_MODULE_0_PROFIBUS_PowerConfig_SCRATCHPAD_PROFIBUS_PROFIBUS_ADDRESS":
                    case "ProfibusAddress":
                    case "Slot1_PROFIBUSAddress":
                    case "Slot2_PROFIBUSAddress": 
                        m_Handle.Communication.Profibus.Address = Convert.ToInt32(property.Item2);
                        break;

                    case "SCRATCHPAD_MODULE_0_PROFINET_PowerConfig_SCRATCHPAD_PROFINET_IP_ADDRESS_IPV4_ADDR":
                    case "Slot1_PROFINET_IPAddress":
                    case "Slot2_PROFINET_IPAddress":
                        // The cast holds because InitProperties stores every IP entry as an
                        // IPAddress from IPAddress.Parse.
                        m_Handle.Communication.Tcp.HostAddress = HostAddress.FromIpAddress((IPAddress)property.Item2);
                        break;
                }
            }

            if (m_Handle.Communication.Tcp.HostAddress.IpAddress.Equals(IPAddress.Any))
            {
                foreach (var property in m_Properties)
                {
                    switch (property.Item1)
                    {
                        case "SCRATCHPAD_MODULE_0_PROFINET_PowerConfig_SCRATCHPAD_PROFINET_STATION_NAME":
                        case "Slot1_PROFINET_StationName":
                        case "Slot2_PROFINET_StationName":
                            // The as-cast yields null for a non-string value, and IsNotNullOrEmpty
                            // then skips it.
                            var stationName = property.Item2 as string;
                            if (stationName.IsNotNullOrEmpty())
                            {
                                // When both slot station names are listed, the last non-empty one
                                // wins; both hold the same value.
                                m_Handle.Communication.Tcp.HostAddress = HostAddress.FromStorageString(stationName);
                            }
                            break;
                    }
                }
            }

            // Written on every call, including null when no branch chose an interface.
            m_Handle.Communication.PCInterface = m_PcInterface;
        }

        private void InitProperties(IProjectItemHandle handle, TpfDevice tpfDevice)
        {
            // At most one of these casts succeeds; any other TpfDevice subtype gets only the
            // reference entries added at the end.
            var profibus = tpfDevice as TpfDeviceProfibus;
            var profinet = tpfDevice as TpfDeviceProfinet;
            // Profibus path: the interface is "OverStep7" and the DeviceInterface code is 3; each
            // TypeId adds its own module and address names, and an unmatched type adds none of
            // them.
            if (profibus != null)
            {
                m_PcInterface = "OverStep7";
                if (handle.TypeId == TypeId.PAC3200)
                {
                    m_Properties.Add(Tuple.Create("Slot1_PluggedModule", (object)2));
                    m_Properties.Add(Tuple.Create("Slot1_PROFIBUSAddress", (object)profibus.BusAddress));
                    m_Properties.Add(Tuple.Create("TpfModuleVersionFromGsd", (object) profibus.Version));
                    m_Properties.Add(Tuple.Create("DeviceInterface", (object)3));

                }
                else if (handle.TypeId == TypeId.PAC4200)
                {
                    // If Communication.Slot2 already holds 2, no slot 1 module entry is added; the
                    // bus address is still written under both slot names.
                    if (handle.Communication.Slot2 != 2)
                    {
                        m_Properties.Add(Tuple.Create("Slot1_PluggedModule", (object)2));
                    }
                    m_Properties.Add(Tuple.Create("DeviceInterface", (object)3));
                    m_Properties.Add(Tuple.Create("Slot1_PROFIBUSAddress", (object)profibus.BusAddress));
                    m_Properties.Add(Tuple.Create("Slot2_PROFIBUSAddress", (object)profibus.BusAddress));
                }
                else if (handle.TypeId == TypeId.Sentron3VL)
                {
                    m_Properties.Add(Tuple.Create("COM", (object)2));
                    m_Properties.Add(Tuple.Create("DeviceInterface", (object)3));
                    m_Properties.Add(Tuple.Create("ProfibusAddress", (object)profibus.BusAddress));
                    m_Properties.Add(Tuple.Create("ParaComBasisTyp", (object)profibus.BasicTypeForDevice));
                }
                else if (handle.TypeId == TypeId.Sentron3WL)
                {
                    m_Properties.Add(Tuple.Create("COM", (object)0));
                    m_Properties.Add(Tuple.Create("DeviceInterface", (object)3));
                    m_Properties.Add(Tuple.Create("ProfibusAddress", (object)profibus.BusAddress));
                    m_Properties.Add(Tuple.Create("ParaComBasisTyp", (object)profibus.BasicTypeForDevice));
                }
                else if (handle.TypeId.IsBds())
                {
                    m_Properties.Add(Tuple.Create("Slot1_PluggedModule", (object)2));
                    m_Properties.Add(Tuple.Create("DeviceInterface", (object)3));
                    m_Properties.Add(Tuple.Create("SCRATCHPAD_MODULE_0_PROFIBUS_PowerConfig_SCRATCHPAD_PROFIBUS_PROFIBUS_ADDRESS", (object)profibus.BusAddress));
                }
            }
            else if (profinet != null)
            {
                // Profinet path: DeviceInterface code 2 and module value 4. IPAddress.Parse throws
                // FormatException on a malformed string, and because this runs before
                // SetProperties, nothing is applied in that case.
                m_PcInterface = "Ethernet";
                if (handle.TypeId.IsBds())
                {
                    m_Properties.Add(Tuple.Create("Slot1_PluggedModule", (object) 4));
                    m_Properties.Add(Tuple.Create("DeviceInterface", (object) 2));
                    m_Properties.Add(Tuple.Create("SCRATCHPAD_MODULE_0_PROFINET_PowerConfig_SCRATCHPAD_PROFINET_IP_ADDRESS_IPV4_ADDR", (object) IPAddress.Parse(profinet.IPAddress)));
                    m_Properties.Add(Tuple.Create("SCRATCHPAD_MODULE_0_PROFINET_PowerConfig_SCRATCHPAD_PROFINET_SUBNET_IPV4_ADDR", (object) IPAddress.Parse(profinet.SubnetMask)));
                    m_Properties.Add(Tuple.Create("SCRATCHPAD_MODULE_0_PROFINET_PowerConfig_SCRATCHPAD_PROFINET_GATEWAY_IPV4_ADDR", (object) IPAddress.Parse(profinet.DefaultGateway)));
                    m_Properties.Add(Tuple.Create("SCRATCHPAD_MODULE_0_PROFINET_PowerConfig_SCRATCHPAD_PROFINET_STATION_NAME", (object) profinet.NameOfStation));
                }
                else if (handle.TypeId == TypeId.PAC3200)
                {
                    m_Properties.Add(Tuple.Create("Slot1_PluggedModule", (object)4));
                    m_Properties.Add(Tuple.Create("Slot1_PROFINET_IPAddress", (object) IPAddress.Parse(profinet.IPAddress)));
                    m_Properties.Add(Tuple.Create("Slot1_PROFINET_Subnet", (object) IPAddress.Parse(profinet.SubnetMask)));
                    m_Properties.Add(Tuple.Create("Slot1_PROFINET_Gateway", (object) IPAddress.Parse(profinet.DefaultGateway)));
                    m_Properties.Add(Tuple.Create("Slot1_PROFINET_Protocol", (object)0));
                    m_Properties.Add(Tuple.Create("Slot1_PROFINET_StationName", (object)profinet.NameOfStation));
                    m_Properties.Add(Tuple.Create("DeviceInterface", (object)2));
                }
                else if (handle.TypeId == TypeId.PAC4200 || handle.TypeId == TypeId.PAC3220)
                {
                    // If slot 2 already holds 4, the slot 2 module entry is written instead of
                    // slot 1; the address settings go to both slots either way.
                    if (handle.Communication.Slot2 != 4)
                    {
                        m_Properties.Add(Tuple.Create("Slot1_PluggedModule", (object)4));
                    }
                    else
                    {
                        m_Properties.Add(Tuple.Create("Slot2_PluggedModule", (object)4));
                    }
                    m_Properties.Add(Tuple.Create("Slot1_PROFINET_IPAddress", (object)IPAddress.Parse(profinet.IPAddress)));
                    m_Properties.Add(Tuple.Create("Slot1_PROFINET_Subnet", (object)IPAddress.Parse(profinet.SubnetMask)));
                    m_Properties.Add(Tuple.Create("Slot1_PROFINET_Gateway", (object)IPAddress.Parse(profinet.DefaultGateway)));
                    m_Properties.Add(Tuple.Create("Slot1_PROFINET_Protocol", (object)0));
                    m_Properties.Add(Tuple.Create("Slot1_PROFINET_StationName", (object)profinet.NameOfStation));

                    m_Properties.Add(Tuple.Create("Slot2_PROFINET_IPAddress", (object)IPAddress.Parse(profinet.IPAddress)));
                    m_Properties.Add(Tuple.Create("Slot2_PROFINET_Subnet", (object)IPAddress.Parse(profinet.SubnetMask)));
                    m_Properties.Add(Tuple.Create("Slot2_PROFINET_Gateway", (object)IPAddress.Parse(profinet.DefaultGateway)));
                    m_Properties.Add(Tuple.Create("Slot2_PROFINET_Protocol", (object)0));
                    m_Properties.Add(Tuple.Create("Slot2_PROFINET_StationName", (object)profinet.NameOfStation));

                    m_Properties.Add(Tuple.Create("DeviceInterface", (object)2));
                }
            }

            // The excluded type gets its reference and slot entries from the module overload
            // instead.
            if (handle.TypeId != TypeId.Sentron3VA)
            {
                m_Properties.Add(Tuple.Create("TpfDeviceReference", (object)tpfDevice.DeviceReference));
                m_Properties.Add(Tuple.Create("TpfDeviceCommReference", (object)tpfDevice.DeviceCommReference));
                // Slot of the first module whose IdentNumber is "0x0001", or 0 if there is none;
                // for example, modules "0x0002" in slot 1 and "0x0001" in slot 3 give 3.
                m_Properties.Add(Tuple.Create("TpfDeviceSlot", (object)(tpfDevice.Modules.Any(x => x.IdentNumber == "0x0001") ? tpfDevice.Modules.First(x => x.IdentNumber == "0x0001").SlotNumber : 0)));
            }
        }

        private void InitProperties(IProjectItemHandle handle, IProjectItemHandle gatewayHandle, TpfModule tpfModule)
        {
            // The gateway path uses the "OverBDS" interface and DeviceInterface code 5, with its
            // values taken from the module.
            if (handle.TypeId == TypeId.Sentron3VA)
            {
                m_PcInterface = "OverBDS";
                m_Properties.Add(new Tuple<string, object>("TpfDeviceReference", tpfModule.ModuleReference));
                m_Properties.Add(new Tuple<string, object>("TpfDeviceSlot", tpfModule.SlotNumber));
                m_Properties.Add(new Tuple<string, object>("Configuration/Com", 2));
                m_Properties.Add(new Tuple<string, object>("DeviceInterface", 5));
                // This entry also sets Communication.ModbusAddress through the switch in
                // SetProperties.
                m_Properties.Add(new Tuple<string, object>("ModbusAddress", tpfModule.ModbusAddress));
            }
        }

        /// <summary>
        /// Returns the resolved address when the device still carries the app setting "DefaultIP"
        /// and resolving its station name gives a non-empty string; otherwise it returns the
        /// device's own IP. If the setting is absent, AppSettings yields null, so only a null
        /// IPAddress matches.
        /// </summary>
        private static string ResolveUnknownProfinetIpAddess(TpfDeviceProfinet tpfDevice, IResolver dnsResolver)
        {
            if (tpfDevice.IPAddress == System.Configuration.ConfigurationManager.AppSettings["DefaultIP"])
            {
                var address = dnsResolver.ResolveByName(tpfDevice.NameOfStation);
                if (!string.IsNullOrEmpty(address))
                {
                    return address;
                }
            }

            return tpfDevice.IPAddress;
        }
    }
}
