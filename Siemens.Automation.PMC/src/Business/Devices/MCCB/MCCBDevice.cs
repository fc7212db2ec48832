/*
 * Models one circuit-breaker device type. It configures the breaker either from a code string
 * (MLFB) or from a cascade of drop-down choices, and keeps the two in step. A static constructor
 * loads the shared parameter set and the variant catalog on background tasks and registers a
 * factory for TypeId.Sentron3VA. Static helpers parse fixed character positions of a 12-character
 * MLFB into property values, match them against the catalog, and build wildcard MLFBs where
 * several variants share a prefix. Instance members filter each drop-down by the earlier
 * selections (market, frame size, ETU type, In, poles, Aic, firmware). After a change they push
 * the matched variant into an MCCBDeviceVariantUpdater.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business.Devices.Sentron3WL;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Copacabana;
using Siemens.Automation.PMC.Runtime;
using Siemens.Automation.PMC.Utils;
using log4net;

namespace Siemens.Automation.PMC.Business.Devices.MCCB
{
    public class MCCBDevice : Device, IMLFBProvider, ICloudDataProvider
    {
        /// <summary>
        /// Logger for this class, used by IsValidVariant to report at which level a variant lookup
        /// fails.
        /// </summary>
        private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Background load of the shared parameter set and its dependencies. It is shared by every
        /// instance, and readers block on Result until it completes.
        /// </summary>
        private static readonly Task<Tuple<ParameterSet, ParameterDependencies>> m_ParameterTask;
        /// <summary>
        /// Variant catalog, loaded only after m_ParameterTask finishes, because its file path comes
        /// from the parameter set's file name.
        /// </summary>
        private static readonly Task<MCCBVariants> m_VariantTask;
        /// <summary>
        /// Created on the first FilterVariant call with a non-null variant; until then Variant
        /// returns null.
        /// </summary>
        private MCCBDeviceVariantUpdater m_MccbDeviceVariantUpdater;
        /// <summary>
        /// Lazily created by CloudData on first access.
        /// </summary>
        private ICloudData m_CloudData;

        public static MCCBVariants BreakerVariants
        {
            // Blocks the caller until both background loads have finished; an exception thrown
            // while loading surfaces here as an AggregateException.
            get { return m_VariantTask.Result; }
        }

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
            // Lets callers check whether the load has completed without blocking, unlike
            // ParameterSet and ParameterDependencies.
            get { return m_ParameterTask.IsCompleted; }
        }

        public MCCBVariant Variant
        {
            get
            {
                if (m_MccbDeviceVariantUpdater == null)
                    return null;
                return m_MccbDeviceVariantUpdater.MccbVariant;
            }
        }

        public string Module1FirmwareRevision
        {
            get
            {
                // The firmware string is reported only when the "Configuration/Com" item is not
                // filtered out by the supported tags; otherwise, or when FirmwareCom is missing,
                // the result is an empty string.
                if (!ParameterSetProperties.Get("Configuration/Com").FilteredBySupportedTags())
                {
                    IProperty fwCom = ParameterSetProperties.Get<IProperty>("FirmwareCom");
                    if (fwCom != null)
                        return fwCom.Value.ToString();
                }
                return "";
            }
        }

        public bool Module1UsedForCommunication
        {
            get
            {
                IProjectItemHandle gatewayParent = Handle.GetGatewayParent();
                // True only when the direct gateway parent is a COM100 or COM800 item; no parent
                // gives false.
                return gatewayParent != null && (gatewayParent.TypeId == TypeId.COM100 || gatewayParent.TypeId == TypeId.COM800);
            }
        }

        /// <summary>
        /// These accessors re-read the named property on every call and convert it with ToInt, so
        /// they always reflect the current selection used by the drop-down filters.
        /// </summary>
        private int ProductRange
        {
            get { return ParameterSetProperties.Get<IProperty>("Market").Value.ToInt(); }
        }

        private int FrameSize
        {
            get { return ParameterSetProperties.Get<IProperty>("FrameSize").Value.ToInt(); }
        }

        private int EtuType
        {
            get { return ParameterSetProperties.Get<IProperty>("EtuType").Value.ToInt(); }
        }

        private int In
        {
            get { return ParameterSetProperties.Get<IProperty>("In").Value.ToInt(); }
        }

        private int Poles
        {
            get { return ParameterSetProperties.Get<IProperty>("Poles").Value.ToInt(); }
        }

        private int Aic
        {
            get { return ParameterSetProperties.Get<IProperty>("Aic").Value.ToInt(); }
        }

        internal override IParameterSetItem LastConfigProperty
        {
            // Names the property treated as the last configuration entry for this device type.
            get { return ParameterSetProperties.Get("ProtectionFunction"); }
        }

        static MCCBDevice()
        {
            // The language is captured on the calling thread and re-applied inside the task, so
            // the parameter data loads with the same language as the UI thread.
            Language currentLanguage = Languages.GetCurrentLanguage();
            m_ParameterTask = Task.Factory.StartNew(
                () =>
                {
                    Languages.SetCurrentLanguage(currentLanguage);
                    return InitializeParameterData(currentLanguage, "MCCB");
                });
            // MCCBVariants.xml is read from the same directory as the parameter file; if
            // GetDirectoryName returns null, the current directory "." is used.
            m_VariantTask = m_ParameterTask.ContinueWith(t => MCCBVariants.Load(Path.Combine(Path.GetDirectoryName(t.Result.Item1.FileName) ?? ".", "MCCBVariants.xml")));
            // Factory for new devices. It starts from the first catalog variant whose EtuType is
            // "ETU860" (First throws if none exists) and copies that variant's six values into the
            // properties.
            DeviceFactory.Add(TypeId.Sentron3VA, () =>
            {
                MCCBDevice mccbDevice = new MCCBDevice();
                mccbDevice.InitializeNewDevice(mccbDevice.GetParameterSet());
                MCCBVariant mccbVariant = BreakerVariants.Variants.First(x => x.EtuType == "ETU860");
                mccbDevice.ParameterSetProperties.Get<IProperty>("Market").SetValueRaw(mccbVariant.GetProductRangeValue());
                mccbDevice.ParameterSetProperties.Get<IProperty>("FrameSize").SetValueRaw(mccbVariant.GetFrameSizeValue(ParameterSet));
                mccbDevice.ParameterSetProperties.Get<IProperty>("EtuType").SetValueRaw(mccbVariant.GetEtuTypeValue(ParameterSet));
                // IDENT_ETU_TYPE is copied from EtuType after it has been set on the line above,
                // so both hold the same value.
                mccbDevice.ParameterSetProperties.Get<IProperty>("IDENT_ETU_TYPE").SetValueRaw(mccbDevice.EtuType);
                mccbDevice.ParameterSetProperties.Get<IProperty>("In").SetValueRaw(mccbVariant.GetInValue());
                mccbDevice.ParameterSetProperties.Get<IProperty>("Poles").SetValueRaw(mccbVariant.GetPolesValue());
                mccbDevice.ParameterSetProperties.Get<IProperty>("Aic").SetValueRaw(mccbVariant.GetAicValue());
                // Passing the variant's full MLFB as the start returns that MLFB with '*' at each
                // position where catalog variants with the same prefix and attributes differ.
                mccbDevice.ParameterSetProperties.Get<IProperty>("MLFB").SetValueRaw(GetFirstMlfb(BreakerVariants.Variants, mccbVariant.MLFB));
                return mccbDevice;
            });
        }

        public MCCBDevice()
        {
            // Each instance evaluates expressions against itself through this provider.
            ExpressionValueProvider = new ExpressionValueProviderDevice(this);
        }

        /// <summary>
        /// Empty body; calling it touches the class, which makes the runtime run the static
        /// constructor and so starts the background loads early.
        /// </summary>
        [UsedImplicitly]
        public static void Initialize()
        {
        }

        public static MCCBDevice NewItem()
        {
            return DeviceFactory.GetNewItem<MCCBDevice>();
        }

        public override DeviceAction GetStandardDeviceAction()
        {
            // A DeviceAction registered under "StandardDeviceActionMccb" takes precedence;
            // otherwise a new MCCBDeviceAction named "Standard" is created.
            return (DependencyLookup.Get("StandardDeviceActionMccb", this) as DeviceAction) ?? new MCCBDeviceAction(this, "Standard");
        }

        public override EthernetInterface GetEthernetInterface()
        {
            // The device reaches the network only through its gateway parent; with no gateway
            // parent the result is null.
            IProjectItemHandle item = Handle.GetGatewayParent();
            if (item != null)
            {
                EthernetInterface ethernetInterface = new EthernetInterface()
                {
                    DeviceName = item.Name,
                    HostAddress = item.Communication.Tcp.HostAddress,
                    Port = item.Communication.Tcp.Port,
                    Gateway = item.Communication.Tcp.Gateway.ToString(),
                    SubnetMask = item.Communication.Tcp.SubnetMask.ToString(),
                    Protocol = EthernetProtocol.ModbusTcp
                };
                // When the gateway itself sits behind another gateway, the chain is followed up at
                // most one more level. Example: device → item → g1 → g2 gives gateway g2 with g1's
                // PC interface; device → item → g1 gives gateway g1 with item's PC interface.
                if (item.GetGatewayParent().IsNotNull())
                {
                    string ultimateEthernetPCInterface = item.Communication.PCInterface;
                    IProjectItemHandle ultimateEthernetGateway = item.GetGatewayParent();
                    if (ultimateEthernetGateway != null && ultimateEthernetGateway.GetGatewayParent() != null)
                    {
                        ultimateEthernetPCInterface = ultimateEthernetGateway.Communication.PCInterface;
                        ultimateEthernetGateway = ultimateEthernetGateway.GetGatewayParent();
                    }
                    // ExternalIdentifier is set only on this routed path; the direct path returns
                    // the interface without it.
                    ethernetInterface.ExternalIdentifier = item.Communication.ExternalIdentifier;
                    return GetEthernetGatewayInterface(ethernetInterface, ultimateEthernetPCInterface, ultimateEthernetGateway);
                }
                return ethernetInterface;
            }
            return null;
        }

        public override Step7Interface GetStep7Interface()
        {
            // Same gateway-parent rule as GetEthernetInterface: no gateway parent means no Step7
            // interface.
            IProjectItemHandle item = Handle.GetGatewayParent();
            if (item != null)
            {
                return new Step7Interface
                {
                    DeviceReference = item.GetBody().PropertiesAccess.GetString("TpfDeviceCommReference", ""),
                    FlexibleAccess = true,
                    CommServerProgId =Project.CommServerProgId,
                };
            }
            return null;
        }
        public override IEnumerable<IRuntimeInfo> GetRegisterForTripLogUpdate()
        {
            // Only one trip-log channel is registered, looked up by its path in the channel set.
            yield return ParameterSetChannels.Get<IRuntimeInfo>("StatusValues/Trip log/BREAKER_TRIP_LOG_OID");
        }
        public override IEnumerable<IRuntimeInfo> GetRegisterForLoadProfileUpdate()
        {
            yield return ParameterSetChannels.Get<IRuntimeInfo>("LAST_LOAD_PROFILE_OID_Link");
        }
        /// <summary>
        /// The product range comes from the character at index 3 only: '2'→0, '3'→4, '6'→1, '7'→5.
        /// Any other character, or a length other than 12, gives -1.
        /// </summary>
        public static int GetProductRangeFromMlfb(string mlfb)
        {
            if (mlfb.Length != 12)
                return -1;
            switch (mlfb[3])
            {
                case '2': return 0;
                case '3': return 4;
                case '6': return 1;
                case '7': return 5;
                default:
                    return -1;
            }
        }

        /// <summary>
        /// Also reads index 3, but maps '1'–'3' to IEC and '4'–'7' to UL, so it accepts characters
        /// that GetProductRangeFromMlfb rejects.
        /// </summary>
        public static Standards GetMarketFromMLFB(string MLFB)
        {
            if (MLFB.Length != 12)
                return Standards.Invalid;
            switch (MLFB[3])
            {
                case '1':
                case '2':
                case '3':
                    return Standards.IEC;
                case '4':
                case '5':
                case '6':
                case '7':
                    return Standards.UL;
            }
            return Standards.Invalid;
        }

        /// <summary>
        /// The last character (index 11) selects a DDC_Poles entry, and the returned number is that
        /// entry's ValueMember, not the digit itself. Reading ParameterSet blocks until it has
        /// loaded.
        /// </summary>
        public static int GetPolesFromMlfb(string MLFB)
        {
            if (MLFB.Length != 12)
                return -1;
            string parameterIndex;
            switch (MLFB[11])
            {
                case '3':
                    parameterIndex = "DDC_Poles/3";
                    break;
                case '4':
                    parameterIndex = "DDC_Poles/4";
                    break;
                default:
                    return -1;
            }
            // Example: an MLFB ending in '4' looks up "DDC_Poles/4" and converts its ValueMember
            // string to int; a ValueMember that is not numeric makes Convert.ToInt32 throw.
            return Convert.ToInt32(((DropDownListItem)ParameterSet.DictionaryDropDown[parameterIndex]).ValueMember);
        }

        public static int GetFrameSizeFromMlfb(string MLFB)
        {
            if (MLFB.Length != 12)
                return -1;
            string parameterIndex;
            // Index 4 selects the frame size entry. For '1', '4', '5' and '6' the choice also
            // depends on GetMarketFromMLFB. Example: index 3 '5' (UL) with index 4 '4' looks up
            // "DDC_FrameSize/600", while index 3 '2' (IEC) looks up "DDC_FrameSize/630".
            switch (MLFB[4])
            {
                case '0':
                    parameterIndex = "DDC_FrameSize/100";
                    break;
                case '1': parameterIndex = GetMarketFromMLFB(MLFB) == Standards.UL ? "DDC_FrameSize/150" : "DDC_FrameSize/160";
                    break;
                case '2':
                    parameterIndex = "DDC_FrameSize/250";
                    break;
                case '3':
                    parameterIndex = "DDC_FrameSize/400";
                    break;
                case '4': parameterIndex = GetMarketFromMLFB(MLFB) == Standards.UL ? "DDC_FrameSize/600" : "DDC_FrameSize/630";
                    break;
                case '5': parameterIndex = GetMarketFromMLFB(MLFB) == Standards.UL ? "DDC_FrameSize/800" : "DDC_FrameSize/1000";
                    break;
                case '6':
                    parameterIndex = GetMarketFromMLFB(MLFB) == Standards.UL ? "DDC_FrameSize/1200" : "DDC_FrameSize/1250";
                    break;
                case '7':
                    // Index 4 '7' returns 135 directly, without a dictionary lookup.
                    return 135;
                default:
                    return -1;
            }
            return Convert.ToInt32(((DropDownListItem)ParameterSet.DictionaryDropDown[parameterIndex]).ValueMember);
        }

        public static int GetEtuTypeFromMlfb(string MLFB)
        {
            if (MLFB.Length != 12)
                return -1;

            string parameterIndex;
            // The two characters at indexes 9 and 10 are mapped to an ETU_TYPE dictionary key;
            // unknown pairs give -1.
            switch (MLFB.Substring(9, 2))
            {
                case "BB":
                    parameterIndex = "SnG_CD_ETU_TYPE_MCS110";
                    break;
                case "HK":
                    parameterIndex = "SnG_CD_ETU_TYPE_ETU340";
                    break;
                case "HL":
                    parameterIndex = "SnG_CD_ETU_TYPE_ETU320";
                    break;
                case "HM":
                    parameterIndex = "SnG_CD_ETU_TYPE_ETU330";
                    break;
                case "HN":
                    parameterIndex = "SnG_CD_ETU_TYPE_ETU350";
                    break;
                case "JP":
                    parameterIndex = "SnG_CD_ETU_TYPE_ETU550";
                    break;
                case "MP":
                    parameterIndex = "SnG_CD_ETU_TYPE_ETU550M";
                    break;
                case "JT":
                    parameterIndex = "SnG_CD_ETU_TYPE_ETU556";
                    break;
                case "JQ":
                    parameterIndex = "SnG_CD_ETU_TYPE_ETU560";
                    break;
                case "KL":
                    parameterIndex = "SnG_CD_ETU_TYPE_ETU820";
                    break;
                case "KM":
                    parameterIndex = "SnG_CD_ETU_TYPE_ETU830";
                    break;
                case "KP":
                    parameterIndex = "SnG_CD_ETU_TYPE_ETU850";
                    break;
                case "KT":
                    parameterIndex = "SnG_CD_ETU_TYPE_ETU856";
                    break;
                case "KQ":
                    parameterIndex = "SnG_CD_ETU_TYPE_ETU860";
                    break;
                case "KR":
                    parameterIndex = "SnG_CD_ETU_TYPE_ETU870";
                    break;
                case "MS":
                    parameterIndex = "SnG_CD_ETU_TYPE_ETU310M";
                    break;
                case "MN":
                    parameterIndex = "SnG_CD_ETU_TYPE_ETU350M";
                    break;
                case "MQ":
                    parameterIndex = "SnG_CD_ETU_TYPE_ETU860M";
                    break;
                default:
                    return -1;
            }
            // As in the pole and frame size parsers, the result is the dictionary entry's
            // ValueMember converted to int.
            return Convert.ToInt32(((DropDownListItem)ParameterSet.DictionaryDropDown[parameterIndex]).ValueMember);
        }

        /// <summary>
        /// Unlike the other parsers, this one has no length check; a string shorter than 7
        /// characters makes Substring throw. Indexes 5–6 hold the base digits, and index 4 (and for
        /// "12" also index 3) decides the decade. Unrecognized combinations return values of the
        /// form 999xx rather than -1.
        /// </summary>
        public static int GetInFromMlfb(string MLFB)
        {
            string fourChar = MLFB.Substring(5, 2);
            string secondChar = MLFB.Substring(4, 1);
            string thirdChar = MLFB.Substring(3, 1);
            // Example: "ABC1612DEFGH" gives fourChar "12", secondChar "6" and thirdChar "1", so
            // the "12" branch returns 1250; with thirdChar '5' it would return 1200.
            switch (fourChar)
            {
                case "10":
                    switch (secondChar)
                    {
                        case "0":
                        case "1":
                        case "2": return 100;
                        case "5":
                        case "6": return 1000;
                        default: return 99910;
                    }
                case "11":
                    return secondChar == "1" || secondChar == "2" ? 110 : 99911;
                case "12":
                    switch (secondChar)
                    {
                        case "1":
                        case "2":
                            return 125;
                        case "6":
                            if (thirdChar == "1" || thirdChar == "2" || thirdChar == "3")
                                return 1250;
                            if (thirdChar == "4" || thirdChar == "5" || thirdChar == "6" || thirdChar == "7")
                                return 1200;
                            // A "12" code with index 4 '6' but index 3 outside '1'–'7' breaks out
                            // of the switch and reaches the final return -1, the only path that
                            // does.
                            break;
                        default:
                            return 99912;
                    }
                    break;
                case "15":
                    return 150;
                case "16":
                    switch (secondChar)
                    {
                        case "1":
                        case "2": return 160;
                        case "7": return 1600;
                        default: return 99916;
                    }
                case "20":
                    return 200;
                case "25":
                    switch (secondChar)
                    {
                        case "0":
                        case "1": return 25;
                        case "2":
                        case "3": return 250;
                        default: return 99925;
                    }
                case "30":
                    return 30;
                case "40":
                    switch (secondChar)
                    {
                        case "0":
                        case "1": return 40;
                        case "3":
                        case "4":
                        case "5": return 400;
                        default: return 99940;
                    }
                case "50":
                    switch (secondChar)
                    {
                        case "1": return 50;
                        case "3":
                        case "4": return 500;
                        default: return 99950;
                    }
                case "60":
                    switch (secondChar)
                    {
                        case "1": return 60;
                        case "4":
                        case "5": return 600;
                        default: return 99960;
                    }
                case "63":
                    switch (secondChar)
                    {
                        case "0":
                        case "1": return 63;
                        case "4":
                        case "5": return 630;
                        default: return 99963;
                    }
                case "70":
                    return secondChar == "1" ? 70 : 99970;
                case "80":
                    switch (secondChar)
                    {
                        case "1": return 80;
                        case "5": return 800;
                        default: return 99980;
                    }
                case "90":
                    return secondChar == "1" ? 90 : 99990;
                default: return 99999;
            }
            return -1;
        }

        public static int GetComTypeFromComMlfb(string MLFB)
        {
            // Any MLFB ending in "TB10" yields communication type 2; every other string gives -1.
            if (MLFB.EndsWith("TB10"))
            {
                return 2;
            }
            return -1;
        }

        public static int GetAicFromMlfb(string MLFB)
        {
            // The character at index 8 is read as a single decimal digit; a string of 8 characters
            // or fewer, or a non-digit at index 8, gives -1.
            if (MLFB.Length > 8)
            {
                int aicValue;
                if (int.TryParse(MLFB[8].ToString(CultureInfo.InvariantCulture), out aicValue))
                    return aicValue;
            }
            return -1;
        }

        public override void AdjustProperty(IParameterSetItem item)
        {
            // After the base adjustment, a change to the MLFB property re-derives the six
            // selection properties from it.
            base.AdjustProperty(item);
            string key = item.Name;
            if (key == "MLFB")
            {
                SetValuesFromMLFB();
            }
        }

        internal override IDropDownList GetFilteredDropDownCollection(IProperty property)
        {
            // Each drop-down is narrowed by the selections made above it in the order Market →
            // FrameSize → ETU type → In → Poles → Aic → firmware. A list that cannot be narrowed
            // falls through to the base implementation.
            switch (property.DropDownListName)
            {
                case "DDC_Market":
                    return DropDownListInstance.Create(property, BreakerVariants.GetProductRangeValueMembers());
                case "DDC_FrameSize":
                    return DropDownListInstance.Create(property, BreakerVariants.GetFrameSizeValueMembers(ProductRange));
                case "ETU_TYPE":
                    // The first item of the ETU_TYPE dictionary is always kept at the front, ahead
                    // of the ETU types the catalog offers for the current range and frame size.
                    return DropDownListInstance.Create(property, new[] { ((DropDownListItem)ParameterSet.DictionaryDropDown["ETU_TYPE"].Items[0]).ValueMember }.Concat(BreakerVariants.GetEtuTypeValueMembers(ProductRange, FrameSize)));
                case "DDC_In":
                    // From In onwards the lists are narrowed only once an ETU type is chosen (not
                    // -1); otherwise the base list is used.
                    if (EtuType != -1)
                        return DropDownListInstance.Create(property, BreakerVariants.GetInValueMembers(ProductRange, FrameSize, EtuType));
                    break;
                case "DDC_Poles":
                    if (EtuType != -1)
                        return DropDownListInstance.Create(property, BreakerVariants.GetPolesValueMembers(ProductRange, FrameSize, EtuType, In));
                    break;
                case "DDC_Aic":
                    if (EtuType != -1)
                        return DropDownListInstance.Create(property, BreakerVariants.GetAicValueMembers(ProductRange, FrameSize, EtuType, In, Poles));
                    break;
                case "FirmwareList":
                    if (EtuType != -1)
                        return DropDownListInstance.Create(property, BreakerVariants.GetVersionValueMembers(ProductRange, FrameSize, EtuType, In, Poles, Aic));
                    break;
                case "ChannelsDictionary":
                    if (EtuType != -1)
                    {
                        // Offers the visible limit-monitoring channels. For properties whose name
                        // starts with "EFB_MMB", channels with SourceID 0 are included and null is
                        // passed as the third argument; for all others they are excluded and { "0"
                        // } is passed.
                        var filter = from x in ParameterSetChannels.GetAll<IChannel>() where x.LimitMonitoring && x.Visible && (property.Name.StartsWith("EFB_MMB") || x.SourceID != 0) select new DropDownListItem() { Name = x.Name, ValueMember = x.SourceID.ToString(CultureInfo.InvariantCulture), Text = x.Text, SupportedFirmware = x.SupportedFirmware, Internal = x.Internal };
                        return DropDownListInstance.Create(property, filter, (property.Name.StartsWith("EFB_MMB") ? null : new[] { "0" }));
                    }
                    break;
            }
            return base.GetFilteredDropDownCollection(property);
        }

        internal override ParameterDependencies GetParameterDependencies()
        {
            return ParameterDependencies;
        }

        public override ParameterSet GetParameterSet()
        {
            return ParameterSet;
        }

        public override bool IsCompatibleModulePackage(string package)
        {
            if (Module1UsedForCommunication && !string.IsNullOrEmpty(Module1FirmwareRevision))
            {
                if (ParameterSet.CopacabanaDataSetFirmwareMappingComponent1.CheckCompatiblePackage(package, Module1FirmwareRevision))
                    return true;
                return false;
            }
            return true;
        }

        internal override bool IsDropDownListItemFiltered(IProperty property)
        {
            // An item is marked as filtered when selecting it would leave the next level of the
            // cascade empty. Example: a FrameSize value is filtered if the catalog has no ETU
            // types for the current range with that frame size.
            switch (property.DropDownListName)
            {
                case "DDC_Market":
                    return BreakerVariants.GetFrameSizeValueMembers(property.Value.ToInt()).Any() == false;
                case "DDC_FrameSize":
                    return BreakerVariants.GetEtuTypeValueMembers(ProductRange, property.Value.ToInt()).Any() == false;
                case "ETU_TYPE":
                    if (property.Value.ToInt() == -1)
                        return false; // no availability check 
                    return BreakerVariants.GetInValueMembers(ProductRange, FrameSize, property.Value.ToInt()).Any() == false;
                case "DDC_In":
                    return BreakerVariants.GetPolesValueMembers(ProductRange, FrameSize, EtuType, property.Value.ToInt()).Any() == false;
                case "DDC_Poles":
                    return BreakerVariants.GetAicValueMembers(ProductRange, FrameSize, EtuType, In, property.Value.ToInt()).Any() == false;
                case "DDC_Aic":
                    return BreakerVariants.GetVersionValueMembers(ProductRange, FrameSize, EtuType, In, Poles, property.Value.ToInt()).Any() == false;
                case "FirmwareList":
                    // Firmware entries are checked directly: an entry is filtered when its string
                    // is not among the versions of the currently selected variant combination.
                    return BreakerVariants.GetVersionValueMembers(ProductRange, FrameSize, EtuType, In, Poles, Aic).Contains(property.Value.ToString()) == false;
                case "ChannelsDictionary":
                    // A channel entry is filtered when no visible limit-monitoring channel has a
                    // SourceID equal to the entry's value.
                    return ParameterSetChannels.GetAll<IChannel>().Where(x => x.LimitMonitoring && x.Visible).All(x => !(x.SourceID == property.Value.ToInt()));
                default:
                    return base.IsDropDownListItemFiltered(property);
            }
        }

        internal override void SetValue(IProperty property, object value)
        {
            // The base assignment and the follow-up steps run inside one update scope, which ends
            // when the using block disposes it.
            using (BeginUpdate())
            {
                base.SetValue(property, value);
                switch (property.Name)
                {
                    case "MLFB":
                        // Writing the MLFB fills in the six selection properties first;
                        // AdjustParameter then runs on the updated values.
                        SetValuesFromMLFB();
                        AdjustParameter();
                        break;
                }
            }
        }

        public override void UpdateVariantValues()
        {
            // GetVariant needs all six current values; if it returns null, FilterVariant does
            // nothing and the device is left unchanged.
            MCCBVariant mccbVariant = BreakerVariants.GetVariant(ProductRange, FrameSize, EtuType, In, Poles, Aic);
            FilterVariant(mccbVariant);
        }

        public ICloudData CloudData
        {
            get
            {
                // Created on first access and reused for later calls.
                if (m_CloudData == null)
                    m_CloudData = new CloudData();
                return m_CloudData;
            }
        }

        public override DateTime UtcToLocal(DateTime timestamp)
        {
            // Converts using the local time zone of this machine; a timestamp whose Kind is
            // already Local is returned unchanged.
            return timestamp.ToLocalTime();
        }

        public IEnumerable<IMLFB> Variants
        {
            get { return BreakerVariants.Variants; }
        }

        public string GetFirstMlfb(string newMLFBStart)
        {
            return GetFirstMlfb(BreakerVariants.Variants, newMLFBStart);
        }

        internal void AdjustMLFB()
        {
            // With no ETU type selected, no MLFB can be determined, so the property is cleared.
            if (ParameterSetProperties.Get<IProperty>("EtuType").Value.ToInt() == -1)
            {
                ParameterSetProperties.Get<IProperty>("MLFB").SetValueRaw(string.Empty);
                return;
            }
            MCCBVariant[] filteredVariants = FilterVariant().ToArray();
            // An MLFB that exactly matches one of the variants fitting all six current values is
            // kept as is.
            if (filteredVariants.Any(x => x.MLFB == ParameterSetProperties.Get<IProperty>("MLFB").Value.ToString()))
                return;
            // Otherwise it is replaced by the wildcard MLFB of those variants, which is null when
            // none match.
            ParameterSetProperties.Get<IProperty>("MLFB").SetValueRaw(GetFirstMlfb(filteredVariants));
        }

        internal static IEnumerable<MCCBVariant> FilterVariant(int productRange, int frameSize, int etuType, int iN, int poles, int aic)
        {
            // Only variants that match all six values are returned, with duplicates removed by
            // Distinct in Filter.
            return Filter(
                bv =>
                    bv.GetProductRangeValue() == productRange && bv.GetFrameSizeValue(ParameterSet) == frameSize &&
                    bv.GetEtuTypeValue(ParameterSet) == etuType && bv.GetInValue() == iN && bv.GetPolesValue() == poles &&
                    bv.GetAicValue() == aic, bv => bv);
        }

        internal static IEnumerable<string[]> FilterVersions(int productRange, int frameSize, int etuType, int iN, int poles, int aic)
        {
            // Same six-value match as FilterVariant, but yields each matching variant's version
            // array.
            return Filter(
                bv =>
                    bv.GetProductRangeValue() == productRange && bv.GetFrameSizeValue(ParameterSet) == frameSize &&
                    bv.GetEtuTypeValue(ParameterSet) == etuType && bv.GetInValue() == iN && bv.GetPolesValue() == poles &&
                    bv.GetAicValue() == aic, bv => bv.GetVersions());
        }

        internal static string GetFirstMlfb(IEnumerable<MCCBVariant> variantList, string mlfbStart = "")
        {
            // Variants are first narrowed by the start pattern, which may contain '*'. No match
            // gives null.
            MCCBVariant[] validMLFBs = GetValidMLFBs(variantList, mlfbStart).ToArray();
            if (validMLFBs.Length == 0)
                return null;
            var resultVariant = validMLFBs[0];
            // Only variants that agree with the first match in Standard, FrameSize, EtuType, In,
            // Poles and Aic take part in the comparison, so differing attributes never create
            // wildcards.
            validMLFBs = validMLFBs.Where(x => x.Standard == resultVariant.Standard &&
                                                x.FrameSize == resultVariant.FrameSize && x.EtuType == resultVariant.EtuType &&
                                                x.In == resultVariant.In && x.Poles == resultVariant.Poles && x.Aic == resultVariant.Aic).ToArray();
            string resultMLFB = resultVariant.MLFB;
            // Each position where any remaining MLFB differs from the first one becomes '*'.
            // Example: "AB1" and "AC1" give "A*1".
            for (int i = 0; i < resultMLFB.Length; i++)
            {
                if (validMLFBs.Any(x => x.MLFB[i] != resultMLFB[i]))
                    resultMLFB = resultMLFB.Substring(0, i) + "*" + resultMLFB.Substring(i + 1);
            }
            return resultMLFB;
        }

        internal static bool IsValidVariant(int productRange, int frameSize, int etuType, int iN, int poles, int aic, string version = null)
        {
            // Logs the request, then narrows the catalog one attribute at a time so that the
            // warning names the first level with no match.
            s_Logger.InfoFormat("Checking for valid variant: ProductRange={0}, FrameSize={1}, EtuType={2}, In={3}, Poles={4}, Aic={5}, Version={6}",
                productRange, frameSize, etuType, iN, poles, aic, version.ToNotNull());
            IEnumerable<MCCBVariant> filteredVariants = BreakerVariants.Variants.Where(x => x.GetProductRangeValue() == productRange);
            if (!filteredVariants.Any())
            {
                s_Logger.WarnFormat("Unknown ProductRange={0}", productRange);
                return false;
            }
            filteredVariants = filteredVariants.Where(x => x.GetFrameSizeValue(ParameterSet) == frameSize);
            if (!filteredVariants.Any())
            {
                s_Logger.WarnFormat("Unknown ProductRange={0}, FrameSize={1}", productRange, frameSize);
                return false;
            }
            filteredVariants = filteredVariants.Where(x => x.GetEtuTypeValue(ParameterSet) == etuType);
            if (!filteredVariants.Any())
            {
                s_Logger.WarnFormat("Unknown ProductRange={0}, FrameSize={1}, EtuType={2}", productRange, frameSize, etuType);
                return false;
            }
            filteredVariants = filteredVariants.Where(x => x.GetInValue() == iN);
            if (!filteredVariants.Any())
            {
                s_Logger.WarnFormat("Unknown ProductRange={0}, FrameSize={1}, EtuType={2}, In={3}", productRange, frameSize, etuType, iN);
                return false;
            }
            filteredVariants = filteredVariants.Where(x => x.GetPolesValue() == poles);
            if (!filteredVariants.Any())
            {
                s_Logger.WarnFormat("Unknown ProductRange={0}, FrameSize={1}, EtuType={2}, In={3}, Poles={4}", productRange, frameSize, etuType, iN, poles);
                return false;
            }
            filteredVariants = filteredVariants.Where(x => x.GetAicValue() == aic);
            if (!filteredVariants.Any())
            {
                s_Logger.WarnFormat("Unknown ProductRange={0}, FrameSize={1}, EtuType={2}, In={3}, Poles={4}, Aic={5}", productRange, frameSize, etuType, iN, poles, aic);
                return false;
            }
            // A null version skips the version check, so only the six numeric values must match.
            filteredVariants = filteredVariants.Where(x => version == null || x.GetVersions().Contains(version));
            if (!filteredVariants.Any())
            {
                s_Logger.WarnFormat("Unknown ProductRange={0}, FrameSize={1}, EtuType={2}, In={3}, Poles={4}, Aic={5}, Version={6}",
                    productRange, frameSize, etuType, iN, poles, aic, version.ToNotNull());
                return false;
            }
            return true;
        }

        public void SetValuesFromMLFB(string mlfb)
        {
            // Uses SetValue rather than the SetValueRaw used elsewhere in this class.
            ParameterSetProperties.Get<IProperty>("MLFB").SetValue(mlfb);
        }

        private static IEnumerable<MCCBVariant> GetValidMLFBs(IEnumerable<MCCBVariant> variantList, string mlfbStart)
        {
            // In a pattern, '*' matches any single character at that position. The segment before
            // each '*' must match exactly, and the text after the last '*' must be a prefix of the
            // rest.
            if (mlfbStart.Contains('*'))
            {
                var mccbVariants = variantList.ToArray();
                string currentMlfb = mlfbStart;
                int startFrom = 0;
                while (currentMlfb.Contains('*'))
                {
                    // currentMlfb starts at startFrom, so the star index is offset back into
                    // full-string positions. Example: "AB*D" first checks positions 0–1 against
                    // "AB"; startFrom then becomes 3, and the final step requires
                    // MLFB.Substring(3) to start with "D".
                    int to = startFrom + currentMlfb.IndexOf('*');
                    mccbVariants = mccbVariants.Where(x => x.MLFB.Substring(startFrom, to - startFrom) == mlfbStart.Substring(startFrom, to - startFrom)).ToArray();
                    // As soon as a segment leaves no candidates, the search stops with an empty
                    // result.
                    if (mccbVariants.Length == 0)
                        return Enumerable.Empty<MCCBVariant>();
                    startFrom = to + 1;
                    currentMlfb = mlfbStart.Substring(startFrom);
                }
                return mccbVariants.Where(x => x.MLFB.Substring(startFrom).StartsWith(mlfbStart.Substring(startFrom)));
            }
            // Without '*' this is a plain prefix match, so an empty start matches every variant.
            return variantList.Where(x => x.MLFB.StartsWith(mlfbStart)).ToList();
        }

        private static IEnumerable<T> Filter<T>(Func<MCCBVariant, bool> filter, Func<MCCBVariant, T> selector)
        {
            // Applies the predicate to the whole catalog, projects the matches, and removes
            // duplicates with Distinct.
            return BreakerVariants.Variants.Where(breakerVariant => filter(breakerVariant)).Select(breakerVariant => selector(breakerVariant)).Distinct();
        }

        private IEnumerable<MCCBVariant> FilterVariant()
        {
            return FilterVariant(ProductRange, FrameSize, EtuType, In, Poles, Aic);
        }

        private void FilterVariant(MCCBVariant mccbVariant)
        {
            // A null variant is ignored, so no updater is created and the MLFB is left alone.
            if (mccbVariant != null)
            {
                if (m_MccbDeviceVariantUpdater == null)
                    m_MccbDeviceVariantUpdater = new MCCBDeviceVariantUpdater(this);
                // The MLFB is replaced with the variant's full MLFB only when UpdateValues returns
                // true.
                if (m_MccbDeviceVariantUpdater.UpdateValues(mccbVariant, true))
                    ParameterSetProperties.Get<IProperty>("MLFB").SetValueRaw(mccbVariant.MLFB);
            }
        }

        private void SetValuesFromMLFB()
        {
            string mlfb = ParameterSetProperties.Get<IProperty>("MLFB").Value.ToString();
            // An empty or null MLFB leaves all properties unchanged.
            if (string.IsNullOrEmpty(mlfb))
                return;
            int productRange = GetProductRangeFromMlfb(mlfb);
            int frameSize = GetFrameSizeFromMlfb(mlfb);
            int etuType = GetEtuTypeFromMlfb(mlfb);
            int @in = GetInFromMlfb(mlfb);
            int poles = GetPolesFromMlfb(mlfb);
            int aic = GetAicFromMlfb(mlfb);
            // The parsed values are written only when the catalog contains a variant with exactly
            // those six values; any parse result of -1 or 999xx makes this null, and the
            // properties keep their old values.
            MCCBVariant variant = BreakerVariants.GetVariant(productRange, frameSize, etuType, @in, poles, aic);
            if (variant != null)
            {
                // Raw writes are used so each property is set directly from the parsed MLFB before
                // FilterVariant applies the variant as a whole.
                ParameterSetProperties.Get<IProperty>("Market").SetValueRaw(productRange);
                ParameterSetProperties.Get<IProperty>("FrameSize").SetValueRaw(frameSize);
                ParameterSetProperties.Get<IProperty>("EtuType").SetValueRaw(etuType);
                ParameterSetProperties.Get<IProperty>("In").SetValueRaw(@in);
                ParameterSetProperties.Get<IProperty>("Poles").SetValueRaw(poles);
                ParameterSetProperties.Get<IProperty>("Aic").SetValueRaw(aic);
                FilterVariant(variant);
            }
        }
    }
}
