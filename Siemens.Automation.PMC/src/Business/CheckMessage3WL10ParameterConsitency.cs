/*
 * Finds contradictory protection settings on loaded 3VA27 and 3WL10 devices and reports one
 * message per kind of contradiction, listing every affected device. Check walks each device
 * through parameter set A and, unless set B is filtered, through set B, calling the Inconsistent*
 * predicates on the device's parameter-set properties. Each hit adds the device under an error
 * code; the B code is the A code plus PARAM_B_OFFSET. Message turns the code back into text
 * through the ProgrammingErrorCodes drop-down of the first device's body.
 */
using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business
{
    [UsedImplicitly]
    internal class CheckMessage3WL10ParameterConsitency : CheckMessage
    {
        /// <summary>
        /// Shifts an A code to its set-B counterpart, e.g. LT_ST_A 10001 becomes 20001; the B codes
        /// have no enum member and exist only as cast values.
        /// </summary>
        private const int PARAM_B_OFFSET = 10_000;
        private readonly InconsistencyType m_Inconsistency;

        /// <summary>
        /// The values are the numeric codes looked up in ProgrammingErrorCodes; MORE_TIME_SYNC has
        /// no B variant because it is checked only on the first pass.
        /// </summary>
        private enum InconsistencyType
        {
            DST_INST_A = 10006,
            INST_MCR_A = 10020,
            LT_DST_A = 10005,
            LT_ST_A = 10001,
            Vo_A = 10021,
            ST_INST_A = 10002,
            MORE_TIME_SYNC = 30012
        }

        /// <summary>
        /// The code is converted to its decimal string to match the drop-down's value member, e.g.
        /// "20006" for DST_INST in set B.
        /// </summary>
        public override string Message => $"{((DropDownCollection)Handles.First().GetBody().ParameterSet.DictionaryDropDown["ProgrammingErrorCodes"]).FindItemByValueMember(((int)m_Inconsistency).ToString()).Text} - {Handles.Select(x => x.Name).ToString(", ")}";

        private CheckMessage3WL10ParameterConsitency(InconsistencyType inconsistency, IList<IProjectItemHandle> handles)
        {
            m_Inconsistency = inconsistency;
            // Sorting by name gives a stable order for the device names listed in Message.
            SetHandles(handles.OrderBy(x => x.Name).ToArray());
        }

        [UsedImplicitly]
        internal static IEnumerable<CheckMessage> Check(IEnumerable<IProjectItemHandle> handles)
        {
            // Only devices whose body is loaded are examined, since each one is read through
            // GetBody below.
            var relevanteHandles = handles.Where(x => x.IsBodyLoaded && (x.TypeId == TypeId.Sentron3VA27 || x.TypeId == TypeId.Sentron3WL10));
            // With no relevant device the result is an empty list and no property is read.
            if (!relevanteHandles.Any()) return new List<CheckMessage3WL10ParameterConsitency>();

            var result = new Dictionary<InconsistencyType, List<IProjectItemHandle>>();
            // Order matters: index starts at 0 for A and is raised to PARAM_B_OFFSET only after
            // the A pass.
            var indexes = new string[] { "A", "B" }; //B is defined after A

            foreach (var handle in relevanteHandles)
            {
                // Reset for each device so that every device starts at set A.
                var index = 0;
                var o = handle.GetBody().ParameterSetProperties;
                foreach (var paramSetIndex in indexes)
                {
                    if (InconsistentDST_INST(o, paramSetIndex))
                    {
                        // Get returns the list kept for the shifted code and the device is
                        // appended to it; one device can land under several codes in the same
                        // pass.
                        result.Get((InconsistencyType)((int)InconsistencyType.DST_INST_A + index)).Add(handle);
                    }

                    if (InconsistentINST_MCR(o, paramSetIndex))
                    {
                        result.Get((InconsistencyType)((int)InconsistencyType.INST_MCR_A + index)).Add(handle);
                    }

                    if (InconsistentLT_DST(o, paramSetIndex))
                    {
                        result.Get((InconsistencyType)((int)InconsistencyType.LT_DST_A + index)).Add(handle);
                    }

                    if (InconsistentLT_ST(o, paramSetIndex))
                    {
                        result.Get((InconsistencyType)((int)InconsistencyType.LT_ST_A + index)).Add(handle);
                    }

                    if (InconsistentVo(o, paramSetIndex))
                    {
                        result.Get((InconsistencyType)((int)InconsistencyType.Vo_A + index)).Add(handle);
                    }

                    if (InconsistentST_INST(o, paramSetIndex))
                    {
                        result.Get((InconsistencyType)((int)InconsistencyType.ST_INST_A + index)).Add(handle);
                    }

                    // The time-sync check is device-wide, so it runs only on the set-A pass and
                    // the device is not added twice.
                    if (index == 0 && InconsistentTimeSyncSource(o))
                    {
                        result.Get(InconsistencyType.MORE_TIME_SYNC).Add(handle);
                    }

                    // When ParameterSetB is filtered the loop ends after A, so no B property is
                    // read.
                    if (o.Get<IParameterSetItem>("ParameterSetB").Filtered()) break; //no parameter Set B

                    index = PARAM_B_OFFSET;
                }
            }
            // Select is deferred: the messages are built when the caller enumerates, each with the
            // devices collected under one code.
            return result.Keys.Select(x => new CheckMessage3WL10ParameterConsitency(x, result[x]));
        }

        private static bool InconsistentTimeSyncSource(ParameterSetInstances parameterSet)
        {
            var ieee1588Enabled = parameterSet.Get<IProperty>("ETU_COM_MODBUS_TCP_FLAGS/ETU_COM_MODBUS_TCP_FLAGS_BITFIELD_ETU_COM_MODBUS_TCP_FLAGS_ENABLE_IEEE_1588");
            var sntpEnabled = parameterSet.Get<IProperty>("ETU_COM_MODBUS_TCP_FLAGS/ETU_COM_MODBUS_TCP_FLAGS_BITFIELD_ETU_COM_MODBUS_TCP_FLAGS_ENABLE_SNTP");
            
            // Inconsistent only when both flags are unfiltered and both true, that is, IEEE 1588
            // and SNTP are enabled together.
            if (!ieee1588Enabled.Filtered() && !sntpEnabled.Filtered() && ieee1588Enabled.Value.ToBool() && sntpEnabled.Value.ToBool())
            {
                return true;
            }
            return false;
        }

        private static bool InconsistentST_INST(ParameterSetInstances parameterSet, string paramSetIndex)
        {
            var stprotectionEnabled = parameterSet.Get<IProperty>($"I_CONFIGURATION_{paramSetIndex}/I_CONFIGURATION_BITFIELD_I_CONFIGURATION_PROTECTION_ENABLED");
            var sProtectionEnabled = parameterSet.Get<IProperty>($"S_CONFIGURATION_{paramSetIndex}/S_CONFIGURATION_BITFIELD_S_CONFIGURATION_PROTECTION_ENABLED");

            // The threshold properties are read only after both protection flags are found
            // unfiltered.
            if (!stprotectionEnabled.Filtered() && !sProtectionEnabled.Filtered())
            {
                var sTripEnabled = parameterSet.Get<IProperty>($"S_CONFIGURATION_{paramSetIndex}/S_CONFIGURATION_BITFIELD_S_CONFIGURATION_TRIP_ENABLE");
                var inckr = parameterSet.Get<IProperty>($"INST_II_{paramSetIndex}");
                // A nonzero ST_I2t_ON_OFF selects the I2t short-time threshold; zero selects the
                // fixed one.
                var stckr = parameterSet.Get<IProperty>($"ST_I2t_ON_OFF_{paramSetIndex}").Value.ToInt() != 0 ? parameterSet.Get<IProperty>($"ST_ISD_{paramSetIndex}_I2T") : parameterSet.Get<IProperty>($"ST_ISD_{paramSetIndex}_Fixed");

                // Needs S trip and both protections enabled, and a short-time threshold at or
                // above the instantaneous one: 8 against 8 is reported, 7 against 8 is not.
                if (sTripEnabled.Value.ToBool() && stprotectionEnabled.Value.ToBool() && sProtectionEnabled.Value.ToBool() && stckr.Value.ToFloat() >= inckr.Value.ToFloat())
                {
                    return true;
                }
            }
            return false;
        }

        private static bool InconsistentVo(ParameterSetInstances parameterSet, string paramSetIndex)
        {
            var ovProtection = parameterSet.Get<IProperty>($"OV_CONFIGURATION_{paramSetIndex}/OV_CONFIGURATION_BITFIELD_OV_CONFIGURATION_PROTECTION_ENABLED");
            // Once the protection flag is unfiltered, a report needs the trip flag set and a
            // threshold above 828: 829 is reported and 828 is not.
            if(!ovProtection.Filtered())
            {
                var ovTrip = parameterSet.Get<IProperty>($"OV_CONFIGURATION_{paramSetIndex}/OV_CONFIGURATION_BITFIELD_OV_CONFIGURATION_TRIP_ENABLE");
                var ovThreshold = parameterSet.Get<IProperty>($"OV_IR_ABS_{paramSetIndex}");

                if (ovTrip.Value.ToBool() &&  ovThreshold.Value.ToFloat() > 828d)
                {
                    return true;
                }
            }
            return false;
        }

        private static bool InconsistentLT_ST(ParameterSetInstances parameterSet, string paramSetIndex)
        {
            var stProtection = parameterSet.Get<IProperty>($"S_CONFIGURATION_{paramSetIndex}/S_CONFIGURATION_BITFIELD_S_CONFIGURATION_PROTECTION_ENABLED");
            var ltProtection = parameterSet.Get<IProperty>($"L_CONFIGURATION_{paramSetIndex}/L_CONFIGURATION_BITFIELD_L_CONFIGURATION_PROTECTION_ENABLED_READ_ONLY");

            if (!stProtection.Filtered() && !ltProtection.Filtered())
            {
                var stTrip = parameterSet.Get<IProperty>($"S_CONFIGURATION_{paramSetIndex}/S_CONFIGURATION_BITFIELD_S_CONFIGURATION_TRIP_ENABLE");
                // L_CURVE_TYPE 0 selects LT_IR as the long-time threshold; any other value selects
                // L_THRESHOLD_IEC255.
                var ltCkr = parameterSet.Get<IProperty>($"L_CURVE_TYPE_{paramSetIndex}").Value.ToInt() == 0 ? parameterSet.Get<IProperty>($"LT_IR_{paramSetIndex}") : parameterSet.Get<IProperty>($"L_THRESHOLD_IEC255_{paramSetIndex}");
                var stckr = parameterSet.Get<IProperty>($"ST_I2t_ON_OFF_{paramSetIndex}").Value.ToInt() != 0 ? parameterSet.Get<IProperty>($"ST_ISD_{paramSetIndex}_I2T") : parameterSet.Get<IProperty>($"ST_ISD_{paramSetIndex}_Fixed");

                // Reported when the long-time threshold reaches or exceeds the short-time one
                // while S trip and both protections are enabled.
                if (stTrip.Value.ToBool() && stProtection.Value.ToBool() && ltProtection.Value.ToBool() && ltCkr.Value.ToFloat() >= stckr.Value.ToFloat())
                {
                    return true;
                }
            }
            return false;
        }

        private static bool InconsistentLT_DST(ParameterSetInstances parameterSet, string paramSetIndex)
        {
            var dsProtection = parameterSet.Get<IProperty>($"D_CONFIGURATION_{paramSetIndex}/D_CONFIGURATION_BITFIELD_D_CONFIGURATION_PROTECTION_ENABLED");
            var ltProtection = parameterSet.Get<IProperty>($"L_CONFIGURATION_{paramSetIndex}/L_CONFIGURATION_BITFIELD_L_CONFIGURATION_PROTECTION_ENABLED_READ_ONLY");

            if (!dsProtection.Filtered() && !ltProtection.Filtered())
            {
                var dsTrip = parameterSet.Get<IProperty>($"D_CONFIGURATION_{paramSetIndex}/D_CONFIGURATION_BITFIELD_D_CONFIGURATION_TRIP_ENABLE");
                var ltCkr = parameterSet.Get<IProperty>($"L_CURVE_TYPE_{paramSetIndex}").Value.ToInt() == 0 ? parameterSet.Get<IProperty>($"LT_IR_{paramSetIndex}") : parameterSet.Get<IProperty>($"L_THRESHOLD_IEC255_{paramSetIndex}");
                var dsckr = parameterSet.Get<IProperty>($"D_IR_{paramSetIndex}");
                var dsPickupckr = parameterSet.Get<IProperty>($"D_Adv_{paramSetIndex}");

                if (dsTrip.Value.ToBool() && dsProtection.Value.ToBool() && ltProtection.Value.ToBool())
                {
                    // Either value suffices: with a long-time threshold of 5, D_IR 6 and D_Adv 5
                    // still report, because 5 >= 5.
                    if (ltCkr.Value.ToFloat() >= dsckr.Value.ToFloat() || ltCkr.Value.ToFloat() >= dsPickupckr.Value.ToFloat())
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private static bool InconsistentINST_MCR(ParameterSetInstances parameterSet, string paramSetIndex)
        {
            var mcrProtection = parameterSet.Get<IProperty>($"MCR_CONFIGURATION_{paramSetIndex}/MCR_CONFIGURATION_BITFIELD_MCR_CONFIGURATION_PROTECTION_ENABLED");
            if (!mcrProtection.Filtered())
            {
                var iProtection = parameterSet.Get<IProperty>($"I_CONFIGURATION_{paramSetIndex}/I_CONFIGURATION_BITFIELD_I_CONFIGURATION_PROTECTION_ENABLED");

                // Reported when MCR and instantaneous protection are both enabled; no threshold is
                // compared.
                if (mcrProtection.Value.ToBool() && iProtection.Value.ToBool()) return true;
            }
            return false;
        }

        private static bool InconsistentDST_INST(ParameterSetInstances parameterSet, string paramSetIndex)
        {
            var dProtection = parameterSet.Get<IProperty>($"D_CONFIGURATION_{paramSetIndex}/D_CONFIGURATION_BITFIELD_D_CONFIGURATION_PROTECTION_ENABLED");
            if (!dProtection.Filtered())
            {
                var dTrip = parameterSet.Get<IProperty>($"D_CONFIGURATION_{paramSetIndex}/D_CONFIGURATION_BITFIELD_D_CONFIGURATION_TRIP_ENABLE");
                var iProtection = parameterSet.Get<IProperty>($"I_CONFIGURATION_{paramSetIndex}/I_CONFIGURATION_BITFIELD_I_CONFIGURATION_PROTECTION_ENABLED");
                var inststckr = parameterSet.Get<IProperty>($"INST_II_{paramSetIndex}");
                var dsckr = parameterSet.Get<IProperty>($"D_IR_{paramSetIndex}");
                var dsPickupckr = parameterSet.Get<IProperty>($"D_Adv_{paramSetIndex}");

                if (dTrip.Value.ToBool() && dProtection.Value.ToBool() && iProtection.Value.ToBool())
                {
                    // Reported when either D_Adv or D_IR reaches the instantaneous threshold, e.g.
                    // INST_II 10 with D_IR 10 is reported.
                    if (dsPickupckr.Value.ToFloat() >= inststckr.Value.ToFloat()|| dsckr.Value.ToFloat() >= inststckr.Value.ToFloat())
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
