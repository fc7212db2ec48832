using System;

namespace Siemens.Automation.PMC.Base.Datatypes.Exceptions
{
    /// <summary>
    /// Thrown when a configuration section is missing from the configuration file.
    /// </summary>
    [Serializable]
    public class ConfigurationSectionNotFoundException : PMCException
    {
        public ConfigurationSectionNotFoundException(string message, string sectionName)
            : base(message + " Section: " + sectionName)
        {
        }

        public ConfigurationSectionNotFoundException(System.Runtime.Serialization.SerializationInfo serializationInfo, System.Runtime.Serialization.StreamingContext context)
            : base(serializationInfo, context)
        {
        }
    }
}
