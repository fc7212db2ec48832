using System;
using System.ComponentModel;
using System.Text;
using System.Reflection;

namespace Siemens.Automation.PMC.Base.Util
{       
	/// <summary>
	/// This class contains static helpers for assemblies.
	/// </summary>
	public class AssemblyHelpers
	{
		/// <summary>
		/// Hide the constructor
		/// </summary>
        private AssemblyHelpers()
        {
        }

		/// <summary>
		/// Get the "description" for the calling assembly.
		/// </summary>
		/// <returns>The string specified in the AssemblyDescription for the calling assembly, or an error 
		///	message if some exception occurs.</returns>
		public static string GetCallingAssemblyInfo()
		{
			// This method never returns null: a failure or a missing attribute both produce a
			// message string, unlike GetAssemblyInfo.
			try 
			{
                // This is the assembly whose code called this method, not this library.
                Assembly callingAssembly = Assembly.GetCallingAssembly();
                // If several description attributes are present, the first one returned is used.
                object[] attr = callingAssembly.GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);
                if (attr.Length > 0)
                    return ((AssemblyDescriptionAttribute)attr[0]).Description;
                else
                    return "No AssemblyDescriptionAttribute for assembly " + callingAssembly.ToString();
			} 
			catch (Exception e) 
			{
				return "Problem getting assembly information: " + e.Message;
			}
		}

		/// <summary>
		/// Get the "description" for the specified assembly.
		/// </summary>
		/// <param name="assembly">The assembly to fetch the description for.</param>
		/// <returns>The string specified in the AssemblyDescription for the specified assembly, or null if there is none or an exception occurs.</returns>
		public static string GetAssemblyInfo(Assembly assembly)
		{
			try
			{
                // A null assembly throws inside the try and is reported as null, the same as a
                // missing attribute.
                object[] attr = assembly.GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);
                if (attr.Length > 0)
                    return ((AssemblyDescriptionAttribute)attr[0]).Description;
                return null;
			}
			catch (Exception)
			{
				return null;
			}
		}

        /// <summary>
        /// Check to see if an assembly is loaded in the current AppDomain
        /// </summary>
        /// <param name="matchString">A substring of the assembly's full name.</param>
        /// <returns>true if any assembly with the matchString is loaded in the 
        /// current domain</returns>
        public static bool IsAssemblyLoaded(string matchString)
        {
            // Contains is a case-sensitive ordinal test on the full name, which includes version,
            // culture and key token. An empty string matches any loaded assembly, and null throws.
            Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
            foreach (Assembly assembly in assemblies)
            {
                if (assembly.FullName.Contains(matchString))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Return a list of loaded assemblies in the current AppDomain whose 
        /// full name contains the given string
        /// </summary>
        /// <param name="matchString">A substring to match assemblies by; null or empty lists all</param>
        /// <returns>A string listing all loaded assemblies, separated by 
        /// Environment.NewLine strings</returns>
        public static string ListLoadedAssemblies(string matchString)
        {
            bool fReduceResults = true;

            // if matchString is null or 0-length, don't reduce the results
            if (String.IsNullOrEmpty(matchString))
                fReduceResults = false;

            StringBuilder sb = new StringBuilder();
            // The header looks like "Current AppDomain has ID: 1  Loaded assemblies containing
            // log4net:" followed by a newline.
            sb.Append("Current AppDomain has ID: ");
            sb.Append(AppDomain.CurrentDomain.Id);

            if (fReduceResults)
            {
                sb.Append("  Loaded assemblies containing ");
                sb.Append(matchString);
                sb.Append(":");
            }
            else
                sb.Append(" Loaded Assemblies:");

            sb.Append(Environment.NewLine);

            Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
            foreach (Assembly assembly in assemblies)
            {
                // This is the same case-sensitive test as IsAssemblyLoaded; with no filter every
                // assembly is listed.
                if (fReduceResults && !assembly.FullName.Contains(matchString))
                    continue;

                sb.Append(assembly.FullName);
                sb.Append(Environment.NewLine);
            }
            // Every entry ends with Environment.NewLine, so the result always ends with one. When
            // nothing matches, only the header line is returned.
            return sb.ToString();
        }
	}
}
