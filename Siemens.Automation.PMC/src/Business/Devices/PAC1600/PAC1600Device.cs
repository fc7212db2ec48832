/*
 * Models one metering device type for the configuration tool and keeps its variant order number
 * consistent with its phase, MID, tariff, transformer and meter-type settings. A static
 * constructor starts loading the parameter set, the variant table and the dependencies on a
 * background task, and registers a factory for new devices. The static accessors block on that
 * task until loading finishes. Changing the variant fills in the five settings from the variant
 * table, and changing any of those settings looks up a matching variant and writes all six back.
 * The other members translate serial settings, protocol codes and timestamps between device
 * register values and the program's enum types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices.PAC1600
{
    public class PAC1600Device : Device, ICloudDataProvider
    {
        /// <summary>
        /// Loaded once for the whole type; its Result supplies the parameter set, variant table and
        /// dependencies to every instance.
        /// </summary>
        private static readonly Task<Tuple<ParameterSet, PAC1600Variants, ParameterDependencies>> m_ParameterTask;

        private ICloudData m_CloudData;

        /// <summary>
        /// Reading Result blocks the caller until the background load completes, and rethrows any
        /// load failure wrapped in an AggregateException.
        /// </summary>
        internal static ParameterDependencies ParameterDependencies => m_ParameterTask.Result.Item3;

        public static ParameterSet ParameterSet => m_ParameterTask.Result.Item1;

        internal static PAC1600Variants Variants => m_ParameterTask.Result.Item2;

        /// <summary>
        /// Lets callers check whether loading has finished without blocking, unlike the accessors
        /// above.
        /// </summary>
        [UsedImplicitly]
        public static bool IsParameterSetLoaded => m_ParameterTask.IsCompleted;

        internal override IParameterSetItem LastConfigProperty => ParameterSetProperties.Get("SystemRatings");
        
        /// <summary>
        /// Only the three listed order numbers report support; any other variant string returns
        /// false.
        /// </summary>
        public override bool IsLoadToDeiceSupported
        {
            get
            {
                var variantName = ParameterSetProperties.Get<IProperty>("Variant").Value.ToString();
                return variantName == "7KT1661" ||
                       variantName == "7KT1665" ||
                       variantName == "7KT1682";
            }
        }

        static PAC1600Device()
        {
            // The language is read here on the calling thread, before the task starts, so the
            // background load uses the language that was current when the type was initialised.
            var language = Languages.GetCurrentLanguage();

            m_ParameterTask = Task<Tuple<ParameterSet, PAC1600Variants, ParameterDependencies>>.Factory.StartNew(() =>
            {
                var parameter = ProjectItem.InitializeParameterData(language, "PAC1600");
                // The variant file is looked for in the same folder as the parameter file;
                // GetDirectoryName returns null for a root path, so "." is used then.
                var variants = PAC1600Variants.Load(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(parameter.Item1.FileName) ?? ".", @"PAC1600Variants.xml"));
                return Tuple.Create(parameter.Item1, variants, parameter.Item2);
            });
            
            // The factory reads ParameterSet, so creating the first device waits for the
            // background load if it is still running.
            DeviceFactory.Add(TypeId.PAC1600, () =>
            {
                var device = new PAC1600Device();
                // device create based on the parameter set (wait until loaded)
                device.InitializeNewDevice(ParameterSet);
                return device;
            });
        }

        /// <summary>
        /// This static method should cause the class consturctor to be executed and thus ensure the static
        /// constructor registers the device with the Device class.
        /// </summary>
        [UsedImplicitly]
        public static void Initialize()
        {
        }

        /// <summary>
        /// Returns a device built by the factory registered in the static constructor.
        /// </summary>
        public static PAC1600Device NewItem()
        {
            return DeviceFactory.GetNewItem<PAC1600Device>();
        }

        public override DeviceAction GetStandardDeviceAction()
        {
            // A StandardDeviceAction entry in the dependency lookup takes precedence; without one,
            // a new action named "Standard" is built for this device.
            return (DependencyLookup.Get("StandardDeviceAction", this) as DeviceAction) ?? (new PAC1600DeviceAction(this, "Standard"));
        }

        /// <summary>
        /// Prefers WiringMode and falls back to ConnectionType; a property that is missing or
        /// filtered out is skipped, and null comes back when both are.
        /// </summary>
        public override IProperty GetConnectorType()
        {
            var property = ParameterSetProperties.Get<IProperty>("WiringMode");

            if (property == null || property.Filtered())
            {
                property = ParameterSetProperties.Get<IProperty>("ConnectionType");
                if (property == null || property.Filtered())
                    return null;
            }

            return property;
        }

        internal override ParameterDependencies GetParameterDependencies()
        {
            return ParameterDependencies;
        }

        public override ParameterSet GetParameterSet()
        {
            return ParameterSet;
        }

        public override void AdjustProperty(IParameterSetItem item)
        {
            base.AdjustProperty(item);

            var key = item.Name;

            // Besides the base adjustment, a variant change refreshes the dependent settings, the
            // same as when the variant is set directly.
            if (key == "Variant")
            {
                SetValuesFromMLFB();
            }
        }

        internal override void SetValue(IProperty property, object value)
        {
            // The base set and every follow-up set below run in one update scope that ends when
            // the using block exits.
            using (this.BeginUpdate())
            {
                base.SetValue(property, value);

                switch (property.Name)
                {
                    case "Variant":
                        {
                            SetValuesFromMLFB();
                            break;
                        }
                    case "Phase":
                        {
                            // In each case below, the cascade is skipped when the passed object
                            // equals the stored value read as an int by Equals.
                            var phases = property.Value.ToInt();
                            if (value.Equals(phases))
                                break;

                            // A phase change keeps the current MID and passes -1 for tariff and
                            // transformer when looking for a matching variant.
                            UpdateValues(phases, ParameterSetProperties.Get<IProperty>("MID").Value.ToInt(), -1, -1);
                            break;
                        }
                    case "MID":
                        {
                            var mid = property.Value.ToInt();

                            if (value.Equals(mid))
                                break;

                            // A MID change is the only case that passes all four current criteria
                            // to the variant lookup.
                            UpdateValues(ParameterSetProperties.Get<IProperty>("Phase").Value.ToInt(), mid, ParameterSetProperties.Get<IProperty>("TariffCount").Value.ToInt(), ParameterSetProperties.Get<IProperty>("Transformator").Value.ToInt());
                            break;
                        }
                    case "TariffCount":
                        {
                            var tariff = property.Value.ToInt();

                            if (value.Equals(tariff))
                                break;

                            UpdateValues(-1, -1, tariff, -1);
                            break;
                        }
                    case "Transformator":
                        {
                            var transformator = property.Value.ToInt();

                            if (value.Equals(transformator))
                                break;

                            // A transformer change keeps the current MID but passes -1 for phases
                            // and tariff.
                            UpdateValues(-1, ParameterSetProperties.Get<IProperty>("MID").Value.ToInt(), -1, transformator);
                            break;
                        }
					case "MeterType":
						{
							var meterType = property.Value.ToInt();

							// A meter type change passes -1 for the other four criteria and only
							// the meter type.
							if (!value.Equals(meterType))
								UpdateValues(-1, -1, -1, -1, meterType);
							break;

						}
                }
            }
        }

        /// <summary>
        /// Copies the five settings of the variant whose order number matches the Variant property;
        /// if the table has no match, nothing changes.
        /// </summary>
        private void SetValuesFromMLFB()
        {
            var variantProperty = ParameterSetProperties.Get<IProperty>("Variant");
            var oldValue = variantProperty.Value.ToString();
            var variant = Variants.GetFromOrderNumber(variantProperty.Value.ToString());
            if (variant != null)
            {
                ParameterSetProperties.Get<IProperty>("Phase").SetValue(variant.Phases);
                ParameterSetProperties.Get<IProperty>("MID").SetValue(variant.Mid);
                ParameterSetProperties.Get<IProperty>("TariffCount").SetValue(variant.Tariff);
                ParameterSetProperties.Get<IProperty>("Transformator").SetValue(variant.Transformator);
                ParameterSetProperties.Get<IProperty>("MeterType").SetValue(variant.MeterType);

                // After the five sets, the Variant property is written back to its earlier order
                // number if it no longer holds it, so the caller's choice survives any change the
                // other sets made to it.
                if (!variantProperty.Value.Value.Equals(oldValue))
                    variantProperty.SetValue(oldValue);
            }
        }

        /// <summary>
        /// Each unspecified criterion defaults to -1. When no variant matches the given values, all
        /// six properties are left untouched.
        /// </summary>
        private void UpdateValues(int phases, int mid = -1, int tariff = -1, int transformator = -1, int meterType = -1)
        {
            var variant = Variants.GetVariantFromValues(phases, mid, tariff, transformator, meterType);
            if (variant == null)
            {
                return;
            }

            // The order number is written first, then each setting is written back from the
            // matched variant.
            ParameterSetProperties.Get<IProperty>("Variant").SetValue(variant.Mlfb);
            ParameterSetProperties.Get<IProperty>("Phase").SetValue(variant.Phases);
            ParameterSetProperties.Get<IProperty>("MID").SetValue(variant.Mid);
            ParameterSetProperties.Get<IProperty>("TariffCount").SetValue(variant.Tariff);
            ParameterSetProperties.Get<IProperty>("Transformator").SetValue(variant.Transformator);
            ParameterSetProperties.Get<IProperty>("MeterType").SetValue(variant.MeterType);
        }

        #region Transport Value Converter

        /// <summary>
        /// The register words are first turned into a 16-bit code, then mapped with
        /// BaudrateFromInt.
        /// </summary>
        public override BaudRate BaudrateFromTransportValue(ushort[] value)
        {
            var baudRate = TransportValueConverter.TransportValueToInt16(value);
            return BaudrateFromInt(baudRate);
        }

        /// <summary>
        /// Codes 0 to 7 run upward from 1200 to 115200 baud; for example, code 3 gives 9600. Any
        /// other code throws.
        /// </summary>
        public override BaudRate BaudrateFromInt(int baudRate)
        {
            switch (baudRate)
            {
                case 0:
                    return BaudRate.BaudRate1200;
                case 1:
                    return BaudRate.BaudRate2400;
                case 2:
                    return BaudRate.BaudRate4800;
                case 3:
                    return BaudRate.BaudRate9600;
                case 4:
                    return BaudRate.BaudRate19200;
                case 5:
                    return BaudRate.BaudRate38400;
                case 6:
                    return BaudRate.BaudRate57600;
                case 7:
                    return BaudRate.BaudRate115200;
                default:
                    throw new Exception("Unknown baudrate: " + baudRate);
            }
        }

        /// <summary>
        /// Code 0 means one stop bit and code 1 means two; other codes throw.
        /// </summary>
        public override System.IO.Ports.StopBits StopBitsFromInt(int bits)
        {
            switch (bits)
            {
                case 0:
                    return System.IO.Ports.StopBits.One;
                case 1:
                    return System.IO.Ports.StopBits.Two;
                default:
                    throw new Exception("Unknown stopbits: " + bits);
            }
        }

        /// <summary>
        /// This is the inverse of BaudrateFromInt: for example, 19200 baud becomes code 4 before it
        /// is packed into register words. Rates outside the eight listed ones throw.
        /// </summary>
        public override ushort[] BaudrateToTransportValue(BaudRate baudRate)
        {
            short value;

            switch (baudRate.ToValue())
            {
                case 1200:
                    value = 0;
                    break;
                case 2400:
                    value = 1;
                    break;
                case 4800:
                    value = 2;
                    break;
                case 9600:
                    value = 3;
                    break;
                case 19200:
                    value = 4;
                    break;
                case 38400:
                    value = 5;
                    break;
                case 57600:
                    value = 6;
                    break;
                case 115200:
                    value = 7;
                    break;
                default:
                    throw new Exception("Unknown baudrate: " + baudRate);
            }

            return TransportValueConverter.Int16ToTransportValue(value);
        }

        public override Format BitSettingsFromTransportValue(ushort[] value)
        {
            var bitSettings = TransportValueConverter.TransportValueToInt16(value);
            return BitSettingsFromInt(bitSettings);
        }

        /// <summary>
        /// Codes 0 to 4 are the one-stop-bit formats and codes 5 to 9 repeat the same data-bit and
        /// parity order with two stop bits; for example, 7 is 8E2.
        /// </summary>
        public override Format BitSettingsFromInt(int bitSettings)
        {
            switch (bitSettings)
            {
                case 0:
                    return Format.Format8N1;
                case 1:
                    return Format.Format8O1;
                case 2:
                    return Format.Format8E1;
                case 3:
                    return Format.Format7O1;
                case 4:
                    return Format.Format7E1;
                case 5:
                    return Format.Format8N2;
                case 6:
                    return Format.Format8O2;
                case 7:
                    return Format.Format8E2;
                case 8:
                    return Format.Format7O2;
                case 9:
                    return Format.Format7E2;
                default:
                    throw new Exception("Unknown bitsettings: " + bitSettings);
            }
        }

        public override ushort[] BitSettingsToTransportValue(Format format)
        {
            var value = (short)0;
            // Matches on the display string rather than the enum value, giving codes that mirror
            // BitSettingsFromInt; for example, "7E1" becomes 4.
            switch (format.ToDisplayString())
            {
                case "8N1":
                    value = 0;
                    break;
                case "8O1":
                    value = 1;
                    break;
                case "8E1":
                    value = 2;
                    break;
                case "7O1":
                    value = 3;
                    break;
                case "7E1":
                    value = 4;
                    break;
                case "8N2":
                    value = 5;
                    break;
                case "8O2":
                    value = 6;
                    break;
                case "8E2":
                    value = 7;
                    break;
                case "7O2":
                    value = 8;
                    break;
                case "7E2":
                    value = 9;
                    break;
                default:
                    throw new Exception("Unknown bitsettings: " + format);
            }

            return TransportValueConverter.Int16ToTransportValue(value);
        }

        public override SerialProtocolType SerialProtocolFromInt(int value)
        {
            // Both 0 and 2 decode to ModbusRTU, so a stored 2 is written back as 0 by
            // SerialProtocolToInt. Any other value is cast to the enum without a range check.
            switch (value)
            {
                case 0:
                    return SerialProtocolType.ModbusRTU;
                case 1:
                    return SerialProtocolType.ModbusAscii;
                case 2:
                    return SerialProtocolType.ModbusRTU;
                default:
                    return (SerialProtocolType)value;
            }
        }

        public override int SerialProtocolToInt(SerialProtocolType serialProtocolType)
        {
            // Only RTU and ASCII have codes; every other protocol throws
            // ArgumentOutOfRangeException.
            switch (serialProtocolType)
            {
                case SerialProtocolType.ModbusRTU:
                    return 0;
                case SerialProtocolType.ModbusAscii:
                    return 1;
                default:
                    throw new ArgumentOutOfRangeException(nameof(serialProtocolType));
            }
        }

        public override DateTime TransportValueToDateTime(ushort[] value)
        {
            // An all-zero array, and also an empty one, since All is true for it, means no
            // timestamp and yields DateTime.MinValue.
            if (value.All(x => x == 0))
                return DateTime.MinValue;

            // The first six words are read as year, month, day, hour, minute and second. Fewer
            // than six words throw IndexOutOfRangeException, and out-of-range parts such as month
            // 13 make the DateTime constructor throw.
            return new DateTime(value[0], value[1], value[2], value[3], value[4], value[5]);
        }

        #endregion

        #region Interface Support

        public override EthernetInterface GetEthernetInterface()
        {
            // Every field is copied from the TCP settings of the device handle; gateway and subnet
            // mask are turned into strings.
            return new EthernetInterface
            {
                DeviceName = Handle.Name,
                HostAddress = Handle.Communication.Tcp.HostAddress,
                Port = Handle.Communication.Tcp.Port,
                Gateway = Handle.Communication.Tcp.Gateway.ToString(),
                SubnetMask = Handle.Communication.Tcp.SubnetMask.ToString(),
                Protocol = Handle.Communication.Tcp.Protocol
            };
        }

        #endregion

        /// <summary>
        /// This is a lazy iterator, so the wait for the parameter set happens when enumeration
        /// starts, not when the method is called.
        /// </summary>
        public IEnumerable<string> GetDeviceOrderIDList()
        {
            var variantCollection = ParameterSet.GetDropDownCollection("VariantList");

            foreach (DropDownListItem deviceOrderId in variantCollection.GetAllItems())
            {
                yield return deviceOrderId.ValueMember;
            }
        }

        /// <summary>
        /// Returns the first port, checking COM1 before COM2, whose stop-bit property is not
        /// filtered out; when both are, it returns null.
        /// </summary>
        public string GetRelevantCOMPrefix(string variant)
        {
            if (!ParameterSetProperties.Get<IDeviceProperty>("COM1_StopBits").Filtered())
                return "COM1";

            if (!ParameterSetProperties.Get<IDeviceProperty>("COM2_StopBits").Filtered())
                return "COM2";

            return null;
        }

        public ICloudData CloudData
        {
            get
            {
                // Created on first access and then reused for the lifetime of this device.
                if (m_CloudData == null)
                {
                    m_CloudData = new CloudData();
                }
                return m_CloudData;
            }
        }
    }
}
