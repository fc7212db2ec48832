/*
 * Defines COM100 as a variant of the BDS device, registered under TypeId.COM100, with its own
 * class-wide parameter data loaded on a background task. The load reads the same BDS parameter
 * data as BDSDevice and then adjusts it for COM100 before the task completes, so code that reads
 * Result never sees the unadjusted set. The hiding static properties and the two overrides make
 * instance code on a COM100 device use this adjusted data rather than the BDSDevice data.
 */
using System;
using System.Threading.Tasks;
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business.Devices.BDS;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices.BDS
{
    public class COM100Device : BDSDevice
    {
        private static readonly Task<Tuple<ParameterSet, ParameterDependencies>> m_ParameterTask;

        internal static new ParameterDependencies ParameterDependencies
        {
            get { return m_ParameterTask.Result.Item2; }
        }

        public new static ParameterSet ParameterSet
        {
            get { return m_ParameterTask.Result.Item1; }
        }

        [UsedImplicitly]
        public new static bool IsParameterSetLoaded
        {
            get { return m_ParameterTask.IsCompleted; }
        }

        static COM100Device()
        {
            Language lang = Languages.GetCurrentLanguage();
            // The adjustment runs inside the task, so the set is changed before any caller can
            // obtain it through ParameterSet.
            m_ParameterTask = Task<Tuple<ParameterSet, ParameterDependencies>>.Factory.StartNew(() =>
                                                                                                {
                                                                                                    Tuple<ParameterSet, ParameterDependencies> parameterData = ProjectItem.InitializeParameterData(lang, "BDS");
                                                                                                    InitializeParameterSetCOM100(parameterData.Item1);
                                                                                                    return parameterData;
                                                                                                });
            // Inside this class, ParameterSet resolves to the COM100 property, so creating a
            // device waits for the adjusted set.
            Device.DeviceFactory.Add(TypeId.COM100, () =>
                                                    {
                                                        var tmp = new COM100Device();
                                                        tmp.InitializeNewDevice(ParameterSet);
                                                        return tmp;
                                                    });
        }
        /// <summary>
        /// Preinitialises the COM100 device class.
        /// </summary>
        [UsedImplicitly]
        public new static void Initialize()
        {
        }

        /// <summary>
        /// Reshapes the drop-downs for COM100. It hides the VariantList_1 and VariantList_2_UL
        /// entries and shows the COM100 variant entries. It hides firmware FW_1.0 and FW_2.0,
        /// defaults Name and DeviceType to COM100, and marks the LocalDeviceState channel category
        /// as internal. Every FindItemByName and dictionary lookup here expects its key to exist.
        /// </summary>
        private static void InitializeParameterSetCOM100(ParameterSet p)
        {
            var variantListParameter = (DropDownCollection) p.DictionaryDropDown["VariantList"];
            variantListParameter.FindItemByName("VariantList_1").Hidden = true;
            variantListParameter.FindItemByName("VariantList_2_UL").Hidden = true;
            variantListParameter.FindItemByName("VariantList_COM100_1").Hidden = false;
            variantListParameter.FindItemByName("VariantList_COM100_2_UL").Hidden = false;

            var firmwareListParameter = (DropDownCollection) p.DictionaryDropDown["FirmwareList"];
            firmwareListParameter.FindItemByName("FW_1.0").Hidden = true;
            firmwareListParameter.FindItemByName("FW_2.0").Hidden = true;

            ((Property) p.DictionaryProperties["Name"]).Default = "COM100";
            ((Property) p.DictionaryProperties["DeviceType"]).Default = "COM100";

            Property variantCOM100 = (Property) p.DictionaryProperties["Variant"];
            // The Variant default takes the value member of the VariantList_COM100_1 entry, not
            // its name.
            variantCOM100.Default = variantCOM100.DropDownCollection.FindItemByName("VariantList_COM100_1").ValueMember;

            ((Category) p.DictionaryChannels["LocalDeviceState"]).Internal = true;

        }
        public static COM100Device NewItem()
        {
            return DeviceFactory.GetNewItem<COM100Device>();
        }

        /// <summary>
        /// These overrides repeat the BDSDevice ones but bind to this class's hiding statics, so
        /// they return the COM100 data.
        /// </summary>
        internal override ParameterDependencies GetParameterDependencies()
        {
            return ParameterDependencies;
        }

        public override ParameterSet GetParameterSet()
        {
            return ParameterSet;
        }
    }
}
