/*
 * Configures a breaker device type that reuses the "3WL" parameter data with its own defaults and
 * filters. The static constructor captures the UI language and starts one background task. That
 * task loads the shared parameter data, rewrites defaults, hides entries and cockpits, loads the
 * variants file beside it, and returns set, variants and dependencies. The static properties block
 * on that task's Result. The constructor also registers a factory entry that builds devices from
 * the loaded set. Per device, the rating plug, Ue and switching capacity lists are narrowed by
 * frame size and variant expressions, and setting ETU or the ground-fault module updates the
 * other.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Common;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Utils;
using static Siemens.Automation.PMC.Business.Devices.Device;
using Siemens.Automation.PMC.Annotations;
using static Siemens.Automation.PMC.Business.Properties.IPropertyExtensions;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WL
{
    public class Sentron3WTDevice : Sentron3WLDevice
    {
        /// <summary>
        /// Reading this, BreakerVariants or ParameterDependencies blocks on the load task's Result
        /// until it finishes; if the load threw, the access rethrows it wrapped in an
        /// AggregateException.
        /// </summary>
        [UsedImplicitly]
        public static Properties.ParameterSet ParameterSet => m_ParameterTask.Result.Item1;

        internal static Sentron3WLVariants BreakerVariants => m_ParameterTask.Result.Item2;

        internal static ParameterDependencies ParameterDependencies => m_ParameterTask.Result.Item3;

        /// <summary>
        /// True once the task has ended in any state, including faulted, so on its own it does not
        /// mean the set is usable.
        /// </summary>
        [UsedImplicitly]
        public static bool IsParameterSetLoaded => m_ParameterTask.IsCompleted;

        private static readonly Task<Tuple<Properties.ParameterSet, Sentron3WLVariants, ParameterDependencies>> m_ParameterTask;

        static Sentron3WTDevice()
        {
            // Read on the thread that triggers the static constructor, before the task starts, so
            // the background load uses that thread's language.
            var currentLanguage = Languages.GetCurrentLanguage();
            m_ParameterTask = Task.Factory.StartNew(() =>
                {
                    var parameterData = InitializeParameterData(currentLanguage, "3WL");
                    InitializeParameterSet3WT(parameterData.Item1);
                    // The variants file is expected in the same folder as the parameter file; if
                    // GetDirectoryName returns null, the current directory "." is used.
                    var variants = Sentron3WLVariants.Load(Path.Combine(Path.GetDirectoryName(parameterData.Item1.FileName) ?? ".", "3WLVariants.xml"));
                    return Tuple.Create(parameterData.Item1, variants, parameterData.Item2);
                }
            );

            // Registered synchronously, so the factory entry exists while the load is still
            // running; building a device through it then waits on ParameterSet.
            DeviceFactory.Add(TypeId.Sentron3WT, () =>
            {
                Sentron3WTDevice device = new Sentron3WTDevice();
                device.InitializeNewDevice(ParameterSet); 
                return device;
            });
        }

        /// <summary>
        /// Any static member access runs the static constructor first, so calling this starts the
        /// background load and the factory registration early.
        /// </summary>
        [UsedImplicitly]
        public static void Initialize()
        {
            // used to trigger the static ctor to run
        }

        /// <summary>
        /// Runs inside the load task before its result is published, so every reader of
        /// ParameterSet sees these adjusted defaults, hidden entries and texts. Each lookup is cast
        /// with as; an entry of another type gives null, the next member access throws, and the
        /// whole load faults.
        /// </summary>
        private static void InitializeParameterSet3WT(Properties.ParameterSet p)
        {
            (p.DictionaryProperties["DeviceType"] as Property).Default = "3WT";

            (p.DictionaryDropDown["PROP DETAIL Size"] as DropDownCollection).FindItemByName("Size3").Hidden = true;

            var frameSize = p.DictionaryProperties["FrameSize"] as Property;
            frameSize.Default = frameSize.DropDownCollection.FindItemByName("Size1").ValueMember;

            (p.DictionaryProperties["COM"] as Property).Default = (p.DictionaryDropDown["CONFIG Communication module"] as DropDownCollection).FindItemByName("COM_COM16WT").ValueMember;
            var bss = p.DictionaryProperties["BSS"] as Property;
            bss.Default = bss.DropDownCollection.FindItemByName("Available").ValueMember;

            var channelGroup = p.DictionaryChannels["StatusValues/Diagnositic/Diag_CB/Diag_Trips/Diag_TripsMeter"] as ChannelGroup;
            channelGroup.Text = channelGroup.Text.Remove("PLUS", 1);

            var etu = p.DictionaryProperties["ETU"] as Property;
            etu.Default = etu.DropDownCollection.FindItemByName("ETU45WT").ValueMember;
            (p.DictionaryProperties["In"] as Property).Text = Siemens.Automation.PMC.Properties.Resource.RatedCurrent;
            (p.DictionaryProperties["EnvLabFrameOrSensorRating"] as Property).Text = Siemens.Automation.PMC.Properties.Resource.RatedCurrent;

            (p.DictionaryProperties["ShortName"] as DeviceProperty).Default = "ACB";

            var qualificationGroup = p.DictionaryProperties["Parameter Set A"] as PropertyGroup;
            qualificationGroup.Text = qualificationGroup.Text.Remove("A", 1);

            (p.DictionaryProperties["Type"] as Property).Visible = false;
            (p.DictionaryProperties["Type_3WT"] as Property).Visible = true;

            var meteringFunc = p.DictionaryProperties["Metering Fct."] as Property;
            meteringFunc.Text = meteringFunc.Text.Remove("PLUS", 1);
            meteringFunc.Default = meteringFunc.DropDownCollection.FindItemByName("not available").ValueMember;

            (p.DictionaryCockpits["CockpitWaveform"] as Cockpit).Hidden = true;
            (p.DictionaryCockpits["CockpitHarmonicVoltage"] as Cockpit).Hidden = true;
            (p.DictionaryCockpits["CockpitHarmonicCurrent"] as Cockpit).Hidden = true;
            (p.DictionaryCockpits["CockpitDigitalIO"] as Cockpit).Hidden = true;
        }

        /// <summary>
        /// Because this is a static member, the static constructor and its factory registration
        /// have already run when GetNewItem is called.
        /// </summary>
        public static Sentron3WTDevice NewItem()
        {
            return DeviceFactory.GetNewItem<Sentron3WTDevice>();
        }

        internal override IDropDownList GetFilteredDropDownCollection(IProperty property)
        {
            switch (property.DropDownListName)
            {
                case "DDC_RatingPlug":
                    // Frame size 1 allows six ratings up to 1600 and frame size 2 allows nine from
                    // 630 to 4000; any other value breaks out to the base filter.
                    switch (ParameterSetProperties.Get<IProperty>("FrameSize").Value.ToInt())
                    {
                        case 1:
                            return DropDownListInstance.Create(property, new List<string>() { "400", "630", "800", "1000", "1250", "1600" });
                        case 2:
                            return DropDownListInstance.Create(property, new List<string>() { "630", "800", "1000", "1250", "1600", "2000", "2500", "3200", "4000" });
                    }
                    break;
                case "DDC_Ue":
                    {
                        // Builds text tokens such as "FrameSize=2" and "Aic=1" matched by
                        // substring against variant if-expressions; substring matching also
                        // accepts "FrameSize=21" for "FrameSize=2". The Ue token must not be
                        // followed by further digits, so "Ue=4" does not match "Ue=40".
                        string conditionFrameSize = $"FrameSize={(int)ExpressionValueProvider.GetValue("FrameSize")}";
                        string conditionAic = $"Aic={(int)ExpressionValueProvider.GetValue("Aic")}";
                        var items = from dropDownListItem in property.DropDownCollection.Items.Cast<IDropDownListItem>()
                                    select new { dropDownListItem, conditionUe = "Ue=" + dropDownListItem.ValueMember};

                        // An item is kept when at least one value of the variable named "3WT"
                        // contains both tokens and its Ue token. Example: FrameSize 2, Aic 1 and
                        // item "690" need an expression with "FrameSize=2", "Aic=1" and "Ue=690"
                        // not followed by a word character or dot, so "Ue=6900" does not count.
                        // First throws if no variable has that name.
                        IEnumerable<string> filtered = from candidate in items
                                                       where BreakerVariants.Variables.First(x => x.Name == "3WT").Values.Any(x => x.IfExpression.Contains(conditionFrameSize) && x.IfExpression.Contains(conditionAic) && Regex.IsMatch(x.IfExpression, Regex.Escape(candidate.conditionUe) + @"(?![\w.])"))
                                                       select candidate.dropDownListItem.ValueMember;

                        return DropDownListInstance.Create(property, filtered);
                    }
                case "PROP DETAIL Switching capacity class":
                    {
                        string conditionFrameSize = $"FrameSize={(int)ExpressionValueProvider.GetValue("FrameSize")}";
                        var items = from dropDownListItem in property.DropDownCollection.Items.Cast<IDropDownListItem>()
                                    select new { dropDownListItem, conditionAic = "Aic=" + dropDownListItem.ValueMember };

                        // Unlike the Ue case, each candidate's own Aic token is the varying part
                        // and the current Aic is not used; both tokens are plain substring
                        // matches.
                        IEnumerable<string> filtered = from candidate in items
                                                       where BreakerVariants.Variables.First(x => x.Name == "3WT").Values.Any(x => x.IfExpression.Contains(conditionFrameSize) && x.IfExpression.Contains(candidate.conditionAic))
                                                       select candidate.dropDownListItem.ValueMember;

                        return DropDownListInstance.Create(property, filtered);
                    }
            }
            return base.GetFilteredDropDownCollection(property);
        }

        internal override bool IsDropDownListItemFiltered(IProperty property)
        {
            if (property.DropDownListName == "DDC_RatingPlug" || property.DropDownListName == "DDC_Ue" || property.DropDownListName == "PROP DETAIL Switching capacity class")
            {
                // The current value counts as filtered out when no item of the narrowed list has a
                // ValueMember equal to its string form, so a value left invalid by a frame-size or
                // Aic change is flagged.
                return GetFilteredDropDownCollection(property).All(x => x.ValueMember != property.Value.ToString());
            }
            return base.IsDropDownListItemFiltered(property);
        }

        internal override ParameterDependencies GetParameterDependencies()
        {
            return ParameterDependencies;
        }

        public override ParameterSet GetParameterSet()
        {
            return ParameterSet;
        }

        internal override void SetValue(IProperty property, object value)
        {
            // The base assignment and the dependent ETU or ground-fault update share one
            // BeginUpdate scope, which closes when the using block ends.
            using (BeginUpdate())
            {
                // Stored first so the counterpart property is derived after the new value is in
                // place.
                base.SetValue(property, value);

                switch (property.Name)
                {
                    case "ETU":
                        SetGFModuleAvailability(value);
                        break;

                    case "GroundFaultModule":
                        SetSupportedETU(value);
                        break;
                }
            }
        }

        private void SetSupportedETU(object gfModuleAvailability) // set ETU for GF
        {
            // No ETU with no ground-fault module keeps no ETU; every other combination chooses by
            // the module alone. Example: ETU 0 with module 1 gives Etu47WT (9), and ETU 9 with
            // module 0 gives Etu45WT (8).
            if(ParameterSetProperties.Get<IProperty>("ETU").Value.ToInt()==(int)Sentron3WTEtuType.NoEtu && Convert.ToInt32(gfModuleAvailability) == (int)GroundFaultModule.GroundFaultNotAvailable)
                ParameterSetProperties.Get<IProperty>("ETU").SetValueRaw(Sentron3WTEtuType.NoEtu);
            else
            {
                var value = Convert.ToInt32(gfModuleAvailability) == (int)GroundFaultModule.GroundFaultAvailable ? Sentron3WTEtuType.Etu47WT : Sentron3WTEtuType.Etu45WT;
                ParameterSetProperties.Get<IProperty>("ETU").SetValueRaw(value);
            }
        }

        private void SetGFModuleAvailability(object etuType)
        {
            // Only Etu47WT (9) turns the ground-fault module on; NoEtu (0) and Etu45WT (8) both
            // turn it off.
            var value = Convert.ToInt32(etuType) == (int)Sentron3WTEtuType.Etu47WT ? GroundFaultModule.GroundFaultAvailable : GroundFaultModule.GroundFaultNotAvailable;
            ParameterSetProperties.Get<IProperty>("GroundFaultModule").SetValue(value);
        }

        public enum GroundFaultModule
        {
            GroundFaultNotAvailable = 0,
            GroundFaultAvailable = 1
        }

        public enum Sentron3WTEtuType
        {
            NoEtu = 0,
            Etu45WT = 8,
            Etu47WT = 9
        }
    }
}
