using System.Xml.Serialization;
using Siemens.Automation.PMC.Base.Properties;

namespace Siemens.Automation.PMC.Driver.PAC3200.Configuration
{
    /// <summary>
    /// The PAC3200's parameter set, read with a serializer of this type.
    /// </summary>
    public class PAC3200ParameterSet : ParameterSet
    {
        public static new ParameterSet Open(string filename)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(PAC3200ParameterSet));
            return Open(filename, serializer);
        }
    }

    /// <summary>
    /// Names of the parameter set: its root entry is stored under the empty key.
    /// </summary>
    public static class PAC3200Constants
    {
        public const string PARAM_SET_ROOT_CATEGORY = "";
    }
}
