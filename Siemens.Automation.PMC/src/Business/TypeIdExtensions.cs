/*
 * Maps each TypeId to its per-type data: a new project item, an integer image index, a default
 * display text, the device type strings it accepts, a picture and a parameter set. Each method is
 * a chain of equality tests that returns on the first hit. Ids the chain does not list get a
 * fallback: null, -1, Resource.Unknown, an empty array or the Cross image. Create and
 * GetParameterSet list the same ids in the same order and point to the same device classes, so
 * adding a device type means extending every chain. TypeId.Empty is handled only by
 * GetDefaultImageIndex and IsEmpty.
 */
using System.Collections.Generic;
using System.Drawing;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Controls.Cockpits.Communication;
using Siemens.Automation.PMC.Utils;


namespace Siemens.Automation.PMC.Business
{
    public static class TypeIdExtensions
    {
        /// <summary>
        /// Non-generic form of Create&lt;T&gt;. It returns null for ids that have no device class,
        /// such as TypeId.Empty.
        /// </summary>
        public static ProjectItem Create(this TypeId typeId)
        {
            return Create<ProjectItem>(typeId);
        }

        /// <summary>
        /// Calls the static NewItem of the device class for the id. The "as T" cast gives null, not
        /// an exception, when the created item is not a T. Several ids map to classes named
        /// differently from the id: PAC1200 to BCMDevice, Sentron3VA to MCCBDevice, Sentron3VA27 to
        /// MCCB1600Device, Sentron3WT to Sentron3WTDevice in the Sentron3WL namespace, PAC5200 to
        /// the PAC5100 namespace, COM800 to BDSDevice and Project to MasterDataDevice.
        /// </summary>
        public static T Create<T>(this TypeId typeId) where T : ProjectItem
        {
            if (typeId == TypeId.Project) return Devices.MasterData.MasterDataDevice.NewItem() as T;
            if (typeId == TypeId.Folder) return Devices.Folder.FolderDevice.NewItem() as T;
            if (typeId == TypeId.PAC1500) return Devices.PAC1500.PAC1500Device.NewItem() as T;
            if (typeId == TypeId.PAC2200) return Devices.PAC2200.PAC2200Device.NewItem() as T;
            if (typeId == TypeId.PAC3100) return Devices.PAC3100.PAC3100Device.NewItem() as T;
            if (typeId == TypeId.PAC3120) return Devices.PAC3120.PAC3120Device.NewItem() as T;
            if (typeId == TypeId.PAC3200) return Devices.PAC3200.PAC3200Device.NewItem() as T;
            if (typeId == TypeId.PAC3200T) return Devices.PAC3200T.PAC3200TDevice.NewItem() as T;
            if (typeId == TypeId.PAC3220) return Devices.PAC3220.PAC3220Device.NewItem() as T;
            if (typeId == TypeId.PAC4200) return Devices.PAC4200.PAC4200Device.NewItem() as T;
            if (typeId == TypeId.PAC1200) return Devices.BCM.BCMDevice.NewItem() as T;
            if (typeId == TypeId.PAC5100) return Devices.PAC5100.PAC5100Device.NewItem() as T;
            if (typeId == TypeId.PAC5200) return Devices.PAC5100.PAC5200Device.NewItem() as T;
            if (typeId == TypeId.Sentron3WL) return Devices.Sentron3WL.Sentron3WLDevice.NewItem() as T;
            if (typeId == TypeId.Sentron3WA) return Devices.Sentron3WA.Sentron3WADevice.NewItem() as T;
            if (typeId == TypeId.Sentron3VA) return Devices.MCCB.MCCBDevice.NewItem() as T;
            if (typeId == TypeId.Sentron3VA27) return Devices.Sentron3WL10.MCCB1600Device.NewItem() as T;
            if (typeId == TypeId.Sentron3WL10) return Devices.Sentron3WL10.Sentron3WL10Device.NewItem() as T;
            if (typeId == TypeId.Sentron3WT) return Devices.Sentron3WL.Sentron3WTDevice.NewItem() as T;
            if (typeId == TypeId.Sentron3VL) return Devices.Sentron3VL.Sentron3VLDevice.NewItem() as T;
            if (typeId == TypeId.COM100) return Devices.BDS.COM100Device.NewItem() as T;
            if (typeId == TypeId.COM800) return Devices.BDS.BDSDevice.NewItem() as T;
            if (typeId == TypeId.TD500) return Devices.TD.TDDevice.NewItem() as T;
            if (typeId == TypeId.DSP800) return Devices.DSP800.DSP800Device.NewItem() as T;
            if (typeId == TypeId.ATC5300) return Devices.ATC5300.ATC5300Device.NewItem() as T;
            if (typeId == TypeId.ATC6300) return Devices.ATC6300.ATC6300Device.NewItem() as T;
            if (typeId == TypeId.ATC6500) return Devices.ATC6500.ATC6500Device.NewItem() as T;
            if (typeId == TypeId.UMG) return Devices.UniversalModbusGateway.UniversalModbusGatewayDevice.NewItem() as T;
            if (typeId == TypeId.SEM3) return Devices.SEM3.SEM3Device.NewItem() as T;
            if (typeId == TypeId.PAC1600) return Devices.PAC1600.PAC1600Device.NewItem() as T;
            if (typeId == TypeId.TD400) return Devices.TD400.TD400Device.NewItem() as T;
            if (typeId == TypeId.UDC) return Devices.UDC.UDCDevice.NewItem() as T;
            if (typeId == TypeId.CDC) return Devices.CDC.CDCDevice.NewItem() as T;            
            if (typeId == TypeId.AUXCOM) return Devices.AUXCOM.AUXCOMDevice.NewItem() as T;
            if (typeId == TypeId.SMARTFUSE) return Devices.SMARTFUSE.SMARTFUSEDevice.NewItem() as T;
            if (typeId == TypeId.MCBEM) return Devices.MCBEM.MCBEMDevice.NewItem() as T;
            if (typeId == TypeId.MCBAFDDEM) return Devices.MCBAFDDEM.MCBAFDDEMDevice.NewItem() as T;
            if (typeId == TypeId.ThirdPartyDevice) return Devices.ThirdPartyDevice.ThirdPartyDevice.NewItem() as T;
            if (typeId == TypeId.PAC1020) return Devices.PAC1020.PAC1020Device.NewItem() as T;

            // Reached for any id without a case above, including TypeId.Empty.
            return null;
        }

        /// <summary>
        /// Returns a fixed integer per id, and some ids share a value. PAC3100 and PAC3200 both
        /// give 3, PAC5100 and PAC5200 give 15, COM100 and COM800 give 9, and PAC3120 and PAC1020
        /// both give 34. Because the values are hard-coded, any list indexed by them must keep its
        /// order.
        /// </summary>
        public static int GetDefaultImageIndex(this TypeId typeId)
        {
            if (typeId == TypeId.Project) return 0;
            if (typeId == TypeId.Folder) return 2;
            if (typeId == TypeId.PAC1500) return 16;
            if (typeId == TypeId.PAC2200) return 21;
            if (typeId == TypeId.PAC3100) return 3;
            if (typeId == TypeId.PAC3120) return 34;
            if (typeId == TypeId.PAC3200) return 3;
            if (typeId == TypeId.PAC3200T) return 20;
            if (typeId == TypeId.PAC3220) return 33;
            if (typeId == TypeId.PAC4200) return 4;
            if (typeId == TypeId.PAC1200) return 19;
            if (typeId == TypeId.PAC5100) return 15;
            if (typeId == TypeId.PAC5200) return 15;
            if (typeId == TypeId.Sentron3WL) return 6;
            if (typeId == TypeId.Sentron3WT) return 31;
            if (typeId == TypeId.Sentron3VA27) return 27;
            if (typeId == TypeId.Sentron3WL10) return 22;
            if (typeId == TypeId.Sentron3VA) return 8;
            if (typeId == TypeId.Sentron3VL) return 5;            
            if (typeId == TypeId.COM100) return 9;
            if (typeId == TypeId.COM800) return 9;
            if (typeId == TypeId.TD500) return 7;
            if (typeId == TypeId.DSP800) return 10;
            if (typeId == TypeId.ATC5300) return 13;
            if (typeId == TypeId.ATC6300) return 23;
            if (typeId == TypeId.ATC6500) return 30;
            if (typeId == TypeId.UMG) return 14;
            if (typeId == TypeId.SEM3) return 24;
            if (typeId == TypeId.PAC1600) return 25;
            // This is the only lookup besides IsEmpty that gives TypeId.Empty its own value.
            if (typeId == TypeId.Empty) return 12;
            if (typeId == TypeId.TD400) return 29;
            if (typeId == TypeId.UDC) return 35;
            if (typeId == TypeId.CDC) return 38;
            if (typeId == TypeId.AUXCOM) return 39;
            if (typeId == TypeId.SMARTFUSE) return 40;
            if (typeId == TypeId.MCBEM) return 41;
            if (typeId == TypeId.MCBAFDDEM) return 42;
            if (typeId == TypeId.ThirdPartyDevice) return 36;
            if (typeId == TypeId.Sentron3WA) return 37;
            if (typeId == TypeId.PAC1020) return 34;
            // -1 marks an id that is not listed, so callers indexing with this value must check
            // for it first.
            return -1;
        }

        /// <summary>
        /// Project, Folder and UMG return resource strings that can vary with the UI language. All
        /// other listed ids return literal strings that stay the same in every language. Some
        /// literals differ from the id name; UDC and CDC, for example, share a prefix. QuickSearch
        /// matches search text against this value, so changing a literal changes which items a
        /// search finds.
        /// </summary>
        public static string GetDefaultText(this TypeId typeId)
        {
            if (typeId == TypeId.Project) return Resource.NewProjectName;
            if (typeId == TypeId.Folder) return Resource.FolderDefaultText;
            if (typeId == TypeId.PAC1200) return @"PAC1200";
            if (typeId == TypeId.PAC1500) return @"PAC1500";
            if (typeId == TypeId.PAC2200) return @"PAC2200";
            if (typeId == TypeId.PAC3100) return @"PAC3100";
            if (typeId == TypeId.PAC3120) return @"PAC3120";
            if (typeId == TypeId.PAC3200) return @"PAC3200";
            if (typeId == TypeId.PAC3200T) return @"PAC3200T";
            if (typeId == TypeId.PAC3220) return @"PAC3220";
            if (typeId == TypeId.PAC4200) return @"PAC4200";
            if (typeId == TypeId.PAC5100) return @"PAC5100";
            if (typeId == TypeId.PAC5200) return @"PAC5200";
            if (typeId == TypeId.Sentron3WL) return @"3WL";
            if (typeId == TypeId.Sentron3VA) return @"3VA";
            if (typeId == TypeId.Sentron3VA27) return @"3VA27";
            if (typeId == TypeId.Sentron3WL10) return @"3WL10";
            if (typeId == TypeId.Sentron3WT) return @"3WT";
            if (typeId == TypeId.Sentron3WA) return @"3WA";
            if (typeId == TypeId.Sentron3VL) return @"3VL";
            if (typeId == TypeId.COM100) return @"COM100";
            if (typeId == TypeId.COM800) return @"COM800";
            if (typeId == TypeId.TD500) return @"TD500";
            if (typeId == TypeId.DSP800) return @"DSP800";
            if (typeId == TypeId.ATC5300) return @"ATC5300";
            if (typeId == TypeId.ATC6300) return @"ATC6300";
            if (typeId == TypeId.ATC6500) return @"ATC6500";
            if (typeId == TypeId.UMG) return Resource.ModbusGatewayDefaultText;
            if (typeId == TypeId.SEM3) return @"SEM3";
            if (typeId == TypeId.PAC1600) return @"PAC1600";
            if (typeId == TypeId.TD400) return @"TD400";
            if (typeId == TypeId.UDC) return @"POWERCENTER 3000";
            if (typeId == TypeId.CDC) return @"POWERCENTER 1000";
            if (typeId == TypeId.AUXCOM) return @"5ST3 AS+FC COM";
            if (typeId == TypeId.SMARTFUSE) return @"3NA Fuse COM";
            if (typeId == TypeId.MCBEM) return @"5SL6 MCB COM";
            if (typeId == TypeId.MCBAFDDEM) return @"5SV6 AFDD COM";            
            if (typeId == TypeId.ThirdPartyDevice) return @"Modbus Device";
            if (typeId == TypeId.PAC1020) return @"PAC1020";
            
            // TypeId.Empty and any id not listed fall back to the Unknown resource text.
            return Resource.Unknown;
        }

        /// <summary>
        /// Only COM100, COM800, DSP800, TD500 and TD400 have entries. TD500 and TD400 each accept
        /// four spellings, with and without a prefix and with an alternative model name.
        /// </summary>
        public static IEnumerable<string> GetDeviceTypes(this TypeId typeId)
        {
            if (typeId == TypeId.COM100) return new[] { "COM100" };
            if (typeId == TypeId.COM800) return new[] { "COM800" };
            if (typeId == TypeId.DSP800) return new[] { "DSP800" };
            if (typeId == TypeId.TD500) return new[] { "TD500", "BL500", "SENTRON TD500", "SENTRON BL500" };
            if (typeId == TypeId.TD400) return new[] { "TD400", "BL400", "SENTRON TD400", "SENTRON BL400" };
            // Every other id gets an empty array, so the result is never null and can be
            // enumerated directly.
            return new string[0];
        }

        /// <summary>
        /// slot1 only affects COM100 and COM800, and tag is only read for PAC1600. Ids with no
        /// case, among them Project, Folder and Empty, get the Cross image.
        /// </summary>
        public static Image GetImage(this TypeId typeId, int slot1 = 0, int slot2 = 0, string tag = "")
        {
            // A slot1 of 0 gives the base picture, and any other value gives the module picture.
            if (typeId == TypeId.COM100 || typeId == TypeId.COM800) return slot1 == 0 ? DeviceImages.Com800 : DeviceImages.Com800_Module;
            if (typeId == TypeId.PAC1500) return DeviceImages.PAC1500;
            if (typeId == TypeId.PAC2200) return DeviceImages.PA2200;
            // PAC3100 and PAC3200 share one picture, as do PAC5100 and PAC5200.
            if (typeId == TypeId.PAC3100 || typeId == TypeId.PAC3200) return DeviceImages.PAC3X00;
            if (typeId == TypeId.PAC3200T) return DeviceImages.PAC3200T;
            if (typeId == TypeId.PAC3220) return DeviceImages.PAC3220;
            if (typeId == TypeId.PAC3120) return DeviceImages.PAC3120;
            if (typeId == TypeId.PAC4200) return DeviceImages.PAC4200;
            if (typeId == TypeId.PAC1200) return DeviceImages.PAC1200;
            if (typeId == TypeId.PAC5100 || typeId == TypeId.PAC5200) return DeviceImages.PAC5X00;
            if (typeId == TypeId.DSP800) return DeviceImages.DSP800;
            if (typeId == TypeId.Sentron3VL) return DeviceImages._3VL;
            if (typeId == TypeId.Sentron3WL) return DeviceImages._3WL;
            if (typeId == TypeId.Sentron3WA) return DeviceImages._3WA;
            if (typeId == TypeId.Sentron3WT) return DeviceImages._3WT8;
            if (typeId == TypeId.Sentron3VA27) return DeviceImages._3VA27;
            if (typeId == TypeId.Sentron3WL10) return DeviceImages._3WL10;
            if (typeId == TypeId.Sentron3VA) return DeviceImages.Sentron3VA;
            if (typeId == TypeId.TD500) return DeviceImages.TD500;
            if (typeId == TypeId.ATC5300) return DeviceImages.ATC;
            if (typeId == TypeId.ATC6300) return DeviceImages.ATC6300;
            if (typeId == TypeId.ATC6500) return DeviceImages.ATC6500;
            if (typeId == TypeId.UMG) return DeviceImages.UMGW;
            if (typeId == TypeId.SEM3) return DeviceImages.sem3;

            if (typeId == TypeId.PAC1600)
            {
                // The switch compares whole strings exactly and is case-sensitive. For example,
                // tag "7KT1652" returns _7KT1653, while an empty tag or one not listed falls
                // through to the general PAC1600 picture.
                if (tag.IsNotNullOrEmpty())
                {
                    switch (tag)
                    {
                        case "7KT1651":
                        case "7KT1652":
                            return DeviceImages._7KT1653;
                        case "7KT1665":
                        case "7KT1666":
                            return DeviceImages._7KT1670;
                        case "7KT1661":
                        case "7KT1662":
                            return DeviceImages._7KT1661;
                        case "7KT1682":
                            return DeviceImages._7KT1682;
                    }
                }

                return DeviceImages.PAC1600;
            }

            if (typeId == TypeId.TD400) return DeviceImages.TD400;
            if (typeId == TypeId.UDC) return DeviceImages.UDC;
            if (typeId == TypeId.CDC) return DeviceImages.CDC;
            if (typeId == TypeId.AUXCOM) return DeviceImages.AUXCOM;
            if (typeId == TypeId.SMARTFUSE) return DeviceImages.SMARTFUSE;
            if (typeId == TypeId.MCBEM) return DeviceImages.MCBEM;
            if (typeId == TypeId.MCBAFDDEM) return DeviceImages.MCBAFDDEM;
            if (typeId == TypeId.ThirdPartyDevice) return DeviceImages.Modbus_Device;
            // PAC1020 has no picture of its own and reuses the PAC3120 one.
            if (typeId == TypeId.PAC1020) return DeviceImages.PAC3120;
            return DeviceImages.Cross;
        }

        /// <summary>
        /// Mirrors Create, with the same ids and device classes, but returns the static
        /// ParameterSet of the class instead of building an item. The lookup needs no instance.
        /// </summary>
        public static Business.Properties.ParameterSet GetParameterSet(this TypeId typeId)
        {
            if (typeId == TypeId.Project) return Devices.MasterData.MasterDataDevice.ParameterSet;
            if (typeId == TypeId.Folder) return Devices.Folder.FolderDevice.ParameterSet;
            if (typeId == TypeId.PAC1500) return Devices.PAC1500.PAC1500Device.ParameterSet;
            if (typeId == TypeId.PAC2200) return Devices.PAC2200.PAC2200Device.ParameterSet;
            if (typeId == TypeId.PAC3100) return Devices.PAC3100.PAC3100Device.ParameterSet;
            if (typeId == TypeId.PAC3120) return Devices.PAC3120.PAC3120Device.ParameterSet;
            if (typeId == TypeId.PAC3200) return Devices.PAC3200.PAC3200Device.ParameterSet;
            if (typeId == TypeId.PAC3200T) return Devices.PAC3200T.PAC3200TDevice.ParameterSet;
            if (typeId == TypeId.PAC3220) return Devices.PAC3220.PAC3220Device.ParameterSet;
            if (typeId == TypeId.PAC4200) return Devices.PAC4200.PAC4200Device.ParameterSet;
            if (typeId == TypeId.PAC1200) return Devices.BCM.BCMDevice.ParameterSet;
            if (typeId == TypeId.PAC5100) return Devices.PAC5100.PAC5100Device.ParameterSet;
            if (typeId == TypeId.PAC5200) return Devices.PAC5100.PAC5200Device.ParameterSet;
            if (typeId == TypeId.Sentron3WL) return Devices.Sentron3WL.Sentron3WLDevice.ParameterSet;
            if (typeId == TypeId.Sentron3WA) return Devices.Sentron3WA.Sentron3WADevice.ParameterSet;
            if (typeId == TypeId.Sentron3VA) return Devices.MCCB.MCCBDevice.ParameterSet;
            if (typeId == TypeId.Sentron3VA27) return Devices.Sentron3WL10.MCCB1600Device.ParameterSet;
            if (typeId == TypeId.Sentron3WL10) return Devices.Sentron3WL10.Sentron3WL10Device.ParameterSet;
            if (typeId == TypeId.Sentron3WT) return Devices.Sentron3WL.Sentron3WTDevice.ParameterSet;
            if (typeId == TypeId.Sentron3VL) return Devices.Sentron3VL.Sentron3VLDevice.ParameterSet;
            if (typeId == TypeId.COM100) return Devices.BDS.COM100Device.ParameterSet;
            if (typeId == TypeId.COM800) return Devices.BDS.BDSDevice.ParameterSet;
            if (typeId == TypeId.TD500) return Devices.TD.TDDevice.ParameterSet;
            if (typeId == TypeId.DSP800) return Devices.DSP800.DSP800Device.ParameterSet;
            if (typeId == TypeId.ATC5300) return Devices.ATC5300.ATC5300Device.ParameterSet;
            if (typeId == TypeId.ATC6300) return Devices.ATC6300.ATC6300Device.ParameterSet;
            if (typeId == TypeId.ATC6500) return Devices.ATC6500.ATC6500Device.ParameterSet;
            if (typeId == TypeId.UMG) return Devices.UniversalModbusGateway.UniversalModbusGatewayDevice.ParameterSet;
            if (typeId == TypeId.SEM3) return Devices.SEM3.SEM3Device.ParameterSet;
            if (typeId == TypeId.PAC1600) return Devices.PAC1600.PAC1600Device.ParameterSet;
            if (typeId == TypeId.TD400) return Devices.TD400.TD400Device.ParameterSet;
            if (typeId == TypeId.UDC) return Devices.UDC.UDCDevice.ParameterSet;
            if (typeId == TypeId.CDC) return Devices.CDC.CDCDevice.ParameterSet;
            if (typeId == TypeId.AUXCOM) return Devices.AUXCOM.AUXCOMDevice.ParameterSet;
            if (typeId == TypeId.SMARTFUSE) return Devices.SMARTFUSE.SMARTFUSEDevice.ParameterSet;
            if (typeId == TypeId.MCBEM) return Devices.MCBEM.MCBEMDevice.ParameterSet;
            if (typeId == TypeId.MCBAFDDEM) return Devices.MCBAFDDEM.MCBAFDDEMDevice.ParameterSet;
            if (typeId == TypeId.ThirdPartyDevice) return Devices.ThirdPartyDevice.ThirdPartyDevice.ParameterSet;
            if (typeId == TypeId.PAC1020) return Devices.PAC1020.PAC1020Device.ParameterSet;
            
            // Unlisted ids, including TypeId.Empty, give null, so callers must check the result.
            return null;
        }

        /// <summary>
        /// True for exactly the two ids whose Create cases use the Devices.BDS namespace.
        /// </summary>
        public static bool IsBds(this TypeId typeId)
        {
            return typeId == TypeId.COM100 || typeId == TypeId.COM800;
        }

        /// <summary>
        /// True only for ATC6300 and ATC6500. ATC5300 is excluded.
        /// </summary>
        public static bool IsATC6x00ATL(this TypeId typeId)
        {
            return typeId == TypeId.ATC6300 || typeId == TypeId.ATC6500;
        }

        public static bool IsEmpty(this TypeId typeId)
        {
            return typeId == TypeId.Empty;
        }
    }
}
