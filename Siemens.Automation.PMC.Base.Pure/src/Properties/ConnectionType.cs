/*
 * A DropDownList subtype with data-contract name ConnectionType, adding only an empty constructor.
 */
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Siemens.Automation.PMC.Base.Properties
{
    [DataContract(Name = "ConnectionType")]
    public class ConnectionType : DropDownList
    {
        public ConnectionType()
        {
        }
    }
}
