using System;
using System.IO;
using System.Xml;
using log4net;
using System.Configuration;
using System.Collections;
using System.Collections.Specialized;
using System.Reflection;

namespace Siemens.Automation.PMC.Client.Base.Gui.Common
{
	public class ConfigSettings
	{
		
		public static readonly ILog logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// fixed length of mru List
		/// </summary>
		private const int mruLength = 5;

		/// <summary>
		/// Both directory constants start and end with a backslash, so they join the folder path
		/// and the file name directly.
		/// </summary>
		public const string configDirectorySentronPowerconfig = "\\SENTRON powerconfig\\";
		public const string configDirectorySimaticPowercontrol = "\\Simatic Powercontrol\\";

		/// <summary>
		/// add MRU List into the config File
		/// </summary>
		/// <param name="fileName"></param>
		public static void SaveMruEntry(string fileName)
		{
			XmlDocument xmlFile = loadConfigDocument();
			IDictionary mruDictionary= null;
			if (xmlFile != null)
			{
				XmlNodeList nodes = xmlFile.GetElementsByTagName("mruList");
				try
				{
					foreach (XmlNode node in nodes)
					{
						if (node.LocalName == "mruList")
						{
							DictionarySectionHandler s = new DictionarySectionHandler ();
							mruDictionary = (IDictionary) s.Create(null, null, node);
							
							break;
						}
					}

					//Creates ArrayList from the values in the mruDictionary
					//The values under File1..File5 in the mruDictionary are the file names in opening order
					//This ArrayList will be used for sorting operation
					ArrayList mruValues = new ArrayList ();
					for (int i = 1; i <= mruLength; i++)
					{
						if (mruDictionary["File"+i] != null)
						{
							mruValues.Add (mruDictionary["File"+i]);
						}
					}
					// Removing and then inserting at position 0 moves a file that was opened again
					// to the front. For example, [a,b,c,d,e] opening c gives [c,a,b,d,e].
					if (mruValues.Contains (fileName))
					{
						mruValues.Remove (fileName);
					}
							
					//file name is inserted into first position of mruValue
					//file name is newly added or exist in the mru List
					mruValues.Insert(0,fileName);
					
					int fileCount = mruLength;
					// After the insert the list can hold six entries. Only the first five are
					// written, as File1..File5, so the oldest is not rewritten.
					fileCount = (mruValues.Count < mruLength) ? mruValues.Count : mruLength;							
					
					for (int i = 1; i <= fileCount; i++)
					{
						// Each call reloads and saves the whole file, so one MRU update saves it
						// up to five times.
						WriteSetting("File"+i, (string)mruValues[i-1],"//mruList");
					}						
				}
				catch 
				{
					logger.Error ("can not write MRU List to config file");
				}
			}
		}

		/// <summary>
		/// get mru list form config file
		/// </summary>
		/// <returns></returns>
		public static NameValueCollection LoadMruEntries()
		{
			XmlDocument xmlFile = loadConfigDocument();
			IDictionary mruDictionary= null;
			NameValueCollection someItems = new NameValueCollection();
			
			if (xmlFile != null)
			{
				XmlNodeList nodes = xmlFile.GetElementsByTagName("mruList");
                              
				try
				{
					foreach (XmlNode node in nodes)
					{
						if (node.LocalName == "mruList")
						{
							DictionarySectionHandler s = new DictionarySectionHandler ();
							mruDictionary = (IDictionary) s.Create(null, null, node);
							
							break;
						}
					}

					if (mruDictionary != null)
					{
						int count = 0;
						for (int i = 1; i <= mruLength; i++)
						{
							string key = "File" + i;
							if (mruDictionary[key] == null)
							{
								continue;
							}
							someItems.Add(key,mruDictionary[key].ToString());
							count++;
							// At most mruLength entries are returned, even if the file holds more.
							if (count >= mruLength)
							{
								break;
							}
						}
					}
				}
				catch 
				{
					logger.Error ("can not read frm appSettings in config file");
				}
			}			
			// This is an empty collection when the file cannot be loaded or read.
			return someItems;
		}
				
		/// <summary>
		/// read settings form config file
		/// </summary>
		/// <param name="key"></param>
		/// <returns>value in appsettings</returns>
		public static string ReadSetting(string key)
		{
			XmlDocument xmlFile = loadConfigDocument();
			IDictionary appDictionary = null;

			if (xmlFile != null)
			{
				XmlNodeList nodes = xmlFile.GetElementsByTagName("appSettings");
              
				try
				{
					foreach (XmlNode node in nodes)
					{
						if (node.LocalName == "appSettings")
						{
							DictionarySectionHandler s = new DictionarySectionHandler ();
							appDictionary = (IDictionary) s.Create(null, null, node);

							break;
						}
					}

					if (appDictionary != null)
					{
						foreach (string setting  in appDictionary.Keys)
						{
							if (setting.Equals(key))
							{
								return appDictionary[setting].ToString();       
							}
						}
					}
				}
				catch 
				{
					logger.Error ("can not read frm appSettings in config file");
				}
			}

			// A missing key, an unreadable file and a stored empty value all give "". ReadBoolean
			// maps "" to its default.
			return "";
		}

        /// <summary>
        /// Reads a boolean value from the config file
        /// </summary>
        /// <param name="Key">Setting key</param>
        /// <param name="DefaultValue">Returned when key not present</param>
        /// <returns>Setting as boolean</returns>
        public static bool ReadBoolean(string Key, bool DefaultValue)
        {
            // The value is trimmed and lowercased first, so " ON " and "Yes" match the cases
            // below.
            return ConvertStringParameterToBool(ReadSetting(Key).Trim().ToLower(), DefaultValue);
        }


        /// <summary>
        /// Interprets the string content as a boolean value
        /// </summary>
        /// <param name="s">Content, i.e. 'true','false','yes','no','ON','OFF','1','0'</param>
        /// <param name="DefaultValue">Returned when a key is not recognized</param>
        /// <returns></returns>
        private static bool ConvertStringParameterToBool(string s, bool DefaultValue)
        {
            try
            {
                // An empty value means the key is missing, so the caller's default is used.
                if (s.Length == 0) return DefaultValue;
                switch (s)
                {
                    case "true": return true;
                    case "yes": return true;
                    case "on": return true;
                    case "1": return true;
                    case "false": return false;
                    case "no": return false;
                    case "off": return false;
                    case "0": return false;
                    default: return DefaultValue;
                }
            }
            catch
            {
                return DefaultValue;
            }
        }
		
		/// <summary>
		/// Set a new value or add a new setting.
		/// with use the appSettings xml node
		/// </summary>
		/// <param name="key">Config setting key</param>
		/// <param name="value">New setting value</param>
		public static void WriteSetting(string key, string value)
		{
			WriteSetting(key,value,"//appSettings");
		}

		/// <summary>
		/// Set a new value or add a new setting.
		/// works for ApppSettings and MRUList
		/// </summary>
		/// <param name="key">Config setting key</param>
		/// <param name="value">New setting value</param>
		/// <param name="section">config section to be edited</param>
		public static void WriteSetting(string key, string value,string section)
		{
			XmlDocument xmlFile = loadConfigDocument();

			if (xmlFile != null)
			{
				XmlNode appSection = xmlFile.SelectSingleNode(section);
                    
				// Without the section nothing is written or saved.
				if (appSection == null)
				{
					logger.Error("appSettings section not found in config file.");
					return;
				}

				try
				{
					// This XPath searches only the children of appSection. XPathLiteral quotes the
					// key so that quotes in it cannot break the expression.
					XmlElement elem = (XmlElement)appSection.SelectSingleNode(string.Format("add[@key={0}]", XPathLiteral(key)));
                            
					if (elem != null)
					{
						elem.SetAttribute("value",value);      
					}
					else
					{
						elem = xmlFile.CreateElement("add");
						elem.SetAttribute("key",key);
						elem.SetAttribute("value",value);
						appSection.AppendChild(elem);
					}
					// The whole document is rewritten on every single setting change.
					xmlFile.Save(getConfigFilePath());
				}
				catch
				{
					logger.Error("can not write to appSettings in config file");
				}
			}
		}

		/// <summary>
		/// Removes a setting by a key
		/// </summary>
		/// <param name="key">holder of the value to remove</param>
		public static void RemoveSetting(string key)
		{
			try
			{
				XmlDocument xmlFile = loadConfigDocument();
                    
				XmlNode appSection = xmlFile.SelectSingleNode("//appSettings");
                    
				if (appSection == null)
				{
					logger.Error("appSettings section not found in config file.");
					return;
				}
                    
				// If the key is absent, SelectSingleNode returns null and RemoveChild throws. The
				// catch below then logs the missing key, and the file is not saved.
				appSection.RemoveChild(appSection.SelectSingleNode(string.Format("add[@key={0}]", XPathLiteral(key))));
				xmlFile.Save(getConfigFilePath());
			}
			catch(Exception)
			{
				logger.Error( string.Format("The key {0} does not exist.", key));
			}
		}

		/// <summary>
		/// Quotes a value as an XPath string literal
		/// </summary>
		/// <param name="value">value to quote</param>
		/// <returns>XPath literal</returns>
		private static string XPathLiteral(string value)
		{
			// A null value is treated as empty, so an empty literal is returned.
			if (value == null)
			{
				value = "";
			}
			// With no apostrophe, single quotes are used; with an apostrophe but no double quote,
			// double quotes are used. For example, a'b becomes "a'b".
			if (value.IndexOf('\'') < 0)
			{
				return "'" + value + "'";
			}
			if (value.IndexOf('"') < 0)
			{
				return "\"" + value + "\"";
			}
			// A value holding both quote kinds is split around each apostrophe. For example, a'b"c
			// becomes concat('a',"'",'b"c').
			return "concat('" + value.Replace("'", "',\"'\",'") + "')";
		}

		/// <summary>
		/// create a default config file we are needing it
		/// </summary>
		private static bool CreateDefaultConfigFile()
		{
            try
            {
                //Delete the file if one already exists to avoid creating one that will be empty
                File.Delete(getConfigFilePath());

                // CreateDirectory does nothing if the folder already exists.
                Directory.CreateDirectory(Path.GetDirectoryName(getConfigFilePath()));

                XmlTextWriter xtw = new XmlTextWriter(getConfigFilePath(), System.Text.Encoding.UTF8);

                xtw.WriteStartDocument();
                xtw.Formatting = System.Xml.Formatting.Indented;
                xtw.Indentation = 3;
                // This produces <configuration> with empty <appSettings> and <mruList> sections.
                // The readers and writers look these up by name.
                xtw.WriteStartElement("configuration");
                xtw.WriteWhitespace("\n");

                //write appSetttings section
                xtw.WriteStartElement("appSettings");
                xtw.WriteWhitespace("\n");
                xtw.WriteEndElement();
                xtw.WriteWhitespace("\n");


                //write mruList secion
                xtw.WriteStartElement("mruList");
                xtw.WriteWhitespace("\n");
                xtw.WriteEndElement();
                xtw.WriteWhitespace("\n");

                //end doc
                xtw.WriteEndElement();
                xtw.Flush();
                xtw.Close();
            }
            catch (Exception e)
            {
                logger.Error(string.Format("cannot create xml config file {0}.", e.Message.ToString()));
                // On false the callers get a null document and skip their read or write.
                return false;
            }
            return true;
         }
	
		/// <summary>
		/// create a default config file if we are needing it then load and return as a XmldOcument
		/// </summary>
		/// <returns></returns>
		private static XmlDocument CreateAndLoadDefaultConfigDocument()
		{
			if (!CreateDefaultConfigFile())
			{
				return null;
			}
			try
			{
				XmlDocument xmldoc = new XmlDocument();
				// With no resolver, DTDs or entities referenced by the file are not fetched.
				xmldoc.XmlResolver = null;
				xmldoc.Load(getConfigFilePath());

				return xmldoc;
			}
			catch (Exception e)
			{
				logger.Error(string.Format("Cannot create or open the empty XML setting file {0}.", e.Message.ToString()));
			}
			return null;
		}

		/// <summary>
		/// Loads the config file as XmlDcoument
		/// </summary>
		/// <returns></returns>
		private static XmlDocument loadConfigDocument()
		{
			// if file doasnt exit - return the empty XmlDocument so values later set is still written away !
			if (!File.Exists(getConfigFilePath()))
			{
				// A missing file is replaced by the empty default, so a write can still be saved
				// afterwards.
				return CreateAndLoadDefaultConfigDocument();
			}

			try
			{
				// Creates the XmlDocument
				XmlDocument xmldoc = new XmlDocument();
				xmldoc.XmlResolver = null;

				xmldoc.Load(getConfigFilePath());

				return xmldoc;
			}
			catch (XmlException e)
			{
					logger.Info(string.Format("Cannot open user xml config file {0}. A empty XML file will be created ", e.Message.ToString()));

					// return just the empty XmlDocument so values can still be set afterwards !
					return CreateAndLoadDefaultConfigDocument();
			}
			catch (IOException e)
			{
					logger.Error(string.Format("Cannot read user xml config file {0}.", e.Message.ToString()));
					return null;
			}
			catch (UnauthorizedAccessException e)
			{
					logger.Error(string.Format("Cannot read user xml config file {0}.", e.Message.ToString()));
					return null;
			}
		}

		/// <summary>
		///  return the correct config file depending on the active workbench modus
		/// </summary>
		/// <returns></returns>
		private static string getConfigFilePath()
		{
			// The mode is read on every call, so a mode change switches files. Any mode other than
			// Powerconfig uses spc.config.
			switch (WorkbenchSingleton.ClientMode)
			{ 
				case WorkbenchSingleton.ClientModeEnum.Powerconfig :                  
					return (Environment.GetFolderPath (Environment.SpecialFolder.LocalApplicationData) + ConfigSettings.configDirectorySentronPowerconfig + "spl.config").Replace('\\', Path.DirectorySeparatorChar);

				case WorkbenchSingleton.ClientModeEnum.Powercontrol:
				default:
					return (Environment.GetFolderPath (Environment.SpecialFolder.LocalApplicationData) + ConfigSettings.configDirectorySimaticPowercontrol + "spc.config").Replace('\\', Path.DirectorySeparatorChar);
			}           
		}

	}
}
