using System.Runtime.Serialization;

namespace Siemens.Automation.PMC.Base.Properties
{
    /// <summary>
    /// The id of the device configuration whose serial gateway the device is reached through.
    /// </summary>
    [DataContract(Name = "SerialGateway")]
    public class SerialGateway : Property
    {
    }
}
