using System;
using System.Configuration;
using System.Collections.Generic;
using System.Reflection;
using Siemens.Automation.PMC.Base.Datatypes.Exceptions;

namespace Siemens.Automation.PMC.Base.DOMPure.Common.Entities
{
    /// <summary>
    /// Module level variables.
    /// 
    /// Preferences are an important way of using Resources within the SPC 
    /// since they can vary on different platforms.
    /// While System.Globalization provides culture-specific 
    /// samples, you're often going to need preferences beyond these -- such as 
    /// resource paths, images, special workflow information, and similar 
    /// details -- that can be preference sensitive but remain unrelated to 
    /// the GUI itself.
    /// 
    /// </summary>
    public class SPCPreferences
    {

        /// <summary>
        /// Protected, so instances come only from Instance or from a subclass.
        /// </summary>
        protected SPCPreferences ()
        {
        }

        /// <summary>
        /// Gibt die SPCPreferneces Instanz zurück (Singleton-Pattern)
        /// </summary>
        public static SPCPreferences Instance
        {
            get
            {
                // Lazy creation without locking; concurrent first calls may create more than one
                // instance.
                if (instance == null)
                {
                    instance = new SPCPreferences();
                }
                
                return instance;

            }
        }

        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger (System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        
        /// <summary>
        /// Singleton-Instanz
        /// </summary>
        private static SPCPreferences instance = null;

        /// <summary>
        /// cached configurations
        /// </summary>
        private static IDictionary<string, Configuration> configurationList =
            new Dictionary<string, Configuration>();

        /// <summary>
        /// GetCallingAssembly must be called directly in the public method so that it names the
        /// caller's module, not this class.
        /// </summary>
        public ConfigurationSection GetSection(string sectionName)
        {
            // The lower-cased module name, for example "foo.dll", is the cache key and the base of
            // the file name "foo.dll.config".
            string assemblyName = Assembly.GetCallingAssembly().ManifestModule.Name.ToLower();
            return GetSection(sectionName, assemblyName);
        }
        
        public ConfigurationSection GetSection(string sectionName, string assemblyName)
        {
            try
            {
                Configuration config = GetConfigurationForAssembly(assemblyName);

                ConfigurationSection section = config.GetSection(sectionName);

                if (section == null)
                    throw new ConfigurationSectionNotFoundException("Configuration section not found in the configfile.", sectionName);
                return section;
            }
            catch (Exception e)
            {
                logger.Error("Configuraionsection '" + sectionName + "' couldn't be fetched from config file of '" + 
                    assemblyName + "'.", e);
                // Missing sections are logged and rethrown, so callers always get an exception,
                // never null.
                throw;
            }
        }

        public AppSettingsSection GetAppSettingsSection()
        {

            string assemblyName = Assembly.GetCallingAssembly().ManifestModule.Name.ToLower();
            return GetAppSettingsSection(assemblyName);
        }

        public AppSettingsSection GetAppSettingsSection(string assemblyName)
        {
            AppSettingsSection section = GetConfigurationForAssembly(assemblyName).AppSettings;
            if (section == null)
                throw new ConfigurationSectionNotFoundException("Configuration not found in the configfile.", "appSettings");
            return section;
        }

        private Configuration GetConfigurationForAssembly(string assemblyName)
        {
            ExeConfigurationFileMap configFileMap = new ExeConfigurationFileMap();
            // The calling assembly here is this class's own assembly, because this method is
            // private. The config file is therefore looked up next to this library, not next to
            // the requesting assembly.
            // The code base is a file URI; the configuration file map takes a local path.
            string location = new Uri(System.Reflection.Assembly.GetCallingAssembly().GetName().CodeBase).LocalPath;
            // Turns the file URI into a plain path. Only the three-slash local form is stripped.
            location = location.Replace("file:///", "");

            string callingAssembly = System.Reflection.Assembly.GetCallingAssembly().GetName().Name;
            // Both casings of the extension are removed to leave just the directory.
            location = location.Replace(callingAssembly + ".dll", "");
            location = location.Replace(callingAssembly + ".DLL", "");

            configFileMap.ExeConfigFilename = location + assemblyName + ".config";

            Configuration config;
            Configuration retConfig;
            // Cached per assembly name in a static dictionary under a lock. A failed open is
            // not cached, so it is retried on the next call.
            lock (configurationList)
            {
            if (!configurationList.ContainsKey(assemblyName))
            {
                try
                {
                    config = ConfigurationManager.OpenMappedExeConfiguration(configFileMap,
                        ConfigurationUserLevel.None);
                    configurationList.Add(assemblyName, config);
                }
                catch (Exception ex)
                {
                    logger.Error(ex);
                    throw;
                }
            }

            retConfig = configurationList[assemblyName];
            }
            if (retConfig == null)
            {
                throw new Exception("Configuration for assembly '" + assemblyName + " ' doesn't exist in configuration list");
            }

            return retConfig;
        }
        
    }
}
