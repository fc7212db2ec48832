/*
 * Holds the device type's parameter data and its per-instance services. The static constructor
 * loads the parameter set and dependencies for the current language on a background task. It also
 * registers a factory that builds new devices from that set. The static ParameterSet and
 * ParameterDependencies read the task's Result, so the first access waits until loading finishes.
 * IsParameterSetLoaded checks without waiting. The language drop-down is built from the device's
 * own language properties. The standard action comes from DependencyLookup, with a fallback.
 */
using System;
using System.Threading.Tasks;
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices.PAC1020 {
    public class PAC1020Device : Device, IPacFirmwareCheckerProvider, ICloudDataProvider {
        /// <summary>
        /// A single task shared by all instances; Item1 is the parameter set and Item2 the
        /// dependencies.
        /// </summary>
        private static readonly Task<Tuple<ParameterSet, ParameterDependencies>> m_ParameterTask;
        /// <summary>
        /// Created on first read of CloudData.
        /// </summary>
        private ICloudData m_CloudData;

        internal static ParameterDependencies ParameterDependencies => m_ParameterTask.Result.Item2;

        public static new ParameterSet ParameterSet => m_ParameterTask.Result.Item1;

        [UsedImplicitly]
        public static bool IsParameterSetLoaded => m_ParameterTask.IsCompleted;

        internal override IParameterSetItem LastConfigProperty => ParameterSetProperties.Get("BasicSettings");

        public ICloudData CloudData {
            get {
                return m_CloudData ?? (m_CloudData = new CloudData());
            }
        }

        /// <summary>
        /// Each read returns a new checker.
        /// </summary>
        public PacFirmwareChecker FirmwareChecker => new PacFirmwareChecker();

        [UsedImplicitly]
        public static void Initialize() {
        }

        static PAC1020Device() {
            // The language is read once, so the background load uses the language current when the
            // type was first used.
            var language = Languages.GetCurrentLanguage();
            m_ParameterTask = Task<Tuple<ParameterSet, ParameterDependencies>>.Factory.StartNew(() => InitializeParameterData(language, "PAC1020"));
            // The factory reads ParameterSet, so creating a device blocks until the load task
            // completes.
            DeviceFactory.Add(TypeId.PAC1020, () => {
                var devTmp = new PAC1020Device();
                devTmp.InitializeNewDevice(ParameterSet);
                return devTmp;
            });
        }

        public static new PAC1020Device NewItem() {
            return DeviceFactory.GetNewItem<PAC1020Device>();
        }

        internal override IDropDownList GetFilteredDropDownCollection(IProperty property) {
            string dropdownName = property.DropDownListName;
            if (dropdownName == "Language") {
                var stringList = new System.Collections.Generic.List<string>();
                // The count comes from the property's text; with 3, the entries
                // Language_LanguageId_0 to Language_LanguageId_2 are listed, and non-integer text
                // makes int.Parse throw.
                int  numberOfLanguages       = int.Parse(ParameterSetProperties.GetByCompareId<IProperty>("Language_NumberOfLanguages").ToString());
                for (int index = 0; index < numberOfLanguages; ++index) {
                    stringList.Add(ParameterSetProperties.GetByCompareId<IProperty>($"Language_LanguageId_{index}").Value.ToString());
                }
                return DropDownListInstance.Create(property, stringList);
            }
            return base.GetFilteredDropDownCollection(property);
        }

        internal override ParameterDependencies GetParameterDependencies() {
            return ParameterDependencies;
        }

        public override ParameterSet GetParameterSet() {
            return ParameterSet;
        }

        public override DeviceAction GetStandardDeviceAction() {
            // When the lookup returns null or something that is not a DeviceAction, a new
            // PAC1020DeviceAction named "Standard" is used.
            return ((DependencyLookup.Get("StandardDeviceActionPac3100", new object[1] {this}) as DeviceAction) ?? new PAC1020DeviceAction(this, "Standard"));
        }
    }
}
