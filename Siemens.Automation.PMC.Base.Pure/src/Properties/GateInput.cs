/*
 * A DropDownListUShort subtype with data-contract name GateInput and an empty constructor.
 */
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Siemens.Automation.PMC.Base.Properties
{
    [DataContract(Name = "GateInput")]
    public class GateInput : DropDownListUShort
    {
        public GateInput()
        {
        }
    }
}
