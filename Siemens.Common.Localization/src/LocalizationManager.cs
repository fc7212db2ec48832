namespace Siemens.Common.Localization
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Resources;
    using System.Threading;
    using System.Windows;

    /// <summary>
    /// singleton language manager class
    /// uses  C# Properties.Resources.Resources class
    /// to read resources with language specific cultures
    /// information
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "None")]
    public static class LocalizationManager
    {
        /// <summary>
        /// $ char indicates no translation of the key
        /// </summary>
        public const string NoTranslateSign = "$";

        /// <summary>
        /// event occurse if culture is changed
        /// </summary>
        private static OnCultureChangeDelegate m_eventhandler;

        /// <summary>
        /// list for all resources in use by the application
        /// </summary>
        private static List<ResourceManager> m_resources;

        /// <summary>
        /// list for resource managers that are not localized
        /// use the resource content as it is
        /// </summary>
        private static List<ResourceManager> m_nonLocalizedResources;

        /// <summary>
        /// the current culture id e.g. en-US
        /// </summary>
        private static string m_currentCulture = "en-US";

        /// <summary>
        /// gets the current culture id
        /// </summary>
        public static string CurrentCulture
        {
            get { return m_currentCulture; }
        }

        /// <summary>
        /// event occures when the users select another language
        /// </summary>
        public static event OnCultureChangeDelegate OnCultureChanged
        {
            add
            {
                // Lock-free add: combine with a snapshot and retry if another thread replaced the
                // handler list meanwhile.
                OnCultureChangeDelegate priorHandler = m_eventhandler;
                OnCultureChangeDelegate handler;
                do
                {
                    handler = priorHandler;
                    OnCultureChangeDelegate newHandler = (OnCultureChangeDelegate)Delegate.Combine((System.Delegate)handler, value);

                    // CompareExchange returns the value it found; the loop ends only when that was
                    // our snapshot, meaning the swap happened.
                    priorHandler = Interlocked.CompareExchange<OnCultureChangeDelegate>(ref m_eventhandler, newHandler, handler);
                } while (priorHandler != handler);
            }

            remove
            {
                // Lock-free remove, retried like add; removing a handler that was never added
                // leaves the list unchanged.
                OnCultureChangeDelegate priorHandler = m_eventhandler;
                OnCultureChangeDelegate handler;
                do
                {
                    handler = priorHandler;
                    OnCultureChangeDelegate newHandler = (OnCultureChangeDelegate)Delegate.Remove((System.Delegate)handler, value);
                    priorHandler = Interlocked.CompareExchange<OnCultureChangeDelegate>(ref m_eventhandler, newHandler, handler);
                } while (priorHandler != handler);
            }
        }

        /// <summary>
        /// static constructor
        /// </summary>
        static LocalizationManager()
        {
            // The lists are created here so LoadResources and GetString never see null before any
            // culture switch.
            m_resources = new List<ResourceManager>();
            m_nonLocalizedResources = new List<ResourceManager>();
            PathList = new List<string>();
        }

        /// <summary>
        /// Each entry is a base folder holding one subfolder per culture id, e.g. base\de-DE\*.dll.
        /// </summary>
        public static List<string> PathList { get; set; }

        /// <summary>
        /// returns the value to the key from
        /// the actual cohnfigured resource
        /// 
        /// </summary>
        /// <remarks>
        /// e.g. there is a resource file with 3 languages
        /// called resFile. For this languages the appropriate
        /// properties.bin elements are loaded into the 
        /// languages culture. In this case the resource value
        /// is taken from cultureinfo.
        /// So after setting this language the resource manager
        /// uses the culture attribute to get the correct
        /// key value.
        /// 
        /// ResourceManager firstResource = new ResourceManager( "Resources.Lang.resFile", Assembly.GetExecutingAssembly());
        /// 
        /// The second example shows the change of resource files depending on the current
        /// culture. In this case we have three different resource files
        /// Resources.Lang.Hungarian.resx
        /// Resources.Lang.Dutch.resx
        /// Resources.Lang.resx
        /// 
        /// The first two files contain the specific language values
        /// and the last one contains the default values
        /// 
        /// ResourceManager secondResource = new ResourceManager( "Resources.Lang", Assembly.GetExecutingAssembly());
        /// 
        /// In this case the appropriate values are taken from the
        /// "right" resource files depending on culture infos
        /// 
        /// </remarks>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string GetString(string key)
        {
            // With no separate fallback, an untranslated key is shown as the key text itself.
            return GetString(key, key);
        }

        /// <summary>
        /// Gets the string.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="fallbackValue">The fallback value.</param>
        /// <returns></returns>
        public static string GetString(string key, string fallbackValue)
        {
            try
            {                
                // Keys starting with $ skip lookup and return the key with every $ removed, e.g.
                // "$Ok" gives "Ok".
                if (key.StartsWith(NoTranslateSign))
                {
                    return key.Replace(NoTranslateSign, String.Empty);
                }
                // Managers are searched in list order, so non-localized resources, added first in
                // LoadResources, win over culture packages.
                foreach (ResourceManager resource in m_resources)
                {
                    try
                    {
                        // A missing key or a non-string resource gives null and moves on to the
                        // next manager.
                        string s = resource.GetObject(key) as string;
                        if (s != null)
                        {
                            if (!key.StartsWith(NoTranslateSign))
                            {
                                // Resource text holds literal escape sequences; these are turned
                                // into real line breaks and quotes here.
                                if (s.Contains(@"\r\n")) // CrLf
                                {
                                    s = s.Replace(@"\r\n", Environment.NewLine);
                                }

                                // Turns the two characters backslash and quote into a single
                                // quote.
                                if (s.Contains(@"\"""))  // "
                                {
                                    s = s.Replace(@"\""", @"""");
                                }
                                
                                // This runs after the \r\n replacement so a \r\n pair is not
                                // turned into \r plus a newline.
                                if (s.Contains(@"\n")) // New Line
                                {
                                    s = s.Replace(@"\n", Environment.NewLine);
                                }
                                
                            }
                            return s;
                        }
                    }
                    catch (Exception)
                    {
                        // A manager that throws is only traced; the search continues with the next
                        // one.
                        System.Diagnostics.Trace.WriteLine("Resource " + key + " not found");
                    }
                }                
                return fallbackValue;
            }
            catch
            {
                // Also covers a null key, whose StartsWith call throws, so callers get the
                // fallback instead of an exception.
                return fallbackValue;
            }
        }

        /// <summary>
        /// switch to another culture 
        /// calls the event to notify all listeners that the culture has changed
        /// </summary>
        /// <param name="id"></param>
        [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "System.Diagnostics.Debug.WriteLine(System.String,System.String)", Scope = "member", Target = "Siemens.Automation.CommonV1.Common.Siemens_Automation_CommonV1.Localization.BaseUiClasses.LocalizationManager.#SwitchCulture(System.String)"), SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "System.Diagnostics.Debug.WriteLine(System.String)", Scope = "member", Target = "Siemens.Automation.CommonV1.Common.Siemens_Automation_CommonV1.Localization.BaseUiClasses.LocalizationManager.#SwitchCulture(System.String)")]
        public static void SwitchCulture(string id)
        {                        
            string oldCulture = m_currentCulture;
            // Selecting the current culture again neither reloads nor raises the event.
            if (id == oldCulture)
                return;

            // The culture must be set before loading, since LoadResources builds folder paths from
            // m_currentCulture.
            m_currentCulture = id;
            LoadResources();         

            //now fire the event
            OnCultureChangeDelegate handler = m_eventhandler;
            if (handler != null)
            {
                 CultureChangedEventArgs args = new CultureChangedEventArgs();
                 args.NewCultureId = id;
                 args.OldCultureId = oldCulture;
                 // Sender is always null; listeners must use the event arguments.
                 handler(null, args);
            }
        }

        /// <summary>
        /// load the resources assemblies
        /// </summary>
        public static void LoadResources()
        {            
            // The list is rebuilt from scratch so resources of the previous culture no longer
            // answer lookups.
            m_resources.Clear();
            m_resources.AddRange(m_nonLocalizedResources);

            foreach (var path in PathList)
            {
                // e.g. path C:\App\Lang with culture de-DE gives C:\App\Lang\de-DE; missing
                // folders are skipped.
                String sResourcePath = Path.Combine(path, m_currentCulture);
                if (Directory.Exists(sResourcePath))
                {
                    String[] resDLLs = Directory.GetFiles(sResourcePath, "*.dll");
                    foreach (var dllFile in resDLLs)
                    {
                        try
                        {
                            Assembly assembly = Assembly.LoadFrom(dllFile);
                            // Only the first manifest resource whose name contains
                            // LocalizedResources is used per assembly.
                            var assemblyResources = assembly.GetManifestResourceNames().Where(x => x.Contains("LocalizedResources"));
                            if (assemblyResources.Count() > 0)
                            {
                                // Get name of resource without .resource
                                var firstResource = assemblyResources.First();
                                // ResourceManager expects the base name, so the trailing
                                // ".resources" is cut, e.g. "X.LocalizedResources.resources"
                                // becomes "X.LocalizedResources".
                                ResourceManager resource = new ResourceManager(firstResource.Substring(
                                        0,
                                        firstResource.Length - ".resources".Length),
                                    assembly);
                                m_resources.Add(resource);
                            }
                        }
                        catch (Exception ex)
                        {
                            Trace.WriteLine("Resource assembly " + dllFile + " could not be loaded: " + ex);
                        }
                    }
                }
            }
        }
    }
}
