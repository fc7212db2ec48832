using System.Runtime.Serialization;

namespace Siemens.Automation.PMC.Base.Properties
{
    [DataContract(Name = "PluggedModule")]
    public class PluggedModule : DropDownList
    {
    }
}
