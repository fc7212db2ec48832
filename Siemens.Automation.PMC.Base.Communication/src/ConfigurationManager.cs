/*
 * Reads the appSettings section from a config file that sits beside the executing assembly, and
 * returns typed values from it with caller-supplied defaults. The file is loaded lazily on the
 * first call to either getter, and the resulting collection is cached in this instance. A missing,
 * unreadable or malformed file leaves the collection null, so every later lookup returns its
 * default. Conversion errors are logged as warnings and never thrown to the caller.
 */
using System;
using System.Xml;
using System.IO;
using System.Reflection;
using System.Collections.Specialized;
using System.Configuration;
using log4net;


namespace Siemens.Automation.PMC.Base.Communication
{
    /// <summary>
    /// Class to manage configuration reading from the .config file
    /// of this assembly
    /// </summary>
    public class ConfigurationManager
    {
        #region private variables

        private static readonly ILog logger = LogManager.GetLogger(EDIProxy.GetLoggerName(MethodBase.GetCurrentMethod()));
        /// <summary>
        /// Set only by ReadConfiguration, after any read attempt, whether or not it succeeded.
        /// </summary>
        private bool isInitialized = false;
        /// <summary>
        /// Stays null when the file is absent or could not be parsed; each getter then returns its
        /// default.
        /// </summary>
        private NameValueCollection appSettings;

        #endregion

        #region Public Methods

        /// <summary>
        /// Gets an integer configuration value or the default value.
        /// </summary>
        public int GetConfigurationValue(string configString, int defaultValue)
        {
            int result = defaultValue;

            //Lazy evaluation...
            if (isInitialized == false)
            {
                // Only the first call reads the file; later calls reuse the cached collection.
                appSettings = ReadConfiguration();
            }

            if (appSettings != null)
            {
                // A key that is not present gives null, which falls through to the default.
                string resultString = appSettings[configString];

                if (String.IsNullOrEmpty(resultString) == false)
                {
                    try
                    {
                        // For example, "250" gives 250, while "12a" (FormatException) or
                        // "3000000000" (OverflowException) is caught and the default is kept.
                        result = Convert.ToInt32(resultString);
                    }
                    catch (Exception ex)
                    {
                        if (logger.IsWarnEnabled)
                        {
                            logger.Warn("ConfigurationValue for '" + configString + "' is of wrong format. Exception: " + ex.Message);
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Gets a boolean configuration value or the default value.
        /// </summary>
        public bool GetConfigurationValue(string configString, bool defaultValue)
        {
            bool result = defaultValue;

            //Lazy evaluation...
            if (isInitialized == false)
            {
                appSettings = ReadConfiguration();
            }

            if (appSettings != null)
            {
                string resultString = appSettings[configString];

                if (String.IsNullOrEmpty(resultString) == false)
                {
                    try
                    {
                        // Accepts "true" or "false" in any letter case; a value like "1" or "yes"
                        // throws FormatException and the default is kept.
                        result = Convert.ToBoolean(resultString);
                    }
                    catch (Exception ex)
                    {
                        if (logger.IsWarnEnabled)
                        {
                            logger.Warn("ConfigurationValue for '" + configString + "' is of wrong format. Exception: " + ex.Message);
                        }
                    }
                }
            }

            return result;
        }

        #endregion Public Methods

        #region private methods

        private NameValueCollection ReadConfiguration()
        {
            NameValueCollection result = null;
            // For example, an assembly at "Comm.dll" is paired with "Comm.dll.config".
            string configFilePath = Assembly.GetExecutingAssembly().Location + ".config";

            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                // Stops external DTDs and entities from being resolved while the file loads.
                xmlDoc.XmlResolver = null;

                if (File.Exists(configFilePath))
                {
                    xmlDoc.Load(configFilePath);

                    // Takes the first appSettings element found anywhere in the document.
                    XmlNode settingNode = xmlDoc.SelectSingleNode("//appSettings");
                    IConfigurationSectionHandler handler = new NameValueSectionHandler();
                    result = (NameValueCollection)handler.Create(null, null, settingNode);
                }
            }
            catch (Exception ex)
            {
                if (logger.IsWarnEnabled)
                {
                    logger.Warn("Configuration '" + configFilePath + "' could not be read or is of wrong format. Exception: " + ex.Message);
                }
            }

            // Set even after a failed read, so a broken or missing file is not retried on later
            // calls.
            isInitialized = true;

            return result;
        }

        #endregion private methods
    }
}
