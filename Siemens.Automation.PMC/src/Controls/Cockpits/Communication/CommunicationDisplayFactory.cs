/*
 * Works out, from the selected project item's device type, which communication options a cockpit
 * can offer and builds the matching settings objects. CreatePcInterfaces lists the PC-side
 * connections a device supports: a default entry, Ethernet, Profibus via S7Dos, Step7, matching
 * COM ports and infrared ports. CreateDeviceInterface then builds device-specific settings for the
 * chosen connection. CreateGatewayNewDevices, IsGatewayPossible and IsGatewayEnabled decide which
 * gateway device types may sit between PC and device for an interface kind, and CreateGateway
 * builds the settings for the chosen gateway. The methods take everything they use from their
 * arguments, plus the PCIPort singleton, the S7Dos install check, the project's Step7 flag, one
 * feature toggle and a shared logger.
 */
using log4net;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.S7DosApi;
using Siemens.Automation.PMC.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Siemens.Automation.PMC.Controls.Cockpits.Communication
{
    /// <summary>
    /// Stateless apart from the static logger at the bottom, so its methods can be called in any
    /// order and from any caller in the assembly.
    /// </summary>
    internal static class CommunicationDisplayFactory
    {
        /// <summary>
        /// Tests the selected TypeId against each branch in turn and returns a new settings object
        /// for the first match. Some device types take the PC interface kind and others ignore it.
        /// Because pcInterface is dereferenced only inside branches that read InterfaceKind, a null
        /// pcInterface fails only for those types. Any unlisted type ends in the exception at the
        /// bottom, so a new TypeId needs its own branch here.
        /// </summary>
        internal static DeviceInterfaceSettings CreateDeviceInterface(IProjectItemHandle selectedHandle, PcInterface pcInterface)
        {
            // ATC5300 is matched by equality, while the ATC6x00 family below is matched through
            // the IsATC6x00ATL extension, so every type that method accepts shares one settings
            // class.
            if (selectedHandle.TypeId == TypeId.ATC5300)
                return new DeviceInterfaceSettingsATC5300(selectedHandle, pcInterface.InterfaceKind);
            if (selectedHandle.TypeId.IsATC6x00ATL())
                return new DeviceInterfaceSettingsATC6x00(selectedHandle, pcInterface.InterfaceKind);
            // COM100 and COM800 share one settings class and get the interface kind.
            if (selectedHandle.TypeId == TypeId.COM100 || selectedHandle.TypeId == TypeId.COM800)
                return new DeviceInterfaceSettingsCOMx00(selectedHandle, pcInterface.InterfaceKind);
            // DSP800 settings are built from the handle alone, so the chosen PC interface has no
            // effect on them.
            if (selectedHandle.TypeId == TypeId.DSP800)
                return new DeviceInterfaceSettingsDSP800(selectedHandle);
            if (selectedHandle.TypeId == TypeId.PAC1500)
                return new DeviceInterfaceSettingsPAC1500(selectedHandle, pcInterface.InterfaceKind);
            if (selectedHandle.TypeId == TypeId.PAC1600)
                return new DeviceInterfaceSettingsPAC1600(selectedHandle, pcInterface.InterfaceKind);
            // PAC2200 settings ignore the interface kind, even though CreatePcInterfaces can offer
            // it both Ethernet and serial entries.
            if (selectedHandle.TypeId == TypeId.PAC2200)
                return new DeviceInterfaceSettingsPAC2200(selectedHandle);
            if (selectedHandle.TypeId == TypeId.PAC1020)
                return new DeviceInterfaceSettingsPAC1020(selectedHandle, pcInterface.InterfaceKind);
            if (selectedHandle.TypeId == TypeId.PAC3100)
                return new DeviceInterfaceSettingsPAC3100(selectedHandle, pcInterface.InterfaceKind);
            if (selectedHandle.TypeId == TypeId.PAC3120)
                return new DeviceInterfaceSettingsPAC3120(selectedHandle, pcInterface.InterfaceKind);
            if (selectedHandle.TypeId == TypeId.PAC3200)
                return new DeviceInterfaceSettingsPAC3200(selectedHandle, pcInterface.InterfaceKind);
            if (selectedHandle.TypeId == TypeId.PAC3200T)
                return new DeviceInterfaceSettingsPAC3200T(selectedHandle);
            if (selectedHandle.TypeId == TypeId.PAC3220)
                return new DeviceInterfaceSettingsPAC3220(selectedHandle, pcInterface.InterfaceKind);
            if (selectedHandle.TypeId == TypeId.PAC4200)
                return new DeviceInterfaceSettingsPAC4200(selectedHandle, pcInterface.InterfaceKind);
            // PAC5100 and PAC5200 both produce DeviceInterfaceSettingsPAC5100.
            if (selectedHandle.TypeId == TypeId.PAC5100)
                return new DeviceInterfaceSettingsPAC5100(selectedHandle);
            if (selectedHandle.TypeId == TypeId.PAC5200)
                return new DeviceInterfaceSettingsPAC5100(selectedHandle);
            if (selectedHandle.TypeId == TypeId.Sentron3VA)
                return new DeviceInterfaceSettingsSentron3VA(selectedHandle, pcInterface.InterfaceKind);
            // Sentron3WL10 and Sentron3VA27 share a settings class, as they also share a branch in
            // CreatePcInterfaces.
            if (selectedHandle.TypeId == TypeId.Sentron3WL10 || selectedHandle.TypeId == TypeId.Sentron3VA27)
                return new DeviceInterfaceSettingsSentron3WL10(selectedHandle, pcInterface.InterfaceKind);
            if (selectedHandle.TypeId == TypeId.Sentron3VL)
                return new DeviceInterfaceSettingsSentron3VL(selectedHandle, pcInterface.InterfaceKind);
            // Sentron3WL and, on the next branch, Sentron3WT both produce
            // DeviceInterfaceSettingsSentron3WL with the interface kind.
            if (selectedHandle.TypeId == TypeId.Sentron3WL)
                return new DeviceInterfaceSettingsSentron3WL(selectedHandle, pcInterface.InterfaceKind);
            if (selectedHandle.TypeId == TypeId.Sentron3WT)
                return new DeviceInterfaceSettingsSentron3WL(selectedHandle, pcInterface.InterfaceKind);
            if (selectedHandle.TypeId == TypeId.TD500)
                return new DeviceInterfaceSettingsTD500(selectedHandle);
            if (selectedHandle.TypeId == TypeId.UMG)
                return new DeviceInterfaceSettingsUMG(selectedHandle);
            // PAC1200 maps to DeviceInterfaceSettingsBCM, the one case here where the class suffix
            // differs from the TypeId name.
            if (selectedHandle.TypeId == TypeId.PAC1200)
                return new DeviceInterfaceSettingsBCM(selectedHandle);
            if (selectedHandle.TypeId == TypeId.SEM3)
                return new DeviceInterfaceSettingsSEM3(selectedHandle);
            if (selectedHandle.TypeId == TypeId.TD400)
                return new DeviceInterfaceSettingsTD400(selectedHandle, pcInterface.InterfaceKind);
            if (selectedHandle.TypeId == TypeId.UDC)
                return new DeviceInterfaceSettingsUDC(selectedHandle);
            if (selectedHandle.TypeId == TypeId.CDC)
                return new DeviceInterfaceSettingsCDC(selectedHandle);
            if (selectedHandle.TypeId == TypeId.ThirdPartyDevice)
                return new DeviceInterfaceSettingsThirdPartyDevice(selectedHandle);
            if (selectedHandle.TypeId == TypeId.Sentron3WA)
                return new DeviceInterfaceSettingsSentron3WA(selectedHandle, pcInterface.InterfaceKind);

            // AUXCOM, SMARTFUSE, MCBEM and MCBAFDDEM each get their own class built from the
            // handle only; elsewhere in this file these four types are grouped and paired with CDC
            // gateways.
            if (selectedHandle.TypeId == TypeId.AUXCOM)
                return new DeviceInterfaceSettingsAUXCOM(selectedHandle);

            if (selectedHandle.TypeId == TypeId.SMARTFUSE)
                return new DeviceInterfaceSettingsSMARTFUSE(selectedHandle);

            if (selectedHandle.TypeId == TypeId.MCBEM)
                return new DeviceInterfaceSettingsMCBEM(selectedHandle);

            if (selectedHandle.TypeId == TypeId.MCBAFDDEM)
                return new DeviceInterfaceSettingsMCBAFDDEM(selectedHandle);
            // Reached only when no branch above matched; the message includes the handle's string
            // form to show which item failed.
            throw new ArgumentOutOfRangeException("Missing DeviceInterface for: " + selectedHandle);
        }

        /// <summary>
        /// Builds settings for the gateway chosen in front of a device. A null gatewayHandle is
        /// replaced by ProjectItemHandle.Empty only for the TypeId checks, so the "no gateway" test
        /// cannot dereference null.
        /// </summary>
        internal static GatewaySettings CreateGateway(InterfaceKind interfaceKind, IProjectItemHandle gatewayHandle)
        {
            var notNullGatewayHandle = gatewayHandle ?? ProjectItemHandle.Empty;
            // An empty TypeId means no gateway is used: plain GatewaySettings are returned around
            // an empty handle, carrying only the interface kind.
            if (notNullGatewayHandle.TypeId == TypeId.Empty)
                return new GatewaySettings(ProjectItemHandle.Empty)
                {
                    InterfaceKind = interfaceKind
                };

            // The COM100/COM800, PAC4200 and UMG branches pass the original gatewayHandle, and
            // only the COM classes receive the interface kind.
            if (notNullGatewayHandle.TypeId == TypeId.COM100 || notNullGatewayHandle.TypeId == TypeId.COM800)
                return new GatewaySettingsCOMx00(gatewayHandle, interfaceKind);

            if (notNullGatewayHandle.TypeId == TypeId.PAC4200)
                return new GatewaySettingsPAC4200(gatewayHandle);

            if (notNullGatewayHandle.TypeId == TypeId.UMG)
                return new GatewaySettingsUMG(gatewayHandle);

            // TD500, TD400, UDC and CDC get the null-replaced handle together with the interface
            // kind.
            if (notNullGatewayHandle.TypeId == TypeId.TD500)
                return new GatewaySettingsTD500(notNullGatewayHandle, interfaceKind);
            if (notNullGatewayHandle.TypeId == TypeId.TD400)
                return new GatewaySettingsTD400(notNullGatewayHandle, interfaceKind);
            if (notNullGatewayHandle.TypeId == TypeId.UDC)
                return new GatewaySettingsUDC(notNullGatewayHandle, interfaceKind);
            if (notNullGatewayHandle.TypeId == TypeId.CDC)
                return new GatewaySettingsCDC(notNullGatewayHandle, interfaceKind);
            // A gateway TypeId not listed above is rejected with an exception.
            throw new ArgumentOutOfRangeException("Missing GatewayInterface for: " + gatewayHandle);
        }

        /// <summary>
        /// Lists the gateway device types a user may add in front of the selected device for one
        /// interface kind. On every path that returns, the list starts with TypeId.Empty, the "no
        /// gateway" choice, followed by candidates in a fixed order. Interface kinds not named in
        /// the switch throw.
        /// </summary>
        internal static List<NewGatewayDevice> CreateGatewayNewDevices(
            InterfaceKind gatewayInterfaceKind,
            IProjectItemHandle selectedHandle)
        {
            // Seeding with the Empty entry keeps the list non-empty even when the device supports
            // no gateway for this interface kind.
            var gatewayTypes = new List<NewGatewayDevice>
            {
                new NewGatewayDevice(TypeId.Empty)
            };
            switch (gatewayInterfaceKind)
            {
                case InterfaceKind.Ethernet:
                    // Ethernet devices in this group can be reached through PAC4200, UMG or UDC.
                    // Sentron3WL qualifies only when its Communication.DeviceInterface is
                    // non-zero; otherwise it falls through every branch and keeps just the Empty
                    // entry.
                    if (selectedHandle.TypeId == TypeId.ATC5300
                        || selectedHandle.TypeId == TypeId.ATC6300
                        || selectedHandle.TypeId == TypeId.ATC6500
                        || selectedHandle.TypeId == TypeId.COM100
                        || selectedHandle.TypeId == TypeId.COM800
                        || selectedHandle.TypeId == TypeId.PAC1500
                        || selectedHandle.TypeId == TypeId.PAC1600
                        || selectedHandle.TypeId == TypeId.PAC2200
                        || selectedHandle.TypeId == TypeId.PAC1020
                        || selectedHandle.TypeId == TypeId.PAC3100
                        || selectedHandle.TypeId == TypeId.PAC3120
                        || selectedHandle.TypeId == TypeId.PAC3200
                        || selectedHandle.TypeId == TypeId.PAC4200
                        || selectedHandle.TypeId == TypeId.UDC
                        || selectedHandle.TypeId == TypeId.Sentron3VL
                        || selectedHandle.TypeId == TypeId.Sentron3WL10
                        || selectedHandle.TypeId == TypeId.Sentron3VA27
                        || selectedHandle.TypeId == TypeId.Sentron3WT
                        || (selectedHandle.TypeId == TypeId.Sentron3WL &&
                            selectedHandle.Communication.DeviceInterface != 0))
                    {
                        // Example: PAC3200 on Ethernet yields [Empty, PAC4200, UMG, UDC].
                        gatewayTypes.Add(new NewGatewayDevice(TypeId.PAC4200));
                        gatewayTypes.Add(new NewGatewayDevice(TypeId.UMG));
                        gatewayTypes.Add(new NewGatewayDevice(TypeId.UDC));
                    }
                    else if (selectedHandle.TypeId == TypeId.AUXCOM
                        || selectedHandle.TypeId == TypeId.MCBAFDDEM
                        || selectedHandle.TypeId == TypeId.MCBEM
                        || selectedHandle.TypeId == TypeId.SMARTFUSE)
                    {
                        // AUXCOM, MCBAFDDEM, MCBEM and SMARTFUSE can only use a CDC gateway on
                        // Ethernet.
                        gatewayTypes.Add(new NewGatewayDevice(TypeId.CDC));
                    }
                    else if (selectedHandle.TypeId == TypeId.Sentron3VA)
                    {
                        // On Ethernet a Sentron3VA is offered COM100 and COM800, not the
                        // PAC4200/UMG/UDC set.
                        gatewayTypes.Add(new NewGatewayDevice(TypeId.COM100));
                        gatewayTypes.Add(new NewGatewayDevice(TypeId.COM800));
                    }
                    else if (selectedHandle.TypeId == TypeId.PAC3220)
                    {
                        // PAC3220 gets PAC4200 and UMG but, unlike the first group, no UDC.
                        gatewayTypes.Add(new NewGatewayDevice(TypeId.PAC4200));
                        gatewayTypes.Add(new NewGatewayDevice(TypeId.UMG));
                    }
                    // A device type matching none of the Ethernet branches keeps only the Empty
                    // entry.
                    break;
                // Profibus and Step7 share one rule: only Sentron3VA gets candidates, the two COM
                // gateways.
                case InterfaceKind.Profibus:
                case InterfaceKind.Step7:
                    if (selectedHandle.TypeId == TypeId.Sentron3VA)
                    {
                        gatewayTypes.Add(new NewGatewayDevice(TypeId.COM100));
                        gatewayTypes.Add(new NewGatewayDevice(TypeId.COM800));
                    }
                    break;
                case InterfaceKind.SerialUndefined:
                    if (selectedHandle.TypeId == TypeId.Sentron3VA)
                    {
                        // EtuType below 7 counts as legacy, except that -1 is excluded explicitly.
                        // Example: EtuType 5 yields [Empty, TD400, TD500]; EtuType 7 or -1 yields
                        // [Empty, COM100, COM800, TD400, TD500].
                        bool isLegacySentron3VABelow700 =
                            selectedHandle.Communication.EtuType < 7 &&
                            selectedHandle.Communication.EtuType != -1;
                        if (!isLegacySentron3VABelow700)
                        {
                            gatewayTypes.Add(new NewGatewayDevice(TypeId.COM100));
                            gatewayTypes.Add(new NewGatewayDevice(TypeId.COM800));
                        }

                        // TD400 and TD500 are added for every Sentron3VA on this interface kind,
                        // whether or not it is legacy.
                        gatewayTypes.Add(new NewGatewayDevice(TypeId.TD400));
                        gatewayTypes.Add(new NewGatewayDevice(TypeId.TD500));
                    }
                    else if (selectedHandle.TypeId == TypeId.AUXCOM
                                || selectedHandle.TypeId == TypeId.MCBAFDDEM
                                || selectedHandle.TypeId == TypeId.MCBEM
                                || selectedHandle.TypeId == TypeId.SMARTFUSE)
                    {
                        gatewayTypes.Add(new NewGatewayDevice(TypeId.CDC));
                    }
                    else if (selectedHandle.TypeId == TypeId.Sentron3WL ||
                            selectedHandle.TypeId == TypeId.Sentron3WT)
                    {
                        // Sentron3WL and Sentron3WT on an undefined serial interface can only use
                        // TD400.
                        gatewayTypes.Add(new NewGatewayDevice(TypeId.TD400));
                    }
                    break;
                // The two ifs here are independent, so a Sentron3VA collects COM100, COM800 and
                // then TD400, while Sentron3WL and Sentron3WT get TD400 alone.
                case InterfaceKind.Serial:
                    if (selectedHandle.TypeId == TypeId.Sentron3VA)
                    {
                        gatewayTypes.Add(new NewGatewayDevice(TypeId.COM100));
                        gatewayTypes.Add(new NewGatewayDevice(TypeId.COM800));
                    }

                    if (selectedHandle.TypeId == TypeId.Sentron3VA
                        || selectedHandle.TypeId == TypeId.Sentron3WL
                        || selectedHandle.TypeId == TypeId.Sentron3WT)
                    {
                        gatewayTypes.Add(new NewGatewayDevice(TypeId.TD400));
                    }
                    break;
                // A TD500 serial connection offers only a TD500 gateway, and only for Sentron3VA.
                case InterfaceKind.SerialTD500:
                    if (selectedHandle.TypeId == TypeId.Sentron3VA)
                    {
                        gatewayTypes.Add(new NewGatewayDevice(TypeId.TD500));
                    }
                    break;
                // A TD400 serial port and a Bluetooth port are handled alike: a TD400 gateway for
                // Sentron3VA, 3WL and 3WT.
                case InterfaceKind.SerialTD400:
                case InterfaceKind.Bluetooth:
                    if (selectedHandle.TypeId == TypeId.Sentron3VA
                        || selectedHandle.TypeId == TypeId.Sentron3WL
                        || selectedHandle.TypeId == TypeId.Sentron3WT)
                    {
                        gatewayTypes.Add(new NewGatewayDevice(TypeId.TD400));
                    }
                    break;
                // No gateway candidates for these kinds, so the result is just [Empty].
                case InterfaceKind.Undefined:
                case InterfaceKind.IrUsbCx01:
                    break;
                // Any InterfaceKind value not listed above throws instead of returning a list.
                default:
                    throw new ArgumentOutOfRangeException();
            }

            return gatewayTypes;
        }

        /// <summary>
        /// Sets flags from the device type and then yields entries in a fixed order: default,
        /// Ethernet, Profibus (S7Dos), Step7, COM ports sorted by friendly name, infrared ports. As
        /// an iterator it runs only when enumerated, and each enumeration reads the COM port data
        /// and S7Dos install state again. A TypeId that no branch matches leaves every flag false
        /// and yields nothing.
        /// </summary>
        internal static IEnumerable<PcInterface> CreatePcInterfaces(IProjectItemHandle selectedHandle)
        {
            var addDefaultInterface = false;
            var isEthernet = false;
            var isProfibus = false;
            var isSerial = false;
            var isSerialTD500 = false;
            var isSerialTD400 = false;
            var isUsbIr = false;
            // Marks devices whose USB COM ports are offered as plain Serial entries, even when
            // isSerial is false; see the port loop below.
            var isSerialTD4x0 = false;

            // PAC2200 lands in this branch only when Communication.IsRs485 is set. Without RS485
            // it fails this test and reaches the Ethernet-only branch further down, which also
            // lists PAC2200.
            if (selectedHandle.TypeId == TypeId.ATC5300 ||
                selectedHandle.TypeId == TypeId.ATC6300 ||
                selectedHandle.TypeId == TypeId.ATC6500 ||
                selectedHandle.TypeId == TypeId.PAC1020 ||
                selectedHandle.TypeId == TypeId.PAC3100 ||
                selectedHandle.TypeId == TypeId.PAC3120 ||
                selectedHandle.TypeId == TypeId.PAC1500 ||
                selectedHandle.TypeId == TypeId.PAC1600 ||
                (selectedHandle.TypeId == TypeId.PAC2200 && selectedHandle.Communication.IsRs485))
            {
                addDefaultInterface = true;
                isEthernet = true;
                isSerial = true;
                // Infrared entries are enabled only for types accepted by IsATC6x00ATL within this
                // group.
                isUsbIr = selectedHandle.TypeId.IsATC6x00ATL();
            }
            else if (selectedHandle.TypeId == TypeId.COM100 ||
                     selectedHandle.TypeId == TypeId.COM800)
            {
                addDefaultInterface = true;
                isEthernet = true;
                isProfibus = true;
                isSerial = true;
            }
            else if (selectedHandle.TypeId == TypeId.DSP800 ||
                     selectedHandle.TypeId == TypeId.UMG ||
                     selectedHandle.TypeId == TypeId.PAC1200 ||
                     selectedHandle.TypeId == TypeId.PAC3200T ||
                     selectedHandle.TypeId == TypeId.PAC5100 ||
                     selectedHandle.TypeId == TypeId.PAC5200 ||
                     selectedHandle.TypeId == TypeId.PAC2200 ||
                     selectedHandle.TypeId == TypeId.SEM3 ||
                     selectedHandle.TypeId == TypeId.CDC ||
                     selectedHandle.TypeId == TypeId.ThirdPartyDevice ||
                     selectedHandle.TypeId == TypeId.UDC)
            {
                // These types get Ethernet only, and, unlike every other branch that sets a flag,
                // no default entry.
                isEthernet = true;
            }
            else if (selectedHandle.TypeId == TypeId.AUXCOM
                || selectedHandle.TypeId == TypeId.MCBEM
                || selectedHandle.TypeId == TypeId.SMARTFUSE
                || selectedHandle.TypeId == TypeId.MCBAFDDEM)
            {
                // AUXCOM, MCBEM, SMARTFUSE and MCBAFDDEM get the default entry and Ethernet, with
                // no serial ports.
                addDefaultInterface = true;
                isEthernet = true;
            }
            else if (selectedHandle.TypeId == TypeId.PAC3200 ||
                     selectedHandle.TypeId == TypeId.PAC4200 ||
                     selectedHandle.TypeId == TypeId.Sentron3VL ||
                     selectedHandle.TypeId == TypeId.PAC3220)
            {
                // PAC3200, PAC4200, Sentron3VL and PAC3220 support every wired option: default,
                // Ethernet, Profibus and serial.
                addDefaultInterface = true;
                isEthernet = true;
                isProfibus = true;
                isSerial = true;
            }
            else if (selectedHandle.TypeId == TypeId.Sentron3WT)
            {
                addDefaultInterface = true;
                isEthernet = true;
                isSerial = true;
                // Sentron3WT always keeps Ethernet and serial and adds TD400 ports only when
                // PCInterface is exactly "OverTD400".
                isSerialTD400 = selectedHandle.Communication.PCInterface == "OverTD400";
            }
            else if (selectedHandle.TypeId == TypeId.Sentron3WL)
            {
                addDefaultInterface = true;
                // For Sentron3WL, "OverTD400" is an either/or switch: Ethernet, Profibus and
                // serial are dropped and only TD400 ports remain.
                isEthernet = selectedHandle.Communication.PCInterface != "OverTD400";
                isProfibus = selectedHandle.Communication.PCInterface != "OverTD400";
                isSerial = selectedHandle.Communication.PCInterface != "OverTD400";
                isSerialTD400 = selectedHandle.Communication.PCInterface == "OverTD400";
            }
            else if (selectedHandle.TypeId == TypeId.Sentron3VA)
            {
                // Same legacy rule as in the gateway methods: EtuType below 7 but not -1. A legacy
                // 3VA loses Ethernet, Profibus and serial whatever PCInterface says. TD500 and
                // TD400 ports follow the PCInterface string only. Example: EtuType 3 with "OverTD"
                // yields the default entry plus TD500 COM ports.
                var isLegacySentron3VABelow700 =
                    selectedHandle.Communication.EtuType < 7 &&
                    selectedHandle.Communication.EtuType != -1;
                addDefaultInterface = true;
                isEthernet = isLegacySentron3VABelow700 ? false : selectedHandle.Communication.PCInterface != "OverTD400";
                isProfibus = isLegacySentron3VABelow700 ? false : selectedHandle.Communication.PCInterface != "OverTD400";
                isSerial = isLegacySentron3VABelow700 ? false : selectedHandle.Communication.PCInterface != "OverTD400";
                isSerialTD500 = selectedHandle.Communication.PCInterface == "OverTD";
                isSerialTD400 = selectedHandle.Communication.PCInterface == "OverTD400";
            }
            else if (selectedHandle.TypeId == TypeId.TD500)
            {
                // TD500 offers only TD500-type COM ports after the default entry.
                addDefaultInterface = true;
                isSerialTD500 = true;
            }
            else if (selectedHandle.TypeId == TypeId.TD400)
            {
                // TD400 offers TD400-type ports and, through isSerial, ordinary COM ports too.
                addDefaultInterface = true;
                isSerialTD400 = true;
                isSerial = true;
            }
            else if (selectedHandle.TypeId == TypeId.Sentron3VA27 || selectedHandle.TypeId == TypeId.Sentron3WL10)
            {
                // The threshold here is EtuType below 3, with no -1 exception. Example: EtuType 2
                // drops Ethernet and serial but still gets Profibus entries and, through
                // isSerialTD4x0, USB COM ports.
                bool isLegacySentronBelow3 = selectedHandle.Communication.EtuType < 3;
                addDefaultInterface = true;
                isSerial = !isLegacySentronBelow3;
                isEthernet = !isLegacySentronBelow3;
                isSerialTD4x0 = true;
                isProfibus = true;
            }
            else if (selectedHandle.TypeId == TypeId.Sentron3WA)
            {
                // Sentron3WA gets default, Ethernet and serial, but no Profibus or TD ports.
                addDefaultInterface = true;
                isEthernet = true;
                isSerial = true;
            }

            if (addDefaultInterface)
            {
                // The parameterless PcInterface is always listed first when present.
                yield return new PcInterface();
            }

            if (isEthernet)
            {
                yield return new PcInterface(
                    InterfaceKind.Ethernet,
                    Properties.Resource.CommunicationInterface_Ethernet,
                    "Ethernet");
            }

            if (isProfibus)
            {
                // The Profibus and Step7 entries are checked separately, so a Profibus-capable
                // device may get both, one or neither, depending on the S7Dos install and whether
                // the item's project is a Step7 project.
                if (S7PGPCInterface.IsS7DosInstalled())
                {
                    yield return new PcInterface(
                        InterfaceKind.Profibus,
                        Properties.Resource.CommunicationInterface_Profibus,
                        "S7Dos");
                }

                if (selectedHandle.Index.Project.IsStep7Project)
                {
                    yield return new PcInterface(
                        InterfaceKind.Step7,
                        Properties.Resource.CommunicationInterface_ViaStep7,
                        "OverStep7");
                }
            }

            // Each COM port is sorted by friendly name and put in exactly one class by the first
            // matching test: TD500, TD400, the Bluetooth friendly name, USB (only while
            // EnableAllTD is off), then everything else. A port is offered only if its class's
            // flag is set, so a TD500 port is never listed as Serial even when isSerial is true.
            if (isSerial || isSerialTD500 || isSerialTD400 || isSerialTD4x0)
            {
                foreach (var port in PCIPort.Instance.ComPortData.OrderBy(x => x.FriendlyName))
                {
                    // Every enumerated port is logged, including ports that the IsCOM test below
                    // then skips.
                    s_Logger.Info("Found COM port: " + port.FriendlyName);
                    if (port.IsCOM())
                    {
                        if (port.IsTD500())
                        {
                            if (isSerialTD500)
                                yield return new PcInterface(InterfaceKind.SerialTD500, port.FriendlyName, port.Name);
                        }
                        else if (port.IsTD400())
                        {
                            if (isSerialTD400)
                                yield return new PcInterface(InterfaceKind.SerialTD400, port.FriendlyName, port.Name);
                        }
                        else if (port.FriendlyName == "Bluetooth Device (RFCOMM Protocol TDI)")
                        {
                            if (isSerialTD400)
                                yield return new PcInterface(InterfaceKind.Bluetooth, port.FriendlyName, port.Name);
                        }
                        else if (!FeatureToggle.EnableAllTD.IsActive && port.IsUSB())
                        {
                            if (isSerialTD4x0)
                                yield return new PcInterface(InterfaceKind.Serial, port.FriendlyName, port.Name);
                        }
                        else
                        {
                            if (isSerial)
                                yield return new PcInterface(InterfaceKind.Serial, port.FriendlyName, port.Name);
                        }
                    }
                }
            }

            if (isUsbIr)
            {
                // Infrared ports come from a second pass that skips the IsCOM test and the
                // sorting. Each one gets the fixed name "CX01IR", with its friendly name as the
                // display text.
                foreach (var port in PCIPort.Instance.ComPortData.Where(y => y.IsInfraRed()))
                {
                    yield return new PcInterface(InterfaceKind.IrUsbCx01, port.FriendlyName, "CX01IR");
                }
            }
        }

        /// <summary>
        /// Answers whether any gateway can exist for this device type on this interface kind,
        /// without looking at a concrete gateway. Undefined and IrUsbCx01 always give false. Listed
        /// kinds fall through to false when the type does not match, and unlisted kinds throw.
        /// </summary>
        internal static bool IsGatewayPossible(
            InterfaceKind interfaceKind,
            IProjectItemHandle handle)
        {
            switch (interfaceKind)
            {
                case InterfaceKind.Ethernet:
                    // Unlike CreateGatewayNewDevices, this Ethernet list also names PAC3200T,
                    // Sentron3VA and ThirdPartyDevice, and it accepts Sentron3WL with no
                    // DeviceInterface condition.
                    if (handle.TypeId == TypeId.ATC5300
                        || handle.TypeId == TypeId.ATC6300
                        || handle.TypeId == TypeId.ATC6500
                        || handle.TypeId == TypeId.COM100
                        || handle.TypeId == TypeId.COM800
                        || handle.TypeId == TypeId.PAC1500
                        || handle.TypeId == TypeId.PAC1600
                        || handle.TypeId == TypeId.PAC2200
                        || handle.TypeId == TypeId.PAC1020
                        || handle.TypeId == TypeId.PAC3100
                        || handle.TypeId == TypeId.PAC3120
                        || handle.TypeId == TypeId.PAC3200
                        || handle.TypeId == TypeId.PAC3200T
                        || handle.TypeId == TypeId.PAC4200
                        || handle.TypeId == TypeId.PAC3220
                        || handle.TypeId == TypeId.Sentron3VA
                        || handle.TypeId == TypeId.Sentron3VL
                        || handle.TypeId == TypeId.Sentron3WL
                        || handle.TypeId == TypeId.Sentron3WT
                        || handle.TypeId == TypeId.Sentron3WL10
                        || handle.TypeId == TypeId.Sentron3VA27
                        || handle.TypeId == TypeId.ThirdPartyDevice
                        || handle.TypeId == TypeId.AUXCOM
                        || handle.TypeId == TypeId.MCBAFDDEM
                        || handle.TypeId == TypeId.MCBEM
                        || handle.TypeId == TypeId.SMARTFUSE)
                        return true;
                    break;
                // Profibus and Step7 allow a gateway only for Sentron3VA, matching the COM
                // candidates offered in CreateGatewayNewDevices.
                case InterfaceKind.Profibus:
                    if (handle.TypeId == TypeId.Sentron3VA)
                    {
                        return true;
                    }
                    break;
                case InterfaceKind.Step7:
                    if (handle.TypeId == TypeId.Sentron3VA)
                    {
                        return true;
                    }
                    break;
                case InterfaceKind.SerialTD500:
                    if (handle.TypeId == TypeId.Sentron3VA)
                        return true;
                    break;
                case InterfaceKind.Undefined:
                    return false;
                // All serial-family kinds and Bluetooth allow a gateway for Sentron3VA, Sentron3WL
                // and Sentron3WT.
                case InterfaceKind.SerialUndefined:
                case InterfaceKind.Serial:
                case InterfaceKind.SerialTD400:
                case InterfaceKind.Bluetooth:
                    if (handle.TypeId == TypeId.Sentron3VA
                        || handle.TypeId == TypeId.Sentron3WL
                        || handle.TypeId == TypeId.Sentron3WT
                        || handle.TypeId == TypeId.Sentron3WT)
                    {
                        return true;
                    }
                    break;
                case InterfaceKind.IrUsbCx01:
                    return false;
                default:
                    // The text passed here is the name of the offending parameter.
                    throw new ArgumentOutOfRangeException("interfaceKind");
            }

            // Reached by the kinds above whose type test failed, through their break.
            return false;
        }

        /// <summary>
        /// Decides whether one candidate gateway can be chosen for the selected device on the given
        /// interface kind. The candidate is passed through ToNotNull before use. When the two
        /// handles compare equal, the switch is skipped and false is returned, so an unlisted
        /// interface kind throws only for distinct handles.
        /// </summary>
        internal static bool IsGatewayEnabled(
            InterfaceKind interfaceKind,
            IProjectItemHandle possibleGatewayHandle,
            IProjectItemHandle selectedHandle)
        {
            bool isEnabled = false;

            IProjectItemHandle possibleGateway = possibleGatewayHandle.ToNotNull();
            if (selectedHandle != possibleGateway)
            {
                switch (interfaceKind)
                {
                    case InterfaceKind.Undefined:
                    case InterfaceKind.IrUsbCx01:
                        return false;
                    // Sentron3VA and the AUXCOM group each get their own allowed gateway types and
                    // break out early. Every other selected type falls to the general rule below,
                    // with no check on the selected type itself.
                    case InterfaceKind.Ethernet:
                        if (selectedHandle.TypeId == TypeId.Sentron3VA)
                        {
                            isEnabled = possibleGateway.TypeId == TypeId.COM100 || possibleGateway.TypeId == TypeId.COM800 ||
                                possibleGateway.TypeId == TypeId.UDC;
                            break;
                        }
                        else if (selectedHandle.TypeId == TypeId.AUXCOM
                            || selectedHandle.TypeId == TypeId.SMARTFUSE
                            || selectedHandle.TypeId == TypeId.MCBEM
                            || selectedHandle.TypeId == TypeId.MCBAFDDEM)
                        {
                            isEnabled = possibleGateway.TypeId == TypeId.CDC;
                            break;
                        }

                        // PAC4200, UDC, CDC or UMG qualify only if the candidate has no gateway
                        // parent (default ObjectId) or its parent is a UDC. Example: a UMG behind
                        // a PAC4200 is disabled, while a UMG behind a UDC stays enabled.
                        isEnabled = (possibleGateway.TypeId == TypeId.PAC4200 ||
                                    possibleGateway.TypeId == TypeId.UDC ||
                                    possibleGateway.TypeId == TypeId.CDC ||
                                    possibleGateway.TypeId == TypeId.UMG) &&
                                (possibleGateway.GatewayParentId == default(ObjectId) ||
                                 possibleGateway.GetGatewayParent().TypeId == TypeId.UDC);
                        break;
                    case InterfaceKind.Profibus:
                    case InterfaceKind.Step7:
                        // On Profibus and Step7, COM100 and COM800 are enabled for any selected
                        // type, not only Sentron3VA.
                        isEnabled = possibleGateway.TypeId == TypeId.COM100 || possibleGateway.TypeId == TypeId.COM800;
                        break;
                    case InterfaceKind.SerialUndefined:
                        if (selectedHandle.TypeId == TypeId.Sentron3VA)
                        {
                            // Example: EtuType 6 makes a COM800 candidate disabled while a TD400
                            // candidate stays enabled; with EtuType -1 both are enabled.
                            bool isLegacySentron3VABelow700 =
                                selectedHandle.Communication.EtuType < 7 &&
                                selectedHandle.Communication.EtuType != -1;
                            // The legacy ETU check (EtuType below 7 and not -1) restricts COM100
                            // and COM800; TD500 and TD400 stay enabled for every Sentron3VA on
                            // this interface kind.
                            isEnabled = (possibleGateway.TypeId == TypeId.COM100 ||
                                        possibleGateway.TypeId == TypeId.COM800) && !isLegacySentron3VABelow700 ||
                                        possibleGateway.TypeId == TypeId.TD500 ||
                                        possibleGateway.TypeId == TypeId.TD400;
                        }
                        else if (selectedHandle.TypeId == TypeId.Sentron3WL ||
                                selectedHandle.TypeId == TypeId.Sentron3WT)
                        {
                            // Sentron3WL and Sentron3WT accept only a TD400; any other selected
                            // type leaves isEnabled false.
                            isEnabled = possibleGateway.TypeId == TypeId.TD400;
                        }
                        break;
                    // The two ifs run in sequence, and the second ORs with the first's result. A
                    // Sentron3VA therefore accepts COM100, COM800 or TD400, while 3WL, 3WT and 3WA
                    // accept TD400 only.
                    case InterfaceKind.Serial:
                        if (selectedHandle.TypeId == TypeId.Sentron3VA)
                        {
                            isEnabled = possibleGateway.TypeId == TypeId.COM100 || possibleGateway.TypeId == TypeId.COM800;
                        }
                        if (selectedHandle.TypeId == TypeId.Sentron3VA ||
                        selectedHandle.TypeId == TypeId.Sentron3WL ||
                        selectedHandle.TypeId == TypeId.Sentron3WT ||
                        selectedHandle.TypeId == TypeId.Sentron3WA)
                        {
                            isEnabled = isEnabled || possibleGateway.TypeId == TypeId.TD400;
                        }
                        break;
                    case InterfaceKind.SerialTD500:
                        if (selectedHandle.TypeId == TypeId.Sentron3VA)
                        {
                            // A TD500 serial link accepts only a TD500 gateway, and only for
                            // Sentron3VA.
                            isEnabled = possibleGateway.TypeId == TypeId.TD500;
                        }
                        break;
                    case InterfaceKind.SerialTD400:
                    case InterfaceKind.Bluetooth:
                        if (selectedHandle.TypeId == TypeId.Sentron3VA ||
                            selectedHandle.TypeId == TypeId.Sentron3WL ||
                            selectedHandle.TypeId == TypeId.Sentron3WT)
                        {
                            // TD400 serial and Bluetooth accept only a TD400 gateway, for
                            // Sentron3VA, 3WL and 3WT.
                            isEnabled = possibleGateway.TypeId == TypeId.TD400;
                        }
                        break;
                    default:
                        // Unlisted interface kinds throw, but only when the handles differ,
                        // because equal handles never enter the switch.
                        throw new ArgumentOutOfRangeException();
                }
            }
            // Stays false for any branch that did not set it, for example a selected type none of
            // the interface cases names.
            return isEnabled;
        }

        /// <summary>
        /// Static field initializers run before any static method of the class is called, so the
        /// logger is ready for CreatePcInterfaces even though it is declared last. It is named
        /// after the declaring type found through reflection.
        /// </summary>
        private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
