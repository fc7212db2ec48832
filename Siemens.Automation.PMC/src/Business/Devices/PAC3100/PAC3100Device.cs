/*
 * Defines the PAC3100 device type and its shared parameter data. The static constructor starts one
 * background task that loads the parameter set and its dependencies for the language current at
 * that moment. It also registers a factory with DeviceFactory. ParameterSet and
 * ParameterDependencies block on the task's Result until loading finishes, so the first device
 * created may wait. The language drop-down is built from values the device holds, and other lists
 * use the base behaviour.
 */
namespace Siemens.Automation.PMC.Business.Devices.PAC3100
{
    using System;
    using System.Collections.Generic;
    using Business.Properties;
    using Devices;
    using ParameterSet = Business.Properties.ParameterSet;
    using System.Threading.Tasks;
    using Annotations;
    using PMC.Utils;

    public class PAC3100Device:Device, IPacFirmwareCheckerProvider, ICloudDataProvider
    {
        /// <summary>
        /// This task is shared by all instances. If loading fails, every later read of Result
        /// throws an AggregateException.
        /// </summary>
        private static readonly Task<Tuple<ParameterSet, ParameterDependencies>> m_ParameterTask;

        static PAC3100Device()
        {
            // The language is captured once, when the type is initialized, so a later language
            // change does not reload the data.
            var language = Languages.GetCurrentLanguage();

            m_ParameterTask = Task.Factory.StartNew(() => ProjectItem.InitializeParameterData(language, "PAC3100"));

            // Creating a device through the factory reads ParameterSet, which waits for the load
            // task.
            DeviceFactory.Add(TypeId.PAC3100, () => { var pac = new PAC3100Device(); pac.InitializeNewDevice(ParameterSet); return pac; });
        }

        /// <summary>
        /// Result blocks the calling thread until the load task finishes.
        /// </summary>
        internal static ParameterDependencies ParameterDependencies { get { return m_ParameterTask.Result.Item2; } } 

        public static ParameterSet ParameterSet { get { return m_ParameterTask.Result.Item1; } }

        [UsedImplicitly]
        public static bool IsParameterSetLoaded { get { return m_ParameterTask.IsCompleted; } }

        internal override Business.Properties.IParameterSetItem LastConfigProperty { get { return ParameterSetProperties.Get("BasicSettings"); } }

        /// <summary>
        /// Init entry point
        /// </summary>
        [UsedImplicitly]
        public static void Initialize() { }

        /// <summary>
        /// Factory method for creating a new item.
        /// </summary>
        /// <returns>The new item.</returns>
        public static PAC3100Device NewItem()
        { return DeviceFactory.GetNewItem<PAC3100Device>(); }

        internal override IDropDownList GetFilteredDropDownCollection(IProperty property)
        {
            var ddlName = property.DropDownListName;

            if (ddlName == "Language")
            {
                // The count is parsed from the device's own value and throws FormatException if
                // that value is not numeric. For example, 3 gives the entries at indices 0 to 2.
                int count = int.Parse(ParameterSetProperties.GetByCompareId<IProperty>("Language_NumberOfLanguages").Value.ToString());
                var list = new List<string>(count);

                for (int i = 0; i < count; i++)
                {
                    // Index 0 looks up the property Language_LanguageId_0.
                    list.Add(ParameterSetProperties.GetByCompareId<IProperty>(string.Format("Language_LanguageId_{0}", i)).Value.ToString());
                }

                return DropDownListInstance.Create(property, list);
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

        public override DeviceAction GetStandardDeviceAction()
        {
            // A registered lookup for this device takes precedence. The plain PAC3100 action is
            // used only when the lookup gives null or something that is not a DeviceAction.
            return DependencyLookup.Get("StandardDeviceActionPac3100", this) as DeviceAction ?? new PAC3100DeviceAction(this, "Standard");
        }

        /// <summary>
        /// Each access returns a new checker instance.
        /// </summary>
        public PacFirmwareChecker FirmwareChecker { get { return new PacFirmwareChecker(); } }

        /// <summary>
        /// The cloud data is created on first access and then reused for this device.
        /// </summary>
        public ICloudData CloudData { get { return m_CloudData ?? (m_CloudData = new CloudData()); } }
        private ICloudData m_CloudData;
    }
}
