/*
 * Models one family of circuit breakers on top of the shared breaker base class: it supplies the
 * parameter set, the mappings between transport values and communication settings, and the
 * order-number (MLFB) logic. A background task started by the static constructor loads the
 * parameter set, its dependencies and the variants table, and the static accessors block on that
 * task. Each device instance keeps its MLFB property and the fields encoded in it in step in both
 * directions through its MLFB provider. After a change, the variants table, keyed by ETU type,
 * updates visibility, editability and limits.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;

using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WL10
{
    /// <summary>
    /// A single static parameter set and one cached list of order numbers are shared by every
    /// instance of this device type.
    /// </summary>
    public class Sentron3WL10Device : BreakerDevice, IMLFBProvider
    {
        [DebuggerDisplay("MLFB = {MLFB}")]
        public class Sentron3WLMLFB : IMLFB
        {
            public string MLFB { get; set; }
        }

        // Task to initialize the parameter set with all properties
        static readonly System.Threading.Tasks.Task<System.Tuple<ParameterSet, ParameterDependencies>>         m_ParameterTask;

        /// <summary>
        /// Filled lazily on first read from CreateMLFBs and stored in a static field, so the
        /// provider of the first instance that reads it decides the list for all instances.
        /// </summary>
        protected virtual IEnumerable<IMLFB> MLFBs
        {
            get
            {
                return m_mlfbs ?? (m_mlfbs = CreateMLFBs().ToList());
            }
        }
        static List<IMLFB> m_mlfbs;

        /// <summary>
        /// Reading this blocks until the background load finishes and rethrows any exception from
        /// that load.
        /// </summary>
        internal static ParameterDependencies ParameterDependencies
        {
            get { return m_ParameterTask.Result.Item2; }
        }

        public static ParameterSet ParameterSet
        {
            get { return m_ParameterTask.Result.Item1; }
        }

        /// <summary>
        /// Lets callers check whether the background load has finished without blocking on it.
        /// </summary>
        [UsedImplicitly]
        public static bool IsParameterSetLoaded
        {
            get
            {
                return m_ParameterTask.IsCompleted;
            }
        }

        internal override IParameterSetItem LastConfigProperty
        {
            get { return ParameterSetProperties.Get<IParameterSetItem>("SlotIOM040");}
        }


        public IEnumerable<IMLFB> Variants
        {
            get { return MLFBs; }
        }

        internal virtual string MLFBStartString
        {
            get { return "3WL10"; }
        }

        public ISentron3WL10MLFBProvider MLFBProvider { get; protected set; }

        /// <summary>
        /// The body is empty, but calling any static member makes the static constructor run, which
        /// starts the load and registers the factory.
        /// </summary>
        [UsedImplicitly]
        public static void Initialize()
        {
        }

        /// <summary>
        /// The language is read here on the calling thread and captured by the lambda, rather than
        /// read inside the task.
        /// </summary>
        static Sentron3WL10Device()
        {
            var language = Languages.GetCurrentLanguage();

            m_ParameterTask
                = System.Threading.Tasks.Task<System.Tuple<ParameterSet, ParameterDependencies>>.Factory.StartNew(
                    () =>
                    {
                        var result = InitializeParameterData(language, "Sentron3WL10");
                        InitializeParameterSetSentron3WL10(result.Item1);
                        // The variants file is looked up next to the parameter set file, or in the
                        // current directory when that path has no directory part.
                        Sentron3WL10Variants.Load(System.IO.Path.Combine((System.IO.Path.GetDirectoryName(result.Item1.FileName) ?? "."), "Sentron3WL10Variants.xml"));
                        return result;
                    }
                );

            // The factory builds the instance in this order: parameter set first, then visibility
            // and limits from the ETU type, then the MLFB provider. The provider must be set
            // before any MLFB method runs.
            DeviceFactory.Add(TypeId.Sentron3WL10, () =>
            {
                var parameterSet = new Sentron3WL10Device();
                parameterSet.InitializeNewDevice(ParameterSet);
                parameterSet.OverSerialGateway = false;
                parameterSet.SetValuesFromVariables();
                parameterSet.MLFBProvider = new Sentron3WL10MLFBProvider();
                parameterSet.IdentityChecker = new PeriodicalIdentityChecker3WL10(parameterSet);
                return parameterSet;
            });
        }

        protected static void InitializeParameterSetSentron3WL10(ParameterSet p)
        {
           // With the toggle off, the slot is pinned to 0 (default 0, maximum 0, read-only) and
           // hidden from view.
           if(!FeatureToggle.Enable3WL10ProfibusModule.IsActive)
           {
               var property = (Property)(object)p.DictionaryProperties["ProfibusSlot"];
               property.Default = "0";
               property.MaxValue = 0;
               property.ReadOnly = true;
               property.Visible = false;
               property.Hidden = true;

               var propertyCategory = (Category)(object)p.DictionaryProperties["SlotProfiBus"];
               propertyCategory.Hidden = true; //this one hide the property in the Hide parameterset list
               propertyCategory.Visible = false; //this one stops showing the Category in the GWAT
           }
        }

        public static Sentron3WL10Device NewItem()
        {
            return DeviceFactory.GetNewItem<Sentron3WL10Device>();
        }

        internal override ParameterDependencies GetParameterDependencies()
        {
            return ParameterDependencies;
        }

        public override ParameterSet GetParameterSet()
        {
            return ParameterSet;
        }

        public override DeviceAction GetStandardDeviceAction()
        {
            // A device action registered under this key takes precedence. Casting to object makes
            // the null test a plain reference check that skips any overloaded operator.
            var result = DependencyLookup.Get("StandardDeviceActionSentron3WL10", this) as DeviceAction;
            if ((object)result != null) { return result; }
            return new Sentron3WL10DeviceAction(this, "Standard");
        }

        /// <summary>
        /// Decodes the register value: 0 gives 9600, 1 gives 19200 and 2 gives 38400. Any other
        /// value throws.
        /// </summary>
        public override BaudRate BaudrateFromTransportValue(ushort[] value)
        {
            var transportValue = TransportValueConverter.TransportValueToInt16(value);
            switch (transportValue)
            {
                case 0:
                    return BaudRate.BaudRate9600;
                case 1:
                    return BaudRate.BaudRate19200;
                case 2:
                    return BaudRate.BaudRate38400;
                default:
                    throw new Exception("Unknown baudrate: " + transportValue);
            }
        }

        /// <summary>
        /// This is the inverse of BaudrateFromTransportValue, keyed on the numeric rate. For
        /// example, 38400 encodes as 2.
        /// </summary>
        public override ushort[] BaudrateToTransportValue(BaudRate baudRate)
        {
            short result;
            switch (baudRate.ToValue())
            {
                case 9600:
                    result = 0;
                    break;

                case 19200:
                    result = 1;
                    break;

                case 38400:
                    result = 2;
                    break;

                default:
                    throw new Exception("Unknown baudrate: " + baudRate);
            }
            return TransportValueConverter.Int16ToTransportValue(result);
        }

        /// <summary>
        /// Decodes the frame format: 0 gives 8E1, 1 gives 8O1, 2 gives 8N2 and 3 gives 8N1. Any
        /// other value throws.
        /// </summary>
        public override Format BitSettingsFromTransportValue(ushort[] value)
        {
            var transportValue = TransportValueConverter.TransportValueToInt16(value);
            switch (transportValue)
            {
                case 0:
                    return Format.Format8E1;
                case 1:
                    return Format.Format8O1;
                case 2:
                    return Format.Format8N2;
                case 3:
                    return Format.Format8N1;
                default:
                    throw new Exception("Unknown bitsettings: " + transportValue);
            }
        }

        /// <summary>
        /// Matches on the display string, so a format whose text is not one of the four listed
        /// throws.
        /// </summary>
        public override ushort[] BitSettingsToTransportValue(Format format)
        {
            short result = 0;
            switch (format.ToDisplayString())
            {
                case "8E1":
                    result = 0;
                    break;
                case "8O1":
                    result = 1;
                    break;
                case "8N2":
                    result = 2;
                    break;
                case "8N1":
                    result = 3;
                    break;
                default:
                    throw new Exception("Unknown bitsettings: " + format.ToDisplayString());
            }
            return TransportValueConverter.Int16ToTransportValue(result);
        }

        /// <summary>
        /// Copies the TCP settings from the device handle and turns the gateway and subnet mask
        /// into strings.
        /// </summary>
        public override EthernetInterface GetEthernetInterface()
        {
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

        public override void AdjustProperty(IParameterSetItem item)
        {
            base.AdjustProperty(item);

            // Rederives the fields encoded in the order number whenever the MLFB item itself is
            // adjusted.
            if (@item.Name == "MLFB")
            {
                SetValuesFromMLFB();
            }
        }

        internal override void SetValue(IProperty @property, object value)
        {
            // The using block closes the update scope after all dependent updates have run, even
            // if one of them throws.
            using (BeginUpdate())
            {
                base.SetValue(@property, value);
                switch (@property.Name)
                {
                    // A change to any of these fields rebuilds the order number. The ETU type and
                    // the MLFB also refresh visibility and limits, then adjust the parameters.
                    case "InMax":
                    case "Aic":
                    case "UsedPoleNumber":
                    case "PolesOrder":
                    case "DrawOut":
                        SetMLFBFromParameterSet();
                        break;
                    case "EtuType":
                        SetMLFBFromParameterSet();
                        SetValuesFromVariables();
                        AdjustParameter();
                        break;
                    case "MLFB":
                        SetValuesFromMLFB();
                        SetValuesFromVariables();
                        AdjustParameter();
                        break;
                }
            }
        }

        /// <summary>
        /// When there is no handle, or the interface is TCP, the address is returned unchanged. On
        /// any other interface it is offset by 4000, so 100 becomes 4100.
        /// </summary>
        public override ushort GetRegisterAddress(IRegisterAddress registerAddress)
        {
            if (Handle == null || Handle.Communication.DeviceInterface == DeviceInterfaceEnum.Tcp)
                return registerAddress.RegisterAddress;

            return (ushort)(registerAddress.RegisterAddress + 4000);
        }

        /// <summary>
        /// Search the list of mlfbs for the first element, witch fit to the new mlfb start.
        /// Example for this method: 
        /// Only the Etu part will change on the mlfb (because this parameter should not
        /// be configurable on the Device Settings window).
        /// The method will try to find a correct mlfb from the list.
        /// </summary>
        /// <param name="newMLFBStart">Part if the mlfb to smearch for.</param>
        /// <returns>full mlfb if found, otherwise null.</returns>
        public string GetFirstMlfb(string newMLFBStart)
        {
            // Returns the first match in list order. An empty prefix matches the first entry.
            var result = MLFBs.FirstOrDefault(x => x.MLFB.StartsWith(newMLFBStart));

            return (result != null) ? result.MLFB : null;
        }
        /// <summary>
        /// Builds the order number in the same layout as CreateMLFBs: base, rated-current part,
        /// "-", then the AIC, measuring-function, ETU and poles characters. The stored MLFB is left
        /// unchanged when it is empty or when any part cannot be resolved.
        /// </summary>
        public void SetMLFBFromParameterSet()
        {
            var inmax = ParameterSetProperties.Get<IProperty>("InMax").Value.ToInt();
            var etuType = ParameterSetProperties.Get<IProperty>("EtuType").Value.ToInt();
            var aic = ParameterSetProperties.Get<IProperty>("Aic").Value.ToInt();
            var poleNo = ParameterSetProperties.Get<IProperty>("UsedPoleNumber").Value.ToInt();
            var polesOrder = ParameterSetProperties.Get<IProperty>("PolesOrder").Value.ToInt();
            var drawOut = ParameterSetProperties.Get<IProperty>("DrawOut").Value.ToInt();
            var mlfb = ParameterSetProperties.Get<IProperty>("MLFB").Value.ToString();

            if (string.IsNullOrEmpty(mlfb)) return;

            var newMlfb = MLFBProvider.GetMlfbBase();

            // The provider signals that it cannot resolve a part with an empty string for the
            // current part and with a space character for each of the single-character parts
            // below.
            var inpart = MLFBProvider.GetInFromValue(inmax);
            if (string.IsNullOrEmpty(inpart)) return;
            newMlfb += inpart;
            newMlfb += "-";

            var aicpart = MLFBProvider.GetAicFromValue(aic);
            if (aicpart == ' ') return;
            newMlfb += aicpart;

            // The measuring function is not a separate field. It is read back from the current
            // order number together with the ETU type.
            var measurfuncpart = MLFBProvider.GetMeasuringFuncFromMlfb(mlfb, etuType);
            if (measurfuncpart == ' ') return;
            newMlfb += measurfuncpart;

            var eturpart = MLFBProvider.GetEtuTypeFromValue(etuType);
            if (eturpart == ' ') return;
            newMlfb += eturpart;

            var polespart = MLFBProvider.GetPolesFromValues(poleNo, polesOrder, drawOut);
            if (polespart == ' ') return;
            newMlfb += polespart;

            ParameterSetProperties.Get<IProperty>("MLFB").SetValueRaw(newMlfb);
        }

        /// <summary>
        /// The reverse of SetMLFBFromParameterSet: it splits the stored order number into its
        /// fields, writes them raw, then refreshes visibility and limits.
        /// </summary>
        protected void SetValuesFromMLFB()
        {
            var mlfb = ParameterSetProperties.Get<IProperty>("MLFB").Value.ToString();

            if (string.IsNullOrEmpty(mlfb)) return;

            var etuType = MLFBProvider.GetEtuTypeFromMlfb(mlfb);
            var inmax = MLFBProvider.GetInFromMlfb(mlfb);
            var poles = MLFBProvider.GetPolesFromMlfb(mlfb);
            var polesOrder = MLFBProvider.GetPolesOrderFromMlfb(mlfb);
            var aic = MLFBProvider.GetAicFromMlfb(mlfb);
            var drawout = MLFBProvider.GetDrawOutFromMlfb(mlfb);

            ParameterSetProperties.Get<IProperty>("EtuType").SetValueRaw(etuType);
            ParameterSetProperties.Get<IProperty>("InMax").SetValueRaw(inmax);
            ParameterSetProperties.Get<IProperty>("UsedPoleNumber").SetValueRaw(poles);
            ParameterSetProperties.Get<IProperty>("PolesOrder").SetValueRaw(polesOrder);
            ParameterSetProperties.Get<IProperty>("Aic").SetValueRaw(aic);
            ParameterSetProperties.Get<IProperty>("DrawOut").SetValueRaw(drawout);

            SetValuesFromVariables();
        }

        /// <summary>
        /// Properties get their visibility, editability and limits updated. Channels get only
        /// visibility and editability.
        /// </summary>
        protected void SetValuesFromVariables()
        {
            var etuType = ParameterSetProperties.Get<IProperty>("EtuType").ToString();

            foreach (var item in ParameterSetProperties.GetAll<IParameterSetItem>())
            {
                Sentron3WL10Variants.UpdateVisible(etuType, item);
                // Properties whose names begin with this prefix keep their editability and are
                // updated only for visibility and limits.
                if (!item.Name.StartsWith("L_CONFIGURATION_"))
                {
                    Sentron3WL10Variants.UpdateEditable(etuType, item);
                }
                Sentron3WL10Variants.UpdateMinMax(etuType, item);
            }
            foreach (var item in ParameterSetChannels.GetAll<IParameterSetItem>())
            {
                Sentron3WL10Variants.UpdateVisible(etuType, item);
                Sentron3WL10Variants.UpdateEditable(etuType, item);
            }
        }

        /// <summary>
        /// Returns false until an instance has filled the cache by reading MLFBs or Variants.
        /// </summary>
        public static bool CheckMLFB(string mlfb)
        {
            return m_mlfbs != null && m_mlfbs.Any(x => x.MLFB == mlfb);
        }

        /// <summary>
        /// Enumerates every combination of the listed codes: 4 × 3 × 7 × 5 × 6 = 2520 strings. The
        /// first is the base followed by "06-1xB0".
        /// </summary>
        protected virtual IEnumerable<IMLFB> CreateMLFBs()
        {
            var mlfb = MLFBProvider.GetMlfbBase();

            //implement the mlfb extractor - manually, because there are 
            //invalid ones.
            foreach (var iec in new[] { "06", "08", "10", "12" })
            {
                foreach (var breakingCap in new[] { "1", "2", "3" })
                {
                    foreach (var measuringFunc in new[] { "x", "A", "B", "C", "D", "E", "F" })
                    {

                        foreach (var etu in new[] { "B", "C", "D", "E", "F" })
                        {
                            foreach (var m in new[] { "0", "1", "2", "3", "4", "5" })
                            {
                                // Each string is the base, the two-digit code, '-' and then four
                                // single characters, in the same positions SetMLFBFromParameterSet
                                // writes.
                                var variant = new Sentron3WLMLFB
                                {
                                    MLFB = mlfb + iec + '-' + breakingCap + measuringFunc + etu + m,
                                };

                                yield return variant;
                            }
                        }
                    }
                }
            }
        } 
    }
}
