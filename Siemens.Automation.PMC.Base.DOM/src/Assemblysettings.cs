using System;
using System.Collections;
using System.Reflection;
using System.Xml;
using System.Configuration;

/// <summary>
/// Enables reading of .config sections for building your own C# Class at Run-Time. This class overrides the 
/// standard behavior of .NET, in providing a separate .config file for each Assembly building your application.
/// </summary>
public class AssemblySettings
{
    /// <summary>
    /// A private field to hold the extracted, static assembly settings.
    /// </summary>
    private IDictionary settings;

    /// <summary>
    /// Initializes a new instance of the <see cref="AssemblySettings"/> class.
    /// Default constructor.
    /// </summary>
    public AssemblySettings() : this(System.Reflection.Assembly.GetCallingAssembly()) {}

    /// <summary>
    /// Overloaded constructor that enables configuration on other Assembly .config files. 
    /// make sure if you overload this constructor to pass your Assembly handle for whom you
    /// want to grab the static settings for from it's own .config file.
    /// </summary>
    /// <param name="asm">
    /// Any valid <see cref="Assembly"/> object.
    /// </param>
    public AssemblySettings( System.Reflection.Assembly asm )
    {
        // Reads the assembly's own configuration file, formed from the code base plus ".config".
        this.settings = GetConfig(asm);
    }

    /// <summary>
    /// Could overload the constructor and just pass the name of a .config file for use.
    /// </summary>
    /// <param name="configFile">
    /// Specifies the.config file for the constructor of the class.
    /// </param>
    public AssemblySettings(string configFile)
    {
        this.settings = GetConfig(configFile);
    }

    /// <summary>
    /// Gets the value of the string with the specific <paramref name="key"/>.
    /// </summary>
    /// <param name="key">The key to look for the string with.
    /// </param>
    /// <returns>
    /// The value of the searched string, an empty string if it is not found.
    /// </returns>
    public string this[string key]
    {
        get
        {
            string result = null;
            if (this.settings != null)
            {
                // A missing key or a value that is not a string gives an empty string, so callers
                // cannot tell a missing key from an empty value.
                result = settings[key] as string;
            }

            if (result != null)
            {
                return result;
            }

            return "";
        }
    }

    /// <summary>
    /// A static method to return the Settings for the COnfiguration File .config of the
    /// calling assembly.
    /// </summary>
    /// <returns>
    /// An <see cref="IDictionary"/> containing the settings from the .config file associated
    /// with the calling <see cref="Assembly"/>.
    /// </returns>
    public static IDictionary GetConfig() 
    { 
        return GetConfig(System.Reflection.Assembly.GetCallingAssembly());
    }

    /// <summary>
    /// Extracts the name of the configuration file from the currently running assembly handle.
    /// </summary>
    /// <returns>
    /// Returns the configuration file name associated with the calling Assembly.
    /// </returns>
    public static Uri GetConfigFile()
    {
        // CodeBase is a URI, so the result is a file URI rather than a plain path.
        return new Uri(System.Reflection.Assembly.GetCallingAssembly().CodeBase + ".config");
    }

    /// <summary>
    /// A Static method that gets the static configuration settings from the associated
    /// configuration file given a Assembly handle for a file.
    /// </summary>
    /// <param name="asm">
    /// An assembly for an .exe or .dll to extract settings from.
    /// </param>
    /// <returns>
    /// Returns a dictionary of key value pairs for the .config file values.
    /// </returns>
    public static IDictionary GetConfig( Assembly asm ) 
    {
        return AssemblySettings.GetConfig(asm.CodeBase + ".config");
    }

    /// <summary>
    /// A Static method to return the Settings. This function looks specifically for
    /// the first occurance of the assemblySettings Tag in the .config file and extracts
    /// the settings from there.
    /// </summary>
    /// <param name="cfgFile">
    /// A _FULL PATH_ to the Configuration File. need this for ASP.NET applications
    /// since these have no entry assembly.
    /// </param>
    /// <returns>
    /// An <see cref="IDictionary"/> with the name/value settings items. Note settings
    /// are duplicatable within that dictionary.
    /// </returns>
    public static IDictionary GetConfig(string cfgFile )
    {
        XmlDocument doc;
        XmlNodeList l;
        DictionarySectionHandler secHandler;
        IDictionary settings;
        
        try 
        {
            doc = new XmlDocument();
            // Clearing the resolvers stops the loader from fetching external DTDs or entities
            // referenced by the file.
            doc.XmlResolver = null;

            using (XmlTextReader reader = new XmlTextReader(cfgFile))
            {
                reader.XmlResolver = null;
                doc.Load(reader);
            }
            // The search is for elements with this tag name at any depth, not only at the root.
            l = doc.GetElementsByTagName("assemblySettings");

            // Since we can't use SelectSingleNode with publicMembers - find the Node ourselves
            foreach (XmlNode Node in l)
            { 
                // Only the first matching element is used; any later assemblySettings sections are
                // ignored.
                if (Node.LocalName == "assemblySettings")
                {
                    secHandler = new DictionarySectionHandler();
                    // DictionarySectionHandler parses the add, remove and clear child elements
                    // into a key and value dictionary.
                    settings = (IDictionary) secHandler.Create( null, null, Node );
                    return settings;
                }
            }
        } 
        catch (Exception)
        {
            // --- just ignore   
        }

        // Null is also returned when no assemblySettings element is found, and the indexer then
        // yields empty strings.
        return null;
    }
}
