namespace Siemens.Automation.PMC.Base.DOM.Common.Entities {
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Reflection;
    using System.Windows.Forms;

    using log4net;

    using Siemens.Automation.PMC.Base.Datatypes.Exceptions;

    /// <summary>
    /// Singleton-class for backgroundAccess to configurationsection 
    /// </summary>
    public class SPCPreferences
    {
        /// <summary>
        /// The Glogal-Logger 
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Singleton-instance of configurationhelper.
        /// </summary>
        private static SPCPreferences instance = null;

        /// <summary>
        /// List for storing opened configurationfiles. Key=assemblyname, Value=Configuration from this assembly.
        /// </summary>
        private static IDictionary<string, Configuration> configurationList = new Dictionary<string, Configuration>();
                          
        /// <summary>
        /// Default-Constructor
        /// </summary>
        protected SPCPreferences() 
        {
        }

        /// <summary>
        /// Getter for configuration-instance
        /// </summary>
        public static SPCPreferences Instance
        {
            get 
            {
                // The instance is created on first access. The cache is static, so it is shared by
                // every instance.
                if (instance == null) 
                {
                    instance = new SPCPreferences();
                }
               return instance; 
            }
        }
                           
        /// <summary>
        /// This Method returns a Configuration-section from assembly where the method is called.
        /// </summary>
        /// <param name="sectionName"></param>
        /// <returns></returns>
        public ConfigurationSection GetSection(string sectionName)
        {
            // ManifestModule.Name is the file name with its extension. It is lower-cased because
            // cache keys are compared case sensitively and the file name is built from the key.
            string callingAssemblyName = Assembly.GetCallingAssembly().ManifestModule.Name.ToLower();
            return GetSection(sectionName, callingAssemblyName);
        }

        /// <summary>
        /// Returns a configurationsection.
        /// </summary>
        /// <param name="sectionName">The name of the section.</param>
        /// <param name="assemblyName">The name of the assembly. <b>Warning!</b> The Assemblyname must be written <b>small</b>!
        /// (For example: app.exe=app.exe, Siemens.Automation.Framework.Database.dll=siemens.automation.framework.database.dll)</param>
        /// <returns>The fetched section.</returns>
        /// <exception cref="ConfigurationSectionNotFoundException">The section wasn't found in configfile.</exception>
        public ConfigurationSection GetSection(string sectionName, string assemblyName)
        {
            try
            {
                Configuration config = GetConfigurationForAssembly(assemblyName);

                // GetSection returns null when the config file has no section with this name.
                ConfigurationSection section = config.GetSection(sectionName);
                if (section == null)
                {
                    throw new ConfigurationSectionNotFoundException("Configuration section not found in the configfile.", sectionName);
                }
                
                return section;
            }
            catch (Exception ex)
            {
                // This also logs the not-found exception thrown above. The plain throw keeps the
                // original stack trace.
                logger.Error("Configuraionsection '" + sectionName + "' couldn't be fetched from config file of '" + assemblyName + "'.", ex);
                throw;
            }
        }

        /// <summary>
        /// This Method returns a Configuration-appsettingssection from assembly where the method is called.     
        /// </summary>
        /// <returns>The fetched section.</returns>
        public AppSettingsSection GetAppSettingsSection()
        {
            // Lower-cased for the same reason as in GetSection, so both overloads share one cache
            // entry per assembly.
            string callingAssemblyName = Assembly.GetCallingAssembly().ManifestModule.Name.ToLower();
            return GetAppSettingsSection(callingAssemblyName);
        }
                
        /// <summary>
        /// Returns the appsettingssection.
        /// </summary>        
        /// <param name="assemblyName">The name of the assembly. <b>Warning!</b> The Assemblyname must be written <b>small</b>!
        /// (For example: app.exe=app.exe, Siemens.Automation.Framework.Database.dll=siemens.automation.framework.database.dll)</param>
        /// <returns>The fetched section.</returns>
        /// <exception cref="ConfigurationSectionNotFoundException">The section wasn't found in configfile.</exception>
        public AppSettingsSection GetAppSettingsSection(string assemblyName)
        {
            Configuration config = GetConfigurationForAssembly(assemblyName);

            AppSettingsSection section = (AppSettingsSection)config.AppSettings;            
            if (section == null)
            {
                throw new ConfigurationSectionNotFoundException("Configuration not found in the configfile.", "appSettings");
            }

            return section;
        }


        /// <summary>
        /// Returns the <see cref="Configuration"/> for a certain assembly.
        /// </summary>
        /// <param name="assemblyName">The name of the assembly. <b>Warning!</b> The Assemblyname must be written <b>small</b>!
        /// (For example: app.exe=app.exe, Siemens.Automation.Framework.Database.dll=siemens.automation.framework.database.dll)</param>
        /// <returns>The Configurationfile</returns>
        /// <exception cref="Exception">If there are problems with opening the configuration.</exception>
        private Configuration GetConfigurationForAssembly(string assemblyName)
        {            
            ExeConfigurationFileMap configurationMap = new ExeConfigurationFileMap();
            // Inside this class the calling assembly is this class's own assembly, so the folder
            // comes from where this library is loaded, not from the caller.
            string path = System.Reflection.Assembly.GetCallingAssembly().GetName().CodeBase;
            
            #region evil: in net2 ConfigurationManager should have been able to find the configuration
            path = new Uri(path).LocalPath;
            string activeAssemblyName = System.Reflection.Assembly.GetCallingAssembly().GetName().Name;
            path = path.Replace(activeAssemblyName+".dll", "");
            path = path.Replace(activeAssemblyName+".DLL", "");
            #endregion

            // With the folder above, "siemens.x.dll" maps to "C:/App/siemens.x.dll.config".
            configurationMap.ExeConfigFilename = path+assemblyName+".config";

            // The cache key is only the assembly name, so once a name is cached, later calls use
            // that configuration even if the path would differ.
            Configuration configuration;
            lock (configurationList)
            {
            if (!configurationList.ContainsKey(assemblyName))
            {
                try
                {                    
                    // If opening fails, nothing is cached, so the next call tries to open the file
                    // again.
                    Configuration config = ConfigurationManager.OpenMappedExeConfiguration(configurationMap, ConfigurationUserLevel.None);
                    configurationList.Add(assemblyName, config);
                }
                catch (Exception ex)
                {
                    logger.Error(ex);
                    throw;
                }
            }

            configuration = (Configuration)configurationList[assemblyName];
            }
            if (configuration == null)
            {
                throw new Exception("Configuration for assembly '" + assemblyName + " ' doesn't exist in configuration list");
            }

            return configuration;
        }

    }



}
