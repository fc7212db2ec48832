using System.Runtime.Serialization;

namespace Siemens.Automation.PMC.Base.Properties
{
    [DataContract(Name = "SerialProtocol")]
    public class SerialProtocol : DropDownList
    {
    }
}
