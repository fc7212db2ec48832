/*
 * Defines the 3VA27 breaker device, which reuses the Sentron3WL10 parameter data and then adjusts
 * it. The static constructor starts loading the parameter set on a background task and registers a
 * factory for TypeId.Sentron3VA27. The static ParameterSet and ParameterDependencies properties
 * read the task's Result, so the first access blocks until loading ends. The loaded set is shared
 * by all instances. CreateMLFBs lazily lists the accepted order numbers, and MLFBs caches them in
 * a static list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using log4net;
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WL10
{
    public class MCCB1600Device : Sentron3WL10Device, IMLFBProvider
    {
        /// <summary>
        /// Holds the parameter set and its dependencies as one tuple; if loading throws, every
        /// Result access rethrows it wrapped in an AggregateException.
        /// </summary>
        private static readonly Task<Tuple<ParameterSet, ParameterDependencies>> m_ParameterTask;
        /// <summary>
        /// Filled on the first MLFBs read from whichever instance reads first, using that
        /// instance's MLFBProvider; later reads reuse the same list.
        /// </summary>
        private static List<IMLFB> m_MLFBs;

        protected override IEnumerable<IMLFB> MLFBs
        {
            get
            {
                if (m_MLFBs == null) m_MLFBs = CreateMLFBs().ToList();
                return m_MLFBs;
            }
        }

        internal static ParameterDependencies ParameterDependencies { get { return m_ParameterTask.Result.Item2; } }

        public static ParameterSet ParameterSet { get { return m_ParameterTask.Result.Item1; } }

        /// <summary>
        /// Lets callers check without blocking; IsCompleted is also true when loading ended with an
        /// exception.
        /// </summary>
        [UsedImplicitly] public static bool IsParameterSetLoaded { get { return m_ParameterTask.IsCompleted; } }

        internal override IParameterSetItem LastConfigProperty
        {
            get
            {
                return this.ParameterSetProperties.Get("BasicSettings");
            }
        }

        internal override string MLFBStartString { get { return "3VA27"; } }

        /// <summary>
        /// Empty on purpose: calling any static member runs the static constructor, so this only
        /// starts the background load and the factory registration.
        /// </summary>
        [UsedImplicitly]
        public static void Initialize()
        {
        }

        static MCCB1600Device()
        {
            // Read on the calling thread before the task starts, so the load uses the language
            // that was current when the type was initialized.
            var currentLanguage = Languages.GetCurrentLanguage();
            m_ParameterTask = Task.Factory.StartNew(() =>
            {
                var parameter = InitializeParameterData(currentLanguage, "Sentron3WL10");
                // The order matters: the shared 3WL10 setup runs first, then the 3VA27 changes
                // overwrite parts of it.
                InitializeParameterSetSentron3WL10(parameter.Item1);
                InitializeParameterSet3VA27(parameter.Item1);
                return parameter;
            });

            // The factory reads ParameterSet, so creating a device waits for the background load
            // to finish.
            Device.DeviceFactory.Add(TypeId.Sentron3VA27, () =>
                                                              {
                                                                  var device = new MCCB1600Device();
                                                                  device.InitializeNewDevice(ParameterSet);
                                                                  // Must be set before MLFBs is first read, because
                                                                  // CreateMLFBs takes its base string from this
                                                                  // provider.
                                                                  device.MLFBProvider = new Devices.MCCB1600.MCCB1600MLFBProvider();
                                                                  return device;
                                                              });
        }

        public static MCCB1600Device NewItem()
        {
            return Device.DeviceFactory.GetNewItem<MCCB1600Device>();
        }

        internal override ParameterDependencies GetParameterDependencies()
        {
            return ParameterDependencies;
        }

        public override ParameterSet GetParameterSet()
        {
            return ParameterSet;
        }

        private static void InitializeParameterSet3VA27(ParameterSet p)
        {
            ((Property)p.DictionaryProperties["Name"]).Default = "3VA27";
            ((Property)p.DictionaryProperties["DeviceType"]).Default = "3VA27";
            ((Property)p.DictionaryProperties["MLFB"]).Default = "3VA2716-3xE0";

            // Hides the 630 choice and shows 1600, to match the 800..1600 range set on InMax
            // below.
            var inmaxddc = (DropDownCollection)p.DictionaryDropDown["DDC_InMax"];
            inmaxddc.FindItemByName("DDC_InMax_630").Hidden = true;
            inmaxddc.FindItemByName("DDC_InMax_1600").Hidden = false;

            var inmax = (Property)p.DictionaryProperties["InMax"];
            inmax.MinValue = 800;
            inmax.MaxValue = 1600;

            var inddc = (DropDownCollection)p.DictionaryDropDown["DDC_In"];
            inddc.FindItemByName("DDC_In_400").Hidden = false;
            inddc.FindItemByName("DDC_In_1600").Hidden = false;

            var inp = (Property)p.DictionaryProperties["In"];
            inp.MinValue = 400;
            inp.MaxValue = 1600;

            // The generic B, N and S items are hidden and only the six 3VA27-specific items stay
            // visible.
            var aicddc = (DropDownCollection)p.DictionaryDropDown["DDC_Aic"];
            aicddc.FindItemByName("DDC_Aic_B").Hidden = true;
            aicddc.FindItemByName("DDC_Aic_N").Hidden = true;
            aicddc.FindItemByName("DDC_Aic_S").Hidden = true;
            aicddc.FindItemByName("DDC_Aic_3VA27_M").Hidden = false;
            aicddc.FindItemByName("DDC_Aic_3VA27_H").Hidden = false;
            aicddc.FindItemByName("DDC_Aic_3VA27_C").Hidden = false;
            aicddc.FindItemByName("DDC_Aic_3VA27_M_2").Hidden = false;
            aicddc.FindItemByName("DDC_Aic_3VA27_H_2").Hidden = false;
            aicddc.FindItemByName("DDC_Aic_3VA27_C_2").Hidden = false;

            var aic = (Property)p.DictionaryProperties["Aic"];
            aic.Default = "";
            aic.MinValue = 4;
            aic.MaxValue = 9;

            // The status group and the global status text say 3VA27 instead of 3WL10.
            var statgrp = (ChannelGroup)p.DictionaryChannels["StatusValues/StatusValues"];
            statgrp.Text = statgrp.Text.Replace("3WL10", "3VA27");
            var globaldlog = (CompoundStatus)p.DictionaryChannels["STATUS_GLOBAL_1_DLOG"];
            globaldlog.Text = globaldlog.Text.Replace("3WL10", "3VA27");
        }

        /// <summary>
        /// Produces 4 x 7 x 7 x 5 x 6 = 5880 numbers, in the form base + iec + "-" + capacity +
        /// function + etu + poles. For example, "16", "3", "x", "E", "0" gives base + "16-3xE0",
        /// the same shape as the default MLFB above.
        /// </summary>
        protected override IEnumerable<IMLFB> CreateMLFBs()
        {
            string mlfb = MLFBProvider.GetMlfbBase();
            string[] iecs = { "80", "10", "12", "16" };
            string[] breakingCaps = { "1", "2", "3", "5", "6", "7", "8" };
            string[] measuringFuncs = { "x", "A", "B", "C", "D", "E", "F" };
            string[] etus = { "B", "C", "D", "E", "F" };
            string[] poles = { "0", "1", "2", "3", "4", "5" };
            
            foreach (var iec in iecs)
            {
                foreach (var breakingCap in breakingCaps)
                {
                    foreach (var measuringFunc in measuringFuncs)
                    {
                        foreach (var etu in etus)
                        {
                            foreach (var m in poles)
                            {
                                var len = new Sentron3WLMLFB();
                                len.MLFB = mlfb + iec + "-" + breakingCap + measuringFunc + etu + m;
                                yield return len;
                            }
                        }
                    }
                }
            }
        }
    }
}
