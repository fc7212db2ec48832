/*
 * Defines the device model for one meter family. A static constructor starts loading the shared
 * parameter set, its dependencies and a variant table from XML on a background task, and registers
 * a factory that builds new devices from that set. The static getters block on that task, so the
 * first access waits until loading ends. Instances use the variant table to keep the order number
 * and the ConnectionType, MID and TariffCount properties in step in both directions, and to filter
 * the tariff drop-down to matching variants. The remaining overrides convert baud rate, parity and
 * stop bits, and serial protocol between enums and Modbus register values.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using log4net;
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Utils;

// ReSharper disable once CheckNamespace

namespace Siemens.Automation.PMC.Business.Devices.PAC1500
{
    public class PAC1500Device : Device
    {
        #region Fields

        private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Holds the parameter set, variant table and dependencies, produced once by the background
        /// load. Every static getter below reads Result, which waits for completion and rethrows,
        /// wrapped in an AggregateException, if loading failed.
        /// </summary>
        private static readonly Task<Tuple<ParameterSet, PAC1500Variants, ParameterDependencies>> m_ParameterTask;

        #endregion

        #region Construction

        static PAC1500Device()
        {
            // The language is read here, on the thread running type initialization, and captured
            // by the lambda, so the background task uses that language instead of querying it
            // itself.
            var language = Languages.GetCurrentLanguage();
            m_ParameterTask = Task.Factory.StartNew(() =>
                                                    {
                                                        var result = InitializeParameterData(language, "PAC1500");
                                                        // The variant file must sit next to the parameter
                                                        // set file; if GetDirectoryName returns null, the
                                                        // current directory "." is used instead.
                                                        var variants = PAC1500Variants.Load(Path.Combine(Path.GetDirectoryName(result.Item1.FileName) ?? ".",
                                                                                                                        "PAC1500Variants.xml"));
                                            
                                                        return Tuple.Create(result.Item1, variants, result.Item2);
                                                    });

            // Each factory call creates a device and initializes it from ParameterSet, which
            // blocks until the background load has finished.
            DeviceFactory.Add(TypeId.PAC1500, () =>
                                              {
                                                  var myDevice = new PAC1500Device();
                                                  myDevice.InitializeNewDevice(ParameterSet);
                                                  return myDevice;
                                              });
        }

        #endregion

        #region ParameterInit

        internal static ParameterDependencies ParameterDependencies
        {
            get { return m_ParameterTask.Result.Item3; }
        }

        public static ParameterSet ParameterSet
        {
            get { return m_ParameterTask.Result.Item1; }
        }

        internal static PAC1500Variants Variants
        {
            get { return m_ParameterTask.Result.Item2; }
        }

        [UsedImplicitly]
        public static bool IsParameterSetLoaded
        {
            // True once the load task has completed, including when it completed by throwing, so
            // it only tells that the getters will no longer wait.
            get { return m_ParameterTask.IsCompleted; }
        }

        /// <summary>
        /// Has no body: calling it only forces the static constructor to run, which starts the
        /// background load and the factory registration early.
        /// </summary>
        [UsedImplicitly]
        public static void Initialize() {}

        public static PAC1500Device NewItem()
        {
            // Goes through the factory registered in the static constructor, so the device comes
            // back already initialized from the shared parameter set.
            return DeviceFactory.GetNewItem<PAC1500Device>();
        }

        #endregion

        /// <summary>
        ///  This property is needed for the complete config download (<see cref="ProjectItem.Download" />)
        /// </summary>
        internal override IParameterSetItem LastConfigProperty
        {
            get { return ParameterSetProperties.Get("BasicSettings"); }
        }

        /// <summary>
        /// Creates a <see cref="PAC1500DeviceAction"/>.
        /// </summary>
        /// <returns>New <see cref="DeviceAction"/> object.</returns>
        [SuppressMessage("ReSharper", "UseNameofExpression")]
        public override DeviceAction GetStandardDeviceAction()
        {
            // A registered lookup for this key takes precedence; a null result, or one that is not
            // a DeviceAction, falls back to a new standard action.
            var action = DependencyLookup.Get("StandardDeviceActionPac1500", this) as DeviceAction;
            if (action == null)
            {
                action = new PAC1500DeviceAction(this, "Standard");
            }

            return action;
        }

        public override void AdjustProperty(IParameterSetItem item)
        {
            base.AdjustProperty(item);

            var name = item.Name;
            // Adjusting the order number re-derives ConnectionType, MID and TariffCount from the
            // variant it names.
            if(name == "OrderNumber")
            {
                SetValuesFromMLFB();
            }
        }
        #region Variants

        internal override IDropDownList GetFilteredDropDownCollection(IProperty property)
        {
            var dropDownListName = property.DropDownListName;
            if (dropDownListName == "TariffList")
            {
                // Offers only the tariff counts of variants that have the current ConnectionType
                // and MID, read as integers from those two properties.
                return DropDownListInstance.Create(property, Variants.GetTariffValueMembers(ParameterSetProperties.Get<IProperty>("ConnectionType").Value.ToInt(),
                                                                                              ParameterSetProperties.Get<IProperty>("MID").Value.ToInt()));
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

        internal override bool IsDropDownListItemFiltered(IProperty property)
        {
            var dropDownListName = property.DropDownListName;
            if(dropDownListName == "TariffList")
            {
                // The tariff list counts as filtered when no variant matches the current
                // combination of ConnectionType, MID and TariffCount.
                return !GetVariants().Any();
            }

            return base.IsDropDownListItemFiltered(property);
        }

        internal override void SetValue(IProperty property, object value)
        {
            // BeginUpdate puts the requested write and the follow-up writes from SetValuesFromMLFB
            // into one update scope, which ends when the returned object is disposed.
            using (BeginUpdate())
            {
                base.SetValue(property, value);

                var propertyName = property.Name;
                if (propertyName == "OrderNumber")
                {
                    // Runs after base.SetValue, so the lookup reads the order number that was just
                    // written.
                    SetValuesFromMLFB();
                }
            }
        }

        public override void UpdateVariantValues()
        {
            var variants = GetVariants();
            var orderNumberProperty = ParameterSetProperties.Get<IProperty>("OrderNumber");
            // The order number is kept only if it equals the Sn of a variant matching the current
            // three settings. Otherwise it is replaced, bypassing SetValue, by the first matching
            // variant's Sn or, when none match, by the entry for the fixed serial prefix.
            if(variants.All(x => x.Sn != orderNumberProperty.Value.ToString()))
            {
                var variant = variants.FirstOrDefault() ?? Variants.GetFromSerialNumber("7G7A");
                orderNumberProperty.SetValueRaw(variant.Sn);
            }
        }

        #endregion

        /// <summary>
        /// The three property values are read when this is called; the returned sequence filters
        /// the variant table lazily on each enumeration.
        /// </summary>
        private IEnumerable<PAC1500Variant> GetVariants()
        {
            return Variants.GetVariants(
                ParameterSetProperties.Get<IProperty>("ConnectionType").Value.ToInt(),
                ParameterSetProperties.Get<IProperty>("MID").Value.ToInt(),
                ParameterSetProperties.Get<IProperty>("TariffCount").Value.ToInt());
        }

        private void SetValuesFromMLFB()
        {
            // Looks up the variant whose Sn matches the start of the order number and, if one
            // exists, copies its phases, MID and tariff into the matching properties; an unknown
            // order number leaves everything unchanged.
            var mlfbProperty = ParameterSetProperties.Get<IProperty>("OrderNumber");
            var mlfb = mlfbProperty.Value.ToString();
            var variant = Variants.GetFromSerialNumber(mlfbProperty.Value.ToString());
            if(variant != null)
            {
                ParameterSetProperties.Get<IProperty>("ConnectionType").SetValue(variant.Phases);
                ParameterSetProperties.Get<IProperty>("MID").SetValue(variant.Mid);
                ParameterSetProperties.Get<IProperty>("TariffCount").SetValue(variant.Tariff);
                // Writes the order number captured at entry back without SetValue, so the property
                // ends with that value whatever the three writes above did to it.
                mlfbProperty.SetValueRaw(mlfb);
            }
        }

        #region Transport values conversion

        public override BaudRate BaudrateFromTransportValue(ushort[] value)
        {
            // Only the first register is read, and it holds the rate in baud: 9600 maps to
            // BaudRate9600, and any unlisted value yields BaudRate.Empty instead of an error.
            switch (value[0])
            {
                case 1200:
                    return BaudRate.BaudRate1200;
                case 2400:
                    return BaudRate.BaudRate2400;
                case 4800:
                    return BaudRate.BaudRate4800;
                case 9600:
                    return BaudRate.BaudRate9600;
                case 19200:
                    return BaudRate.BaudRate19200;
                case 38400:
                    return BaudRate.BaudRate38400;
                default:
                    return BaudRate.Empty;
            }
        }

        public override ushort[] BaudrateToTransportValue(BaudRate baudRate)
        {
            // Unlike the reverse conversion, an unsupported rate throws instead of mapping to a
            // default.
            switch (baudRate.ToValue())
            {
                case 1200:
                case 2400:
                case 4800:
                case 9600:
                case 19200:
                case 38400:
                    return Siemens.Automation.PMC.Business.Properties.TypeConverters.TransportValueConverter.Int32ToTransportValue(baudRate.ToValue());
                default:
                    throw new Exception("Unknown baudrate: " + baudRate);
            }
        }

        public override Format BitSettingsFromTransportValue(ushort[] value)
        {
            // value[0] selects the parity (0 none, 1 even, 2 odd) and value[1] the stop bits, so {
            // 1, 2 } gives Format8E2.
            switch (value[0])
            {
                case 0:
                    if (value[1] == 1)
                        return Format.Format8N1;
                    if (value[1] == 2)
                        return Format.Format8N2;
                    break;
                case 1:
                    if (value[1] == 1)
                        return Format.Format8E1;
                    if (value[1] == 2)
                        return Format.Format8E2;
                    break;
                case 2:
                    if (value[1] == 1)
                        return Format.Format8O1;
                    if (value[1] == 2)
                        return Format.Format8O2;
                    break;
            }

            // Any other combination, including a known parity with stop bits other than 1 or 2, is
            // logged and read as 8N1.
            s_Logger.ErrorFormat("Unknown bitsettings: {0}/{1}, using 8N1", value[0], value[1]);
            return Format.Format8N1;
        }

        public override ushort[] BitSettingsToTransportValue(Format format)
        {
            // Inverse of BitSettingsFromTransportValue: the display string 8O1 becomes { 2, 1 },
            // and an unknown format is logged and sent as the 8N1 pair { 0, 1 }.
            switch (format.ToDisplayString())
            {
                case "8N1":
                    return new ushort[] { 0, 1 };
                case "8N2":
                    return new ushort[] { 0, 2 };
                case "8O1":
                    return new ushort[] { 2, 1 };
                case "8O2":
                    return new ushort[] { 2, 2 };
                case "8E1":
                    return new ushort[] { 1, 1 };
                case "8E2":
                    return new ushort[] { 1, 2 };
                default:
                    s_Logger.ErrorFormat("Unknown bitsettings format: {0}, using 8N1", format);
                    return new ushort[] { 0, 1 };
            }
        }

        public override SerialProtocolType SerialProtocolFromInt(int value)
        {
            switch (value)
            {
                case 0:
                    return SerialProtocolType.ModbusRTU;
                case 1:
                    return SerialProtocolType.ModbusAscii;
                default:
                    // Values other than 0 and 1 are cast straight to the enum, so they pass
                    // through even if they name no member.
                    return (SerialProtocolType)value;
            }
        }

        public override int SerialProtocolToInt(SerialProtocolType serialProtocolType)
        {
            // Only the two Modbus variants have a device code; any other protocol throws.
            switch (serialProtocolType)
            {
                case SerialProtocolType.ModbusRTU:
                    return 0;
                case SerialProtocolType.ModbusAscii:
                    return 1;
                default:
                    throw new ArgumentOutOfRangeException("serialProtocolType");
            }
        } 

        #endregion
    }
}
