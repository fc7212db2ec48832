/*
 * Extension methods that read metadata from an assembly. Six getters each look up one attribute
 * type, including inherited ones, take the first match and return its single string property. Two
 * further helpers list the assembly's types even when some fail to load, and open a resource set
 * named after a culture. Nothing is cached, so each call reflects over the assembly again.
 */
using System;
using System.Configuration;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Resources;

namespace Siemens.Automation.PMC.Utils
{
    /// <summary>
    /// Reads assembly attributes; a missing attribute gives an empty string.
    /// </summary>
    public static class AssemblyExtensions
    {
        public static string GetAssemblyCompany(this Assembly assembly)
        {
            // FirstOrDefault gives null on an empty result, and the as-cast keeps it null, which
            // is the case that falls through to the empty-string return; the other getters follow
            // the same pattern.
            var attribute = assembly.GetCustomAttributes(typeof(AssemblyCompanyAttribute), true).FirstOrDefault() as AssemblyCompanyAttribute;
            if (attribute != null)
            {
                return attribute.Company;
            }
            return "";
        }

        public static string GetAssemblyCopyright(this Assembly assembly)
        {
            var attribute = assembly.GetCustomAttributes(typeof(AssemblyCopyrightAttribute), true).FirstOrDefault() as AssemblyCopyrightAttribute;
            if (attribute != null)
            {
                return attribute.Copyright;
            }
            return "";
        }

        public static string GetAssemblyFileVersion(this Assembly assembly)
        {
            var attribute = assembly.GetCustomAttributes(typeof(AssemblyFileVersionAttribute), true).FirstOrDefault() as AssemblyFileVersionAttribute;
            if (attribute != null)
            {
                return attribute.Version;
            }
            // Without the attribute the value is an empty string.
            return "";
        }

        public static string GetAssemblyInformationalVersion(this Assembly assembly)
        {
            var attribute = assembly.GetCustomAttributes(typeof(AssemblyInformationalVersionAttribute), true).FirstOrDefault() as AssemblyInformationalVersionAttribute;
            if (attribute != null)
            {
                return attribute.InformationalVersion;
            }
            // Same empty-string fallback as the file version.
            return "";
        }

        public static string GetAssemblyProduct(this Assembly assembly)
        {
            var attribute = assembly.GetCustomAttributes(typeof(AssemblyProductAttribute), true).FirstOrDefault() as AssemblyProductAttribute;
            if (attribute != null)
            {
                return attribute.Product;
            }
            return "";
        }

        public static string GetAssemblyTrademark(this Assembly assembly)
        {
            var attribute = assembly.GetCustomAttributes(typeof(AssemblyTrademarkAttribute), true).FirstOrDefault() as AssemblyTrademarkAttribute;
            if (attribute != null)
            {
                return attribute.Trademark;
            }
            return "";
        }

        /// <summary>
        /// Lets callers enumerate types from an assembly whose dependencies are only partly
        /// available, without handling the exception themselves.
        /// </summary>
        public static Type[] GetLoadableTypes(this Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                // When GetTypes throws ReflectionTypeLoadException, the exception's Types array
                // holds null where a type failed to load, so dropping the nulls leaves exactly the
                // types that did load.
                return ex.Types.Where(x => x != null).ToArray();
            }
        }

        public static ResourceSet GetResourceSet(this Assembly assembly, string namespaceName, string culture)
        {
            // The base name joins namespace and culture, so namespaceName "App.Strings" with
            // culture "de-DE" gives "App.Strings.de-DE", and the same culture string becomes the
            // CultureInfo. An unknown culture name makes new CultureInfo throw. The two true flags
            // let the set be created if needed and let lookup fall back to parent cultures.
            return new ResourceManager($"{namespaceName}.{culture}", assembly).GetResourceSet(new CultureInfo(culture), true, true);
        }
    }
}
