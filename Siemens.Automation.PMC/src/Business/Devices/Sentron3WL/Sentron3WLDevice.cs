/*
 * Models a 3WL circuit-breaker device on top of the Device base. A static constructor loads a
 * parameter set, a variant table and parameter dependencies on a background task and registers a
 * factory with DeviceFactory; the static properties read that task's Result, so their first use
 * waits for loading to finish. Instances use the variant table through ExpressionValueProvider to
 * narrow drop-down lists, to round ParatrA and ParatrB to a step and to apply variant defaults and
 * ranges. UpdateValues resets Ue, Aic and FrameSize until an ICS expression holds, then applies
 * the default variant followed by the one selected by the ETU property. The remaining members
 * convert times, baud rates and frame formats to and from transport codes, create cloud data
 * lazily and raise the IP whitelist event.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Controls.Cockpits.Security;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WL
{
    public class Sentron3WLDevice : Device, ICloudDataProvider
    {
        #region Fields

        /// <summary>
        /// Shared by every instance and started once by the static constructor. Reading Result
        /// blocks until loading completes, and a failure during loading surfaces there wrapped in
        /// an AggregateException.
        /// </summary>
        private static readonly Task<Tuple<ParameterSet, Sentron3WLVariants, ParameterDependencies>> m_ParameterTask;
        /// <summary>
        /// Backing field for CloudData; stays null until that property is first read.
        /// </summary>
        private ICloudData m_CloudData;

        #endregion

        /// <summary>
        /// Not initialised here, so it is null until a caller assigns a list.
        /// </summary>
        public List<IPwhitelistingproperties> lstWhitelisting { get; set; }
        /// <summary>
        /// Raised only through InvokeIPwhitelistUpdated.
        /// </summary>
        public event EventHandler<EventArgs> IPwhitelistUpdated;

        #region Properties

        /// <summary>
        /// These three properties block the calling thread until the loading task has finished.
        /// </summary>
        internal static Sentron3WLVariants BreakerVariants => m_ParameterTask.Result.Item2;
        internal static ParameterDependencies ParameterDependencies => m_ParameterTask.Result.Item3;
        public static ParameterSet ParameterSet => m_ParameterTask.Result.Item1;

        /// <summary>
        /// Lets callers test for loading without blocking; it is also true when the task ended with
        /// a fault.
        /// </summary>
        [UsedImplicitly]
        public static bool IsParameterSetLoaded => m_ParameterTask.IsCompleted;

        internal override IParameterSetItem LastConfigProperty => ParameterSetProperties.Get("MeteringSettings");

        internal Sentron3WLVariant Variant
        {
            get
            {
                // The variant is looked up by the text of the ETU property with an empty second
                // key, so it follows that property whenever it changes; callers handle a null
                // result.
                var etuType = ParameterSetProperties.Get<IProperty>("ETU");
                var type = etuType.ToString();
                return BreakerVariants.Get(type, "");
            }
        }

        #endregion


        /// <summary>
        /// The language is read on the calling thread before the task starts, so the background
        /// load uses the language current at type initialisation.
        /// </summary>
        static Sentron3WLDevice()
        {
            var currentLanguage = Languages.GetCurrentLanguage();
            m_ParameterTask = Task.Factory.StartNew(() =>
            {
                // The FrontSideBus entry is unhidden in the shared dictionary drop-down, which
                // affects every device using this parameter set. The variants file is read from
                // the parameter file's directory, or from "." when that directory is null.
                var t = ProjectItem.InitializeParameterData(currentLanguage, "3WL");
                ((DropDownCollection)t.Item1.DictionaryDropDown["DDC_DeviceInterface"]).FindItemByName("DDC_DeviceInterface/FrontSideBus").Hidden = false;
                var breakerVariants = Sentron3WLVariants.Load(Path.Combine(Path.GetDirectoryName(t.Item1.FileName) ?? ".", "3WLVariants.xml"));
                return Tuple.Create(t.Item1, breakerVariants, t.Item2);
            });
            // The factory initialises each new device from ParameterSet, so it waits for the
            // background load.
            DeviceFactory.Add(TypeId.Sentron3WL, () =>
            {
                var device = new Sentron3WLDevice();
                device.InitializeNewDevice(ParameterSet);
                return device;
            });
        }

        /// <summary>
        /// Has an empty body; calling it forces the static constructor, and with it loading and
        /// factory registration, to run.
        /// </summary>
        [UsedImplicitly]
        public static void Initialize() { }

        #region Constructor

        /// <summary>
        /// Reads BreakerVariants, so constructing a device waits for the background load; the plain
        /// constructor does not call InitializeNewDevice.
        /// </summary>
        public Sentron3WLDevice()
        {
            Tags = new TagsPropertyByte(this, Tags.TagsType.Tags);
            ExpressionValueProvider = new ExpressionValueProviderDevice3WL(this, BreakerVariants.Variables);
        }
        #endregion

        #region Methods

        /// <summary>
        /// Goes through the factory registered in the static constructor, so the returned device is
        /// already initialised from ParameterSet.
        /// </summary>
        public static Sentron3WLDevice NewItem()
        {
            return DeviceFactory.GetNewItem<Sentron3WLDevice>();
        }

        public override DeviceAction GetStandardDeviceAction()
        {
            // An action registered under this key takes precedence; otherwise a new standard
            // action is built for this device.
            return DependencyLookup.Get("StandardDeviceActionSentron3WL", this) as DeviceAction ?? new Sentron3WLDeviceAction(this, "Standard");
        }

        public override EthernetInterface GetEthernetInterface()
        {
            // Built from the handle's own TCP settings and returned unchanged when no UDC gateway
            // is involved.
            var nonGwInterface = new EthernetInterfaceWithDhcp
            {
                DeviceName = Handle.Name,
                HostAddress = Handle.Communication.Tcp.HostAddress,
                Port = Handle.Communication.Tcp.Port,
                Gateway = Handle.Communication.Tcp.Gateway.ToString(),
                SubnetMask = Handle.Communication.Tcp.SubnetMask.ToString(),
                Protocol = Handle.Communication.Tcp.Protocol,
                Dhcp = Handle.Communication.Tcp.Dhcp,
            };

            // Behind a UDC gateway the interface is routed through it. If that UDC has its own
            // gateway parent, one more level is climbed: the UDC's PC interface and its parent's
            // handle are used. No further levels are followed.
            if (Handle.GetGatewayParent().IsNotNull() && Handle.GetGatewayParent().TypeId == TypeId.UDC)
            {
                var pcInterface = Handle.Communication.PCInterface;
                var udcHandle = Handle.GetGatewayParent();
                if (udcHandle != null && udcHandle.GetGatewayParent() != null)
                {
                    pcInterface = udcHandle.Communication.PCInterface;
                    udcHandle = udcHandle.GetGatewayParent();
                }
                nonGwInterface.ExternalIdentifier = Handle.Communication.ExternalIdentifier;
                return GetEthernetGatewayInterface(nonGwInterface, pcInterface, udcHandle);
            }
            return nonGwInterface;
        }

        #region Parameter

        internal override ParameterDependencies GetParameterDependencies()
        {
            return ParameterDependencies;
        }

        public override ParameterSet GetParameterSet()
        {
            return ParameterSet;
        }

        internal override IDropDownList GetFilteredDropDownCollection(IProperty property)
        {
            switch (property.DropDownListName)
            {
                case "DDC_RatingPlug":
                    // Frame sizes 1, 2 and 3 have fixed rating lists; any other frame size breaks
                    // out to the base implementation.
                    switch (ParameterSetProperties.Get<IProperty>("FrameSize").Value.ToInt())
                    {
                        case 1: return DropDownListInstance.Create(property, new[] { "200", "225", "250", "300", "315", "400", "450", "500", "600", "630", "700", "800", "1000", "1200", "1250", "1600", "2000" });
                        case 2: return DropDownListInstance.Create(property, new[] { "200", "225", "250", "300", "315", "400", "450", "500", "600", "630", "700", "800", "1000", "1200", "1250", "1600", "2000", "2500", "3000", "3200", "4000" });
                        case 3: return DropDownListInstance.Create(property, new[] { "800", "1000", "1200", "1250", "1600", "2000", "2500", "3200", "4000", "5000", "6000", "6300" });
                    }
                    break;

                // Only Ue values that appear in an ICS IfExpression together with the current
                // FrameSize and Aic are offered. The Ue condition must not be followed by further
                // digits, so "Ue=4" does not match an expression containing "Ue=40".
                case "DDC_Ue":
                    var frameSize = ExpressionValueProvider.GetValue("FrameSize");
                    var aic = ExpressionValueProvider.GetValue("Aic");
                    var conditionFrameSize = "FrameSize=" + (int)frameSize;
                    var conditionAic = "Aic=" + (int)aic;
                    // Example: with FrameSize 2 and Aic 1, an item with value 40 builds "Ue=40"
                    // and is kept only if one ICS expression contains "FrameSize=2", "Aic=1" and
                    // "Ue=40" not followed by a word character or dot. First throws if no ICS
                    // variable exists.
                    var filteredDropDowns = from dropDownListItem in property.DropDownCollection.Items.Cast<IDropDownListItem>()
                                            select new { dropDownListItem, conditionUe = "Ue=" + dropDownListItem.ValueMember }
                            into x
                                            where BreakerVariants.Variables.First(variable => variable.Name == "ICS").Values
                                                .Any(value => value.IfExpression.Contains(conditionFrameSize) && value.IfExpression.Contains(conditionAic) && Regex.IsMatch(value.IfExpression, Regex.Escape(x.conditionUe) + @"(?![\w.])"))
                                            select x.dropDownListItem.ValueMember;
                    return DropDownListInstance.Create(property, filteredDropDowns);

                case "PROP DETAIL Switching capacity class":
                    var fs = ExpressionValueProvider.GetValue("FrameSize");
                    var conditionfs = "FrameSize=" + (int)fs;
                    // Each Aic item is kept when some ICS expression contains both the current
                    // FrameSize condition and "Aic=" plus the item value, tested as plain
                    // substrings.
                    var filteredAICDropDownCollection = from dropDownListItem in property.DropDownCollection.Items.Cast<IDropDownListItem>()
                                                        select new { dropDownListItem, conditionAic = "Aic=" + dropDownListItem.ValueMember }
                            into x
                                                        where BreakerVariants.Variables.First(variable => variable.Name == "ICS").Values
                                                            .Any(value => value.IfExpression.Contains(conditionfs) && value.IfExpression.Contains(x.conditionAic))
                                                        select x.dropDownListItem.ValueMember;
                    return DropDownListInstance.Create(property, filteredAICDropDownCollection);

                case "PROP METER SETTINGS ParaDemandSubPeriods":
                    // A period length of "15" offers sub-periods 1 and 3, "30" offers 1, 2, 3 and
                    // 6; any other length falls back to the base list.
                    switch (ParameterSetProperties.Get<IProperty>("ParaDemandPeriodLength").Value.ToString())
                    {
                        case "15": return DropDownListInstance.Create(property, new[] { "1", "3" });
                        case "30": return DropDownListInstance.Create(property, new[] { "1", "2", "3", "6" });
                    }
                    break;
            }

            return base.GetFilteredDropDownCollection(property);
        }

        internal override bool IsDropDownListItemFiltered(IProperty property)
        {
            switch (property.DropDownListName)
            {
                case "DDC_RatingPlug":
                case "DDC_Ue":
                case "PROP DETAIL Switching capacity class":
                case "PROP METER SETTINGS ParaDemandSubPeriods":
                    // The current value counts as filtered when it is absent from the narrowed
                    // list; an empty list marks every value as filtered.
                    return GetFilteredDropDownCollection(property).All(x => x.ValueMember != property.Value.ToString());
                default:
                    return base.IsDropDownListItemFiltered(property);
            }
        }

        internal override void SetValue(IProperty property, object value)
        {
            // For ParatrA and ParatrB with a step in the matching data-point variant, the
            // unrounded value is first stored raw, then the value handed to the base is passed
            // through RoundToStep with the evaluated step. Other properties, or no step, pass the
            // value through unchanged.
            if (property.Name == "ParatrA" || property.Name == "ParatrB")
            {
                var dataPointVariant = Variant?.GetConditionalDataPointVariant(property.Name, ExpressionValueProvider);
                if (dataPointVariant != null && dataPointVariant.Step.IsNotNullOrEmpty())
                {
                    property.SetValueRaw(value);
                    value = (float)new SiemensFloatController { Step = (float)ExpressionEvaluator.Evaluate(dataPointVariant.Step, ExpressionValueProvider) }.RoundToStep(Convert.ToDouble(value));
                }
            }
            base.SetValue(property, value);
        }
        public override void UpdateVariantValues()
        {
            UpdateValues();
        }

        /// <summary>
        /// Keeps the current selection consistent with the "ICS" variant table. Each pass tests
        /// every ICS IfExpression; if none matches, the next of Ue, Aic and FrameSize is reset to
        /// the first entry of its filtered list and the table is tested again. The loop ends once
        /// some expression matches or all three conditions have been reset.
        /// </summary>
        void UpdateValues()
        {
            // isDefault turns true once any ICS expression evaluates true; i selects the next
            // condition to reset.
            var isDefault = false;
            var i = 0;
            string[] listOfConditions = { "Ue", "Aic", "FrameSize" };
            do
            {
                foreach (var variableValue in BreakerVariants.Variables.First(x => x.Name == "ICS").Values)
                {
                    if (Convert.ToBoolean(ExpressionEvaluator.Evaluate(variableValue.IfExpression, ExpressionValueProvider)))
                    {
                        isDefault = true;
                    }
                }
                if (!isDefault)
                {
                    // Trace: if no expression holds, the first pass sets Ue to the first entry
                    // offered for the current FrameSize and Aic; if still none holds, the second
                    // pass resets Aic, the third FrameSize, and the loop stops after three resets
                    // whatever the result. First throws when a filtered list is empty.
                    var ue = ParameterSetProperties.Get<IProperty>(listOfConditions[i]);
                    var updateNeeded =
                        ue.GetFilteredDropDownCollection().First();
                    ue.SetDropDownValueRaw(updateNeeded);
                    i = i + 1;
                }
            } while (!(isDefault) && i < listOfConditions.Length);
            // The default variant is applied first, so the ETU-specific variant overrides the data
            // points it names while the others keep the default expressions.
            ApplyVariant(BreakerVariants.Get("DefaultVariant", ""));
            var variant = Variant;
            if (variant != null)
            {
                ApplyVariant(variant);
            }
        }

        private void ApplyVariant(Sentron3WLVariant variant)
        {
            if (variant == null)
                return;
            foreach (var dataPointVariant in variant.DataPointVariants)
            {
                // Only items that are IDeviceProperty change; a data point whose IfExpression
                // evaluates false is skipped and keeps its earlier expressions.
                var parameterSetItem = ParameterSetProperties.Get<IProperty>(dataPointVariant.Name);
                if (parameterSetItem is IDeviceProperty property)
                {
                    if (dataPointVariant.IfExpression.IsNotNullOrEmpty() && !Convert.ToBoolean(ExpressionEvaluator.Evaluate(dataPointVariant.IfExpression, ExpressionValueProvider)))
                        continue;
                    parameterSetItem.DefaultExpression = dataPointVariant.DefaultExpression;
                    parameterSetItem.MinValueExpression = dataPointVariant.MinExpression;
                    parameterSetItem.MaxValueExpression = dataPointVariant.MaxExpression;
                    // Limits are scaled to whole numbers by ten to the Scale: for example,
                    // MinValue 1.5 with Scale 1 gives 15. With ParameterValueRangeAdjust on, the
                    // current value is passed through GetValueInRange with these limits, as a
                    // float when GetScale is negative and as a uint otherwise.
                    var minValue = (uint)(property.MinValue * Math.Pow(10, property.Scale));
                    var maxValue = (uint)(property.MaxValue * Math.Pow(10, property.Scale));
                    if (parameterSetItem.Device.ParameterValueRangeAdjust)
                    {
                        if (parameterSetItem.GetScale() < 0)
                        {
                            parameterSetItem.SetValueRaw(parameterSetItem.Value.ToFloat().GetValueInRange<float>(minValue, maxValue));
                        }
                        else
                        {
                            parameterSetItem.SetValueRaw(parameterSetItem.Value.ToUInt().GetValueInRange<uint>(minValue, maxValue));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Created on first read and reused afterwards.
        /// </summary>
        public ICloudData CloudData => m_CloudData ?? (m_CloudData = new CloudData());

        /// <summary>
        /// These four conversions delegate to the S7 time routines of TransportValueConverter, in
        /// word and byte forms.
        /// </summary>
        public override DateTime TransportValueToDateTime(ushort[] value)
        {
            return TransportValueConverter.TransportValueToS7TimeToDateTime(value);
        }

        public override ushort[] DateTimeToTransportValue(DateTime value)
        {
            return TransportValueConverter.DateTimeToS7TimeToTransportValue(value);
        }

        public override DateTime CrumbsToDateTime(byte[] value)
        {
            return TransportValueConverter.CrumbsToS7TimeToDateTime(value);
        }

        public override byte[] DateTimeToCrumbs(DateTime value)
        {
            return TransportValueConverter.DateTimeToS7TimeToCrumbs(value);
        }

        public override BaudRate BaudrateFromInt(int baudRate)
        {
            // Codes 0 to 5 map to 1200 through 38400 baud, each step doubling the rate; other
            // codes give Empty.
            switch (baudRate)
            {
                case 0: return BaudRate.BaudRate1200;
                case 1: return BaudRate.BaudRate2400;
                case 2: return BaudRate.BaudRate4800;
                case 3: return BaudRate.BaudRate9600;
                case 4: return BaudRate.BaudRate19200;
                case 5: return BaudRate.BaudRate38400;
                default: return BaudRate.Empty;
            }
        }

        public override byte BaudrateToByte(BaudRate baudRate)
        {
            // Inverse of BaudrateFromInt: 9600 gives 3 and BaudrateFromInt(3) gives 9600 back;
            // unsupported rates give 255.
            switch (baudRate.ToValue())
            {
                case 1200: return 0;
                case 2400: return 1;
                case 4800: return 2;
                case 9600: return 3;
                case 19200: return 4;
                case 38400: return 5;
                default: return 255;
            }
        }

        public override Format BitSettingsFromInt(int bitSettings)
        {
            // Codes 0, 1 and 2 map to 8N2, 8O1 and 8E1; other codes give Empty.
            switch (bitSettings)
            {
                case 0: return Format.Format8N2;
                case 1: return Format.Format8O1;
                case 2: return Format.Format8E1;
                default: return Format.Empty;
            }
        }

        public override byte BitSettingsToByte(Format format)
        {
            // Matched by display string as the inverse of BitSettingsFromInt; any other format
            // gives 255.
            switch (format.ToDisplayString())
            {
                case "8N2": return 0;
                case "8O1": return 1;
                case "8E1": return 2;
                default: return 255;
            }
        }

        /// <summary>
        /// Static, so a raw ETU type code can be tested without a device instance.
        /// </summary>
        public static bool Is3WT(int etuType)
        {
            return etuType == 43 || etuType == 44;
        }

        public void InvokeIPwhitelistUpdated()
        {
            // Raises the event with empty arguments; does nothing when no handler is attached.
            IPwhitelistUpdated?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        #endregion
    }
}
