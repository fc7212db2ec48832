using System;
using System.Linq;
using System.Reflection;

using log4net;

namespace Siemens.Automation.PMC.Base.Util
{
    public class EnumHelper
    {
        /// <summary>
        /// fetch a value from an enum: for instance directionStates.dir_none
        /// </summary>
        /// <param name="enumNameWithNameSpace">for instance: PmcConnect.Protocol.directionStates</param>
        /// <param name="valueName">for instance: dir_none</param>
        /// <returns>enumValue for instance: directionStates</returns>
        public static object GetValue(string enumNameWithNameSpace, string valueName)
        {
            // gets the enum type from the calling assembly
            Type e = Type.GetType(enumNameWithNameSpace);

            if (e == null)  // if that fails we iterate over all loaded assemblies
            {
                Assembly[] assemblies = System.Threading.Thread.GetDomain().GetAssemblies();

                // The first assembly that defines the name wins when several do.
                foreach (Assembly a in assemblies)
                {
                    e = a.GetType(enumNameWithNameSpace);
                    if (e != null)
                        break;
                }
            }

            if (e == null)   // if that fails we did not find the enum
                throw new System.TypeLoadException("EnumHelpers.GetValue for enum: " + enumNameWithNameSpace);

            // Enum.Parse is case-sensitive here and throws ArgumentException for an unknown value
            // name.
            object enumVal = Enum.Parse(e, valueName);

            return enumVal;
        }

        /// <summary>
        /// Gets the human-readable name of a enum item stored as integer
        /// </summary>
        /// <param name="enumNameWithNameSpace">the name of an enum to be converted i.e PmcIo.cpuStates</param>
        /// <param name="value">The enum item represented as integer</param>
        /// <returns>A string with the name of the enum integer item</returns>
        public static string GetValueName(string enumNameWithNameSpace, object value)
        {
            Assembly thisAssembly = Assembly.GetExecutingAssembly();
            Assembly ass = thisAssembly;
            Type theType = Type.GetType(enumNameWithNameSpace);
            // Only Type.GetType is used here, so enums from other assemblies fail unless the name
            // is assembly-qualified.
            return Enum.GetName(theType, value);
        }

    }
}
