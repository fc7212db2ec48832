namespace Siemens.Automation.LORRETOR.LanguageExtractor
{
    /// <summary>
    /// Commands as overview from command line to-be-used command for LanguageExtractor.exe
    /// </summary>
    internal enum CommandType
    {
        /// <summary>
        /// Show help to current command only.
        /// </summary>
        Help,

        /// <summary>
        /// Extract informations from powerconfig.resources.dll and copacabana.resources.dll  to language.xml file.
        /// This is the standard command to create a language.xml file from underlying resources.dll (embedded ressource languages)
        /// </summary>
        Extract,

        /// <summary>
        /// Generate an assembly from language.xml to underlying resources.dll (powerconfig, copacabana)
        /// </summary>
        Generate,

        /// <summary>
        /// Transform the language of language.xml to-be-used language.
        /// </summary>
        Transform
    }
}
