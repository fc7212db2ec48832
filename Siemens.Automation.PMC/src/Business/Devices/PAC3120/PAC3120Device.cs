/*
 * Defines the PAC3120 device type. Its static constructor starts one background task that loads
 * the parameter set and its dependencies, and it registers a factory with DeviceFactory so that
 * NewItem yields an initialized device. The static accessors block on that task until loading
 * ends, while IsParameterSetLoaded lets callers poll without blocking. Each instance narrows the
 * language and pulse-divider drop-down lists using values already in its own parameter set.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices.PAC3120
{
    public class PAC3120Device : Device, IPacFirmwareCheckerProvider, ICloudDataProvider
    {
        /// <summary>
        /// Shared by all instances. It holds the parameter set and its dependencies as one result,
        /// so both always come from the same load.
        /// </summary>
        static readonly Task<Tuple<ParameterSet, ParameterDependencies>> m_ParameterTask;

        private ICloudData m_CloudData;

        internal static ParameterDependencies ParameterDependencies
        {
            // Reading Result blocks the caller until the background load finishes, and rethrows a
            // load failure wrapped in an AggregateException.
            get { return m_ParameterTask.Result.Item2; }
        }

        public static ParameterSet ParameterSet
        {
            get
            {
                return m_ParameterTask.Result.Item1;
            }
        }
        [UsedImplicitly]
        public static bool IsParameterSetLoaded
        {
            // Does not block. It also returns true when the load ended in failure, because
            // IsCompleted covers faulted tasks.
            get { return m_ParameterTask.IsCompleted; }
        }

        internal override IParameterSetItem LastConfigProperty
        {
            get
            {
                return ParameterSetProperties.Get(Params.BasicSettings);
            }
        }

        public PacFirmwareChecker FirmwareChecker
        {
            // Each read creates a new checker instead of caching one.
            get { return new PacFirmwareChecker(); }
        }

        public ICloudData CloudData
        {
            get
            {
                // The object is created on first access and then reused for the lifetime of this
                // device.
                if (m_CloudData == null)
                {
                    m_CloudData = new CloudData();
                }
               return m_CloudData;
            }
        }

        /// <summary>
        /// This method is mandatory, but it's not necessary have to do something 
        /// </summary>
        [UsedImplicitly]
        public static void Initialize()
        {
        }

        static PAC3120Device()
        {
            // The language is read before the task starts, so the parameter data are built for the
            // language that is active when the type is initialized.
            var currentLanguage = Languages.GetCurrentLanguage();
            
            m_ParameterTask = Task<Tuple<ParameterSet, ParameterDependencies>>.Factory.StartNew(() => ProjectItem.InitializeParameterData(currentLanguage, "PAC3120"));

            // The factory lambda reads ParameterSet, so creating the first device waits for the
            // background load if it is still running.
            DeviceFactory.Add(TypeId.PAC3120, () =>
            {
                var device = new PAC3120Device();
                device.InitializeNewDevice(ParameterSet);
                return device;
            });
        }

        public static PAC3120Device NewItem()
        {
            return DeviceFactory.GetNewItem<PAC3120Device>();
        }

        internal override IDropDownList GetFilteredDropDownCollection(IProperty property)
        {
            var name = property.DropDownListName;
            switch (name)
            {
                case Params.Language:

                    var supportedLanguages = new System.Collections.Generic.List<string>();
                    // The count is stored as a property value and parsed from its text. For
                    // example, a value of 3 makes the loop read Language_LanguageId_0 to
                    // Language_LanguageId_2 and offer those three IDs.
                    var numberofLanguages = int.Parse(ParameterSetProperties.GetByCompareId<IProperty>(Params.Language_NumberOfLanguages).Value.ToString());
                    for (int langcount=0; langcount < numberofLanguages; langcount++ )
                    {
                        supportedLanguages.Add(ParameterSetProperties.GetByCompareId<IProperty>(string.Format("Language_LanguageId_{0}", langcount)).Value.ToString());
                    }

                    return DropDownListInstance.Create(property, supportedLanguages);

                case Params.PulseDividerList:
                    String unitText = null;
                    // The unit comes from the unit or counter-source property of the same channel.
                    // For the digital inputs, 0 selects kwh and any other value selects kvarh.
                    switch (property.Name)
                    {
                        case "DigitalInputPulseDivider0.0":
                            var digInput00Unit = GetProperty<IDeviceProperty>("DigitalInputPulseUnit0.0");
                            unitText = digInput00Unit.Value.ToInt() == 0 ? "kwh" : "kvarh";
                            break;

                        case "DigitalInputPulseDivider0.1":
                            var digInput01Unit = GetProperty<IDeviceProperty>("DigitalInputPulseUnit0.1");
                            unitText = digInput01Unit.Value.ToInt() == 0 ? "kwh" : "kvarh";
                            break;

                        case "DigitalOutputPulseDivider0.0":
                            var digOutput00Unit = GetProperty<IDeviceProperty>("DigitalOutputCounterSource0.0");
                            //0: active energy generator import, 1: active energy generator export, 2: reactive energy generator import, 3: reactive energy generator export
                            unitText = digOutput00Unit.Value.ToInt() < 2 ? "kwh" : "kvarh";
                            break;

                        case "DigitalOutputPulseDivider0.1":
                            var digOutput01Unit = GetProperty<IDeviceProperty>("DigitalOutputCounterSource0.1");
                            //0: active energy generator import, 1: active energy generator export, 2: reactive energy generator import, 3: reactive energy generator export
                            unitText = digOutput01Unit.Value.ToInt() < 2 ? "kwh" : "kvarh";
                            break;

                    }

                    // Any other property name leaves unitText null, so no filtering happens here
                    // and the base class builds the list.
                    if (!string.IsNullOrEmpty(unitText))
                    {
                        var items = property.DropDownCollection.GetAllItems();
                        // Keeps only items whose Name contains the unit text, compared ordinally
                        // and case-sensitively. For example, an input unit value of 1 leaves only
                        // the kvarh dividers.
                        return DropDownListInstance.Create(property, items.Where(item => item.Name.Contains(unitText)).Cast<DropDownListItem>(), null);
                    }

                    break;
            }
            return base.GetFilteredDropDownCollection(property);
        }

        internal override ParameterDependencies GetParameterDependencies()
        {
            return ParameterDependencies;
        }

        /// <summary>
        /// Returns the parameter set for the device type
        /// </summary>
        /// <returns>parameter set</returns>
        public override ParameterSet GetParameterSet()
        {
            return ParameterSet;
        }

        public override DeviceAction GetStandardDeviceAction()
        {
            // If DependencyLookup returns a DeviceAction for "StandardDeviceAction" and this
            // device, that action is used. Any other result, null included, falls back to a new
            // PAC3120DeviceAction with the text "Standard".
            return DependencyLookup.Get("StandardDeviceAction", this) as DeviceAction ?? new PAC3120DeviceAction(this, "Standard");
        }

    }
}
